namespace Nevron.UI.WinForm.Controls
{
	public partial class NListBox
	{
		private const int WM_PAINT = 0x000F;

		/// <summary>
		/// Set while the list handles WM_PAINT, so that OnDrawItem, which Mono's ListBox calls from
		/// inside its paint, does not invalidate and start another paint.
		/// </summary>
		[System.NonSerialized]
		internal bool isPainting;
	}
}
