/*
 * Base class for popup controls that wraps Win32 hooks, subclassing of the active form and a
 * private modal message loop. installedHooks records which hooks are live. UnhookAll,
 * RestoreSubclassedForm and RemoveFilter undo the setup, called from EndMessageLoop or from
 * Dispose. BeginMessageLoop pumps the thread queue itself and sends each message through the
 * virtual PreFilterMessage, where true swallows and false dispatches. It runs until EndMessageLoop
 * sets loopExitRequested. The same object can also be registered through AddFilter to filter the
 * normal WinForms loop.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class MessageHookManager : IMessageFilter, IDisposable
	{
		#region Constructors

		public MessageHookManager()
		{
			filterInstalled = false;
			// Each callback is wrapped in a delegate once and kept in a field, so it stays
			// reachable while native code holds the pointer passed to SetWindowsHookEx or
			// SetWindowLong.
			m_MessagePreviewHandler = new MessagePreviewProc(PreviewMessage);
			m_MousePreviewHandler = new MouseHookProc(PreviewMouse);
			m_LowMousePreviewHandler = new LowMouseHookProc(PreviewLowMouse);
			m_WndProcHandler = new CallWndProcHookProc(WndProcPreview);
			m_ShellHandler = new ShellHookProc(ShellPreview);
			m_KeyboardHandler = new KeyboardHookProc(KeyboardPreview);
			m_ActiveFormWindowProc = new WindowProc(FormWindowProc);
			m_MessageProc = new MsgFilterHookProc(MsgFilterProc);
			installedHooks = HookKind.None;
			filteredWindows = new ArrayList();
			menuWindows = new ArrayList();
		}

		/// <summary>
		/// The finalizer also runs PerformDispose, because hooks and the subclassed procedure are
		/// native state the garbage collector does not track.
		/// </summary>
		~MessageHookManager()
		{
			Dispose(false);
		}

		#endregion

		#region IDisposable

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		protected void Dispose(bool disposing)
		{
			// The disposed flag turns a second Dispose, or the finalizer after Dispose, into a
			// no-op.
			if (disposed)
				return;

			disposed = true;
			PerformDispose();
		}
		/// <summary>
		/// Overridable cleanup. The filter, hooks and window procedure are removed before the
		/// handles are zeroed, because restoring needs originalWndProc.
		/// </summary>
		protected virtual void PerformDispose()
		{
			RemoveFilter();
			UnhookAll();
			RestoreSubclassedForm();

			subclassedControl = null;
			mouseHookHandle = IntPtr.Zero;
			lowMouseHookHandle = IntPtr.Zero;
			messageHookHandle = IntPtr.Zero;
			wndProcHookHandle = IntPtr.Zero;
			shellHookHandle = IntPtr.Zero;
			keyboardHookHandle = IntPtr.Zero;
			originalWndProc = IntPtr.Zero;

			m_MessagePreviewHandler = null;
			m_MousePreviewHandler = null;
			m_LowMousePreviewHandler = null;
			m_WndProcHandler = null;
			m_ShellHandler = null;
			m_KeyboardHandler = null;
			m_ActiveFormWindowProc = null;

			installedHooks = HookKind.None;
			filteredWindows.Clear();
		}

		#endregion

		#region Hook Procedures

		/// <summary>
		/// The base hook procedures only chain to the next hook. A zero handle means the hook was
		/// already removed. Exceptions become 0 so they never cross back into the native caller.
		/// </summary>
		protected virtual int PreviewMessage(int code, IntPtr wparam, ref Message m)
		{
			if (messageHookHandle == IntPtr.Zero)
				return 0;

			try
			{
				return NUser32.CallNextHookEx(messageHookHandle, code, wparam, ref m);
			}
			catch
			{
				return 0;
			}
		}
		protected virtual int PreviewMouse(int code, IntPtr wparam, ref NWin32.MOUSEHOOKSTRUCT hook)
		{
			if (mouseHookHandle == IntPtr.Zero)
				return 0;

			try
			{
				return NUser32.CallNextHookEx(mouseHookHandle, code, wparam, ref hook);
			}
			catch
			{
				return 0;
			}
		}
		protected virtual int PreviewLowMouse(int code, IntPtr wparam, ref NWin32.MSLLHOOKSTRUCT hook)
		{
			if (lowMouseHookHandle == IntPtr.Zero)
				return 0;

			try
			{
				return NUser32.CallNextHookEx(lowMouseHookHandle, code, wparam, ref hook);
			}
			catch
			{
				return 0;
			}
		}
		protected virtual int WndProcPreview(int code, IntPtr wparam, ref NWin32.CWPSTRUCT cwp)
		{
			if (wndProcHookHandle == IntPtr.Zero)
				return 0;

			try
			{
				return NUser32.CallNextHookEx(wndProcHookHandle, code, wparam, ref cwp);
			}
			catch
			{
				return 0;
			}
		}
		protected virtual int ShellPreview(int code, IntPtr wparam, IntPtr lparam)
		{
			if (shellHookHandle == IntPtr.Zero)
				return 0;

			try
			{
				return NUser32.CallNextHookEx(shellHookHandle, code, wparam, lparam);
			}
			catch
			{
				return 0;
			}
		}
		protected virtual int KeyboardPreview(int code, IntPtr wparam, IntPtr lparam)
		{
			if (keyboardHookHandle == IntPtr.Zero)
				return 0;

			try
			{
				return NUser32.CallNextHookEx(keyboardHookHandle, code, wparam, lparam);
			}
			catch
			{
				return 0;
			}
		}
		/// <summary>
		/// Runs as the subclassed form's window procedure. Forcing wParam to 1 on WM_NCACTIVATE
		/// keeps the title bar drawn active while a popup holds activation. Everything else goes to
		/// the saved procedure.
		/// </summary>
		protected virtual int FormWindowProc(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam)
		{
			if (msg == Utility.Constants.WM_NCACTIVATE)
				wparam = (IntPtr)1;

			return NUser32.CallWindowProc(originalWndProc, hwnd, msg, wparam, lparam);
		}
		protected virtual int MsgFilterProc(int code, IntPtr wparam, IntPtr lparam)
		{
			return NUser32.CallNextHookEx(msgFilterHookHandle, code, wparam, lparam);
		}

		#endregion

		#region Hooking

		/// <summary>
		/// Each install is skipped when its installedHooks bit is set. Thread hooks attach to
		/// NUIManager.ThreadID with no module handle, so they see only that thread's messages.
		/// </summary>
		public void PreviewMessageHook()
		{
			if ((installedHooks & HookKind.Message) != 0)
				return;

			messageHookHandle = NUser32.SetWindowsHookEx(WH_GETMESSAGE, m_MessagePreviewHandler, IntPtr.Zero, NUIManager.ThreadID);
			installedHooks |= HookKind.Message;
		}
		public void MouseHook()
		{
			if ((installedHooks & HookKind.Mouse) != 0)
				return;

			mouseHookHandle = NUser32.SetWindowsHookEx(WH_MOUSE, m_MousePreviewHandler, IntPtr.Zero, NUIManager.ThreadID);
			installedHooks |= HookKind.Mouse;
		}
		public void LowMouseHook()
		{
			if ((installedHooks & HookKind.LowMouse) != 0)
				return;

			// A low-level mouse hook is system-wide, so it takes thread id 0 and this module's
			// instance handle.
			IntPtr instance = Marshal.GetHINSTANCE(GetType().Module);
			lowMouseHookHandle = NUser32.SetWindowsHookEx(WH_MOUSE_LL, m_LowMousePreviewHandler, instance, 0);
			installedHooks |= HookKind.LowMouse;
		}
		public void WndProcHook()
		{
			if ((installedHooks & HookKind.WndProc) != 0)
				return;

			wndProcHookHandle = NUser32.SetWindowsHookEx(WH_CALLWNDPROC, m_WndProcHandler, IntPtr.Zero, NUIManager.ThreadID);
			installedHooks |= HookKind.WndProc;
		}
		public void ShellHook()
		{
			if ((installedHooks & HookKind.Shell) != 0)
				return;

			shellHookHandle = NUser32.SetWindowsHookEx(WH_SHELL, m_ShellHandler, IntPtr.Zero, NUIManager.ThreadID);
			installedHooks |= HookKind.Shell;
		}
		public void KeyboardHook()
		{
			if ((installedHooks & HookKind.Keyboard) != 0)
				return;

			keyboardHookHandle = NUser32.SetWindowsHookEx(WH_KEYBOARD, m_KeyboardHandler, IntPtr.Zero, NUIManager.ThreadID);
			installedHooks |= HookKind.Keyboard;
		}
		public void MsgFilterHook()
		{
			if ((installedHooks & HookKind.MsgFilter) != 0)
				return;

			msgFilterHookHandle = NUser32.SetWindowsHookEx(WH_MSGFILTER, m_MessageProc, IntPtr.Zero, NUIManager.ThreadID);
			installedHooks |= HookKind.MsgFilter;
		}

		#endregion

		#region Unhooking

		public void PreviewMessageUnhook()
		{
			// Unhooking is a no-op when the bit is clear. Zeroing the handle makes later calls to
			// the preview procedure return 0 instead of chaining on a dead hook.
			if ((installedHooks & HookKind.Message) == 0)
				return;

			NUser32.UnhookWindowsHookEx(messageHookHandle);
			messageHookHandle = IntPtr.Zero;
			installedHooks &= ~HookKind.Message;
		}
		public void MouseUnhook()
		{
			if ((installedHooks & HookKind.Mouse) == 0)
				return;

			NUser32.UnhookWindowsHookEx(mouseHookHandle);
			mouseHookHandle = IntPtr.Zero;
			installedHooks &= ~HookKind.Mouse;
		}
		public void LowMouseUnhook()
		{
			if ((installedHooks & HookKind.LowMouse) == 0)
				return;

			NUser32.UnhookWindowsHookEx(lowMouseHookHandle);
			lowMouseHookHandle = IntPtr.Zero;
			installedHooks &= ~HookKind.LowMouse;
		}
		public void WndProcUnhook()
		{
			if ((installedHooks & HookKind.WndProc) == 0)
				return;

			NUser32.UnhookWindowsHookEx(wndProcHookHandle);
			wndProcHookHandle = IntPtr.Zero;
			installedHooks &= ~HookKind.WndProc;
		}
		public void ShellUnhook()
		{
			if ((installedHooks & HookKind.Shell) == 0)
				return;

			NUser32.UnhookWindowsHookEx(shellHookHandle);
			shellHookHandle = IntPtr.Zero;
			installedHooks &= ~HookKind.Shell;
		}
		public void KeyboardUnhook()
		{
			if ((installedHooks & HookKind.Keyboard) == 0)
				return;

			NUser32.UnhookWindowsHookEx(keyboardHookHandle);
			keyboardHookHandle = IntPtr.Zero;
			installedHooks &= ~HookKind.Keyboard;
		}
		public void MsgFilterUnhook()
		{
			if ((installedHooks & HookKind.MsgFilter) == 0)
				return;

			NUser32.UnhookWindowsHookEx(msgFilterHookHandle);
			msgFilterHookHandle = IntPtr.Zero;
			installedHooks &= ~HookKind.MsgFilter;
		}
		public void UnhookAll()
		{
			if ((installedHooks & HookKind.Message) != 0)
				PreviewMessageUnhook();
			if ((installedHooks & HookKind.Mouse) != 0)
				MouseUnhook();
			if ((installedHooks & HookKind.WndProc) != 0)
				WndProcUnhook();
			if ((installedHooks & HookKind.Message) != 0)
				PreviewMessageUnhook();
			if ((installedHooks & HookKind.LowMouse) != 0)
				LowMouseUnhook();
			if ((installedHooks & HookKind.Shell) != 0)
				ShellUnhook();
			if ((installedHooks & HookKind.Keyboard) != 0)
				KeyboardUnhook();
			if ((installedHooks & HookKind.MsgFilter) != 0)
				MsgFilterUnhook();

			// Resetting to None lets every Hook method install again later.
			installedHooks = HookKind.None;
		}

		#endregion

		#region Message Loop

		public virtual void BeginMessageLoop()
		{
			BeginMessageLoop(true);
		}
		/// <summary>
		/// Loops may nest. runningLoops counts live loops across all instances, while loopEntered
		/// and loopExitRequested belong to this one.
		/// </summary>
		public virtual void BeginMessageLoop(bool bSubclassForm)
		{
			if (bSubclassForm)
				SubclassActiveForm();

			loopEntered = true;
			loopExitRequested = false;
			runningLoops++;

			NUser32.MSG msg = new NUser32.MSG();
			// Messages already pending are handled by the normal WinForms loop before this pump
			// takes over.
			Application.DoEvents();

			try
			{
				do
				{
					int result = NUser32.GetMessage(ref msg, IntPtr.Zero, 0, 0);
					// GetMessage returns 0 for WM_QUIT and -1 on error. In both cases hooks and
					// the subclass are removed, and a quit is posted again so the outer
					// application loop ends too.
					if (result <= 0)
					{
						UnhookAll();
						RestoreSubclassedForm();
						NUser32.PostQuitMessage((int)msg.wParam);
						break;
					}

					Message message = Message.Create(msg.hwnd, msg.msg, msg.wParam, msg.lParam);
					// Unswallowed messages are dispatched. If exit was requested while this
					// message was being filtered, it is re-posted instead, so the outer loop
					// handles it after this one returns.
					if (!PreFilterMessage(ref message))
					{
						if (!loopExitRequested)
						{
							NUser32.TranslateMessage(ref msg);
							NUser32.DispatchMessage(ref msg);
						}
						else
						{
							NUser32.PostMessage(msg.hwnd, msg.msg, msg.wParam, msg.lParam);
						}
					}
				}
				while (!loopExitRequested);
			}
			catch (Exception)
			{
				// A failure inside the pump ends the loop with the usual cleanup rather than
				// leaving hooks installed.
				EndMessageLoop(true);
			}
		}
		public void EndMessageLoop()
		{
			EndMessageLoop(true);
		}
		public void EndMessageLoop(bool doEvents)
		{
			// Pending painting of the subclassed form is flushed before its procedure is restored.
			// The do-while sees loopExitRequested after the current message and returns.
			Control control = subclassedControl;
			if (control != null)
				control.Update();

			loopExitRequested = true;
			UnhookAll();
			RestoreSubclassedForm();
			menuWindows.Clear();
			loopEntered = false;
			runningLoops--;
		}
		protected virtual bool FilterMessage(ref NUser32.MSG m)
		{
			Message msg = Message.Create(m.hwnd, m.msg, m.wParam, m.lParam);
			return PreFilterMessage(ref msg);
		}

		#endregion

		#region Filtering

		public void AddFilter()
		{
			// Registration happens at most once until RemoveFilter is called. Exceptions from
			// Application are ignored.
			if (filterInstalled)
				return;

			try
			{
				filterInstalled = true;
				Application.AddMessageFilter(this);
			}
			catch
			{
			}
		}
		public void RemoveFilter()
		{
			if (!filterInstalled)
				return;

			try
			{
				filterInstalled = false;
				Application.RemoveMessageFilter(this);
			}
			catch
			{
			}
		}
		protected internal virtual bool GetMouseFiltered(Message m)
		{
			// Returns true when the target handle is in filteredWindows. An empty list filters
			// nothing.
			if (filteredWindows.Count == 0)
				return false;

			foreach (IntPtr handle in filteredWindows)
			{
				if (m.HWnd == handle)
					return true;
			}
			return false;
		}

		#endregion

		#region Subclassing

		internal void SubclassActiveForm()
		{
			if (subclassed)
				return;

			// Prefers Form.ActiveForm and falls back to the Win32 active window if it maps to a
			// managed Control. Without one, nothing is subclassed.
			Form activeForm = Form.ActiveForm;
			Control control = null;
			if (activeForm == null)
			{
				IntPtr activeWindow = NUser32.GetActiveWindow();
				control = Control.FromHandle(activeWindow);
			}
			else
			{
				control = activeForm;
			}

			if (control == null)
				return;

			try
			{
				subclassedControl = control;
				// SetWindowLong returns the previous window procedure. FormWindowProc chains to it
				// and RestoreSubclassedForm puts it back.
				originalWndProc = NUser32.SetWindowLong(control.Handle, GWL_WNDPROC, m_ActiveFormWindowProc);
				subclassed = true;
			}
			catch
			{
			}
		}
		internal void RestoreSubclassedForm()
		{
			// The subclassed flag makes repeat calls no-ops. Update flushes pending painting once
			// the saved procedure is back.
			if (!subclassed)
				return;

			if (subclassedControl == null)
				return;

			try
			{
				NUser32.SetWindowLong(subclassedControl.Handle, GWL_WNDPROC, originalWndProc);
				subclassedControl.Update();
				subclassedControl = null;
				subclassed = false;
			}
			catch
			{
			}
		}

		#endregion

		#region Menus

		internal void AddMenuWindow(NMenuWindow menu)
		{
			// Each NMenuWindow is held at most once. EndMessageLoop clears the list.
			if (!menuWindows.Contains(menu))
				menuWindows.Add(menu);
		}
		internal void RemoveMenuWindow(NMenuWindow menu)
		{
			if (menuWindows.Contains(menu))
				menuWindows.Remove(menu);
		}
		internal bool ContainsMenu(Control c)
		{
			return menuWindows.Contains(c);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Static, so it counts the loops of all managers together. BeginMessageLoop increments it
		/// and EndMessageLoop decrements it.
		/// </summary>
		public static int RunningLoops
		{
			get
			{
				return runningLoops;
			}
		}
		public bool LoopEntered
		{
			get
			{
				return loopEntered;
			}
		}

		#endregion

		#region IMessageFilter

		/// <summary>
		/// Returning true swallows the message. The base lets focus, paint (frame paint too: Mono
		/// queues it, and until it is taken the window is not repainted), hit-test, timer, hover
		/// and leave messages through and swallows everything else.
		/// </summary>
		public virtual bool PreFilterMessage(ref Message m)
		{
			// Subclass overrides call this first and dispatch whatever it lets through before
			// applying their own rules.
			switch (m.Msg)
			{
				case Utility.Constants.WM_SETFOCUS:
				case Utility.Constants.WM_KILLFOCUS:
				case Utility.Constants.WM_PAINT:
				case Utility.Constants.WM_NCPAINT:
				case Utility.Constants.WM_NCHITTEST:
				case Utility.Constants.WM_TIMER:
				case Utility.Constants.WM_NCMOUSEHOVER:
				case Utility.Constants.WM_MOUSEHOVER:
				case Utility.Constants.WM_NCMOUSELEAVE:
				case Utility.Constants.WM_MOUSELEAVE:
					return false;
				default:
					return true;
			}
		}

		#endregion

		#region Fields

		[NonSerialized]
		internal MessagePreviewProc m_MessagePreviewHandler;
		[NonSerialized]
		internal MouseHookProc m_MousePreviewHandler;
		[NonSerialized]
		internal LowMouseHookProc m_LowMousePreviewHandler;
		[NonSerialized]
		internal CallWndProcHookProc m_WndProcHandler;
		[NonSerialized]
		internal ShellHookProc m_ShellHandler;
		[NonSerialized]
		internal KeyboardHookProc m_KeyboardHandler;
		[NonSerialized]
		internal MsgFilterHookProc m_MessageProc;
		[NonSerialized]
		internal WindowProc m_ActiveFormWindowProc;

		[NonSerialized]
		internal IntPtr mouseHookHandle;
		[NonSerialized]
		internal IntPtr lowMouseHookHandle;
		[NonSerialized]
		internal IntPtr messageHookHandle;
		[NonSerialized]
		internal IntPtr msgFilterHookHandle;
		[NonSerialized]
		internal IntPtr wndProcHookHandle;
		[NonSerialized]
		internal IntPtr shellHookHandle;
		[NonSerialized]
		internal IntPtr keyboardHookHandle;
		/// <summary>
		/// Bit set of hooks installed and not yet removed. Each Hook and Unhook method tests and
		/// updates only its own bit.
		/// </summary>
		[NonSerialized]
		internal HookKind installedHooks;
		[NonSerialized]
		internal bool filterInstalled;
		[NonSerialized]
		internal bool loopEntered;
		[NonSerialized]
		internal bool loopExitRequested;
		/// <summary>
		/// Handles compared by GetMouseFiltered. The list is cleared on dispose.
		/// </summary>
		[NonSerialized]
		internal ArrayList filteredWindows;
		[NonSerialized]
		internal ArrayList menuWindows;

		internal IntPtr originalWndProc;
		internal Control subclassedControl;
		internal bool subclassed;
		internal bool disposed;

		private static int runningLoops;

		/// <summary>
		/// Standard Win32 hook type ids for SetWindowsHookEx, plus the SetWindowLong index of the
		/// window procedure.
		/// </summary>
		private const int WH_MSGFILTER = -1;
		private const int WH_KEYBOARD = 2;
		private const int WH_GETMESSAGE = 3;
		private const int WH_CALLWNDPROC = 4;
		private const int WH_MOUSE = 7;
		private const int WH_SHELL = 10;
		private const int WH_MOUSE_LL = 14;
		private const int GWL_WNDPROC = -4;

		#endregion
	}
}
