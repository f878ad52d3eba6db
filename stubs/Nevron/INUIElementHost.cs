// Stand-in for the outside Nevron.UI library's INUIElementHost: the control that hosts a user-
// interface element, giving it coordinates, focus, capture, painting and layout.
using System.Drawing;

namespace Nevron.UI
{
	public interface INUIElementHost
	{
		INUIElement Element { get; set; }
		Rectangle ClientRectangle { get; }
		Rectangle ElementBounds { get; }
		bool CanFocus { get; }
		bool Capture { get; set; }
		bool ContainsFocus { get; }
		bool DisplayFocusCues { get; }
		bool Enabled { get; set; }

		Graphics CreateGraphics();
		Point PointToClient(Point point);
		Point PointToScreen(Point point);
		Rectangle RectangleToClient(Rectangle rect);
		Rectangle RectangleToScreen(Rectangle rect);
		bool CanHostElement(INUIElement element);
		bool Focus();
		void OnFocusRequested(INKeyboardInputElement element);
		void OnInvalidateRequested(Rectangle area);
		void OnLayoutRequested();
		void PerformLayout();
		void Update();
	}
}
