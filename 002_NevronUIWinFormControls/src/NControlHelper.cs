using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Helpers the controls share for copying and updating Windows Forms controls.
	/// </summary>
	public sealed class NControlHelper
	{
		private NControlHelper() {}

		/// <summary>
		/// Copies the common control settings of from to to: text, font, colours, enabled and
		/// visible state, dock, anchor, size and the right-to-left setting.
		/// </summary>
		public static void CopyControlValues(Control from, Control to)
		{
			to.Text = from.Text;
			to.Font = from.Font;
			to.BackColor = from.BackColor;
			to.ForeColor = from.ForeColor;
			to.Enabled = from.Enabled;
			to.Visible = from.Visible;
			to.Dock = from.Dock;
			to.Anchor = from.Anchor;
			to.Size = from.Size;
			to.RightToLeft = from.RightToLeft;
		}

		/// <summary>
		/// Starts a batch of changes to control: its layout waits until EndUpdate.
		/// </summary>
		public static void BeginUpdate(Control control)
		{
			control.SuspendLayout();
		}

		/// <summary>
		/// Ends a batch of changes begun by BeginUpdate: lays the control out and, when invalidate
		/// is true, repaints it with its children.
		/// </summary>
		public static void EndUpdate(Control control, bool invalidate)
		{
			control.ResumeLayout(true);
			if (invalidate)
				control.Invalidate(true);
		}

		/// <summary>
		/// The outermost parent of control (its form, or the control itself).
		/// </summary>
		public static Control GetTopLevelParent(Control control)
		{
			while (control.Parent != null)
				control = control.Parent;
			return control;
		}

		/// <summary>
		/// The control's window bounds in screen coordinates.
		/// </summary>
		public static Rectangle GetWindowRect(Control control)
		{
			if (control.Parent == null)
				return control.Bounds;
			return control.Parent.RectangleToScreen(control.Bounds);
		}

		/// <summary>
		/// Whether the control's window has a horizontal scroll bar (WS_HSCROLL).
		/// </summary>
		public static bool HScroll(Control control)
		{
			return (GetStyle(control) & WS_HSCROLL) != 0;
		}

		/// <summary>
		/// Whether the control's window has a vertical scroll bar (WS_VSCROLL).
		/// </summary>
		public static bool VScroll(Control control)
		{
			return (GetStyle(control) & WS_VSCROLL) != 0;
		}

		private static int GetStyle(Control control)
		{
			CreateParams cp = (CreateParams)s_CreateParams.GetValue(control, null);
			return cp.Style;
		}

		private const int WS_HSCROLL = 0x00100000;
		private const int WS_VSCROLL = 0x00200000;
		private static readonly PropertyInfo s_CreateParams = typeof(Control).GetProperty("CreateParams",
			BindingFlags.Instance | BindingFlags.NonPublic);
	}
}
