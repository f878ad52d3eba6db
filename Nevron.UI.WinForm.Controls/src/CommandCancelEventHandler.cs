namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// A representation of the method that will handle cancelable command events at runtime.
	/// </summary>
	public delegate void CommandCancelEventHandler(
		object sender, 
		CommandCancelEventArgs e);
}
