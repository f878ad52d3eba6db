// Stand-in for the outside Nevron.Utility library's Windows API wrappers (continued): what the
// windows that paint their own frame use (NForm, its frame controller and renderer, the desktop
// toolbar). Windows is not here; under Mono's X11 driver a window whose non-client size the
// window sets itself (WM_NCCALCSIZE) sits inside an outer X window of the full size, and Mono asks
// it to paint that frame (WM_NCPAINT) and to hit-test it (WM_NCHITTEST), as Windows does:
// - GetWindowDC draws on that outer window (Mono's window record names it; on a runtime without
//   one, on the window itself), which answers the frame's pending repaint;
// - what Windows' default window procedure does for such a window and Mono's does not (there is no
//   window manager to do it either) is done by DefFrameProc: moving and sizing by the frame (a
//   modal loop while the left button is down, with WM_ENTERSIZEMOVE, WM_MOVING/WM_SIZING and
//   WM_EXITSIZEMOVE), the system commands (close, move, size, minimize, maximize, restore) and
//   maximizing/restoring on a caption double-click; FilterCaptionPress moves a window by a left
//   press in its client area where it answers HTCAPTION;
// - ShowWindow's maximize, minimize and restore keep the window's state here: maximized fills the
//   working area of its screen less the docked application bars, minimized is iconified where a
//   window manager frames the window and else hidden (there is no task bar to show it in), restore
//   brings back the normal bounds; NotifySize reports the state and size to the window (WM_SIZE).
// WMAPI holds the Windows constants the frames name.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Nevron.Utility
{
	public static class WMAPI
	{
		public const int WM_SIZE = 0x0005;
		public const int WM_ACTIVATE = 0x0006;
		public const int WM_NCHITTEST = 0x0084;
		public const int WM_EXITSIZEMOVE = 0x0232;
		public const int GWL_EXSTYLE = -20;
		public const int SW_HIDE = 0;
		public const int SW_SHOWNOACTIVATE = 4;
		public const int WS_EX_APPWINDOW = 0x00040000;
		public const int HTCLIENT = 1;
		public const int HTCAPTION = 2;
		public const int HTMINBUTTON = 8;
		public const int HTMAXBUTTON = 9;
		public const int HTLEFT = 10;
		public const int HTRIGHT = 11;
		public const int HTTOP = 12;
		public const int HTBOTTOM = 15;
		public const int HTBORDER = 18;
		public const int HTCLOSE = 20;
		public const int HTHELP = 21;
	}

	public static partial class NUser32
	{
		public const int SWP_NOACTIVATE = 0x0010;
		public const int SWP_NOSENDCHANGING = 0x0400;

		const int SW_SHOWMINIMIZED = 2;
		const int SW_MAXIMIZE = 3;
		public const int SW_MINIMIZE = 6;
		const int SW_RESTORE = 9;
		public const int WM_SIZE = 0x0005;
		const int WM_CLOSE = 0x0010;
		public const int WM_NCPAINT = 0x0085;
		public const int WM_NCLBUTTONDOWN = 0x00A1;
		public const int WM_NCLBUTTONDBLCLK = 0x00A3;
		const int WM_SYSCOMMAND = 0x0112;
		const int WM_SIZING = 0x0214;
		const int WM_MOVING = 0x0216;
		const int WM_ENTERSIZEMOVE = 0x0231;
		const int WM_EXITSIZEMOVE = 0x0232;
		const int SC_SIZE = 0xF000;
		const int SC_MOVE = 0xF010;
		const int SC_MINIMIZE = 0xF020;
		const int SC_MAXIMIZE = 0xF030;
		const int SC_CLOSE = 0xF060;
		const int SC_RESTORE = 0xF120;
		public const int RDW_INVALIDATE = 0x0001;
		public const int RDW_FRAME = 0x0400;

		public struct HELPINFO
		{
			public int cbSize;
			public int iContextType;
			public int iCtrlId;
			public IntPtr hItemHandle;
			public IntPtr dwContextId;
			public NWin32.POINT MousePos;
		}

		#region Device contexts

		/// <summary>
		/// A device context for the whole window, frame included (IntPtr.Zero for no window);
		/// ReleaseDC gives it back.
		/// </summary>
		public static IntPtr GetWindowDC(IntPtr hWnd)
		{
			if (Control.FromHandle(hWnd) == null)
				return IntPtr.Zero;
			Graphics g = Graphics.FromHwnd(OuterWindow(hWnd));
			IntPtr hdc = g.GetHdc();
			lock (s_WindowDCs)
				s_WindowDCs[hdc] = g;
			return hdc;
		}

		static void ReleaseWindowDC(IntPtr hdc)
		{
			Graphics g;
			lock (s_WindowDCs)
			{
				if (!s_WindowDCs.TryGetValue(hdc, out g))
					return;
				s_WindowDCs.Remove(hdc);
			}
			g.ReleaseHdc(hdc);
			g.Dispose();
		}

		/// <summary>
		/// The X window that holds the window and its frame (Mono's window record's WholeWindow).
		/// Painting there answers the frame's pending repaint: Mono queues the frame's next one
		/// (when it is uncovered) only once its own default procedure has seen WM_NCPAINT, which a
		/// window painting its own frame handles itself.
		/// </summary>
		static IntPtr OuterWindow(IntPtr hWnd)
		{
			object record = WindowRecord(hWnd);
			if (record == null)
				return hWnd;
			FieldInfo pending = s_WindowRecord.GetField("nc_expose_pending", BindingFlags.NonPublic | BindingFlags.Instance);
			if (pending != null)
				pending.SetValue(record, false);
			PropertyInfo whole = s_WindowRecord.GetProperty("WholeWindow");
			return whole == null ? hWnd : (IntPtr)whole.GetValue(record, null);
		}

		/// <summary>
		/// Mono's record of the window (its Hwnd), null on a runtime without one.
		/// </summary>
		static object WindowRecord(IntPtr hWnd)
		{
			return s_WindowRecord == null ? null : s_WindowRecord.GetMethod("ObjectFromHandle", BindingFlags.Public | BindingFlags.Static).Invoke(null, new object[] { hWnd });
		}

		#endregion

		#region Windows

		/// <summary>
		/// The window's style: WS_VISIBLE while it is shown; no extended style is kept (0).
		/// </summary>
		public static long GetWindowLong(IntPtr hWnd, int nIndex)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null || nIndex != -16)
				return 0;
			return control.Visible ? 0x10000000L : 0;
		}

		/// <summary>
		/// The window's bounds on the screen.
		/// </summary>
		public static bool GetWindowRect(IntPtr hWnd, ref NWin32.RECT rect)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;
			Rectangle r = control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds);
			rect = Nevron.UI.NLayoutHelper.RectFromRectangle(r);
			return true;
		}

		/// <summary>
		/// Invalidates the window (RDW_INVALIDATE) and has it repaint its frame (RDW_FRAME).
		/// </summary>
		public static bool RedrawWindow(IntPtr hWnd, ref NWin32.RECT rect, IntPtr hRgn, int flags)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;
			if ((flags & RDW_INVALIDATE) != 0)
				control.Invalidate();
			if ((flags & RDW_FRAME) != 0)
				SendMessage(hWnd, WM_NCPAINT, new IntPtr(1), IntPtr.Zero);
			return true;
		}

		/// <summary>
		/// Sets the window's region; IntPtr.Zero (the only region handle there is here) removes it.
		/// </summary>
		public static int SetWindowRgn(IntPtr hWnd, IntPtr hRgn, bool redraw)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null || hRgn != IntPtr.Zero)
				return 0;
			control.Region = null;
			return 1;
		}

		/// <summary>
		/// A message number for the name, the same for the same name (0xC000 on).
		/// </summary>
		public static int RegisterWindowMessage(string name)
		{
			lock (s_Messages)
			{
				int id;
				if (!s_Messages.TryGetValue(name, out id))
					s_Messages[name] = id = 0xC000 + s_Messages.Count;
				return id;
			}
		}

		/// <summary>
		/// The desktop is not painted by this process: nothing to repaint.
		/// </summary>
		public static void InvalidateDesktop(Rectangle bounds, bool erase)
		{
		}

		/// <summary>
		/// Moves and sizes the window (SWP_NOMOVE and SWP_NOSIZE keep the position or size) through
		/// the windowing layer of Windows Forms, which reports the new bounds to the control as
		/// Windows does (the control's own SetBoundsCore is not run again), and, unless
		/// SWP_NOZORDER, places it in the z-order: HWND_TOPMOST (-1) keeps a form on top,
		/// HWND_NOTOPMOST (-2) takes it off the top, HWND_TOP (0) brings the window to the front,
		/// HWND_BOTTOM (1) sends it to the back. False when there is no such window or layer.
		/// </summary>
		public static bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int flags)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null || s_SetWindowPos == null)
				return false;
			if ((flags & SWP_NOMOVE) != 0)
			{
				x = control.Left;
				y = control.Top;
			}
			if ((flags & SWP_NOSIZE) != 0)
			{
				cx = control.Width;
				cy = control.Height;
			}
			s_SetWindowPos.Invoke(null, new object[] { hWnd, x, y, cx, cy });
			if ((flags & SWP_NOZORDER) != 0)
				return true;
			Form form = control as Form;
			switch (hWndInsertAfter.ToInt32())
			{
				case -1:
					if (form != null)
						form.TopMost = true;
					break;
				case -2:
					if (form != null)
						form.TopMost = false;
					break;
				case 0:
					control.BringToFront();
					break;
				case 1:
					control.SendToBack();
					break;
			}
			return true;
		}

		public static int SendMessage(IntPtr hWnd, int msg, int wParam, ref HELPINFO info)
		{
			IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(HELPINFO)));
			try
			{
				Marshal.StructureToPtr(info, data, false);
				return SendMessage(hWnd, msg, new IntPtr(wParam), data);
			}
			finally
			{
				Marshal.FreeHGlobal(data);
			}
		}

		#endregion

		#region Window state and the frame's default handling

		/// <summary>
		/// Carries out ShowWindow's maximize, minimize and restore for a form (for an MDI child, see
		/// Win32.Mdi.cs); false for any other command or window.
		/// </summary>
		static bool SetPlacement(Control control, int nCmdShow)
		{
			Form form = control as Form;
			if (form == null)
				return SetMdiChildPlacement(control, nCmdShow);
			if (nCmdShow != SW_MAXIMIZE && nCmdShow != SW_MINIMIZE && nCmdShow != SW_SHOWMINIMIZED && nCmdShow != SW_RESTORE)
				return false;

			IntPtr hWnd = form.Handle;
			FormWindowState old = GetState(hWnd);
			if (old == FormWindowState.Normal)
				s_RestoreBounds[hWnd] = form.Bounds;

			if (nCmdShow == SW_MAXIMIZE)
			{
				s_States[hWnd] = FormWindowState.Maximized;
				form.Visible = true;
				form.Bounds = NShell32.GetWorkingArea(form);
			}
			else if (nCmdShow == SW_RESTORE)
			{
				s_States[hWnd] = FormWindowState.Normal;
				form.Visible = true;
				form.WindowState = FormWindowState.Normal;
				if (old == FormWindowState.Maximized)
					form.Bounds = s_RestoreBounds[hWnd];
			}
			else if (IsFramedByWindowManager(hWnd))
			{
				// A window manager framing the window keeps it iconified; when it gives the window
				// back (activating it), the window takes the state it had again.
				s_States[hWnd] = FormWindowState.Minimized;
				form.WindowState = FormWindowState.Minimized;
				EventHandler restored = null;
				restored = delegate
				{
					if (form.WindowState == FormWindowState.Minimized)
						return;
					form.Activated -= restored;
					if (GetState(hWnd) == FormWindowState.Minimized)
					{
						s_States[hWnd] = old;
						NotifySize(hWnd);
					}
				};
				form.Activated += restored;
			}
			else
			{
				s_States[hWnd] = FormWindowState.Minimized;
				form.Visible = false;
			}
			NotifySize(hWnd);
			return true;
		}

		/// <summary>
		/// Fills the working area again with each maximized window (after an application bar
		/// docked or went away).
		/// </summary>
		internal static void FitMaximizedWindows()
		{
			foreach (KeyValuePair<IntPtr, FormWindowState> state in new List<KeyValuePair<IntPtr, FormWindowState>>(s_States))
			{
				Form form = Control.FromHandle(state.Key) as Form;
				if (form != null && state.Value == FormWindowState.Maximized)
					form.Bounds = NShell32.GetWorkingArea(form);
			}
		}

		/// <summary>
		/// Whether a window manager has taken the window into its frame (Mono's window record).
		/// </summary>
		static bool IsFramedByWindowManager(IntPtr hWnd)
		{
			object record = WindowRecord(hWnd);
			return record != null && (bool)s_WindowRecord.GetProperty("Reparented").GetValue(record, null);
		}

		/// <summary>
		/// Whether a window manager has moved or sized the window: Mono's window record has bounds
		/// the control has not taken yet (Mono tells the window so with SC_MOVE or SC_SIZE).
		/// </summary>
		static bool IsMovedByWindowManager(Control window)
		{
			MethodInfo getPos = s_Windowing == null ? null : s_Windowing.GetMethod("GetWindowPos", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
			if (getPos == null)
				return false;
			object[] args = { window.Handle, true, 0, 0, 0, 0, 0, 0 };
			getPos.Invoke(null, args);
			return new Rectangle((int)args[2], (int)args[3], (int)args[4], (int)args[5]) != window.Bounds;
		}

		static FormWindowState GetState(IntPtr hWnd)
		{
			FormWindowState state;
			return s_States.TryGetValue(hWnd, out state) ? state : FormWindowState.Normal;
		}

		/// <summary>
		/// Tells the window its state and size (WM_SIZE: SIZE_RESTORED, SIZE_MINIMIZED or
		/// SIZE_MAXIMIZED, and the client size).
		/// </summary>
		public static void NotifySize(IntPtr hWnd)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return;
			FormWindowState state = GetState(hWnd);
			int type = state == FormWindowState.Minimized ? 1 : state == FormWindowState.Maximized ? 2 : 0;
			Size size = control.ClientSize;
			SendMessage(hWnd, WM_SIZE, new IntPtr(type), new IntPtr((size.Height << 16) | (size.Width & 0xFFFF)));
		}

		/// <summary>
		/// The default handling of a message by a window that paints its own frame; false when
		/// there is none here.
		/// </summary>
		public static bool DefFrameProc(Form window, ref Message m)
		{
			int hit = m.WParam.ToInt32();
			switch (m.Msg)
			{
				case WM_NCLBUTTONDOWN:
					if (hit == WMAPI.HTCAPTION)
						TrackFrame(window, 0);
					else if (hit >= WMAPI.HTLEFT && hit <= 17)
						TrackFrame(window, hit - 9);
					else
						return false;
					return true;
				case WM_NCLBUTTONDBLCLK:
					if (hit != WMAPI.HTCAPTION)
						return false;
					ShowWindow(window.Handle, GetState(window.Handle) == FormWindowState.Maximized ? SW_RESTORE : SW_MAXIMIZE);
					return true;
				case WM_SYSCOMMAND:
					switch (hit & 0xFFF0)
					{
						case SC_CLOSE:
							SendMessage(window.Handle, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
							return true;
						case SC_MINIMIZE:
							ShowWindow(window.Handle, SW_MINIMIZE);
							return true;
						case SC_MAXIMIZE:
							ShowWindow(window.Handle, SW_MAXIMIZE);
							return true;
						case SC_RESTORE:
							ShowWindow(window.Handle, SW_RESTORE);
							return true;
						case SC_MOVE:
							TrackFrame(window, 0);
							return true;
						case SC_SIZE:
							TrackFrame(window, (hit & 0xF) == 0 ? 8 : hit & 0xF);
							return true;
					}
					return false;
			}
			return false;
		}

		/// <summary>
		/// Moves (edge 0) or sizes by an edge (WMSZ_LEFT 1 ... WMSZ_BOTTOMRIGHT 8) the window with
		/// the mouse while the left button is down; at each move of the mouse the window may change
		/// the proposed bounds (WM_MOVING/WM_SIZING, in screen coordinates). Only a normal window moves or sizes. Started
		/// with no button down (from the system menu), the mouse is put on the caption (or the
		/// corner being sized) and carries the window until a button or Enter is pressed (Escape
		/// puts it back). A window that a window manager has just moved or sized is left as it is.
		/// </summary>
		static void TrackFrame(Control window, int edge)
		{
			IntPtr hWnd = window.Handle;
			if (GetState(hWnd) != FormWindowState.Normal || IsMovedByWindowManager(window))
				return;
			bool byButton = (Control.MouseButtons & MouseButtons.Left) != 0;
			EndFilter end = null;
			if (!byButton)
			{
				end = new EndFilter();
				Application.AddMessageFilter(end);
				Rectangle r = ToScreen(window, window.Bounds);
				Cursor.Position = edge == 0 ? new Point(r.Left + r.Width / 2, r.Top + 8) : new Point(edge == 2 || edge == 5 || edge == 8 ? r.Right - 1 : r.Left, edge >= 6 ? r.Bottom - 1 : r.Top);
			}

			Point start = Control.MousePosition, last = start;
			Rectangle startBounds = ToScreen(window, window.Bounds);
			SendMessage(hWnd, WM_ENTERSIZEMOVE, IntPtr.Zero, IntPtr.Zero);
			window.Capture = true;
			IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NWin32.RECT)));
			try
			{
				while ((byButton ? (Control.MouseButtons & MouseButtons.Left) != 0 : !end.Ended) && !window.IsDisposed)
				{
					Application.DoEvents();
					Thread.Sleep(10);
					Point p = Control.MousePosition;
					if (p == last)
						continue;
					last = p;
					int dx = p.X - start.X, dy = p.Y - start.Y;
					int left = startBounds.Left, top = startBounds.Top, right = startBounds.Right, bottom = startBounds.Bottom;
					if (edge == 0)
					{
						left += dx; right += dx; top += dy; bottom += dy;
					}
					else
					{
						if (edge == 1 || edge == 4 || edge == 7) left += dx;
						if (edge == 2 || edge == 5 || edge == 8) right += dx;
						if (edge == 3 || edge == 4 || edge == 5) top += dy;
						if (edge == 6 || edge == 7 || edge == 8) bottom += dy;
					}
					NWin32.RECT rect = new NWin32.RECT();
					rect.left = left; rect.top = top; rect.right = right; rect.bottom = bottom;
					Marshal.StructureToPtr(rect, data, false);
					SendMessage(hWnd, edge == 0 ? WM_MOVING : WM_SIZING, new IntPtr(edge), data);
					rect = (NWin32.RECT)Marshal.PtrToStructure(data, typeof(NWin32.RECT));
					Rectangle bounds = Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
					if (window.Parent != null)
						bounds = window.Parent.RectangleToClient(bounds);
					if (bounds != window.Bounds && !window.IsDisposed)
						window.Bounds = bounds;
				}
			}
			finally
			{
				Marshal.FreeHGlobal(data);
				if (end != null)
					Application.RemoveMessageFilter(end);
			}
			if (end != null && end.Cancelled && !window.IsDisposed)
				window.Bounds = window.Parent == null ? startBounds : window.Parent.RectangleToClient(startBounds);
			if (window.IsDisposed)
				return;
			window.Capture = false;
			SendMessage(hWnd, WM_EXITSIZEMOVE, IntPtr.Zero, IntPtr.Zero);
			SendMessage(hWnd, WM_NCPAINT, new IntPtr(1), IntPtr.Zero);
		}

		/// <summary>
		/// Ends a move or size started from the system menu: a button press or Enter keeps the new
		/// bounds, Escape goes back (the message is taken).
		/// </summary>
		class EndFilter : IMessageFilter
		{
			public bool Ended;
			public bool Cancelled;

			public bool PreFilterMessage(ref Message m)
			{
				bool press = m.Msg == 0x0201 || m.Msg == 0x0204 || m.Msg == WM_NCLBUTTONDOWN || m.Msg == 0x00A4;
				bool key = m.Msg == 0x0100 && (m.WParam.ToInt32() == 0x0D || m.WParam.ToInt32() == 0x1B);
				if (!press && !key)
					return false;
				Ended = true;
				Cancelled = key && m.WParam.ToInt32() == 0x1B;
				return true;
			}
		}

		/// <summary>
		/// A child window's bounds on the screen (a top-level window's are).
		/// </summary>
		static Rectangle ToScreen(Control window, Rectangle bounds)
		{
			return window.Parent == null ? bounds : window.Parent.RectangleToScreen(bounds);
		}

		/// <summary>
		/// Windows gives the mouse messages of a window holding the mouse (capture) to it as client
		/// messages; Mono gives those over its frame as non-client ones. From the first call on, a
		/// message filter turns these into the client messages Windows sends.
		/// </summary>
		public static bool FilterCapturedFrameMouse()
		{
			if (s_CaptureFilter == null)
			{
				s_CaptureFilter = new CaptureFilter();
				Application.AddMessageFilter(s_CaptureFilter);
			}
			return true;
		}

		/// <summary>
		/// Windows asks a window where a left press falls (WM_NCHITTEST) and moves the window while
		/// the button is down where it answers HTCAPTION; Mono asks only over a frame. From the
		/// first call on, a message filter asks for the presses in the client areas of top-level
		/// windows that are not forms (forms and MDI children move by their own frame code).
		/// </summary>
		public static bool FilterCaptionPress()
		{
			if (s_CaptionFilter == null)
			{
				s_CaptionFilter = new CaptionFilter();
				Application.AddMessageFilter(s_CaptionFilter);
			}
			return true;
		}

		class CaptionFilter : IMessageFilter
		{
			public bool PreFilterMessage(ref Message m)
			{
				Control control = m.Msg == 0x0201 ? Control.FromHandle(m.HWnd) : null;
				if (control == null || control.Parent != null || control is Form)
					return false;
				Point p = Control.MousePosition;
				if (SendMessage(m.HWnd, WMAPI.WM_NCHITTEST, IntPtr.Zero, new IntPtr((p.Y << 16) | (p.X & 0xFFFF))) != WMAPI.HTCAPTION)
					return false;
				TrackFrame(control, 0);
				return true;
			}
		}

		class CaptureFilter : IMessageFilter
		{
			public bool PreFilterMessage(ref Message m)
			{
				if (m.Msg < 0xA0 || m.Msg > 0xA9)
					return false;
				Control control = Control.FromHandle(m.HWnd);
				if (control == null || !control.Capture)
					return false;
				Point pt = control.PointToClient(new Point(LoWord(m.LParam), HiWord(m.LParam)));
				SendMessage(m.HWnd, m.Msg - 0xA0 + 0x200, IntPtr.Zero, new IntPtr((pt.Y << 16) | (pt.X & 0xFFFF)));
				return true;
			}
		}

		#endregion

		static CaptureFilter s_CaptureFilter;
		static CaptionFilter s_CaptionFilter;
		static readonly Dictionary<IntPtr, Graphics> s_WindowDCs = new Dictionary<IntPtr, Graphics>();
		static readonly Dictionary<string, int> s_Messages = new Dictionary<string, int>();
		static readonly Dictionary<IntPtr, FormWindowState> s_States = new Dictionary<IntPtr, FormWindowState>();
		static readonly Dictionary<IntPtr, Rectangle> s_RestoreBounds = new Dictionary<IntPtr, Rectangle>();
	}

	/// <summary>
	/// A surface of the given size to draw on before it goes to the target graphics. Here there is
	/// no off-screen bitmap to copy from (HBitmap and DC are zero): Graphics is the target itself,
	/// so the drawing lands on it directly. Dispose leaves the target alone.
	/// </summary>
	public class NMemoryGraphics : IDisposable
	{
		public NMemoryGraphics(Graphics target, Size size)
		{
			Graphics = target;
		}

		public readonly Graphics Graphics;
		public readonly IntPtr HBitmap = IntPtr.Zero;
		public readonly IntPtr DC = IntPtr.Zero;

		public void Dispose()
		{
		}
	}
}
