/*
 * Paints a popup caption: the background is filled from an NFillInfo, then each visible caption
 * button is drawn. A button is drawn from the image set for its current state, or otherwise from
 * palette colors as a gradient background, border and centered glyph. Two shared instances are
 * exposed, a default one and an Office 2003 one. Palette must be assigned before buttons are
 * rendered, because the colors are read from it.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Nevron.UI;
using Nevron.Dom;



namespace Nevron.UI.WinForm.Controls
{
	public class NPopupNotifyRenderer
	{
		// Public members
		public NPalette Palette;

		// Public constructor
		public NPopupNotifyRenderer() : base ()
		{
		}
		
		#region Public static members
		/// <summary>
		/// Shared instance; its Palette field belongs to every caller that uses it.
		/// </summary>
		public static readonly NPopupNotifyRenderer Default = new NPopupNotifyRenderer();
		#endregion

		#region Internal static members
		internal static readonly NPopupNotifyRenderer Office2003 = new Office2003PopupRenderer();
		#endregion
		
		#region Public methods
		/// <summary>
		/// The background is filled only when info is non-null and enabled; the buttons are drawn
		/// either way.
		/// </summary>
		public virtual void RenderCaption(Graphics g, NFillInfo info, NCaptionElement caption)
		{
			// Fill the background
			if (info != null && info.Enabled)
			{
				Rectangle bounds = caption.Bounds;
				Brush brush = info.CreateBrush(bounds, 0, RoundingEdges.None);
				g.FillRectangle(brush, bounds);
				brush.Dispose();
			}
			
			// Iterate through the buttons and render them
			NNodeList buttonList = caption.Children(null);
			// Children that are not NCaptionButtonItem are skipped by the as-cast, as are hidden
			// buttons.
			for (int i = 0, count = buttonList.Count; i < count; ++i)
			{
				NCaptionButtonItem button = buttonList[i] as NCaptionButtonItem;

				// Skip null or hidden buttons
				if (button == null || !button.Visible)
					continue;

				RenderCaptionButton(g, button);
			}
		}
		#endregion
		
		#region Overridables
		protected virtual void RenderCaptionButton(Graphics g, NCaptionButtonItem button)
		{
			// Obtain the image for the current button state
			NUIItemImageSet imageSet = button.ImageSet;
			Image buttonImage = null;

			// Next define the colors
			Color backEndColor = Color.Empty;
			Color backStartColor = Color.Empty;
			Color outerBorderColor = Color.Empty;
			Color glyphColor = Color.Empty;

			bool drawButtonRect = true;

			// Normal draws no background; Hot and Pressed use their own gradient colors and the
			// shared button border, and Pressed reuses the hot glyph color.
			switch (button.ItemState)
			{
				case ItemState.Normal:
				
					drawButtonRect		= false;
					glyphColor			= Palette.m_ColorTable.GlyphNormal.Color;
					buttonImage			= imageSet.NormalImage;
					
					break;
				
				case ItemState.Hot:
					
					backEndColor		= Palette.m_ColorTable.HotBackEnd.Color;
					backStartColor		= Palette.m_ColorTable.HotBackStart.Color;
					outerBorderColor	= Palette.m_ColorTable.ButtonBorder.Color;
					glyphColor			= Palette.m_ColorTable.GlyphHot.Color;
					buttonImage			= imageSet.HotImage;
					break;

				case ItemState.Pressed:

					backEndColor		= Palette.m_ColorTable.PressedBackEnd.Color;
					backStartColor		= Palette.m_ColorTable.PressedBackStart.Color;
					outerBorderColor	= Palette.m_ColorTable.ButtonBorder.Color;
					glyphColor			= Palette.m_ColorTable.GlyphHot.Color;
					buttonImage			= imageSet.PressedImage;
					break;
			}

			// Get the button bounds
			Rectangle buttonRect = button.Bounds;

			// If there is an image, we must draw it and return
			if (buttonImage != null)
			{
				// An image for the current state replaces all drawing, so no background, border or
				// glyph is painted.
				g.DrawImage(buttonImage, buttonRect);
				return;
			}

			// Then draw the background
			if (drawButtonRect)
			{
				LinearGradientBrush backgroundBrush = new LinearGradientBrush(
					buttonRect, backEndColor, backStartColor, 90.0f);
				g.FillRectangle(backgroundBrush, buttonRect);
				backgroundBrush.Dispose();

				// Then the border for this button
				Pen borderPen = new Pen(outerBorderColor);
				Rectangle borderRect = buttonRect;
			
				// The rectangle is shrunk by one pixel because GDI+ DrawRectangle covers Width+1
				// by Height+1 pixels, which keeps the border inside the button bounds.
				borderRect.Width --;
				borderRect.Height --;

				g.DrawRectangle(borderPen, borderRect);
				borderPen.Dispose();
			}

			CommonGlyphs glyph = button.Glyph;
			if (glyph == CommonGlyphs.None)
				return;

			Size glyphSize = button.GlyphSize;

			// Finally draw the glyph
			Rectangle glyphRect = NLayoutHelper.CenterRect(buttonRect, glyphSize); 
			// The glyph is centered in the button with its own GlyphSize, regardless of whether a
			// background was drawn.
			NGlyphRenderer.DrawGlyph(g, glyphRect, glyph, glyphColor, true);
		}
		#endregion
	}
}
