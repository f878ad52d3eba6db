using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Draws a tab strip in the colours of its palette: a base line along the side that faces the
	/// pages, the tabs (rounded by the curve width for the Standard style, flat for MultiDocument),
	/// the selected tab larger and open towards the pages, the hovered one highlighted, each with
	/// its image and text.
	/// </summary>
	public class NTabStripRenderer : NUIRenderer
	{
		/// <summary>
		/// Draws the border around the parent's client area.
		/// </summary>
		protected internal virtual void DrawParentBorder(Graphics g)
		{
			Rectangle rect = m_Parent.ClientRectangle;
			m_Pen.Color = m_Palette.m_ColorTable.m_ControlBorder.Color;
			g.DrawRectangle(m_Pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
		}

		internal void DrawTabStrip(Graphics g, NTabStrip strip)
		{
			g.Clear(strip.BackColor);
			foreach (NTab tab in strip.m_Tabs)
			{
				if (tab != strip.m_SelectedTab)
					DrawTab(g, strip, tab, false);
			}

			m_Pen.Color = m_Palette.m_ColorTable.m_ControlBorder.Color;
			int w = strip.Width - 1, h = strip.Height - 1;
			switch (strip.m_TabAlign)
			{
				case TabAlign.Top: g.DrawLine(m_Pen, 0, h, w, h); break;
				case TabAlign.Bottom: g.DrawLine(m_Pen, 0, 0, w, 0); break;
				case TabAlign.Left: g.DrawLine(m_Pen, w, 0, w, h); break;
				case TabAlign.Right: g.DrawLine(m_Pen, 0, 0, 0, h); break;
			}

			if (strip.m_SelectedTab != null)
				DrawTab(g, strip, strip.m_SelectedTab, true);
		}

		/// <summary>
		/// The outline of a tab: set back from the outer side by 2 pixels unless selected, the
		/// selected one 2 pixels longer at each end; its edge on the pages' side lies just outside
		/// the strip, so the tab stays open there.
		/// </summary>
		Rectangle GetTabRect(NTabStrip strip, NTab tab, bool selected)
		{
			Rectangle b = tab.m_Bounds;
			int inset = selected ? 0 : 2, grow = selected ? 2 : 0;
			switch (strip.m_TabAlign)
			{
				case TabAlign.Bottom: return new Rectangle(b.X - grow, -1, b.Width + 2 * grow - 1, b.Height - inset);
				case TabAlign.Left: return new Rectangle(inset, b.Y - grow, b.Width - inset, b.Height + 2 * grow - 1);
				case TabAlign.Right: return new Rectangle(-1, b.Y - grow, b.Width - inset, b.Height + 2 * grow - 1);
				default: return new Rectangle(b.X - grow, inset, b.Width + 2 * grow - 1, b.Height - inset);
			}
		}

		void DrawTab(Graphics g, NTabStrip strip, NTab tab, bool selected)
		{
			NPaletteColorTable colors = m_Palette.m_ColorTable;
			Rectangle rect = GetTabRect(strip, tab, selected);
			bool document = strip.m_TabStyle == TabStyle.MultiDocument;
			bool hot = tab == strip.m_HotTab && strip.m_bHotTrack && strip.Enabled;

			if (selected || !document)
			{
				int rounding = document ? 0 : strip.m_TabCurveWidth;
				RoundingEdges edges = strip.m_TabAlign == TabAlign.Top ? RoundingEdges.Top : strip.m_TabAlign == TabAlign.Bottom ? RoundingEdges.Bottom : RoundingEdges.None;
				using (GraphicsPath path = NPathHelper.CreateRoundedPath(rect, ref rounding, edges))
				{
					if (path == null)
						return;
					m_Brush.Color = selected ? colors.m_Control.Color : hot ? colors.HighlightLightInfo.Color : NColorHelper.IncreaseBrightness(colors.m_Control.Color, -12);
					g.FillPath(m_Brush, path);
					m_Pen.Color = colors.m_ControlBorder.Color;
					g.DrawPath(m_Pen, path);
				}
			}

			Rectangle content = Rectangle.Inflate(tab.m_Bounds, -4, -2);
			Image image = strip.GetImage(tab);
			if (image != null)
			{
				Rectangle imageRect = strip.Horizontal
					? new Rectangle(content.X, content.Y + (content.Height - 16) / 2, 16, 16)
					: new Rectangle(content.X + (content.Width - 16) / 2, content.Y, 16, 16);
				DrawImage(g, image, imageRect, !strip.Enabled, true);
				if (strip.Horizontal)
					content = Rectangle.FromLTRB(imageRect.Right + 2, content.Top, content.Right, content.Bottom);
				else
					content = Rectangle.FromLTRB(content.Left, imageRect.Bottom + 2, content.Right, content.Bottom);
			}

			m_Brush.Color = strip.Enabled ? colors.m_ControlText.Color : colors.m_Control.Dark;
			using (StringFormat format = new StringFormat())
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
				if (!strip.Horizontal)
					format.FormatFlags = StringFormatFlags.DirectionVertical;
				g.DrawString(tab.Text, strip.Font, m_Brush, content, format);
			}

			if (selected && strip.m_bShowFocus && strip.Focused)
				ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(tab.m_Bounds, -3, -3));
		}

		protected internal Control m_Parent;
	}
}
