/*
 * A combo-box drop-down list that differs from NComboBoxList only in drawing its items with
 * NFontListBoxRenderer.
 */
using System.ComponentModel.Design.Serialization;

namespace Nevron.UI.WinForm.Controls
{
	//////////////////////////////////////////////////////////////////////
	/// NFontComboBoxList
	/// NComboBoxList that draws its items with the NFontListBoxRenderer
	//////////////////////////////////////////////////////////////////////
	internal class NFontComboBoxList : NComboBoxList
	{
		#region Constructors
		internal NFontComboBoxList(NComboBox parent) : base(parent)
		{
			
		}
		#endregion

		#region Functionality
		protected override NListBoxRenderer CreateRendererCore() 
		{
			return new NFontListBoxRenderer(this);
		}
		#endregion
	}
}
