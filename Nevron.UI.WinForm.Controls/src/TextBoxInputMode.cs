namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// What an NTextBox accepts: any text, or only whole numbers.
	/// </summary>
	public enum TextBoxInputMode
	{
		Default,
		NumericInteger
	}
}
