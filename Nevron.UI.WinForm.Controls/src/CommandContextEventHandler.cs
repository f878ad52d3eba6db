namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// A representation of the method that will handle noncancelable command context events at runtime.
	/// </summary>
	public delegate void CommandContextEventHandler(
		object sender, 
		CommandContextEventArgs e);
}
