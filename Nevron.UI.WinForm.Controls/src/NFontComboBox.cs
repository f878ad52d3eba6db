using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace Nevron.UI.WinForm.Controls
{
	#region NFontComboBox
	// *****************************************************************
	/// <summary>
	/// Font combobox control used to select fonts
	/// the styles used display the font names are enumerated
	/// in the FontDisplayStyle enumeration
	/// </summary>
	// *****************************************************************
	[LicenseProvider(typeof(NLicenseProvider))]
	public class NFontComboBox : NComboBox
	{
		// ***************************************************************
		// ************************** Data members ***********************
		// ***************************************************************
		internal bool		autoSizeDropDown;
		internal FontDisplayStyle		displayStyle;
		internal int				longestItemWidth;

		// ***************************************************************
		// ****************************** CTors **************************
		// ***************************************************************
		/// <summary>
		/// Constructs a new instance of the NFontCombobox class.
		/// </summary>
		public NFontComboBox( )
		{	// *****************
			// The list is sorted so fonts are listed alphabetically.
			m_List.Sorted = true;
			// The default renderer is disposed before it is replaced.
			m_List.m_Renderer.Dispose();
			m_List.m_Renderer = new NFontComboBoxRenderer(m_List);
			this.displayStyle = FontDisplayStyle.NameAndSample;
			this.autoSizeDropDown = true;
			// Populates immediately so the control shows fonts without any setup call.
			this.Initialize();
			// *****************
		}

		// ***************************************************************
		// **************************** Methods **************************
		// ***************************************************************
		/// <summary>
		/// Called to create a listbox part that is integral part of the combobox
		/// </summary>
		protected override NComboBoxList CreateListCore()
		{		// *****************
				return new NFontComboBoxList(this);
				// *****************
		}

		/// <summary>
		/// Called by the serialization logic ti test whether the items NComboBox.ListCollection 
		/// must be serialized
		/// </summary>
		/// <returns>Always returns false, just have to write design time code in this case</returns>
		protected override bool ShouldSerializeItems()
		{		// *****************
				// The items are rebuilt from the system fonts at run time, so persisting them
				// would only duplicate the list.
				return false;
				// *****************
		}
		
		/// <summary>
		/// Populates the list portion of the combobox control with the fonts installed in the system
		/// and resize the drop down list portion of the combobox, so that it fits the longest
		/// different item in the list
		/// Call this method if you change the display style and the drop down list portion will not
		/// be properly resized
		/// </summary>
		public virtual void Initialize()
		{		// *****************
			int itemsHeight = 0;
			int colWidth1 = m_List.ItemHeight;
			
			// Each call refills the items from scratch, so changing the style never leaves
			// duplicates.
			NFontHelper.PopulateList(this.Items, displayStyle, this.Font, colWidth1 , out itemsHeight, out this.longestItemWidth);
			
			// Set the new item heiught of the list part
			m_List.ItemHeight = Math.Max(colWidth1, itemsHeight);
			
			// Test whether we need to automatically adjust the list width
			if(this.autoSizeDropDown)
				this.PreferredDropWidth = this.longestItemWidth;
			else
				this.PreferredDropWidth = 0;
			// *****************
		}

		
		// ***************************************************************
		// ************************** Properties *************************
		// ***************************************************************	
		/// <summary>
		/// DisplayStyle
		/// Gets or Sets The font display style
		/// </summary>
		[DefaultValue(FontDisplayStyle.NameAndSample)]
		[Description("Gets or sets the style used to display font names.")]
		public FontDisplayStyle DisplayStyle
		{		// *****************
				get{	return this.displayStyle; }
				set
				{	if(this.displayStyle == value)
						return;

					this.displayStyle = value;
					// Rebuilds because each style measures differently and changes item height and
					// width.
					this.Initialize();
					this.Invalidate(true);
				}
		}
		/// <summary>
		/// AutoSizeDropDown
		/// Gets or Sets a value determining whether to automatically resize dropdown listbox
		/// </summary>
		public bool AutoSizeDropDown
		{		// *****************
				get{	return this.autoSizeDropDown; }
				set
				{	if(this.autoSizeDropDown == value)
						return;

					// The flag must be stored before Initialize, which reads it to choose the drop
					// width.
					this.autoSizeDropDown = value;
					
					if(!value)
						this.PreferredDropWidth = 0;
					else
						this.PreferredDropWidth = this.longestItemWidth;
					
					// Initialize sets the drop width again from the same flag after a fresh
					// measure, so the assignment above is replaced by the new measurement.
					this.Initialize();
					this.Invalidate(true);
				}
		}
		// *****************
	}
	#endregion
}
