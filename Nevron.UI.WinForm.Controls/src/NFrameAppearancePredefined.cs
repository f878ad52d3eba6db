using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Design;
using System.Windows.Forms;

using Nevron.Utility;
using Nevron.UI;




namespace Nevron.UI.WinForm.Controls
{
	#region ResourceFrameAppearance

	/// <summary>
	/// Represents a frame appearance whose images are loaded from embedded resources.
	/// </summary>
	internal abstract class ResourceFrameAppearance : NFrameAppearance
	{
		#region Fields

		/// <summary>
		/// This name picks the resource folder for the images. When it is null, LoadFrameImages
		/// loads nothing.
		/// </summary>
		internal string frameFolderName;

		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public ResourceFrameAppearance()
		{
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Initializes the defaults.
		/// </summary>
		protected override void InitializeDefault()
		{
			// First we must call the base implementation
			base.InitializeDefault();
			
			// Images are loaded before the margins are set, because SetFrameMargins writes into
			// the Margins of the frame images.
			this.LoadFrameImages();
			this.SetFrameMargins();
			
			// Create the CaptionFont
			try
			{
				// DefaultFont may build a new Font, which can throw. In the base class it returns
				// null, and CaptionFont then falls back to the shared static font.
				customCaptionFont = this.DefaultFont;
			}
			catch
			{
				// This fallback is used only when building the derived default font fails.
				customCaptionFont = Control.DefaultFont;
			}
		}

		#endregion

		#region NFrameAppearance Overrides

		/// <summary>
		/// Gets a value indicating whether property change is allowed for the current frame appearance
		/// </summary>
		protected override bool AllowPropertyChange
		{
			get
			{
				// False here makes OnPropertyChanging throw for every predefined resource frame.
				return false;
			}
		}

		#endregion

		#region Methods

		
		/// <summary>
		/// Loads the frame images.
		/// </summary>
		internal void LoadFrameImages()
		{
			// Subclasses that never set frameFolderName keep empty image sets.
			if (this.frameFolderName == null)
			{
				// No default images.
				return;
			}
			
			// For the folder "Office2007Blue", the path becomes
			// "Nevron.UI.WinForm.Controls.Forms.PredefinedFrames.Office2007Blue.Images".
			string path = "Nevron.UI.WinForm.Controls.Forms.PredefinedFrames." + this.frameFolderName+".Images";
            // Resources are looked up in the assembly of this type, so the image files must be
            // embedded there.
            Type t = typeof(ResourceFrameAppearance);
			
			//Frame
			frameActiveImage.Image = NResourceHelper.BitmapFromResource(t, @"FrameActive.png", path);
			// Resource names must match these file names exactly within the folder. This applies
			// to every image below as well.
			frameInactiveImage.Image = NResourceHelper.BitmapFromResource(t, @"FrameInactive.png", path);

			//close
			closeButtonImages.NormalImage = NResourceHelper.BitmapFromResource(t, @"CloseButtonNormal.png", path);
			closeButtonImages.InactiveImage = NResourceHelper.BitmapFromResource(t, @"CloseButtonInactive.png", path);
			closeButtonImages.HotImage = NResourceHelper.BitmapFromResource(t, @"CloseButtonHot.png", path);
			closeButtonImages.PressedImage = NResourceHelper.BitmapFromResource(t, @"CloseButtonPushed.png", path);
			// Each button image set covers five states: normal, inactive, hot, pushed and
			// disabled.
			closeButtonImages.DisabledImage = NResourceHelper.BitmapFromResource(t, @"CloseButtonDisabled.png", path);
			

			//maximize
			maximizeButtonImages.NormalImage = NResourceHelper.BitmapFromResource(t, @"MaxButtonNormal.png", path);
			maximizeButtonImages.InactiveImage = NResourceHelper.BitmapFromResource(t, @"MaxButtonInactive.png", path);
			maximizeButtonImages.HotImage = NResourceHelper.BitmapFromResource(t, @"MaxButtonHot.png", path);
			maximizeButtonImages.PressedImage = NResourceHelper.BitmapFromResource(t, @"MaxButtonPushed.png", path);
			maximizeButtonImages.DisabledImage = NResourceHelper.BitmapFromResource(t, @"MaxButtonDisabled.png", path);
			
			//restore
			restoreButtonImages.NormalImage = NResourceHelper.BitmapFromResource(t, @"RestoreButtonNormal.png", path);
			restoreButtonImages.InactiveImage = NResourceHelper.BitmapFromResource(t, @"RestoreButtonInactive.png", path);
			restoreButtonImages.HotImage = NResourceHelper.BitmapFromResource(t, @"RestoreButtonHot.png", path);
			restoreButtonImages.PressedImage = NResourceHelper.BitmapFromResource(t, @"RestoreButtonPushed.png", path);
			restoreButtonImages.DisabledImage = NResourceHelper.BitmapFromResource(t, @"RestoreButtonDisabled.png", path);
			

			//minimize
			minimizeButtonImages.NormalImage = NResourceHelper.BitmapFromResource(t, @"MinButtonNormal.png", path);
			minimizeButtonImages.InactiveImage = NResourceHelper.BitmapFromResource(t, @"MinButtonInactive.png", path);
			minimizeButtonImages.HotImage = NResourceHelper.BitmapFromResource(t, @"MinButtonHot.png", path);
			minimizeButtonImages.PressedImage = NResourceHelper.BitmapFromResource(t, @"MinButtonPushed.png", path);
			minimizeButtonImages.DisabledImage = NResourceHelper.BitmapFromResource(t, @"MinButtonDisabled.png", path);
			

			//help
			helpButtonImages.NormalImage = NResourceHelper.BitmapFromResource(t, @"HelpButtonNormal.png", path);
			helpButtonImages.InactiveImage = NResourceHelper.BitmapFromResource(t, @"HelpButtonInactive.png", path);
			helpButtonImages.HotImage = NResourceHelper.BitmapFromResource(t, @"HelpButtonHot.png", path);
			helpButtonImages.PressedImage = NResourceHelper.BitmapFromResource(t, @"HelpButtonPushed.png", path);
			helpButtonImages.DisabledImage = NResourceHelper.BitmapFromResource(t, @"HelpButtonDisabled.png", path);
						
		}


		/// <summary>
		/// Called to initialize the frame margins
		/// </summary>
		internal virtual void SetFrameMargins()
		{}

		/// <summary>
		/// Gets the default caption font for the window.
		/// </summary>
		internal virtual Font DefaultFont
		{
			get
			{
				return null;
			}
		}
		#endregion
	}
	#endregion

	#region InspiratFrameAppearance

	/// <summary>
	/// Represents the Inspirat frame appearance.
	/// </summary>
	internal class InspiratFrameAppearance : ResourceFrameAppearance
	{
		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		internal InspiratFrameAppearance()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Called to initialize the frame margins
		/// </summary>
		internal override void SetFrameMargins()
		{
			// Frame
			NPadding p = frameActiveImage.Margins;
			// The active and inactive frame images get identical margins.
			p.Left = 10;
			p.Right = 10;
			p.Top = 23;
			p.Bottom = 6; p = frameInactiveImage.Margins;
			p.Left = 10;
			p.Right = 10;
			p.Top = 23;
			p.Bottom = 6;
		}

		#endregion

		#region NFrameAppearance Overrides

		/// <summary>
		/// Gets the default caption font for the window.
		/// </summary>
		internal override Font DefaultFont
		{
			get
			{
				// A new Font is built on each call. ResourceFrameAppearance.InitializeDefault
				// stores the result as the custom caption font.
				return new Font("Verdana", 9.0f, FontStyle.Bold);
			}
		}

		/// <summary>
		/// Gets the frame identifier
		/// </summary>
		public override PredefinedFrame PredefinedFrame
		{
			get
			{
				return PredefinedFrame.Inspirat;
			}
		}
		#endregion
	}
	#endregion

	#region Office2007AquaFrameAppearance

	/// <summary>
	/// Represents the Office 2007 Aqua frame appearance.
	/// </summary>
	internal class Office2007AquaFrameAppearance : ResourceFrameAppearance
	{
		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		internal Office2007AquaFrameAppearance()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Called to initialize the frame margins
		/// </summary>
		internal override void SetFrameMargins()
		{
			// Frame
			NPadding p = frameActiveImage.Margins;
			// These margins are copied into the inactive frame below, so both frames slice the
			// same way.
			p.Left = 16;
			p.Right = 16;
			p.Top = 30;
			p.Bottom = 5; 
			frameInactiveImage.Margins.Copy(p);
		}

		#endregion

		#region NFrameAppearance Overrides

		/// <summary>
		/// Gets the default caption font for the window.
		/// </summary>
		internal override Font DefaultFont
		{
			get
			{
				return new Font("Trebuchet MS", 10.0f);
			}
		}

		/// <summary>
		/// Initializes the defaults.
		/// </summary>
		protected override void InitializeDefault()
		{
			// The folder must be set before the base InitializeDefault, because that call loads
			// the images from it.
			this.frameFolderName = "Office2007Aqua";
			base.InitializeDefault();
			// The name is assigned after the base call and matches the resource folder.
			this.name = frameFolderName;

			// Settings
			this.textRenderingHint = TextRenderingHint.ClearTypeGridFit;
			// Fields are written directly, so setter clamping and change checks do not run. Direct
			// writes also sidestep the change guard, which would throw for this appearance.
			this.useTextFormat = true;

			this.buttonSpacing = 0;

			this.leftBorder = 4;
			this.rightBorder = 4;
			this.bottomBorder = 4;
			this.topBorder = 4;
			// A 30-pixel caption differs from the default of 26, so it is serialized.
			this.captionHeight = 30;

			this.activeTextColor = Color.FromArgb(69,69,69);
			this.inactiveTextColor = Color.FromArgb(163,163,163);
			
		}
		/// <summary>
		/// Gets the frame identifier
		/// </summary>
		public override PredefinedFrame PredefinedFrame
		{
			get
			{
				return PredefinedFrame.Office2007Aqua;
			}
		}
		#endregion
	}
	#endregion

	#region Office2007BlueFrameAppearance

	/// <summary>
	/// Represents the Office 2007 Blue frame appearance.
	/// </summary>
	internal class Office2007BlueFrameAppearance : ResourceFrameAppearance
	{
		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		internal Office2007BlueFrameAppearance()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Called to initialize the frame margins
		/// </summary>
		internal override void SetFrameMargins()
		{
			// Frame
			NPadding p = frameActiveImage.Margins;
			// The left and right margins differ here, 5 and 6. Both frames receive the same values
			// through Copy.
			p.Left = 5;
			p.Right = 6;
			p.Top = 30;
			p.Bottom = 4; 
			frameInactiveImage.Margins.Copy(p);
		}

		#endregion

		#region NFrameAppearance Overrides

		/// <summary>
		/// Gets the default caption font for the window.
		/// </summary>
		internal override Font DefaultFont
		{
			get
			{
				return new Font("Trebuchet MS", 10.0f);
			}
		}

		/// <summary>
		/// Initializes the defaults.
		/// </summary>
		protected override void InitializeDefault()
		{
			// This must be set before the base InitializeDefault so that its images load.
			this.frameFolderName = "Office2007Blue";
			base.InitializeDefault();
			this.name = frameFolderName;

			// Settings
			this.textRenderingHint = TextRenderingHint.ClearTypeGridFit;
			this.useTextFormat = true;

			this.buttonSpacing = 0;

			this.leftBorder = 3;
			this.rightBorder = 3;
			this.bottomBorder = 3;
			this.topBorder = 3;
			this.captionHeight = 30;

			this.activeTextColor = Color.FromArgb(62,106,170);
			this.activeTextShadowColor = Color.FromArgb(200,200,200);
			// Shadow is enabled only for this predefined frame among those shown, using
			// activeTextShadowColor.
			this.textShadowEnabled = true;
			this.inactiveTextColor = Color.FromArgb(105,112,121);
			
		}
		/// <summary>
		/// Gets the frame identifier
		/// </summary>
		public override PredefinedFrame PredefinedFrame
		{
			get
			{
				return PredefinedFrame.Office2007Blue;
			}
		}
		#endregion
	}
	#endregion

	#region OpusAlphaFrameAppearance

	/// <summary>
	/// Represents the Opus Alpha frame appearance.
	/// </summary>
	internal class OpusAlphaFrameAppearance : ResourceFrameAppearance
	{
		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		internal OpusAlphaFrameAppearance()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Called to initialize the frame margins
		/// </summary>
		internal override void SetFrameMargins()
		{
			// Frame
			NPadding p = frameActiveImage.Margins;
			p.Left = 7;
			// The right margin of 110 is much wider than the left one of 7, so the right slice of
			// the frame image is kept unstretched.
			p.Right = 110;
			p.Top = 24;
			p.Bottom = 6; p = frameInactiveImage.Margins;
			p.Left = 7;
			p.Right = 110;
			p.Top = 24;
			p.Bottom = 6;
		}

		#endregion

		#region NFrameAppearance Overrides

		/// <summary>
		/// Gets the default caption font for the window.
		/// </summary>
		internal override Font DefaultFont
		{
			get
			{
				return new Font("Tahoma", 9.0f, FontStyle.Bold);
			}
		}
		/// <summary>
		/// Gets the frame identifier
		/// </summary>
		public override PredefinedFrame PredefinedFrame
		{
			get
			{
				return PredefinedFrame.OpusAlpha;
			}
		}
		#endregion
	}
	#endregion

	#region VistaRoyalFrameAppearance

	/// <summary>
	/// Represents the Vista Royal frame appearance.
	/// </summary>
	internal class VistaRoyalFrameAppearance : ResourceFrameAppearance
	{
		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		internal VistaRoyalFrameAppearance()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Called to initialize the frame margins
		/// </summary>
		internal override void SetFrameMargins()
		{
			// Frame
			NPadding p = frameActiveImage.Margins;
			// Both frames use the same margins: 47 at the sides, 28 at the top and 5 at the
			// bottom.
			p.Left = 47;
			p.Right = 47;
			p.Top = 28;
			p.Bottom = 5; 
			p = frameInactiveImage.Margins;
			p.Left = 47;
			p.Right = 47;
			p.Top = 28;
			p.Bottom = 5;
		}

		#endregion

		#region NFrameAppearance Overrides

		/// <summary>
		/// Gets the default caption font for the window.
		/// </summary>
		internal override Font DefaultFont
		{
			get
			{
				return new Font("Tahoma", 10.0f, FontStyle.Bold);
			}
		}
		/// <summary>
		/// Gets the frame identifier
		/// </summary>
		public override PredefinedFrame PredefinedFrame
		{
			get
			{
				return PredefinedFrame.VistaRoyal;
			}
		}
		#endregion
	}
	#endregion

	#region VistaSlateFrameAppearance

	/// <summary>
	/// Represents the Vista Slate frame appearance.
	/// </summary>
	internal class VistaSlateFrameAppearance : ResourceFrameAppearance
	{
		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		internal VistaSlateFrameAppearance()
		{
		}

		#endregion

		#region Methods
		/// <summary>
		/// Called to initialize the frame margins
		/// </summary>
		internal override void SetFrameMargins()
		{
			// Frame
			NPadding p = frameActiveImage.Margins;
			// Both frames use the same margins: 5 at the sides, 27 at the top and 5 at the bottom.
			p.Left = 5;
			p.Right = 5;
			p.Top = 27;
			p.Bottom = 5; 
			p = frameInactiveImage.Margins;
			p.Left = 5;
			p.Right = 5;
			p.Top = 27;
			p.Bottom = 5;
		}

		#endregion

		#region NFrameAppearance Overrides

		/// <summary>
		/// Gets the default caption font for the window.
		/// </summary>
		internal override Font DefaultFont
		{
			get
			{
				return new Font("Trebuchet MS", 10.0f);
			}
		}
		/// <summary>
		/// Gets the frame identifier
		/// </summary>
		public override PredefinedFrame PredefinedFrame
		{
			get
			{
				return PredefinedFrame.VistaSlate;
			}
		}
		#endregion
	}
	#endregion

	#region SimpleFrameAppearance

	/// <summary>
	/// Represents the simple frame appearance.
	/// </summary>
	internal class SimpleFrameAppearance : NFrameAppearance
	{
		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		internal SimpleFrameAppearance()
		{
		}

		#endregion


		#region NFrameAppearance Overrides

		/// <summary>
		/// Gets the frame identifier
		/// </summary>
		public override PredefinedFrame PredefinedFrame
		{
			get
			{
				return PredefinedFrame.Simple;
			}
		}

		/// <summary>
		/// Creates all objects used by the current frame appearance
		/// </summary>
		protected override void CreateObjects()
		{
		}
		#endregion
	}
	#endregion
}
