/*
 * Turns a set of fill settings into new GDI+ brushes for a given rectangle, and supports solid,
 * hatch, linear gradient, texture, and two drawn looks ("Glass" and "Gel"). The settings live in
 * fields that the public properties read and write. Each setter raises a named property change
 * only when the value actually differs. InitializeDefault fills every field from the virtual
 * Default* properties, and the ShouldSerialize* methods compare against those same defaults.
 * CreateBrush reads the current fields at call time and hands back a brush the caller owns. The
 * Glass and Gel looks are painted into an offscreen bitmap and then wrapped in a texture brush.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ComponentModelLicenseManager = System.ComponentModel.LicenseManager;
using FormsBorderStyle = System.Windows.Forms.BorderStyle;
using SystemRegionImpl = System.Drawing.Region;
using SystemStringImpl = System.String;

using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
    public partial class NFillInfo : NRenderInfo
    {
		#region Constructors

		/// <summary>
		/// All starting values come from InitializeDefault, so a derived class that overrides the
		/// Default* properties changes what a fresh instance holds.
		/// </summary>
		public NFillInfo() { this.InitializeDefault(); }

		#endregion
		/// <summary>
		/// Creats a brush according to the currently set fill parameters.
		/// </summary>
		/// <param name="bounds">The dimentions of the resulting brush.</param>
		/// <param name="rounding">The rounding radius if Glass or Gel style specified.</param>
		/// <param name="edges">The rounded edges if Glass or Gel style specified.</param>
		/// <returns>A brush reflecting the currently set fill parameters.</returns>
        public virtual System.Drawing.Brush CreateBrush( System.Drawing.Rectangle bounds, int rounding, RoundingEdges edges )
		{
			// A zero or negative size yields null. Callers must also expect null for a Texture
			// fill without an image, for a Glass or Gel fill whose rounded path can't be built,
			// and for an unlisted style; otherwise every call returns a new brush the caller must
			// dispose.
			if( bounds.Width <= 0 || bounds.Height <= 0 )
				return null;

			System.Drawing.Brush brush = null;
            // This copy grows by one pixel on each side (e.g. 0,0,100,20 becomes -1,-1,102,22) and
            // is used only by the Gradient case, so the repeating linear gradient's ends fall just
            // outside bounds instead of on the edge pixels.
            System.Drawing.Rectangle r = bounds;
			r.Inflate( 1, 1 );

			// switch to the appropriate style
            switch( m_FillStyle )
			{
				case FillStyle.Solid:
					brush = new System.Drawing.SolidBrush( this.Color );
					break;
				case FillStyle.Glass:
					brush = this.CreateGlassBrush( bounds, rounding, edges );
					break;
				case FillStyle.Gel:
					brush = this.CreateGelBrush( bounds, rounding, edges );
					break;
				case FillStyle.Hatch:
					// Gradient1 is the hatch line colour and Gradient2 the background colour.
					brush = new System.Drawing.Drawing2D.HatchBrush( hatchStyleSetting, this.Gradient1, this.Gradient2 );
					break;
				case FillStyle.Gradient:
					System.Drawing.Drawing2D.LinearGradientBrush linearGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush( r,
						this.Gradient1, this.Gradient2, gradientAngleSetting, true );

					switch( gradientStyleSetting )
					{
						case GradientStyle.SigmaBell:
							// The sigma bell peaks Gradient2 at the focus position with strength
							// scale, fading to Gradient1 on both sides; with the defaults (0.5, 1)
							// Gradient2 is full at the middle.
							linearGradientBrush.SetSigmaBellShape( sigmaFocusSetting, sigmaScaleSetting );
							break;
						case GradientStyle.Vista:
							linearGradientBrush.Blend = Nevron.UI.NGdiCache.VistaBlend;
							break;
						default:
							// Custom blends apply only to Normal and other non-special gradient
							// styles; when both are set, the ColorBlend is assigned second and its
							// interpolation colours take over from the Blend.
							if( m_Blend != null )
								linearGradientBrush.Blend = m_Blend;
							if( m_ColorBlend != null )
								linearGradientBrush.InterpolationColors = m_ColorBlend;
							break;
					}
					brush = linearGradientBrush;
					break;
				case FillStyle.Texture:
					if( textureImage != null )
					{
						// Normal, and any mode not listed below, keeps Clamp with no scaling, so
						// the image is drawn once with its top-left corner at bounds' top-left.
						System.Drawing.Drawing2D.WrapMode mode = System.Drawing.Drawing2D.WrapMode.Clamp;
						bool stretch = false;

						switch( textureModeSetting )
						{
							case TextureMode.Center:
                                // Center mode replaces bounds with an image-sized rectangle placed
                                // inside it, so the translate below puts the image origin at that
                                // rectangle's corner.
                                bounds = NLayoutHelper.CenterRect(bounds, textureImage.Size);
								break;
							case TextureMode.Stretch:
								stretch = true;
								break;
							case TextureMode.Tile:
								mode = System.Drawing.Drawing2D.WrapMode.Tile;
								break;
							case TextureMode.TileFlipX:
								mode = System.Drawing.Drawing2D.WrapMode.TileFlipX;
								break;
							case TextureMode.TileFlipY:
								mode = System.Drawing.Drawing2D.WrapMode.TileFlipY;
								break;
							case TextureMode.TileFlipXY:
								mode = System.Drawing.Drawing2D.WrapMode.TileFlipXY;
								break;
						}

						System.Drawing.TextureBrush textureBrush = new System.Drawing.TextureBrush( textureImage, mode );
                        // The matrix is one shared field reused by every call, so Reset clears the
                        // previous call's scale and offset before new ones are added.
                        transformMatrix.Reset();
						if( stretch )
						{
							// Stretch scales the image to fill bounds; e.g. bounds 200x100 and a
							// 50x50 image give scale 4 by 2.
							float scaleX  = bounds.Width / (float) textureImage.Width;
							float scaleY = bounds.Height / (float) textureImage.Height;

							transformMatrix.Scale( scaleX, scaleY );
						}
						// Translate is appended after Scale, so the offset
						// is applied in unscaled units; the brush origin thus tracks bounds.X and
						// bounds.Y.
						transformMatrix.Translate( bounds.X, bounds.Y, System.Drawing.Drawing2D.MatrixOrder.Append );
						textureBrush.Transform = transformMatrix;

						brush = textureBrush;
					}
					break;
			}

			return brush;
        }

		#region Implementation
        internal FillStyle m_FillStyle;
        internal TextureMode textureModeSetting;
        internal GradientStyle gradientStyleSetting;
        internal System.Drawing.Drawing2D.HatchStyle hatchStyleSetting;
        internal float gradientAngleSetting;
        internal float sigmaFocusSetting;
        internal float sigmaScaleSetting;
        /// <summary>
        /// An explicit colour lives in the *Setting field, where Color.Empty means "not set"; the
        /// Gradient1/Gradient2 getters then fall back to the *Override colour.
        /// </summary>
        internal System.Drawing.Color gradient1Setting;
        internal System.Drawing.Color gradient2Setting;
        internal System.Drawing.Drawing2D.Blend m_Blend;
        internal System.Drawing.Drawing2D.ColorBlend m_ColorBlend;
        internal System.Drawing.Image textureImage;
        internal NSegmentedImage segmentedImageValue;
        /// <summary>
        /// The transform and the two override colours are marked NonSerialized and are rebuilt by
        /// InitializeDefault rather than persisted.
        /// </summary>
        [NonSerialized]
        internal System.Drawing.Drawing2D.Matrix transformMatrix;
        [NonSerialized]
        internal System.Drawing.Color gradient1Override;
        [NonSerialized]
        internal System.Drawing.Color gradient2Override;

		/// <summary>
		/// Initializes this FillInfo
		/// </summary>
		protected override void InitializeDefault()
		{
			// The base defaults run first, then every field here is reset, so calling this again
			// returns the fill to its default state.
			base.InitializeDefault();

			// Create the transform
			transformMatrix = new Matrix();

			// Set defaults.
            m_FillStyle = this.DefaultFillStyle;
			textureModeSetting = this.DefaultTextureMode;

			gradientStyleSetting = this.DefaultGradientStyle;
			gradientAngleSetting = this.DefaultGradientAngle;

            sigmaFocusSetting = this.DefaultSigmaFocus;
            sigmaScaleSetting = this.DefaultSigmaScale;

			hatchStyleSetting = this.DefaultHatchStyle;

			// Gradient settings start as Empty, so the getters report the default override colours
			// and ShouldSerializeGradient1/2 return false until a colour is assigned.
			gradient1Setting = System.Drawing.Color.Empty;
			gradient2Setting = System.Drawing.Color.Empty;

            gradient1Override = this.DefaultGradient1;
            gradient2Override = this.DefaultGradient2;

			m_Blend = null;
			m_ColorBlend = null;

			textureImage = null;

			// create the segmented image
            segmentedImageValue = this.DefaultSegmentedImage;
            // Property changes inside the segmented image are forwarded as a "SegmentedImage"
            // change of this fill (see OnSegmentedImagePropertyChanged).
            if (segmentedImageValue != null)
				segmentedImageValue.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnSegmentedImagePropertyChanged);
		 }

		protected override void PerformDispose()
		{
			base.PerformDispose();

			// The shared texture transform created in InitializeDefault is released here along
			// with the base resources.
			transformMatrix.Dispose();
		}

        /// <summary>
        /// This method is a helper method for the CreateBrush method.
        /// </summary>
        /// <remarks>It creates a Glass look brush.
        /// </remarks>
        internal System.Drawing.Brush CreateGlassBrush(System.Drawing.Rectangle bounds, int rounding, RoundingEdges edges)
        {
            // Drawing happens in a bitmap whose origin is 0,0. The finished bitmap becomes a
            // texture translated to bounds.X/Y, so the look lines up with bounds when a shape is
            // filled.
            RectangleF rectF = new RectangleF(0, 0, bounds.Width, bounds.Height);
            // rounding is passed by ref, so any value CreateRoundedPath writes back is the one
            // that rad and the highlight path use below.
            System.Drawing.Drawing2D.GraphicsPath path = Nevron.UI.NPathHelper.CreateRoundedPath(rectF, ref rounding, edges);
            if (path == null)
                return null;

            Bitmap image = new Bitmap(bounds.Width, bounds.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(image);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            Color clr1 = this.Gradient1;
            Color clr2 = this.Gradient2;

            RectangleF rect = rectF;
            rect.Inflate(1, 1);
            // The base is a vertical (90 degree) gradient from Gradient1 to Gradient2 over a
            // rectangle one pixel larger each way, shaped by the cached glass blend.
            LinearGradientBrush brush = new LinearGradientBrush(rect, clr1, clr2, 90f);
            brush.Blend = Nevron.UI.NGdiCache.GlassBlend;

            g.FillPath(brush, path);

            // The highlight is inset horizontally by at least 5 pixels, starts 5 pixels down and
            // is two fifths as tall; e.g. 100x30 with rounding 6 gives rad 5 and a highlight at
            // (5,5,90,12).
            float rad = Math.Max(5f, rounding / 2f);
            float canvasWidth = rectF.Width - (2 * rad);
            float rectHeight = 2 * rectF.Height / 5.0f;
            float rectLeft = rectF.Left + rad;
            float rectTop = rectF.Top + 5;

            RectangleF rect2 = new RectangleF(rectLeft, rectTop, canvasWidth, rectHeight);
            System.Drawing.Drawing2D.GraphicsPath path2 = Nevron.UI.NPathHelper.CreateRoundedPath(rect2, ref rounding, edges);
            if (path2 != null)
            {
                brush.Dispose();

                rect2.Inflate(1, 1);
                // The highlight reverses the colours, and a sigma bell with focus 1 ramps from
                // Gradient2 at its top to full Gradient1 at its bottom.
                brush = new LinearGradientBrush(rect2, clr2, clr1, 90);
                brush.SetSigmaBellShape(1.0f);

                g.FillPath(brush, path2);
            }

            // Clamp keeps the bitmap from repeating when the filled shape reaches past its area.
            TextureBrush textureBrush = new TextureBrush(image, System.Drawing.Drawing2D.WrapMode.Clamp);
            System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
            matrix.Translate(bounds.X, bounds.Y);
            textureBrush.Transform = matrix;

            // The GDI+ drawing objects are released here; only the texture brush is returned to
            // the caller.
            g.Dispose();
            image.Dispose();
            brush.Dispose();
            matrix.Dispose();
            return textureBrush;
        }

        internal System.Drawing.Brush CreateGelBrush(System.Drawing.Rectangle r, int rounding, RoundingEdges edges)
        {
            RectangleF rectF = new RectangleF(0, 0, r.Width, r.Height);

               System.Drawing.Drawing2D.GraphicsPath path = Nevron.UI.NPathHelper.CreateRoundedPath(rectF, ref rounding, edges);
            if (path == null)
                return null;

            Color clr1 = this.Gradient1;
            Color clr2 = this.Gradient2;

            Bitmap image = new Bitmap(r.Width, r.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(image);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // The cache's shared solid brush is recoloured for this fill rather than created, so
            // it is not disposed here.
            SolidBrush solBrush = Nevron.UI.NGdiCache.SharedBrush;
            
            solBrush.Color = clr1;
            g.FillPath(solBrush, path);
            path.Dispose();

            // The lower glow starts a third of the way down and is as tall as the whole bitmap, so
            // its lower part runs past the bitmap's bottom edge and is cut off there.
            RectangleF rect2 = new RectangleF(rectF.Left + 5, rectF.Top + rectF.Height / 3, rectF.Width - 10,
                rectF.Height);
            System.Drawing.Drawing2D.PathGradientBrush pgb = null;
            System.Drawing.Drawing2D.GraphicsPath path2 = Nevron.UI.NPathHelper.CreateRoundedPath(rect2, ref rounding, edges);

            if (path2 != null)
            {
                // The focus width shrinks with rounding; e.g. width 100 and rounding 10 give
                // (100-20)/100 = 0.8.
                float scale = (rectF.Width - 2 * rounding) / rectF.Width;

                pgb = new System.Drawing.Drawing2D.PathGradientBrush(path2);
                // The centre uses Gradient2 at alpha 100 and fades to transparent at the path's
                // edge, so the glow tints Gradient1 beneath it instead of covering it.
                pgb.CenterColor = Color.FromArgb(100, clr2);
                pgb.SurroundColors = new Color[] { Color.Transparent };

                pgb.FocusScales = new PointF(scale, 0.2f);
                pgb.CenterPoint = new PointF(rect2.Left + rect2.Width / 2, rect2.Top + rect2.Height / 3);

                g.FillPath(pgb, path2);
                path2.Dispose();
                pgb.Dispose();

                // A second, stronger highlight (alpha 150) covers the top half, with a flatter
                // focus (0.1) centred at its middle.
                rect2 = new RectangleF(rectF.Left + 5, rectF.Top, rectF.Width - 10, rectF.Height / 2);
                path2 = Nevron.UI.NPathHelper.CreateRoundedPath(rect2, ref rounding, edges);

                pgb = new System.Drawing.Drawing2D.PathGradientBrush(path2);
                pgb.CenterColor = Color.FromArgb(150, clr2);
                pgb.SurroundColors = new Color[] { Color.Transparent };

                pgb.FocusScales = new PointF(scale, 0.1f);
                pgb.CenterPoint = new PointF(rect2.Left + rect2.Width / 2, rect2.Top + rect2.Height / 2);

                g.FillPath(pgb, path2);
                path2.Dispose();
            }

            TextureBrush textureBrush = new TextureBrush(image, System.Drawing.Drawing2D.WrapMode.Clamp);
            System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
            matrix.Translate(r.X, r.Y);
            textureBrush.Transform = matrix;

            g.Dispose();
            image.Dispose();
            // pgb is still null when the lower glow path could not be built, so it is disposed
            // only if it was created.
            if (pgb != null)
                pgb.Dispose();
            matrix.Dispose();

            return textureBrush;
        }

        /// <summary>
        /// Each default is read both by InitializeDefault and by the matching ShouldSerialize
        /// method, so overriding one changes the start value and the serialization test together.
        /// </summary>
        protected virtual FillStyle DefaultFillStyle
        {
            get { return FillStyle.Gradient; }
        }

        protected virtual TextureMode DefaultTextureMode
        {
            get { return TextureMode.Normal; }
        }

        protected virtual GradientStyle DefaultGradientStyle
        {
            get { return GradientStyle.Normal; }
        }

        protected virtual float DefaultGradientAngle
        {
            get { return 90f; }
        }

        protected virtual float DefaultSigmaFocus
        {
            get { return 0.5f; }
        }

        protected virtual float DefaultSigmaScale
        {
            get { return 1f; }
        }

        protected virtual System.Drawing.Color DefaultGradient1
        {
            get { return System.Drawing.SystemColors.ControlLightLight; }
        }

        protected virtual System.Drawing.Color DefaultGradient2
        {
            get { return System.Drawing.SystemColors.Control; }
        }

        protected virtual NSegmentedImage DefaultSegmentedImage
        {
            // Each read creates a new NSegmentedImage, so every fill gets its own instance to
            // subscribe to.
            get { return new NSegmentedImage(); }
        }

        protected virtual System.Drawing.Drawing2D.HatchStyle DefaultHatchStyle
        {
            get { return System.Drawing.Drawing2D.HatchStyle.HorizontalBrick; }
        }
		#endregion

		#region Properties
        
        [
        DefaultValue(null),
        Description("Gets or sets the Image to be used when the FillStyle is FillStyle.Texture")
        ]
        public System.Drawing.Image Texture
        {
            get { return textureImage; }
            set
            {
                // Images are compared by reference, so assigning the same Image object again
                // raises no change.
                if (textureImage == value)
                    return;
                textureImage = value;
                this.NotifyPropertyChange("Texture");
            }
        }

		[
		Description("Gets or sets the style of filling.")
		]
		public FillStyle FillStyle
		{
			get
			{
				return m_FillStyle;
			}
			set
			{
				if( m_FillStyle == value )
					return;
				m_FillStyle = value;
				this.NotifyPropertyChange("FillStyle");
			}
		}

		[
		Description("Gets or sets the hatch style to be used when the FillStyle is FillStyle.Hatch.")
		]
        public System.Drawing.Drawing2D.HatchStyle HatchStyle
		{
			get
			{
				return hatchStyleSetting;
			}
			set
			{
                if (hatchStyleSetting == value)
                    return;
                hatchStyleSetting = value;
				this.NotifyPropertyChange("HatchStyle");
			}
		}

		[
		Description("Gets or sets the rendering mode for the texture. Valid when the current fill style is FillStyle.Texture.")
		]
		public TextureMode TextureMode
		{
			get
			{
				return textureModeSetting;
			}
			set
			{
                if( textureModeSetting == value )
					return;
				textureModeSetting = value;
				this.NotifyPropertyChange("TextureMode");
			}
		}

		[
		Description("Gets or sets the style of the gradient. Valid when the current fill style is FillStyle.Gradient.")
		]
		public GradientStyle GradientStyle
		{
			get
			{
				return gradientStyleSetting;
			}
			set
			{
				if( gradientStyleSetting == value )
					return;
				gradientStyleSetting = value;
				this.NotifyPropertyChange("GradientStyle");
			}
		}

		[
		Description("Gets or sets the angle of the gradient.")
		]
		public float GradientAngle
		{
			get
			{
				return gradientAngleSetting;
			}
			set
			{
                if( gradientAngleSetting == value )
                    return;
				gradientAngleSetting = value;
				this.NotifyPropertyChange("GradientAngle");
			}
		}

		[
		Description("Gets or sets the focus of the sigma bell shape applied on the gradient.")
		]
		public float SigmaFocus
		{
			get
			{
				return sigmaFocusSetting;
			}
			set
			{
				// Values are clamped to 0..1 before the equality test; e.g. 1.5 is stored as 1 and
				// raises no change if the value was already 1.
				value = Math.Max( 0.0f, value );
                value = Math.Min(1.0f, value);
                if( sigmaFocusSetting == value )
                    return;
                sigmaFocusSetting = value;
				this.NotifyPropertyChange("SigmaFocus");
			}
		}

		[
		Description("Gets or sets the scale of the sigma bell shape applied on the gradient.")
		]
		public float SigmaScale
		{
			get
			{
				return sigmaScaleSetting;
			}
			set
			{
				value = Math.Max( 0.0f, value );
				value = Math.Min( 1.0f, value );
                if (sigmaScaleSetting == value)
                    return;
                sigmaScaleSetting = value;
				this.NotifyPropertyChange("SigmaScale");
			}
		}

		[
		DefaultValue(null),
		Browsable(false)
		]
        public System.Drawing.Drawing2D.Blend Blend
		{
			get
			{
				return m_Blend;
			}
			set
			{
				// Reference comparison only: changing the Factors or Positions of the assigned
				// Blend in place raises no notification.
				if( m_Blend == value )
					return;
				m_Blend = value;
				this.NotifyPropertyChange("Blend");
			}
		}

		[
		DefaultValue(null),
		Browsable(false)
		]
        public System.Drawing.Drawing2D.ColorBlend ColorBlend
		{
			get
			{
				return m_ColorBlend;
			}
			set
			{
				if( m_ColorBlend == value )
					return;
				m_ColorBlend = value;
				this.NotifyPropertyChange("ColorBlend");
			}
		}

		[
		Editor(typeof(ColorEditor), typeof(UITypeEditor))
		]
        public virtual System.Drawing.Color Gradient1
		{
			get
			{
                // An unset (Empty) colour returns the default override, so the getter never
                // reports Empty unless the override itself is Empty.
                if (gradient1Setting == System.Drawing.Color.Empty)
                    return gradient1Override;
                return gradient1Setting;
			}
			set
			{
                if (gradient1Setting == value)
                    return;
				gradient1Setting = value;
				this.NotifyPropertyChange("Gradient1");
			}
		}

		[
		Editor(typeof(ColorEditor), typeof(UITypeEditor))
		]
        public virtual System.Drawing.Color Gradient2
		{
			get
			{
                if (gradient2Setting == System.Drawing.Color.Empty)
                    return gradient2Override;
                return gradient2Setting;
			}
			set
			{
                if (gradient2Setting == value)
                    return;
				gradient2Setting = value;
				this.NotifyPropertyChange("Gradient2");
			}
		}

		[
		DesignerSerializationVisibility( DesignerSerializationVisibility.Content ),
		TypeConverter( typeof( ExpandableObjectConverter ) )
		]
		public NSegmentedImage SegmentedImage
		{
			// Read-only; the designer serializes the image's contents
			// (DesignerSerializationVisibility.Content) rather than replacing the instance.
			get
			{
				return segmentedImageValue;
			}
		}
		#endregion

        #region Shoud Serialize methods

        /// <summary>
        /// By designer convention, a ShouldSerializeX method decides whether property X is written
        /// out; each one here writes the value only when it differs from its Default* property.
        /// </summary>
        protected virtual bool ShouldSerializeFillStyle()
        {
            return m_FillStyle != this.DefaultFillStyle;
        }

        protected virtual bool ShouldSerializeHatchStyle()
        {
            return hatchStyleSetting != this.DefaultHatchStyle;
        }

        protected virtual bool ShouldSerializeTextureMode()
        {
            return textureModeSetting != this.DefaultTextureMode;
        }

        protected virtual bool ShouldSerializeGradientStyle()
        {
            return gradientStyleSetting != this.DefaultGradientStyle;
        }

        protected virtual bool ShouldSerializeGradientAngle()
        {
            return gradientAngleSetting != this.DefaultGradientAngle;
        }

        protected virtual bool ShouldSerializeSigmaFocus()
        {
            return sigmaFocusSetting != this.DefaultSigmaFocus;
        }

        protected virtual bool ShouldSerializeSigmaScale()
        {
            return sigmaScaleSetting != this.DefaultSigmaScale;
        }

        protected virtual bool ShouldSerializeGradient1()
        {
            // The gradient colours count as set only when the explicit field is non-Empty; the
            // fallback override colour is never serialized.
            return gradient1Setting != System.Drawing.Color.Empty;
        }

        protected virtual bool ShouldSerializeGradient2()
        {
            return gradient2Setting != System.Drawing.Color.Empty;
        }

		protected virtual bool ShouldSerializeSegmentedImage()
		{
			return NUISystem.ShouldSerializeObject( segmentedImageValue );
		}
        #endregion
		#region Events

		/// <summary>
		/// The sender and the name of the inner property are dropped; listeners see only that
		/// SegmentedImage changed.
		/// </summary>
		protected virtual void OnSegmentedImagePropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e )
		{
			// Forward the notification
			this.NotifyPropertyChange("SegmentedImage");
		}

		#endregion
    }
}
