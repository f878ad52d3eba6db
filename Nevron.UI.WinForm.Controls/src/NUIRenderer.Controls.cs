using System.Drawing;
using System.Drawing.Drawing2D;

namespace Nevron.UI.WinForm.Controls
{
	public partial class NUIRenderer
	{
		/// <summary>
		/// The string format the renderers share for texts they turn (the progress bar's).
		/// </summary>
		protected internal static StringFormat s_StringFormat = new StringFormat(StringFormat.GenericDefault);
	}

	/// <summary>
	/// The hover fill and the row highlight settings of the renderers that draw for one control
	/// (the tree view sets them from its own settings).
	/// </summary>
	public partial class NControlRenderer
	{
		/// <summary>
		/// Fills rect with the highlight: plain without blending, else a gradient from its light
		/// shade to it along angle.
		/// </summary>
		protected internal void FillHover(Graphics g, Rectangle rect, float angle)
		{
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			NColorInfo highlight = m_Palette.m_ColorTable.HighlightInfo;
			if (m_Palette.BlendStyle == BlendStyle.None)
			{
				m_Brush.Color = highlight.Color;
				g.FillRectangle(m_Brush, rect);
				return;
			}
			using (LinearGradientBrush brush = new LinearGradientBrush(rect, highlight.Light, highlight.Color, angle))
				g.FillRectangle(brush, rect);
		}

		// Whether the highlight spans the whole row, and whether the selection is hidden while the
		// control has no focus.
		protected internal bool m_FullRowHighlight;
		protected internal bool m_HideSelection;
	}
}
