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
	/// The look a palette gives the controls: their own drawing (Default), or the look of the
	/// Windows user interface (UI).
	/// </summary>
	public enum LookAndFeel
	{
		Default,
		UI
	}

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

		// The names the controls use for the colours of their parts.
		internal NColorInfo m_ControlBorder { get { return ControlBorderInfo; } }
		internal NColorInfo m_ControlText { get { return ControlTextInfo; } }
		internal NColorInfo _ControlText { get { return ControlTextInfo; } }
		internal NColorInfo _BorderColor { get { return BorderInfo; } }
		// Spin buttons: the arrow, the border, the hovered and pressed fills and their border.
		internal NColorInfo lII1l1I11 { get { return ControlTextInfo; } }
		internal NColorInfo lIIlIlIll { get { return ControlBorderInfo; } }
		internal NColorInfo l1IlIl1l1 { get { return HighlightLightInfo; } }
		internal NColorInfo l111l1IIl { get { return PressedLightInfo; } }
		internal NColorInfo l11Ill1II { get { return HighlightInfo; } }
	}

	/// <summary>
	/// The colours and look that a control paints with. Copy takes over the values of another
	/// palette and raises PaletteChanged.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class NPalette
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
		[field: NonSerialized]
		public event PaletteChangeEventHandler PaletteChanged;

		/// <summary>
		/// Occurs when a value of the palette changes, as PaletteChanged does.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Public Methods

		/// <summary>
		/// Takes over the colours and the inheritance of palette.
		/// </summary>
		public void Copy(NPalette palette)
		{
			// Nothing to copy from (the command bars manager copies its palette into its docks
			// before it has made it).
			if(palette == null)
				return;
			m_ColorTable.Copy(palette.m_ColorTable);
			paletteInheritance = palette.paletteInheritance;
			m_ColorScheme = palette.m_ColorScheme;
			m_LookAndFeel = palette.m_LookAndFeel;
			m_UseThemes = palette.m_UseThemes;
			FlatBorders = palette.FlatBorders;
			CopyCommandValues(palette);

			this.OnPaletteChanged(new PaletteChangeEventArgs());
		}

		/// <summary>
		/// A new palette with the values of this one.
		/// </summary>
		public NPalette GetCopy()
		{
			NPalette copy = new NUIPalette();
			copy.Copy(this);
			return copy;
		}

		/// <summary>
		/// Whether the palette differs from a new one, so the designer has to write it.
		/// </summary>
		public bool ShouldSerialize()
		{
			return !m_ColorTable.Equals(new NPaletteColorTable()) || paletteInheritance != PaletteInheritance.All || m_ColorScheme != ColorScheme.WindowsDefault;
		}

		/// <summary>
		/// Releases the listeners of PaletteChanged.
		/// </summary>
		public void Dispose()
		{
			PaletteChanged = null;
			PropertyChanged = null;
		}

		#endregion

		#region Properties

		/// <summary>
		/// True when the controls draw with the visual-styles theme: the palette uses themes and
		/// one is active.
		/// </summary>
		[Browsable(false)]
		public bool IsXPThemeEnabled
		{
			get
			{
				return m_UseThemes && Nevron.Utility.NUxTheme.IsThemeActive();
			}
		}

		/// <summary>
		/// The palette of the controls that have none of their own.
		/// </summary>
		public static NPalette Default
		{
			get
			{
				return NUIManager.m_Palette;
			}
		}

		/// <summary>
		/// The colour scheme the controls paint in.
		/// </summary>
		public ColorScheme ColorScheme
		{
			get
			{
				return m_ColorScheme;
			}
			set
			{
				if (m_ColorScheme == value)
					return;
				m_ColorScheme = value;
				this.OnPaletteChanged(new PaletteChangeEventArgs());
			}
		}

		/// <summary>
		/// Which values of a higher level palette the palette takes over when that one changes.
		/// </summary>
		public PaletteInheritance PaletteInheritance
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

		/// <summary>
		/// Whether the palette sets the back colour of the control that owns it.
		/// </summary>
		[Browsable(false)]
		public bool IsBackColorChangeable
		{
			get
			{
				return m_bBackColorChangeable;
			}
			set
			{
				m_bBackColorChangeable = value;
			}
		}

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

		#endregion

		#region Implementation

		/// <summary>
		/// Raises PaletteChanged and PropertyChanged, except while an overall change
		/// (m_OverallChange above 0) is made or the owner holds changes back (m_DisableChanges,
		/// m_DisableRender above 0).
		/// </summary>
		protected virtual void OnPaletteChanged(PaletteChangeEventArgs e)
		{
			if (m_OverallChange > 0 || m_DisableChanges > 0 || m_DisableRender > 0)
				return;
			if (PaletteChanged != null)
				PaletteChanged(this, e);
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(null));
		}

		#endregion

		#region Fields

		internal NPaletteColorTable m_ColorTable;
		internal PaletteInheritance paletteInheritance;
		internal ColorScheme m_ColorScheme;
		internal int m_OverallChange;
		internal int m_DisableChanges;
		internal int m_DisableRender;
		internal bool m_bBackColorChangeable;
		internal LookAndFeel m_LookAndFeel;
		internal bool m_UseThemes = true;
		internal bool FlatBorders;

		// The names the controls use for the inheritance, the colour scheme and the theme state.
		internal PaletteInheritance l1lllI11 { get { return paletteInheritance; } set { paletteInheritance = value; } }
		internal PaletteInheritance m_InheritFlags { get { return paletteInheritance; } set { paletteInheritance = value; } }
		internal PaletteInheritance m_PaletteInheritance { get { return paletteInheritance; } set { paletteInheritance = value; } }
		internal ColorScheme l1llll1I { get { return m_ColorScheme; } set { m_ColorScheme = value; } }
		internal ColorScheme PaletteStyle { get { return m_ColorScheme; } }
		internal bool m_XPThemeEnabled { get { return IsXPThemeEnabled; } }
		internal bool m_bUseThemes { get { return IsXPThemeEnabled; } }
		internal bool l1IIIII1l { get { return IsXPThemeEnabled; } }
		internal bool UseThemes { get { return IsXPThemeEnabled; } }
		internal bool UseWindowsThemes { get { return IsXPThemeEnabled; } }
		internal KnownThemes Theme { get { return m_ColorScheme == ColorScheme.WindowsDefault ? KnownThemes.WindowsDefault : KnownThemes.Scheme; } }
		internal ColorTableStyle TableStyle { get { return m_ColorScheme == ColorScheme.WindowsDefault ? ColorTableStyle.WindowsDefault : ColorTableStyle.Scheme; } }
		internal bool m_EnableVisualStyles { get { return IsXPThemeEnabled; } }

		#endregion
	}

	/// <summary>
	/// The palette a control creates for itself.
	/// </summary>
	[Serializable]
	public class NUIPalette : NPalette
	{
	}
}
