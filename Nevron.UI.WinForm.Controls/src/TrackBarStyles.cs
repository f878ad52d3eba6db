namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// How the shaft of a track bar is drawn: a sunken groove four pixels wide, or a flat line of
	/// four or two pixels.
	/// </summary>
	public enum ShaftStyle
	{
		LightSunkenBorder1,
		FlatPen1,
		FlatPen2
	}

	/// <summary>
	/// The shape of a track bar's thumb: a knife pointing at the ticks, or a square when ticks are
	/// on both or neither side.
	/// </summary>
	public enum ThumbStyle
	{
		LineTriangleKnife
	}
}
