namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// A representation of the method that will handle CommandPropertyChanged events at runtime.
	/// </summary>
	public delegate void CommandPropertyChangedEventHandler(
		object sender, 
		CommandPropertyChangedEventArgs e);
}
