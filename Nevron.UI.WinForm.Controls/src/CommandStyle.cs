namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// CommandStyle defines how to render an NCommand.
	/// </summary>
	public enum CommandStyle
	{
		/// <summary>
		/// Specifies that the way NCommand is rendered, will be specified by the host: toolbar, status bar, menu, etc...
		/// </summary>
		Default = 0,
		/// <summary>
		/// Specifies that only the icon associated with the NCommand will be rendered.
		/// </summary>
		Image = 1,
		/// <summary>
		/// Specifies that only the caption of the NCommand will be rendered
		/// </summary>
		Text = 2,
		/// <summary>
		/// Specifies that NCommand should have and image and a text.
		/// </summary>
		ImageAndText = 3
	} 
}
