/*
 * Implements a panel control that draws a palette-driven border and background fill and can scroll
 * its child controls with its own scroll logic. Palette changes flow through ApplyPalette, which
 * pushes the palette to child controls, recomputes the fill colors and refreshes the border. When
 * AutoScroll is on, layout runs ForceScrollUpdate, which measures the content from child bounds,
 * decides which bars are needed and writes range, page and position to the native scrollbars.
 * ScrollOffset, the negated scroll position, is shared by DisplayRectangle, CalculateScrollSize
 * and the resize and shrink handlers. Non-client messages go to the PanelController field, which
 * draws the border and scrollbars. Scroll moves are applied with ScrollWindowEx, followed by a
 * reflective bounds refresh of each child.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

using Nevron.Utility;
using Nevron.UI;
using System.Drawing.Design;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// A panel control with palette, border, fill and scrolling support.
	/// </summary>
	[
    Designer(typeof(PanelDesigner)),
    ToolboxBitmap(typeof(NUIPanel), "Resources.ToolboxBitmaps.NUIPanel.bmp"),
	]
	public partial class NUIPanel : NControl, 
		INScrollableControl,
		Nevron.UI.INUIElementHost,
		INControlBorderProvider,
		INPaletteProvider
	{
		#region Win32 Constants

		/// <summary>
		/// Standard Win32 message, style, scrollbar and ScrollWindowEx flag values used by WndProc,
		/// CreateParams, SetScrollInfo and ScrollClientArea.
		/// </summary>
		private const int WM_SIZE = 0x0005;
		private const int WM_NCCALCSIZE = 0x0083;
		private const int WM_NCPAINT = 0x0085;
		private const int WM_HSCROLL = 0x0114;
		private const int WM_VSCROLL = 0x0115;

		private const int WS_HSCROLL = 0x00100000;
		private const int WS_VSCROLL = 0x00200000;

		private const int SB_HORZ = 0;
		private const int SB_VERT = 1;

		private const int SIF_RANGE = 0x0001;
		private const int SIF_PAGE = 0x0002;
		private const int SIF_POS = 0x0004;
		private const int SIF_DISABLENOSCROLL = 0x0010;

		private const int SW_SCROLLCHILDREN = 0x0001;
		private const int SW_INVALIDATE = 0x0002;
		private const int SW_ERASE = 0x0004;
		#endregion

		#region FilledControl

		/// <summary>
		/// Background fill description; its colors are reset from the palette in InitDefaultColors,
		/// and any property change invalidates the panel.
		/// </summary>
		internal NFillInfo				FillSettings;
		#endregion

		#region Scrolling

		/// <summary>
		/// Extra space added after the farthest child when computing ScrollSize; kept non-negative
		/// by the ScrollMargin setter.
		/// </summary>
		internal Size					ScrollMarginValue;
		/// <summary>
		/// Lower bound for ScrollSize on each axis; kept non-negative by the MinScrollSize setter.
		/// </summary>
		internal Size					MinScrollSizeValue;
		internal bool					AutoScrollEnabled;
		internal NPadding				ClientPaddingValue;
		[NonSerialized]
		internal NScrollInfo			HScrollInfo;
		[NonSerialized]
		internal NScrollInfo			VScrollInfo;
		[NonSerialized]
		internal Size					ScrollSize;
		[NonSerialized]
		internal Size					ScrollOffset;
		[NonSerialized]
		internal Size					LastSize;
		[NonSerialized]
		internal bool					IsDisposing;
		[NonSerialized]
		internal bool					IsLayoutPending;
		[NonSerialized]
		internal bool					IsScrollUpdating;
		#endregion

		#region Palette And Border

		[NonSerialized]
		internal NPalette				m_Palette;
		[NonSerialized]
		internal NControlBorder			BorderManager;
		[NonSerialized]
		internal NTextBoxNativeHost		PanelController;
		[NonSerialized]
		internal NScrollBarElementRenderer	ScrollBarRendererOverride;
		#endregion

		#region Construction
		public NUIPanel()
		{
			// License check runs before any state is built, so a failure leaves no partial setup.
			NUIManager.ValidateLicense(GetType(), EditionType.Professional);

            // repaint the whole control when it gets resized
            SetStyle(ControlStyles.ResizeRedraw, true);

			ClientPaddingValue = new NPadding();
			// Links the padding back to this panel so its changes can reach the control.
			ClientPaddingValue.UpdateReferences(this);

			// Init palette
			m_Palette = new NUIPalette();
			// Any later change inside the palette reruns ApplyPalette through OnPaletteChanged.
			m_Palette.PaletteChanged += new PaletteChangeEventHandler(OnPaletteChanged);
			
			AutoScrollEnabled = false;

			// create control border
			BorderManager = new NControlBorder(this);

			// create scrollers
			PanelController = new PanelController(this);
			
			HScrollInfo = new NHScrollInfo();
			VScrollInfo = new NVScrollInfo();
			// Both scroll infos point back to this panel, which they use to reach its scroll
			// methods.
			HScrollInfo.m_Parent = VScrollInfo.m_Parent = this;

			// Init fields
			ScrollMarginValue = Size.Empty;
			MinScrollSizeValue = Size.Empty;
			FillSettings = new NFillInfo();
			// Subscribed after the fill object is created so every later fill change repaints the
			// panel.
			FillSettings.PropertyChanged += new NPropertyChangedEventHandler(OnFillInfoChanged);

			// Runs once so children, fill colors and border all take the initial palette before
			// the control is shown.
			ApplyPalette(null);
		}
		#endregion

		#region UI Management

		/// <summary>
		/// Applies the specified palette to the control and its child controls.
		/// </summary>
		/// <param name="palette">The palette to copy, or null to reapply the current one</param>
		public virtual void ApplyPalette(NPalette palette)
		{
			// The palette passed in is copied into the current instance rather than replacing it,
			// so the PaletteChanged subscription stays on the same object.
			NPalette effectivePalette = Palette;
			// apply effective palette
			if (palette != null)
			{
				effectivePalette.Copy(palette);
			}

			// update child controls
			NUIManager.UpdateChildControls(this, effectivePalette);
			
			// update all controls within the control
			InitDefaultColors();
			// Order matters: fill colors are refreshed before the border update and the final
			// invalidate, which also repaints every child.
			BorderManager.Update();

			Invalidate(true);
		}
		#endregion
		
		#region Palette Related

		/// <summary>
		/// Gets or sets the NPalette used to render the control
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Gets or sets the NPalette used to render the control."),
		]
		public virtual NPalette Palette
		{
			get
			{
				return m_Palette;
			}
			// The inheritance setting belongs to the panel, not the assigned palette, so it
			// carries over. The new palette is hooked to OnPaletteChanged and is passed on to child
			// controls here.
			set
			{
				if (value == null)
					throw new ArgumentException("You may not assign null as Palette.");

				// save palette inheritance
				value.m_PaletteInheritance = m_Palette.m_PaletteInheritance;
				// set palette
				m_Palette.PaletteChanged -= new PaletteChangeEventHandler(OnPaletteChanged);
				m_Palette = value;
				m_Palette.PaletteChanged += new PaletteChangeEventHandler(OnPaletteChanged);

				ApplyPalette(null);
			}
		}
		/// <summary>
		/// Specifies the which Palette value will be applied on a higher level Palette change
		/// </summary>
		[
		Description("Gets or sets a value which Palette value will be applied on a higher level Palette change."),
		DefaultValue(PaletteInheritance.All)
		]
		public PaletteInheritance PaletteInheritance
		{
			get
			{
				// Stored on the palette itself; the Palette setter copies it onto a newly assigned
				// palette so the setting survives replacement.
				return Palette.m_PaletteInheritance;
			}
			set
			{
				Palette.m_PaletteInheritance = value;
			}
		}

		/// <summary>
		/// Used by the NPropertyPage to determine if the Palette property should be serializetd
		/// </summary>
		/// <returns>True if the Palette property should be serialized</returns>
		[Nevron.Utility.NObfuscatorVisible(false)]
		private bool ShouldSerializePalette()
		{
			// Lets the palette decide whether it differs from its defaults.
			return m_Palette.ShouldSerialize();
		}

		protected virtual void OnPaletteChanged(NPalette Palette, PaletteChangeEventArgs e)
		{
			// Any change in the palette is reapplied as a whole, with null so nothing is copied
			// over it.
			ApplyPalette(null);
		}

		protected virtual void InitDefaultColors()
		{
			// Plain fill uses the control color, and the two gradient colors come from the light
			// and dark variants, so the fill follows palette switches.
			FillSettings.fallbackColor = m_Palette.m_ColorTable.m_Control.Color;
			FillSettings.gradient1Override = m_Palette.m_ColorTable.m_ControlLight.Color;
			FillSettings.gradient2Override = m_Palette.m_ColorTable.m_ControlDark.Color;
		}

		#endregion

		#region Border Related

		/// <summary>
		/// Gets control border
		/// </summary>
		[
		Description("Gets the NControlBorder object that manages the border around the control."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public NControlBorder Border
		{
			get{return BorderManager;}
		}
		/// <summary>
		/// Whether the Border property should be serialized
		/// </summary>
		/// <returns>True if the property should be serialized, false otherwise</returns>
		[Nevron.Utility.NObfuscatorVisible(false)]
		private bool ShouldSerializeBorder()
		{
			return NUISystem.ShouldSerializeObject(BorderManager);
		}
		/// <summary>
		/// Updates the control border.
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public virtual void UpdateBorder()
		{
			// Before the handle exists there is no non-client area to recompute, so the call is a
			// no-op.
			bool created = IsHandleCreated;

			// do not invalidate if not created
			if (!created)
				return;

			// use SetBoundsCore to invalidate the non client area. This is because
			// this is the only way to resend WM_NCCALCSIZE message which will force
			// the non-client to be recalculated, and then invalidated.
			this.SetBoundsCore(Left, Top, Width, Height, BoundsSpecified.All);
			Nevron.Utility.NUser32.SendNCCalcSize(Handle);
		}

        /// <summary>
        /// Gets the width of the control border in pixels.
        /// </summary>
        [
        Browsable(false)
        ]
        public virtual int BorderWidth
        {
            get
            {
                // With no border object yet, the border takes no space.
                if (BorderManager == null)
                    return 0;

                BorderStyle3D borderStyle3D = BorderManager.BorderStyle;
                // A None style still resolves to DefaultBorderStyle, which is never None, so None
                // yields 1 pixel here.
                if (borderStyle3D == BorderStyle3D.None)
                    borderStyle3D = DefaultBorderStyle;

                // Pixel thickness per style, for example Sunken gives 1, SunkenOuter gives 2 and
                // Double gives 4; unlisted styles give 0.
                switch (borderStyle3D)
                {
                    case BorderStyle3D.Bump:
                    case BorderStyle3D.Etched:
                    case BorderStyle3D.Raised:
                    case BorderStyle3D.Sunken:
                    case BorderStyle3D.Single:
                        return 1;

                    case BorderStyle3D.RaisedOuter:
                    case BorderStyle3D.SunkenOuter:
                    case BorderStyle3D.SunkenInnerRaisedOuter:
                    case BorderStyle3D.RaisedInnerSunkenOuter:
                        return 2;

                    case BorderStyle3D.Double:
                        return 4;

                    default:
                        return 0;
                }
            }
        }
		/// <summary>
		/// Gets whether to display the border hot.
		/// </summary>
		[
		Browsable(false)
		]
		public bool IsBorderHot
		{
			// Always true, so the border is always drawn in its hot state.
			get{return true;}
		}
		/// <summary>
		/// Gets the default border style.
		/// </summary>
		[
		Browsable(false)
		]
		public virtual BorderStyle3D DefaultBorderStyle
		{
			get
			{
				ColorScheme colorScheme = m_Palette.m_ColorScheme;
				// Sunken only for the WindowsDefault scheme with the palette's m_bXPStyle flag
				// off; every other combination gives Raised.
				if (colorScheme == ColorScheme.WindowsDefault)
				{
					if (!m_Palette.m_bXPStyle)
						return BorderStyle3D.Sunken;
				}

				return BorderStyle3D.Raised;
			}
		}
		/// <summary>
		/// Gets the associated border color.
		/// </summary>
		[Browsable(false)]
		public Color DefaultBaseBorderColor
		{
			get
			{
				// Same color InitDefaultColors uses as the plain fill color.
				return m_Palette.m_ColorTable.m_Control.Color;
			}
		}
		#endregion

		#region Scroll Related

		#region INScrollableControl Members

		#region Scrolling

		/// <summary>
		/// Whether a horizontal scrollbar is needed
		/// </summary>
		bool INScrollableControl.HScroll
		{
			get
			{
				return NControlHelper.HScroll(this);
			}
		}
		/// <summary>
		/// Whether a vertical scrollbar is needed
		/// </summary>
		bool INScrollableControl.VScroll
		{
			get
			{
				return NControlHelper.VScroll(this);
			}
		}
		/// <summary>
		/// Gets the window rectangle
		/// </summary>
		Rectangle INScrollableControl.WindowRect
		{
			get
			{
				// The window rectangle is moved to the origin so the scroller gets only its size
				// in window-relative coordinates.
				Rectangle windowRect = NControlHelper.GetWindowRect(this);
				return new Rectangle(0, 0, windowRect.Width, windowRect.Height);
			}
		}
		/// <summary>
		/// Allow the scroller to delegate calls to the UI panel
		/// </summary>
		/// <param name="m"></param>
		void INScrollableControl.BaseWindowProc(ref Message m)
		{
			// Lets the scroller hand a message to the base window procedure without passing
			// through this class's WndProc again.
			base.WndProc(ref m);
		}
		#endregion

		#region Drawing

		/// <summary>
		/// Supplies the panel with the renderer. We incorporate this
		/// interface here to minimize resource consumption.
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public NScrollBarElementRenderer ScrollBarRenderer
		{
			get
			{
				// An explicit override wins over the palette-based choice.
				if (ScrollBarRendererOverride != null)
					return ScrollBarRendererOverride;

				// either WindowsDefault or Custom
				NPalette palette = Palette;
				NScrollBarElementRenderer renderer = null;
				ColorScheme colorScheme = palette.m_ColorScheme;
				// WindowsDefault picks between the two system-style renderers by m_bXPStyle;
				// custom schemes use the palette renderer unless the blend style is Office2003.
				if (colorScheme == ColorScheme.WindowsDefault)
					renderer = palette.m_bXPStyle ? NScrollBarElementRenderer.XPStyleRenderer : NScrollBarElementRenderer.StandardStyleRenderer;
				else
				{
					if (palette.BlendStyle != BlendStyle.Office2003)
						renderer = NScrollBarElementRenderer.PaletteStyleRenderer;
					else renderer = NScrollBarElementRenderer.Office2003;
				}

				if (renderer != null)
					renderer.m_Palette = palette;

				return renderer;
			}
			set
			{
				ScrollBarRendererOverride = value;

                if (IsHandleCreated)
                {
                    // Resending WM_NCCALCSIZE makes the frame and scrollbars be measured and drawn
                    // with the new renderer.
                    NUser32.SendNCCalcSize(Handle);
                }
			}
		}
		#endregion

		#region Update
		/// <summary>
		/// Repaints the scrollbars of the panel.
		/// </summary>
		public virtual void UpdateScrollBars()
		{
			PanelController.PaintScrollBars();
		}
		#endregion

		#endregion

		#region INScrollbar Members
		bool INScrollableControl.UseCustomScrollBars
		{
			get
			{
				// panel does not support custom scrollbars
				return false;
			}
			// Custom scrollbars are not supported, so assignments are ignored.
			set
			{
				
			}
		}
		#endregion

		#region Scroll Properties

		[
		Description("Gets or sets a value indicating whether the control will automatically display scrollbars.")
		]
		public virtual bool AutoScroll
		{
			get
			{
				return AutoScrollEnabled;
			}
			set
			{
				// Unchanged values return early so the frame is not rebuilt for nothing.
				if (AutoScrollEnabled == value)
					return;

				AutoScrollEnabled = value;
				// Turning auto-scroll on or off changes whether CreateParams adds scroll styles,
				// so the frame has to be rebuilt.
				RefreshFrame();
			}
		}

		[
		Description("Gets the object containing horizontal properties."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public NScrollInfo HScroll
		{
			get
			{
				return HScrollInfo;
			}
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Gets the object containing vertical properties.")
		]
		public NScrollInfo VScroll
		{
			get
			{
				return VScrollInfo;
			}
		}

		[
		Description("Gets or sets the minimum scroll size.")
		]
		public Size MinScrollSize
		{
			get
			{
				return MinScrollSizeValue;
			}
			set
			{
				// Negative components clamp to 0, so (-5, 20) is stored as (0, 20); an equal
				// result returns without refreshing.
				value.Width = Math.Max(0, value.Width);
				value.Height = Math.Max(0, value.Height);
				if (MinScrollSizeValue == value)
					return;

				MinScrollSizeValue = value;
				RefreshFrame();
			}
		}

		[
		Description("Gets or sets the scroll margin. That is the offset from the scrollbars.")
		]
		public Size ScrollMargin
		{
			get
			{
				return ScrollMarginValue;
			}
			set
			{
				// Same clamping as MinScrollSize, so the margin can only enlarge the scroll area.
				value.Width = Math.Max(0, value.Width);
				value.Height = Math.Max(0, value.Height);
				if (ScrollMarginValue == value)
					return;

				ScrollMarginValue = value;
				RefreshFrame();
			}
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Gets the NPadding attribute which specified the internal client padding.")
		]
		public NPadding ClientPadding
		{
			get
			{
				return ClientPaddingValue;
			}
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Gets the object which controls the filling of the panel.")
		]
		public NFillInfo FillInfo
		{
			get
			{
				return FillSettings;
			}
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public virtual Point ClientMouse
		{
			get
			{
				if (IsDisposed || !Visible)
					return Point.Empty;

				// Mouse position in client coordinates shifted by the border width, for example
				// (10, 5) with a 1-pixel border becomes (11, 6).
				Point point = PointToClient(Control.MousePosition);
				int borderWidth = BorderWidth;
				point.X += borderWidth;
				point.Y += borderWidth;

				// In right-to-left layout the vertical bar sits on the left, so its width is added
				// as well.
				if (RightToLeft == RightToLeft.Yes && NControlHelper.VScroll(this))
					point.X += ((NBoundableElement)PanelController.m_VScrollBar).Width;

				return point;
			}
		}

		public override Rectangle DisplayRectangle
		{
			get
			{
				Rectangle rect = ClientRectangle;
				// Without auto-scroll, or before the controller exists, the display area is just
				// the client area minus padding.
				if (PanelController == null || !AutoScrollEnabled)
					return NLayoutHelper.DeflateRect(rect, ClientPaddingValue);

				// Recomputing the scroll size here keeps the layout rectangle in step with the
				// children even before ForceScrollUpdate runs.
				UpdateScrollSize();
				// The rectangle grows to the full content extent, for example client 300 wide with
				// ScrollSize 400 gives 400.
				rect.Width = Math.Max(ScrollSize.Width, rect.Width);
				rect.Height = Math.Max(ScrollSize.Height, rect.Height);
				rect = NLayoutHelper.DeflateRect(rect, ClientPaddingValue);

				// The offset is zero or negative, so scrolling right by 40 moves the layout origin
				// to X = -40 and children are laid out relative to that.
				if (HScrollInfo.IsVisible())
					rect.X += ScrollOffset.Width;
				if (VScrollInfo.Visible)
					rect.Y += ScrollOffset.Height;

				return rect;
			}
		}

		protected virtual bool ShouldSerializeAutoScroll()
		{
			return AutoScrollEnabled;
		}
		protected virtual bool ShouldSerializeHScroll()
		{
			return NUISystem.ShouldSerializeObject(HScrollInfo);
		}
		protected virtual bool ShouldSerializeVScroll()
		{
			return NUISystem.ShouldSerializeObject(VScrollInfo);
		}
		protected virtual bool ShouldSerializeMinScrollSize()
		{
			// Empty sizes are the default and are not written out.
			return !MinScrollSizeValue.IsEmpty;
		}
		protected virtual bool ShouldSerializeScrollMargin()
		{
			return !ScrollMarginValue.IsEmpty;
		}
		protected virtual bool ShouldSerializeClientPadding()
		{
			return NUISystem.ShouldSerializeObject(ClientPaddingValue);
		}
		protected virtual bool ShouldSerializeFillInfo()
		{
			return NUISystem.ShouldSerializeObject(FillSettings);
		}
		#endregion

		#region Scroll Implementation

		protected virtual Size CalculateScrollSize()
		{
			// Width and height are the farthest right and bottom edge among visible, undocked
			// children.
			Rectangle clientRect = ClientRectangle;
			int width = 0;
			int height = 0;

			Control.ControlCollection controls = Controls;
			int count = controls.Count;
			for (int i = 0; i < count; i++)
			{
				Control control = controls[i];
				if (!control.Visible)
					continue;

				switch (control.Dock)
				{
					case DockStyle.Fill:
					case DockStyle.Left:
					case DockStyle.Right:
					case DockStyle.Top:
					case DockStyle.Bottom:
						// Docked children fit themselves to the client area and never extend the
						// scrollable extent.
						continue;
				}

				int controlWidth;
				int controlHeight;
				AnchorStyles anchor = control.Anchor;

				// A child anchored to both left and right stretches with the panel, so it counts
				// as the client width rather than its own right edge.
				if ((anchor & AnchorStyles.Left) == AnchorStyles.Left && (anchor & AnchorStyles.Right) == AnchorStyles.Right)
					controlWidth = clientRect.Width;
				else
					controlWidth = control.Right;

				if ((anchor & AnchorStyles.Top) == AnchorStyles.Top && (anchor & AnchorStyles.Bottom) == AnchorStyles.Bottom)
					controlHeight = clientRect.Height;
				else
					controlHeight = control.Bottom;

				width = Math.Max(width, controlWidth);
				height = Math.Max(height, controlHeight);
			}

			// Children already moved by scrolling report smaller Right and Bottom values, so the
			// magnitude of the offset is added back, for example Right 300 at offset -40 gives
			// 340.
			if (!ScrollOffset.IsEmpty)
			{
				width += Math.Abs(ScrollOffset.Width);
				height += Math.Abs(ScrollOffset.Height);
			}

			// Margin comes next and the minimum size last, for example extent (340, 150) with
			// margin (10, 10) and minimum (400, 0) gives (400, 160).
			width += ScrollMarginValue.Width;
			height += ScrollMarginValue.Height;

			width = Math.Max(MinScrollSizeValue.Width, width);
			height = Math.Max(MinScrollSizeValue.Height, height);

			return new Size(width, height);
		}

		protected virtual void UpdateScrollState()
		{
			// Uses the client area as it will be once bars appear or disappear, not the current
			// one.
			Rectangle clientRect = GetClientRectangle();
			Size scrollSize = ScrollSize;

			// A bar is needed only when the content is larger than the space; Max is size minus
			// one because the native range includes both ends, so 400 pixels map to 0..399.
			HScrollInfo.m_bNeeded = scrollSize.Width > clientRect.Width;
			HScrollInfo.m_Max = scrollSize.Width - 1;
			VScrollInfo.m_bNeeded = scrollSize.Height > clientRect.Height;
			VScrollInfo.m_Max = scrollSize.Height - 1;

			// Reapplies CreateParams so the native window gains or drops the WS_HSCROLL and
			// WS_VSCROLL styles to match the new state.
			UpdateStyles();
		}

		protected virtual void SetScrollInfo(bool paintScrolls)
		{
			Rectangle clientRect = ClientRectangle;
			IntPtr handle = Handle;

			if (HScrollInfo.IsVisible())
			{
				// The page equals the visible width, so with Max 399 and a 300-pixel page the
				// position runs 0..100.
				HScrollInfo.m_Page = clientRect.Width;
				// The content shift is the negated position, which DisplayRectangle and
				// CalculateScrollSize read back.
				ScrollOffset.Width = -HScrollInfo.m_Value;

				NWin32.SCROLLINFO info = new NWin32.SCROLLINFO();
				info.cbSize = Marshal.SizeOf(info);
				// SIF_DISABLENOSCROLL makes the native bar disable rather than hide when the range
				// fits the page.
				info.fMask = SIF_RANGE | SIF_PAGE | SIF_POS | SIF_DISABLENOSCROLL;
				info.nMin = HScrollInfo.m_Min;
				info.nMax = HScrollInfo.m_Max;
				info.nPage = HScrollInfo.m_Page;
				info.nPos = HScrollInfo.m_Value;
				// Passes false for redraw; the bars are drawn by the controller below when
				// paintScrolls is set.
				NUser32.SetScrollInfo(handle, SB_HORZ, ref info, false);
			}

			if (VScrollInfo.IsVisible())
			{
				VScrollInfo.m_Page = clientRect.Height;
				ScrollOffset.Height = -VScrollInfo.m_Value;

				NWin32.SCROLLINFO info = new NWin32.SCROLLINFO();
				info.cbSize = Marshal.SizeOf(info);
				info.fMask = SIF_RANGE | SIF_PAGE | SIF_POS | SIF_DISABLENOSCROLL;
				info.nMin = VScrollInfo.m_Min;
				info.nMax = VScrollInfo.m_Max;
				info.nPage = VScrollInfo.m_Page;
				info.nPos = VScrollInfo.m_Value;
				NUser32.SetScrollInfo(handle, SB_VERT, ref info, false);
			}

			if (paintScrolls)
				PanelController.PaintScrollBars();
		}

		protected virtual void OnScrollSizeChanged(Size old)
		{
			Size scrollSize = ScrollSize;
			// Only shrinkage is handled: if the width drops from 500 to 420, dx is 80, a value of
			// 100 becomes 20 and an offset of -100 becomes -20.
			int dx = Math.Max(0, old.Width - scrollSize.Width);
			int dy = Math.Max(0, old.Height - scrollSize.Height);

			// Values are clamped at 0 and offsets at 0 separately, so neither scrolls past the
			// start.
			HScrollInfo.m_Value -= dx;
			HScrollInfo.m_Value = Math.Max(0, HScrollInfo.m_Value);
			VScrollInfo.m_Value -= dy;
			VScrollInfo.m_Value = Math.Max(0, VScrollInfo.m_Value);

			Size oldOffset = ScrollOffset;
			ScrollOffset.Width += dx;
			ScrollOffset.Height += dy;
			ScrollOffset.Width = Math.Min(0, ScrollOffset.Width);
			ScrollOffset.Height = Math.Min(0, ScrollOffset.Height);

			// Moves the client area by the actual offset change, 80 pixels in the example, so the
			// content scrolls back to fill the space.
			ScrollClientArea(ScrollOffset.Width - oldOffset.Width, ScrollOffset.Height - oldOffset.Height);
		}

		protected void UpdateScrollSize()
		{
			Size old = ScrollSize;
			ScrollSize = CalculateScrollSize();
			// OnScrollSizeChanged fires only when the extent changes.
			if (old != ScrollSize)
				OnScrollSizeChanged(old);
		}

		protected Rectangle GetClientRectangle()
		{
			Rectangle rect = ClientRectangle;
			Size scrollSize = ScrollSize;

			// Content wider than the client while the horizontal bar is not yet needed but marked
			// visible reserves the bar height in advance.
			if (scrollSize.Width > rect.Width)
			{
				if (!HScrollInfo.m_bNeeded && HScrollInfo.m_bVisible)
					rect.Height -= SystemInformation.HorizontalScrollBarHeight;
			}
			else if (((NVisualElement)PanelController.m_HScrollBar).Visible)
			{
				rect.Height += SystemInformation.HorizontalScrollBarHeight;
			}

			if (scrollSize.Height > rect.Height)
			{
				// Same rule for the vertical bar, trading width instead of height.
				if (!VScrollInfo.m_bNeeded && VScrollInfo.m_bVisible)
					rect.Width -= SystemInformation.VerticalScrollBarWidth;
			}
			else if (((NVisualElement)PanelController.m_VScrollBar).Visible)
			{
				rect.Width += SystemInformation.VerticalScrollBarWidth;
			}

			return rect;
		}

		protected void ForceScrollUpdate(bool paintScrolls)
		{
			// Order matters: UpdateScrollState reads the new ScrollSize, and SetScrollInfo reads
			// the m_Max and visibility it sets.
			UpdateScrollSize();
			UpdateScrollState();
			SetScrollInfo(paintScrolls);
		}

		internal void RefreshFrame()
		{
			bool created = IsHandleCreated;
			// With auto-scroll on, layout reruns the whole scroll update through OnLayout;
			// otherwise only the window styles are reapplied.
			if (AutoScrollEnabled && created)
				PerformLayout();
			else if (created)
				UpdateStyles();

			if (created)
				NUser32.SendNCCalcSize(Handle);
		}

		internal void RequestScrollValue(NScrollInfo si, int val)
		{
			// Requests on a hidden axis are ignored.
			if (!si.IsVisible())
				return;

			// The value is routed through the matching scrollbar element as a thumb-position
			// update instead of being written to the scroll info directly.
			NValueUpdateEventArgs args = new NValueUpdateEventArgs(ValueUpdateCode.ThumbPosition, val);
			NScrollBarElement scrollBar;
			if (si.m_Orientation == System.Windows.Forms.Orientation.Horizontal)
				scrollBar = PanelController.m_HScrollBar;
			else
				scrollBar = PanelController.m_VScrollBar;

			((NRangeElement)scrollBar).RequestValueUpdate(args);
		}

		internal void UpdateLayoutPlaceholder()
		{
		}

		internal void RefreshScrollBars()
		{
			if (!IsHandleCreated)
				return;

			PanelController.PaintScrollBars();
		}

		internal void ScrollClientArea(int x, int y)
		{
			// Hidden axes never move, and a move of zero on both axes does nothing.
			x = HScrollInfo.IsVisible() ? x : 0;
			y = VScrollInfo.IsVisible() ? y : 0;
			if (x == 0 && y == 0)
				return;

			Rectangle clientRect = ClientRectangle;
			NWin32.RECT scrollRect = NLayoutHelper.RectFromRectangle(clientRect);
			NWin32.RECT clipRect = NLayoutHelper.RectFromRectangle(clientRect);
			// Scrolls the whole client area including child windows, then invalidates and erases
			// the uncovered strip so it is repainted.
			NUser32.ScrollWindowEx(Handle, x, y, IntPtr.Zero, ref scrollRect, IntPtr.Zero, ref clipRect, SW_SCROLLCHILDREN | SW_INVALIDATE | SW_ERASE);

			// The native move changed the child windows behind the controls' backs, so their
			// managed bounds are refreshed afterward.
			UpdateChildBounds();
		}

		internal void UpdateChildBounds()
		{
			Control.ControlCollection controls = Controls;
			int count = controls.Count;

			// Looks up the parameterless, possibly non-public UpdateBounds on Control, which makes
			// a control reread its bounds from its window.
			MethodInfo updateBounds = typeof(Control).GetMethod(
				"UpdateBounds",
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null,
				new Type[0],
				null);

			for (int i = 0; i < count; i++)
			{
				Control control = controls[i];
				// Only visible children with a window can be refreshed from a native position.
				if (control.Visible && control.IsHandleCreated)
					updateBounds.Invoke(control, null);
			}
		}

		internal void AdjustScrollOnResize()
		{
			Size size = Size;
			// Growth only: if the width goes from 300 to 350, dx is 50 and a value of 30 drops to
			// 0.
			int dx = Math.Max(0, size.Width - LastSize.Width);
			int dy = Math.Max(0, size.Height - LastSize.Height);

			HScrollInfo.m_Value -= dx;
			HScrollInfo.m_Value = Math.Max(0, HScrollInfo.m_Value);
			VScrollInfo.m_Value -= dy;
			VScrollInfo.m_Value = Math.Max(0, VScrollInfo.m_Value);

			Size oldOffset = ScrollOffset;
			ScrollOffset.Width += dx;
			ScrollOffset.Height += dy;
			// The offset moves toward zero by the growth and is clamped there, so an offset of -30
			// plus 50 becomes 0 and the content scrolls 30 pixels back.
			ScrollOffset.Width = Math.Min(0, ScrollOffset.Width);
			ScrollOffset.Height = Math.Min(0, ScrollOffset.Height);

			int scrollX = ScrollOffset.Width - oldOffset.Width;
			int scrollY = ScrollOffset.Height - oldOffset.Height;
			// No move means no call, avoiding a needless ScrollWindowEx and child bounds refresh.
			if (scrollX == 0 && scrollY == 0)
				return;

			ScrollClientArea(scrollX, scrollY);
		}
		#endregion

		#endregion

		#region Overrides

		public override void OnAttributePropertyChanged(string attributeFullName, string propertyName)
		{
			base.OnAttributePropertyChanged(attributeFullName, propertyName);
			// Any attribute change may affect sizes, so layout runs again.
			PerformLayout();
		}

		protected override void Dispose(bool disposing)
		{
			// Set before anything else so messages arriving during base disposal are handed
			// straight to the default procedure.
			IsDisposing = true;
			if (disposing && m_Palette != null)
				m_Palette.Dispose();

			base.Dispose(disposing);
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// Without auto-scroll the styles are left as the base produced them.
				if (!AutoScrollEnabled)
					return cp;

				// Scroll styles follow the scroll info visibility, so UpdateStyles toggles the
				// native bars.
				if (HScrollInfo.IsVisible())
					cp.Style |= WS_HSCROLL;
				else
					cp.Style &= ~WS_HSCROLL;

				if (VScrollInfo.IsVisible())
					cp.Style |= WS_VSCROLL;
				else
					cp.Style &= ~WS_VSCROLL;

				return cp;
			}
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			// Each child added later takes the panel's palette immediately.
			NUIManager.ApplyPalette(e.Control, Palette, false);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			// The controller gets the handle before base raises HandleCreated, so handlers of that
			// event already find it set.
			PanelController.m_Handle = Handle;
			base.OnHandleCreated(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (!AutoScrollEnabled)
				return;

			// First full scroll computation with painting once the control loads.
			ForceScrollUpdate(true);
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			// Controller timers are stopped and its handle cleared before the window goes away.
			NTimerManager.Instance.StopAll((INTimerCallBack)PanelController);
			PanelController.m_Handle = IntPtr.Zero;
			base.OnHandleDestroyed(e);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			if (IsDisposing)
				return;

			base.OnEnabledChanged(e);
			// Accessing Handle is skipped while disposing; WM_NCPAINT with a region of 1 repaints
			// the whole frame in the new enabled state.
			NUser32.SendMessage(Handle, WM_NCPAINT, 1, 0);
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			base.OnPaintBackground(pevent);
			if (!FillSettings.drawEnabled)
				return;

			Graphics g = pevent.Graphics;
			// Padding is added back so the fill covers the padded area too, and it scrolls with
			// the content since DisplayRectangle includes the offset.
			Rectangle bounds = NLayoutHelper.InflateRect(DisplayRectangle, ClientPaddingValue);

			if (FillSettings.m_FillStyle == FillStyle.SegmentedImage)
			{
				FillSettings.segmentedImageValue.Paint(g, bounds, ImageSegment.All);
				return;
			}

			// Other fill styles enlarge the area by one pixel per side before building the brush,
			// and a null brush skips painting.
			bounds.Inflate(1, 1);
			Brush brush = FillSettings.CreateBrush(bounds, 0, RoundingEdges.None);
			if (brush == null)
				return;

			g.FillRectangle(brush, bounds);
			brush.Dispose();
		}

		protected override void OnResize(EventArgs e)
		{
			// Runs before LastSize is updated so the growth since the previous resize can be
			// measured.
			AdjustScrollOnResize();
			base.OnResize(e);
			LastSize = Size;
		}

		protected override void OnRightToLeftChanged(EventArgs e)
		{
			base.OnRightToLeftChanged(e);
			// A direction change moves the vertical bar side, so the frame is rebuilt.
			RefreshFrame();
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			// Without auto-scroll, or before a handle exists, scroll info is not touched because
			// SetScrollInfo reads Handle.
			if (!AutoScrollEnabled || !IsHandleCreated)
			{
				base.OnLayout(levent);
				return;
			}

			// Scroll state is brought up to date first, base layout then uses the new
			// DisplayRectangle, and the bars are painted last.
			ForceScrollUpdate(false);
			base.OnLayout(levent);
			PanelController.PaintScrollBars();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			if (AutoScrollEnabled)
			{
				// Delta is used directly in pixels, so a wheel notch of +120 moves the position up
				// by 120; vertical scrolling takes priority over horizontal.
				int delta = e.Delta;
				if (VScrollInfo.IsVisible())
					RequestScrollValue(VScrollInfo, VScrollInfo.m_Value - delta);
				else if (HScrollInfo.IsVisible())
					RequestScrollValue(HScrollInfo, HScrollInfo.m_Value - delta);
			}

			base.OnMouseWheel(e);
		}

		protected override void WndProc(ref Message m)
		{
			// While disposing, all panel handling is skipped.
			if (IsDisposing)
			{
				DefWndProc(ref m);
				return;
			}

			switch (m.Msg)
			{
				case WM_NCCALCSIZE:
					// The border renderer shrinks the client area for the border before the base
					// finishes the calculation.
					PanelController.m_BorderRenderer.OnNcCalcSize(ref m);
					base.WndProc(ref m);
					return;

				case WM_NCPAINT:
					// Non-client painting is handled entirely here and base is not called, so the
					// default frame is never drawn over the custom border and bars.
					PanelController.m_BorderRenderer.OnNcPaint(this, Palette, m);
					PanelController.PaintScrollBars();
					return;

				case WM_SIZE:
					base.WndProc(ref m);
					return;

				case WM_HSCROLL:
					// Scroll messages go to OnWmScroll with the scroll info for their axis and do
					// not reach the base.
					OnWmScroll(ref m, HScrollInfo);
					return;

				case WM_VSCROLL:
					OnWmScroll(ref m, VScrollInfo);
					return;

				default:
					// When visible, the controller gets first chance at other messages, and a
					// handled message stops here.
					if (Visible && PanelController.ProcessMessage(ref m))
						return;

					base.WndProc(ref m);
					return;
			}
		}

		private void OnFillInfoChanged(object sender, NPropertyChangedEventArgs e)
		{
			Invalidate(true);
		}
		#endregion

		#region INUIElementHost Members


		#region Properties

		Nevron.UI.INUIElement Nevron.UI.INUIElementHost.Element
		{
			get
			{
				// The panel hosts no element, so the setter ignores assignments.
				return null;

			}
			set
			{
			}
		}

		bool Nevron.UI.INUIElementHost.CanHostElement(Nevron.UI.INUIElement element)
		{
			return true;
		}

		bool Nevron.UI.INUIElementHost.DisplayFocusCues
		{
			get
			{
				return this.ShowFocusCues;
			}
		}
		Rectangle Nevron.UI.INUIElementHost.ElementBounds
		{
			get
			{
				return this.ClientRectangle;
			}
		}

		void Nevron.UI.INUIElementHost.OnFocusRequested(Nevron.UI.INKeyboardInputElement element)
		{

		}

		void Nevron.UI.INUIElementHost.OnLayoutRequested()
		{
		}

		void Nevron.UI.INUIElementHost.OnInvalidateRequested(Rectangle bounds)
		{
			// Invalidation requests from hosted elements only repaint the scrollbars, not the
			// client area.
			this.PanelController.PaintScrollBars();
		}
		#endregion

		#region Methods
		
		void Nevron.UI.INUIElementHost.Update()
		{
			// The explicit host members below forward to the base Control members, so they skip
			// any overrides of those members.
			base.Update();
		}

		bool Nevron.UI.INUIElementHost.Focus()
		{
			return base.Focus();
		}

		Point Nevron.UI.INUIElementHost.PointToClient( Point c )
		{
			return base.PointToClient( c );
		}

		Point Nevron.UI.INUIElementHost.PointToScreen( Point c )
		{
			return base.PointToScreen( c );
		}

		Rectangle Nevron.UI.INUIElementHost.RectangleToScreen(Rectangle c)
		{
			return base.RectangleToScreen(c);
		}

		Rectangle Nevron.UI.INUIElementHost.RectangleToClient( Rectangle c )
		{
			return base.RectangleToClient( c );
		}

		Graphics Nevron.UI.INUIElementHost.CreateGraphics()
		{
			return base.CreateGraphics();
		}

		void Nevron.UI.INUIElementHost.PerformLayout()
		{
			base.PerformLayout();
		}
		#endregion

		#endregion
		#region NControl Members


		#region Properties
		bool Nevron.UI.INUIElementHost.Capture
		{
			get
			{
				return base.Capture;
			}
			set
			{
				base.Capture = value;
			}
		}

		Rectangle Nevron.UI.INUIElementHost.ClientRectangle
		{
			get
			{
				return base.ClientRectangle;
			}
		}

		bool Nevron.UI.INUIElementHost.ContainsFocus
		{
			get
			{
				return base.ContainsFocus;
			}
		}

		bool Nevron.UI.INUIElementHost.Enabled
		{
			get
			{
				return base.Enabled;
			}
			set
			{
				base.Enabled = value;
			}
		}

		bool Nevron.UI.INUIElementHost.CanFocus
		{
			get
			{
				return base.CanFocus;
			}
		}
		#endregion		
		#endregion
	}
}
