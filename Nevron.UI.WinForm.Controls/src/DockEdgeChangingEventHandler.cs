namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Represents a method that will handle the DockEdgeChanging event.
	/// </summary>
	public delegate void DockEdgeChangingEventHandler(object sender, DockEdgeChangingEventArgs e);
}
