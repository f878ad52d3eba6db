using System.Drawing;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The palette colours of the command bars, menus, list, combo and text boxes, each starting at
	/// the Windows colour of its part.
	/// </summary>
	public partial class NPaletteColorTable
	{
		// List and combo boxes: the item back and text, the hovered item's text and frame, the
		// combo box's border and hovered border, the back of a box text is typed into.
		internal NColorInfo m_FillSelection = new NColorInfo(SystemColors.Window);
		internal NColorInfo m_TextColor = new NColorInfo(SystemColors.WindowText);
		internal NColorInfo m_FillHoverBegin = new NColorInfo(SystemColors.HighlightText);
		internal NColorInfo m_FillBorderEndShadow = new NColorInfo(SystemColors.Highlight);
		internal NColorInfo m_BorderColor = new NColorInfo(SystemColors.ControlDark);
		internal NColorInfo m_HoverBorderColor = new NColorInfo(SystemColors.Highlight);
		internal NColorInfo m_InputColor = new NColorInfo(SystemColors.Window);
		internal NColorInfo m_ControlLightLight = new NColorInfo(SystemColors.ControlLightLight);
		// Menus: the image column and the separators.
		internal NColorInfo m_MenuImageColumn = new NColorInfo(SystemColors.Control);
		internal NColorInfo m_MenuSeparator = new NColorInfo(SystemColors.ControlDark);

		internal NColorInfo m_Window { get { return WindowInfo; } }
		internal NColorInfo m_WindowText { get { return WindowTextInfo; } }
		internal NColorInfo m_ControlLight { get { return ControlLightInfo; } }
		internal NColorInfo m_MenuText { get { return MenuTextInfo; } }
		internal NColorInfo m_Highlight { get { return HighlightInfo; } }
		internal NColorInfo m_HighlightText { get { return HighlightTextInfo; } }
		// The list boxes' item back and text; the text and glyphs over a hover fill (a hovered font,
		// hot caption buttons, a hovered option button's arrow).
		internal NColorInfo l1lll1II { get { return m_FillSelection; } }
		internal NColorInfo l1IIl1II1 { get { return m_TextColor; } }
		internal NColorInfo l11IIIll1 { get { return ControlTextInfo; } }
	}
}
