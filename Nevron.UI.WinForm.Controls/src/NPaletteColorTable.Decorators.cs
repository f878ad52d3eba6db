/*
 * Declares more colour entries of the palette's colour table, each set to a system colour when a
 * table is constructed. SetDefaultColors does not touch these fields, so calling it later does not
 * reset them.
 */
using System.Drawing;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The palette colours of the decorators, group boxes, track bars, caption buttons and tooltips,
	/// each starting at the Windows colour of its part.
	/// </summary>
	public partial class NPaletteColorTable
	{
		internal NColorInfo m_Border = new NColorInfo(SystemColors.ControlDark);
		internal NColorInfo m_HotBorder = new NColorInfo(SystemColors.Highlight);
		/// <summary>
		/// The navigation pane renderer fills its caption with this colour alone (gradient begin
		/// and end are equal) and uses it as the dark end of the gripper fill and for the gripper's
		/// dots.
		/// </summary>
		internal NColorInfo m_ControlDark = new NColorInfo(SystemColors.ControlDark);
		internal NColorInfo m_ControlDarkDark = new NColorInfo(SystemColors.ControlDarkDark);
		internal NColorInfo _ControlDark = new NColorInfo(SystemColors.ControlDark);
		internal NColorInfo _ControlDarkDark = new NColorInfo(SystemColors.ControlDarkDark);
		internal NColorInfo m_Text = new NColorInfo(SystemColors.ControlText);
		internal NColorInfo m_ColorSchemes = new NColorInfo(SystemColors.ControlDark);
		/// <summary>
		/// The Button property exposes this entry as the raised border of the waiting bar.
		/// </summary>
		internal NColorInfo _Button = new NColorInfo(SystemColors.Control);
		internal NColorInfo _SafeButtonText = new NColorInfo(SystemColors.ControlText);
		/// <summary>
		/// NNavigationPaneRenderer.FillState paints these pairs as vertical gradients, from Begin
		/// at the top to End at the bottom. Selected or checked takes the Pressed pair; Hot or
		/// Pressed item state takes the Hot pair; anything else takes Normal.
		/// </summary>
		internal NColorInfo m_ButtonNormalBegin = new NColorInfo(SystemColors.ControlLightLight);
		internal NColorInfo m_ButtonNormalEnd = new NColorInfo(SystemColors.Control);
		internal NColorInfo m_ButtonHotBegin = new NColorInfo(SystemColors.ControlLightLight);
		internal NColorInfo m_ButtonHotEnd = new NColorInfo(SystemColors.Highlight);
		/// <summary>
		/// Runs the Hot pair's colours in reverse order, so a selected band button shades from
		/// Highlight at the top down to ControlLightLight.
		/// </summary>
		internal NColorInfo m_ButtonPressedBegin = new NColorInfo(SystemColors.Highlight);
		internal NColorInfo m_ButtonPressedEnd = new NColorInfo(SystemColors.ControlLightLight);
		internal NColorInfo GlyphNormal = new NColorInfo(SystemColors.ControlText);
		internal NColorInfo GlyphHot = new NColorInfo(SystemColors.HighlightText);
		internal NColorInfo HotBackStart = new NColorInfo(SystemColors.Highlight);
		internal NColorInfo HotBackEnd = new NColorInfo(SystemColors.HotTrack);
		internal NColorInfo PressedBackStart = new NColorInfo(SystemColors.HotTrack);
		internal NColorInfo PressedBackEnd = new NColorInfo(SystemColors.Highlight);
		internal NColorInfo ButtonBorder = new NColorInfo(SystemColors.Highlight);
		internal NColorInfo Gripper = new NColorInfo(SystemColors.ControlDark);
		internal NColorInfo DockTabs_LowerTabCapFirstBackColor = new NColorInfo(SystemColors.Info);
		internal NColorInfo DockTabs_LowerTabCapSecondBackColor = new NColorInfo(SystemColors.Info);
		internal NColorInfo ViewTab_SelectedBorder = new NColorInfo(SystemColors.ControlDarkDark);
		internal NColorInfo DocumentTab_SelectedForeColor = new NColorInfo(SystemColors.InfoText);
	}
}
