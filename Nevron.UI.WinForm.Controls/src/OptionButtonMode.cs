namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// How an option button shows its options.
	/// </summary>
	public enum OptionButtonMode
	{
		/// <summary>
		/// The options drop down in a menu below the button.
		/// </summary>
		DropDown,
		/// <summary>
		/// The options are shown in a modal dialog.
		/// </summary>
		Modal
	}
}
