using System;
using System.Collections;
using System.Windows.Forms;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The modal loop of a toolbar or context menu while its menus are open. It filters the
	/// messages the loop takes from the queue: the owner, its menu windows and the windows listed
	/// in l1ll11III get theirs; a mouse press anywhere else ends the loop; keys go to the keyboard
	/// tool of the innermost open menu.
	/// </summary>
	internal class MessageLoopHook : MessageHookManager
	{
		internal MessageLoopHook(NCommandParent owner)
		{
			m_Owner = owner;
			l1ll11III = new ArrayList();
		}

		/// <summary>
		/// The loop takes the mouse wherever it is: a control still holding it (the bar pressed
		/// to open the menu) lets it go, so a release over a menu reaches that menu.
		/// </summary>
		public override void BeginMessageLoop(bool bSubclassForm)
		{
			NUser32.ReleaseCapture();
			base.BeginMessageLoop(bSubclassForm);
		}

		public override bool PreFilterMessage(ref Message m)
		{
			int msg = m.Msg;
			if(!LoopEntered || m_Owner.IsDisposing)
				return false;

			bool mouse = (msg >= WM_MOUSEMOVE && msg <= WM_MBUTTONDBLCLK) || (msg >= WM_NCMOUSEMOVE && msg <= WM_NCMBUTTONDBLCLK);
			if(mouse)
			{
				Control target = Control.FromHandle(m.HWnd);
				if(IsLoopWindow(target, m.HWnd))
					return false;
				if(msg == WM_MOUSEMOVE || msg == WM_NCMOUSEMOVE)
					return true;
				// A press outside the menus closes them; the press still reaches its window.
				bool press = msg == WM_LBUTTONDOWN || msg == WM_RBUTTONDOWN || msg == WM_MBUTTONDOWN ||
					msg == WM_NCLBUTTONDOWN || msg == WM_NCRBUTTONDOWN || msg == WM_NCMBUTTONDOWN;
				if(press)
					ExitOwnerLoop();
				return false;
			}

			if(msg == WM_KEYDOWN || msg == WM_SYSKEYDOWN)
			{
				Keys key = (Keys)(m.WParam.ToInt64() & 0xFFFF);
				// A hosted control with the focus (a text box in a menu) keeps its keys, but Escape
				// and those the owner's KeyDown handlers take (a control drop-down takes Enter); a
				// listed window (a button showing the menu) gets only its mouse messages.
				Control focused = Control.FromHandle(m.HWnd);
				if(key != Keys.Escape && focused != null && !(focused is NCommandParent) && !l1ll11III.Contains(m.HWnd) && IsLoopWindow(focused, m.HWnd))
					return m_Owner.KeyboardTool != null && m_Owner.KeyboardTool.RaiseKeyDown(key | Control.ModifierKeys);
				return ProcessKey(key | Control.ModifierKeys);
			}
			if(msg == WM_KEYUP || msg == WM_SYSKEYUP || msg == WM_CHAR || msg == WM_SYSCHAR)
			{
				Control focused = Control.FromHandle(m.HWnd);
				return focused == null || focused is NCommandParent || !IsLoopWindow(focused, m.HWnd);
			}
			return false;
		}

		/// <summary>
		/// Whether a window belongs to the loop: the owner, an open menu window or a window within
		/// them, or one of the listed windows.
		/// </summary>
		private bool IsLoopWindow(Control c, IntPtr hwnd)
		{
			if(l1ll11III.Contains(hwnd))
				return true;
			for(; c != null; c = c.Parent)
			{
				if(c == m_Owner || menuWindows.Contains(c) || l1ll11III.Contains(c.Handle))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Gives the key to the innermost open menu's keyboard tool, then to the levels above it.
		/// </summary>
		private bool ProcessKey(Keys keyData)
		{
			ArrayList levels = new ArrayList();
			NCommandParent parent = m_Owner;
			while(parent != null && parent.CommandItems != null)
			{
				levels.Add(parent);
				NCommand dropped = parent.CommandItems[CommandState.DroppedDown];
				parent = dropped != null ? dropped.m_Menu : null;
			}
			for(int i = levels.Count - 1; i >= 0; i--)
			{
				NKeyboardTool tool = ((NCommandParent)levels[i]).KeyboardTool;
				if(tool != null && tool.ProcessKey(keyData))
					return true;
			}
			return true;
		}

		private void ExitOwnerLoop()
		{
			INHookProvider provider = m_Owner as INHookProvider;
			if(provider != null)
				provider.ExitLoop();
			else
				EndMessageLoop();
		}

		private const int WM_KEYDOWN = 0x0100;
		private const int WM_KEYUP = 0x0101;
		private const int WM_CHAR = 0x0102;
		private const int WM_SYSKEYDOWN = 0x0104;
		private const int WM_SYSKEYUP = 0x0105;
		private const int WM_SYSCHAR = 0x0106;
		private const int WM_NCMOUSEMOVE = 0x00A0;
		private const int WM_NCLBUTTONDOWN = 0x00A1;
		private const int WM_NCRBUTTONDOWN = 0x00A4;
		private const int WM_NCMBUTTONDOWN = 0x00A7;
		private const int WM_NCMBUTTONDBLCLK = 0x00A9;
		private const int WM_MOUSEMOVE = 0x0200;
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_RBUTTONDOWN = 0x0204;
		private const int WM_MBUTTONDOWN = 0x0207;
		private const int WM_MBUTTONDBLCLK = 0x0209;

		internal NCommandParent m_Owner;
		/// <summary>
		/// Handles of further windows whose messages pass while the loop runs.
		/// </summary>
		internal ArrayList l1ll11III;
	}
}
