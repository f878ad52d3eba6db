namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Defines how a font entry is displayed.
	/// </summary>
	public enum FontDisplayStyle
	{
		/// <summary>
		/// Only the font name is displayed.
		/// </summary>
		Name = 0,
		/// <summary>
		/// The font name is displayed in the font itself.
		/// </summary>
		NameInFont = 1,
		/// <summary>
		/// The font name is displayed along with a sample.
		/// </summary>
		NameAndSample = 2
	}
}
