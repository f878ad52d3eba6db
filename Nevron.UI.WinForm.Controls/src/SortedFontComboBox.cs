using System;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	// ***********************************************************************
	/// <summary>
	/// Font combobox hosted by a combobox command
	/// </summary>
	internal class SortedFontComboBox : NCommandComboBox
	{
		// ***************************************************************
		// ************************** Data members ***********************
		// ***************************************************************
		internal bool				autoSizeDropDown;
		internal FontDisplayStyle	displayStyle;
		internal int				longestItemWidth;

		// ***************************************************************
		// ****************************** CTors **************************
		// ***************************************************************
		internal SortedFontComboBox( NComboBoxCommand comm ) : base(comm)
		{	// *****************
			// The list is sorted, so fonts appear alphabetically whatever order the helper adds
			// them in.
			m_List.Sorted = true;
			// The default renderer is disposed before it is replaced, so it does not keep its
			// drawing resources.
			m_List.m_Renderer.Dispose();
			m_List.m_Renderer = new NFontComboBoxRenderer(m_List);
			this.displayStyle = FontDisplayStyle.NameAndSample;
			this.autoSizeDropDown = true;
			// Must run after the style and the auto-size flag are set, because it reads both.
			this.Initialize();
			// *****************
		}

		// ***************************************************************
		// **************************** Methods **************************
		// ***************************************************************
		protected override NComboBoxList CreateListCore()
		{		// *****************
				return new NFontComboBoxList(this);
				// *****************
		}

		/// <summary>
		/// Fills the list with the installed fonts and adjusts the item height
		/// and the drop-down width
		/// </summary>
		internal void Initialize()
		{		// *****************
			int sampleHeight = 0;
			int itemHeight = m_List.ItemHeight;

			// Rebuilds the items from the installed fonts and returns the sample height and the
			// widest item.
			NFontHelper.PopulateList(this.Items, displayStyle, this.Font, itemHeight, out sampleHeight, out this.longestItemWidth);

			// Use the larger of both heights for the list part
			m_List.ItemHeight = Math.Max(itemHeight, sampleHeight);

			// Match the drop-down to the longest item only when requested
			if(this.autoSizeDropDown)
				this.PreferredDropWidth = this.longestItemWidth;
			else
				this.PreferredDropWidth = 0;
			// *****************
		}
	}
}
