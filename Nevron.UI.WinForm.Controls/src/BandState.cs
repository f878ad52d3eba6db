namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Represents possible states of the NBand element.
	/// </summary>
	public enum BandState
	{
		/// <summary>
		/// The NBand is collapsed.
		/// </summary>
		Collapsed, 
		/// <summary>
		/// The NBand is expanded.
		/// </summary>
		Expanded
	} 
}
