// Stand-in for the outside Nevron.Utility library's shell wrapper NShell32: the application-bar
// (task bar) calls of Windows, which is not here. There is no task bar: it is the strip of the primary
// screen outside its working area (an empty strip along the bottom edge when there is none). The
// application bars registered through SHAppBarMessage are kept in this process; with no other bar on
// the screen, a proposed position is granted as it is, and the working area that maximized windows
// fill leaves out the bars' strips.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.Utility
{
	public static class NShell32
	{
		public const int ABE_LEFT = 0;
		public const int ABE_TOP = 1;
		public const int ABE_RIGHT = 2;
		public const int ABE_BOTTOM = 3;

		public const int ABN_STATECHANGE = 0;
		public const int ABN_POSCHANGED = 1;
		public const int ABN_FULLSCREENAPP = 2;
		public const int ABN_WINDOWARRANGE = 3;

		private const int ABM_NEW = 0;
		private const int ABM_REMOVE = 1;
		private const int ABM_QUERYPOS = 2;
		private const int ABM_SETPOS = 3;
		private const int ABM_GETTASKBARPOS = 5;

		public struct APPBARDATA
		{
			public int cbSize;
			public IntPtr hWnd;
			public int uCallbackMessage;
			public int uEdge;
			public NWin32.RECT rc;
			public IntPtr lParam;
		}

		/// <summary>
		/// Registers (ABM_NEW) and removes (ABM_REMOVE) an application bar, grants the position it
		/// proposes (ABM_QUERYPOS, ABM_SETPOS; maximized windows then fill the working area left)
		/// and tells where the task bar is (ABM_GETTASKBARPOS).
		/// Answers zero for a message it does not carry out.
		/// </summary>
		public static IntPtr SHAppBarMessage(int message, ref APPBARDATA data)
		{
			switch (message)
			{
				case ABM_NEW:
					if (s_AppBars.ContainsKey(data.hWnd))
						return IntPtr.Zero;
					s_AppBars.Add(data.hWnd, new APPBARDATA());
					return new IntPtr(1);
				case ABM_REMOVE:
					bool removed = s_AppBars.Remove(data.hWnd);
					NUser32.FitMaximizedWindows();
					return new IntPtr(removed ? 1 : 0);
				case ABM_SETPOS:
					if (s_AppBars.ContainsKey(data.hWnd))
						s_AppBars[data.hWnd] = data;
					NUser32.FitMaximizedWindows();
					return new IntPtr(1);
				case ABM_QUERYPOS:
					return new IntPtr(1);
				case ABM_GETTASKBARPOS:
					Rectangle bounds = GetTaskBarBounds();
					data.rc.left = bounds.Left;
					data.rc.top = bounds.Top;
					data.rc.right = bounds.Right;
					data.rc.bottom = bounds.Bottom;
					data.uEdge = EdgeOf(GetTaskBarDockEdge());
					return new IntPtr(1);
			}
			return IntPtr.Zero;
		}

		/// <summary>
		/// The working area of the window's screen less the strips of the application bars docked
		/// there.
		/// </summary>
		public static Rectangle GetWorkingArea(Control control)
		{
			Rectangle work = Screen.GetWorkingArea(control);
			int left = work.Left, top = work.Top, right = work.Right, bottom = work.Bottom;
			foreach (APPBARDATA bar in s_AppBars.Values)
			{
				switch (bar.uEdge)
				{
					case ABE_LEFT: left = Math.Max(left, bar.rc.right); break;
					case ABE_TOP: top = Math.Max(top, bar.rc.bottom); break;
					case ABE_RIGHT: right = Math.Min(right, bar.rc.left); break;
					default: bottom = Math.Min(bottom, bar.rc.top); break;
				}
			}
			return Rectangle.FromLTRB(left, top, right, bottom);
		}

		/// <summary>
		/// The bounds of the task bar: the widest strip of the primary screen outside its working area.
		/// </summary>
		public static Rectangle GetTaskBarBounds()
		{
			Rectangle screen = Screen.PrimaryScreen.Bounds;
			Rectangle work = Screen.PrimaryScreen.WorkingArea;
			switch (GetTaskBarDockEdge())
			{
				case DockStyle.Top:
					return Rectangle.FromLTRB(screen.Left, screen.Top, screen.Right, work.Top);
				case DockStyle.Left:
					return Rectangle.FromLTRB(screen.Left, screen.Top, work.Left, screen.Bottom);
				case DockStyle.Right:
					return Rectangle.FromLTRB(work.Right, screen.Top, screen.Right, screen.Bottom);
				default:
					return Rectangle.FromLTRB(screen.Left, work.Bottom, screen.Right, screen.Bottom);
			}
		}

		/// <summary>
		/// The screen edge the task bar is docked at (Bottom when the working area fills the screen).
		/// </summary>
		public static DockStyle GetTaskBarDockEdge()
		{
			Rectangle screen = Screen.PrimaryScreen.Bounds;
			Rectangle work = Screen.PrimaryScreen.WorkingArea;
			if (work.Top > screen.Top)
				return DockStyle.Top;
			if (work.Left > screen.Left)
				return DockStyle.Left;
			if (work.Right < screen.Right)
				return DockStyle.Right;
			return DockStyle.Bottom;
		}

		/// <summary>
		/// The dock style of an ABE_* edge.
		/// </summary>
		public static DockStyle GetTaskBarDockEdge(int edge)
		{
			switch (edge)
			{
				case ABE_LEFT: return DockStyle.Left;
				case ABE_TOP: return DockStyle.Top;
				case ABE_RIGHT: return DockStyle.Right;
				default: return DockStyle.Bottom;
			}
		}

		/// <summary>
		/// Whether the task bar stays above other windows: there is none here to do so.
		/// </summary>
		public static bool IsTaskBarTopMost()
		{
			return false;
		}

		private static int EdgeOf(DockStyle dock)
		{
			switch (dock)
			{
				case DockStyle.Left: return ABE_LEFT;
				case DockStyle.Top: return ABE_TOP;
				case DockStyle.Right: return ABE_RIGHT;
				default: return ABE_BOTTOM;
			}
		}

		private static readonly Dictionary<IntPtr, APPBARDATA> s_AppBars = new Dictionary<IntPtr, APPBARDATA>();
	}
}
