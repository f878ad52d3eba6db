using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The palette values the command bars, menus, list, combo and text boxes read: the blend and
	/// toolbar styles, and the look the colour scheme and theme state give.
	/// </summary>
	public partial class NPalette
	{
		/// <summary>
		/// How the fills of the controls blend.
		/// </summary>
		public BlendStyle BlendStyle
		{
			get { return m_BlendStyle; }
			set
			{
				if (m_BlendStyle == value)
					return;
				m_BlendStyle = value;
				OnPaletteChanged(new PaletteChangeEventArgs());
			}
		}

		/// <summary>
		/// True while PaletteChanged is held back, as during an overall change.
		/// </summary>
		internal bool SuspendEvents
		{
			get { return m_OverallChange > 0; }
			set { m_OverallChange = value ? m_OverallChange + 1 : System.Math.Max(0, m_OverallChange - 1); }
		}

		/// <summary>
		/// Takes over the values of this part from palette (called by Copy).
		/// </summary>
		void CopyCommandValues(NPalette palette)
		{
			m_BlendStyle = palette.m_BlendStyle;
			m_ToolbarMode = palette.m_ToolbarMode;
			m_XPFillPushedArrow = palette.m_XPFillPushedArrow;
			m_BorderHighlight = palette.m_BorderHighlight;
		}

		internal BlendStyle m_BlendStyle;
		internal ToolbarMode m_ToolbarMode;
		internal bool m_XPFillPushedArrow;
		// The strength of the white inner frame of hovered list items; 0 draws none.
		internal int m_BorderHighlight;

		// The names the controls use for the inheritance.
		internal PaletteInheritance m_Inheritance { get { return paletteInheritance; } set { paletteInheritance = value; } }
		internal PaletteInheritance m_InheritanceType { get { return paletteInheritance; } set { paletteInheritance = value; } }
		internal PaletteInheritance m_InheritanceScopes { get { return paletteInheritance; } set { paletteInheritance = value; } }
		internal PaletteInheritance m_InteractiveState { get { return paletteInheritance; } set { paletteInheritance = value; } }
		internal PaletteInheritance InheritEvent { get { return paletteInheritance; } set { paletteInheritance = value; } }

		// The look of the scheme: the Windows scheme draws the system look, with visual styles only
		// while a theme is active (the theme API here reports none), else the classic Windows 2000
		// look.
		internal ColorScheme m_ePaletteStyle { get { return m_ColorScheme; } }
		internal int Base { get { return (int)m_ColorScheme; } }
		internal VisualStyle m_VisualStyle { get { return m_ColorScheme == ColorScheme.WindowsDefault ? VisualStyle.System : VisualStyle.Default; } }
		internal bool m_bDrawVisualStyles { get { return IsXPThemeEnabled; } }
		internal bool UseWinXP { get { return IsXPThemeEnabled; } }
		internal bool m_bXPStyle { get { return IsXPThemeEnabled; } }
		internal bool m_bOfficeStyle { get { return IsXPThemeEnabled; } }
		internal bool m_bUseWindows2000Behavior { get { return !IsXPThemeEnabled; } }
	}
}
