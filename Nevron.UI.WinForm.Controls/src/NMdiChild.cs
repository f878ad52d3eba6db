/*
 * Hosts an NUIDocument's control inside an MDI child window of an MdiClient2 and draws a custom
 * caption and frame through a FormFrameController (an MdiChildFrame) that is hooked onto the
 * window handle whenever a frame appearance resolves. Caption and behavior options live as bits in
 * one BitVector32, and changes to them rebuild the controller's cached caption layout and force a
 * non-client size recalculation. WndProc routes activation, sizing, system commands and non-client
 * mouse messages to handlers, which relay to the controller while it is hooked and otherwise fall
 * back to base or MDI default processing. Minimize, maximize and restore go to the parent as MDI
 * messages, and the parent's menu target gets the document's menu while this child is maximized.
 * When the parent enables sticky children, moves and resizes are snapped through its sticky
 * manager, using bounds and a mouse origin saved when the size/move loop starts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Nevron.UI;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Specialized;

using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	// ------------------------------------------------------------------------------------
	// NMdiChild
	// ------------------------------------------------------------------------------------
	[System.ComponentModel.LicenseProvider(typeof(NLicenseProvider))]
	[ToolboxItem(false)]
	public partial class NMdiChild : ContainerControl,INUIDocumentHost, INFrameControl, INTimerCallBack, INPaletteProvider
	{
		// static
		static int maskUseGlobalTemplate;
		/// <summary>
		/// Masks for the flags field, assigned in the constructor by chaining
		/// BitVector32.CreateMask: maskUseGlobalTemplate is 1, each later mask is the next bit (2,
		/// 4, 8, ...), and maskNcCalcSizeInitialized ends at 2048.
		/// </summary>
		static int maskShowCaptionImage;
		static int maskMovable;
		static int maskSizable;
		static int maskCloseButton;
		static int maskMinimizeBox;
		static int maskMaximizeBox;
		static int maskHelpButton;
		static int maskSystemMenu;
		static int maskLoaded;
		static int maskReserved;
		static int maskNcCalcSizeInitialized;

		// window messages
		const int WM_STYLECHANGING = 0x007C;
		/// <summary>
		/// Win32 message ids tested in WndProc; WM_STYLECHANGING and WM_STYLECHANGED are swallowed
		/// while suppressDepth is above zero.
		/// </summary>
		const int WM_STYLECHANGED = 0x007D;
		const int WM_SYSCOMMAND = 0x0112;
		const int WM_MOUSEMOVE = 0x0200;
		const int WM_LBUTTONUP = 0x0202;
		const int WM_SIZING = 0x0214;
		const int WM_MOVING = 0x0216;
		const int WM_ENTERSIZEMOVE = 0x0231;
		const int WM_EXITSIZEMOVE = 0x0232;
		const int WM_NCMOUSELEAVE = 0x02A2;

		// WM_SIZE types
		const int SIZE_RESTORED = 0;
		/// <summary>
		/// WParam values of WM_SIZE that OnWmSize maps onto m_State; any other size type leaves the
		/// state unchanged.
		/// </summary>
		const int SIZE_MINIMIZED = 1;
		const int SIZE_MAXIMIZED = 2;

		// system commands
		const int SC_SIZE = 0xF000;
		/// <summary>
		/// WParam values of WM_SYSCOMMAND compared whole in OnWmSysCommand, where the ...2 variants
		/// are handled like their plain forms; SysMenuCommands also stores these values on the menu
		/// commands it builds.
		/// </summary>
		const int SC_MOVE = 0xF010;
		const int SC_MINIMIZE = 0xF020;
		const int SC_MAXIMIZE = 0xF030;
		const int SC_MAXIMIZE2 = 0xF032;
		const int SC_CLOSE = 0xF060;
		const int SC_KEYMENU = 0xF100;
		const int SC_RESTORE = 0xF120;
		const int SC_RESTORE2 = 0xF122;

		// sizing edges
		const int WMSZ_LEFT = 1;
		/// <summary>
		/// WParam values of WM_SIZING naming the dragged edge or corner; AdjustStickyEdges picks
		/// its adjustment by them.
		/// </summary>
		const int WMSZ_RIGHT = 2;
		const int WMSZ_TOP = 3;
		const int WMSZ_TOPLEFT = 4;
		const int WMSZ_TOPRIGHT = 5;
		const int WMSZ_BOTTOM = 6;
		const int WMSZ_BOTTOMLEFT = 7;
		const int WMSZ_BOTTOMRIGHT = 8;

		// styles
		const int WS_VISIBLE = 0x10000000;
		/// <summary>
		/// CreateParams clears WS_VISIBLE and ORs in WS_OVERLAPPEDWINDOW.
		/// </summary>
		const int WS_OVERLAPPEDWINDOW = 0x00CF0000;

		// fields
		internal NUIDocument				m_Document;
		internal System.Windows.Forms.MdiClient						mdiClient;
		/// <summary>
		/// Owning MDI client; while null, WndProc does only base processing and most handlers
		/// return early. Destroy removes this child from its m_arrChildren list and clears the
		/// reference.
		/// </summary>
		internal MdiClient2					mdiParent;
		internal bool								isLoaded;
		/// <summary>
		/// Set to true by Show once the child has been parented and shown.
		/// </summary>
		internal bool								m_bVisible;
		/// <summary>
		/// Set by OnWmNcActivate when WM_NCACTIVATE arrives with WParam 1; it gates the system menu
		/// on a right button release and the focus repair done on mouse activation.
		/// </summary>
		internal bool								isMdiActive;
		internal bool								handleCreated;
		/// <summary>
		/// Window state tracked from WM_SIZE and from the WindowState setter; ApplyWindowState
		/// turns it into an MDI restore, minimize or maximize.
		/// </summary>
		internal FormWindowState					m_State;
		/// <summary>
		/// Result of the last WM_NCHITTEST, whether the controller or the base produced it;
		/// OnWmEnterSizeMove compares it with HTCAPTION to choose move or size tracking.
		/// </summary>
		internal int								hitTestResult;
		/// <summary>
		/// Created in the constructor and replaced only through the Palette setter, which rejects
		/// null, so palette code dereferences it freely.
		/// </summary>
		internal NPalette							m_Palette;


		/// <summary>
		/// Appearance assigned by the user; while null, ResolveFrameAppearance uses the global
		/// template if UseGlobalTemplate is set and otherwise drops the custom frame.
		/// </summary>
		internal NFrameAppearance					appearance;


		// -- Extended Members
		internal BitVector32						flags;


		/// <summary>
		/// Explicitly assigned caption image; while null, the CaptionImage getter builds one from
		/// the document's icon.
		/// </summary>
		internal Image								captionImageValue;


		// -- Transient state
		[NonSerialized]
		internal FormFrameController				m_Controller;
		/// <summary>
		/// Raised around the style rewrite in ShowWindow so that WndProc drops the WM_STYLECHANGING
		/// and WM_STYLECHANGED messages it produces.
		/// </summary>
		[NonSerialized]
		internal int					suppressDepth;
		/// <summary>
		/// Window bounds and screen mouse position captured in OnWmEnterSizeMove; MoveSticky
		/// offsets stickyBounds by the mouse travel measured from stickyMouseOrigin.
		/// </summary>
		[NonSerialized]
		internal Rectangle				stickyBounds;
		[NonSerialized]
		internal Point					stickyMouseOrigin;

		// events
		NUIItemEventHandler				captionButtonClicked = null;
		// fields
		CommandEventHandler				sysMenuCommandClicked= null;

		// constructor
		internal NMdiChild() 
		{
			// controller
			m_Controller = CreateController();
			// UIManager
			NUIManager.lIl1l1IIIl(this);
			// initialize
			mdiParent = null;
			// The child starts Normal and hidden, and stays hidden until Show parents it to
			// mdiParent and shows it.
			m_State = FormWindowState.Normal;
			m_bVisible = false;
			this.Visible = false;

			#region -- BitVector --

			// setup masks
			maskUseGlobalTemplate = BitVector32.CreateMask();
			// Each CreateMask call returns the bit after its argument, so the twelve masks occupy
			// consecutive bits; every new instance recomputes these statics to the same values.
			maskShowCaptionImage = BitVector32.CreateMask(maskUseGlobalTemplate);
			maskMovable = BitVector32.CreateMask(maskShowCaptionImage);
			maskSizable = BitVector32.CreateMask(maskMovable);
			maskCloseButton = BitVector32.CreateMask(maskSizable);
			maskMinimizeBox = BitVector32.CreateMask(maskCloseButton);
			maskMaximizeBox = BitVector32.CreateMask(maskMinimizeBox);
			maskHelpButton = BitVector32.CreateMask(maskMaximizeBox);
			maskSystemMenu = BitVector32.CreateMask(maskHelpButton);
			maskLoaded = BitVector32.CreateMask(maskSystemMenu);
			maskReserved = BitVector32.CreateMask(maskLoaded);
			maskNcCalcSizeInitialized = BitVector32.CreateMask(maskReserved);

			// initialize mask values
			flags = new BitVector32();
			// Defaults turn every caption option on except HelpButton; maskLoaded, maskReserved
			// and maskNcCalcSizeInitialized start cleared because a new BitVector32 is zero.
			flags[maskUseGlobalTemplate] = true;
			flags[maskCloseButton] = true;
			flags[maskMaximizeBox] = true;
			flags[maskMinimizeBox] = true;
			flags[maskMovable] = true;
			flags[maskSizable] = true;
			flags[maskSystemMenu] = true;
			flags[maskShowCaptionImage] = true;
			flags[maskHelpButton] = false;

			#endregion

			// palette
			m_Palette = new NUIPalette();
			// Any later change to the palette's values re-applies it through OnPaletteChanged.
			m_Palette.PaletteChanged		+= new PaletteChangeEventHandler(OnPaletteChanged);

			// frame appearance
			appearance			= null;

			// With appearance still null, this applies the global template when it is non-null; no
			// handle exists yet, so SetFrameAppearance only stores the appearance on the
			// controller and OnHandleCreated hooks it later.
			ResolveFrameAppearance();
		}

		// --------------------------------------------------------------------------------
		public NUIDocument Document
		{
			get{return m_Document;}
		}

		// --------------------------------------------------------------------------------
		public void Activate()
		{
			// frame not attached ?
			if (mdiParent == null)
				return;

			// An active child only needs focus placed inside it; otherwise a maximized active
			// sibling is restored first and the MDI client is asked to activate this window by
			// WM_MDIACTIVATE.
			if (this.isMdiActive)
			{
				if (this.ActiveControl == null)
					ActivateChildControl();
			}
			else
			{
				// Restoring the maximized sibling before activation means the switch happens in
				// Normal layout; Show later maximizes the new child in the same situation.
				NMdiChild childmax = this.mdiParent.ActiveChild;
				if (childmax != null && childmax.m_State == FormWindowState.Maximized)
					childmax.OnRestored();
				NUser32.SendMessage(mdiParent.Handle, (int)Msgs.WM_MDIACTIVATE, this.Handle, IntPtr.Zero);
			}
		}

		// --------------------------------------------------------------------------------
		public void OnDocumentChanged(String propName)
		{
			// early fail if not initialized
			ApplyDocumentState();
		}

		// --------------------------------------------------------------------------------
		public bool IsActive
		{
			get
			{
				// frame not attached ?
				if (mdiParent == null)
					return false;

				return (this == mdiParent.ActiveChild);
			}
		}

		// --------------------------------------------------------------------------------
		public void Attach(NUIDocument doc)
		{
			// attach
			m_Document = doc;
			// Back-reference from the document to this host, cleared again by Detach.
			m_Document.lIll1l111 = this;

			// not attached ?
			if (m_Document.l1l111IlI1==null)
				return;

			// parent
			try
			{
				// Reparents the document's control into this window and copies the container's
				// palette; any exception here, for instance a NullReferenceException from
				// mdiParent.Container while mdiParent is null, is swallowed so the document state
				// below is still applied.
				m_Document.l11111II1.Parent = this;

				// apply palette
				INPaletteProvider provider = mdiParent.Container.PaletteProvider;

				if (provider != null)
					NUIManager.ApplyPalette(this, provider.Palette);
			}
			catch (Exception)
			{}

			// Does nothing until the window handle exists; OnHandleCreated calls it again at that
			// point.
			ApplyDocumentState();
		}

		// --------------------------------------------------------------------------------
		public void Detach()
		{
			// detach
			m_Document.lIll1l111 = null;
			// Requires an attached document, because m_Document and its control are dereferenced
			// without a null check.
			m_Document.l11111II1.Parent = null;
			m_Document = null;
		}

		// --------------------------------------------------------------------------------
		public void Destroy()
		{
			// detach document
			this.Detach();

			// conside unattached
			if(mdiParent!=null)
				mdiParent.m_arrChildren.Remove(this);

			// Clearing mdiParent before Dispose makes WndProc fall back to plain base processing
			// for any messages sent during teardown.
			mdiParent = null;

			// notify destruction
			this.Dispose();
		}

		// --------------------------------------------------------------------------------
		void INTimerCallBack.OnTimerTick(object sender, EventArgs e)
		{
			// exit if some button is pressed
			if (Control.MouseButtons != MouseButtons.None)
				return;

			if (Control.MouseButtons != MouseButtons.None)
				return;

			// Timers stop only once no mouse button is held and the cursor is over the client
			// area; the WM_NCMOUSELEAVE sent afterwards goes through WndProc, which resets the
			// caption button states.
			if (!this.m_Controller.IsMouseOverClientArea())
				return;

			// stop all the timers
			NTimerManager.Instance.StopAll(this);

			// reset buttons
			NUser32.SendMessage(this.Handle, WM_NCMOUSELEAVE, IntPtr.Zero, IntPtr.Zero);
		}

		// --------------------------------------------------------------------------------
		// The following block of code presents the standard IPaletteProvider implementation. See the "Palettes And Themes" section
		// of the documentation for more information.

		#region IPaletteProvider implementation

		/// <summary>
		/// Gets or sets the NPalette used to render the control.
		/// </summary>
		[
		DescriptionAttribute("Gets or sets the NPalette used to render the control."),
		CategoryAttribute("Nevron.PaletteProvider"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public NPalette Palette
		{
			get
			{
				return m_Palette;
			}

			set
			{
				// Null is refused with an ArgumentException, so m_Palette is never left without an
				// instance by this setter.
				if (value == null)
					throw new ArgumentException("You may not assign null as Palette.");

				// The old palette's PaletteInheritance value is copied onto the incoming palette
				// before the old one is disposed, so the inheritance setting survives the swap.
				value.l1lllI11 = m_Palette.l1lllI11;

				// remove the PaletteChanged event hook for the old palette
				m_Palette.Dispose();
				// The new instance gets its own PaletteChanged hook below, and ApplyPalette(null)
				// then pushes its colors to the frame and children.
				m_Palette = value;
				// add a PaletteChanged event hook to the new palette
				m_Palette.PaletteChanged += new PaletteChangeEventHandler(OnPaletteChanged);

				// update the control
				ApplyPalette(null);
			}
		}
		[Nevron.Utility.NObfuscatorVisibleAttribute(false)]
		private bool ShouldSerializePalette()
		{
			// The designer serializes the palette only when the palette itself reports a change
			// worth saving.
			return m_Palette.ShouldSerialize();
		}

		/// <summary>
		/// Gets or sets a value which Palette value will be applied on a higher level Palette change.
		/// </summary>
		[
		DefaultValueAttribute(PaletteInheritance.All),
		CategoryAttribute("Nevron.PaletteProvider"),
		DescriptionAttribute("Gets or sets a value which Palette value will be applied on a higher level Palette change.")
		]
		public PaletteInheritance PaletteInheritance
		{
			get
			{
				return m_Palette.l1lllI11;
			}

			set
			{
				// Assigning the same value returns early; a new value is stored on the current
				// palette instance, not on this control.
				if (m_Palette.l1lllI11 == value)
					return;

				// set the new value
				m_Palette.l1lllI11 = value;
			}
		}

		/// <summary>
		/// Applies the given Palette.Individually assigned Color values will not be changed.
		/// </summary>
		/// <remarks>
		/// This method applies the supplied Palette instance to the current Palette instance. If null is passed, then
		/// the default Palette instance will be used.
		/// </remarks>
		public void ApplyPalette(NPalette palette)
		{
			// With a palette argument its values are copied into m_Palette instead of replacing
			// the instance, so the PaletteChanged hook stays attached; with null, the current
			// palette is just re-applied.
			if (palette != null)
				this.m_Palette.Copy(palette);

			// children
			this.InvalidateFrame();
			// Back and fore colors are taken from the palette's color table before the child
			// controls are updated with the same palette.
			this.BackColor = m_Palette.m_ColorTable.m_Control.Color;
			this.ForeColor = m_Palette.m_ColorTable.lII1l1I11.Color;
			NUIManager.UpdateChildControls(this, m_Palette);
		}

		#endregion IPaletteProvider implementation

		// --------------------------------------------------------------------------------
		[DescriptionAttribute("Gets or sets a value indicating whether this instance will use the global template provided by the NUIManager.")]
		[DefaultValue(true)]
		public bool UseGlobalTemplate
		{
			get{return flags[maskUseGlobalTemplate];}
			set
			{
				// early fail if nothing to do
				if (flags[maskUseGlobalTemplate] == value)
					return;

				flags[maskUseGlobalTemplate] = value;

				// Turning the template on re-resolves, which still prefers a user appearance;
				// turning it off removes the custom frame even when a user appearance is set.
				if(value)
					ResolveFrameAppearance();
				else
					SetFrameAppearance(null);
			}
		}

		// --------------------------------------------------------------------------------
		[
		DescriptionAttribute("Gets or sets a value whether to display the caption image."),
		DefaultValue(true)
		]
		public bool ShowCaptionImage
		{
			get
			{
				return flags[maskShowCaptionImage];
			}

			set
			{
				// early fail if nothing to do
				if (flags[maskShowCaptionImage] == value)
					return;

				// The bit is stored even before the controller is hooked or the handle exists, so
				// the caption picks it up when the frame is first built.
				flags[maskShowCaptionImage] = value;

				// is window initialized ?
				if (m_Controller==null || !m_Controller.IsHooked)
					return;

				if (!IsHandleCreated)
					return;

				// Rebuilds the controller's cached caption layout and then forces WM_NCCALCSIZE so
				// the non-client area is measured again with or without the image.
				m_Controller.UpdateCache();
				// need to update caption layout
				NUser32.SendNCCalcSize(Handle);
			}
		}

		// --------------------------------------------------------------------------------
		[
		DescriptionAttribute("Gets or sets a value indicating whether the user may move the frame using the left mouse button."),
		DefaultValue(true)
		]
		public bool Movable
		{
			get
			{
				return flags[maskMovable];
			}

			set
			{
				// early fail if nothing to do
				if (flags[maskMovable] == value)
					return;

				// Only stored here; nothing is redrawn because the caption does not change.
				flags[maskMovable] = value;
			}
		}

		// --------------------------------------------------------------------------------
		[
		DescriptionAttribute("Gets or sets a value indicating whether the user may resize the frame."),
		DefaultValue(true)
		]
		public bool Sizable
		{
			get
			{
				return flags[maskSizable];
			}

			set
			{
				// early fail if nothing to do
				if (flags[maskSizable] == value)
					return;

				flags[maskSizable] = value;
			}
		}

		/// <summary>
		/// This frame never acts as a tool window; assignments are ignored.
		/// </summary>
		bool INFrameControl.ToolWindow
		{
			get{return false;}
			set{}
		}

		// --------------------------------------------------------------------------------
		[BrowsableAttribute(false), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public virtual Point ClientMouse
		{
			get
			{
				Point pt = PointToClient(Control.MousePosition);

				if (m_Controller==null || !m_Controller.IsHooked)
					return pt;

				// When the controller is hooked and the state is Normal or Minimized, the client
				// point is shifted by the left border and caption height into frame coordinates;
				// maximized windows get no shift. Example: client point (10, 5) with leftBorder 4
				// and captionHeight 22 gives (14, 27).
				switch (m_Controller.windowState)
				{
					case FormWindowState.Normal:
					case FormWindowState.Minimized:
						pt.X += m_Controller.appearance.leftBorder;
						pt.Y += m_Controller.appearance.captionHeight;
						break;
				}

				// In right-to-left layout with a vertical scroll bar visible, the point also moves
				// right by the system scroll bar width.
				if (RightToLeft == RightToLeft.Yes && NControlHelper.VScroll(this))
					pt.X += System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;

				return pt;
			}
		}

		// --------------------------------------------------------------------------------
		[
		DescriptionAttribute("Gets or sets a value whether a system menu should be displayed when the user right-clicks the frame's caption."),
		DefaultValue(true)
		]
		public bool SystemMenu
		{
			get
			{
				return flags[maskSystemMenu];
			}

			set
			{
				// early fail if nothing to do
				if (flags[maskSystemMenu] == value)
					return;

				flags[maskSystemMenu] = value;
			}
		}

		// --------------------------------------------------------------------------------
		public bool MinimizeBox
		{
			get{return flags[maskMinimizeBox];}
			set
			{
				// early fail if nothing to do
				if (flags[maskMinimizeBox] == value)
					return;

				flags[maskMinimizeBox] = value;

				// is window initialized ?
				if (m_Controller == null || !m_Controller.IsHooked || !IsHandleCreated)
					return;

				// Same refresh as ShowCaptionImage: the cached layout is rebuilt and WM_NCCALCSIZE
				// recalculates the caption so button positions update.
				m_Controller.UpdateCache();
				// need to update caption layout
				NUser32.SendNCCalcSize(Handle);
			}
		}

		// --------------------------------------------------------------------------------
		public bool MaximizeBox
		{
			get{return flags[maskMaximizeBox];}
			set
			{
				// early fail if nothing to do
				if (flags[maskMaximizeBox] == value)
					return;

				flags[maskMaximizeBox] = value;

				// is window initialized ?
				if (m_Controller == null || !m_Controller.IsHooked || !IsHandleCreated)
					return;

				m_Controller.UpdateCache();
				// need to update caption layout
				NUser32.SendNCCalcSize(Handle);
			}
		}

		// --------------------------------------------------------------------------------
		[
		DescriptionAttribute("Gets or sets a value whether the frame will display a close button allowing the user to \"Close\" the current instance."),
		DefaultValue(true)
		]
		public bool CloseButton
		{
			get
			{
				return flags[maskCloseButton];
			}

			set
			{
				// early fail if nothing to do
				if (flags[maskCloseButton] == value)
					return;

				flags[maskCloseButton] = value;

				// Unlike the box properties, this re-resolves the frame appearance, which unhooks
				// and rehooks the controller.
				UpdateFrame();
			}
		}

		// --------------------------------------------------------------------------------
		public bool HelpButton
		{
			get
			{
				// Reads false and ignores writes while the controller is not hooked, so the stored
				// bit only matters while a custom frame is active.
				if (m_Controller == null || !m_Controller.IsHooked)
					return false;
				else
					return flags[maskHelpButton];
			}
			set
			{
				if (m_Controller == null || !m_Controller.IsHooked)
					return;

				// early fail if nothing to do
				if (flags[maskHelpButton] == value)
					return;

				flags[maskHelpButton] = value;

				UpdateFrame();
			}
		}

		// --------------------------------------------------------------------------------
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual NFrameAppearance FrameAppearance
		{
			get
			{
				return appearance;
			}
			set
			{
				// early fail if nothing to do
				if (appearance == value)
					return;

				// A null assignment goes straight to SetFrameAppearance(null) and removes the
				// custom frame without consulting UseGlobalTemplate.
				appearance = value;

				// update
				SetFrameAppearance(value);
			}
		}

		// --------------------------------------------------------------------------------
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual NFrameAppearance CurrentFrameAppearance
		{
			get
			{
				// Falls back to the NUIManager template; callers still test the result for null
				// before using it.
				if (appearance != null)
					return appearance;
				else
					return NUIManager.l1lIIlIllI;
			}
		}

		// --------------------------------------------------------------------------------
		[Description("Gets or sets the image to be displayed by the caption.")]
		public Image CaptionImage
		{
			get
			{
				// chack if set
				if (captionImageValue != null)
					return captionImageValue;

				// load icon from document
				if (m_Document == null)
					return null;

				try
				{
					Icon icon  = new Icon(this.m_Document.CurrentIcon, System.Windows.Forms.SystemInformation.SmallIconSize);
					Image image = icon.ToBitmap();
					icon.Dispose();
					return image;
				}
				catch
				{
					return null;
				}
			}

			set
			{
				// early fail
				if (captionImageValue == value)
					return;

				// set value and update
				captionImageValue = value;

				// is window initialized ?
				if (m_Controller == null || !m_Controller.IsHooked || !IsHandleCreated)
					return;

				// Only the caption cache and painting are refreshed; unlike ShowCaptionImage, the
				// non-client size is not recalculated.
				m_Controller.UpdateCache();
				InvalidateFrame();
			}
		}

		// --------------------------------------------------------------------------------
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual NCommand[] SysMenuCommands
		{
			get
			{
				// Builds six new NCommand objects on every read, in the order Restore, Move, Size,
				// Minimize, Maximize, Close; each stores its SC_ value, Restore, Minimize and
				// Maximize also get glyphs, and Close gets the Alt+F4 shortcut.
				NCommand[] commands = new NCommand[6];

				NCommand cmdRestore = new NCommand();
				cmdRestore.m_Properties.m_sText = "&Restore";
				cmdRestore.m_Properties.l11ll11II1 = CommonGlyphs.Restore;
				cmdRestore.m_Properties.lII11l1ll = SC_RESTORE;
				commands[0] = cmdRestore;

				NCommand cmdMove = new NCommand();
				cmdMove.m_Properties.m_sText = "&Move";
				cmdMove.m_Properties.lII11l1ll = SC_MOVE;
				commands[1] = cmdMove;

				NCommand cmdSize = new NCommand();
				cmdSize.m_Properties.m_sText = "&Size";
				cmdSize.m_Properties.lII11l1ll = SC_SIZE;
				commands[2] = cmdSize;

				NCommand cmdMinimize = new NCommand();
				cmdMinimize.m_Properties.m_sText = "Mi&nimize";
				cmdMinimize.m_Properties.l11ll11II1 = CommonGlyphs.Minimize;
				cmdMinimize.m_Properties.lII11l1ll = SC_MINIMIZE;
				commands[3] = cmdMinimize;

				NCommand cmdMaximize = new NCommand();
				cmdMaximize.m_Properties.m_sText = "Ma&ximize";
				cmdMaximize.m_Properties.l11ll11II1 = CommonGlyphs.Maximize;
				cmdMaximize.m_Properties.lII11l1ll = SC_MAXIMIZE;
				commands[4] = cmdMaximize;

				NCommand cmdClose = new NCommand();
				cmdClose.m_Properties.l1l1llI1l = true;
				cmdClose.m_Properties.m_sText = "&Close";
				cmdClose.m_Properties.lII11l1ll = SC_CLOSE;
				cmdClose.m_Properties.m_Shortcut = new NShortcut(Keys.F4, Keys.Alt);
				commands[5] = cmdClose;

				return commands;
			}
		}

		// --------------------------------------------------------------------------------
		bool INFrameControl.IsTopLevel
		{
			// This frame is always an MDI child, never a top-level window.
			get{return false;}
		}

		// --------------------------------------------------------------------------------
		void INFrameControl.OnCaptionButtonClicked(NFrameCaptionButton button){}
		/// <summary>
		/// Frame callbacks are ignored here; the minimum size is the system minimum window size and
		/// cannot be set, and no custom caption buttons are offered.
		/// </summary>
		void INFrameControl.OnSysMenuCommand(CommandEventArgs e){}
		Size INFrameControl.MinimumSize
		{
			get{return SystemInformation.MinimumWindowSize;}
			set{}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		NFrameCaptionButtonCollection INFrameControl.CustomButtons
		{
			get{return null;}
		}

		// --------------------------------------------------------------------------------
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public event NUIItemEventHandler CaptionButtonClicked
		{
			// Handlers are added and removed under a lock on this instance.
			add
			{
				lock(this)
					captionButtonClicked+=value;
			}
			remove
			{
				lock(this)
					captionButtonClicked-= value;
			}
		}

		// --------------------------------------------------------------------------------
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public event CommandEventHandler SysMenuCommandClicked
		{
			add
			{
				lock(this)
					sysMenuCommandClicked+=value;
			}
			remove
			{
				lock(this)
					sysMenuCommandClicked-= value;
			}
		}

		// --------------------------------------------------------------------------------
		public void UpdateFrame()
		{
			// Re-resolves the appearance from user value, global template or none, which also
			// rehooks the controller.
			ResolveFrameAppearance();
		}

		// --------------------------------------------------------------------------------
		public void InvalidateFrame()
		{
			// NC area not recalced ?
			if (m_Controller == null || !m_Controller.IsHooked)
				return;

			// window handle not created
			if (!IsHandleCreated)
				return;

			// Skipped until the controller is hooked and the handle exists; the repaint passes the
			// controller's current active flag to NControlHelper.NCRefresh.
			NControlHelper.NCRefresh(this, m_Controller.m_State[FormFrameController.activeFlag]);
		}

		// --------------------------------------------------------------------------------
		public void InvalidateFrame(Rectangle invalid)
		{
			// redraw frame area that is invalid
			Nevron.Utility.NWin32.RECT r = new Nevron.Utility.NWin32.RECT();
			// Converts the Rectangle to a Win32 RECT with right = left + width and bottom = top +
			// height, e.g. (10, 20, 30, 40) becomes left 10, top 20, right 40, bottom 60;
			// RDW_FRAME makes the frame part of the invalidation.
			r.left = invalid.Left;
			r.right = r.left + invalid.Width;
			r.top = invalid.Top;
			r.bottom = r.top + invalid.Height;
			Nevron.Utility.NUser32.RedrawWindow(Handle, ref r, IntPtr.Zero, Nevron.Utility.NUser32.RDW_FRAME | Nevron.Utility.NUser32.RDW_INVALIDATE);
		}

		// --------------------------------------------------------------------------------
		public void InvalidateFrame(Region invalid)
		{
			// redraw frame area that is invalid
			Nevron.Utility.NWin32.RECT r = new Nevron.Utility.NWin32.RECT();
			// The invalid region is turned into an HRGN against the shared measurement graphics
			// and passed with an empty RECT, marking frame and client for repaint.
			Nevron.Utility.NUser32.RedrawWindow(Handle, ref r, invalid.GetHrgn(NGdiCache.MeasurementGraphics), Nevron.Utility.NUser32.RDW_FRAME | Nevron.Utility.NUser32.RDW_INVALIDATE);
		}

		// --------------------------------------------------------------------------------
		public void NCInvalidate()
		{
			// Covers the whole window from (0, 0) with its current Width and Height.
			NCInvalidate(new Rectangle(0, 0, Width, Height));
		}

		// --------------------------------------------------------------------------------
		public void NCInvalidate(Rectangle invalid)
		{
			// redraw frame area that is invalid
			Nevron.Utility.NWin32.RECT r = new Nevron.Utility.NWin32.RECT();
			r.left = invalid.Left;
			r.right = r.left + invalid.Width;
			r.top = invalid.Top;
			r.bottom = r.top + invalid.Height;
			Nevron.Utility.NUser32.RedrawWindow(Handle, ref r, IntPtr.Zero, Nevron.Utility.NUser32.RDW_FRAME | Nevron.Utility.NUser32.RDW_INVALIDATE);
		}

		// --------------------------------------------------------------------------------
		protected override Size DefaultSize
		{
			get{return new Size(250,250);}
		}

		// --------------------------------------------------------------------------------
		protected override void DefWndProc(ref Message m)
		{
			// Messages with this id always go to the base default procedure, whatever the MDI
			// state.
			if (m.Msg==0x0002)
			{
				base.DefWndProc(ref m);
				return;
			}

			// Without an attached, handle-created parent whose menu is not detached, or without
			// our own handle, default processing stays with the base class; otherwise
			// DefMDIChildProc supplies the MDI child defaults.
			if (mdiParent==null || mdiParent.MenuDetached || !mdiParent.IsHandleCreated || !IsHandleCreated ||
				mdiParent.MenuDetached)
			{
				base.DefWndProc(ref m);
			}
			else
				m.Result = NUser32.DefMDIChildProc(m.HWnd, m.Msg, m.WParam, m.LParam);
		}

		// --------------------------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			// Gives NUIManager this instance before base disposal, mirroring the NUIManager call
			// made in the constructor.
			NUIManager.lIl1IlI111(this);

			base.Dispose (disposing); // Let the base class do its handling
		}

		// --------------------------------------------------------------------------------
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			base.SetBoundsCore(x, y, width, height, specified);
		}

		// --------------------------------------------------------------------------------
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;

				// not visible on creation
				cp.Style &= ~WS_VISIBLE;

				// overlapped window frame, mdi child style
				cp.Style |= WS_OVERLAPPEDWINDOW;
				// WS_EX_MDICHILD creates the window as an MDI child of its parent client.
				cp.ExStyle |= NUser32.WS_EX_MDICHILD;

				return cp;
			}
		}

		// --------------------------------------------------------------------------------
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// Document text, bounds and icons could not be applied before a handle existed, so
			// they are applied now.
			this.handleCreated = true;

			// assigns the window title , bounds and icon from the attached document
			if (m_Document != null)
				ApplyDocumentState();

			// Hooks the controller to the new handle when a user or global appearance resolves,
			// since SetFrameAppearance could not hook before a handle existed; a non-Normal state
			// stored earlier is then applied.
			NFrameAppearance fa = CurrentFrameAppearance;
			if (fa != null)
			{
				// user defined ?
				m_Controller.appearance = fa;
				m_Controller.AssignHandle(Handle);
			}

			// update window state
			if (m_State != FormWindowState.Normal)
				ApplyWindowState();
		}

		// --------------------------------------------------------------------------------
		protected override void OnHandleDestroyed(EventArgs e)
		{
			// Timers are stopped before base teardown and the controller is released afterwards,
			// only if it was hooked.
			handleCreated = false;

			// stop all the timers
			NTimerManager.Instance.StopAll(this);

			base.OnHandleDestroyed (e);

			if (m_Controller == null || !m_Controller.IsHooked)
				return;

			m_Controller.ReleaseHandle();
		}

		// --------------------------------------------------------------------------------
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// if not initialized call base
			if (m_Controller==null || !m_Controller.IsHooked || !m_Controller.m_State[FormFrameController.helpModeFlag])
			{
				// Ordinary mouse-down unless the controller is hooked and in help mode, where the
				// click is turned into a help request.
				base.OnMouseDown(e);
				return;
			}

			// capture releasing
			Capture = false;

			// restore cursor
			Cursor = m_Controller.savedCursor;

			// get point and adjust to NC
			Point screenP = Control.MousePosition;
			// The point is shifted by left border in X and caption height in Y, as in
			// ClientMouse.
			screenP.X += m_Controller.appearance.leftBorder;
			screenP.Y += m_Controller.appearance.captionHeight;

			// find the target W/O capture
			Control tgt = NControlHelper.ControlFromPoint(screenP);
			// With no control under the shifted point nothing is sent; otherwise that control gets
			// WM_HELP with a HELPINFO whose cbSize is the marshaled size and whose MousePos is
			// that point.
			if (tgt == null)
				return;

			// send WM_HELP message
			NUser32.HELPINFO hi = new NUser32.HELPINFO();
			hi.cbSize = Marshal.SizeOf(typeof(NUser32.HELPINFO));
			hi.MousePos.x = screenP.X;
			hi.MousePos.y = screenP.Y;
			NUser32.SendMessage(tgt.Handle, (int)Msgs.WM_HELP, 0, ref hi);
		}

		// --------------------------------------------------------------------------------
		protected override void OnCreateControl()
		{
			base.OnCreateControl ();

			// Sets the loaded bit once the control has been created.
			OnLoad();
		}

		// --------------------------------------------------------------------------------
		protected override void WndProc(ref Message m)
		{
			// early exit if not attached
			if (mdiParent == null)
			{
				// Unattached children get plain base processing for every message.
				base.WndProc (ref m);
				return;
			}

			// Cases that return consume the message; cases that break still reach base.WndProc
			// after their handler has run.
			switch(m.Msg)
			{
				case NUser32.WM_MOUSEACTIVATE:
					OnWmMouseActivate(ref m);
					return;
				case WM_SYSCOMMAND:
					OnWmSysCommand(ref m);
					return;
				case NUser32.WM_SIZE:
					OnWmSize(ref m);
					return;
				case NUser32.WM_NCACTIVATE:
					OnWmNcActivate(ref m);
					return;
				case NUser32.WM_NCPAINT:
					// The custom frame paints only while hooked and not maximized; a maximized
					// child leaves painting to the base.
					if (m_Controller==null || !m_Controller.IsHooked || m_State == FormWindowState.Maximized)
						break;

					m_Controller.OnWmNCPaint(ref m);
					return;
				case NUser32.WM_NCHITTEST:
					if (m_Controller==null || !m_Controller.IsHooked)
						base.WndProc(ref m);
					else
						m_Controller.OnWmNCHitTest(ref m);

					// Kept for OnWmEnterSizeMove whichever path produced the hit-test result.
					hitTestResult = m.Result.ToInt32();
					return;
				case NUser32.WM_NCCALCSIZE:
					if (m_Controller==null || !m_Controller.IsHooked || m_State == FormWindowState.Maximized)
						break;

					// The first WM_NCCALCSIZE while hooked is processed by the base and then
					// resent, so this second pass reaches the controller with its own frame
					// metrics; the bit stays set afterwards.
					if (!flags[maskNcCalcSizeInitialized])
					{
						flags[maskNcCalcSizeInitialized] = true;
						base.WndProc(ref m);
						NUser32.SendNCCalcSize(m.HWnd);
					}
					else
						m_Controller.OnWmNCCalcSize(ref m);
					return;
				// Sizing and moving handlers rewrite the RECT in LParam in place before the base
				// sees it.
				case WM_SIZING:
					OnWmSizing(ref m);
					break;
				case WM_MOVING:
					OnWmMoving(ref m);
					break;
				case NUser32.WM_NCLBUTTONDBLCLK:
					// Each controller handler returns true when it consumed the click or move;
					// otherwise the message falls through to the base.
					if (m_Controller==null || !m_Controller.IsHooked || !m_Controller.HandleCaptionIconClick(ref m))
						break;

					return;
				case NUser32.WM_NCLBUTTONDOWN:
					if (m_Controller==null || !m_Controller.IsHooked || !m_Controller.TrackCaptionButtonPress(ref m))
						break;

					return;
				case NUser32.WM_NCLBUTTONUP:
					if (m_Controller==null || !m_Controller.IsHooked || !m_Controller.HandleCaptionButtonMouseUp(ref m))
						break;

					return;
				case NUser32.WM_NCRBUTTONUP:
					// The system menu opens after base processing, and only for the active child.
					base.WndProc(ref m);

					if (isMdiActive)
						ShowSystemMenu();
					return;
				case NUser32.WM_NCMOUSEMOVE:
					if (m_Controller==null || !m_Controller.IsHooked)
						break;

					m_Controller.TrackCaptionButtonHover(ref m);
					// Caption button hover is updated first, then mouse tracking is requested
					// through TrackMouseEvent.
					TrackMouseEvent();
					return;
				case WM_MOUSEMOVE:
					if (m_Controller==null || !m_Controller.IsHooked || !m_Controller.HandleMouseMoveWhileCapturing(ref m))
						break;

					return;
				case WM_LBUTTONUP:
					if (m_Controller==null || !m_Controller.IsHooked || !m_Controller.HandleMouseUpWhileCapturing(ref m))
						break;

					return;
				case WM_STYLECHANGING:
				case WM_STYLECHANGED:
					// Style-change notifications raised by ShowWindow's temporary visibility
					// toggle are dropped.
					if (suppressDepth > 0)
						return;
					break;
				case (int)Msgs.WM_MDIACTIVATE:
					OnWmMdiActivate(ref m);
					return;
				case WM_ENTERSIZEMOVE:
					OnWmEnterSizeMove(ref m);
					break;
				case WM_EXITSIZEMOVE:
					OnWmExitSizeMove(ref m);
					break;
				case WM_NCMOUSELEAVE:
					if (m_Controller==null || !m_Controller.IsHooked)
						break;

					// Caption buttons return to their normal state, and the base still receives
					// the leave message.
					m_Controller.ResetCaptionButtonStates(ref m);
					break;
			}

			base.WndProc (ref m);
		}

		// --------------------------------------------------------------------------------
		protected virtual void SetFrameAppearance(NFrameAppearance appearance)
		{
			// early exit if not initialized
			if (m_Controller != null)
				m_Controller.ReleaseHandle();

			// early detach if appearance == null
			if (appearance == null)
			{
				// release if nc area initialized
				bool hooked = m_Controller != null && m_Controller.IsHooked;
				// Null appearance: after unhooking, any window region is removed if the controller
				// was hooked and the handle exists.
				if (IsHandleCreated)
				{
					// clip
					if (hooked)
						NUser32.SetWindowRgn(Handle, IntPtr.Zero, false);
				}
			}
			else
			{
				// user defined ?
				m_Controller.appearance = appearance;

				// Non-null appearance: the controller was unhooked above, takes the new appearance
				// and is rehooked with a fresh WM_NCCALCSIZE only when the handle exists;
				// otherwise OnHandleCreated hooks it later.
				if (IsHandleCreated)
				{
					// assign
					m_Controller.AssignHandle(Handle);
					// force recalculation
					NUser32.SendNCCalcSize(Handle);
				}
			}
		}

		// --------------------------------------------------------------------------------
		internal void ApplyWindowState()
		{
			// The controller's copy of the state is synced first; Normal restores, Minimized
			// minimizes and Maximized maximizes through the MDI client.
			if(m_Controller!=null && m_Controller.IsHooked)
				m_Controller.windowState = m_State;
			switch(m_State)
			{
				case FormWindowState.Normal:
					OnRestored();
					break;
				case FormWindowState.Minimized:
					Minimize();
					break;
				case FormWindowState.Maximized:
					OnMaximized();
					break;
			}
		}

		// --------------------------------------------------------------------------------
		internal void ResolveFrameAppearance()
		{
			// user supplied
			if(appearance!=null)
			{
				// apply
				SetFrameAppearance(appearance);
				// Priority is the user appearance, then the global template while
				// UseGlobalTemplate is set, then none; every path goes through SetFrameAppearance,
				// so the controller is unhooked and rehooked each time.
				return;
			}

			// use UIManager
			if(flags[maskUseGlobalTemplate])
			{
				// apply
				SetFrameAppearance(NUIManager.l1lIIlIllI);
				return;
			}

			// detach current ?
			SetFrameAppearance(null);
		}

		// --------------------------------------------------------------------------------
		internal void OnLayoutHook()
		{
		}

		// --------------------------------------------------------------------------------
		internal void TrackMouseEvent()
		{
			// Requests mouse tracking through NControlHelper with a fixed combination of flags; it
			// is called after each non-client mouse move.
			NControlHelper.TrackMouseEvent(this, 0x00000002 | 0x00000010);
		}

		// --------------------------------------------------------------------------------
		internal FormFrameController CreateController()
		{
			// The controller is an MdiChildFrame bound to this instance.
			return new MdiChildFrame(this);
		}

		// --------------------------------------------------------------------------------
		internal void ApplyDocumentState()
		{
			// early fail
			if(m_Document==null || !IsHandleCreated)
				return;

			// assign text
			this.Text= m_Document.m_sText;

			// assign bounds
			if (m_Document.l111IIIIl != Rectangle.Empty)
				this.Bounds = m_Document.l111IIIIl;

			// load icons
			try
			{
				// A missing document icon falls back to NUIDocument's static icon; WM_SETICON with
				// WParam 0 sets the small icon and with 1 the large one. Any exception is ignored,
				// but the finally block still refreshes the caption cache and frame.
				Icon large = m_Document.l1IlI1l1;
				if (large == null)
					large = NUIDocument.lII1I1I1;

				Icon small = m_Document.l11l11l1I;
				if (small == null)
					small = NUIDocument.lIllI11I;

				// assign
				NUser32.SendMessage(Handle, (int)WinForm.Msgs.WM_SETICON, IntPtr.Zero, small.Handle);
				NUser32.SendMessage(Handle, (int)WinForm.Msgs.WM_SETICON, (IntPtr)1, large.Handle);
			}
			catch
			{}
			finally
			{
				// update caption if initialized
				if (m_Controller!=null && m_Controller.IsHooked)
				{
					m_Controller.UpdateCache();
					InvalidateFrame();
				}
			}
		}

		// --------------------------------------------------------------------------------
		internal void OnLoad()
		{
			// Set from OnCreateControl; nothing in this class clears it.
			flags[maskLoaded] = true;
		}

		#region -- message handlers --

		// --------------------------------------------------------------------------------
		internal void OnWmMdiActivate(ref Message m)
		{
			if (mdiParent==null)
				return;

			// NOTE: hwnd & WParam are swapped when the message arrives indirectly
			// by the containing child
			NMdiChild activated = Control.FromHandle(m.LParam) as NMdiChild;
			// Deactivation is painted before activation; the activated child then gets focus
			// placed inside it and its document receives the activation notice.
			NMdiChild deactivated =  Control.FromHandle(m.WParam) as NMdiChild;

			if (deactivated != null)
				deactivated.NCActivate(false);
			if (activated != null)
			{
				activated.NCActivate(true);
				activated.ActivateChildControl();

				if (activated.m_Document != null)
					activated.m_Document.OnActivated();
			}
		}

		// --------------------------------------------------------------------------------
		internal void OnWmNcActivate(ref Message m)
		{
			// early fail
			if (mdiParent==null)
				return;

			// Only WParam 1 counts as activation; any other value marks this child inactive.
			int wParam = m.WParam.ToInt32();
			// true : activate, false: deactivate
			isMdiActive = wParam == 1;

			// fix for menu overlapped
			bool hide = Visible && m_Controller.IsHooked;

			// hide the window from the menu bar
			if (hide)
				ShowWindow(m.HWnd, false);

			// Base processing runs while WS_VISIBLE is cleared through ShowWindow and the bit is
			// restored right after; the controller then repaints its caption for the new state.
			base.WndProc(ref m);

			// restore visibility
			if (hide)
				ShowWindow(m.HWnd, true);

			if(m_Controller!=null && m_Controller.IsHooked)
				m_Controller.OnWmNCActivate(ref m);
		}

		// --------------------------------------------------------------------------------
		internal void OnWmMouseActivate(ref Message m)
		{
			// early fail
			if (mdiParent==null || !mdiParent.IsHandleCreated)
				return;

			// default
			base.DefWndProc(ref m);

			// ensure active control
			if (isMdiActive && ActiveControl == null)
				ActivateChildControl();
		}

		// --------------------------------------------------------------------------------
		internal void OnWmSize(ref Message m)
		{
			// init
			if (mdiParent==null || !mdiParent.IsHandleCreated)
			{
				// While the parent is missing or has no handle, only default processing runs.
				base.DefWndProc(ref m);
				return;
			}

			// state
			int sizeType = m.WParam.ToInt32();
			// Each known size type updates m_State and makes the MDI client recalculate its
			// non-client area; base processing is not run here while attached.
			switch(sizeType)
			{
				case SIZE_MAXIMIZED:
					m_State = FormWindowState.Maximized;
					NUser32.SendNCCalcSize(mdiParent.Handle);
					break;
				case SIZE_MINIMIZED:
					m_State = FormWindowState.Minimized;
					NUser32.SendNCCalcSize(mdiParent.Handle);
					break;
				case SIZE_RESTORED:
					m_State = FormWindowState.Normal;
					NUser32.SendNCCalcSize(mdiParent.Handle);
					break;
			}

			// The hooked controller receives the same WM_SIZE after the state update.
			if(m_Controller!=null && m_Controller.IsHooked)
				m_Controller.l1l1lI1llI(ref m);
		}

		// --------------------------------------------------------------------------------
		internal void OnWmEnterSizeMove(ref Message m)
		{
			// relay
			if (m_Controller != null && m_Controller.IsHooked)
				m_Controller.OnWmEnterSizeMove(ref m);

			// early fail
			if (!Sticky)
				return;

			// save
			stickyBounds = this.Bounds;
			stickyMouseOrigin = Control.MousePosition;

			// A caption hit starts move tracking; any other hit, such as a border, starts size
			// tracking.
			StickHint hint = hitTestResult == NUser32.HTCAPTION ? StickHint.Move : StickHint.Size;
			mdiParent.SetStickyTracking(true, hint);
		}

		// --------------------------------------------------------------------------------
		internal void OnWmExitSizeMove(ref Message m)
		{
			// mdiParent is non-null here because WndProc only dispatches attached children; sticky
			// tracking is cleared whether or not the parent is sticky.
			if(m_Controller!=null && m_Controller.IsHooked)
				m_Controller.OnWmExitSizeMove(ref m);

			// clear stickers
			mdiParent.SetStickyTracking(false, StickHint.Size);
		}

		// --------------------------------------------------------------------------------
		internal void OnWmSizing(ref Message m)
		{
			// The hooked controller sees the proposed rectangle before any sticky adjustment.
			if(m_Controller!=null && m_Controller.IsHooked)
				m_Controller.OnWmWindowPosChanging(ref m);

			// early fail
			if (!Sticky)
				return;

			// With sticky children, the proposed RECT is snapped and edge-adjusted by
			// AdjustStickyRect.
			AdjustStickyRect(ref m);
		}

		// --------------------------------------------------------------------------------
		internal void OnWmMoving(ref Message m)
		{
			if(m_Controller!=null && m_Controller.IsHooked)
				m_Controller.OnWmEnterMenuLoop(ref m);

			// early fail
			if (!Sticky)
				return;

			// MoveSticky replaces the proposed RECT with one computed from the mouse travel since
			// the size/move loop began.
			MoveSticky(ref m);
		}

		// --------------------------------------------------------------------------------
		internal void OnWmSysCommand(ref Message m)
		{
			// early fail
			if (mdiParent==null)
			{
				base.DefWndProc(ref m);
				return;
			}

			// Minimize, maximize, close and restore go through the MDI client handlers here
			// instead of default processing.
			int command = m.WParam.ToInt32();
			switch (command)
			{
				case SC_MINIMIZE:        
					Minimize();
					break;
				case SC_MAXIMIZE:        
				case SC_MAXIMIZE2:    
					OnMaximized();
					break;
				case SC_CLOSE:			
					OnClosed();
					break;
				case SC_RESTORE:        
				case SC_RESTORE2:        
					OnRestored();
					break;
				// SC_KEYMENU is swallowed without default processing.
				case SC_KEYMENU:
					break;
				default:
				{
					// Other commands, such as SC_MOVE or SC_SIZE, get default processing and then
					// have their result forced to zero.
					base.DefWndProc(ref m);
					// NOTE: for some reason this is the only way to prevent
					// beep after null handling.
					m.Result = IntPtr.Zero;
				}
				break;
			}
		}

		#endregion

		// --------------------------------------------------------------------------------
		internal void Show(bool active)
		{
			// Requires mdiParent to be set, since ActiveChild is read without a null check.
			NMdiChild activeChild = mdiParent.ActiveChild;
			bool wasMaximized = activeChild != null && activeChild.m_State == FormWindowState.Maximized;
			// If the active child is maximized, the parent's redraw is suspended, that child is
			// restored, this child is shown without activation, and then this child is maximized
			// before redraw resumes, so the MDI area stays maximized across the switch.
			if (wasMaximized && mdiParent.IsHandleCreated)
			{
				NControlHelper.BeginUpdate(mdiParent);
				activeChild.OnRestored();
			}

			m_bVisible = true;

			Parent = mdiParent;
			// SW_SHOWNOACTIVATE shows the window without activating it; activation happens only
			// through Activate when requested.
			NUser32.ShowWindow(Handle, NUser32.SW_SHOWNOACTIVATE);

			if (active)
				Activate();

			if (wasMaximized && mdiParent.IsHandleCreated)
			{
				OnMaximized();
				NControlHelper.EndUpdate(mdiParent, true);
			}
		}

		// --------------------------------------------------------------------------------
		internal void NCActivate(bool active)
		{
			// Sends WM_NCACTIVATE to this window, which reaches OnWmNcActivate through WndProc and
			// updates isMdiActive and the caption.
			int wParam = active ? 1 : 0;

			NUser32.SendMessage(Handle, NUser32.WM_NCACTIVATE, (IntPtr)wParam, IntPtr.Zero);
		}

		// --------------------------------------------------------------------------------
		internal void ActivateChildControl()
		{
			// early fail
			if (m_Document == null || mdiParent == null)
				return;

			Control active = ActiveControl;

			// search for any active child control
			bool res = active != null;
			// The current ActiveControl is kept only if it lies inside the document's control;
			// otherwise the next tab stop inside that control is selected, searching forward and
			// nested without wrapping.
			if (!res || !m_Document.l11111II1.Contains(active))
				res = this.SelectNextControl(m_Document.l11111II1, true, true, true, false);

			// call document notification
			m_Document.OnActivated();

			// intialized
			if (res && m_State != FormWindowState.Minimized)
				return;

			// When nothing was selected or the window is minimized, focus is set to this window;
			// if focus still ends up outside it, the MDI client window gets focus instead.
			NUser32.SetFocus(Handle);
			// 1. current window isnt initialized
			// 2. set focus happen to fail for some reason
			// so attach the child window stuff to the MDIParent
			Control focused = NControlHelper.GetFocusedControl();
			if (focused == null)
				return;

			if (focused == this || Contains(focused))
				return;

			NUser32.SetFocus(mdiParent.Handle);
		}

		// --------------------------------------------------------------------------------
		internal void Minimize()
		{
			// After ShowWindow minimizes, the parent's menu target is refreshed and its document
			// menu cleared, then activation moves to the next window.
			NUser32.ShowWindow(Handle, NUser32.SW_MINIMIZE);
			// parent
			if (mdiParent == null)
				return;

			mdiParent.UpdateMenuTarget();

			if (mdiParent.MenuTarget != null)
				mdiParent.MenuTarget.SetMenu(null);

			// reactivate
			ActivateNextWindow();
		}

		// --------------------------------------------------------------------------------
		internal void OnMaximized()
		{
			// we need here to notify the parenting client
			// that we're maximized so it can recalc the frame position/size
			// NOTE: we need to do this NO matter what we are already maximized or not
			if (mdiParent == null || !mdiParent.IsHandleCreated)
				return;

			// notify
			NUser32.SendMessage(mdiParent.Handle, (int)WinForm.Msgs.WM_MDIMAXIMIZE, Handle, IntPtr.Zero);
			// force recalc
			NUser32.SendNCCalcSize(mdiParent.Handle);

			// The menu target is refreshed and gets this document's menu because the child is now
			// maximized.
			mdiParent.UpdateMenuTarget();
			if (mdiParent.MenuTarget != null)
				mdiParent.MenuTarget.SetMenu(m_Document);
		}

		// --------------------------------------------------------------------------------
		internal void OnRestored()
		{
			// early fail
			if (mdiParent == null)
				return;

			// The MDI client restores this child and recalculates its non-client area; the menu
			// target changes only when NUIManager finds one for the containing form.
			NUser32.SendMessage(mdiParent.Handle, (int)WinForm.Msgs.WM_MDIRESTORE, Handle, IntPtr.Zero);

			// force recalc
			NUser32.SendNCCalcSize(mdiParent.Handle);

			// get the containing parent
			INMdiMenuTarget tgt = NUIManager.GetMdiMenuTarget(FindForm());
			if (tgt == null)
				return;

			mdiParent.UpdateMenuTarget();
			// set or clear the menu strip
			if (mdiParent.MenuTarget == null)
				return;
			// The document menu is kept while m_State reads Maximized and cleared otherwise.
			if(m_State == FormWindowState.Maximized)
				mdiParent.MenuTarget.SetMenu(m_Document);
			else
				mdiParent.MenuTarget.SetMenu(null);
		}

		// --------------------------------------------------------------------------------
		internal void OnClosed()
		{
			// notify window closing
			NUser32.SendMessage(mdiParent.Handle, (int)WinForm.Msgs.WM_MDIDESTROY, Handle, IntPtr.Zero);
		}

		// --------------------------------------------------------------------------------
		internal void ShowSystemMenu()
		{
			// frame present ?
			MdiContainer frame = Frame;
			// The system menu belongs to the MdiContainer found by Frame and is shown at the
			// cursor; without one nothing appears.
			if (frame == null)
				return;

			// show menu
			frame.m_Menu.Show(this, Control.MousePosition);
		}

		// --------------------------------------------------------------------------------
		internal void ActivateNextWindow()
		{
			// early fail
			if (mdiParent == null)
				return;

			// Activation moves forward through the container's windows.
			mdiParent.Container.NextWindow(true);
		}

		// --------------------------------------------------------------------------------
		internal void ShowWindow(IntPtr handle, bool show)
		{
			if (handle == IntPtr.Zero)
				return;

			// Only the WS_VISIBLE bit of GWL_STYLE is rewritten, so no show or hide processing
			// runs; suppressDepth lets WndProc drop the style-change messages that SetWindowLong
			// sends.
			suppressDepth++;

			long style = NUser32.GetWindowLong(handle, NUser32.GWL_STYLE);

			long newStyle;
			if (!show)
				newStyle = style & ~NUser32.WS_VISIBLE;
			else
				newStyle = style | NUser32.WS_VISIBLE;

			NUser32.SetWindowLong(handle, NUser32.GWL_STYLE, (IntPtr)newStyle);

			suppressDepth--;
		}

		// --------------------------------------------------------------------------------
		internal MdiContainer Frame
		{
			get
			{
				// we need the top level control to determine
				// if this document is maximized
				if (Parent == null || Parent.Parent == null)
					return null;

				// The parent is the MDI client, so the frame is the grandparent when it is an
				// MdiContainer; otherwise null.
				return Parent.Parent as MdiContainer;
			}
		}

		// --------------------------------------------------------------------------------
		internal void PaintFrame(Graphics g)
		{
		}

		// --------------------------------------------------------------------------------
		internal void AdjustStickyRect(ref Message m)
		{
			// get the window rect
			Nevron.Utility.NWin32.RECT r = (Nevron.Utility.NWin32.RECT)Marshal.PtrToStructure(m.LParam, typeof(Nevron.Utility.NWin32.RECT));
			// The proposed screen RECT from WM_SIZING is converted to MDI client coordinates,
			// snapped by the sticky manager, adjusted for the dragged edge, converted back and
			// written into LParam so the system uses the modified rectangle.
			Rectangle screenR = Rectangle.FromLTRB(r.left, r.top, r.right, r.bottom);
			Rectangle clientR = mdiParent.RectangleToClient(screenR);

			// get the stick bounds
			NStickyObjectManager sm = mdiParent.StickyManager;
			Rectangle bounds = sm.GetBounds(this, clientR);

			// apply formatte
			AdjustStickyEdges(ref bounds, m);

			// get the screen rect
			screenR = mdiParent.RectangleToScreen(bounds);

			// set the new window rect back
			r.left = screenR.Left;
			r.right = screenR.Right;
			r.top = screenR.Top;
			r.bottom = screenR.Bottom;
			Marshal.StructureToPtr(r, m.LParam, true);
		}

		// --------------------------------------------------------------------------------
		internal void MoveSticky(ref Message m)
		{
			// calculate the mouse shift
			Point mouse = Control.MousePosition;
			// Example: the window began at (100, 50) sized 200x150 and the mouse moved from (400,
			// 300) to (430, 290), so dx is 30, dy is -10 and the candidate rectangle is (130, 40,
			// 200, 150) before snapping.
			int dx = mouse.X - stickyMouseOrigin.X;
			int dy = mouse.Y - stickyMouseOrigin.Y;

			// calculate the new window rect
			Size size = stickyBounds.Size;
			Point pt = stickyBounds.Location;
			pt.Offset(dx, dy);
			Rectangle r = new Rectangle(pt, size);

			// calculate the new bounds
			Rectangle bounds = mdiParent.StickyManager.GetBounds(this, r);
			// Sticky bounds are in MDI client coordinates and are converted to screen coordinates
			// before they overwrite the proposed RECT.
			Rectangle screen = mdiParent.RectangleToScreen(bounds);

			// set the new window rect back
			Marshal.StructureToPtr(
					new Nevron.Utility.NWin32.RECT()
					{
						left = screen.Left,
						right = screen.Right,
						top = screen.Top,
						bottom = screen.Bottom,
					},
					m.LParam, true);
		}

		// --------------------------------------------------------------------------------
		internal void AdjustStickyEdges(ref Rectangle rect, Message m)
		{
			// early fail
			NStickyObjectManager sm = mdiParent.StickyManager;
			// With no stuck edges the rectangle is left as the sticky manager returned it.
			Edges edges = sm.StickedEdges;
			if (edges == Edges.None)
				return;

			// apply stick
			Size displacement = sm.StickedSize;
			// Dragging a left or top edge grows width or height by the displacement; dragging a
			// right or bottom edge shifts the origin by it and shrinks by the same amount, keeping
			// the far edge fixed. Example: WMSZ_RIGHT with width displacement 6 turns (10, 0, 100,
			// 50) into (16, 0, 94, 50), right still 110.
			int edge = m.WParam.ToInt32();
			switch (edge)
			{
				case WMSZ_LEFT:
					rect.Width += displacement.Width;
					break;
				case WMSZ_TOPLEFT:
					rect.Width += displacement.Width;
					rect.Height += displacement.Height;
					break;
				case WMSZ_BOTTOMLEFT:
					rect.Width += displacement.Width;
					rect.Y += displacement.Height;
					rect.Height -= displacement.Height;
					break;

				case WMSZ_RIGHT:
					rect.X += displacement.Width;
					rect.Width -=  displacement.Width;
					break;
				case WMSZ_TOPRIGHT:
					rect.X += displacement.Width;
					rect.Width -= displacement.Width;
					rect.Height += displacement.Height;
					break;
				case WMSZ_BOTTOMRIGHT:
					rect.X += displacement.Width;
					rect.Width -= displacement.Width;
					rect.Y += displacement.Height;
					rect.Height -= displacement.Height;
					break;

				case WMSZ_TOP:
					rect.Height += displacement.Height;
					break;
				case WMSZ_BOTTOM:
					rect.Y += displacement.Height;
					rect.Height -= displacement.Height;
					break;
			}
		}

		// --------------------------------------------------------------------------------
		private void OnPaletteChanged(NPalette Palette, PaletteChangeEventArgs e)
		{
			// Any value change in the current palette is re-applied to the frame and child
			// controls.
			ApplyPalette(null);
		}

		// --------------------------------------------------------------------------------
		public FormWindowState WindowState
		{
			set
			{
				// early fail if update not needed
				if (m_State == value)
					return;

				// Before a handle exists the state is only stored; OnHandleCreated applies a
				// non-Normal state once the window is created.
				m_State = value;

				// is instance created ?
				if (!IsHandleCreated)
					return;

				ApplyWindowState();
			}
			get{return m_State;}
		}

		// --------------------------------------------------------------------------------
		public override string Text
		{
			set
			{
				base.Text = value;

				// is window initialized ?
				if (m_Controller == null || !m_Controller.IsHooked || !IsHandleCreated)
					return;

				// The caption cache is rebuilt only while hooked, with a handle and an appearance
				// that is present and not disposed.
				if (CurrentFrameAppearance == null || CurrentFrameAppearance.IsDisposed)
					return;

				m_Controller.UpdateCache();
				InvalidateFrame();
			}

			get
			{
				return base.Text;
			}
		}

		// --------------------------------------------------------------------------------
		internal bool Sticky
		{
			get
			{
				// early fail
				if (mdiParent == null)
					return false;

				// Sticky behavior follows the parent's StickyChildren setting and is off while
				// unattached.
				return mdiParent.StickyChildren;
			}
		}
	}
}
