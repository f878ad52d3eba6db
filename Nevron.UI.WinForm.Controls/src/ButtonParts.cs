namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The parts of the visual-styles BUTTON class the library draws.
	/// </summary>
	public enum ButtonParts
	{
		BP_CHECKBOX = 3
	}

	/// <summary>
	/// The states of the visual-styles check box part the library draws.
	/// </summary>
	public enum CheckBoxStates
	{
		CBS_UNCHECKEDNORMAL = 1,
		CBS_CHECKEDNORMAL = 5
	}
}
