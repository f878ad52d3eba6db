// Stand-in for the outside Nevron libraries' Windows MDI pieces: the MDI messages (Msgs), the
// document host interface, and what Windows does for a multiple-document client and its children
// (the MDICLIENT window class and DefMDIChildProc), which Mono does not have:
// - DefMDIClientProc: the client keeps its active child (WM_MDIACTIVATE, WM_MDIGETACTIVE), activates
//   the next or previous one (WM_MDINEXT), maximizes and restores a child (WM_MDIMAXIMIZE,
//   WM_MDIRESTORE), destroys one and activates the next (WM_MDIDESTROY), and cascades, tiles and
//   arranges the minimized ones (WM_MDICASCADE, WM_MDITILE, WM_MDIICONARRANGE);
// - DefMDIChildProc: a child activates when clicked (WM_CHILDACTIVATE, which a message filter sends
//   on a button press inside it, as Windows does), moves and sizes by its frame and by the system
//   commands, and maximizes or restores on a caption double-click;
// - ShowWindow on a child: maximized fills the client, minimized is a caption-high strip along the
//   client's bottom edge, restore brings back its normal bounds; GetWindowPlacement and
//   SetWindowPlacement read and set where a minimized child lies.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Nevron.UI.WinForm
{
	public enum Msgs
	{
		WM_HELP = 0x0053,
		WM_SETICON = 0x0080,
		WM_MDIDESTROY = 0x0221,
		WM_MDIACTIVATE = 0x0222,
		WM_MDIRESTORE = 0x0223,
		WM_MDIMAXIMIZE = 0x0225
	}
}

namespace Nevron.UI
{
	/// <summary>
	/// A window that hosts a document (an MDI child).
	/// </summary>
	public interface INUIDocumentHost
	{
	}
}

namespace Nevron.Utility
{
	public static partial class NUser32
	{
		// the messages, hit codes and styles an MDI child names
		public const int WM_CHILDACTIVATE = 0x0022;
		public const int WM_MOUSEACTIVATE = 0x0021;
		public const int WM_NCCALCSIZE = 0x0083;
		public const int WM_NCHITTEST = 0x0084;
		public const int WM_NCACTIVATE = 0x0086;
		public const int WM_NCMOUSEMOVE = 0x00A0;
		public const int WM_NCLBUTTONUP = 0x00A2;
		public const int WM_NCRBUTTONUP = 0x00A5;
		public const int HTCAPTION = 2;
		public const int GWL_STYLE = -16;
		public const int WS_VISIBLE = 0x10000000;
		public const int WS_EX_MDICHILD = 0x0040;
		const int WM_MDIDESTROY = 0x0221;
		const int WM_MDIACTIVATE = 0x0222;
		const int WM_MDIRESTORE = 0x0223;
		const int WM_MDINEXT = 0x0224;
		const int WM_MDIMAXIMIZE = 0x0225;
		const int WM_MDITILE = 0x0226;
		const int WM_MDICASCADE = 0x0227;
		const int WM_MDIICONARRANGE = 0x0228;
		const int WM_MDIGETACTIVE = 0x0229;

		public struct CLIENTCREATESTRUCT
		{
			public IntPtr hWindowMenu;
			public int idFirstChild;
		}

		public struct WINDOWPLACEMENT
		{
			public int length;
			public int flags;
			public int showCmd;
			public int ptMinPosition_x;
			public int ptMinPosition_y;
		}

		/// <summary>
		/// Where the window lies while minimized (its parent's coordinates) and how it is shown.
		/// </summary>
		public static bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT placement)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;
			FormWindowState state = GetState(hWnd);
			placement.showCmd = state == FormWindowState.Minimized ? SW_SHOWMINIMIZED : state == FormWindowState.Maximized ? SW_MAXIMIZE : 1;
			placement.ptMinPosition_x = state == FormWindowState.Minimized ? control.Left : -1;
			placement.ptMinPosition_y = state == FormWindowState.Minimized ? control.Top : -1;
			return true;
		}

		/// <summary>
		/// With WPF_SETMINPOSITION (1), moves a minimized window to the minimized position given.
		/// </summary>
		public static bool SetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT placement)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;
			if ((placement.flags & 1) != 0 && GetState(hWnd) == FormWindowState.Minimized)
				control.Location = new Point(placement.ptMinPosition_x, placement.ptMinPosition_y);
			return true;
		}

		/// <summary>
		/// Gives the window of the handle the keyboard focus.
		/// </summary>
		public static IntPtr SetFocus(IntPtr hWnd)
		{
			Control control = Control.FromHandle(hWnd);
			if (control != null)
				control.Focus();
			return IntPtr.Zero;
		}

		/// <summary>
		/// The window's bounds for the client rectangle given: the same, there being no system
		/// frame here (windows that have one paint it themselves).
		/// </summary>
		public static bool AdjustWindowRectEx(ref NWin32.RECT rect, int style, bool menu, int exStyle)
		{
			return true;
		}

		#region The MDI client

		/// <summary>
		/// What the Windows MDI client does with the message; false when it is not an MDI message.
		/// </summary>
		public static bool DefMDIClientProc(Control client, ref Message m)
		{
			Control child = Control.FromHandle(m.WParam);
			if (child != null && child.Parent != client)
				child = null;
			switch (m.Msg)
			{
				case WM_MDIGETACTIVE:
					Control active = ActiveMdiChild(client);
					m.Result = active == null ? IntPtr.Zero : active.Handle;
					return true;
				case WM_MDIACTIVATE:
					if (child != null)
						ActivateMdiChild(client, child);
					return true;
				case WM_MDINEXT:
					List<Control> children = MdiChildren(client);
					if (children.Count < 2)
						return true;
					if (child == null || !children.Contains(child))
						child = children[0];
					// next: the one behind it, and it goes to the back; previous: the last one
					Control next = m.LParam == IntPtr.Zero ? children[(children.IndexOf(child) + 1) % children.Count] : children[children.Count - 1];
					ActivateMdiChild(client, next);
					if (m.LParam == IntPtr.Zero)
						child.SendToBack();
					return true;
				case WM_MDIMAXIMIZE:
					if (child != null)
						ShowWindow(child.Handle, SW_MAXIMIZE);
					return true;
				case WM_MDIRESTORE:
					if (child != null)
						ShowWindow(child.Handle, SW_RESTORE);
					return true;
				case WM_MDIDESTROY:
					DestroyMdiChild(client, child);
					return true;
				case WM_MDICASCADE:
				case WM_MDITILE:
				case WM_MDIICONARRANGE:
					Arrange(client, m.Msg, m.WParam.ToInt32());
					return true;
			}
			return false;
		}

		/// <summary>
		/// The MDI client's handler of WM_MDIDESTROY leaves it to its base class's default
		/// procedure, which on Windows is the MDI client's and under Mono does nothing: once the
		/// client's window procedure is done, this destroys the child.
		/// </summary>
		static void MdiClientDestroy(IntPtr hWnd, IntPtr child)
		{
			Control client = Control.FromHandle(hWnd);
			Control window = Control.FromHandle(child);
			if (client != null && window != null && window.Parent == client && IsMdiChild(window))
				DestroyMdiChild(client, window);
		}

		/// <summary>
		/// Destroys the child; when it was the active one, the one behind it becomes active
		/// (maximized if it was).
		/// </summary>
		static void DestroyMdiChild(Control client, Control child)
		{
			if (child == null || child.IsDisposed)
				return;
			bool wasActive = ActiveMdiChild(client) == child;
			bool wasMaximized = GetState(child.Handle) == FormWindowState.Maximized;
			s_ActiveChildren.Remove(client);
			s_States.Remove(child.Handle);
			child.Dispose();
			List<Control> rest = MdiChildren(client);
			if (!wasActive || rest.Count == 0)
				return;
			ActivateMdiChild(client, rest[0]);
			if (wasMaximized)
				ShowWindow(rest[0].Handle, SW_MAXIMIZE);
		}

		/// <summary>
		/// The client's active child, if it is still there.
		/// </summary>
		static Control ActiveMdiChild(Control client)
		{
			Control active;
			if (!s_ActiveChildren.TryGetValue(client, out active))
				return null;
			if (active.IsDisposed || active.Parent != client)
			{
				s_ActiveChildren.Remove(client);
				return null;
			}
			return active;
		}

		/// <summary>
		/// Makes child the active one, in front of the others, and tells it and the one it replaces
		/// (WM_MDIACTIVATE: wParam the child deactivated, lParam the child activated).
		/// </summary>
		static void ActivateMdiChild(Control client, Control child)
		{
			Control old = ActiveMdiChild(client);
			child.BringToFront();
			if (old == child)
				return;
			s_ActiveChildren[client] = child;
			IntPtr oldHandle = old == null ? IntPtr.Zero : old.Handle;
			if (old != null)
				SendMessage(oldHandle, WM_MDIACTIVATE, oldHandle, child.Handle);
			SendMessage(child.Handle, WM_MDIACTIVATE, oldHandle, child.Handle);
		}

		/// <summary>
		/// The client's shown children, front to back.
		/// </summary>
		static List<Control> MdiChildren(Control client)
		{
			List<Control> children = new List<Control>();
			foreach (Control c in client.Controls)
				if (c.Visible && IsMdiChild(c))
					children.Add(c);
			return children;
		}

		static bool IsMdiChild(Control control)
		{
			PropertyInfo cp = typeof(Control).GetProperty("CreateParams", BindingFlags.NonPublic | BindingFlags.Instance);
			return control.Parent != null && (((CreateParams)cp.GetValue(control, null)).ExStyle & WS_EX_MDICHILD) != 0;
		}

		/// <summary>
		/// Cascade: normal children one caption step apart from the top left; tile: side by side
		/// (wParam 1, MDITILE_HORIZONTAL: one above the other); both restore a maximized child and
		/// leave minimized ones along the bottom, which icon-arrange lines up.
		/// </summary>
		static void Arrange(Control client, int msg, int how)
		{
			List<Control> children = MdiChildren(client);
			children.Reverse();
			List<Control> normal = new List<Control>();
			int slot = 0;
			foreach (Control c in children)
			{
				if (GetState(c.Handle) == FormWindowState.Minimized)
					c.Location = MinimizedLocation(client, c, slot++);
				else if (msg != WM_MDIICONARRANGE)
				{
					if (GetState(c.Handle) == FormWindowState.Maximized)
						ShowWindow(c.Handle, SW_RESTORE);
					normal.Add(c);
				}
			}
			if (normal.Count == 0)
				return;
			Rectangle area = client.ClientRectangle;
			if (slot > 0)
				area.Height -= children.Find(c => GetState(c.Handle) == FormWindowState.Minimized).Height;
			int step = SystemInformation.CaptionHeight + SystemInformation.FrameBorderSize.Height;
			for (int i = 0; i < normal.Count; i++)
			{
				if (msg == WM_MDICASCADE)
					normal[i].Bounds = new Rectangle(i * step, i * step, area.Width * 3 / 4, area.Height * 3 / 4);
				else if (how == 1)
					normal[i].Bounds = new Rectangle(0, area.Height * i / normal.Count, area.Width, area.Height / normal.Count);
				else
					normal[i].Bounds = new Rectangle(area.Width * i / normal.Count, 0, area.Width / normal.Count, area.Height);
			}
		}

		/// <summary>
		/// Where the slot-th minimized child lies: left to right along the client's bottom edge.
		/// </summary>
		static Point MinimizedLocation(Control client, Control child, int slot)
		{
			return new Point(slot * child.Width, client.ClientSize.Height - child.Height);
		}

		/// <summary>
		/// ShowWindow's maximize, minimize and restore for an MDI child; false for anything else.
		/// </summary>
		static bool SetMdiChildPlacement(Control child, int nCmdShow)
		{
			if (!IsMdiChild(child) || (nCmdShow != SW_MAXIMIZE && nCmdShow != SW_MINIMIZE && nCmdShow != SW_SHOWMINIMIZED && nCmdShow != SW_RESTORE))
				return false;
			IntPtr hWnd = child.Handle;
			FormWindowState old = GetState(hWnd);
			if (old == FormWindowState.Normal)
				s_RestoreBounds[hWnd] = child.Bounds;
			child.Visible = true;
			if (nCmdShow == SW_MAXIMIZE)
			{
				s_States[hWnd] = FormWindowState.Maximized;
				child.Bounds = child.Parent.ClientRectangle;
			}
			else if (nCmdShow == SW_RESTORE)
			{
				s_States[hWnd] = FormWindowState.Normal;
				if (old != FormWindowState.Normal)
					child.Bounds = s_RestoreBounds[hWnd];
			}
			else if (old != FormWindowState.Minimized)
			{
				s_States[hWnd] = FormWindowState.Minimized;
				int slot = 0;
				foreach (Control c in child.Parent.Controls)
					if (c != child && c.Visible && GetState(c.Handle) == FormWindowState.Minimized)
						slot++;
				child.Size = new Size(SystemInformation.MinimizedWindowSize.Width, SystemInformation.CaptionHeight + 2 * SystemInformation.FrameBorderSize.Height);
				child.Location = MinimizedLocation(child.Parent, child, slot);
			}
			NotifySize(hWnd);
			// Mono moves an empty client area out of the window, and with it the origin the child
			// measures the mouse from: a minimized strip keeps a client row below its frame.
			if (GetState(hWnd) == FormWindowState.Minimized && child.ClientSize.Height < 1)
				child.Bounds = Rectangle.FromLTRB(child.Left, child.Top + child.ClientSize.Height - 1, child.Right, child.Bottom);
			// A maximized child's frame lies outside the client, as Windows places it.
			for (int i = 0; i < 2 && nCmdShow == SW_MAXIMIZE; i++)
			{
				Rectangle client = child.Parent.RectangleToClient(child.RectangleToScreen(child.ClientRectangle));
				Rectangle area = child.Parent.ClientRectangle;
				child.Bounds = Rectangle.FromLTRB(child.Left - client.Left, child.Top - client.Top, child.Right + area.Right - client.Right, child.Bottom + area.Bottom - client.Bottom);
			}
			return true;
		}

		#endregion

		#region The MDI child

		/// <summary>
		/// What Windows' default procedure of an MDI child does with the message.
		/// </summary>
		public static IntPtr DefMDIChildProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			Control child = Control.FromHandle(hWnd);
			if (child == null || child.Parent == null)
				return IntPtr.Zero;
			int hit = wParam.ToInt32();
			switch (msg)
			{
				case WM_CHILDACTIVATE:
					if (ActiveMdiChild(child.Parent) != child)
						SendMessage(child.Parent.Handle, WM_MDIACTIVATE, hWnd, IntPtr.Zero);
					break;
				case WM_NCLBUTTONDOWN:
					if (hit == WMAPI.HTCAPTION)
						TrackFrame(child, 0);
					else if (hit >= WMAPI.HTLEFT && hit <= 17)
						TrackFrame(child, hit - 9);
					break;
				case WM_NCLBUTTONDBLCLK:
					if (hit == WMAPI.HTCAPTION)
						SendMessage(hWnd, WM_SYSCOMMAND, new IntPtr(GetState(hWnd) == FormWindowState.Normal ? SC_MAXIMIZE : SC_RESTORE), IntPtr.Zero);
					break;
				default:
					Message m = Message.Create(hWnd, msg, wParam, lParam);
					s_DefaultProc.DefWndProc(ref m);
					return m.Result;
			}
			return IntPtr.Zero;
		}

		/// <summary>
		/// An MDI child hands the system commands it does not carry out itself to its base class's
		/// default procedure, which on Windows (DefWindowProc) moves or sizes the window (SC_MOVE,
		/// SC_SIZE) and under Mono does nothing: once the child's window procedure is done, this
		/// does it.
		/// </summary>
		static void MdiChildSysCommand(IntPtr hWnd, int command)
		{
			Control child = Control.FromHandle(hWnd);
			if (child == null || child.IsDisposed || !IsMdiChild(child))
				return;
			if ((command & 0xFFF0) == SC_MOVE)
				TrackFrame(child, 0);
			else if ((command & 0xFFF0) == SC_SIZE)
				TrackFrame(child, (command & 0xF) == 0 ? 8 : command & 0xF);
		}

		/// <summary>
		/// Windows activates an MDI child when a button is pressed inside it (WM_CHILDACTIVATE):
		/// from the first call on, a message filter sends it.
		/// </summary>
		public static bool FilterMdiChildActivation()
		{
			if (s_ActivationFilter == null)
			{
				s_ActivationFilter = new ActivationFilter();
				Application.AddMessageFilter(s_ActivationFilter);
			}
			return true;
		}

		class ActivationFilter : IMessageFilter
		{
			public bool PreFilterMessage(ref Message m)
			{
				if (m.Msg != 0x0201 && m.Msg != 0x0204 && m.Msg != WM_NCLBUTTONDOWN && m.Msg != 0x00A4)
					return false;
				for (Control c = Control.FromHandle(m.HWnd); c != null; c = c.Parent)
				{
					if (IsMdiChild(c))
					{
						SendMessage(c.Handle, WM_CHILDACTIVATE, IntPtr.Zero, IntPtr.Zero);
						break;
					}
				}
				return false;
			}
		}

		#endregion

		static ActivationFilter s_ActivationFilter;
		static readonly NativeWindow s_DefaultProc = new NativeWindow();
		static readonly Dictionary<Control, Control> s_ActiveChildren = new Dictionary<Control, Control>();
	}
}
