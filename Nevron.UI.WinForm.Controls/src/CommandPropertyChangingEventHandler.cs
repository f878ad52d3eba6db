namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// A representation of the method that will handle CommandPropertyChanging events at runtime.
	/// </summary>
	public delegate void CommandPropertyChangingEventHandler(
		object sender, 
		CommandPropertyChangingEventArgs e);
}
