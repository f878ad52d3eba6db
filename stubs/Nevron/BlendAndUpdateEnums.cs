// Stand-in for the outside Nevron.UI library: more of its enumerations the controls library names
// (palette blending, how far a command change refreshes its parent, value-update requests). Only
// the values the library uses are declared.
namespace Nevron.UI
{
	public enum BlendStyle
	{
		None,
		NoBlend = None,
		Normal,
		Gradient,
		Cubic,
		Office2003,
		Office2007
	}

	public enum RefreshScope
	{
		None,
		Bounds,
		Total
	}

	public enum ValueUpdateCode
	{
		ThumbPosition
	}
}
