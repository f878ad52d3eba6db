/*
 * Paints an NExpander. Render first calls Attach, which copies the expander, its enabled flag and
 * its palette into fields that every other draw method reads. It then paints the area below the
 * header, then the header background, then the header text, arrow, optional focus rectangle and
 * header image, in that order. The base DrawBackground and DrawHeaderBackground do nothing:
 * PlainExpanderRenderer paints with system colors, and GradientExpanderRenderer paints with
 * palette colors and an optional border. The static instances are shared, and each Render call
 * overwrites their per-call fields.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	public partial class NExpanderRenderer : NUIRenderer
	{
        #region Constructors

        /// <summary>
        /// The expander stays null until Attach runs, so the protected draw methods only work when
        /// called from Render.
        /// </summary>
        public NExpanderRenderer()
        {
            expander = null;
        }

        #endregion

        #region Overryden Methods

		/// <summary>
		/// Left empty because the renderer takes its palette from the expander in Attach.
		/// </summary>
		protected override void CreatePaletteCore()
		{
		}

        #endregion

        #region Public Methods

        /// <summary>
        /// Renders the expander.
        /// </summary>
        public virtual void Render(Graphics g, NExpander expander, bool drawBackground)
        {
            // This must come first, because every later step dereferences this.expander and reads
            // expanderEnabled and m_Palette.
            Attach(expander);

            // When drawBackground is false the area below the header is left untouched, but the
            // header is always painted.
            if (drawBackground)
            {
                // An image in BackgroundSegments takes precedence over DrawBackground and is
                // painted into the area under the header, as computed by GetClientRect.
                if (this.expander.BackgroundSegments.Image != null)
                    this.expander.BackgroundSegments.Paint(g, this.GetClientRect(), ImageSegment.All);
                else
                    DrawBackground(g);
            }

            // A header segments image covers ElementBounds. Otherwise the header is filled through
            // a path.
            if (this.expander.HeaderSegments.Image != null)
                this.expander.HeaderSegments.Paint(g, this.expander.ElementBounds);
            else
            {
                // headerPath is stored in a field so that DrawHeaderBackground overrides can fill
                // and stroke it. It is disposed right after, so it is usable only inside this
                // call.
                headerPath = GetHeaderPath();
                DrawHeaderBackground(g);
                headerPath.Dispose();
            }

            // Text and arrow come after the header background so they are painted on top of it.
            DrawHeaderText(g);
            DrawHeaderArrow(g);

            // The focus rectangle needs both the FocusRect option and actual keyboard focus.
            if (this.expander.FocusRect && this.expander.Focused)
                DrawHeaderFocusRect(g);

            DrawHeaderImage(g);
        }

        #endregion

        #region Implementation
        protected virtual void Attach(NExpander expander)
        {
            this.expander = expander;
            expanderEnabled = expander.Enabled;
            m_Palette = expander.m_Palette;
        }

        protected internal virtual void DrawBackground(Graphics g)
		{
		}

		protected internal virtual void DrawHeaderBackground(Graphics g)
		{
		}

		/// <summary>
		/// The font, text and text bounds come from the header element's render cache. The color is
		/// palette entry lII1l1I11.
		/// </summary>
		protected virtual void DrawHeaderText(Graphics g)
		{
			NUIItemRenderCache cache = expander.HeaderElement.GetRenderCache(g);
			Rectangle textRect = cache.TextBounds;
			Color textColor = this.m_Palette.m_ColorTable.lII1l1I11.Color;

			switch(expander.HeaderElement.ItemState)
			{
				case ItemState.Hovered :
				case ItemState.Pressed :
				{
					// GetBrightness returns HSL lightness from 0 to 1. A dark color (below 0.4,
					// e.g. black at 0) is passed to IncreaseBrightness with 100, and any other
					// color with -50, so hover and press stand out on either kind of text color.
					float brightness = textColor.GetBrightness();

					if(brightness < 0.4f)
						textColor = Nevron.UI.NColorHelper.IncreaseBrightness(textColor, 100);
					else
						textColor = Nevron.UI.NColorHelper.IncreaseBrightness(textColor, -50);

					break;
				}
			}

			Nevron.UI.NTextRenderer.DrawText(
				g,
				cache.Font,
				textRect,
				cache.Text,
				textColor,
                Nevron.UI.NGdiTextFormat.Default.FormatMask,
                Nevron.UI.TextOrientation.Horizontal);
		}

		protected virtual void DrawHeaderFocusRect(Graphics g)
		{
			// The rectangle is inset so its edges fall inside the header. A 100x24 header at (0,0)
			// becomes (2,2,96,20) after Inflate and (2,2,95,19) after the decrements.
			Rectangle rect = expander.ElementBounds;
            rect.Inflate(-2, -2);
            rect.Width -= 1;
            rect.Height -= 1;

            Nevron.UI.NBorderRenderer.DrawFocusRect(g, rect, this.m_Palette.m_ColorTable.lII1l1I11.Color);
		}

		protected virtual void DrawHeaderImage(Graphics g)
		{
			Image image = expander.HeaderImageSource;
			if(image == null)
				return;

			// The whole source image is scaled into the rectangle sized by HeaderImageSizeValue.
			Rectangle srcRect = new Rectangle(0, 0, image.Width, image.Height);
			Rectangle destRect = GetHeaderImageRect();

			if(this.expanderEnabled)
				Nevron.UI.NImageRenderer.DrawImage(g, image, srcRect, destRect, System.Drawing.Drawing2D.WrapMode.Clamp, false, 1);
			else
				Nevron.UI.NImageRenderer.DrawImageDisabled(g, image, srcRect, destRect, System.Drawing.Drawing2D.WrapMode.Clamp);
		}

		protected virtual void DrawHeaderArrow(Graphics g)
		{
			ExpanderState state = expander.m_State;
			ItemState itemState = expander.HeaderElement.ItemState;

			Image image = null;
			bool interactive = itemState == ItemState.Hovered || itemState == ItemState.Pressed;
			bool useXPImages = this.m_Palette.IsXPThemeEnabled;
			// When the palette reports the XP theme, ThemeArrowImages is used; otherwise
			// ArrowImages is used.
			NExpanderArrowImageSet images = useXPImages ? expander.ThemeArrowImages : expander.ArrowImages;

			switch(state)
			{
				// A collapsed expander shows the expand image and an expanded one shows the
				// collapse image. The hot variant is used only when the expander is enabled and
				// the header is hovered or pressed.
				case ExpanderState.Collapsed :
				{
					if(this.expanderEnabled)
						image = interactive ? images.ExpandHotImage : images.ExpandNormalImage;
					else
						image = images.ExpandNormalImage;

					break;	
				}
				case ExpanderState.Expanded :
				{
					if(this.expanderEnabled)
						image = interactive ? images.CollapseHotImage : images.CollapseNormalImage;
					else
						image = images.CollapseNormalImage;

					break;
				}
			}

			// The image is null for any other state, or when the chosen set has no image for this
			// case.
			if(image == null)
			{
				//draw a default glyph
				this.DrawHeaderArrowGlyph(g);
				return;
			}

			// forImage = true sizes the arrow rectangle to the image itself.
			Rectangle glyphRect = this.GetHeaderArrowRect(image.Size, true);
			Rectangle imageRect = new Rectangle(0, 0, image.Width, image.Height);

			if(this.expanderEnabled)
				Nevron.UI.NImageRenderer.DrawImage(g, image, imageRect, glyphRect, System.Drawing.Drawing2D.WrapMode.Clamp, false, 1);
			else
				Nevron.UI.NImageRenderer.DrawImageDisabled(g, image, imageRect, glyphRect, System.Drawing.Drawing2D.WrapMode.Clamp);
		}

		/// <summary>
		/// Fallback arrow: an antialiased circle filled with palette lIIIl1llI and outlined with
		/// lIIlIlIll, with a double arrow on top.
		/// </summary>
		protected virtual void DrawHeaderArrowGlyph(Graphics g)
		{
			Rectangle rect = this.GetHeaderArrowRect(NExpander.l11lIIl11l, false);
			// The net effect shrinks each dimension by 3. A 16x16 size gives 12x12 after Inflate
			// and 13x13 after the increments.
			rect.Inflate(-2, -2);
			rect.Width += 1;
			rect.Height += 1;

			Size glyphSize = new Size(8, 8);

			SmoothingMode oldmode = g.SmoothingMode;

			g.SmoothingMode = SmoothingMode.AntiAlias;

			// The brush and pen come from NGdiCache and are only recolored, so they are not
			// disposed here.
			SolidBrush brush = Nevron.UI.NGdiCache.SharedBrush;
            brush.Color = this.m_Palette.m_ColorTable.lIIIl1llI.Color;

			Pen pen = Nevron.UI.NGdiCache.SharedPen;
			pen.Color = this.m_Palette.m_ColorTable.lIIlIlIll.Color;

			g.FillEllipse(brush, rect);
			g.DrawEllipse(pen, rect);

			// Smoothing is restored before the arrow is drawn, so only the circle is antialiased.
			g.SmoothingMode = oldmode;

			// An 8x8 arrow box is centered in the circle and nudged 1 right and 1 up. The
			// collapsed case moves it a further 2 left and 2 down, for a net (-1,+1).
			rect = Nevron.UI.NLayoutHelper.CenterRect(rect, glyphSize);
			rect.Offset(1, -1);
			Direction dir = Direction.Undefined;
			switch(expander.m_State)
			{
				case ExpanderState.Expanded :
				{
					dir = Direction.South;
					break;
				}
				case ExpanderState.Collapsed :
				{
					dir = Direction.East;
					rect.Offset(-2, 2);

					break;
				}
			}

			Color color = this.m_Palette.m_ColorTable.lII1l1I11.Color;
			switch(expander.HeaderElement.ItemState)
			{
				case ItemState.Hovered :
				case ItemState.Pressed:
					// Unlike DrawHeaderText, hover always brightens by 100, with no check on the
					// starting brightness.
					color = Nevron.UI.NColorHelper.IncreaseBrightness(color, 100);
					break;
			}

			Nevron.UI.NGlyphRenderer.DrawDoubleArrow(g, rect, dir, color);
		}

		protected virtual Rectangle GetHeaderImageRect()
		{
			// The image sits 2 px from the left and is centered vertically, clamped to 0 when the
			// image is taller than the header. A 24 px header with a 16 px image gives top = 4.
			Size imageSize = expander.HeaderImageSizeValue;
			Rectangle bounds = expander.ElementBounds;

			int top = Math.Max(0, (bounds.Height - imageSize.Height)/2);

			return new Rectangle(2, top, imageSize.Width, imageSize.Height);
		}

		protected virtual Rectangle GetHeaderArrowRect(Size glyphSize, bool forImage)
		{
			// The arrow is right-aligned 3 px inside the header and centered vertically. With
			// bounds (0,0,200,24) and 16x16 this gives (181,4,16,16). An odd image height such as
			// 15 gives y = 4 + 1 = 5, and the glyph path raises y by 1.
			Rectangle elemBounds = expander.ElementBounds;

			Size size = glyphSize;
			Rectangle rect = new Rectangle(
                elemBounds.Right - size.Width - 3,
				elemBounds.Top + (elemBounds.Height - size.Height) / 2,
				size.Width,
				size.Height);

			if(!forImage)
			{
				elemBounds.X -= 1;
				rect.Y -= 1;
			}
			else
				rect.Y += size.Height % 2;

			return rect;
		}

		protected virtual Rectangle GetClientRect()
		{
			Rectangle headerRect = expander.ElementBounds;
			Rectangle client = this.expander.ClientRectangle;

			// This spans from the header bottom to the control bottom, at header width. The height
			// is zero when the control ends at the header.
			return new Rectangle(0, headerRect.Bottom, headerRect.Width, client.Height - headerRect.Bottom);
		}


		#endregion
		#region Fields

		/// <summary>
		/// All expanders using one of these instances share its per-call fields.
		/// </summary>
		internal static NExpanderRenderer Default = new GradientExpanderRenderer();
		internal static NExpanderRenderer ThemedRenderer = new ExpanderThemeRenderer();
		internal static NExpanderRenderer PlainRenderer = new PlainExpanderRenderer();

		internal NExpander expander;
        internal bool expanderEnabled;
        internal GraphicsPath headerPath;

		#endregion
	}
	#region PlainExpanderRenderer

	/// <summary>
	/// Uses system colors throughout and ignores DrawBorder.
	/// </summary>
	internal class PlainExpanderRenderer : NExpanderRenderer
	{
		internal PlainExpanderRenderer() : base()
		{
		}

        protected internal override void DrawBackground(System.Drawing.Graphics g)
        {
            Rectangle headerRect = expander.ElementBounds;
            Rectangle client = expander.ClientRectangle;

            Rectangle clientRect = new Rectangle(0, headerRect.Bottom, headerRect.Width, client.Height - headerRect.Bottom);

            SolidBrush brush = Nevron.UI.NGdiCache.SharedBrush;
            brush.Color = SystemColors.Window;

            g.FillRectangle(brush, clientRect);

            Pen pen = Nevron.UI.NGdiCache.SharedPen;
            pen.Color = SystemColors.Control;
            // Left, right and bottom edges are drawn at -1 so they stay inside. The top is left
            // open because the header sits above.
            g.DrawLine(pen, clientRect.Left, clientRect.Top, clientRect.Left, clientRect.Bottom - 1);
            g.DrawLine(pen, clientRect.Right - 1, clientRect.Top, clientRect.Right - 1, clientRect.Bottom - 1);
            g.DrawLine(pen, clientRect.Left, clientRect.Bottom - 1, clientRect.Right - 1, clientRect.Bottom - 1);
        }

        protected internal override void DrawHeaderBackground(Graphics g)
        {
            Rectangle bounds = expander.ElementBounds;

            SolidBrush brush = Nevron.UI.NGdiCache.SharedBrush;
            brush.Color = SystemColors.Control;

            // Fills the whole header rectangle, so headerPath is not used.
            g.FillRectangle(brush, bounds);
        }

        protected override void DrawHeaderText(System.Drawing.Graphics g)
        {
            NUIItemRenderCache cache = expander.HeaderElement.GetRenderCache(g);
            Rectangle textRect = cache.TextBounds;
            // The text color is always ControlText, with no hover change.
            Color textColor = SystemColors.ControlText;

            NTextRenderer.DrawText(g, cache.Font, textRect, cache.Text, textColor,							NGdiTextFormat.Default.FormatMask, TextOrientation.Horizontal);
        }

		/// <summary>
		/// Unlike the base version, this draws no circle. Hovered or pressed adds a raised border
		/// around focusRect, which is one pixel larger than the glyph box.
		/// </summary>
		protected override void DrawHeaderArrowGlyph(Graphics g)
		{
			Rectangle rect = this.GetHeaderArrowRect(NExpander.l11lIIl11l, false);
			rect.Inflate(-2, -2);
			rect.Width += 1;
			rect.Height += 1;

			Rectangle focusRect = rect;
			focusRect.Width += 1;
			focusRect.Height += 1;

			Size glyphSize = new Size(8, 8);

			rect = NLayoutHelper.CenterRect(rect, glyphSize);
			rect.Offset(1, -1);

			Direction dir = Direction.Undefined;
			switch(expander.m_State)
			{
				case ExpanderState.Expanded :
				{
					dir = Direction.South;
					break;
				}
				case ExpanderState.Collapsed :
				{
					dir = Direction.East;
					rect.Offset(-2, 2);

					break;
				}
			}

			Color color = this.m_Palette.m_ColorTable.lII1l1I11.Color;
			switch(expander.HeaderElement.ItemState)
			{
				case ItemState.Hovered :
				case ItemState.Pressed:
				{
					color = Nevron.UI.NColorHelper.IncreaseBrightness(color, 100);
					Nevron.UI.NBorderRenderer.DrawLightRaisedBorder(g, focusRect, SystemColors.ControlLightLight, SystemColors.ControlDark);

					break;
				}
			}

			Nevron.UI.NGlyphRenderer.DrawDoubleArrow(g, rect, dir, color);
		}
	}
	#endregion
	#region GradientExpanderRenderer

	internal class GradientExpanderRenderer : NExpanderRenderer
	{
		internal GradientExpanderRenderer() : base()
		{
		}

        protected internal override void DrawBackground(System.Drawing.Graphics g)
        {
            Rectangle headerRect = expander.ElementBounds;
            Rectangle client = expander.ClientRectangle;

            Rectangle clientRect = new Rectangle(0, headerRect.Bottom, headerRect.Width, client.Height - headerRect.Bottom);
            Color bkColor = m_Palette.m_ColorTable.lIIIl1llI.Color;

            SolidBrush brush = Nevron.UI.NGdiCache.SharedBrush;
            brush.Color = bkColor;

            g.FillRectangle(brush, clientRect);

            // Without DrawBorder only the fill is painted.
            if (!expander.DrawBorder)
                return;

            Color borderColor = m_Palette.m_ColorTable.lIIlIlIll.Color;

            Pen pen = Nevron.UI.NGdiCache.SharedPen;
            pen.Color = borderColor;

            g.DrawLine(pen, clientRect.Left, clientRect.Top, clientRect.Left, clientRect.Bottom - 1);
            g.DrawLine(pen, clientRect.Right - 1, clientRect.Top, clientRect.Right - 1, clientRect.Bottom - 1);
            g.DrawLine(pen, clientRect.Left, clientRect.Bottom - 1, clientRect.Right - 1, clientRect.Bottom - 1);
        }

        protected internal override void DrawHeaderBackground(Graphics g)
        {
            Color from = m_Palette.m_ColorTable.lIIIl1llI.Color;
            Color to = m_Palette.m_ColorTable.lIllll11l.Color;

            Rectangle bounds = expander.ElementBounds;

            // Angle 0 gives a left-to-right gradient from lIIIl1llI to lIllll11l across the
            // header. Filling headerPath rather than the rectangle keeps the path's outline.
            LinearGradientBrush brush = new LinearGradientBrush(bounds, from, to, 0f);
            g.FillPath(brush, headerPath);
            brush.Dispose();

            if (!expander.DrawBorder)
                return;

            // The border is stroked antialiased along the same path, and the previous smoothing
            // mode is restored afterwards.
            SmoothingMode oldMode = g.SmoothingMode;

            g.SmoothingMode = SmoothingMode.AntiAlias;

            Color borderColor = m_Palette.m_ColorTable.lIIlIlIll.Color;

            Pen pen = Nevron.UI.NGdiCache.SharedPen;
            pen.Color = borderColor;

            g.DrawPath(pen, headerPath);

            g.SmoothingMode = oldMode;
        }
	}
	#endregion
}
