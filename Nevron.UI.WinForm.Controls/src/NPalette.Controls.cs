using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The palette values the check boxes, radio buttons, progress and waiting bars, tree view,
	/// entry box and command lists read.
	/// </summary>
	public partial class NPalette
	{
		// The names the controls use for the inheritance and the theme state.
		internal PaletteInheritance InheritanceMode { get { return paletteInheritance; } set { paletteInheritance = value; } }
		internal bool UseVisualStyles { get { return IsXPThemeEnabled; } }
		// The classic Windows look is on while no visual-styles theme is active.
	}

	/// <summary>
	/// The palette colours of the progress bar, tree view, waiting bar and entry box.
	/// </summary>
	public partial class NPaletteColorTable
	{
		// Progress bar: the fill and its glass shine.
		internal NColorInfo HighlightNormal { get { return HighlightInfo; } }
		internal NColorInfo HighlightGlass { get { return HighlightLightInfo; } }
		// Tree view: the check boxes and the selected node's frame.
		internal NColorInfo MenuItemBorder { get { return HighlightDarkInfo; } }
		internal NColorInfo SelectionBorder { get { return HighlightInfo; } }
		// The raised border of the waiting bar.
		internal NColorInfo Button { get { return _Button; } }
		// Entry box: the hovered and pressed backdrop (the colour, the start and end of its gradient).
		internal NColorInfo lIIl1ll1l { get { return HighlightLightInfo; } }
		internal NColorInfo l1llIlIl1 { get { return ControlLightInfo; } }
		internal NColorInfo l1lIl1l11I { get { return PressedLightInfo; } }
		internal NColorInfo lIlllIl1 { get { return HighlightLightInfo; } }
	}

	public sealed partial class NUIManager
	{
		// The name the font combo box uses for the font lists' mark image.
		internal static ImageList l1lII1l11l { get { return s_BitmapStyleLarge; } }
	}

	public partial class NCommandProperties
	{
		// The names the command lists use for the image list, the image index and the group start
		// (the arrow style is in NCommandProperties.Navigation.cs).
		internal ImageList l1Illl1II { get { return m_ImageList; } }
		internal int l1llI1lIIl { get { return m_ImageIndex; } }
		internal ref bool l1l1llI1l { get { return ref m_BeginGroup; } }
	}

	public abstract partial class NRenderInfo
	{
		// The name the entry box uses for the colour taken when none is set.
		internal Color l11llIlI1I { get { return fallbackColor; } set { fallbackColor = value; } }
	}

	public partial class NFillInfo
	{
		// The names the entry box uses for the gradient's start and end colours.
		internal Color l1lIIIII1I { get { return gradient1Override; } set { gradient1Override = value; } }
		internal Color l1lII1lII1 { get { return gradient2Override; } set { gradient2Override = value; } }
	}
}
