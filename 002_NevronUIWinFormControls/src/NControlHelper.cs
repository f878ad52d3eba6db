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
	}
}
