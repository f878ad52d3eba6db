/*
 * Names the color schemes a palette can take; members take implicit values from zero in order, and
 * the up-down control and renderer test for WindowsDefault to switch to system-style drawing.
 */
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Nevron.UI.WinForm.Controls
{
	#region ColorScheme
	public enum ColorScheme
	{
		WindowsDefault,
		Standard,
		LunaBlue,
		LunaOlive,
		LunaSilver,
		Longhorn,
		Energy,
		Lilac,
		Blue,
		Gold,
		Popcorn,
		Arctic,
		Fancy,
		GrayScale,
		GrayAndCitrus,
		Exotic,
		Ocean,
		Rosemary,
		Desert,
		Lake,
		Wood,
		Carrotine,
		Gnome,
		Strawberry,
		Corporate,
		NevronDefault,
		Sunset,
		Office2007Blue,
		Office2007Aqua,
		Custom,
		Office2003
	}
	#endregion
}
