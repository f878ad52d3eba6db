// Stand-in for the outside Nevron.Utility library's Windows API wrappers (NUser32): messages,
// message loops, hooks, capture and scrolling. Windows is not here. A message to a window handle
// goes to the Windows Forms control (or native window) of the handle through its window
// procedure; a modal loop fetches the application's queued messages by pumping it
// (Application.DoEvents) while a message filter takes them, and dispatches them one by one;
// system hooks can't be installed, so a hook is a handle that is never called; what has no
// Windows Forms meaning (capture owner, window subclassing, native scroll bars) gives the
// neutral value. No Windows DLL is called.
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Nevron.Utility
{
	public static partial class NUser32
	{
		#region Messages

		/// <summary>
		/// Runs a message through the window procedure of the handle's window; returns its result
		/// (0 for no window).
		/// </summary>
		public static int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			Message m = Message.Create(hWnd, msg, wParam, lParam);
			if (!CallWindowProcedure(ref m))
				return 0;
			if (msg == WM_SYSCOMMAND)
				MdiChildSysCommand(hWnd, wParam.ToInt32());
			else if (msg == WM_MDIDESTROY)
				MdiClientDestroy(hWnd, wParam);
			return m.Result.ToInt32();
		}

		public static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
		{
			return SendMessage(hWnd, msg, new IntPtr(wParam), new IntPtr(lParam));
		}

		/// <summary>
		/// TVM_GETITEM to a tree view: fills item.state with the selected (TVIS_SELECTED) and
		/// expanded (TVIS_EXPANDED) bits of the node whose handle is item.hItem, as far as
		/// item.stateMask asks; 1 when the node was found, else 0.
		/// </summary>
		public static int SendMessage(IntPtr hWnd, int msg, int wParam, ref NWin32.TV_ITEM item)
		{
			TreeView tree = Control.FromHandle(hWnd) as TreeView;
			if(tree == null || (msg != TVM_GETITEMA && msg != TVM_GETITEMW))
				return 0;
			TreeNode node = TreeNode.FromHandle(tree, item.hItem);
			if(node == null)
				return 0;
			int state = (node.IsSelected ? TVIS_SELECTED : 0) | (node.IsExpanded ? TVIS_EXPANDED : 0);
			item.state = state & item.stateMask;
			return 1;
		}

		const int TVM_GETITEMA = 0x110C, TVM_GETITEMW = 0x113E, TVIS_SELECTED = 0x0002, TVIS_EXPANDED = 0x0020;

		/// <summary>
		/// Delivers the message later, on the window's thread.
		/// </summary>
		public static bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			Control control = Control.FromHandle(hWnd);
			if(control == null || !control.IsHandleCreated)
				return false;
			control.BeginInvoke(new MethodInvoker(delegate { SendMessage(hWnd, msg, wParam, lParam); }));
			return true;
		}

		/// <summary>
		/// The subclassed window procedure is the window's own one.
		/// </summary>
		public static int CallWindowProc(IntPtr lpPrevWndFunc, IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			return SendMessage(hWnd, msg, wParam, lParam);
		}

		/// <summary>
		/// Has the window work out its frame again (WM_NCCALCSIZE, as Windows does on a frame
		/// change: Control.UpdateStyles) and repaints it with its frame. The window takes its new
		/// client size at once (Control.UpdateBounds; Mono's comes later) and, when it changed, lays
		/// out again as after Windows' WM_SIZE (Mono lays out only when the window's size changes).
		/// </summary>
		public static void SendNCCalcSize(IntPtr hWnd)
		{
			Control control = Control.FromHandle(hWnd);
			if(control == null)
				return;
			Size client = control.ClientSize;
			typeof(Control).GetMethod("UpdateStyles", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, null);
			typeof(Control).GetMethod("UpdateBounds", BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(control, null);
			if(control.ClientSize != client)
				control.PerformLayout();
			control.Invalidate(true);
		}

		public static int LoWord(IntPtr value)
		{
			return (short)(value.ToInt64() & 0xFFFF);
		}

		public static int HiWord(IntPtr value)
		{
			return (short)((value.ToInt64() >> 16) & 0xFFFF);
		}

		#endregion

		#region Message loop

		/// <summary>
		/// Takes the next message of the application's queue, or WM_NULL when none came within a
		/// short wait; always 1 (there is no WM_QUIT here).
		/// </summary>
		public static int GetMessage(ref MSG msg, IntPtr hWnd, int wMsgFilterMin, int wMsgFilterMax)
		{
			if(!s_DeliversTaken)
			{
				s_DeliversTaken = true;
				Application.Idle += DeliverTaken;
			}
			while(true)
			{
				lock(s_Queue)
				{
					if(s_Queue.Count != 0)
					{
						msg = (MSG)s_Queue.Dequeue();
						// As on Windows, a mouse move is at the pointer's position when it is taken
						// (one left from an ended loop would be stale).
						Control control = msg.msg == WM_MOUSEMOVE ? Control.FromHandle(msg.hwnd) : null;
						if(control != null)
						{
							Point p = control.PointToClient(Control.MousePosition);
							msg.lParam = (IntPtr)((p.Y << 16) | (p.X & 0xFFFF));
						}
						return 1;
					}
				}
				// The queue is pumped with a filter that takes every message from it instead of
				// dispatching it.
				bool added = false;
				if(!s_Catcher.Active)
				{
					s_Catcher.Active = added = true;
					Application.AddMessageFilter(s_Catcher);
				}
				try
				{
					Application.DoEvents();
				}
				finally
				{
					if(added)
					{
						Application.RemoveMessageFilter(s_Catcher);
						s_Catcher.Active = false;
					}
				}
				lock(s_Queue)
				{
					if(s_Queue.Count != 0)
						continue;
				}
				// Timers and invokes ran in the pump without queuing anything: after a short wait
				// an empty message (WM_NULL) lets the caller's loop look at its state.
				Thread.Sleep(10);
				msg = new MSG();
				return 1;
			}
		}

		/// <summary>
		/// Messages taken from the queue that no loop asks for any more (a press outside a menu
		/// ends its loop, its release still taken) go to their windows once the application's
		/// loop is idle, as on Windows they stay in the queue for that loop.
		/// </summary>
		private static void DeliverTaken(object sender, EventArgs e)
		{
			MSG msg = new MSG();
			while(s_Queue.Count != 0 && GetMessage(ref msg, IntPtr.Zero, 0, 0) == 1)
				DispatchMessage(ref msg);
		}

		public static bool TranslateMessage(ref MSG msg)
		{
			return true;
		}

		/// <summary>
		/// Gives a message to its window: keys first to the control's key preprocessing, then
		/// the window procedure.
		/// </summary>
		public static IntPtr DispatchMessage(ref MSG msg)
		{
			Message m = Message.Create(msg.hwnd, msg.msg, msg.wParam, msg.lParam);
			if(msg.msg >= WM_KEYFIRST && msg.msg <= WM_KEYLAST)
			{
				Control control = Control.FromHandle(msg.hwnd);
				if(control != null && control.PreProcessControlMessage(ref m) == PreProcessControlState.MessageProcessed)
					return IntPtr.Zero;
			}
			CallWindowProcedure(ref m);
			return m.Result;
		}

		/// <summary>
		/// Ends the application's message loop on this thread.
		/// </summary>
		public static void PostQuitMessage(int exitCode)
		{
			Application.ExitThread();
		}

		#endregion

		#region Hooks

		/// <summary>
		/// System hooks can't be installed: the hook is a handle its procedure is never called
		/// through.
		/// </summary>
		public static IntPtr SetWindowsHookEx(int idHook, Delegate lpfn, IntPtr hMod, int dwThreadId)
		{
			return new IntPtr(Interlocked.Increment(ref s_NextHook));
		}

		public static bool UnhookWindowsHookEx(IntPtr hhk)
		{
			return hhk != IntPtr.Zero;
		}

		public static int CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, ref Message m)
		{
			return 0;
		}

		public static int CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, ref NWin32.MOUSEHOOKSTRUCT hook)
		{
			return 0;
		}

		public static int CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, ref NWin32.MSLLHOOKSTRUCT hook)
		{
			return 0;
		}

		public static int CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, ref NWin32.CWPSTRUCT cwp)
		{
			return 0;
		}

		public static int CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam)
		{
			return 0;
		}

		/// <summary>
		/// Window procedures can't be replaced: nothing was there before (IntPtr.Zero).
		/// </summary>
		public static IntPtr SetWindowLong(IntPtr hWnd, int nIndex, WindowProc newProc)
		{
			return IntPtr.Zero;
		}

		public static IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr newProc)
		{
			return IntPtr.Zero;
		}

		#endregion

		#region Windows

		/// <summary>
		/// Shows (or, with AW_HIDE, hides) the window without activating it; the animation itself
		/// is not played.
		/// </summary>
		public static bool AnimateWindow(IntPtr hWnd, int time, int flags)
		{
			ShowWindow(hWnd, (flags & AW_HIDE) != 0 ? SW_HIDE : SW_SHOWNOACTIVATE);
			return true;
		}

		/// <summary>
		/// Menus can have drop shadows (they draw them themselves).
		/// </summary>
		public static bool CanHaveShadow()
		{
			return true;
		}

		public static IntPtr GetActiveWindow()
		{
			Form form = Form.ActiveForm;
			return form != null ? form.Handle : IntPtr.Zero;
		}

		/// <summary>
		/// Which window holds the mouse is not known here: none.
		/// </summary>
		public static IntPtr GetCapture()
		{
			return IntPtr.Zero;
		}

		/// <summary>
		/// The control of an open form that holds the mouse lets it go.
		/// </summary>
		public static bool ReleaseCapture()
		{
			foreach(Form form in Application.OpenForms)
				ReleaseCapture(form);
			return true;
		}

		private static void ReleaseCapture(Control control)
		{
			if(control.Capture)
				control.Capture = false;
			foreach(Control child in control.Controls)
				ReleaseCapture(child);
		}

		/// <summary>
		/// There are no native scroll bars to set: returns the position asked for.
		/// </summary>
		public static int SetScrollInfo(IntPtr hWnd, int fnBar, ref NWin32.SCROLLINFO info, bool redraw)
		{
			return info.nPos;
		}

		/// <summary>
		/// Scrolls the window's contents: its child controls move by (dx, dy) with
		/// SW_SCROLLCHILDREN, and the window is repainted.
		/// </summary>
		public static int ScrollWindowEx(IntPtr hWnd, int dx, int dy, IntPtr prcScroll, ref NWin32.RECT scroll, IntPtr hrgnUpdate, ref NWin32.RECT clip, int flags)
		{
			Control control = Control.FromHandle(hWnd);
			if(control == null)
				return 0;
			if((flags & SW_SCROLLCHILDREN) != 0)
			{
				// As the system does, the child windows move and their controls are not told (the
				// caller updates their bounds from the windows): moving the controls one by one
				// would lay the window out with half of them moved.
				foreach(Control child in control.Controls)
				{
					if(child.IsHandleCreated && s_SetWindowPos != null)
						s_SetWindowPos.Invoke(null, new object[] { child.Handle, child.Left + dx, child.Top + dy, child.Width, child.Height });
					else
						child.Location = new Point(child.Left + dx, child.Top + dy);
				}
			}
			control.Invalidate(true);
			return 1;
		}

		#endregion

		/// <summary>
		/// Calls the window procedure of the native window (or control) of the handle.
		/// </summary>
		private static bool CallWindowProcedure(ref Message m)
		{
			// Windows Forms' own dispatch reaches the window's latest listener (a command's
			// hosted-control window) first, as a subclassed window procedure does.
			if(s_Dispatch != null && NativeWindow.FromHandle(m.HWnd) != null)
			{
				Type msgType = s_Dispatch.GetParameters()[1].ParameterType;
				m.Result = (IntPtr)s_Dispatch.Invoke(null, new object[] { m.HWnd, Enum.ToObject(msgType, m.Msg), m.WParam, m.LParam });
				return true;
			}
			object window = NativeWindow.FromHandle(m.HWnd);
			MethodInfo method = s_NativeWndProc;
			if(window == null)
			{
				window = Control.FromHandle(m.HWnd);
				method = s_ControlWndProc;
			}
			if(window == null)
				return false;
			object[] args = new object[] { m };
			method.Invoke(window, args);
			m = (Message)args[0];
			return true;
		}

		/// <summary>
		/// Takes every message of the queue into s_Queue while GetMessage pumps it.
		/// </summary>
		private class MessageCatcher : IMessageFilter
		{
			public bool PreFilterMessage(ref Message m)
			{
				// Paints are left to the pump: Windows Forms here offers a window's paint again
				// until it is painted, so a taken paint would keep the pump from returning.
				if(m.Msg == WM_PAINT || m.Msg == WM_NCPAINT)
					return false;
				MSG msg = new MSG();
				msg.hwnd = m.HWnd;
				msg.msg = m.Msg;
				msg.wParam = m.WParam;
				msg.lParam = m.LParam;
				lock(s_Queue)
					s_Queue.Enqueue(msg);
				return true;
			}

			internal bool Active;
		}

		private static readonly Queue s_Queue = new Queue();
		private static readonly MessageCatcher s_Catcher = new MessageCatcher();
		private static readonly MethodInfo s_NativeWndProc = typeof(NativeWindow).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
		// Mono's windowing layer and its record of a window (null on a runtime without them).
		private static readonly Type s_Windowing = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
		private static readonly Type s_WindowRecord = typeof(Control).Assembly.GetType("System.Windows.Forms.Hwnd");
		// Mono's own window positioning (moves a window without its control knowing).
		private static readonly MethodInfo s_SetWindowPos = s_Windowing == null ? null :
			s_Windowing.GetMethod("SetWindowPos", BindingFlags.Static | BindingFlags.NonPublic, null, new Type[] { typeof(IntPtr), typeof(int), typeof(int), typeof(int), typeof(int) }, null);
		private static readonly MethodInfo s_ControlWndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
		private static int s_NextHook;
		private static bool s_DeliversTaken;

		private const int WM_PAINT = 0x000F;
		private const int WM_MOUSEMOVE = 0x0200;
		private const int WM_KEYFIRST = 0x0100;
		private const int WM_KEYLAST = 0x0108;
		private const int AW_HIDE = 0x00010000;
		private const int SW_SCROLLCHILDREN = 0x0001;
		// Windows Forms' dispatch of a message to the window of a handle (all its listeners).
		private static readonly MethodInfo s_Dispatch = typeof(NativeWindow).GetMethod("WndProc", BindingFlags.Static | BindingFlags.NonPublic);
	}
}
