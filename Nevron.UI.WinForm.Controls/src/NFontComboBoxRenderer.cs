/*
 * Draws font entries in a combobox list. Items that are not NFontListBoxItem fall back to the base
 * renderer. Font items get a hover or plain background, then their name and, depending on the
 * display style, a sample drawn in the font itself, followed by focus, image, checkmark and border
 * decorations. DrawImage is overridden with an empty body; a font item's image is drawn inside
 * DrawItem instead, and only when m_Info.l11llIl1ll is set.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	// ***********************************************************************
	/// <summary>
	/// Summary description for NFontComboBoxRenderer.
	/// </summary>
	public class NFontComboBoxRenderer :	NComboBoxRenderer
	{
		// ***************************************************************	
		// ****************************** CTors **************************
		// ***************************************************************
		public NFontComboBoxRenderer( NComboBoxList list ) : base(list)
		{
		}
		
		// ***************************************************************
		// **************************** Methods **************************
		// ***************************************************************
		public override void DrawItem(Graphics g, NListBoxItem item)
		{		// *****************
			if(this.m_List == null)
				return;

			// Items with no width are skipped before any rectangles are computed or anything is
			// drawn.
			if(item.ItemRect.Width <= 0)
				return;

			NFontListBoxItem fontItem = item as NFontListBoxItem;
			
			if(fontItem == null)
			{	base.DrawItem(g, item);
				return;
			}

			this.m_bUseColumnOnLeft = true;
			// Calculate the rects of the items
			this.UpdateRects(g, item);

			if(!this.m_List.Enabled)
			{	this.DrawItemDisabled(g, item);
				return;
			}
			
			// If the item is hovered fill with the highlighted color
			if(item.Hovered)
			{	this.FillHover(g, this.m_FillRect, 90f);
				this.m_Brush.Color = this.m_Palette.m_ColorTable.l11IIIll1.Color;
			}
			else
			{	if(this.m_List.columnOnLeft)
					this.DrawColumn(g, item);
				
				// The item is not hovered
				// Fill with the back color
				this.m_Brush.Color = this.m_Palette.m_ColorTable.l1lll1II.Color;
				g.FillRectangle(this.m_Brush, this.m_TextRect);
				// Use the text color
				this.m_Brush.Color = this.m_Palette.m_ColorTable.l1IIl1II1.Color;
			}
			
			// The text rectangle moves 5 pixels right but narrows by only 4, so its right edge
			// grows by one. For example, X 20 with width 100 becomes X 25 with width 96, moving
			// the right edge from 120 to 121.
			this.m_TextRect.X += 5;
			this.m_TextRect.Width -= 4;
			this.DrawItemText(g, fontItem, this.m_Brush.Color);
			
			// Draw the focus rectangle if needed
			if(item.m_bFocused && this.m_List.showFocusRectEnabled)
				this.DrawFocusRect(g, this.m_FocusRect, m_Brush.Color);
			
			// Draw the item image
			if(fontItem.m_Info.l11llIl1ll)
				g.DrawImage(NUIManager.l1lII1l11l.Images[0], this.m_ImageRect);

			// Draw checkmark if needed
			if(this.m_List.checkBoxesEnabled)
				DrawCheckMark(g, item);			

			// If the item rect should not be drawn return
			if(!this.m_List.ShouldDrawItemRect( item ))
				return;

			// Draw border
			this.m_FillRect.Width -= 1;
			// Both dimensions shrink by one because GDI+ DrawRectangle covers one pixel beyond the
			// given width and height.
			this.m_FillRect.Height -= 1;
			this.m_Pen.Color = this.m_Palette.m_ColorTable.l11Ill1II.Color;
			g.DrawRectangle( this.m_Pen, this.m_FillRect );

			// The inner white highlight is drawn only for blended palettes with a border highlight.
			if(this.m_Palette.BlendStyle == BlendStyle.NoBlend || this.m_Palette.m_BorderHighlight == 0)
				return;
			
			// Draw highlight
			this.m_Pen.Color = Color.White;
			// The white highlight is traced one pixel inside the border just drawn.
			this.m_FillRect.Inflate(-1, -1);
			g.DrawRectangle(this.m_Pen, this.m_FillRect);
			// *****************
		}
		public override void DrawImage(Graphics g, NListBoxItem item)
		{		// *****************
				// *****************
		}
		internal void DrawItemText(Graphics g, NFontListBoxItem item, Color c)
		{		// *****************
				Rectangle rcText = this.m_TextRect;
				
				// The sample begins SampleHeight pixels to the right of the name's start but keeps
				// the full text width.
				Rectangle rcText2 = new Rectangle(
					m_TextRect.Left + item.SampleHeight , 
					m_TextRect.Top, 
					m_TextRect.Width, 
					m_TextRect.Height);
				Font font;

				// Any display style other than these three draws no text.
				switch(item.m_Style)
				{	case FontDisplayStyle.Name:
						Nevron.UI.NTextRenderer.DrawText(g, this.m_List.Font, rcText, item.m_sText, c, NListBoxRenderer.DrawTextFlags);
						break;
					case FontDisplayStyle.NameInFont:				
						// A new Font is created from the item's info on every draw and disposed
						// right after use.
						font = item.m_Info.CreateFont();
						Nevron.UI.NTextRenderer.DrawText(g, font, rcText, item.m_sText, c, NListBoxRenderer.DrawTextFlags);
						font.Dispose();
						break;
					case FontDisplayStyle.NameAndSample:
						Nevron.UI.NTextRenderer.DrawText(g, this.m_List.Font, rcText, item.m_sText, c , NListBoxRenderer.DrawTextFlags);

						font = item.m_Info.CreateFont();
						Nevron.UI.NTextRenderer.DrawText(g, font, rcText2, NFontListBoxRenderer.SampleText, c , NListBoxRenderer.DrawTextFlags);	
						
						font.Dispose();
						break;
				}
				// *****************
		}
		// *****************
	}
}
