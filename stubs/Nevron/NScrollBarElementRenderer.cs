// Stand-in for the outside Nevron.UI library's NScrollBarElementRenderer: draws a scroll bar's
// arrow buttons, shaft and thumb. This base draws them the classic way in the colours of its
// palette; For picks the visual-styles renderer instead only while a theme is active. The shared
// renderers the controls pick by colour scheme are its static fields.
using System.Drawing;
using System.Drawing.Drawing2D;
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

		// The shared renderers the controls pick by colour scheme: the classic look, the
		// visual-styles look (classic while no theme is active), the flat look of the palette's
		// colours and its blended (Office 2003) form. The controls set m_Palette before use.
		public static readonly NScrollBarElementRenderer s_Classic = new NScrollBarElementRenderer();
		public static readonly NScrollBarElementRenderer Standard = s_Classic;
		public static readonly NScrollBarElementRenderer StandardStyleRenderer = s_Classic;
		public static readonly NScrollBarElementRenderer s_Windows2000 = s_Classic;
		public static readonly NScrollBarElementRenderer lIl11I1I1I = s_Classic;
		public static readonly NScrollBarElementRenderer s_WindowsXP = new ThemedScrollBarElementRenderer();
		public static readonly NScrollBarElementRenderer OfficeXP = s_WindowsXP;
		public static readonly NScrollBarElementRenderer XPStyleRenderer = s_WindowsXP;
		public static readonly NScrollBarElementRenderer lIlll1lII1 = s_WindowsXP;
		public static readonly NScrollBarElementRenderer s_Applications = new PaletteScrollBarElementRenderer(false);
		public static readonly NScrollBarElementRenderer Flat = s_Applications;
		public static readonly NScrollBarElementRenderer PaletteStyleRenderer = s_Applications;
		public static readonly NScrollBarElementRenderer lIlI1lll11 = s_Applications;
		public static readonly NScrollBarElementRenderer Office2003 = new PaletteScrollBarElementRenderer(true);
		public static readonly NScrollBarElementRenderer s_Office2007 = Office2003;
	}

	/// <summary>
	/// Draws through the visual-styles renderer while a theme is active, else the classic way.
	/// </summary>
	class ThemedScrollBarElementRenderer : NScrollBarElementRenderer
	{
		public override void RenderButton(Graphics g, NScrollBarButtonElement button)
		{
			if (Themed != null) Themed.RenderButton(g, button); else base.RenderButton(g, button);
		}

		public override void RenderShaft(Graphics g, NScrollBarElement element)
		{
			if (Themed != null) Themed.RenderShaft(g, element); else base.RenderShaft(g, element);
		}

		public override void RenderThumb(Graphics g, NScrollBarElement element)
		{
			if (Themed != null) Themed.RenderThumb(g, element); else base.RenderThumb(g, element);
		}

		NScrollBarElementRenderer Themed
		{
			get
			{
				if (!NUxTheme.IsThemeActive())
					return null;
				m_Themed.m_Palette = m_Palette;
				return m_Themed;
			}
		}

		readonly NScrollBarElementRenderer m_Themed = new UxThemeScrollBarRenderer();
	}

	/// <summary>
	/// Draws flat buttons and thumb in the palette's colours: the control colour with a border,
	/// the highlight shades while hovered and pressed; blended from their light shade when
	/// gradient.
	/// </summary>
	class PaletteScrollBarElementRenderer : NScrollBarElementRenderer
	{
		public PaletteScrollBarElementRenderer(bool gradient)
		{
			m_bGradient = gradient;
		}

		public override void RenderButton(Graphics g, NScrollBarButtonElement button)
		{
			Rectangle bounds = button.Bounds;
			if (bounds.Width == 0 || bounds.Height == 0)
				return;
			Fill(g, bounds, button.ItemState);
			Rectangle arrow = bounds;
			arrow.Inflate(-bounds.Width / 4, -bounds.Height / 4);
			NPaletteColorTable colors = m_Palette.m_ColorTable;
			Color arrowColor = button.ItemState == ItemState.Disabled ? colors.m_Control.Dark : colors.ControlTextInfo.Color;
			using (SolidBrush brush = new SolidBrush(arrowColor))
				NUIRenderer.DrawArrow(g, brush, arrow, button.Direction);
		}

		public override void RenderThumb(Graphics g, NScrollBarElement element)
		{
			NThumbElement thumb = element.Thumb;
			if (!thumb.Visible || thumb.Bounds.Width == 0 || thumb.Bounds.Height == 0)
				return;
			Fill(g, thumb.Bounds, thumb.ItemState);
		}

		void Fill(Graphics g, Rectangle bounds, ItemState state)
		{
			NPaletteColorTable colors = m_Palette.m_ColorTable;
			NColorInfo back = state == ItemState.Pressed ? colors.PressedLightInfo : state == ItemState.MouseOver ? colors.HighlightLightInfo : colors.m_Control;
			NColorInfo border = state == ItemState.Pressed ? colors.PressedBorderInfo : state == ItemState.MouseOver ? colors.HighlightInfo : colors.ControlBorderInfo;
			if (m_bGradient)
			{
				using (LinearGradientBrush brush = new LinearGradientBrush(bounds, back.LightLight, back.Color, 0f))
					g.FillRectangle(brush, bounds);
			}
			else
			{
				using (SolidBrush brush = new SolidBrush(back.Color))
					g.FillRectangle(brush, bounds);
			}
			using (Pen pen = new Pen(border.Color))
				g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
		}

		readonly bool m_bGradient;
	}
}
