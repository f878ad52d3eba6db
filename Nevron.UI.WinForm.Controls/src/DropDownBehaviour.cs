namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Represents the drop down behaviour of a drop down button.
	/// </summary>
	public enum DropDownBehaviour
	{
		/// <summary>
		/// By default, a drop down button should automatically drop down when the pointer is hovered over it.
		/// </summary>
		Default,
		/// <summary>
		/// The drop down button should always be dropped down.
		/// </summary>
		AlwaysDropDown, 
		/// <summary>
		/// The drop down button should never be dropped down.
		/// </summary>
		NeverDropDown 
	} 
}
