namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Defines when a color change is reported.
	/// </summary>
	public enum ColorChangeStyle
	{
		/// <summary>
		/// The change is reported as soon as the selection changes.
		/// </summary>
		OnSelectionChanged = 0,
		/// <summary>
		/// The change is reported when the mouse button is released.
		/// </summary>
		OnMouseUp = 1
	}
}
