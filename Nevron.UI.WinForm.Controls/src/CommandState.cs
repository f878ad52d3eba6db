namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Specifies the different states for a NCommand
	/// </summary>
	public enum CommandState
	{
		/// <summary>
		/// Interaction states of an NCommand.
		/// </summary>
		Default = 0,
		Pushed = 1,
		Hovered = 2,
		DroppedDown = 3
	}
}
