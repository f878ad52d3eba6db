namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Represents a method that handles canceleable DocumentCommandBarsArea events.
	/// </summary>
	public delegate void DocumentCancelEventHandler(object sender, DocumentCancelEventArgs e);

	/// <summary>
	/// Represents a method that handles noncanceleable DocumentCommandBarsArea events.
	/// </summary>
	public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);
}
