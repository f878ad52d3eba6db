namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The Windows messages NRichTextBox handles, with their Windows values.
	/// </summary>
	public enum NWindowMessage
	{
		WmNCCalcSize = 0x0083,
		WmNCPaint = 0x0085,
		WmKeyDown = 0x0100,
		WmChar = 0x0102,
		WmMouseMove = 0x0200,
		WmRButtonUp = 0x0205
	}
}
