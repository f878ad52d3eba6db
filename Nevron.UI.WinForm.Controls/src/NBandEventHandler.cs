namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Represents a base event handle that handles events that occur on an NBand.
	/// </summary>
	public delegate void BandEventHandler(object sender, NBandEventArgs args);

	/// <summary>
	/// Represents an event handler that handles canceleable events on an NBand.
	/// </summary>
	public delegate void BandExpandingEventHandler(object sender, NBandCancelEventArgs args);
}
