using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Helpers the controls share for copying and updating Windows Forms controls.
	/// </summary>
	public sealed partial class NControlHelper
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
		/// An image of the client area of control as it paints now, its visible children included.
		/// </summary>
		public static Bitmap PrintClient(Control control)
		{
			return PrintClient(control, control.ClientRectangle);
		}

		/// <summary>
		/// An image of the part rect (client coordinates) of control as it paints now, its visible
		/// children included.
		/// </summary>
		public static Bitmap PrintClient(Control control, Rectangle rect)
		{
			Bitmap bitmap = new Bitmap(System.Math.Max(1, rect.Width), System.Math.Max(1, rect.Height));
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.TranslateTransform(-rect.X, -rect.Y);
				g.SetClip(rect);
				s_Printer.Print(control, g, rect);
			}
			return bitmap;
		}

		/// <summary>
		/// Paints the part of control's parent (its background and foreground) that lies under the
		/// client rectangle clip of control, so control looks transparent there.
		/// </summary>
		public static void PaintParentUnder(Control control, Graphics g, Rectangle clip)
		{
			Control parent = control.Parent;
			if (parent == null)
				return;

			GraphicsState state = g.Save();
			// The parent paints in its own client coordinates, where the control's client area
			// begins at Location.
			g.TranslateTransform(-control.Left, -control.Top);
			clip.Offset(control.Left, control.Top);
			s_Printer.PaintOnly(parent, g, clip);
			g.Restore(state);
		}

		/// <summary>
		/// Paints controls into a graphics: a control may have any other paint through the
		/// protected InvokePaintBackground and InvokePaint.
		/// </summary>
		private sealed class ControlPrinter : Control
		{
			internal void PaintOnly(Control control, Graphics g, Rectangle clip)
			{
				PaintEventArgs e = new PaintEventArgs(g, clip);
				InvokePaintBackground(control, e);
				InvokePaint(control, e);
			}

			internal void Print(Control control, Graphics g, Rectangle clip)
			{
				PaintOnly(control, g, clip);

				// The first child is the topmost, so the children paint from the last one.
				for (int i = control.Controls.Count - 1; i >= 0; i--)
				{
					Control child = control.Controls[i];
					Rectangle childClip = Rectangle.Intersect(clip, child.Bounds);
					if (!child.Visible || childClip.IsEmpty)
						continue;

					GraphicsState state = g.Save();
					g.TranslateTransform(child.Left, child.Top);
					childClip.Offset(-child.Left, -child.Top);
					g.IntersectClip(childClip);
					Print(child, g, childClip);
					g.Restore(state);
				}
			}
		}

		private static readonly ControlPrinter s_Printer = new ControlPrinter();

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
		/// Whether the mouse is over the control's window (with nonClient) or its client area.
		/// </summary>
		public static bool ControlContainsMouse(Control control, bool nonClient)
		{
			if (!control.IsHandleCreated || !control.Visible)
				return false;
			Rectangle r = nonClient ? GetWindowRect(control) : control.RectangleToScreen(control.ClientRectangle);
			return r.Contains(Control.MousePosition);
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
