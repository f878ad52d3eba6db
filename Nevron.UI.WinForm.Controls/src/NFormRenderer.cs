/*
 * Paints a form's non-client frame: the caption strip with its text, icon and buttons, plus the
 * left, right and bottom borders. DrawCaption renders into an off-screen NMemoryGraphics the size
 * of CaptionBounds. It then calls DrawCaptionText, DrawCaptionImage and DrawCaptionButtons in that
 * order and copies the buffer onto the target with BitBlt; DrawFrame paints straight onto its
 * Graphics. Both pick the Appearance segmented image for the current IsActive state, or fall back
 * to gradients and lines in palette colors, and record that choice in ImageMissing, which
 * DrawCaptionText reads to pick text colors. The bounds, Appearance, m_Palette, m_Controller and
 * CaptionRenderCache must be set before drawing.
 */
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.Utility;
using System;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
namespace Nevron.UI.WinForm.Controls
{
	public partial class NFormRenderer
	{
		#region Fields

		/// <summary>
		/// Supplies windowState, windowHandle and the caption element's button list used by the
		/// drawing methods and ShowWindow.
		/// </summary>
		internal FormFrameController m_Controller;
		internal NFrameAppearance Appearance;
		/// <summary>
		/// Area the segmented image paints its left, top, right and bottom segments into when
		/// DrawFrame uses the image path.
		/// </summary>
		internal Rectangle FrameBounds;
		internal Rectangle CaptionBounds;
		/// <summary>
		/// Used only by the manual frame path; LeftBorderBounds and RightBorderBounds widths also
		/// position the bottom strip's top line.
		/// </summary>
		internal Rectangle LeftBorderBounds;
		internal Rectangle BottomBounds;
		internal Rectangle RightBorderBounds;
		/// <summary>
		/// Excluded from the clip before the image frame is painted, so the image segments cannot
		/// draw over this area.
		/// </summary>
		internal Rectangle ClipBounds;
		/// <summary>
		/// Supplies the caption text, its bounds, the caption image and its bounds; it must be
		/// non-null because ClearReferencese calls Reset on it.
		/// </summary>
		internal NUIItemRenderCache CaptionRenderCache;
		internal NPalette m_Palette;
		
		/// <summary>
		/// Indicates whether the form is active
		/// </summary>
		internal bool IsActive;

		internal bool IsHovered;
		
		/// <summary>
		/// Indicates whether caption background is drawn using images or GDI+
		/// </summary>
		internal bool ImageMissing;

		#endregion

		public NFormRenderer()
		{
		}
		
		#region NFormRenderer Implementation		
		public virtual void DrawCaption(Graphics g)
		{
			// validate the client rectangle width and height
			int width = CaptionBounds.Width;
			int height = CaptionBounds.Height;
			
			// Returns before any buffer is allocated, so a form with a zero-height caption draws
			// nothing here.
			if(width <= 0 || height <= 0)
			{
				return;
			}
			
			// create a bitmapgraphics object for current rendering session
			NMemoryGraphics memoryGraphics = new NMemoryGraphics(g, CaptionBounds.Size);

			// since we want to bitblt the DC onto the screen using the default GDI+
			// mode is not sufficient - we manually select more quality settings.
			Graphics graphics = memoryGraphics.Graphics;
			graphics.SmoothingMode = SmoothingMode.AntiAlias;

			// caclulate the caption segmented image
			NSegmentedImage image = IsActive ? Appearance.frameActiveImage : Appearance.frameInactiveImage;
			
			// Stored in a field because DrawCaptionText, called later in this method, reads it to
			// choose colors.
			ImageMissing = image == null || image.Image == null;
			
			// set bitmap background
			if(!ImageMissing)
			{
				image.Paint(graphics, CaptionBounds, ImageSegment.Center);
			}
			else
			{
				// in case we do not have background image we
				// should pain the background manually using GDI+
				Color startColor = IsActive ? m_Palette.m_ColorTable.l11II1I.Color : m_Palette.m_ColorTable.l11II1I.Light;
				Color endColor = m_Palette.m_ColorTable.l11II1I.LightLight;
				Color borderColor = m_Palette.m_ColorTable.l11II1I.Dark;

				Rectangle fillBounds = CaptionBounds;
				// Growing by one pixel on each side pushes the gradient edges outside the caption:
				// a 100x30 caption fills a 102x32 rectangle starting at -1,-1. The 90f angle runs
				// the gradient from top to bottom.
				fillBounds.Inflate(1, 1);
				
				LinearGradientBrush brush = new LinearGradientBrush(fillBounds, startColor, endColor, 90f);
				graphics.FillRectangle(brush, fillBounds);
				brush.Dispose();
						
				Pen pen = NGdiCache.SharedPen;
				pen.Color = borderColor;

				Rectangle borderBounds = CaptionBounds;
				// DrawRectangle draws its right edge at X+Width, so one is removed. For a
				// 0,0,100,30 caption the rectangle is 99x31, its right edge lands on column 99,
				// and its bottom edge at y=31 falls outside the 30-pixel buffer. That is why the
				// bottom line is drawn separately below.
				borderBounds.Width -= 1;
				borderBounds.Height += 1;
				graphics.DrawRectangle(pen, borderBounds);

				// when maximized - draw the last line manually!
				if(m_Controller.windowState == FormWindowState.Maximized)
				{
					graphics.DrawLine(pen, 0, CaptionBounds.Bottom - 1, CaptionBounds.Width - 1, CaptionBounds.Bottom - 1);
				}
				// otherwise leave it to the background image - it might have some unique coloring
				else
				{
					// The bottom line stops short of the border columns: with width 100 and both
					// borders 4, it runs from x=4 to x=95.
					graphics.DrawLine(pen, Appearance.leftBorder, CaptionBounds.Bottom - 1, CaptionBounds.Width - Appearance.rightBorder - 1, CaptionBounds.Bottom - 1);
				}
			}

			// draw the caption text
			this.DrawCaptionText(graphics);

			// draw the system image
			DrawCaptionImage(graphics);

			// draw the caption buttons
			this.DrawCaptionButtons(graphics);

			// bitblt if necessary
			if(memoryGraphics.HBitmap != IntPtr.Zero)
			{
				// Copies the full width x height of the buffer to the target's origin, only when
				// the memory graphics holds a bitmap handle.
				IntPtr hdc = g.GetHdc();
				NGdi32.BitBlt(hdc, 0, 0, width, height, memoryGraphics.DC, 0, 0, 13369376u);
				g.ReleaseHdc(hdc);
			}
            
			// Disposed only after the copy, because BitBlt reads from memoryGraphics.DC.
			memoryGraphics.Dispose();
        }

		public virtual void DrawFrame(Graphics g)
		{
			// calculate the frame segmented image
			NSegmentedImage image = IsActive ? Appearance.frameActiveImage : Appearance.frameInactiveImage;
			
			ImageMissing = image == null || image.Image == null;
			
			// set bitmap background
			if(!ImageMissing)
			{
				// just draw the frame directly without caching it because the 
				// frame will be redrawn anyway if it was not updated.
				// The caching is done only in WM_PAINT
				g.ExcludeClip(ClipBounds);
				image.Paint(g, FrameBounds, ImageSegment.Left | ImageSegment.Top | ImageSegment.Right | ImageSegment.Bottom);
			}
			else
			{
				#region Draw frame manually
			
				// precache all necessary colors and objects
				this.PrecacheFrameObjects();
			
				Color darkColor = m_Palette.m_ColorTable.l11II1I.Dark;
				Color lightColor = m_Palette.m_ColorTable.l11II1I.LightLight;
                
				// DrawCaption also sets SharedPen's color, so both colors are reassigned here
				// before any drawing.
				Pen pen = NGdiCache.SharedPen;
				SolidBrush brush = NGdiCache.SharedBrush;

				pen.Color = darkColor;
				brush.Color = lightColor;
            
				// draw the left rectangle
				Rectangle bounds;
				int width = LeftBorderBounds.Width, height = LeftBorderBounds.Height;
				if(width > 0 && height > 0)
				{
					bounds = LeftBorderBounds;
					if(width > 2)
					{
						// The fill is inset one pixel from each side and extends one pixel below:
						// a 4-pixel-wide border at x=0 fills columns 1 and 2.
						Rectangle fillBounds = new Rectangle(bounds.Left + 1,  bounds.Top, width - 2, height + 1);
						g.FillRectangle(brush, fillBounds);
					}
					// Starting at Top-1 makes the side line touch the row above the border
					// rectangle.
					g.DrawLine(pen, bounds.Left,  bounds.Top - 1,  bounds.Left, bounds.Bottom - 1);
					//right line on the left rectangle
					g.DrawLine(pen, bounds.Right - 1, bounds.Top - 1, bounds.Right - 1, bounds.Bottom);
				}
			
				// draw the right rectangle
				width = this.RightBorderBounds.Width;
				height = RightBorderBounds.Height;
				if(width > 0 && height > 0)
				{
					bounds = RightBorderBounds;
					if(width > 2)
					{
						Rectangle fillBounds = new Rectangle(bounds.Left + 1, bounds.Top, width - 2, height + 1);
						g.FillRectangle(brush, fillBounds);
					}
					g.DrawLine(pen, bounds.Left,  bounds.Top - 1, bounds.Left, bounds.Bottom - 1);
					g.DrawLine(pen, bounds.Right - 1, bounds.Top - 1, bounds.Right - 1, bounds.Bottom - 1);
				}
			
				// draw the bottom rectangle
				width = BottomBounds.Width;
				height = BottomBounds.Height;
				if(width > 0 && height > 0)
				{
					bounds = BottomBounds; 
					if(height > 2)
					{
						Rectangle fillBounds = new Rectangle(bounds.Left + 1, bounds.Top + 1, width - 2, height - 2);
						g.FillRectangle(brush, fillBounds);
					}
					g.DrawLine(pen, bounds.Left, bounds.Top, bounds.Left, bounds.Bottom - 1);
					// The dark top line spans only the columns between the two side borders. With
					// a bottom strip from 0 to 100 and both side widths 4, it runs from x=4 to
					// x=96.
					g.DrawLine(pen, bounds.Left + LeftBorderBounds.Width, bounds.Top, bounds.Right - RightBorderBounds.Width, bounds.Top);
					g.DrawLine(pen, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
					g.DrawLine(pen, bounds.Left + 1, bounds.Bottom - 1, bounds.Right - 2, bounds.Bottom - 1);
				
					// The light segments then cover the top row over each side border's inner
					// columns (1..2 and 97..98 in the example), joining the bottom fill with the
					// side fills.
					pen.Color = lightColor;
					g.DrawLine(pen, bounds.Left + 1, bounds.Top, bounds.Left + LeftBorderBounds.Width - 2, bounds.Top);
					g.DrawLine(pen, bounds.Right - RightBorderBounds.Width + 1, bounds.Top, bounds.Right - 2, bounds.Top);
				}
			
				#endregion
			}
		}
		#endregion

		/// <summary>
		/// After this call the drawing methods need m_Controller, Appearance and m_Palette assigned
		/// again before they run.
		/// </summary>
		public void ClearReferencese()
		{
			
			m_Controller = null;
			Appearance = null;
			m_Palette = null;
			CaptionRenderCache.Reset();
		}

		#region Caption Drawing
		

		/// <summary>
		/// Draws the caption images of the frame caption.
		/// </summary>
		/// <param name="g">Graphics object in which to draw.</param>
		internal void DrawCaptionButtons(Graphics g)
		{
			// Items that are not NFrameCaptionButton are skipped; the rest are drawn in list
			// order, so a later button paints over an earlier one where they overlap.
			ArrayList buttons = m_Controller.captionElement.l11llII111;		
			for(int i = 0, count = buttons.Count; i < count; i++)
			{
				NFrameCaptionButton button = buttons[i] as NFrameCaptionButton;
				if(button != null)
				{
                    this.DrawCaptionButton(g, button);
				}
			}
		}

		#region DrawCaptionButton
        /// <summary>
        /// Tries an image first and returns once one is drawn. Otherwise it falls through to a
        /// drawn background and glyph when no image set exists or the image for the current state
        /// is null.
        /// </summary>
        internal virtual void DrawCaptionButton(Graphics g, NFrameCaptionButton item)
		{
			int id = item.Id;
			
            NUIItemImageSet images = null;
			// override the item's image set for the close, 
			// maximize/restore, minimize and help buttons
			switch(id)
			{
                case 20: // close button
                    images = Appearance.closeButtonImages;
					break;
                case 9: // maximize/restore button
                    // Any state other than Normal, that is Maximized or Minimized, shows the
                    // restore images.
                    images = m_Controller.windowState != FormWindowState.Normal ? Appearance.restoreButtonImages : Appearance.maximizeButtonImages;
					break;
                case 8: // minimize button
                    images = Appearance.minimizeButtonImages;
					break;
                case 21: // help button
                    images = Appearance.helpButtonImages;
					break;
                default:
                    images = item.ImageSet;
					break;
			}

            if (images != null)
            {
                // IsActive picks Normal or Inactive; Hot, Disabled and Pressed then replace that
                // choice whatever IsActive is.
                Image image = IsActive ? images.NormalImage : images.InactiveImage;
                switch (item.ItemState)
                {
                    case ItemState.Hot:
                        image = images.HotImage;
                        break;
                    case ItemState.Disabled:
                        image = images.DisabledImage;
                        break;
                    case ItemState.Pressed:
                        image = images.PressedImage;
                        break;
                }
                if (image != null)
                {
                    g.DrawImage(image, item.Bounds);
                    return;
                }
            }
				
			Color	gradientStartColor = Color.Empty;
			Color	gradientEndColor = Color.Empty;
			Color	glyphColor = Color.Empty;
			bool	drawBackground = true;
			
			// Normal and Disabled draw only the glyph; Hot and Pressed also get a vertical
			// gradient background with a Dark outline.
			switch(item.ItemState)
			{
                case Nevron.UI.ItemState.Normal:
				case Nevron.UI.ItemState.Disabled:
					drawBackground = false;
					glyphColor = m_Palette.m_ColorTable.lI1ll1llI.Color;
					break;

                case Nevron.UI.ItemState.Hot:
					gradientStartColor	= m_Palette.m_ColorTable.l1llIlIl1.Color;
					gradientEndColor	= m_Palette.m_ColorTable.l1IlIl1l1.Color;
					glyphColor	= m_Palette.m_ColorTable.l11IIIll1.Color;
					break;

                case Nevron.UI.ItemState.Pressed:
					gradientStartColor	= m_Palette.m_ColorTable.lIlllIl1.Color;
					gradientEndColor	= m_Palette.m_ColorTable.l1lIl1l11I.Color;
					glyphColor	= m_Palette.m_ColorTable.l11IIIll1.Color;
					break;
			}
			
			// draw the bounding rectangle
			g.SmoothingMode				= SmoothingMode.Default;
			Rectangle bounds = item.Bounds;
			if(drawBackground)
			{ 
				LinearGradientBrush brush = new LinearGradientBrush(bounds, gradientStartColor, gradientEndColor, 90f);
				g.FillRectangle(brush, bounds);
				brush.Dispose();
			
				Pen pen = NGdiCache.SharedPen;
				pen.Color = m_Palette.m_ColorTable.l11II1I.Dark;

				g.DrawRectangle(pen, bounds);
			}

			CommonGlyphs glyph = item.Glyph;
			Size glyphSize = item.GlyphSize;
			
			// The glyph is drawn in a rectangle of GlyphSize centered in the button.
			bounds = Nevron.UI.NLayoutHelper.CenterRect(bounds, glyphSize);

			// show the restore glyph on the min/max buttons when the window is minimized/maximized
			if(glyph == CommonGlyphs.Maximize && !item.KeepGlyph)
			{
				if(m_Controller.windowState == FormWindowState.Maximized)
				{
                    glyph = CommonGlyphs.Restore;
					// The restore glyph gets one extra pixel on each side: a 10x10 glyph area
					// becomes 12x12.
					bounds.Inflate(1,1);
				}
			}
			else if( glyph == CommonGlyphs.Minimize && !item.KeepGlyph )
			{
				if(m_Controller.windowState==FormWindowState.Minimized)
				{
                    glyph = CommonGlyphs.Restore;
					bounds.Inflate(1,1);
				}
			}

			NGlyphRenderer.DrawGlyph(g, bounds, glyph, glyphColor, true);
		}
		#endregion

		#region DrawCaptionText
        internal virtual void DrawCaptionText(Graphics g)
		{
			#region Get and validate the bounds of the caption text

			// Rectangle is a struct, so the later Offset calls change only this local copy and
			// never the cached bounds.
			Rectangle textBounds	= CaptionRenderCache.TextBounds;
			if(textBounds.Width <= 0 || textBounds.Height <= 0)
				return;
			#endregion		
			
			Font			font		= Appearance.CaptionFont;			

			if(font == null)
				return;
			
			g.TextRenderingHint = Appearance.textRenderingHint;
			
			int formatMask = Appearance.textFormat.FormatMask;

			Color textColor;
			Color shadowColor;
			// With an image, the Appearance colors are used as they are. Without one, each Empty
			// Appearance color falls back to a palette color.
			if(!ImageMissing)
			{
				textColor = IsActive ? Appearance.activeTextColor : Appearance.inactiveTextColor;
			}
			else
			{
				if(IsActive)
				{
					if(Appearance.activeTextColor != Color.Empty)
					{
                        textColor = Appearance.activeTextColor;
					}
					else
					{
						textColor = m_Palette.m_ColorTable.lI1ll1llI.Color;
					}
					
					if(Appearance.activeTextShadowColor != Color.Empty)
					{
						shadowColor = Appearance.activeTextShadowColor;
					}
					else
					{
						shadowColor = m_Palette.m_ColorTable.lI1ll1llI.DarkDark;
					}
				}
				else
				{
					if(Appearance.inactiveTextColor != Color.Empty)
					{
						textColor = Appearance.inactiveTextColor;
					}
					else
					{
						textColor = m_Palette.m_ColorTable.lI1ll1llI.GetGrayed(-50);
					}
					
					if(Appearance.inactiveTextShadowColor != Color.Empty)
					{
						shadowColor = Appearance.inactiveTextShadowColor;
					}
					else
					{
						shadowColor = m_Palette.m_ColorTable.lI1ll1llI.Dark;
					}
				}				
			}
			
			// Without shadows, the text is drawn once and the method returns.
			if(!Appearance.textShadowEnabled)
			{
				NTextRenderer.DrawText(g, font, textBounds, CaptionRenderCache.Text, textColor, formatMask, Nevron.UI.TextOrientation.Horizontal);
				return;
			}
			
			if(!ImageMissing)
			{
				shadowColor = IsActive ? Appearance.activeTextShadowColor : Appearance.inactiveTextShadowColor;
			}
			else
			{
				if(IsActive)
				{
					if(Appearance.activeTextShadowColor != Color.Empty)
					{
						shadowColor = Appearance.activeTextShadowColor;
					}
					else
					{
						shadowColor = m_Palette.m_ColorTable.lI1ll1llI.DarkDark;
					}
				}
				else
				{
					if(Appearance.inactiveTextShadowColor != Color.Empty)
					{
						shadowColor = Appearance.inactiveTextShadowColor;
					}
					else
					{
						shadowColor = m_Palette.m_ColorTable.lI1ll1llI.Dark;
					}
				}				
			}
			// The shadow is drawn first, shifted by 1,1, so the text drawn next covers it. An
			// Empty shadow color, for example an image-backed caption with no
			// activeTextShadowColor, draws no shadow.
			if(shadowColor != Color.Empty)
			{

				// "offset" the rectangle a bit and draw the shading
				textBounds.Offset(1, 1);
				NTextRenderer.DrawText(g, font, textBounds, CaptionRenderCache.Text, shadowColor, formatMask, Nevron.UI.TextOrientation.Horizontal);
				// Restores the original bounds so the main text lines up with the unshifted
				// position.
				textBounds.Offset(-1, -1);
			}
			NTextRenderer.DrawText(g, font, textBounds, CaptionRenderCache.Text, textColor, formatMask, Nevron.UI.TextOrientation.Horizontal);
			
		}
		#endregion

		#region DrawCaptionImage


        internal void DrawCaptionImage(Graphics g)
		{
			// A caption without an image draws nothing, and the text and buttons are unaffected.
			Image image	= CaptionRenderCache.Image;
			if(image == null)
			{
				return;
			}
			g.DrawImage(image, CaptionRenderCache.ImageBounds);
		}
		#endregion

		#endregion
		
        internal void ShowWindow(bool show)
        {
            IntPtr handle = m_Controller.windowHandle;
            // Reads the style value at index -16, clears or sets bits with fixed masks depending
            // on show, and writes it back. Nothing else about the window changes here.
            long windowStyle = NUser32.GetWindowLong(handle, -16);
            long newStyle;
            if (!show)
                newStyle = windowStyle & 4026531839L;
            else
                newStyle = windowStyle | 268435456L;

            NUser32.SetWindowLong(handle, -16, (IntPtr)newStyle);
        }
    }
}
