/*
 * Overrides two drawing steps of NTrackBarRenderer with colours from the palette in the render
 * cache. The shaft is filled and outlined. The thumb path gets a gradient fill, followed by a
 * 3-pixel band on its tick side.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The Windows XP look: a light groove, a thumb shaded from the window colour to the control
	/// colour, with a coloured band along its tick side (hot colours while hot or pressed).
	/// </summary>
	internal class XpTrackBarRenderer : NTrackBarRenderer
	{
		protected override void RenderShaft(Graphics g, NTrackBarRenderCache cache)
		{
			Rectangle rect = this.CalcShaftLine(cache);
			using (SolidBrush brush = new SolidBrush(cache.m_Palette.m_ColorTable.m_Control.Light))
				g.FillRectangle(brush, rect);
			// DrawRectangle covers width + 1 pixels, so subtracting one keeps the outline on the
			// filled area.
			using (Pen pen = new Pen(cache.m_Palette.m_ColorTable.m_Border.Color))
				g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
		}

		protected override void RenderThumbFilling(Graphics g, NTrackBarRenderCache cache, GraphicsPath path)
		{
			Rectangle rect = cache.m_ThumbBounds;
			// A LinearGradientBrush repeats past its rectangle, so growing it by one pixel keeps a
			// wrapped seam off the thumb's edge.
			rect.Inflate(1, 1);
			float angle = cache.m_Orientation == System.Windows.Forms.Orientation.Horizontal ? 0 : 90;
			using (LinearGradientBrush brush = new LinearGradientBrush(rect, cache.m_Palette.m_ColorTable.WindowInfo.Color, cache.m_Palette.m_ColorTable.m_Control.Color, angle))
				g.FillPath(brush, path);

			bool hot = cache.m_ThumbItemState == ItemState.Hot || cache.m_ThumbItemState == ItemState.Pressed;
			Color band = hot ? cache.m_Palette.m_ColorTable.m_ButtonHotEnd.Color : cache.m_Palette.m_ColorTable.m_ButtonNormalEnd.Color;
			Rectangle r = cache.m_ThumbBounds;
			// For TopLeft ticks the band starts one pixel inside the top (or left) edge; for any
			// other tick style it sits at the bottom (or right). Example: Top 10, Height 20 gives
			// Bottom 30, so the band covers rows 26 to 28 and leaves row 29 free.
			Rectangle bandRect = cache.m_Orientation == System.Windows.Forms.Orientation.Horizontal
				? new Rectangle(r.Left + 1, cache.m_TickStyle == System.Windows.Forms.TickStyle.TopLeft ? r.Top + 1 : r.Bottom - 4, r.Width - 2, 3)
				: new Rectangle(cache.m_TickStyle == System.Windows.Forms.TickStyle.TopLeft ? r.Left + 1 : r.Right - 4, r.Top + 1, 3, r.Height - 2);
			using (SolidBrush brush = new SolidBrush(band))
				g.FillRectangle(brush, bandRect);
		}
	}
}
