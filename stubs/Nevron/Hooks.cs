// Stand-in for the outside Nevron.Utility library's Windows hook types: the kinds of hook a
// message-hook manager installs and the procedure delegates it hands to the (stand-in) Windows API.
using System;
using System.Windows.Forms;

namespace Nevron.Utility
{
	[Flags]
	public enum HookKind
	{
		None = 0,
		Message = 1,
		Mouse = 2,
		LowMouse = 4,
		WndProc = 8,
		Shell = 16,
		Keyboard = 32,
		MsgFilter = 64
	}

	public delegate int MessagePreviewProc(int code, IntPtr wparam, ref Message m);
	public delegate int MouseHookProc(int code, IntPtr wparam, ref NWin32.MOUSEHOOKSTRUCT hook);
	public delegate int LowMouseHookProc(int code, IntPtr wparam, ref NWin32.MSLLHOOKSTRUCT hook);
	public delegate int CallWndProcHookProc(int code, IntPtr wparam, ref NWin32.CWPSTRUCT cwp);
	public delegate int ShellHookProc(int code, IntPtr wparam, IntPtr lparam);
	public delegate int KeyboardHookProc(int code, IntPtr wparam, IntPtr lparam);
	public delegate int MsgFilterHookProc(int code, IntPtr wparam, IntPtr lparam);
	public delegate int WindowProc(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);
}
