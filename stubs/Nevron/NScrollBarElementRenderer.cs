// Stand-in for the outside Nevron.UI library's NScrollBarElementRenderer: draws a scroll bar's
// arrow buttons, shaft and thumb. This base draws them the classic way in the colours of its
// palette; For picks the visual-styles renderer instead only while a theme is active.
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Nevron.Utility;

namespace Nevron.UI
{
	public class NScrollBarElementRenderer
	{
		/// <summary>
		/// The renderer for a palette: the visual-styles one when the palette uses an active theme,
		/// else a classic one.
		/// </summary>
		internal static NScrollBarElementRenderer For(NPalette palette)
		{
			NScrollBarElementRenderer renderer = palette.IsXPThemeEnabled ? new UxThemeScrollBarRenderer() : new NScrollBarElementRenderer();
			renderer.m_Palette = palette;
			return renderer;
		}

		/// <summary>
		/// A raised button in the control colour with an arrow in its direction; pressed, it is
		/// flat and the arrow moves by a pixel; disabled, the arrow is greyed.
		/// </summary>
		public virtual void RenderButton(Graphics g, NScrollBarButtonElement button)
		{
			Rectangle bounds = button.Bounds;
			if (bounds.Width == 0 || bounds.Height == 0)
				return;

			NPaletteColorTable colors = m_Palette.m_ColorTable;
			Color back = button.ItemState == ItemState.MouseOver ? colors.m_Control.LightLight : colors.m_Control.Color;
			using (SolidBrush brush = new SolidBrush(back))
				g.FillRectangle(brush, bounds);

			bool pressed = button.ItemState == ItemState.Pressed;
			Rectangle edge = new Rectangle(bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
			NUIRenderer.DrawBorder3D(g, edge, pressed ? BorderStyle3D.Rectangle : BorderStyle3D.Raised, colors.m_Control.Color, colors.ControlBorderInfo.Color);

			Rectangle arrow = bounds;
			arrow.Inflate(-bounds.Width / 4, -bounds.Height / 4);
			if (pressed)
				arrow.Offset(1, 1);
			Color arrowColor = button.ItemState == ItemState.Disabled ? colors.m_Control.Dark : colors.ControlTextInfo.Color;
			using (SolidBrush brush = new SolidBrush(arrowColor))
				NUIRenderer.DrawArrow(g, brush, arrow, button.Direction);
		}

		/// <summary>
		/// The shaft in a light shade of the control colour; the pressed track darker.
		/// </summary>
		public virtual void RenderShaft(Graphics g, NScrollBarElement element)
		{
			Rectangle bounds = element.GetShaftBounds();
			if (bounds.Width == 0 || bounds.Height == 0)
				return;

			using (SolidBrush brush = new SolidBrush(m_Palette.m_ColorTable.m_Control.LightLight))
			{
				g.FillRectangle(brush, bounds);
				Rectangle track = element.GetThumbTrackRect();
				if (track == Rectangle.Empty)
					return;
				brush.Color = m_Palette.m_ColorTable.m_Control.DarkDark;
				g.FillRectangle(brush, track);
			}
		}

		/// <summary>
		/// A raised thumb in the control colour, highlighted while hovered or pressed.
		/// </summary>
		public virtual void RenderThumb(Graphics g, NScrollBarElement element)
		{
			NThumbElement thumb = element.Thumb;
			Rectangle bounds = thumb.Bounds;
			if (!thumb.Visible || bounds.Width == 0 || bounds.Height == 0)
				return;

			NPaletteColorTable colors = m_Palette.m_ColorTable;
			Color back = thumb.ItemState == ItemState.Default ? colors.m_Control.Color : colors.HighlightLightInfo.Color;
			using (SolidBrush brush = new SolidBrush(back))
				g.FillRectangle(brush, bounds);
			Rectangle edge = new Rectangle(bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
			NUIRenderer.DrawBorder3D(g, edge, BorderStyle3D.Raised, colors.m_Control.Color, colors.ControlBorderInfo.Color);
		}

		public NPalette m_Palette;
	}
}
