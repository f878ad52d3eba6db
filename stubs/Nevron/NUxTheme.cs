// Stand-in for the outside Nevron.Utility library's wrapper of the Windows visual-styles (UxTheme)
// API and the window classes it names. Windows and its themes are not here: the wrapper reports
// no active theme, so the controls take their classic renderers; a theme drawing call draws
// nothing and a theme colour is Color.Empty.
using System.Drawing;

namespace Nevron.Utility
{
	/// <summary>
	/// The theme classes (window classes) whose parts are drawn.
	/// </summary>
	public enum WindowClass
	{
		Button,
		BUTTON,
		ExplorerBar,
		TaskDialog,
		ProgressBar,
		TAB,
		SPIN,
		Scrollbar
	}

	public static class NUxTheme
	{
		// Scroll-bar parts
		public const int SBP_ARROWBTN = 1;
		public const int SBP_THUMBBTNHORZ = 2;
		public const int SBP_THUMBBTNVERT = 3;
		public const int SBP_UPPERTRACKHORZ = 6;
		public const int SBP_UPPERTRACKVERT = 7;
		public const int SBP_GRIPPERHORZ = 8;
		public const int SBP_GRIPPERVERT = 9;

		// Scroll-bar arrow states
		public const int ABS_UPNORMAL = 1;
		public const int ABS_UPHOT = 2;
		public const int ABS_UPPRESSED = 3;
		public const int ABS_UPDISABLED = 4;
		public const int ABS_DOWNNORMAL = 5;
		public const int ABS_DOWNHOT = 6;
		public const int ABS_DOWNPRESSED = 7;
		public const int ABS_DOWNDISABLED = 8;
		public const int ABS_LEFTNORMAL = 9;
		public const int ABS_LEFTHOT = 10;
		public const int ABS_LEFTPRESSED = 11;
		public const int ABS_LEFTDISABLED = 12;
		public const int ABS_RIGHTNORMAL = 13;
		public const int ABS_RIGHTHOT = 14;
		public const int ABS_RIGHTPRESSED = 15;
		public const int ABS_RIGHTDISABLED = 16;

		// Scroll-bar thumb and track states
		public const int SCRBS_NORMAL = 1;
		public const int SCRBS_HOT = 2;
		public const int SCRBS_PRESSED = 3;

		// Button parts and the states of the check box and radio button parts
		public enum ButtonPart
		{
			BP_RADIOBUTTON = 2,
			BP_CHECKBOX = 3
		}

		public enum CheckBoxState
		{
			CBS_UNCHECKEDNORMAL = 1,
			CBS_UNCHECKEDHOT,
			CBS_UNCHECKEDPRESSED,
			CBS_UNCHECKEDDISABLED,
			CBS_CHECKEDNORMAL,
			CBS_CHECKEDHOT,
			CBS_CHECKEDPRESSED,
			CBS_CHECKEDDISABLED,
			CBS_MIXEDNORMAL,
			CBS_MIXEDHOT,
			CBS_MIXEDPRESSED,
			CBS_MIXEDDISABLED
		}

		public enum RadioButtonState
		{
			RB_UNCHECKEDNORMAL = 1,
			RB_UNCHECKEDHOT,
			RB_UNCHECKEDPRESSED,
			RB_UNCHECKEDDISABLED,
			RB_CHECKEDNORMAL,
			RB_CHECKEDHOT,
			RB_CHECKEDPRESSED,
			RB_CHECKEDDISABLED
		}

		/// <summary>
		/// False: no visual-styles theme is active here.
		/// </summary>
		public static bool IsThemeActive()
		{
			return false;
		}

		/// <summary>
		/// Draws the theme background of a part; without an active theme there is nothing to draw.
		/// </summary>
		public static void DrawThemeBackground(WindowClass windowClass, Graphics g, int partId, int stateId, Rectangle bounds)
		{
		}

		/// <summary>
		/// A colour property of a theme part; without an active theme, Color.Empty.
		/// </summary>
		public static Color GetThemeColor(WindowClass windowClass, int partId, int stateId, int propertyId)
		{
			return Color.Empty;
		}
	}
}
