/*
 * Keeps a theme palette as NColorInfo entries, each holding a default color, a custom color and an
 * IsDefault flag that picks which one its Color getter returns. NColorTable creates one entry per
 * palette color, then walks its own instance fields by reflection to flag, compare or copy them
 * all, so those fields must hold NColorInfo objects (or bools) and Create must run first. Each
 * entry is exposed twice: a Color property marked XmlIgnore for code and the designer, and a
 * hidden int ARGB twin that XmlSerializer writes instead. Both setters store the value as default
 * and custom color at once.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace Nevron.UI.WinForm.Controls
{
	[Serializable]
	public class NColorInfo
	{
		#region Constructors
		public NColorInfo()
		{
			// Both colors start as Color.Empty, so Color returns Color.Empty until one of them is
			// set.
			IsDefault = true;
			CustomColor = Color.Empty;
			DefaultColor = Color.Empty;
		}

		public NColorInfo(Color def)
		{
			// Both slots get the same color, so clearing IsDefault later changes nothing visible
			// until CustomColor is changed.
			CustomColor = DefaultColor = def;
			IsDefault = true;
		}

		public NColorInfo(NColorInfo info)
		{
			// All three members are copied, so the new object Equals the source; a null source
			// throws.
			DefaultColor = info.DefaultColor;
			CustomColor = info.CustomColor;
			IsDefault = info.IsDefault;
		}

		#endregion

		#region Public Properties

		#region Colors
		/// <summary>
		/// Light, LightLight, Dark and DarkDark are derived from the effective Color on every read,
		/// so they follow changes to IsDefault and CustomColor; nothing is cached.
		/// </summary>
		public Color Light
		{
			get
			{
				return ControlPaint.Light(this.Color);
			}
		}
		public Color LightLight
		{
			get
			{
				return ControlPaint.LightLight(this.Color);
			}
		}
		public Color Dark
		{
			get
			{
				return ControlPaint.Dark(this.Color);
			}
		}
		public Color DarkDark
		{
			get
			{
				return ControlPaint.DarkDark(this.Color);
			}
		}
		public Color Color
		{
			get
			{
				// Example: with IsDefault false, CustomColor Empty and DefaultColor Red, the
				// result is Red. Setting CustomColor to Blue gives Blue. Setting IsDefault back to
				// true gives Red again, whatever CustomColor holds.
				if(IsDefault)
					return DefaultColor;

				if(CustomColor != Color.Empty)
					return CustomColor;

				return DefaultColor;
			}
		}
		#endregion 
     
		#endregion

		#region Public Methods
		public Color GetGrayed(int level)
		{
			// The effective Color is what gets brightened, not DefaultColor or CustomColor on
			// their own.
			return NColorHelper.IncreaseBrightness(this.Color, level);
		}
		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}
		public override bool Equals(object obj)
		{
			// Null or any other type gives false. The color checks use Color equality, which also
			// compares whether a color is named or known, so Color.Red and Color.FromArgb(255,
			// 255, 0, 0) do not match.
			if(!(obj is NColorInfo))
				return false;

			NColorInfo info = obj as NColorInfo; 

			return (
				DefaultColor == info.DefaultColor &&
				CustomColor == info.CustomColor &&
				IsDefault == info.IsDefault
				);
		}
		#endregion

		#region Fields
		/// <summary>
		/// gets or sets the default color
		/// </summary>
		public Color DefaultColor;
		/// <summary>
		/// gets or sets the custom color
		/// </summary>
		public Color CustomColor;
		/// <summary>
		/// Chooses which slot Color returns. NColorTable sets it in bulk through SetDefault and
		/// Copy, and reads it in ShouldSerializeColor.
		/// </summary>
		internal bool IsDefault;
		#endregion
	}

	[Serializable]
	public class NColorTable
	{
		#region Public Methods
		
		public NColorTable()
		{
			// Create must run first, because SetDefault only touches fields that already hold an
			// NColorInfo. Afterwards every entry reports its DefaultColor, which is Empty until
			// set.
			Create();
			SetDefault(true);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		public override bool Equals(object obj)
		{
			if(!(obj is NColorTable))
				return false;

			NColorTable table = obj as NColorTable;

			// Reflection over all instance fields, public and private, means a new NColorInfo
			// field joins the comparison with no edit here. A null field in this table throws when
			// its Equals is called.
			BindingFlags flags =  BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			FieldInfo[] fields = this.GetType().GetFields(flags);
			object val;
			foreach(FieldInfo field in fields)
			{
				val = field.GetValue(this);
				// Only bool values are skipped; every other field is cast to NColorInfo, and all
				// fields shown are of that type.
				if(!(val is bool))
				{
					NColorInfo info = (NColorInfo)val;
					NColorInfo infoTable = (NColorInfo)field.GetValue(table);

					if(!info.Equals(infoTable))
						return false;
				}
			}
			
			return true;
		}
		public void Copy(NColorTable table)
		{
			BindingFlags flags =  BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			FieldInfo[] fields = this.GetType().GetFields(flags);
			NColorInfo info, infoTable;

			object val;
			foreach(FieldInfo field in fields)
			{
				val = field.GetValue(this);
				if(!(val is bool))
				{
					// Values are copied into this table's existing NColorInfo objects instead of
					// sharing the other table's objects, so later edits to either table stay
					// separate. A null table throws on the first field read.
					info = (NColorInfo)val;
					infoTable = (NColorInfo)field.GetValue(table);

					info.DefaultColor = infoTable.DefaultColor;
					info.CustomColor = infoTable.CustomColor;
					info.IsDefault = infoTable.IsDefault;
				}
			}
		}

		public void SetDefault(bool isDefault)
		{
			BindingFlags flags =  BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			FieldInfo[] fields = this.GetType().GetFields(flags);
			
			NColorInfo info;
			object val;
			foreach(FieldInfo field in fields)
			{
				val = field.GetValue(this);

				// True makes every entry show its DefaultColor; false lets each entry show its
				// CustomColor wherever that is not Empty. The colors themselves are not touched.
				if(val is NColorInfo)
				{
					info = (NColorInfo)val;
					info.IsDefault = isDefault;
				}
			}
		}
		public void Reset()
		{
			// Only CustomColor is written, so the result shows only for entries whose IsDefault is
			// false. HighlightInfo, ControlBorderInfo, m_Control, MenuTextInfo, WindowInfo and
			// WindowTextInfo are not assigned here.
			BorderInfo.CustomColor = SystemColors.ControlDarkDark;
			SelectedBorderInfo.CustomColor = ControlPaint.Dark(SystemColors.Highlight);
			ControlTextInfo.CustomColor = SystemColors.ControlText;
			HighlightTextInfo.CustomColor = SystemColors.ControlText;
			CaptionInfo.CustomColor = SystemColors.ControlDarkDark;
			CaptionTextInfo.CustomColor = SystemColors.ControlLightLight;
			ControlLightInfo.CustomColor = ControlPaint.LightLight(SystemColors.Control);
			ControlDarkInfo.CustomColor = SystemColors.Control;
			HighlightLightInfo.CustomColor = ControlPaint.LightLight(SystemColors.Highlight);
			HighlightDarkInfo.CustomColor = SystemColors.Highlight;
			PressedLightInfo.CustomColor = ControlPaint.Light(SystemColors.Highlight);
			PressedDarkInfo.CustomColor = ControlPaint.Dark(SystemColors.Highlight);
			// These two copy values assigned just above, so they must stay after PressedDark and
			// PressedLight are set.
			PressedBorderInfo.CustomColor = PressedDarkInfo.CustomColor;
			PressedLightBorderInfo.CustomColor = PressedLightInfo.CustomColor;
			m_Menu.CustomColor = SystemColors.Window;
		}
		#endregion
		
		#region Internal Methods
		internal void Create()
		{
			// Every field gets a fresh NColorInfo with Empty colors and IsDefault true. Calling
			// this again replaces the objects and drops any colors they held.
			BorderInfo = new NColorInfo();
			CaptionInfo = new NColorInfo();
			CaptionTextInfo = new NColorInfo();
			PressedBorderInfo = new NColorInfo();
            PressedLightBorderInfo = new NColorInfo();
			m_Control = new NColorInfo();
            ControlBorderInfo = new NColorInfo();
			ControlDarkInfo = new NColorInfo();
			ControlLightInfo = new NColorInfo();
			ControlTextInfo = new NColorInfo();
			HighlightInfo = new NColorInfo();
			HighlightTextInfo = new NColorInfo();
			HighlightLightInfo = new NColorInfo();
			HighlightDarkInfo = new NColorInfo();
			m_Menu = new NColorInfo();
			MenuTextInfo = new NColorInfo();
			PressedLightInfo = new NColorInfo();
			PressedDarkInfo = new NColorInfo();
			SelectedBorderInfo = new NColorInfo();
			WindowInfo = new NColorInfo();
			WindowTextInfo = new NColorInfo();
		}
		internal bool ShouldSerializeColor(NColorInfo info)
		{
			// True only when the entry is not in default mode. The property setters never change
			// IsDefault, so this follows SetDefault, Copy and the flag an entry was created with.
			return !info.IsDefault;
		}
		#endregion

        #region Nested Colors
        /// <summary>
        /// Hidden from the designer and from IntelliSense. Together with the XmlIgnore on Control,
        /// this int is the form XmlSerializer reads and writes for the entry.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public int ControlArgb
		{
			get
			{
				// The getter returns the effective color as a signed ARGB int; for example, opaque
				// red (255, 255, 0, 0) gives -65536.
				return m_Control.Color.ToArgb();
			}
			set
			{
				// Color.FromArgb yields an unnamed color. Both slots are written so the value
				// shows whether or not IsDefault is set, and IsDefault is left unchanged.
				Color color = Color.FromArgb(value);
				m_Control.DefaultColor = color;
				m_Control.CustomColor = color;
			}
		}
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public int ControlLightArgb
		{
			get
			{
				return ControlLightInfo.Color.ToArgb();
			}
			set
			{
				Color color = Color.FromArgb(value);
				ControlLightInfo.DefaultColor = color;
				ControlLightInfo.CustomColor = color;
			}
		}
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public int ControlDarkArgb
		{
			get
			{
				return ControlDarkInfo.Color.ToArgb();
			}
			set
			{
                Color color = Color.FromArgb(value);
				ControlDarkInfo.DefaultColor = color;
				ControlDarkInfo.CustomColor = color;
			}
		}
        /// <summary>
        /// Reset does not assign MenuTextInfo, so it keeps whatever this setter, MenuText or Copy
        /// last stored.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public int MenuTextArgb
		{
			get
			{
				return MenuTextInfo.Color.ToArgb();
			}
			set
			{
				Color color = Color.FromArgb(value);
				MenuTextInfo.DefaultColor = color;
				MenuTextInfo.CustomColor = color;
			}
		}
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]        
		public int ControlTextArgb
		{
			get
			{
				return ControlTextInfo.Color.ToArgb();
			}
			set
			{
				Color color = Color.FromArgb(value);
				ControlTextInfo.DefaultColor = color;
				ControlTextInfo.CustomColor = color;
			}
		}
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]        
		public int BorderArgb
		{
			get
			{
				return BorderInfo.Color.ToArgb();
			}
			set
			{
				Color color = Color.FromArgb(value);
				BorderInfo.DefaultColor = color;
				BorderInfo.CustomColor = color;
			}
		}
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]        
		public int SelectedBorderArgb
		{
			get
			{
				return SelectedBorderInfo.Color.ToArgb();
			}
			set
			{
                Color color = Color.FromArgb(value);
				SelectedBorderInfo.DefaultColor = color;
				SelectedBorderInfo.CustomColor = color;
			}
		}
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]        
		public int ControlBorderArgb
		{
			get
			{
				return ControlBorderInfo.Color.ToArgb();
			}
			set
			{
                Color color = Color.FromArgb(value);
				ControlBorderInfo.DefaultColor = color;
				ControlBorderInfo.CustomColor = color;
			}
		}
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]        
		public int HighlightArgb
		{
			get
			{
				return HighlightInfo.Color.ToArgb();
			}
			set
			{
                Color color = Color.FromArgb(value);
				HighlightInfo.DefaultColor = color;
				HighlightInfo.CustomColor = color;
			}
		}
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]        
		public int HighlightLightArgb
		{
			get
			{
				return HighlightLightInfo.Color.ToArgb();
			}
			set
			{
                Color color = Color.FromArgb(value);
				HighlightLightInfo.DefaultColor = color;
				HighlightLightInfo.CustomColor = color;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]        
		public int HighlightDarkArgb
		{
			get
			{
				return HighlightDarkInfo.Color.ToArgb();
			}
			set
			{
                Color color = Color.FromArgb(value);
				HighlightDarkInfo.DefaultColor = color;
				HighlightDarkInfo.CustomColor = color;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]        
		public int PressedLightArgb
		{
			get
			{
				return PressedLightInfo.Color.ToArgb();
			}
			set
			{
                Color color = Color.FromArgb(value);
				PressedLightInfo.DefaultColor = color;
				PressedLightInfo.CustomColor = color;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]        
		public int PressedDarkArgb
		{
			get
			{
				return PressedDarkInfo.Color.ToArgb();
			}
			set
			{
                Color color = Color.FromArgb(value);
				PressedDarkInfo.DefaultColor = color;
				PressedDarkInfo.CustomColor = color;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]        
		public int MenuArgb
		{
			get
			{
				return m_Menu.Color.ToArgb();
			}
			set
			{
                Color color = Color.FromArgb(value);
				m_Menu.DefaultColor = color;
				m_Menu.CustomColor = color;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]        
		public int PressedLightBorderArgb
		{
			get
			{
				return PressedLightBorderInfo.Color.ToArgb();
			}
			set
			{
                Color color = Color.FromArgb(value);
                PressedLightBorderInfo.DefaultColor = color;
                PressedLightBorderInfo.CustomColor = color;
			}
		}
		/// <summary>
		/// Reset derives this entry's custom slot from PressedDark, but a value set here is stored
		/// on its own and does not follow PressedDark afterwards.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]        
		public int PressedBorderArgb
		{
			get
			{
				return PressedBorderInfo.Color.ToArgb();
			}
			set
			{
 	            Color color = Color.FromArgb(value);
                PressedBorderInfo.DefaultColor = color;
                PressedBorderInfo.CustomColor = color;
			}
		}
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]        
        public int CaptionArgb
		{
			get
			{
				return CaptionInfo.Color.ToArgb();
			}
			set
			{
                Color color = Color.FromArgb(value);
				CaptionInfo.DefaultColor = color;
				CaptionInfo.CustomColor = color;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]        
		public int CaptionTextArgb
		{
			get
			{
				return CaptionTextInfo.Color.ToArgb();
			}
			set
			{
                Color color = Color.FromArgb(value);
				CaptionTextInfo.DefaultColor = color;
				CaptionTextInfo.CustomColor = color;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]        
		public int WindowArgb
		{
			get
			{
				return WindowInfo.Color.ToArgb();
			}
			set
			{
                Color color = Color.FromArgb(value);
				WindowInfo.DefaultColor = color;
				WindowInfo.CustomColor = color;
			}
		}
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]        
        public int WindowTextArgb
		{
			get
			{
				return WindowTextInfo.Color.ToArgb();
			}
			set
			{
                Color color = Color.FromArgb(value);
				WindowTextInfo.DefaultColor = color;
				WindowTextInfo.CustomColor = color;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]        
		public int HighlightTextArgb
		{
			get
			{
				return HighlightTextInfo.Color.ToArgb();
			}
			set
			{
                Color color = Color.FromArgb(value);
				HighlightTextInfo.DefaultColor = color;
				HighlightTextInfo.CustomColor = color;
			}
		}

        #endregion

		#region Public Properties
		#region Background
		/// <summary>
		/// XmlIgnore keeps XmlSerializer off this Color property, and ControlArgb carries the value
		/// instead. Reading goes through Color, so the result depends on IsDefault.
		/// </summary>
		[XmlIgnore]
		[Description("Gets or sets the control background color.")]
		public Color Control
		{
			get
			{
				return m_Control.Color;
			}
			set
			{
				m_Control.DefaultColor = value;
				m_Control.CustomColor = value;
			}
		}
		/// <summary>
		/// The designer finds this method through the ShouldSerialize naming pattern even though it
		/// is private. It decides whether Control is written into designer code and shown bold in
		/// the property grid.
		/// </summary>
		private bool ShouldSerializeControl()
		{
			return ShouldSerializeColor(m_Control);
		}


		[Description("Gets or sets the begin color of the background gradient")]
		[XmlIgnore]
		public Color ControlLight
		{
			get
			{
				return ControlLightInfo.Color;
			}
			set
			{
				ControlLightInfo.DefaultColor = value;
				ControlLightInfo.CustomColor = value;
			}
		}
		private bool ShouldSerializeControlLight()
		{
			return ShouldSerializeColor(ControlLightInfo);
		}

		[Description("Gets or sets the end color of the background gradient")]
		[XmlIgnore]
		public Color ControlDark
		{
			get
			{
				return ControlDarkInfo.Color;
			}
			set
			{
				ControlDarkInfo.DefaultColor = value;
				ControlDarkInfo.CustomColor = value;
			}
		}
		private bool ShouldSerializeControlDark()
		{
			return ShouldSerializeColor(ControlDarkInfo);
		}

		[Description("Gets or sets the highlight color.")]
		[XmlIgnore]
		public Color Highlight
		{
			get
			{
				return HighlightInfo.Color;
			}
			set
			{
				HighlightInfo.DefaultColor = value;
				HighlightInfo.CustomColor = value;
			}
		}
		private bool ShouldSerializeHighlight()
		{
			return ShouldSerializeColor(HighlightInfo);
		}

		[Description("Gets or sets the end color of the hover(select) gradient.")]
		[XmlIgnore]
		public Color HighlightLight
		{
			get
			{
				return HighlightLightInfo.Color;
			}
			set
			{
				HighlightLightInfo.DefaultColor = value;
				HighlightLightInfo.CustomColor = value;
			}
		}
		private bool ShouldSerializeHighlightLight()
		{
			return ShouldSerializeColor(HighlightLightInfo);
		}
		[Description("Gets or sets the end color of the hover(select) gradient.")]
		[XmlIgnore]
		public Color HighlightDark
		{
			get
			{
				return HighlightDarkInfo.Color;
			}
			set
			{
				HighlightDarkInfo.DefaultColor = value;
				HighlightDarkInfo.CustomColor = value;
			}
		}
		private bool ShouldSerializeHighlightDark()
		{
			return ShouldSerializeColor(HighlightDarkInfo);
		}
		/// <summary>
		/// Reset fills only the custom slot, from SystemColors.Highlight through
		/// ControlPaint.Light; this setter overwrites both slots with the given color.
		/// </summary>
		[Description("Gets or sets the begin color of the push gradient.")]
		[XmlIgnore]
		public Color PressedLight
		{
			get
			{
				return PressedLightInfo.Color;
			}
			set
			{
				PressedLightInfo.DefaultColor = value;
				PressedLightInfo.CustomColor = value;
			}
		}
		private bool ShouldSerializePressedLight()
		{
			return ShouldSerializeColor(PressedLightInfo);
		}
		[Description("Gets or sets the end color of the push gradient.")]
		[XmlIgnore]
		public Color PressedDark
		{
			get
			{
				return PressedDarkInfo.Color;
			}
			set
			{
				PressedDarkInfo.DefaultColor = value;
				PressedDarkInfo.CustomColor = value;
			}
		}
		private bool ShouldSerializePressedDark()
		{
			return ShouldSerializeColor(PressedDarkInfo);
		}
		[Description("Gets or sets the menu background color.")]
		[XmlIgnore]
		public Color Menu
		{
			get
			{
				return m_Menu.Color;
			}
			set
			{
				m_Menu.DefaultColor = value;
				m_Menu.CustomColor = value;
			}
		}
		private bool ShouldSerializeMenu()
		{
			return ShouldSerializeColor(m_Menu);
		}
		[Description("Gets or sets the menu text color.")]
		[XmlIgnore]
		public Color MenuText
		{
			get
			{
				return MenuTextInfo.Color;
			}
			set
			{
				MenuTextInfo.DefaultColor = value;
				MenuTextInfo.CustomColor = value;
			}
		}
		private bool ShouldSerializeMenuText()
		{
			return ShouldSerializeColor(MenuTextInfo);
		}




		#endregion

		#region Text
		[Description("Gets or sets the default text color.")]
		[XmlIgnore]
		public Color ControlText
		{
			get
			{
				return ControlTextInfo.Color;
			}
			set
			{
				ControlTextInfo.DefaultColor = value;
				ControlTextInfo.CustomColor = value;
			}
		}
		private bool ShouldSerializeControlText()
		{
			return ShouldSerializeColor(ControlTextInfo);
		}
		/// <summary>
		/// Reset gives this entry's custom slot SystemColors.ControlText, the same value
		/// ControlText gets, so the two match until one of them changes.
		/// </summary>
		[Description("Gets or sets the selected text color.")]
		[XmlIgnore]
		public Color HighlightText
		{
			get
			{
				return HighlightTextInfo.Color;
			}
			set
			{
				HighlightTextInfo.DefaultColor = value;
				HighlightTextInfo.CustomColor = value;
			}
		}
		private bool ShouldSerializeHighlightText()
		{
			return ShouldSerializeColor(HighlightTextInfo);
		}


		#endregion

		#region Common Properties
		/// <summary>
		/// Reset sets the custom slot to SystemColors.ControlDarkDark, the same system color it
		/// gives Border.
		/// </summary>
		[Description("Gets or sets the caption color.")]
		[XmlIgnore]
		public Color Caption
		{
			get
			{
				return CaptionInfo.Color;
			}
			set
			{
				CaptionInfo.DefaultColor = value;
				CaptionInfo.CustomColor = value;
			}
		}
		private bool ShouldSerializeCaption()
		{
			return ShouldSerializeColor(CaptionInfo);
		}
		[Description("Gets or sets the caption text color.")]
		[XmlIgnore]
		public Color CaptionText
		{
			get
			{
				return CaptionTextInfo.Color;
			}
			set
			{
				CaptionTextInfo.DefaultColor = value;
				CaptionTextInfo.CustomColor = value;
			}
		}
		private bool ShouldSerializeCaptionText()
		{
			return ShouldSerializeColor(CaptionTextInfo);
		}
		[Description("Gets or sets the border color.")]
		[XmlIgnore]
		public Color Border
		{
			get
			{
				return BorderInfo.Color;
			}
			set
			{
				BorderInfo.DefaultColor = value;
				BorderInfo.CustomColor = value;
			}
		}
		private bool ShouldSerializeBorder()
		{
			return ShouldSerializeColor(BorderInfo);
		}
		[Description("Gets or sets the control border color.")]
		[XmlIgnore]
		public Color ControlBorder
		{
			get
			{
				return ControlBorderInfo.Color;
			}
			// Both values are written here, so the color shows in either mode.
			set
			{
				ControlBorderInfo.DefaultColor = value;
				ControlBorderInfo.CustomColor = value;
			}
		}
		private bool ShouldSerializeControlBorder()
		{
			return ShouldSerializeColor(ControlBorderInfo);
		}
		/// <summary>
		/// Reset sets its custom slot to a darkened highlight, the same value it gives PressedDark.
		/// </summary>
		[Description("Gets or sets the selected border color.")]
		[XmlIgnore]
		public Color SelectedBorder
		{
			get
			{
				return SelectedBorderInfo.Color;
			}
			set
			{
				SelectedBorderInfo.DefaultColor = value;
				SelectedBorderInfo.CustomColor = value;
			}
		}
		private bool ShouldSerializeSelectedBorder()
		{
			return ShouldSerializeColor(SelectedBorderInfo);
		}
		/// <summary>
		/// Create leaves this entry Empty and Reset does not assign it, so until it is set it reads
		/// as Color.Empty, whose ARGB value is 0.
		/// </summary>
		[Description("Gets or sets the background color of a window.")]
		[XmlIgnore]
		public Color Window
		{
			get
			{
				return WindowInfo.Color;
			}
			set
			{
				WindowInfo.DefaultColor = value;
				WindowInfo.CustomColor = value;
			}
		}
		private bool ShouldSerializeWindow()
		{
			return ShouldSerializeColor(WindowInfo);
		}
		[Description("Gets or sets the foreground color of a window.")]
		[XmlIgnore]
		public Color WindowText
		{
			get
			{
				return WindowTextInfo.Color;
			}
			set
			{
				WindowTextInfo.DefaultColor = value;
				WindowTextInfo.CustomColor = value;
			}
		}
		private bool ShouldSerializeWindowText()
		{
			return ShouldSerializeColor(WindowTextInfo);
		}
		#endregion

		#endregion
		
		#region Fields
		/// <summary>
		/// There is one entry per palette color. Each must be non-null before Equals, Copy or any
		/// property accessor runs, which the constructor's call to Create ensures.
		/// </summary>
		internal NColorInfo BorderInfo;
		internal NColorInfo SelectedBorderInfo;
		internal NColorInfo ControlBorderInfo;
		internal NColorInfo CaptionInfo;
		internal NColorInfo CaptionTextInfo;
		internal NColorInfo m_Control;
		internal NColorInfo ControlTextInfo;
		internal NColorInfo ControlLightInfo;
		internal NColorInfo ControlDarkInfo;
		internal NColorInfo HighlightLightInfo;
		internal NColorInfo HighlightDarkInfo;
		internal NColorInfo PressedLightInfo;
		internal NColorInfo PressedDarkInfo;
		internal NColorInfo PressedBorderInfo;
		internal NColorInfo PressedLightBorderInfo;
		internal NColorInfo m_Menu;
		internal NColorInfo MenuTextInfo;
		internal NColorInfo HighlightInfo;
		internal NColorInfo HighlightTextInfo;
		internal NColorInfo WindowInfo;
		internal NColorInfo WindowTextInfo;
		#endregion
	}
}
