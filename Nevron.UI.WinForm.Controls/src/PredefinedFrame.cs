namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The frame appearances the library brings (NFrameAppearance.GetPredefinedFrame).
	/// </summary>
	public enum PredefinedFrame
	{
		None,
		Simple,
		Inspirat,
		Office2007Aqua,
		Office2007Blue,
		OpusAlpha,
		VistaRoyal,
		VistaSlate
	}
}
