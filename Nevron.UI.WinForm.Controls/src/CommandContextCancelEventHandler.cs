namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// A representation of the method that will handle cancelable command context events at runtime.
	/// </summary>
	public delegate void CommandContextCancelEventHandler(
		object sender, 
		CommandContextCancelEventArgs e);
}
