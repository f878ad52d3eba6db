using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The drawing helpers of the renderers that the command bars, menus, list and text boxes use.
	/// </summary>
	public partial class NUIRenderer
	{
		/// <summary>
		/// Takes over a change of the palette: the base keeps nothing that depends on it.
		/// </summary>
		public virtual void Update()
		{
		}

		/// <summary>
		/// Fills an arrow pointing in direction into rect in color; greyed when not enabled.
		/// </summary>
		public static void DrawArrow(Graphics g, Rectangle rect, Direction direction, Color color, bool enabled)
		{
			using (SolidBrush brush = new SolidBrush(enabled ? color : SystemColors.GrayText))
				DrawArrow(g, brush, rect, direction);
		}

		/// <summary>
		/// Draws a check mark into rect with lines in color.
		/// </summary>
		public static void DrawCheckGlyph(Graphics g, Rectangle rect, Color color)
		{
			int size = Math.Min(rect.Width, rect.Height) - 4;
			if (size < 3)
				return;
			int x = rect.X + (rect.Width - size) / 2, y = rect.Y + (rect.Height - size) / 2;
			Point[] points = { new Point(x, y + size / 2), new Point(x + size / 3, y + size - 1), new Point(x + size - 1, y) };
			using (Pen pen = new Pen(color, 2))
				g.DrawLines(pen, points);
		}

		/// <summary>
		/// Paints into g (in the coordinates of control) what parent paints under the rect of
		/// control, so that control looks transparent.
		/// </summary>
		public static void DrawTransparentBackground(Graphics g, Control parent, Control control, Rectangle rect)
		{
			if (parent == null)
				return;
			GraphicsState state = g.Save();
			g.TranslateTransform(-control.Left, -control.Top);
			rect.Offset(control.Left, control.Top);
			PaintEventArgs e = new PaintEventArgs(g, rect);
			PaintInvoker.Instance.Paint(parent, e);
			g.Restore(state);
		}

		/// <summary>
		/// The size text takes in font with format, rounded up.
		/// </summary>
		public static Size MeasureText(Graphics g, string text, Font font, StringFormat format)
		{
			if (string.IsNullOrEmpty(text))
				return Size.Empty;
			return Size.Ceiling(g.MeasureString(text, font, int.MaxValue, format));
		}

		/// <summary>
		/// The string format the renderer draws its texts with.
		/// </summary>
		protected internal StringFormat m_StringFormat;

		/// <summary>
		/// Calls the background and foreground painting of another control.
		/// </summary>
		sealed class PaintInvoker : Control
		{
			internal static readonly PaintInvoker Instance = new PaintInvoker();

			internal void Paint(Control control, PaintEventArgs e)
			{
				InvokePaintBackground(control, e);
				InvokePaint(control, e);
			}
		}
	}

	public partial class NControlRenderer
	{
		/// <summary>
		/// Takes over a change of the palette: the parent is painted again.
		/// </summary>
		public override void Update()
		{
			base.Update();
			if (m_Parent != null)
				m_Parent.Invalidate();
		}
	}
}
