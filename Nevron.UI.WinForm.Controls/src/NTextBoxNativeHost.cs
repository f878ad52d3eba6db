/*
 * Draws custom scroll bars in the non-client area of a window-backed owner and turns mouse input
 * on them into WM_HSCROLL/WM_VSCROLL requests sent back to the owner's window. The owner forwards
 * WM_NCCALCSIZE to OnNcCalcSize, which lets the control's border take its share and then reserves
 * room for the needed bars. WM_NCPAINT and the mouse messages go through ProcessMessage, and each
 * paint re-runs LayoutBars from the owner's size and GetScrollInfo. m_Handle must be set through
 * one of the aliases before anything is painted or sent. m_PressedPart, m_PressedCode and the drag
 * fields carry one press across mouse moves and timer ticks until EndPress.
 * ListBoxScrollController supplies an NUIPanel's ranges; the base class supplies none, so it shows
 * no bars.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	#region NTextBoxNativeHost
	/// <summary>
	/// Handles the non-client area of a window-backed control (text box, rich text box, list box,
	/// tree view, panel): its border, through the control's NControlBorder, and custom scroll bars
	/// drawn in the non-client area. A click on an arrow button or on the shaft sends the owner a
	/// WM_HSCROLL/WM_VSCROLL line or page request, repeated while the button is held; a dragged
	/// thumb sends thumb-track requests; a value requested from a bar element is sent as a thumb
	/// position. The scroll bars show where GetScrollInfo gives a visible range (the panel's
	/// controller); the other owners keep the scroll bars of their windows.
	/// </summary>
	public class NTextBoxNativeHost : INTimerCallBack, IDisposable
	{
		/// <summary>
		/// Both bars start hidden and m_Handle starts at zero, so PaintScrollBars and SendScroll do
		/// nothing until the owner assigns a handle.
		/// </summary>
		public NTextBoxNativeHost(Control owner)
		{
			m_Owner = owner;
			m_HScrollBar = CreateBar(Orientation.Horizontal);
			m_VScrollBar = CreateBar(Orientation.Vertical);
			m_PressedPart = HitPart.None;
		}

		private NScrollBarElement CreateBar(Orientation orientation)
		{
			NScrollBarElement bar = new NScrollBarElement();
			bar.m_Orientation = orientation;
			bar.Visible = false;
			// Both bars share one handler, which tells them apart by the sender.
			bar.ValueUpdateRequested += new EventHandler<NValueUpdateEventArgs>(OnValueUpdateRequested);
			return bar;
		}

		internal void InitInternal()
		{
			LayoutBars();
		}

		#region Aliases used by the owners
		internal IntPtr m_hWnd { get { return m_Handle; } set { m_Handle = value; } }
		internal IntPtr lIl11IIIl1 { get { return m_Handle; } set { m_Handle = value; } }
		internal IntPtr m_hPointerWindow { get { return m_Handle; } set { m_Handle = value; } }
		internal IntPtr m_TreeViewHwnd { get { return m_Handle; } set { m_Handle = value; } }

		internal NScrollBarElement lIl1IlII1l { get { return m_HScrollBar; } }
		internal NScrollBarElement lIl11I1111 { get { return m_VScrollBar; } }
		internal NScrollBarElement m_VScrollBarElement { get { return m_VScrollBar; } }
		internal NScrollBarElement m_SBCMScrollBar { get { return m_VScrollBar; } }

		// The owners reach the non-client handling under several names; all of them are this host.
		internal NTextBoxNativeHost borderControl { get { return this; } }
		internal NTextBoxNativeHost ControlBorder { get { return this; } }
		internal NTextBoxNativeHost m_BorderRenderer { get { return this; } }
		internal NTextBoxNativeHost m_NCMessageHelper { get { return this; } }
		internal NTextBoxNativeHost lIl1l11l1 { get { return this; } }

		internal void CalcNonClientSize(ref Message m) { OnNcCalcSize(ref m); }
		internal void HandleNCCalcSize(ref Message m) { OnNcCalcSize(ref m); }
		internal void ProcessNCCALCSIZE(ref Message m) { OnNcCalcSize(ref m); }
		internal void lI11I11I1(ref Message m) { OnNcCalcSize(ref m); }
		internal void PaintNonClient(Control c, NPalette palette, Message m) { OnNcPaint(c, palette, m); }
		internal void HandleNCPaint(Control c, NPalette palette, Message m) { OnNcPaint(c, palette, m); }
		internal void ProcessNCPAINT(Control c, NPalette palette, Message m) { OnNcPaint(c, palette, m); }
		internal void l1lllIlI1I(Control c, NPalette palette, Message m) { OnNcPaint(c, palette, m); }

		internal void l1IIIlIlIl() { PaintScrollBars(); }
		internal void InvalidateLayout() { PaintScrollBars(); }
		internal void UpdateScrollBars() { PaintScrollBars(); }
		internal void PaintCustomNonclientArea() { PaintScrollBars(); }
		#endregion

		#region Non-client area
		/// <summary>
		/// The border takes its part of the window, then the visible scroll bars theirs.
		/// </summary>
		internal void OnNcCalcSize(ref Message m)
		{
			// The border runs first and rewrites the rectangle at LParam, so the bars below are
			// cut from the already reduced client area.
			NControlBorder border = Border;
			if (border != null)
				border.OnWMNCCALCSIZE(ref m);

			bool h = IsBarNeeded(false), v = IsBarNeeded(true);
			if ((!h && !v) || m.LParam == IntPtr.Zero)
				return;

			// NCCALCSIZE_PARAMS and a plain RECT both start with the proposed client rectangle.
			NWin32.RECT rect = (NWin32.RECT)Marshal.PtrToStructure(m.LParam, typeof(NWin32.RECT));
			// With right-to-left layout the vertical bar sits on the left, matching where
			// LayoutBars places m_VBounds.
			if (v)
			{
				if (m_Owner.RightToLeft == RightToLeft.Yes)
					rect.left += SystemInformation.VerticalScrollBarWidth;
				else
					rect.right -= SystemInformation.VerticalScrollBarWidth;
			}
			if (h)
				rect.bottom -= SystemInformation.HorizontalScrollBarHeight;
			// Keeps the rectangle from turning negative: a proposed client area 10 pixels wide
			// minus a 17-pixel bar gets right equal to left, so the width is 0.
			rect.right = Math.Max(rect.left, rect.right);
			rect.bottom = Math.Max(rect.top, rect.bottom);
			Marshal.StructureToPtr(rect, m.LParam, false);
		}

		internal void OnNcPaint(Control c, NPalette palette, Message m)
		{
			NControlBorder border = Border;
			if (border != null)
				border.OnWMNCPAINT(c, palette, m);
			PaintScrollBars();
		}

		/// <summary>
		/// Lays the scroll bars out and paints them into the window's non-client area.
		/// </summary>
		internal void PaintScrollBars()
		{
			LayoutBars();
			// LayoutBars has already run, so Visible reflects the current ranges even when
			// painting is skipped.
			if (m_Handle == IntPtr.Zero || (!m_HScrollBar.Visible && !m_VScrollBar.Visible))
				return;

			// A wParam of 1 in WM_NCPAINT stands for the whole window rather than an update
			// region. When BeginWindowPaint gives null, nothing is painted, and the finally block
			// pairs EndWindowPaint with a successful begin even if a renderer throws.
			Message m = Message.Create(m_Handle, WM_NCPAINT, (IntPtr)1, IntPtr.Zero);
			PaintEventArgs e = NControlBorder.BeginWindowPaint(ref m);
			if (e == null)
				return;
			try
			{
				Graphics g = e.Graphics;
				NScrollBarElementRenderer renderer = NScrollBarElementRenderer.For(Palette);
				if (m_HScrollBar.Visible)
					PaintBar(g, renderer, m_HScrollBar, false);
				if (m_VScrollBar.Visible)
					PaintBar(g, renderer, m_VScrollBar, true);
				if (m_HScrollBar.Visible && m_VScrollBar.Visible)
				{
					// The square where the two bars meet belongs to neither bar, so it is filled
					// separately, from the vertical bar's column and the horizontal bar's row.
					Rectangle corner = new Rectangle(m_VBounds.X, m_HBounds.Y, m_VBounds.Width, m_HBounds.Height);
					using (SolidBrush brush = new SolidBrush(SystemColors.Control))
						g.FillRectangle(brush, corner);
				}
			}
			finally
			{
				NControlBorder.EndWindowPaint(ref m, e);
			}
		}

		private void PaintBar(Graphics g, NScrollBarElementRenderer renderer, NScrollBarElement bar, bool vertical)
		{
			// first + 1 relies on HitPart listing each second button directly after its first.
			HitPart first = vertical ? HitPart.VFirst : HitPart.HFirst;
			renderer.RenderShaft(g, bar);
			renderer.RenderThumb(g, bar);
			renderer.RenderButton(g, new NScrollBarButtonElement(GetPartRect(first), vertical ? Direction.Up : Direction.Left,
				GetButtonState(first)));
			renderer.RenderButton(g, new NScrollBarButtonElement(GetPartRect(first + 1), vertical ? Direction.Down : Direction.Right,
				GetButtonState(first + 1)));
		}

		private ItemState GetButtonState(HitPart part)
		{
			// A disabled owner shows both buttons as disabled even while one is recorded as
			// pressed.
			if (!m_Owner.Enabled)
				return ItemState.Disabled;
			return part == m_PressedPart ? ItemState.Pressed : ItemState.Default;
		}
		#endregion

		#region Layout
		/// <summary>
		/// The range of the bar: null when the owner has no custom scroll bar in this direction.
		/// </summary>
		protected virtual NScrollInfo GetScrollInfo(bool vertical)
		{
			// With null, IsBarNeeded is false in both directions, so no room is reserved and no
			// bar is painted.
			return null;
		}

		private bool IsBarNeeded(bool vertical)
		{
			NScrollInfo info = GetScrollInfo(vertical);
			return info != null && info.IsVisible();
		}

		/// <summary>
		/// Places the bars in window coordinates inside the border and sets their shafts and thumbs
		/// from the scroll ranges.
		/// </summary>
		private void LayoutBars()
		{
			bool h = IsBarNeeded(false), v = IsBarNeeded(true);
			m_HScrollBar.Visible = h;
			m_VScrollBar.Visible = v;
			m_HScrollBar.Enabled = m_VScrollBar.Enabled = m_Owner.Enabled;

			// bw stays 0 unless the owner provides a border and that border exists.
			int bw = 0;
			INControlBorderProvider provider = m_Owner as INControlBorderProvider;
			if (provider != null && provider.Border != null)
				bw = provider.BorderWidth;

			Size size = m_Owner.Size;
			int vw = SystemInformation.VerticalScrollBarWidth, hh = SystemInformation.HorizontalScrollBarHeight;
			bool rtl = m_Owner.RightToLeft == RightToLeft.Yes;
			// Example: owner 200x100, bw 1, bar width and height 17, both bars, left-to-right:
			// m_VBounds = (182, 1, 17, 81) and m_HBounds = (1, 82, 181, 17), leaving the corner
			// 182..199 x 82..98 to neither bar. In right-to-left layout the vertical bar moves to
			// x = bw and the horizontal one starts after it.
			m_VBounds = v ? new Rectangle(rtl ? bw : size.Width - bw - vw, bw, vw, Math.Max(0, size.Height - 2 * bw - (h ? hh : 0))) : Rectangle.Empty;
			m_HBounds = h ? new Rectangle(bw + (rtl && v ? vw : 0), size.Height - bw - hh, Math.Max(0, size.Width - 2 * bw - (v ? vw : 0)), hh) : Rectangle.Empty;
			m_VScrollBar.Bounds = m_VBounds;
			m_HScrollBar.Bounds = m_HBounds;
			m_VScrollBar.Width = m_VBounds.Width;
			m_HScrollBar.Width = m_HBounds.Width;

			LayoutBar(m_HScrollBar, m_HBounds, GetScrollInfo(false), false);
			LayoutBar(m_VScrollBar, m_VBounds, GetScrollInfo(true), true);
		}

		private void LayoutBar(NScrollBarElement bar, Rectangle bounds, NScrollInfo info, bool vertical)
		{
			// The shaft is the space between the two end buttons; Math.Max keeps it at 0 when the
			// buttons meet.
			Rectangle first = GetButtonRect(bounds, vertical, true), second = GetButtonRect(bounds, vertical, false);
			bar.m_ShaftBounds = vertical
				? new Rectangle(bounds.X, first.Bottom, bounds.Width, Math.Max(0, second.Top - first.Bottom))
				: new Rectangle(first.Right, bounds.Y, Math.Max(0, second.Left - first.Right), bounds.Height);
			// The thumb is cleared on every layout, so a hidden bar or an unscrollable range shows
			// no thumb, and HitTestBar then returns code -1 for the shaft.
			bar.m_ThumbTrackRect = Rectangle.Empty;
			bar.Thumb.m_Visible = false;
			if (info == null || !bar.Visible)
				return;

			Rectangle shaft = bar.m_ShaftBounds;
			int length = vertical ? shaft.Height : shaft.Width;
			// The range counts both ends, so Min 0 and Max 199 make 200.
			int range = info.m_Max - info.m_Min + 1;
			// No thumb when the page is 0 or less, when the whole range fits in one page, or when
			// the shaft is shorter than the 8-pixel minimum thumb.
			if (info.m_Page <= 0 || range <= info.m_Page || length < 8)
				return;

			// Example: shaft 100, range 200, Page 50, Value 75 gives thumb = max(8, 25) = 25 and
			// pos = 75 * 75 / 150 = 37, clamped to 0..75.
			int thumb = Math.Max(8, length * info.m_Page / range);
			int pos = (length - thumb) * (info.m_Value - info.m_Min) / Math.Max(1, range - info.m_Page);
			pos = Math.Max(0, Math.Min(length - thumb, pos));
			bar.Thumb.m_Bounds = vertical
				? new Rectangle(shaft.X, shaft.Y + pos, shaft.Width, thumb)
				: new Rectangle(shaft.X + pos, shaft.Y, thumb, shaft.Height);
			bar.Thumb.m_Visible = true;
			bar.Thumb.m_ItemState = ItemState.Default;
		}

		private static Rectangle GetButtonRect(Rectangle bounds, bool vertical, bool first)
		{
			if (vertical)
			{
				// The button is square at the bar's thickness unless the bar is shorter than two
				// such squares: a vertical bar 17 wide and 20 high gets 10-pixel buttons.
				int size = Math.Min(bounds.Width, bounds.Height / 2);
				return new Rectangle(bounds.X, first ? bounds.Y : bounds.Bottom - size, bounds.Width, size);
			}
			int width = Math.Min(bounds.Height, bounds.Width / 2);
			return new Rectangle(first ? bounds.X : bounds.Right - width, bounds.Y, width, bounds.Height);
		}

		private Rectangle GetPartRect(HitPart part)
		{
			switch (part)
			{
				case HitPart.HFirst: return GetButtonRect(m_HBounds, false, true);
				case HitPart.HSecond: return GetButtonRect(m_HBounds, false, false);
				case HitPart.VFirst: return GetButtonRect(m_VBounds, true, true);
				case HitPart.VSecond: return GetButtonRect(m_VBounds, true, false);
			}
			return Rectangle.Empty;
		}
		#endregion

		#region Mouse
		/// <summary>
		/// The part of the scroll bars at a point in window coordinates, and the scroll request
		/// (SB_* code) a press there makes.
		/// </summary>
		internal HitPart HitTest(Point pt, out int code)
		{
			// A code of -1 means the point makes no scroll request.
			code = -1;
			if (m_VScrollBar.Visible && m_VBounds.Contains(pt))
				return HitTestBar(m_VScrollBar, pt, true, out code);
			if (m_HScrollBar.Visible && m_HBounds.Contains(pt))
				return HitTestBar(m_HScrollBar, pt, false, out code);
			return HitPart.None;
		}

		private HitPart HitTestBar(NScrollBarElement bar, Point pt, bool vertical, out int code)
		{
			HitPart first = vertical ? HitPart.VFirst : HitPart.HFirst;
			if (GetPartRect(first).Contains(pt))
			{
				code = SB_LINEUP;
				return first;
			}
			if (GetPartRect(first + 1).Contains(pt))
			{
				code = SB_LINEDOWN;
				return first + 1;
			}
			// On the shaft, a press on the thumb starts a thumb-track, before it pages up and
			// after it pages down. With no thumb the code stays -1, so a press there does nothing.
			code = bar.Thumb.m_Visible ? SB_THUMBTRACK : -1;
			if (bar.Thumb.m_Visible && !bar.Thumb.m_Bounds.Contains(pt))
			{
				bool before = vertical ? pt.Y < bar.Thumb.m_Bounds.Top : pt.X < bar.Thumb.m_Bounds.Left;
				code = before ? SB_PAGEUP : SB_PAGEDOWN;
			}
			return vertical ? HitPart.VShaft : HitPart.HShaft;
		}

		/// <summary>
		/// Handles the mouse in the scroll bars; returns true when the message was used here.
		/// </summary>
		internal bool ProcessMessage(ref Message m)
		{
			switch (m.Msg)
			{
				case WM_NCHITTEST:
				{
					int code;
					HitPart part = HitTest(ScreenToWindow(m.LParam), out code);
					if (part == HitPart.None)
						return false;
					// part >= HitPart.VFirst relies on every vertical part following the
					// horizontal ones in HitPart.
					m.Result = (IntPtr)(part >= HitPart.VFirst ? HTVSCROLL : HTHSCROLL);
					return true;
				}
				case WM_NCLBUTTONDOWN:
				case WM_NCLBUTTONDBLCLK:
				{
					int code;
					HitPart part = HitTest(ScreenToWindow(m.LParam), out code);
					// Returns true for any press on a bar, even one that scrolls nothing, such as
					// on a disabled owner or a thumbless shaft, so the owner does not treat it as
					// its own click.
					if (part == HitPart.None || code < 0 || !m_Owner.Enabled)
						return part != HitPart.None;

					m_PressedPart = part;
					m_PressedCode = code;
					// A thumb press only records where the mouse and the value were; nothing is
					// sent until the mouse moves. Any other press scrolls once at once, then
					// repeats from the timer after the longer first delay.
					if (code == SB_THUMBTRACK)
					{
						m_DragStart = Control.MousePosition;
						m_DragValue = GetScrollInfo(part >= HitPart.VFirst).m_Value;
					}
					else
					{
						SendScroll(part >= HitPart.VFirst, code, 0);
						NTimerManager.Instance.StartTimer(this, FirstRepeatDelay, 0, null);
					}
					// Capture lets the moves and the button-up reach the owner after the mouse
					// leaves the bars.
					m_Owner.Capture = true;
					return true;
				}
				case WM_MOUSEMOVE:
				case WM_NCMOUSEMOVE:
					// Moves matter only while the thumb is being dragged.
					if (m_PressedPart == HitPart.None || m_PressedCode != SB_THUMBTRACK)
						return false;
					DragThumb(m_PressedPart >= HitPart.VFirst);
					return true;
				case WM_LBUTTONUP:
				case WM_NCLBUTTONUP:
				case WM_CAPTURECHANGED:
					if (m_PressedPart == HitPart.None)
						return false;
					EndPress();
					// WM_CAPTURECHANGED ends the press but is returned as unused, so the owner
					// still handles it.
					return m.Msg != WM_CAPTURECHANGED;
				case WM_NCPAINT:
					// The paint is claimed only when a bar shows or is needed; otherwise the
					// owner's own non-client painting runs.
					if (!m_HScrollBar.Visible && !m_VScrollBar.Visible && !IsBarNeeded(false) && !IsBarNeeded(true))
						return false;
					PaintScrollBars();
					return true;
			}
			return false;
		}

		private void EndPress()
		{
			NTimerManager.Instance.StopAll(this);
			// The direction is read before m_PressedPart is cleared, and SB_ENDSCROLL follows
			// every press, thumb drags included.
			bool vertical = m_PressedPart >= HitPart.VFirst;
			m_PressedPart = HitPart.None;
			if (m_Owner.Capture)
				m_Owner.Capture = false;
			SendScroll(vertical, SB_ENDSCROLL, 0);
		}

		void INTimerCallBack.OnTimerTick(object sender, EventArgs e)
		{
			// If the button was released without a button-up reaching this host, the tick ends the
			// press instead of scrolling again.
			if (m_PressedPart == HitPart.None || (Control.MouseButtons & MouseButtons.Left) == 0)
			{
				if (m_PressedPart != HitPart.None)
					EndPress();
				return;
			}
			// Each tick starts the next one with the shorter RepeatDelay, so held buttons repeat
			// faster after the first delay.
			NTimerManager.Instance.StartTimer(this, RepeatDelay, 0, null);
			SendScroll(m_PressedPart >= HitPart.VFirst, m_PressedCode, 0);
		}

		/// <summary>
		/// Moves the value with the mouse's move along the shaft since the press, in the ratio of
		/// the scrollable range to the thumb's travel.
		/// </summary>
		private void DragThumb(bool vertical)
		{
			NScrollInfo info = GetScrollInfo(vertical);
			NScrollBarElement bar = vertical ? m_VScrollBar : m_HScrollBar;
			Rectangle shaft = bar.m_ShaftBounds, thumb = bar.Thumb.m_Bounds;
			Point pt = Control.MousePosition;
			int moved = vertical ? pt.Y - m_DragStart.Y : pt.X - m_DragStart.X;
			int travel = Math.Max(1, vertical ? shaft.Height - thumb.Height : shaft.Width - thumb.Width);
			// Example: Min 0, Max 199, Page 50, shaft 100, thumb 25 gives travel 75; a move of 15
			// pixels adds 15 * 150 / 75 = 30 to m_DragValue.
			int value = m_DragValue + moved * (info.m_Max - info.m_Min + 1 - info.m_Page) / travel;
			// The sent value is kept from going below Min.
			SendScroll(vertical, SB_THUMBTRACK, Math.Max(info.m_Min, value));
		}

		private void OnValueUpdateRequested(object sender, NValueUpdateEventArgs e)
		{
			SendScroll(sender == m_VScrollBar, SB_THUMBPOSITION, e.Value);
		}

		private void SendScroll(bool vertical, int code, int position)
		{
			if (m_Handle == IntPtr.Zero)
				return;
			// The position goes into the high word of wParam and the SB_* code into the low word,
			// the layout WM_HSCROLL and WM_VSCROLL use. The repaint afterwards shows the owner's
			// updated value.
			NUser32.SendMessage(m_Handle, vertical ? WM_VSCROLL : WM_HSCROLL, (position << 16) | (code & 0xFFFF), 0);
			PaintScrollBars();
		}

		private Point ScreenToWindow(IntPtr lParam)
		{
			int value = lParam.ToInt32();
			// The lParam of non-client mouse messages holds screen coordinates as two signed
			// 16-bit words; the short casts keep negative ones on monitors left of or above the
			// primary.
			Point screen = new Point((short)(value & 0xFFFF), (short)((value >> 16) & 0xFFFF));
			Rectangle window = NControlHelper.GetWindowRect(m_Owner);
			// Subtracting the window's origin gives the window coordinates that m_HBounds and
			// m_VBounds use.
			return new Point(screen.X - window.X, screen.Y - window.Y);
		}
		#endregion

		#region Properties
		internal NControlBorder Border
		{
			get
			{
				INControlBorderProvider provider = m_Owner as INControlBorderProvider;
				return provider == null ? null : provider.Border;
			}
		}

		internal NPalette Palette
		{
			get
			{
				INPaletteProvider provider = m_Owner as INPaletteProvider;
				// Owners without a palette of their own fall back to the manager's shared palette.
				return provider == null ? NUIManager.m_Palette : provider.Palette;
			}
		}
		#endregion

		public void Dispose()
		{
			// Stopping the timers ends any repeat, and a zero handle makes later paints and sends
			// do nothing.
			NTimerManager.Instance.StopAll(this);
			m_Handle = IntPtr.Zero;
		}

		#region Fields
		internal enum HitPart
		{
			/// <summary>
			/// The order matters: HitPart comparisons treat everything from VFirst on as vertical,
			/// and each second button must directly follow its first.
			/// </summary>
			None, HFirst, HSecond, HShaft, VFirst, VSecond, VShaft
		}

		private const int WM_NCHITTEST = 0x0084;
		private const int WM_NCPAINT = 0x0085;
		private const int WM_NCLBUTTONDOWN = 0x00A1;
		private const int WM_NCLBUTTONUP = 0x00A2;
		private const int WM_NCLBUTTONDBLCLK = 0x00A3;
		private const int WM_HSCROLL = 0x0114;
		private const int WM_VSCROLL = 0x0115;
		private const int WM_NCMOUSEMOVE = 0x00A0;
		private const int WM_MOUSEMOVE = 0x0200;
		private const int WM_LBUTTONUP = 0x0202;
		private const int WM_CAPTURECHANGED = 0x0215;
		private const int HTHSCROLL = 6;
		private const int HTVSCROLL = 7;
		internal const int SB_LINEUP = 0;
		internal const int SB_LINEDOWN = 1;
		internal const int SB_PAGEUP = 2;
		internal const int SB_PAGEDOWN = 3;
		internal const int SB_THUMBPOSITION = 4;
		internal const int SB_THUMBTRACK = 5;
		internal const int SB_TOP = 6;
		internal const int SB_BOTTOM = 7;
		internal const int SB_ENDSCROLL = 8;
		/// <summary>
		/// The delay before the first repeat of a held button, then the delay between repeats.
		/// </summary>
		private const int FirstRepeatDelay = 400;
		private const int RepeatDelay = 50;

		internal readonly Control m_Owner;
		internal IntPtr m_Handle;
		internal NScrollBarElement m_HScrollBar;
		internal NScrollBarElement m_VScrollBar;
		internal bool CustomBKFillPending;
		private Rectangle m_HBounds;
		private Rectangle m_VBounds;
		/// <summary>
		/// HitPart.None when no press is in progress; the timer and move handlers check this first.
		/// </summary>
		private HitPart m_PressedPart;
		private int m_PressedCode;
		private Point m_DragStart;
		/// <summary>
		/// The scroll value when the thumb drag began; DragThumb adds the scaled mouse movement to
		/// it.
		/// </summary>
		private int m_DragValue;
		#endregion
	}
	#endregion

	#region ListBoxScrollController
	/// <summary>
	/// The native host of an NUIPanel: its custom scroll bars show the panel's scroll ranges.
	/// </summary>
	internal class ListBoxScrollController : NTextBoxNativeHost
	{
		internal ListBoxScrollController(NUIPanel panel)
			: base(panel)
		{
			m_Panel = panel;
		}

		protected override NScrollInfo GetScrollInfo(bool vertical)
		{
			// While the panel's auto-scroll is off there are no bars and no non-client room is
			// reserved for them.
			if (!m_Panel.AutoScrollEnabled)
				return null;
			return vertical ? m_Panel.VScrollInfo : m_Panel.HScrollInfo;
		}

		internal readonly NUIPanel m_Panel;
	}
	#endregion
}
