/*
 * Draws a tab control's outer border into the control's rectangle, clipped to its client area, in
 * a style chosen by the palette.
 */
using System.Windows.Forms;
using System.Drawing;

using Nevron.UI;
using Nevron.UI.WinForm.Controls;


namespace Nevron.UI.WinForm.Controls
{
	#region NTabControlRenderer

	public class NTabControlRenderer : NTabStripRenderer
	{
		/// <summary>
		/// DrawParentBorder and ParentBorderRect cast this stored parent back to NTabControl.
		/// </summary>
		public NTabControlRenderer(NTabControl tab)
		{
			m_Parent = tab;
		}

		protected internal override void DrawParentBorder(Graphics g)
		{
			NTabControl tab = m_Parent as NTabControl;
			Rectangle parentRect = tab.GetParentBorderRect();
			
			// Keeps border strokes inside the control's client area.
			g.SetClip(tab.ClientRectangle);

			// Any non-zero palette style draws a thick flat border and returns early, so
			// FlatBorders only matters for style zero.
			if ((int)m_Palette.PaletteStyle != 0)
			{
				BorderStyle3D borderStyle = BorderStyle3D.FlatThick;
				borderStyle = BorderStyle3D.FlatThick;
				NUIRenderer.DrawBorder3D(g, parentRect, borderStyle, m_Palette.m_ColorTable.m_Control.Color, m_Palette.m_ColorTable.m_ControlBorder.Color);
				return;
			}
			if (m_Palette.FlatBorders == false)
			{
				NUIRenderer.DrawBorder3D(g, parentRect, BorderStyle3D.Flat3D, m_Palette.m_ColorTable.m_Control.Color, m_Palette.m_ColorTable.m_ControlBorder.Color);
			}
			else
			{
				m_Pen.Color = m_Palette.m_ColorTable.m_ControlBorder.Color;
				g.DrawRectangle(m_Pen, parentRect);
			}
		}

		public Rectangle ParentBorderRect
		{
			get
			{
				return ((NTabControl)m_Parent).GetParentBorderRect();
			}
		}
	}
	
	#endregion
}
