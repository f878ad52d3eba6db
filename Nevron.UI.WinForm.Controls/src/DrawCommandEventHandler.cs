namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Represents the method that will handle the DrawCommand or DrawCommandBackground events at runtime.
	/// </summary>
	public delegate void DrawCommandEventHandler(object sender, DrawCommandEventArgs e);
}
