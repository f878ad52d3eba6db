using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Draws an NWaitingBar: the background in the palette's back colour, the border in the bar's
	/// border style, and the moving block: a quarter of the bar's length in the highlight colour,
	/// whose leading edge is at the bar's position.
	/// </summary>
	public class NWaitingBarRenderer : NUIRenderer
	{
		public virtual void DrawBackground(Graphics g, NWaitingBarRenderInfo info)
		{
			m_Brush.Color = m_Palette.m_ColorTable.BackColor.Color;
			g.FillRectangle(m_Brush, info.Bounds);
		}

		/// <summary>
		/// Draws the border along the edges of the bounds (the outline takes the right and bottom
		/// pixels, so the bounds are cut by one).
		/// </summary>
		public virtual void DrawBorder(Graphics g, NWaitingBarRenderInfo info)
		{
			Rectangle rect = info.Bounds;
			rect.Width -= 1;
			rect.Height -= 1;
			DrawBorder3D(g, rect, info.BorderStyle, info.BaseBorderColor, info.BaseBorderColor);
		}

		/// <summary>
		/// Draws the block inside the border: it runs along the orientation (down a vertical bar)
		/// and is cut where it passes the end.
		/// </summary>
		public virtual void DrawWaitingRect(Graphics g, NWaitingBarRenderInfo info)
		{
			Rectangle area = info.Bounds;
			area.Inflate(-info.m_BorderSize, -info.m_BorderSize);
			if (area.Width <= 0 || area.Height <= 0)
				return;

			bool horizontal = info.m_Properties.m_Orientation == Orientation.Horizontal;
			int length = System.Math.Max(1, (horizontal ? area.Width : area.Height) / 4);
			int start = info.m_Properties.m_Position - length;
			Rectangle block = horizontal ?
				new Rectangle(area.Left + start, area.Top, length, area.Height) :
				new Rectangle(area.Left, area.Top + start, area.Width, length);
			block.Intersect(area);
			if (block.Width <= 0 || block.Height <= 0)
				return;

			Color color = info.m_Enabled ? m_Palette.m_ColorTable.HighlightInfo.Color : SystemColors.GrayText;
			using (LinearGradientBrush brush = new LinearGradientBrush(block, ControlPaint.LightLight(color), color, horizontal ? 90f : 0f))
				g.FillRectangle(brush, block);
		}
	}
}
