/*
 * Paints a status bar through its palette, reusing the renderer's brush and pen and setting their
 * colour just before each fill or line. DrawPanel works in a fixed order: back colour, 3D border,
 * optional separator, then either hands the inner rectangle to the owner's DrawItem and stops, or
 * draws the image and text itself.
 */
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Draws a status bar in its palette: the background, each panel (its back colour, border,
	/// image and text, or the owner's drawing for an owner-drawn panel, then its separator) and the
	/// sizing grip.
	/// </summary>
	public class NStatusBarRenderer : NUIRenderer
	{
		public NStatusBarRenderer(NStatusBar parent)
		{
			m_Parent = parent;
			// Every panel's text starts from these flags; DrawPanel adds the horizontal alignment
			// of each panel.
			m_TextFormatFlags = TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;
		}

		public virtual void DrawParentBackground(Graphics g)
		{
			m_Brush.Color = m_Parent.BackColor;
			g.FillRectangle(m_Brush, m_Parent.ClientRectangle);
			m_Pen.Color = m_Palette.m_ColorTable.m_Control.Dark;
			g.DrawLine(m_Pen, 0, 0, m_Parent.Width, 0);
		}

		public virtual void DrawPanel(Graphics g, NStatusBarPanel panel)
		{
			Rectangle bounds = panel.ContentBounds;
			m_Brush.Color = panel.BackColor;
			g.FillRectangle(m_Brush, bounds);
			NUIRenderer.DrawBorder3D(g, new Rectangle(bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1), panel.BorderStyle, m_Palette.m_ColorTable.m_Control.Color, m_Palette.m_ColorTable.m_Control.Dark);

			if (m_Parent.SeparatorsEnabled)
			{
				m_Pen.Color = m_Palette.m_ColorTable.m_Control.Dark;
				// The separator sits on the last pixel column of the panel's layout bounds, 2
				// pixels short of the content's top and bottom.
				int x = panel.LayoutBounds.Right - 1;
				g.DrawLine(m_Pen, x, bounds.Top + 2, x, bounds.Bottom - 2);
			}

			Rectangle content = Rectangle.Inflate(bounds, -panel.BorderWidth, -panel.BorderWidth);
			if (panel.Style == StatusBarPanelStyle.OwnerDraw)
			{
				// Owner-drawn panels get the rectangle inside the border and return here, so no
				// image or text is drawn for them.
				m_Parent.RaiseDrawItem(new StatusBarDrawItemEventArgs(g, m_Parent.Font, content, panel.Index, DrawItemState.None, panel, panel.ForeColor, panel.BackColor));
				return;
			}

			content.Inflate(-2, 0);
			Image image = panel.GetImage();
			if (image != null)
			{
				Size size = image.Size;
				// The image is centred vertically: a 20-pixel-high content area and a 16-pixel
				// image give a 2-pixel offset; the text then starts 2 pixels past the image.
				g.DrawImage(image, new Rectangle(content.X, content.Y + (content.Height - size.Height) / 2, size.Width, size.Height));
				content.X += size.Width + 2;
				content.Width -= size.Width + 2;
			}

			TextFormatFlags flags = m_TextFormatFlags;
			if (panel.Alignment == HorizontalAlignment.Center)
				flags |= TextFormatFlags.HorizontalCenter;
			else if (panel.Alignment == HorizontalAlignment.Right)
				flags |= TextFormatFlags.Right;
			TextRenderer.DrawText(g, panel.Text, m_Parent.Font, content, panel.ForeColor, flags);
		}

		/// <summary>
		/// The sizing grip in the bottom-right corner: three rows of dots in the palette's shades.
		/// </summary>
		public virtual void DrawGripper(Graphics g)
		{
			Rectangle client = m_Parent.ClientRectangle;
			Color dark = m_Palette.m_ColorTable.m_Control.Dark;
			Color light = m_Palette.m_ColorTable.m_Control.LightLight;
			for (int row = 0; row < 3; row++)
			{
				for (int col = 0; col < 3 - row; col++)
				{
					// Rows hold three, two and one dots, 4 pixels apart; with Right at 100, row 0
					// sits at x 96, 92 and 88, each dark dot over a light one shifted 1 pixel
					// down-right.
					int x = client.Right - 4 - col * 4;
					int y = client.Bottom - 4 - row * 4;
					m_Brush.Color = light;
					g.FillRectangle(m_Brush, x + 1, y + 1, 2, 2);
					m_Brush.Color = dark;
					g.FillRectangle(m_Brush, x, y, 2, 2);
				}
			}
		}

		internal NStatusBar m_Parent;
		internal TextFormatFlags m_TextFormatFlags;
	}

	public partial class NUIRenderer
	{
		public static Size MeasureText(Graphics g, string text, Font font, TextFormatFlags flags)
		{
			if (string.IsNullOrEmpty(text))
				return Size.Empty;
			// An unbounded proposed size keeps the text from wrapping; null or empty text measures
			// as Size.Empty.
			return TextRenderer.MeasureText(g, text, font, new Size(int.MaxValue, int.MaxValue), flags);
		}
	}
}
