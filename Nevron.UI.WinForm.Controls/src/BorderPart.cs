namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// BorderPart defines which image part of the command border to be used in the title bar.
	/// </summary>
	public enum BorderPart
	{
		/// <summary>
		/// Flag values that can be combined; All = 15 is Left | Right | Top | Bottom.
		/// </summary>
		None = 0,
		Left = 1,
		Right = 2,
		Top = 4,
		Bottom = 8,
		All = 15
	}
}
