using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Which parts of a palette a control takes over from the palette of its parent.
	/// </summary>
	[Flags]
	public enum PaletteInheritance
	{
		None = 0,
		ColorTable = 1,
		BlendStyle = 2,
		UseThemes = 4,
		All = ColorTable | BlendStyle | UseThemes
	}

	/// <summary>
	/// Provides data for the PaletteChanged event.
	/// </summary>
	public class PaletteChangeEventArgs : EventArgs
	{
	}

	/// <summary>
	/// Represents a method that will handle the PaletteChanged event of a palette.
	/// </summary>
	public delegate void PaletteChangeEventHandler(NPalette palette, PaletteChangeEventArgs e);

	/// <summary>
	/// Implemented by the controls that paint in the colours of a palette.
	/// </summary>
	public interface INPaletteProvider
	{
		NPalette Palette { get; }

		/// <summary>
		/// Takes over the values of palette and repaints.
		/// </summary>
		void ApplyPalette(NPalette palette);
	}

	/// <summary>
	/// The colours of a palette: the colours of NColorTable plus those of the controls, each
	/// starting at the Windows colour of its part.
	/// </summary>
	[Serializable]
	public partial class NPaletteColorTable : NColorTable
	{
		public NPaletteColorTable()
		{
			loadedPaneHeaderBorder = new NColorInfo();

			SetDefaultColors();
		}

		/// <summary>
		/// Sets the default colour of every entry to the Windows colour of its part.
		/// </summary>
		internal void SetDefaultColors()
		{
			BorderInfo.DefaultColor = SystemColors.ControlDark;
			SelectedBorderInfo.DefaultColor = SystemColors.Highlight;
			ControlBorderInfo.DefaultColor = SystemColors.ControlDark;
			CaptionInfo.DefaultColor = SystemColors.ActiveCaption;
			CaptionTextInfo.DefaultColor = SystemColors.ActiveCaptionText;
			m_Control.DefaultColor = SystemColors.Control;
			ControlTextInfo.DefaultColor = SystemColors.ControlText;
			ControlLightInfo.DefaultColor = SystemColors.ControlLightLight;
			ControlDarkInfo.DefaultColor = SystemColors.Control;
			HighlightInfo.DefaultColor = SystemColors.Highlight;
			HighlightTextInfo.DefaultColor = SystemColors.HighlightText;
			HighlightLightInfo.DefaultColor = ControlPaint.LightLight(SystemColors.Highlight);
			HighlightDarkInfo.DefaultColor = SystemColors.Highlight;
			PressedLightInfo.DefaultColor = ControlPaint.Light(SystemColors.Highlight);
			PressedDarkInfo.DefaultColor = ControlPaint.Dark(SystemColors.Highlight);
			PressedBorderInfo.DefaultColor = ControlPaint.Dark(SystemColors.Highlight);
			PressedLightBorderInfo.DefaultColor = ControlPaint.Light(SystemColors.Highlight);
			m_Menu.DefaultColor = SystemColors.Menu;
			MenuTextInfo.DefaultColor = SystemColors.MenuText;
			WindowInfo.DefaultColor = SystemColors.Window;
			WindowTextInfo.DefaultColor = SystemColors.WindowText;
			loadedPaneHeaderBorder.DefaultColor = SystemColors.ControlDark;
		}

		internal NColorInfo loadedPaneHeaderBorder;
	}

	/// <summary>
	/// The colours and look that a control paints with. Copy takes over the values of another
	/// palette and raises PaletteChanged.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class NPalette
	{
		#region Constructors

		public NPalette()
		{
			m_ColorTable = new NPaletteColorTable();
			paletteInheritance = PaletteInheritance.All;
		}

		#endregion

		#region Events

		/// <summary>
		/// Occurs when the values of the palette change.
		/// </summary>
		public event PaletteChangeEventHandler PaletteChanged;

		#endregion

		#region Public Methods

		/// <summary>
		/// Takes over the colours and the inheritance of palette.
		/// </summary>
		public void Copy(NPalette palette)
		{
			m_ColorTable.Copy(palette.m_ColorTable);
			paletteInheritance = palette.paletteInheritance;

			this.OnPaletteChanged(new PaletteChangeEventArgs());
		}

		/// <summary>
		/// Whether the palette differs from a new one, so the designer has to write it.
		/// </summary>
		public bool ShouldSerialize()
		{
			return !m_ColorTable.Equals(new NPaletteColorTable()) || paletteInheritance != PaletteInheritance.All || m_ColorScheme != ColorScheme.WindowsDefault;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The colours of the palette.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NPaletteColorTable ColorTable
		{
			get
			{
				return m_ColorTable;
			}
		}

		/// <summary>
		/// Whether the Windows XP theme is drawn: the theme API reports no theme here.
		/// </summary>
		[Browsable(false)]
		public bool IsXPThemeEnabled
		{
			get
			{
				return false;
			}
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Raises PaletteChanged, except while an overall change (m_OverallChange above 0) is made.
		/// </summary>
		protected virtual void OnPaletteChanged(PaletteChangeEventArgs e)
		{
			if (m_OverallChange > 0)
				return;
			if (PaletteChanged != null)
				PaletteChanged(this, e);
		}

		#endregion

		#region Fields

		internal NPaletteColorTable m_ColorTable;
		internal PaletteInheritance paletteInheritance;
		internal ColorScheme m_ColorScheme;
		internal int m_OverallChange;

		internal PaletteInheritance m_PaletteInheritance
		{
			get
			{
				return paletteInheritance;
			}
			set
			{
				paletteInheritance = value;
			}
		}

		#endregion
	}

	/// <summary>
	/// The palette a control creates for itself.
	/// </summary>
	public class NUIPalette : NPalette
	{
	}
}
