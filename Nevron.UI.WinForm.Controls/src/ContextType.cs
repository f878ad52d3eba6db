namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Defines the type of the context menu.
	/// </summary>
	public enum ContextType
	{
		/// <summary>
		/// The context is not associated with any type.
		/// </summary>
		Simple,
		/// <summary>
		/// The context is associated with an NComboBox.
		/// </summary>
		ComboBox,			
		/// <summary>
		/// The context is associted with the list of an NComboBox.
		/// </summary>
		ListBox			
	} 
}
