namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Defines what happens to an element that exceeds the available bounds.
	/// </summary>
	public enum ExceedBoundsLogic
	{
		/// <summary>
		/// Nothing is done.
		/// </summary>
		None = 0,
		/// <summary>
		/// The element is hidden.
		/// </summary>
		Hide = 1,
		/// <summary>
		/// The element is resized.
		/// </summary>
		Resize = 2,
		/// <summary>
		/// The element keeps its full size, past the bounds.
		/// </summary>
		ExceedBounds = 3
	}
}
