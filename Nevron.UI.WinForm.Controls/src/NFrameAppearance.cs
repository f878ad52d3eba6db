using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Drawing2D;


using Nevron.UI;



namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Defines a set of properties that specify the appearance of a window frame.
	/// </summary>
	public partial class NFrameAppearance : NDisposableObject
	{
		internal int				captionHeight;
		internal int				leftBorder;
		internal int                 rightBorder;
		internal int                 topBorder;
		internal int                 bottomBorder;
		internal int                 buttonSpacing;
		internal Size				imageOffset;
		internal Size				buttonsOffset;
		internal Size				buttonSize;
		internal Size				buttonGlyphSize;

		internal NSegmentedImage       frameActiveImage;
		internal NSegmentedImage       frameInactiveImage;
		internal NUIItemImageSet		closeButtonImages;
		internal NUIItemImageSet		maximizeButtonImages;
		internal NUIItemImageSet		restoreButtonImages;
		internal NUIItemImageSet		minimizeButtonImages;
		internal NUIItemImageSet		helpButtonImages;


		internal bool                 textShadowEnabled;
		internal bool                 imageTextEntityEnabled;
		internal bool                 useTextFormat;
		internal ContentAlignment     textAlign;
		internal ContentAlignment     imageAlign;
		internal ImageTextRelation    relationBetweenImageAndText;

		internal Font                 customCaptionFont;
		internal Color                activeTextColor;
		internal Color                inactiveTextColor;
		internal Color                activeTextShadowColor;
		internal Color                inactiveTextShadowColor;

		internal NGdiTextFormat              textFormat;
		internal TextRenderingHint   textRenderingHint;
		internal string				name;

		internal Region m_Region;


		internal static Font DefaultCaptionFont;

		static private readonly object EventPropertyChanged	    = new object();
		static private readonly object EventPropertyChanging    = new object();


		#region Static Constructor

		/// <summary>
		/// Static constructor initializes all static fields.
		/// </summary>
		static NFrameAppearance()
		{
			// Create the CaptionFont
			try
			{
				// The Font constructor can throw here, so the caption font falls back to the
				// control default family at the same size and style. The resulting font is shared
				// by every instance that has no custom caption font.
				DefaultCaptionFont = new Font("Tahoma", 8.0f, FontStyle.Bold);
			}
			catch
			{
				DefaultCaptionFont = new Font(Control.DefaultFont.Name, 8.0f, FontStyle.Bold);
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public NFrameAppearance()
		{
		}

		#endregion

		#region Events

		/// <summary>
		/// This event is fired before a property changes
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging
		{
			add
			{
				Events.AddHandler(EventPropertyChanging, value);
			}
			remove
			{
				Events.RemoveHandler(EventPropertyChanging, value);
			}
		}

		/// <summary>
		/// This event is fired after a property has changed
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				Events.AddHandler(EventPropertyChanged, value);
			}
			remove
			{
				Events.RemoveHandler(EventPropertyChanged, value);
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Raises the PropertyChanging event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnPropertyChanging(PropertyChangingEventArgs e)
		{
			// This check runs before any handler, so appearances that forbid changes throw without
			// notifying subscribers.
			if (!this.AllowPropertyChange)
			{
				throw new ArgumentException("The current frame appearance does not allow property change!");
			}

			// Handlers live in the inherited Events list under a private static key, so only
			// handlers added through PropertyChanging are found.
			PropertyChangingEventHandler handler = Events[EventPropertyChanging] as PropertyChangingEventHandler;

			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Called after a property has changed.
		/// </summary>
		/// <param name="propName">The name of the changed property.</param>
		protected virtual void OnPropertyChanged(string propName)
		{}

		#endregion

		#region Properties

		/// <summary>
		/// Gets a value indicating whether property change is allowed for the current frame appearance
		/// </summary>
		protected virtual bool AllowPropertyChange
		{
			get
			{
				// Derived appearances return false here to make OnPropertyChanging throw.
				return true;
			}
		}

		/// <summary>
		/// Gets or sets the name of the frame appearance.
		/// </summary>
		[Description("Gets or sets the name of the frame appearance.")]
		[DefaultValue(null)]
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		/// <summary>
		/// Gets the frame identifier
		/// </summary>
		[Browsable(false)]
		public virtual PredefinedFrame PredefinedFrame
		{
			get
			{
				return PredefinedFrame.None;
			}
		}

		/// <summary>
		/// The set of images to be displayed by the "Close" button.
		/// </summary>
		[Description("Gets the set of images to be displayed by the \"Close\" button.")]
		[Category("Images")]
		public NUIItemImageSet CloseButtonImageSet
		{
			get
			{
				return this.closeButtonImages;
			}
		}

		/// <summary>
		/// The set of images to be displayed by the "Restore" button.
		/// </summary>
		[Description("Gets the set of images to be displayed by the \"Restore\" button.")]
		[Category("Images")]
		public NUIItemImageSet RestoreButtonImageSet
		{
			get
			{
				return this.restoreButtonImages;
			}
		}

		/// <summary>
		/// The set of images to be displayed by the "Maximize" button.
		/// </summary>
		[Description("Gets the set of images to be displayed by the \"Maximize\" button.")]
		[Category("Images")]
		public NUIItemImageSet MaximizeButtonImageSet
		{
			get
			{
				return this.maximizeButtonImages;
			}
		}

		/// <summary>
		/// The set of images to be displayed by the "Minimize" button.
		/// </summary>
		[Description("Gets the set of images to be displayed by the \"Minimize\" button.")]
		[Category("Images")]
		public NUIItemImageSet MinimizeButtonImageSet
		{
			get
			{
				return this.minimizeButtonImages;
			}
		}

		/// <summary>
		/// The set of images to be displayed by the "Help" button
		/// </summary>
		[Description("Gets the set of images to be displayed by the \"Help\" button.")]
		[Category("Images")]
		public NUIItemImageSet HelpButtonImageSet
		{
			get
			{
				return this.helpButtonImages;
			}
		}

		/// <summary>
		/// Gets or sets the height of the caption.
		/// </summary>
		[Description("Gets or sets the height of the caption.")]
		[Category("Metrics")]
		public int CaptionHeight
		{
			get
			{
				return captionHeight;
			}
			set
			{
				// The comparison uses the raw value before clamping. Setting -5 while the field
				// holds 0 still passes and stores 0 again.
				if (captionHeight == value)
				{
					return;
				}

				// Negative heights are clamped to 0, so -5 becomes 0.
				value = Math.Max(0, value);

				captionHeight = value;
			}
		}

		/// <summary>
		/// Gets or sets the width of the left border.
		/// </summary>
		[Description("Gets or sets the width of the left border.")]
		[Category("Metrics")]
		public int LeftBorder
		{
			get
			{
				return leftBorder;
			}
			set
			{
				if (leftBorder == value)
				{
					return;
				}

				// Negative widths are clamped to 0.
				value = Math.Max(0, value);

				leftBorder = value;
			}
		}

		/// <summary>
		/// Gets or sets the width of the right border.
		/// </summary>
		[Description("Gets or sets the width of the right border.")]
		[Category("Metrics")]
		public int RightBorder
		{
			get
			{
				return rightBorder;
			}
			set
			{
				if (rightBorder == value)
				{
					return;
				}

				// Negative widths are clamped to 0.
				value = Math.Max(0, value);

				rightBorder = value;
			}
		}

		/// <summary>
		/// Gets or sets the width of the bottom border.
		/// </summary>
		[Description("Gets or sets the width of the bottom border.")]
		[Category("Metrics")]
		public int BottomBorder
		{
			get
			{
				return bottomBorder;
			}
			set
			{
				if (bottomBorder == value)
				{
					return;
				}

				// Negative widths are clamped to 0.
				value = Math.Max(0, value);

				bottomBorder = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the spacing between each two caption buttons.
		/// </summary>
		[Description("Gets or sets the spacing between each two caption buttons.")]
		[Category("Metrics")]
		public int ButtonSpacing
		{
			get
			{
				return buttonSpacing;
			}
			set
			{
				if (buttonSpacing == value)
				{
					return;
				}

				// Negative spacing is clamped to 0.
				value = Math.Max(0, value);

				buttonSpacing = value;
			}
		}

		/// <summary>
		/// Gets or sets the offset of the frame image from the topleft corner.
		/// </summary>
		[Description("Gets or sets the offset of the frame image from the topleft corner.")]
		[Category("Metrics")]
		public Size ImageOffset
		{
			get
			{
				return imageOffset;
			}
			set
			{
				// The comparison uses the unclamped size, so (-3, 2) differs from the stored value
				// and is then stored as (0, 2).
				if (imageOffset == value)
				{
					return;
				}

				// Each dimension is clamped on its own, so (-3, 2) becomes (0, 2).
				value.Width = Math.Max(0, value.Width);
				value.Height = Math.Max(0, value.Height);

				imageOffset = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the buttons offset from the top-right corner of the frame.
		/// </summary>
		[Description("Gets or sets the buttons offset from the top-right corner of the frame.")]
		[Category("Metrics")]
		public Size ButtonsOffset
		{
			get
			{
				return buttonsOffset;
			}
			set
			{
				if (buttonsOffset == value)
				{
					return;
				}

				// Each dimension is clamped on its own, so (5, -1) becomes (5, 0).
				value.Width = Math.Max(0, value.Width);
				value.Height = Math.Max(0, value.Height);

				buttonsOffset = value;
			}
		}

		/// <summary>
		/// Gets or sets the size of the capion buttons. If an imageset is supplied
		/// for a button the size of the images is used.
		/// </summary>
		[Description("Gets or sets the size of the capion buttons. If an imageset is supplied for a button the size of the images is used.")]
		[Category("Metrics")]
		public Size ButtonSize
		{
			get
			{
				return buttonSize;
			}
			set
			{
				if (buttonSize == value)
				{
					return;
				}

				// Each dimension is clamped on its own. A negative width or height becomes 0.
				value.Width = Math.Max(0, value.Width);
				value.Height = Math.Max(0, value.Height);

				buttonSize = value;
			}
		}

		/// <summary>
		/// Gets or sets the size of the capion glyphs. If an imageset is supplied
		/// for a button this value is discarded.
		/// </summary>
		[Description("Gets or sets the size of the capion glyphs. If an imageset is supplied for a button this value is discarded.")]
		[Category("Metrics")]
		public Size ButtonGlyphSize
		{
			get
			{
				return buttonGlyphSize;
			}
			set
			{
				if (buttonGlyphSize == value)
				{
					return;
				}

				// Each dimension is clamped on its own. A negative width or height becomes 0.
				value.Width = Math.Max(0, value.Width);
				value.Height = Math.Max(0, value.Height);

				buttonGlyphSize = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether a text shadow will be simulated.
		/// </summary>
		[Description("Gets or sets a value indicating whether a text shadow will be simulated.")]
		[Category("Appearance")]
		public bool TextShadow
		{
			get
			{
				return textShadowEnabled;
			}
			set
			{
				if (textShadowEnabled == value)
				{
					return;
				}

				textShadowEnabled = value;
			}
		}


		/// <summary>
		/// Gets or sets the text rendering hint for the form caption.
		/// </summary>
		public TextRenderingHint TextRenderingHint
		{
			get
			{
				return textRenderingHint;
			}

			set
			{
				textRenderingHint = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the image and text
		/// are treated as one entity. 
		/// </summary>
		[Description("Gets or sets a value indicating whether the image and text are treated as one entity.")]
		[DefaultValue(false)]
		[Category("Appearance")]
		public bool ImageTextEntity
		{
			get
			{
				return imageTextEntityEnabled;
			}
			set
			{
				if (imageTextEntityEnabled == value)
				{
					return;
				}

				imageTextEntityEnabled = value;
			}
		}

		/// <summary>
		/// Gets or sets the font used to render caption text.
		/// </summary>
		[Description("Gets or sets the font used to render caption text.")]
		[Category("Appearance")]
		public Font CaptionFont
		{
			get
			{
				// A null custom font means the shared static default is returned, so this getter
				// never returns null.
				if (customCaptionFont != null)
				{
					return customCaptionFont;
				}
				return DefaultCaptionFont;
			}
			set
			{
				if (customCaptionFont == value)
				{
					return;
				}

				// Assigning null restores the shared default. ShouldSerializeCaptionFont then
				// reports nothing to serialize.
				customCaptionFont = value;
			}
		}

		/// <summary>
		/// Gets or sets the text color for active caption.
		/// </summary>
		[Description("Gets or sets the text color for active caption.")]
		[Category("Appearance")]
		public Color ActiveTextColor
		{
			get
			{
				return activeTextColor;
			}
			set
			{
				if (activeTextColor == value)
				{
					return;
				}

				activeTextColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the text color for inactive caption.
		/// </summary>
		[Description("Gets or sets the text color for inactive caption.")]
		[Category("Appearance")]
		public Color InactiveTextColor
		{
			get
			{
				return inactiveTextColor;
			}
			set
			{
				if (inactiveTextColor == value)
				{
					return;
				}

				inactiveTextColor = value;
			}
		}
		/// <summary>
		/// Gets or sets the text shadow color for active caption.
		/// </summary>
		[Description("Gets or sets the text shadow color for active caption.")]
		[Category("Appearance")]
		public Color ActiveTextShadowColor
		{
			get
			{
				return activeTextShadowColor;
			}
			set
			{
				if (activeTextShadowColor == value)
				{
					return;
				}

				activeTextShadowColor = value;
			}
		}
		/// <summary>
		/// Gets or sets the text shadow color for inactive caption.
		/// </summary>
		[Description("Gets or sets the text shadow color for inactive caption.")]
		[Category("Appearance")]
		public Color InactiveTextShadowColor
		{
			get
			{
				return inactiveTextShadowColor;
			}
			set
			{
				if (inactiveTextShadowColor == value)
				{
					return;
				}

				inactiveTextShadowColor = value;
			}
		}
		

		/// <summary>
		/// Gets or sets the text format for caption text.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public NGdiTextFormat TextFormat
		{
			get
			{
				return textFormat;
			}
			set
			{
				if (textFormat == value)
				{
					return;
				}

				textFormat = value;
			}
		}

		/// <summary>
		/// Gets or sets the alignment of the text on the caption.
		/// </summary>
		[Description("Gets or sets the alignment of the text on the caption.")]
		[Category("Appearance")]
		public ContentAlignment TextAlign
		{
			get
			{
				return textAlign;
			}
			set
			{
				if (textAlign == value)
				{
					return;
				}

				textAlign = value;
			}
		}

		/// <summary>
		/// Gets or sets the alignment of the image on the caption.
		/// </summary>
		[Description("Gets or sets the alignment of the image on the caption.")]
		[Category("Appearance")]
		public ContentAlignment ImageAlign
		{
			get
			{
				return imageAlign;
			}
			set
			{
				if (imageAlign == value)
				{
					return;
				}

				imageAlign = value;
			}
		}


		/// <summary>
		/// Gets or sets the relation between the caption image and text on the window caption.
		/// </summary>
		[DefaultValue(ImageTextRelation.ImageBeforeText)]
		[Description("Gets or sets the relation between caption image and text.")]
		[Category("Appearance")]
		public ImageTextRelation ImageTextRelation
		{
			get
			{
				return relationBetweenImageAndText;
			}
			set
			{
				if (relationBetweenImageAndText == value)
				{
					return;
				}

				relationBetweenImageAndText = value;
			}
		}

		/// <summary>
		/// Gets the window renderer.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal virtual NFormRenderer Renderer
		{
			get
			{
				// Each access builds a new renderer, so callers that need the same instance must
				// keep their own reference.
				return new NFormRenderer();
			}
		}

		/// <summary>
		/// Gets the segmented image used for the active frame.
		/// </summary>
		public NSegmentedImage FrameActive
		{
			get
			{
				return frameActiveImage;
			}
		}

		/// <summary>
		/// Gets the segmented image used for the inactive frame.
		/// </summary>
		public NSegmentedImage FrameInactive
		{
			get
			{
				return frameInactiveImage;
			}
		}

		#endregion

		#region NFrameAppearance Overrides

		/// <summary>
		/// Creates all objects used by the current frame appearance.
		/// </summary>
		protected virtual void CreateObjects()
		{
			// Segmented images
			this.frameActiveImage = new NSegmentedImage();
			// Active and inactive frames get separate segmented images, so each can carry its own
			// bitmap and margins.
			this.frameInactiveImage = new NSegmentedImage();

			// Images
			this.closeButtonImages = new NUIItemImageSet();
			this.maximizeButtonImages = new NUIItemImageSet();
			this.restoreButtonImages = new NUIItemImageSet();
			this.minimizeButtonImages = new NUIItemImageSet();
			// SimpleFrameAppearance overrides this method to create nothing. These fields then
			// stay null, which is why PerformDispose and GetRegion check for null.
			this.helpButtonImages = new NUIItemImageSet();
		}

		/// <summary>
		/// Handles resource releasing in a derived class, typically the derived
		/// class would release unmanaged resources here.
		/// </summary>
		protected override void PerformDispose()
		{
			// The base cleanup runs first, then each owned image object is disposed. Null checks
			// cover appearances that never created them.
			base.PerformDispose();

			if (frameActiveImage != null)
			{
				frameActiveImage.Dispose();
			}
			if (frameInactiveImage != null)
			{
				frameInactiveImage.Dispose();
			}

			if (closeButtonImages != null)
			{
				closeButtonImages.Dispose();
			}
			if (maximizeButtonImages != null)
			{
				maximizeButtonImages.Dispose();
			}
			if (minimizeButtonImages != null)
			{
				minimizeButtonImages.Dispose();
			}
			if (restoreButtonImages != null)
			{
				restoreButtonImages.Dispose();
			}
			if (helpButtonImages != null)
			{
				helpButtonImages.Dispose();
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets the region of the window based on the bitmap transparentcolor.
		/// </summary>
		/// <param name="r">The window rectangle.</param>
		/// <returns>The window region.</returns>
		protected internal virtual Region GetRegion(Rectangle r)
		{
			// The region starts as the full rectangle. Transparent corner pixels of the active
			// frame image are then cut out of it.
			Region reg = new Region(r);
			if (frameActiveImage == null)
			{
				// Without a frame image, such as when CreateObjects created nothing, the plain
				// rectangle is returned.
				return reg;
			}
			GraphicsPath gp = new GraphicsPath();
			// Only the four corner segments are used. The top-left segment's transparent
			// rectangles need no offset because that corner sits at the origin.
			NImageSegment imageSegment = frameActiveImage.GetSegment(ImageSegment.TopLeft);
			if (imageSegment != null && imageSegment.TransparentPixels != null && imageSegment.TransparentPixels.Length > 0)
			{
				gp.AddRectangles(imageSegment.TransparentPixels);
			}
			// Each corner is checked on its own, so a missing segment or one with no transparent
			// pixels adds nothing.
			imageSegment = frameActiveImage.GetSegment(ImageSegment.BottomLeft);
			if (imageSegment != null && imageSegment.TransparentPixels != null && imageSegment.TransparentPixels.Length > 0)
			{
				// The bottom-left corner shifts down to the bottom edge. With r.Height 600 and a
				// segment 30 high, its rectangles move by y = 570.
				gp.AddRectangles(TransLate(imageSegment, 0, r.Height - imageSegment.ImagePart.Height));
			}
			imageSegment = frameActiveImage.GetSegment(ImageSegment.TopRight);
			if (imageSegment != null && imageSegment.TransparentPixels != null && imageSegment.TransparentPixels.Length > 0)
			{
				// The top-right corner shifts to the right edge. With r.Width 800 and a segment 20
				// wide, the offset is x = 780.
				gp.AddRectangles(TransLate(imageSegment, r.Width - imageSegment.ImagePart.Width, 0));
			}
			imageSegment = frameActiveImage.GetSegment(ImageSegment.BottomRight);
			if (imageSegment != null && imageSegment.TransparentPixels != null && imageSegment.TransparentPixels.Length > 0)
			{
				// The bottom-right corner shifts on both axes, by width minus segment width and by
				// height minus segment height.
				gp.AddRectangles(TransLate(imageSegment, r.Width - imageSegment.ImagePart.Width, r.Height - imageSegment.ImagePart.Height));
			}
			// All collected rectangles are removed together, so overlaps between corners do not
			// matter. The path is disposed because the region no longer needs it.
			reg.Exclude(gp);
			gp.Dispose();
			return reg;
		}

		#endregion

		#region Serialization / Deserialization

		/// <summary>
		/// Determines whether the caption font is serialized to XML string
		/// </summary>
		/// <returns>True if the caption font is serialized to XML string</returns>
		protected virtual bool ShouldSerializeCaptionFont()
		{
			// Only an explicitly set font is serialized. The shared default is never written.
			return customCaptionFont != null;
		}
		/// <summary>
		/// Determines whether the active frame is serialized to XML string
		/// </summary>
		/// <returns>True if the active frame is serialized to XML string</returns>
		protected virtual bool ShouldSerializeFrameActive()
		{
			return NUISystem.ShouldSerializeObject(frameActiveImage);
		}
		/// <summary>
		/// Determines whether the inactive frame is serialized to XML string
		/// </summary>
		/// <returns>True if the inactive frame is serialized to XML string</returns>
		protected virtual bool ShouldSerializeFrameInactive()
		{
			return NUISystem.ShouldSerializeObject(frameInactiveImage);
		}
		/// <summary>
		/// Determines whether the caption height is serialized to XML string
		/// </summary>
		/// <returns>True if the caption height is serialized to XML string</returns>
		protected virtual bool ShouldSerializeCaptionHeight()
		{
			// 26 is treated as the default caption height here. Any other value is serialized.
			return captionHeight != 26;
		}
		/// <summary>
		/// Determines whether the button spacing is serialized to XML string
		/// </summary>
		/// <returns>True if the button spacing is serialized to XML string</returns>
		protected virtual bool ShouldSerializeButtonSpacing()
		{
			// A spacing of 2 is treated as the default.
			return buttonSpacing != 2;
		}
		/// <summary>
		/// Determines whether the image offset is serialized to XML string
		/// </summary>
		/// <returns>True if the image offset is serialized to XML string</returns>
		protected virtual bool ShouldSerializeImageOffset()
		{
			// An offset of (0, 1) is treated as the default.
			return imageOffset != new Size(0, 1);
		}
		/// <summary>
		/// Determines whether the buttons offset is serialized to XML string
		/// </summary>
		/// <returns>True if the buttons offset is serialized to XML string</returns>
		protected virtual bool ShouldSerializeButtonsOffset()
		{
			// An offset of (0, 4) is treated as the default.
			return buttonsOffset != new Size(0, 4);
		}
		/// <summary>
		/// Determines whether the button size is serialized to XML string
		/// </summary>
		/// <returns>True if the button size is serialized to XML string</returns>
		protected virtual bool ShouldSerializeButtonSize()
		{
			// A size of 16x16 is treated as the default.
			return buttonSize != new Size(16, 16);
		}
		/// <summary>
		/// Determines whether the button glyph size is serialized to XML string
		/// </summary>
		/// <returns>True if the button glyph size is serialized to XML string</returns>
		protected virtual bool ShouldSerializeButtonGlyphSize()
		{
			// A glyph size of 8x8 is treated as the default.
			return buttonGlyphSize != new Size(8, 8);
		}
		/// <summary>
		/// Determines whether the image align is serialized to XML string
		/// </summary>
		/// <returns>True if the image align is serialized to XML string</returns>
		protected virtual bool ShouldSerializeImageAlign()
		{
			return imageAlign != ContentAlignment.MiddleLeft;
		}
		/// <summary>
		/// Determines whether the text align is serialized to XML string
		/// </summary>
		/// <returns>True if the text align is serialized to XML string</returns>
		protected virtual bool ShouldSerializeTextAlign()
		{
			return textAlign != ContentAlignment.MiddleLeft;
		}
		/// <summary>
		/// Determines whether the text shadow is serialized to XML string
		/// </summary>
		/// <returns>True if the text shadow is serialized to XML string</returns>
		protected virtual bool ShouldSerializeTextShadow()
		{
			bool bTrue = true;
			// The shadow setting is serialized only when it is enabled. False is the unwritten
			// default.
			return textShadowEnabled == bTrue;
		}
		/// <summary>
		/// Determines whether the text rendering hint is serialized to XML string
		/// </summary>
		/// <returns>True if the text rendering hint is serialized to XML string</returns>
		protected virtual bool ShouldSerializeTextRenderingHint()
		{
			// ClearTypeGridFit is treated as the default hint.
			return textRenderingHint != TextRenderingHint.ClearTypeGridFit;
		}

		#endregion
	}
}
