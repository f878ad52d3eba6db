using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// A control whose scroll bars the library can draw itself: its window rectangle, which bars
	/// it shows, and its window procedure before the custom handling.
	/// </summary>
	public interface INScrollableControl
	{
		Rectangle WindowRect { get; }
		bool HScroll { get; }
		bool VScroll { get; }
		bool UseCustomScrollBars { get; set; }
		void BaseWindowProc(ref Message m);
	}
}
