// Stand-in for the outside Nevron.UI library: the enumerations of it that the controls library
// names (border, rounding, shadow, image, texture and gripper styles, interaction states,
// directions). Only the values the library uses are declared.
namespace Nevron.UI
{
	public enum BorderStyle3D
	{
		None,
		Flat,
		Fixed3D,
		Raised,
		Sunken,
		Rectangle,
		RaisedInner,
		SunkenInner,
		Flat3D,
		FlatThick,
		Default,
		Single,
		Solid,
		Double,
		Etched,
		Bump,
		Lowered,
		Raised2,
		RaisedOuter,
		SunkenOuter,
		RaisedInnerSunkenOuter,
		SunkenInnerRaisedOuter,
		StaticFlat,
		Float,
		FloatDiamond,
		WindowsXP
	}

	[System.Flags]
	public enum RoundingEdges
	{
		None = 0,
		Top = 1,
		Bottom = 2,
		All = Top | Bottom
	}

	public enum ShadowStyle
	{
		LinearBlur,
		Solid
	}

	public enum ImageDrawMode
	{
		Stretch
	}

	public enum TextureMode
	{
		Normal,
		Center,
		Stretch,
		Tile,
		TileFlipX,
		TileFlipY,
		TileFlipXY
	}

	public enum GripperStyle
	{
		Default,
		Rectangles,
		RectangleRaised,
		RectangleEmboss,
		Flat,
		FlatRaised,
		FlatEmboss,
		DoubleCentered
	}

	public enum InteractiveState
	{
		Default,
		Hovered,
		Pressed
	}

	public enum Direction
	{
		None,
		Up,
		Down,
		Left,
		Right,
		// The compass names of the same directions.
		Undefined = None,
		South = Down,
		East = Right,
		Southward = Down
	}
}

namespace Nevron.UI
{
	/// <summary>
	/// The state of an item; the library names the same state in more than one way (Default and
	/// Normal, Hot, Hovered and MouseOver, MouseDown and Pressed), so those names share a value.
	/// </summary>
	public enum ItemState
	{
		None,
		Normal,
		Default = Normal,
		Hot,
		Hovered = Hot,
		MouseOver = Hot,
		Pressed,
		MouseDown = Pressed,
		Disabled
	}

	[System.Flags]
	public enum AutoSizeMask
	{
		None = 0,
		Width = 1,
		Height = 2,
		WidthSizable = 4,
		HeightSizable = 8
	}
}
