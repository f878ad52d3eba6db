namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Represents the style that should be used to check an NCommand
	/// </summary>
	public enum CheckStyle
	{
		/// <summary>
		/// Uses a standard check mark for checking an NCommand
		/// </summary>
		Standard,
		/// <summary>
		/// Uses a radio button mark for checking an NCommand
		/// </summary>
		Radio
	} 
}
