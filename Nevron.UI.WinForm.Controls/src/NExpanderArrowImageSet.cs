using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	#region NExpanderArrowImageSet
	/// <summary>
	/// Sets of images of the collapse/expand buttons displayed by every NExpander instance.
	/// These images are returned and set in the ArrowImageSet property of the NExpander control.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class NExpanderArrowImageSet
	{
		#region Constructors and Destructor

		/// <summary>
		/// Instantiates new arrow image set.
		/// </summary>
		public NExpanderArrowImageSet(NExpander expander)
		{
			// The owner may be null, in which case image changes trigger no repaint.
			OwnerExpander = expander;

			CollapseNormalImage = null;
			CollapseHotImage = null;
			ExpandNormalImage = null;
			ExpandHotImage = null;
		}

		#endregion

		#region Internals

		internal void LoadThemeImages()
		{
			// Images already held are disposed before the theme images are loaded.
			Dispose();

			//get theme name
			string theme = NUser32.GetCurrentTheme().ToLower();

			// Any theme other than homestead or metallic falls back to the LunaBlue images.
			string imageFolder = "LunaBlue";
			switch(theme)
			{
				case "homestead":
					imageFolder = "LunaOlive";
					break;

				case "metallic":
					imageFolder = "LunaSilver";
					break;
			}

			//first, find basic assembly types
			System.Type appearance = typeof(NExpander);
			// The folder is a namespace path inside the assembly holding NExpander, not a file
			// system path.
			string imageFolderPath = "Nevron.UI.WinForm.Controls.Expanders.Images." + imageFolder;

            ExpandNormalImage = NResourceHelper.BitmapFromResource(appearance, "ExpandNormal.png", imageFolderPath);
            ExpandHotImage = NResourceHelper.BitmapFromResource(appearance, "ExpandHot.png", imageFolderPath);
            CollapseNormalImage = NResourceHelper.BitmapFromResource(appearance, "CollapseNormal.png", imageFolderPath);
            CollapseHotImage = NResourceHelper.BitmapFromResource(appearance, "CollapseHot.png", imageFolderPath);			
		}

		/// <summary>
		/// The images are disposed but the fields keep their references, so the getters can return
		/// disposed images until new ones are set.
		/// </summary>
		internal void Dispose()
		{
			if(CollapseNormalImage != null)
				CollapseNormalImage.Dispose();
			if(CollapseHotImage != null)
				CollapseHotImage.Dispose();
			if(ExpandNormalImage != null)
				ExpandNormalImage.Dispose();
			if(ExpandHotImage != null)
				ExpandHotImage.Dispose();
		}

		/// <summary>
		/// Only the header is repainted, since the arrow images are drawn only there.
		/// </summary>
		internal void NotifyChange()
		{
			if(OwnerExpander != null)
				OwnerExpander.InvalidateElementBounds();
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets the image to be displayed when the expander is in expanded state 
		/// and the state of the header is Normal.
		/// </summary>
		[DefaultValue(null)]
		[Description("Gets or sets the image to be displayed when the expander is in expanded state and the state of the header is Normal.")]
		public System.Drawing.Image CollapseNormal
		{
			get
			{
				return CollapseNormalImage;
			}
			set
			{
				// The setter replaces the image without disposing the previous one.
				CollapseNormalImage = value;
				NotifyChange();
			}
		}

		/// <summary>
		/// Gets or sets the image to be displayed when the expander is in expanded state 
		/// and the state of the header is Normal.
		/// </summary>
		[DefaultValue(null)]
		[Description("Gets or sets the image to be displayed when the expander is in expanded state and the state of the header is Normal.")]
		public System.Drawing.Image CollapseHot
		{
			get
			{
				return CollapseHotImage;
			}
			set
			{
				CollapseHotImage = value;
				NotifyChange();
			}
		}

		/// <summary>
		/// Gets or sets the image to be displayed when the expander is in collapsed state 
		/// and the state of the header is Normal.
		/// </summary>
		[DefaultValue(null)]
		[Description("Gets or sets the image to be displayed when the expander is in collapsed state and the state of the header is Normal.")]
		public System.Drawing.Image ExpandNormal
		{
			get
			{
				return ExpandNormalImage;
			}
			set
			{
				ExpandNormalImage = value;
				NotifyChange();
			}
		}

		/// <summary>
		/// Gets or sets the image to be displayed when the expander is in collapsed state 
		/// and the state of the header is Hot.
		/// </summary>
		[DefaultValue(null)]
		[Description("Gets or sets the image to be displayed when the expander is in collapsed state and the state of the header is Hot.")]
		public System.Drawing.Image ExpandHot
		{
			get
			{
				return ExpandHotImage;
			}
			set
			{
				ExpandHotImage = value;
				NotifyChange();
			}
		}
		#endregion

		#region Internal Members
		/// <summary>
		/// The collapse image in Normal state.
		/// </summary>
		internal System.Drawing.Image CollapseNormalImage;
		/// <summary>
		/// The collapse image in Hot state.
		/// </summary>
		internal System.Drawing.Image CollapseHotImage;
		/// <summary>
		/// The expand image in Normal state.
		/// </summary>
		internal System.Drawing.Image ExpandNormalImage;
		/// <summary>
		/// The expand image in Hot state.
		/// </summary>
		internal System.Drawing.Image ExpandHotImage;
		#endregion

		#region NonSerialized Members
		/// <summary>
		/// The expander that owns this set of images.
		/// </summary>
		[NonSerialized]
		internal NExpander OwnerExpander;

		#endregion
	}
	#endregion
}
