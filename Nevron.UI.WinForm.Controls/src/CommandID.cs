namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Specifies the build in commands, that can be used in the CommandBars
	/// </summary>
	internal enum CommandID
	{
		/// <summary>
		/// Built-in editing commands, numbered from 0 to 6.
		/// </summary>
		Cut = 0,
		Copy = 1,
		Paste = 2,
		Delete = 3,
		Undo = 4,
		Redo = 5,
		SelectAll = 6
	}
}
