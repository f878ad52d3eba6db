/*
 * Display options for a single menu: image and checkmark display, left column, image space,
 * shadow, image and command sizes, alignment, fitting to the working area, tooltips, an optional
 * own palette and a background image. When the options belong to command properties with a
 * command, each setter that changes layout asks that command to fully refresh its parent. Copy and
 * ShowEditor edit a copy and copy it back on OK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Summary description for NMenuOptions.
	/// </summary>
	[Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class NMenuOptions : INPropertyPageProvider
	{
		#region Constructors and Destructors
		/// <summary>
		/// Chains to the parameterless constructor, then keeps the owning properties that the
		/// layout setters use to refresh the command.
		/// </summary>
		internal NMenuOptions(NCommandProperties props) : this()
		{
			m_Properties = props;
		}
		#endregion

		#region Public Methods
		public void Copy(NMenuOptions options)
		{
			// Plain fields are copied from options into this instance. The palette and background
			// image info, marked non-cloneable, are then copied into this instance's own objects.
			NUISystem.CopyFields(options, this);
			this.CopyPalette(options.m_Palette);
			backgroundInfo.Copy(options.backgroundInfo);
		}

		public DialogResult ShowEditor()
		{
			// Uses the global palette to style the editor dialog.
			return this.ShowEditor(NUIManager.m_Palette);
		}
		public DialogResult ShowEditor(NPalette palette)
		{
			NMenuOptions props = new NMenuOptions();
			// Editing happens on a copy, so changes reach this instance only when the dialog
			// returns OK.
			props.Copy(this);
			MenuOptionsPage pp = new MenuOptionsPage(props);
			PropertyPageDialog editor = new PropertyPageDialog(pp);
            NUIManager.ApplyPalette(editor, palette);
			DialogResult dr = editor.ShowDialog();
			if(dr == DialogResult.OK)
				this.Copy(props);
			return dr;
		}
		#endregion

		#region Private
		/// <summary>
		/// A null palette disposes and drops this instance's palette. Otherwise an NUIPalette is
		/// created on first use and the values are copied into it, so the caller's palette object
		/// is never shared.
		/// </summary>
		internal void CopyPalette(NPalette palette)
		{
			if(palette == null)
			{
				if(m_Palette == null)
					return;
				m_Palette.Dispose();
				m_Palette = null;
				return;
			}
			if(m_Palette == null)
				m_Palette = new NUIPalette();

			m_Palette.Copy(palette);
		}
		#endregion

		#region Override Methods
		public override string ToString()
		{
			return "MenuOptions";
		}
		#endregion

		#region Properties
		public NPropertyPage PropertyPage
		{
			get
			{
				return null;
			}
		}

		[
		Category("Nevron.MenuOptions"),
		Description("Gets or sets a value indicating whether the menu window will display both image and checkmark."),
		DefaultValue(false)
		]
		public bool ImageAndCheck
		{
			get { return showImageAndCheck;}
			set 
			{
				// An unchanged value returns early with no refresh. A change refreshes the parent
				// only when the properties and their command are both present, and the next two
				// setters do the same.
				if(value == showImageAndCheck)
					return;
				showImageAndCheck = value;
				if(m_Properties != null && m_Properties.m_Command != null)
					m_Properties.m_Command.RefreshParent(true, RefreshScope.Total);
			}
		}
		
		[
		Category("Nevron.MenuOptions"),
		Description("Gets or sets a value indicating whether the menu window will have a column on its left side."),
		DefaultValue(true)
		]
		public bool ColumnOnLeft
		{
			get { return leftColumn;}
			set 
			{
				if(value == leftColumn)
					return;
				leftColumn = value;
				if(m_Properties != null && m_Properties.m_Command != null)
					m_Properties.m_Command.RefreshParent(true, RefreshScope.Total);
			}
		}

		[
		Category("Nevron.MenuOptions"),
		Description("Gets or sets a value indicating whether the menu window will preserve space for displaying images/checkmarks."),
		DefaultValue(true)
		]
		public bool ImageSpace
		{
			get { return imageSpaceReserved;}
			set 
			{
				if(value == imageSpaceReserved)
					return;
				imageSpaceReserved = value;
				if(m_Properties != null && m_Properties.m_Command != null)
					m_Properties.m_Command.RefreshParent(true, RefreshScope.Total);
			}
		}

		[
		Category("Nevron.MenuOptions"),
		Description("Gets or sets a value whether the menu will display shadow."),
		DefaultValue(true)
		]
		public bool Shadow
		{
			get { return shadowVisible;}
			set 
			{
				// Unlike the layout options, changing the shadow triggers no refresh.
				if(value == shadowVisible)
					return;
				shadowVisible = value;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public NPalette Palette
		{
			get {return m_Palette;}
			set
			{
                // Null is rejected here, yet the getter can return null until a palette is copied
                // in. CopyPalette(null) is the only way to clear it.
                if(value == null)
                {
                    throw new ArgumentException("You may not set null as a Palette.");
                }

				m_Palette = value;
			}
		}

        [NObfuscatorVisible(false)]
        bool ShouldSerializePalette()
        {
            // With no own palette there is nothing to write.
            if(this.m_Palette == null)
                return false;
            
            return m_Palette.ShouldSerialize();
        }

		[
		Category("Nevron.MenuOptions"),
		Description("Gets or sets the image info used to draw background."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public NDrawImageInfo BackgroundImageInfo
		{
			get{return backgroundInfo;}
			set
			{
                if(value == null)
                {
                    throw new ArgumentException("You may not set null as a BackgroundImageInfo.");
                }

				backgroundInfo = value;
			}
		}

        [NObfuscatorVisible(false)]
        bool ShouldSerializeBackgroundImageInfo()
        {
            return NUISystem.ShouldSerializeObject(this.backgroundInfo);            
        }

		[
		Category("Nevron.MenuOptions"),
		Description("Gets or sets the image size for the menu window.")
		]
		public Size ImageSize
		{
			get{return imageDimensions;}
			set
			{
				// Both dimensions must be at least 4. This is checked before the equality test, so
				// an invalid value throws even if it equals the current one.
				if(value.Width < 4 || value.Height < 4)
					throw new ArgumentException("Minimum image size is Size(4, 4)!");
				if(imageDimensions == value)
					return;
				imageDimensions = value;
				if(m_Properties != null && m_Properties.m_Command != null)
					m_Properties.m_Command.RefreshParent(true, RefreshScope.Total);
			}
		}

        [NObfuscatorVisible(false)]
		bool ShouldSerializeImageSize()
        {
			// Written by the designer only when it differs from 16x16.
			return imageDimensions != new Size(16, 16);
        }
        
        [
		Category("Nevron.MenuOptions"),
		Description("Gets or sets the command size for the menu window.")
		]
		public Size CommandSize
		{
			get{return commandDimensions;}
			set
			{
				if(value.Width < 4 || value.Height < 4)
					throw new ArgumentException("Minimum command size is Size(4, 4)!");
				if(commandDimensions == value)
					return;
				commandDimensions = value;
				if(m_Properties != null && m_Properties.m_Command != null)
					m_Properties.m_Command.RefreshParent(true, RefreshScope.Total);
			}
		}

        [NObfuscatorVisible(false)]
        bool ShouldSerializeCommandSize()
        {
			// Written by the designer only when it differs from 20x20.
			return commandDimensions != new Size(20, 20);
        }
        
       
		[
		Category("Nevron.MenuOptions"),
		Description("Gets or sets the alignment of the menu. The menu uses this value to determine its position depending on the display location."),
		DefaultValue(MenuAlignment.Automatic)
		]
		public MenuAlignment Alignment
		{
			get{return m_Alignment;}
			set 
			{
				if(m_Alignment == value)
					return;
				m_Alignment = value;
			}
		}
	
		[
		Category("Nevron.MenuOptions"),
		Description("Gets or sets a value indicvating whether the menu screen bounds will fit the current working area."),
		DefaultValue(false)
		]
		public bool FitInWorkingArea
		{
			get{return fitWithinWorkArea;}
			set 
			{
				if(fitWithinWorkArea == value)
					return;
				fitWithinWorkArea = value;
			}
		}

		[
		Category("Nevron.MenuOptions"),
		Description("Gets or sets a value indicating whether tooltips will be displayed on the menu."),
		DefaultValue(false)
		]
		public bool DisplayTooltips
		{
			get{return tooltipsShown;}
			set 
			{
				if(tooltipsShown == value)
					return;
				tooltipsShown = value;
			}
		}
		#endregion

		#region Fields
		internal bool					showImageAndCheck;
		internal bool					leftColumn;
		internal bool					imageSpaceReserved;
		internal bool					shadowVisible;
		internal bool					tooltipsShown;
		internal bool					fitWithinWorkArea;
		internal MenuAlignment			m_Alignment;
		internal Size					imageDimensions;
		internal Size					commandDimensions;
		/// <summary>
		/// Skipped by field copying and copied explicitly in Copy, so two option objects never
		/// share a palette or background info.
		/// </summary>
		[NNonCloneableField]
		internal NPalette				m_Palette;
		[NNonCloneableField]
		internal NDrawImageInfo			backgroundInfo;
		/// <summary>
		/// The link to the owning command properties is excluded from serialization.
		/// </summary>
		[NonSerialized()]
		internal NCommandProperties	m_Properties;
		#endregion
	}
}
