using System.Drawing;
using System.Drawing.Drawing2D;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The Windows classic look: a flat thumb in the control colour with a dark outline and a light
	/// edge along its top and left sides.
	/// </summary>
	internal class ClassicTrackBarRenderer : NTrackBarRenderer
	{
		protected override void RenderThumbFilling(Graphics g, NTrackBarRenderCache cache, GraphicsPath path)
		{
			Color color = cache.m_ThumbItemState == ItemState.Pressed ? cache.m_Palette.m_ColorTable.m_Control.Light : cache.m_Palette.m_ColorTable.m_Control.Color;
			using (SolidBrush brush = new SolidBrush(color))
				g.FillPath(brush, path);
		}

		protected override void RenderThumbBorder(Graphics g, NTrackBarRenderCache cache, GraphicsPath path)
		{
			Rectangle r = cache.m_ThumbBounds;
			using (Pen pen = new Pen(cache.m_Palette.m_ColorTable.m_Control.DarkDark))
				g.DrawPath(pen, path);
			using (Pen light = new Pen(cache.m_Palette.m_ColorTable.m_Control.LightLight))
			{
				g.DrawLine(light, r.Left + 1, r.Top + 1, r.Right - 3, r.Top + 1);
				g.DrawLine(light, r.Left + 1, r.Top + 1, r.Left + 1, r.Bottom - 3);
			}
		}
	}
}
