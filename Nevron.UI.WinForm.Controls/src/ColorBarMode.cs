namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Defines which color component is displayed by a color bar.
	/// </summary>
	public enum ColorBarMode
	{
		/// <summary>
		/// The red component.
		/// </summary>
		Red = 0,
		/// <summary>
		/// The green component.
		/// </summary>
		Green = 1,
		/// <summary>
		/// The blue component.
		/// </summary>
		Blue = 2,
		/// <summary>
		/// A custom color range.
		/// </summary>
		Custom = 3
	}
}
