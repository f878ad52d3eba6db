namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The shell's application-bar messages (ABM_*) a desktop toolbar sends.
	/// </summary>
	public enum AppBarMessages
	{
		New = 0,
		Remove = 1,
		QueryPos = 2,
		SetPos = 3,
		Activate = 6,
		WindowPosChanged = 9
	}
}
