/*
 * NForm is a Windows Forms form that can swap the system window frame for a frame drawn by a
 * FormFrameController, using the current NFrameAppearance. When an appearance is current, the base
 * border style is forced to None and the controller is attached to the window handle. WndProc then
 * routes non-client painting, hit testing and caption-button input through the controller.
 * Settings the caller asks for (border style, client size, box and button flags) are kept in
 * fields and a BitVector32, so they can be reported back and restored when the custom frame is
 * removed. An NPalette supplies the default colours and is pushed down to child controls whenever
 * it changes.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Specialized;

using Nevron.Dom;
using Nevron.UI;
using Nevron.UI.WinForm.Design;
using Nevron.Utility;
using Nevron.UI.WinForm;
using Nevron.GraphicsCore;

namespace Nevron.UI.WinForm.Controls
{
#region Class NForm
[LicenseProviderAttribute(typeof(NLicenseProvider))]
public partial class NForm : Form, INPaletteProvider, INFrameControl
{
	#region Constructor
	public NForm() : base()
	{
		// License validation runs first, before the controller, palette or any system event
		// subscription exists.
		ValidateLicense();

		// The controller must exist before any property setter below runs, since most setters
		// check it.
		m_Controller = new FormFrameController(this);
		NUIManager.lIl1l1IIIl(this);

		SetStyle(ControlStyles.UserPaint, true);
		SetStyle(ControlStyles.DoubleBuffer, true);
		SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		// SystemEvents is a static event and keeps this form reachable until Dispose unsubscribes
		// it.
		Microsoft.Win32.SystemEvents.UserPreferenceChanged += new Microsoft.Win32.UserPreferenceChangedEventHandler(OnUserPreferenceChanged);

		// Flags must be filled before RefreshFrameAppearance, because CurrentFrameAppearance reads
		// the UseGlobalTemplate bit. ToolWindow and FrameSizeApplied start cleared.
		Flags = new System.Collections.Specialized.BitVector32();
		CustomButtonList = new NFrameCaptionButtonCollection();
		Flags[UseGlobalTemplateMask] = true;
		Flags[CloseButtonMask] = true;
		Flags[MaximizeBoxMask] = true;
		Flags[MinimizeBoxMask] = true;
		Flags[MovableMask] = true;
		Flags[SizableMask] = true;
		Flags[SystemMenuMask] = true;
		Flags[ShowCaptionImageMask] = true;
		Flags[HelpButtonMask] = false;

		m_Palette = new NUIPalette();
		m_Palette.PaletteChanged += new PaletteChangeEventHandler(OnPaletteChanged);

		// With no explicit appearance, CurrentFrameAppearance falls back to the global template
		// while UseGlobalTemplate is set.
		ExplicitFrameAppearance = null;
		// The border style is captured before SetFrameAppearance can force the base style to None,
		// so it can be restored when the frame is removed.
		StoredBorderStyle = base.FormBorderStyle;

		// No handle exists yet, so this only records the appearance and sets the base border
		// style; OnHandleCreated attaches the controller to the window later.
		RefreshFrameAppearance();
	}
	static NForm()
	{
		// The static constructor runs before any instance constructor, so every mask below is set
		// before the first Flags access.
		SkipLicenseCheck = false;

		// Each CreateMask(previous) returns the next higher bit: UseGlobalTemplate is 1,
		// ShowCaptionImage 2, Movable 4 and so on up to FrameSizeApplied at 4096. All thirteen
		// flags fit in one BitVector32, and reordering these lines changes each later bit.
		UseGlobalTemplateMask = System.Collections.Specialized.BitVector32.CreateMask();
		ShowCaptionImageMask = System.Collections.Specialized.BitVector32.CreateMask(UseGlobalTemplateMask);
		MovableMask = System.Collections.Specialized.BitVector32.CreateMask(ShowCaptionImageMask);
		SizableMask = System.Collections.Specialized.BitVector32.CreateMask(MovableMask);
		CloseButtonMask = System.Collections.Specialized.BitVector32.CreateMask(SizableMask);
		MinimizeBoxMask = System.Collections.Specialized.BitVector32.CreateMask(CloseButtonMask);
		MaximizeBoxMask = System.Collections.Specialized.BitVector32.CreateMask(MinimizeBoxMask);
		HelpButtonMask = System.Collections.Specialized.BitVector32.CreateMask(MaximizeBoxMask);
		SystemMenuMask = System.Collections.Specialized.BitVector32.CreateMask(HelpButtonMask);
		ReservedMask = System.Collections.Specialized.BitVector32.CreateMask(SystemMenuMask);
		ChangingBorderStyleMask = System.Collections.Specialized.BitVector32.CreateMask(ReservedMask);
		ToolWindowMask = System.Collections.Specialized.BitVector32.CreateMask(ChangingBorderStyleMask);
		FrameSizeAppliedMask = System.Collections.Specialized.BitVector32.CreateMask(ToolWindowMask);

		// Unique keys for the Component.Events list; handlers are stored there only when something
		// subscribes.
		EventCaptionButtonClicked = new object();
		EventSysMenuCommandClicked = new object();
	}
	#endregion

	#region Public Properties

	#region Appearance

	#region Palette
	/// <summary>
	/// Gets or sets the palette used to paint the whole control
	/// </summary>
	[Category("Nevron.PaletteProvider"),
	Description("Gets or sets the NPalette used to render the control."),
	DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	public NPalette Palette
	{
		get
		{
			return m_Palette;
		}
		// A null palette is rejected with ArgumentException, so m_Palette is never null after
		// construction. The new palette takes over the old one's inheritance setting before the
		// old one is disposed.
		set
		{
			if (value == null)
				throw new System.ArgumentException("You may not assign null as Palette.");
			value.l1lllI11 = m_Palette.l1lllI11;
			m_Palette.Dispose();
			m_Palette = value;

			m_Palette.PaletteChanged += new PaletteChangeEventHandler(OnPaletteChanged);
			// Passing null pushes the newly assigned palette out as it is, without copying.
			ApplyPalette(null);
		}
	}
	/// <summary>
	/// The designer writes Palette content only when the palette itself reports non-default values.
	/// </summary>
	[NObfuscatorVisible(false)]
	bool ShouldSerializePalette()
	{
		return m_Palette.ShouldSerialize();
	}
	#endregion

	#region PaletteInheritance
	/// <summary>
	/// The setting lives inside the palette object, so replacing Palette keeps it only because the
	/// Palette setter copies it across.
	/// </summary>
	[Description("Gets or sets a value which Palette value will be applied on a higher level Palette change."),
	Category("Nevron.PaletteProvider"), DefaultValue(PaletteInheritance.All)]
	public PaletteInheritance PaletteInheritance
	{
		get
		{
			return m_Palette.l1lllI11;
		}
		set
		{
			if (m_Palette.l1lllI11 == value)
				return;
			m_Palette.l1lllI11 = value;
		}
	}
	#endregion

	/// <summary>
	/// A non-null argument is copied into the existing palette instance, which keeps its
	/// PaletteChanged subscription. Null only re-propagates the current palette. Either way the
	/// frame is repainted, the palette is pushed to child controls, and BackColorChanged is raised,
	/// because BackColor may be derived from the palette.
	/// </summary>
	public void ApplyPalette(NPalette palette)
	{
		if (palette != null)
			m_Palette.Copy(palette);

		InvalidateFrame();
		NUIManager.UpdateChildControls(this, m_Palette);
		this.OnBackColorChanged(EventArgs.Empty);
	}

	#region UseGlobalTemplate
	/// <summary>
	/// Gets or sets a value indicating whether this instance will use the global template provided by the NUIManager.
	/// </summary>
	[Description("Gets or sets a value indicating whether this instance will use the global template provided by the NUIManager."),
	DefaultValue(true)]
	public bool UseGlobalTemplate
	{
		get
		{
			return Flags[UseGlobalTemplateMask];
		}
		set
		{
			if (Flags[UseGlobalTemplateMask] == value)
				return;

			Flags[UseGlobalTemplateMask] = value;
			// Turning the flag off removes the custom frame with SetFrameAppearance(null), even
			// when ExplicitFrameAppearance is set.
			if (value)
				RefreshFrameAppearance(); // re-apply the theme
			else
				SetFrameAppearance(null); // apply no theme
		}
	}
	#endregion

	#region ShowCaptionImage
	[Description("Gets or sets a value whether to display the caption image."),
	DefaultValue(true)]
	public bool ShowCaptionImage
	{
		get
		{
			return Flags[ShowCaptionImageMask];
		}
		set
		{
			if (Flags[ShowCaptionImageMask] == value)
				return;

			Flags[ShowCaptionImageMask] = value;
			// Without an attached controller or a handle, the flag is only stored. The controller
			// reads it the next time it builds its cache.
			if (m_Controller == null || !m_Controller.IsHooked)
				return;
			
			if (!IsHandleCreated)
				return;

			m_Controller.UpdateCache();
			// Forces Windows to recompute the non-client area, so the caption layout matches the
			// new cache.
			Nevron.Utility.NUser32.SendNCCalcSize(Handle);
		}
	}
	#endregion

	#region Movable
	/// <summary>
	/// The setter only stores the bit; nothing in this class reads it.
	/// </summary>
	[Description("Gets or sets a value indicating whether the user may move the frame using the left mouse button."),
	DefaultValue(true)]
	public bool Movable
	{
		get
		{
			return Flags[MovableMask];
		}
		set
		{
			if (Flags[MovableMask] == value)
				return;

			Flags[MovableMask] = value;
		}
	}
	#endregion

	#region Sizable
	/// <summary>
	/// The setter only stores the bit. CreateParams reads it to add a sizing frame, so the style
	/// changes only when CreateParams is next queried.
	/// </summary>
	[Description("Gets or sets a value indicating whether the user may resize the frame."),
	DefaultValue(true)]
	public bool Sizable
	{
		get
		{
			return Flags[SizableMask];
		}
		set
		{
			if (Flags[SizableMask] == value)
				return;

			Flags[SizableMask] = value;
		}
	}
	#endregion

	#region ToolWindow
	/// <summary>
	/// UpdateStyles makes Windows Forms query CreateParams again and apply the resulting window
	/// styles.
	/// </summary>
	[Description("Gets or sets a value indicating whether the Form acts as a tool window."),
	DefaultValue(false)]
	public bool ToolWindow
	{
		get
		{
			return Flags[ToolWindowMask];
		}
		set
		{
			if (Flags[ToolWindowMask] == value)
				return;

			Flags[ToolWindowMask] = value;
			UpdateStyles();
		}
	}
	#endregion

	#region SystemMenu
	/// <summary>
	/// Gets or sets a value whether a system menu should be displayed when the user right-clicks the frame's caption.
	/// </summary>
	[Description("Gets or sets a value whether a system menu should be displayed when the user right-clicks the frame's caption."),
	DefaultValue(true)]
	public bool SystemMenu
	{
		get
		{
			return Flags[SystemMenuMask];
		}
		set
		{
			if (Flags[SystemMenuMask] == value)
				return;
			
			Flags[SystemMenuMask] = value;
		}
	}
	#endregion

	#region ClientMouse
	/// <summary>
	/// PointToClient measures from the client origin. The offsets below shift that origin by the
	/// custom frame, for example client (10,5) with leftBorder 4 and captionHeight 30 in Normal
	/// state gives (14,35). When maximized, only the caption height is added.
	/// </summary>
	[BrowsableAttribute(false),
	DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public virtual Point ClientMouse
	{
		get
		{
			Point pMouse = PointToClient(Control.MousePosition);
			if (m_Controller == null || !m_Controller.IsHooked)
				return pMouse;

			switch (m_Controller.windowState)
			{
				case FormWindowState.Maximized:
					pMouse.Y += m_Controller.appearance.captionHeight;
					break;
				case FormWindowState.Normal:
				case FormWindowState.Minimized:
					pMouse.X += m_Controller.appearance.leftBorder;
					pMouse.Y += m_Controller.appearance.captionHeight;
					break;
			}
			// In right-to-left layout with a vertical scroll bar, the scroll bar width is added to
			// X as well.
			if (RightToLeft == RightToLeft.Yes && NControlHelper.VScroll(this))
				pMouse.X += SystemInformation.VerticalScrollBarWidth;

			return pMouse;
		}
	}
	#endregion

	#region MinimizeBox
	/// <summary>
	/// Hides Form.MinimizeBox: the value is kept in Flags and also passed to the base property. The
	/// cache is rebuilt and the non-client area recalculated only when attached and a handle
	/// exists.
	/// </summary>
	public bool MinimizeBox
	{
		get
		{
			return Flags[MinimizeBoxMask];
		}
		set
		{
			if (Flags[MinimizeBoxMask] == value)
				return;

			Flags[MinimizeBoxMask] = value;
			base.MinimizeBox = value;

			if (m_Controller == null || !m_Controller.IsHooked || !IsHandleCreated)
				return;
			m_Controller.UpdateCache();
			Nevron.Utility.NUser32.SendNCCalcSize(Handle);
		}
	}
	#endregion

	#region MaximizeBox
	/// <summary>
	/// Same as MinimizeBox, except that the controller path does not check IsHandleCreated before
	/// using Handle.
	/// </summary>
	public bool MaximizeBox
	{
		get
		{
			return Flags[MaximizeBoxMask];
		}
		set
		{
			if (Flags[MaximizeBoxMask] == value)
				return;

			Flags[MaximizeBoxMask] = value;
			base.MaximizeBox = value;

			if (m_Controller == null || !m_Controller.IsHooked)
				return;
			m_Controller.UpdateCache();
			Nevron.Utility.NUser32.SendNCCalcSize(Handle);
		}
	}
	#endregion

	#region CloseButton
	/// <summary>
	/// Each change runs UpdateFrame, which reapplies the appearance and repaints both frame and
	/// client area.
	/// </summary>
	[Description("Gets or sets a value whether the frame will display a close button allowing the user to \"Close\" the current instance."),
	DefaultValue(true)]
	public bool CloseButton
	{
		get
		{
			return Flags[CloseButtonMask];
		}
		set
		{
			if (Flags[CloseButtonMask] == value)
				return;

			Flags[CloseButtonMask] = value;
			UpdateFrame();
		}
	}
	#endregion

	#region HelpButton
	/// <summary>
	/// Without an attached controller, the value goes straight to the base property. With one
	/// attached, it lives only in Flags and the base property is left unchanged.
	/// </summary>
	public bool HelpButton
	{
		get
		{
			if (m_Controller == null || !m_Controller.IsHooked)
				return base.HelpButton;
			else
				return Flags[HelpButtonMask];
		}
		set
		{
			if (m_Controller == null || !m_Controller.IsHooked)
			{
				base.HelpButton = value;
				return;
			}
			if (Flags[HelpButtonMask] == value)
				return;

			Flags[HelpButtonMask] = value;
			UpdateFrame();
		}
	}
	#endregion

	#region FrameAppearance
	/// <summary>
	/// Explicit appearance set by the caller, which takes precedence over the global template.
	/// Assigning null falls back to the template, or to the system frame if UseGlobalTemplate is
	/// off.
	/// </summary>
	[Browsable(false),
	DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public virtual NFrameAppearance FrameAppearance
	{
		get
		{
			return ExplicitFrameAppearance;
		}
		set
		{
			if (ExplicitFrameAppearance == value)
				return;
			ExplicitFrameAppearance = value;
			SetFrameAppearance(CurrentFrameAppearance);
		}
	}
	#endregion

	#region CurrentFrameAppearance
	/// <summary>
	/// Precedence is explicit appearance, then NUIManager.l1lIIlIllI while UseGlobalTemplate is
	/// set, then null. Null means the system frame is used.
	/// </summary>
	[Browsable(false),
	DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public virtual NFrameAppearance CurrentFrameAppearance
	{
		get
		{
			if (ExplicitFrameAppearance != null)
				return ExplicitFrameAppearance;
			else if (Flags[UseGlobalTemplateMask])
				return NUIManager.l1lIIlIllI;
			return null;
		}
	}
	#endregion

	#region CaptionImage
	[Description("Gets or sets the image to be displayed by the caption.")]
	public Image CaptionImage
	{
		get
		{
			// Without an override, each read builds a new small-icon bitmap from Icon, and the
			// caller owns it. Any exception during conversion yields null.
			if (CaptionImageOverride != null)
				return CaptionImageOverride;
			else
			{
				try
				{
					Icon icon = new Icon(Icon, SystemInformation.SmallIconSize);
					Image image = icon.ToBitmap();
					icon.Dispose();
					return image;
				}
				catch
				{
					return null;
				}
			}
		}
		set
		{
			if (CaptionImageOverride == value)
				return;
			
			CaptionImageOverride = value;
			
			if (m_Controller == null || !m_Controller.IsHooked || !IsHandleCreated)
				return;

			m_Controller.UpdateCache();
			InvalidateFrame();
		}
	}
	/// <summary>
	/// Only an explicitly assigned image is written by the designer; the image derived from the
	/// icon is not.
	/// </summary>
	protected virtual bool ShouldSerializeCaptionImage()
	{
		return (CaptionImageOverride != null);
	}
	#endregion

	#region SysMenuCommands
	[BrowsableAttribute(false),
	DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public virtual NCommand[] SysMenuCommands
	{
		// A new array of six new commands is built on each read, so changes to the returned
		// commands are not kept. '&' marks the mnemonic letter, and lII11l1ll receives each
		// command's numeric identifier.
		get
		{
			NCommand[] commands = new NCommand[6];

			NCommand command = new NCommand();
			command.m_Properties.m_sText = "&Restore";
			command.m_Properties.l11ll11II1 = CommonGlyphs.SmallRestore;
			command.m_Properties.lII11l1ll = 0xF120;
			commands[0] = command;

			command = new NCommand();
			command.m_Properties.m_sText = "&Move";
			command.m_Properties.lII11l1ll = 0xF010;
			commands[1] = command;

			command = new NCommand();
			command.m_Properties.m_sText = "&Size";
			command.m_Properties.lII11l1ll = 0xF000;
			commands[2] = command;

			command = new NCommand();
			command.m_Properties.m_sText = "Mi&nimize";
			command.m_Properties.l11ll11II1 = CommonGlyphs.SmallMinimize;
			command.m_Properties.lII11l1ll = 0xF020;
			commands[3] = command;

			command = new NCommand();
			command.m_Properties.m_sText = "Ma&ximize";
			command.m_Properties.l11ll11II1 = CommonGlyphs.SmallMaximize;
			command.m_Properties.lII11l1ll = 0xF030;
			commands[4] = command;

			command = new NCommand();
			command.m_Properties.l1l1llI1l = true;
			command.m_Properties.m_sText = "&Close";
			command.m_Properties.lII11l1ll = 0xF060;
			// Only the Close entry carries a shortcut, Alt+F4.
			command.m_Properties.m_Shortcut = new NShortcut(Keys.F4, Keys.Alt); 
			commands[5] = command;

			return commands;
		}
	}
	#endregion

	#region CustomButtons
	[BrowsableAttribute(false),
	DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public NFrameCaptionButtonCollection CustomButtons
	{
		// Returns the same collection created in the constructor; it is never null.
		get
		{
			return CustomButtonList;
		}
	}
	#endregion

	#region INFrameControl.IsTopLevel
	bool INFrameControl.IsTopLevel
	{
		get
		{
			return TopLevel;
		}
	}
	#endregion

	#region INFrameControl.MinimumSize
	Size INFrameControl.MinimumSize
	{
		get
		{
			return MinimumSize;
		}
		set
		{
			MinimumSize = value;
		}
	}
	#endregion

	#region INFrameControl.OnCaptionButtonClicked
	/// <summary>
	/// Only buttons with KeepGlyph set raise CaptionButtonClicked; clicks on other buttons are
	/// ignored here.
	/// </summary>
	void INFrameControl.OnCaptionButtonClicked(NFrameCaptionButton button)
	{
		if (!button.KeepGlyph)
			return;

		NUIItemEventHandler handler = Events[EventCaptionButtonClicked] as NUIItemEventHandler;
		if (handler == null)
			return;

		handler(this, new NUIItemEventArgs(button));
	}
	#endregion

	#region INFrameControl.OnSysMenuCommand
	/// <summary>
	/// The controller calls this when a system-menu command is chosen; it forwards to the
	/// overridable raiser.
	/// </summary>
	void INFrameControl.OnSysMenuCommand(CommandEventArgs e)
	{
		OnSysMenuCommandClicked(e);
	}
	#endregion

	#endregion

	#region Behavior
	#region Text
	[Localizable(true)]
	public override string Text
	{
		get
		{
			return base.Text;
		}
		set
		{
			// Hiding applies only when the custom frame is drawn and the window is visible.
			// updateWindow makes sure visibility is restored only if this call hid the window.
			bool	drawInternally	= ( m_Controller != null && m_Controller.IsHooked && IsHandleCreated);
			bool	updateWindow	= false;
			if(drawInternally && Visible == true)
			{
				//Hide the window before redrawing internaly, otherwise we get flickering. The problem this
				//is trying to solve is that the window is redrawn by the system before we can update 
				//the internal state (non client area).
				NControlHelper.UpdateVisibility(this.Handle, false);
				updateWindow	= true;
			}

			base.Text = value;

			if(updateWindow)
				NControlHelper.UpdateVisibility(this.Handle, true);

			if (!drawInternally)
				return;
			// The caption text is part of the controller's cache, so the cache is rebuilt and the
			// frame repainted after the text changes.
			m_Controller.UpdateCache();
			InvalidateFrame();
		}
	}
	#endregion
	#region WindowState
	public FormWindowState WindowState
	{
		get
		{
			return base.WindowState;
		}
		set
		{
			if (base.WindowState == value)
				return;

			base.WindowState = value;

			if (m_Controller == null || !m_Controller.IsHooked)
				return;

			// The controller keeps its own copy of the state, which ClientMouse reads. While no
			// controller is attached, only the base state changes.
			m_Controller.windowState = value;
		}
	}
	#endregion
	#region FormBorderStyle
	[Category("Appearance"),
	DefaultValue(FormBorderStyle.Sizable)]
	public FormBorderStyle FormBorderStyle
	{
		// While a custom frame is current, the base style is None, so the getter reports the style
		// the caller asked for.
		get
		{
			if (CurrentFrameAppearance != null)
				return StoredBorderStyle;
			
			return base.FormBorderStyle;
		}
		set
		{
			// The requested style is always stored so SetFrameAppearance(null) can restore it.
			// While attached, the real style stays None and the controller draws the frame.
			StoredBorderStyle	= value;
			if (m_Controller == null || !m_Controller.IsHooked)
			{
				base.FormBorderStyle = value;
				return;
			}

			base.FormBorderStyle = FormBorderStyle.None;
			
			if (!IsHandleCreated)
				return;

			m_Controller.UpdateCache();
			Nevron.Utility.NUser32.SendNCCalcSize(Handle);
		}
	}
	#endregion
	#region ClientSize
	public Size ClientSize
	{
		get
		{
			return base.ClientSize;
		}
		set
		{
			base.ClientSize = value;
			// The requested size is kept so OnCreateControl can grow the window by the frame
			// thickness.
			StoredClientSize = value;
		}
	}
	#endregion
	#region Icon
	public Icon Icon
	{
		get
		{
			return base.Icon;
		}
		set
		{
			// Null is ignored and the previous icon stays.
			if (value == null)
				return;

			base.Icon = value;

			if (m_Controller == null || !m_Controller.IsHooked || !IsHandleCreated)
				return;

			// The caption image may come from the icon, so the cache is rebuilt and the frame
			// repainted.
			m_Controller.UpdateCache();
			InvalidateFrame();
		}
	}
	#endregion
	#region BackColor
	public override Color BackColor
	{
		get
		{
			// An empty custom colour means the palette's control colour is used. Assigning
			// Color.Empty returns to that behaviour.
			if (!CustomBackColor.IsEmpty)
				return CustomBackColor;
			else
				return m_Palette.m_ColorTable.m_Control.Color;
		}
		set
		{
			CustomBackColor = value;
			base.BackColor = value;
		}
	}
	/// <summary>
	/// The designer writes BackColor only when a custom colour is set.
	/// </summary>
	private bool ShouldSerializeBackColor()
	{
		return !CustomBackColor.IsEmpty;
	}
	#endregion
	#region ForeColor
	public override Color ForeColor
	{
		get
		{
			// Same rule as BackColor, using a different palette colour-table entry.
			if (!CustomForeColor.IsEmpty)
				return CustomForeColor;
			else
				return m_Palette.m_ColorTable.lII1l1I11.Color;
		}
		set
		{
			CustomForeColor = value;
			base.ForeColor = value;
		}
	}
	private bool ShouldSerializeForeColor()
	{
		return !CustomForeColor.IsEmpty;
	}
	#endregion
	#endregion

	#endregion

	#region Public Methods

	#region UpdateFrame()
	/// <summary>
	/// The order matters: the appearance is reapplied first, then the non-client area is
	/// invalidated, then Refresh repaints the client area synchronously.
	/// </summary>
	public void UpdateFrame()
	{
		RefreshFrameAppearance();
		InvalidateFrame();
		this.Refresh();
	}
	#endregion

	#region InvalidateFrame
	/// <summary>
	/// Does nothing before the handle exists. RDW_FRAME adds the non-client area to the
	/// invalidation, which leads to WM_NCPAINT, and WndProc hands that to the controller.
	/// </summary>
	public void InvalidateFrame()
	{
		if (!IsHandleCreated)
			return;
		Nevron.Utility.NWin32.RECT rect;
		rect.left = 0;
		rect.right = Width;
		rect.top = 0;
		rect.bottom = Height;
		Nevron.Utility.NUser32.RedrawWindow(Handle, ref rect, IntPtr.Zero, 
			RDW_INVALIDATE | RDW_FRAME);
	}
	#endregion

	#endregion

	#region Events

	#region CaptionButtonClicked
	/// <summary>
	/// Handlers are kept in the Component.Events list under a static key and are raised from
	/// INFrameControl.OnCaptionButtonClicked.
	/// </summary>
	public event NUIItemEventHandler CaptionButtonClicked
	{
		add
		{
			Events.AddHandler(EventCaptionButtonClicked, value);
		}
		remove
		{
			Events.RemoveHandler(EventCaptionButtonClicked, value);
		}
	}
	#endregion

	#region SysMenuCommandClicked

	public event CommandEventHandler SysMenuCommandClicked
	{
		add
		{
			Events.AddHandler(EventSysMenuCommandClicked, value);
		}
		remove
		{
			Events.RemoveHandler(EventSysMenuCommandClicked, value);
		}
	}
	#endregion

	#endregion

	#region Protected Core Windows Methods
	/// <summary>
	/// The form is handed to NUIManager.lIl1IlI111, mirroring the constructor's
	/// NUIManager.lIl1l1IIIl call. The static SystemEvents subscription is removed so it no longer
	/// holds this form.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		NUIManager.lIl1IlI111(this);
		Microsoft.Win32.SystemEvents.UserPreferenceChanged -= new Microsoft.Win32.UserPreferenceChangedEventHandler(OnUserPreferenceChanged);
		base.Dispose(disposing);
	}
	protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
	{
		base.SetBoundsCore(x, y, width, height, specified);
	}
	protected override CreateParams CreateParams
	{
		get
		{
			// Without an attached controller, the standard parameters are returned unchanged.
			CreateParams cp = base.CreateParams;
			if(m_Controller == null || !m_Controller.IsHooked)
				return cp;

			m_Controller.ApplyCreateParams(cp);

			// The base style is None while attached. These lines add back a taskbar button and,
			// when Sizable is set, a system sizing frame.
			if (ShowInTaskbar)
				cp.ExStyle |= WS_EX_APPWINDOW;
			if (Sizable)
				cp.Style |= WS_BORDER | WS_THICKFRAME;
			// Mono's X11 driver takes these as a window manager's frame around the one painted here.
			if (Type.GetType("Mono.Runtime") != null)
				cp.Style &= ~(0x00C00000 | WS_THICKFRAME);

			return cp;
		}
	}
	/// <summary>
	/// The constructor runs before a handle exists, so the controller is attached to the window
	/// here, once the handle is created. No appearance means no attachment.
	/// </summary>
	protected override void OnHandleCreated(EventArgs e)
	{
		base.OnHandleCreated(e);

		NFrameAppearance appearance = CurrentFrameAppearance;
		if (appearance == null)
			return;
		m_Controller.appearance = appearance;
		m_Controller.AssignHandle(Handle);
	}
	protected override void OnHandleDestroyed(EventArgs e)
	{
		base.OnHandleDestroyed(e);

		// The frame-size bit and the stored client size are cleared, so a recreated handle does
		// not reuse stale sizes.
		Flags[FrameSizeAppliedMask] = false;
		StoredClientSize = Size.Empty;

		m_Controller.ReleaseHandle();
	}
	protected override void OnControlAdded(ControlEventArgs e)
	{
		base.OnControlAdded (e);
		// Each child added to the form gets the form's palette.
		NUIManager.ApplyPalette(e.Control, Palette, false);
	}
	protected override void WndProc(ref Message m) 
	{
		// Without an attached controller, every message takes the standard path.
		if (m_Controller == null || !m_Controller.IsHooked)
		{
			base.WndProc(ref m);
			return;
		}

		long nStyle;

		// Cases that return are handled only by the controller; cases that break also reach
		// base.WndProc afterwards. Handle* methods that return false fall through to the base.
		switch (m.Msg)
		{
			case WM_SIZE:
				// The base runs first so the controller sees the updated size.
				base.WndProc(ref m);
				m_Controller.l1l1lI1llI(ref m);
				return;
			case WM_SYSCOMMAND:
				if (!m_Controller.HandleSysCommand(ref m))
					break;
				return;
			case WM_NCPAINT:
				m_Controller.OnWmNCPaint(ref m);
				return;
			case WM_NCACTIVATE:
				// hide the window while the system draws its own frame
				nStyle = Nevron.Utility.NUser32.GetWindowLong(m.HWnd, GWL_STYLE);
				long newStyle = nStyle & 0xEFFFFFFF;
				Nevron.Utility.NUser32.SetWindowLong(m.HWnd, GWL_STYLE, (IntPtr)newStyle);
				base.WndProc(ref m);
				// The original style is restored right after the default handling, and then the
				// controller draws its own active or inactive frame.
				Nevron.Utility.NUser32.SetWindowLong(m.HWnd, GWL_STYLE, (IntPtr)nStyle);
				m_Controller.OnWmNCActivate(ref m);
				return;
			case WM_NCHITTEST:
				m_Controller.OnWmNCHitTest(ref m);
				return;
			case WM_NCCALCSIZE:
				m_Controller.OnWmNCCalcSize(ref m);
				return;
			case WM_SIZING:
				m_Controller.OnWmWindowPosChanging(ref m);
				break;
			case WM_MOVING:
				m_Controller.OnWmEnterMenuLoop(ref m);
				break;
			case WM_NCLBUTTONDBLCLK:
				if (!m_Controller.HandleCaptionIconClick(ref m))
					break;
				return;
			case WM_NCLBUTTONDOWN:
				// Straight to the default procedure, as on Windows: Mono's base form hands the press
				// of a tool window to its own window manager, which moves it by its own hit test.
				if (!m_Controller.TrackCaptionButtonPress(ref m))
					DefWndProc(ref m);
				return;
			case WM_NCLBUTTONUP:
				if (!m_Controller.HandleCaptionButtonMouseUp(ref m))
					break;
				return;
			case WM_NCRBUTTONDOWN:
				m_Controller.OnSystemMenuRequested(ref m);
				break;
			case WM_NCMOUSEMOVE:
				m_Controller.TrackCaptionButtonHover(ref m);
				// Tracking is re-armed on every non-client move so that WM_NCMOUSELEAVE arrives
				// and resets the button states.
				TrackMouseEvent();
				return;
			case WM_MOUSEMOVE:
				if (!m_Controller.HandleMouseMoveWhileCapturing(ref m))
					break;
				return;
			case WM_LBUTTONUP:
				if (!m_Controller.HandleMouseUpWhileCapturing(ref m))
					break;
				return;
			case WM_ENTERSIZEMOVE:
				m_Controller.OnWmEnterSizeMove(ref m);
				break;
			case WM_EXITSIZEMOVE:
				m_Controller.OnWmExitSizeMove(ref m);
				break;
			case WM_NCMOUSELEAVE:
				m_Controller.ResetCaptionButtonStates(ref m);
				break;
			case WM_POPUPSYSTEMMENU:
				m_Controller.ShowSystemMenu(Control.MousePosition);
				break;
		}
		base.WndProc(ref m);
	}

	#region OnMouseDown
	protected override void OnMouseDown(MouseEventArgs e)
	{
		// The override acts only while the controller's help-mode flag is set. Otherwise normal
		// mouse handling runs.
		if (m_Controller == null || !m_Controller.IsHooked || !m_Controller.m_State[FormFrameController.helpModeFlag])
		{
			base.OnMouseDown(e);
			return;
		}

		// Capture is released and the cursor saved by the controller is restored before the target
		// control is looked up.
		Capture = false;
		Cursor = m_Controller.savedCursor;

		Point pMouse = Control.MousePosition;
		// The left border is added to X and the caption height to Y here, as in ClientMouse; the
		// resulting point is what ControlFromPoint and the WM_HELP mouse position receive.
		pMouse.X += m_Controller.appearance.leftBorder;
		pMouse.Y += m_Controller.appearance.captionHeight;

		// With no control under the point, the method returns without raising MouseDown.
		Control control = NControlHelper.ControlFromPoint(pMouse);
		if (control == null)
			return;
		Nevron.Utility.NUser32.HELPINFO helpInfo = new Nevron.Utility.NUser32.HELPINFO();
		// HELPINFO's size must be filled in with the marshalled size before the structure is sent.
		helpInfo.cbSize = Marshal.SizeOf(typeof(Nevron.Utility.NUser32.HELPINFO));
		helpInfo.MousePos = new Nevron.Utility.NWin32.POINT();
		helpInfo.MousePos.x = pMouse.X;
		helpInfo.MousePos.y = pMouse.Y;
		Nevron.Utility.NUser32.SendMessage(control.Handle, WM_HELP, 0, ref helpInfo);
	}
	#endregion

	#region OnCreateControl
	protected override void OnCreateControl() 
	{
		// A requested ClientSize is turned into a window size by adding the frame: 300x200 with
		// borders 4, 4, caption 30 and bottom 4 gives 308x234. This runs before the base call, so
		// the base sees the final size.
		NFrameAppearance appearance = CurrentFrameAppearance;
		if (appearance != null && !appearance.IsDisposed)
		{
			Size size = StoredClientSize;
			if (!size.IsEmpty)
			{
				size.Width += appearance.leftBorder + appearance.rightBorder;
				size.Height += appearance.captionHeight + appearance.bottomBorder;
				Size = size;
			}
		}
		base.OnCreateControl();
	}
	#endregion

	#endregion

	#region Protected Virtual Methods

	#region SetFrameAppearance
	/// <summary>
	/// This method is called when a the frame appearance of this control changes.
	/// </summary>
	/// <param name="appearance">The new appearance, that has been set (can be null - no appearance).</param>
	protected virtual void SetFrameAppearance(NFrameAppearance appearance)
	{
		if (appearance == null)
		{
			// alter records whether a controller was attached before it is released. The old
			// appearance is kept so its frame sizes can be subtracted.
			bool alter = (m_Controller != null && m_Controller.IsHooked);

			NFrameAppearance terminated = alter ? m_Controller.appearance : null;

			bool handle = IsHandleCreated;
			if(alter)
				m_Controller.ReleaseHandle();
			
			if (handle)
			{
				if(alter)
					Nevron.Utility.NUser32.SetWindowRgn(Handle, IntPtr.Zero, false);
			}
			else if (Flags[FrameSizeAppliedMask])
			{
				Size size = ClientSize;
				ClientSize = new Size(
					size.Width - terminated.leftBorder - terminated.rightBorder,
					size.Height - terminated.captionHeight - terminated.bottomBorder);
			}

			// The flag is raised only for the duration of the border-style assignment.
			Flags[ChangingBorderStyleMask] = true;
			base.FormBorderStyle = StoredBorderStyle;
			Flags[ChangingBorderStyleMask] = false;
		}
		else
		{
			// Releasing first keeps the controller from being assigned to the handle twice when
			// one appearance replaces another.
			m_Controller.ReleaseHandle();
			
			// Before a handle exists, only the appearance is stored, and OnHandleCreated attaches
			// the controller later.
			m_Controller.appearance = appearance;
			if (IsHandleCreated)
				m_Controller.AssignHandle(Handle);
			
			// The window keeps its bounds; the client area follows the new frame.
			Rectangle bounds = Bounds;
			Flags[ChangingBorderStyleMask] = true;
			base.FormBorderStyle = FormBorderStyle.None;
			Flags[ChangingBorderStyleMask] = false;
			if (IsHandleCreated)
				Bounds = bounds;
		}
	}
	#endregion

	#region On(Event) Methods

	#region OnSysMenuCommandClicked
	protected virtual void OnSysMenuCommandClicked(CommandEventArgs e)
	{
		// A cast rather than as is used here, so a handler of another delegate type under this key
		// would throw.
		CommandEventHandler handler = (CommandEventHandler)(Events[EventSysMenuCommandClicked]);
		if (handler != null)
			handler(this, e);
	}
	#endregion

	#endregion

	#endregion

	#region Private Methods
	internal void RefreshFrameAppearance()
	{
		// Recomputes which appearance applies and reapplies it; the constructor, UseGlobalTemplate
		// and UpdateFrame call this.
		SetFrameAppearance(CurrentFrameAppearance);
	}
	internal void EmptyFrameHook()
	{
	}
	internal void TrackMouseEvent()
	{
		// Requests a non-client leave notification for this form through NControlHelper.
		NControlHelper.TrackMouseEvent(this, TME_LEAVE | TME_NONCLIENT);
	}
	internal virtual void ValidateLicense()
	{
		// Checks the runtime type, so a subclass is validated under its own type against the
		// Enterprise edition.
		NUIManager.ValidateLicense(GetType(), EditionType.Enterprise);
	}
	private void OnPaletteChanged(NPalette Palette, PaletteChangeEventArgs e)
	{
		// ApplyPalette already raises BackColorChanged. It is raised again here when no custom
		// back colour is set.
		ApplyPalette(null);
		if(CustomBackColor.IsEmpty)
			this.OnBackColorChanged(EventArgs.Empty);
	}
	private void OnUserPreferenceChanged(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e)
	{
		// While attached, the base border style is reset to None after any user preference change.
		if (m_Controller == null || !m_Controller.IsHooked)
			return;

		base.FormBorderStyle = FormBorderStyle.None;
	}

	#endregion

	#region Private Members
	/// <summary>
	/// Never null after construction; the Palette setter rejects null.
	/// </summary>
	internal NPalette m_Palette;

	/// <summary>
	/// Explicit appearance from the FrameAppearance property; null means none was given.
	/// </summary>
	internal NFrameAppearance ExplicitFrameAppearance;

	/// <summary>
	/// Bit storage for the boolean settings, addressed by the static masks below.
	/// </summary>
	internal System.Collections.Specialized.BitVector32 Flags;

	/// <summary>
	/// Null means the caption image is derived from Icon.
	/// </summary>
	internal Image CaptionImageOverride;

	internal NFrameCaptionButtonCollection CustomButtonList;

	/// <summary>
	/// Color.Empty means the colour comes from the palette; CustomForeColor follows the same rule.
	/// </summary>
	internal Color CustomBackColor;

	internal Color CustomForeColor;

	/// <summary>
	/// Owned by this form; it is attached to and released from the window handle as appearances
	/// change.
	/// </summary>
	[System.NonSerialized]
	internal FormFrameController m_Controller;

	/// <summary>
	/// The border style the caller asked for, applied again when the custom frame is removed.
	/// </summary>
	[System.NonSerialized]
	internal FormBorderStyle StoredBorderStyle;

	/// <summary>
	/// Size.Empty means no client size was requested since the last handle.
	/// </summary>
	[System.NonSerialized]
	internal Size StoredClientSize;

	internal static bool SkipLicenseCheck;

	private static int UseGlobalTemplateMask;
	private static int ShowCaptionImageMask;
	private static int MovableMask;
	private static int SizableMask;
	private static int CloseButtonMask;
	private static int MinimizeBoxMask;
	private static int MaximizeBoxMask;
	private static int HelpButtonMask;
	private static int SystemMenuMask;
	private static int ReservedMask;
	private static int ChangingBorderStyleMask;
	private static int ToolWindowMask;
	private static int FrameSizeAppliedMask;

	private static object EventCaptionButtonClicked;
	private static object EventSysMenuCommandClicked;
	#endregion

	#region Win32 Constants
	/// <summary>
	/// Standard Windows message numbers matched in WndProc; WM_POPUPSYSTEMMENU is the one message
	/// here that starts a system-menu popup.
	/// </summary>
	private const int WM_SIZE = 0x0005;
	private const int WM_HELP = 0x0053;
	private const int WM_NCCALCSIZE = 0x0083;
	private const int WM_NCHITTEST = 0x0084;
	private const int WM_NCPAINT = 0x0085;
	private const int WM_NCACTIVATE = 0x0086;
	private const int WM_NCMOUSEMOVE = 0x00A0;
	private const int WM_NCLBUTTONDOWN = 0x00A1;
	private const int WM_NCLBUTTONUP = 0x00A2;
	private const int WM_NCLBUTTONDBLCLK = 0x00A3;
	private const int WM_NCRBUTTONDOWN = 0x00A4;
	private const int WM_SYSCOMMAND = 0x0112;
	private const int WM_MOUSEMOVE = 0x0200;
	private const int WM_LBUTTONUP = 0x0202;
	private const int WM_SIZING = 0x0214;
	private const int WM_MOVING = 0x0216;
	private const int WM_ENTERSIZEMOVE = 0x0231;
	private const int WM_EXITSIZEMOVE = 0x0232;
	private const int WM_NCMOUSELEAVE = 0x02A2;
	private const int WM_POPUPSYSTEMMENU = 0x0313;

	/// <summary>
	/// GWL_STYLE is the index used with GetWindowLong and SetWindowLong. The WS_ values are added
	/// in CreateParams.
	/// </summary>
	private const int GWL_STYLE = -16;
	private const int WS_BORDER = 0x00800000;
	private const int WS_THICKFRAME = 0x00040000;
	private const int WS_EX_APPWINDOW = 0x00040000;

	/// <summary>
	/// Flags for RedrawWindow in InvalidateFrame; the TME_ flags below are used by TrackMouseEvent.
	/// </summary>
	private const int RDW_INVALIDATE = 0x0001;
	private const int RDW_FRAME = 0x0400;

	private const int TME_LEAVE = 0x0002;
	private const int TME_NONCLIENT = 0x0010;
	#endregion
}
#endregion
}
