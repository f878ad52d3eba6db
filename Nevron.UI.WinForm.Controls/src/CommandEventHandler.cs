namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// A representation of the method that will handle noncancelable command events at runtime.
	/// </summary>
	public delegate void CommandEventHandler(
		object sender, 
		CommandEventArgs e);
}
