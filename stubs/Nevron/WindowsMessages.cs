// Stand-in for the outside Nevron.Utility library's Windows message and key constants (Constants,
// WM, VK, Msg): the real Windows values of the messages and virtual keys the controls library
// compares with, as const ints (the library uses them as case labels) or, for Msg, as an enum it
// casts to int.
namespace Nevron.Utility
{
	public static class Constants
	{
		public const int WM_DESTROY = 0x0002;
		public const int WM_ACTIVATE = 0x0006;
		public const int WM_SETFOCUS = 0x0007;
		public const int WM_KILLFOCUS = 0x0008;
		public const int WM_PAINT = 0x000F;
		public const int WM_ACTIVATEAPP = 0x001C;
		public const int WM_MOUSEACTIVATE = 0x0021;
		public const int WM_NCHITTEST = 0x0084;
		public const int WM_NCPAINT = 0x0085;
		public const int WM_NCACTIVATE = 0x0086;
		public const int WM_NCLBUTTONDOWN = 0x00A1;
		public const int WM_NCRBUTTONDOWN = 0x00A4;
		public const int WM_KEYDOWN = 0x0100;
		public const int WM_SYSKEYDOWN = 0x0104;
		public const int WM_SYSCOMMAND = 0x0112;
		public const int WM_TIMER = 0x0113;
		public const int WM_MOUSEMOVE = 0x0200;
		public const int WM_LBUTTONDOWN = 0x0201;
		public const int WM_RBUTTONDOWN = 0x0204;
		public const int WM_MOUSEWHEEL = 0x020A;
		public const int WM_NCMOUSEHOVER = 0x02A0;
		public const int WM_MOUSEHOVER = 0x02A1;
		public const int WM_NCMOUSELEAVE = 0x02A2;
		public const int WM_MOUSELEAVE = 0x02A3;

		public const int VK_RETURN = 0x0D;
		public const int VK_ESCAPE = 0x1B;
		public const int VK_UP = 0x26;
		public const int VK_DOWN = 0x28;
	}

	public static class WM
	{
		public const int SETCURSOR = 0x0020;
		public const int NCDESTROY = 0x0082;
		public const int KEYDOWN = 0x0100;
		public const int MOUSEMOVE = 0x0200;
		public const int LBUTTONDOWN = 0x0201;
		public const int LBUTTONUP = 0x0202;
		public const int LBUTTONDBLCLK = 0x0203;
		public const int RBUTTONDOWN = 0x0204;
		public const int RBUTTONUP = 0x0205;
		public const int RBUTTONDBLCLK = 0x0206;
		public const int MBUTTONUP = 0x0208;
		public const int MBUTTONDBLCLK = 0x0209;
		public const int MOUSEWHEEL = 0x020A;
		public const int NCMOUSEHOVER = 0x02A0;
		public const int MOUSEHOVER = 0x02A1;
		public const int NCMOUSELEAVE = 0x02A2;
		public const int MOUSELEAVE = 0x02A3;
	}

	public static class VK
	{
		public const int TAB = 0x09;
		public const int RETURN = 0x0D;
		public const int ESCAPE = 0x1B;
		public const int UP = 0x26;
		public const int DOWN = 0x28;
	}

	public enum Msg
	{
		WM_SETFOCUS = 0x0007,
		WM_KILLFOCUS = 0x0008,
		WM_CONTEXTMENU = 0x007B,
		WM_NCCALCSIZE = 0x0083,
		WM_NCPAINT = 0x0085,
		WM_CHAR = 0x0102
	}
}
