// Stand-in for the outside Nevron.Utility library's Windows API wrappers (NUser32, NGdi32, NWin32,
// NU32). Windows is not here: the constants and structs are as the controls library uses them, and
// each function does its meaning through Windows Forms and System.Drawing (window handles are the
// handles of Windows Forms controls, bitmap handles those of Bitmap.GetHbitmap, device contexts
// are small records of the object selected into them); where there is none it returns the neutral
// value. No Windows DLL is called.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Nevron.Utility
{
	public static class NWin32
	{
		public const uint WS_POPUP = 0x80000000;

		public struct POINT
		{
			public int x;
			public int y;
		}

		public struct SIZE
		{
			public int cx;
			public int cy;
		}

		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		/// <summary>
		/// WM_NCCALCSIZE's rectangles: rgc1 is the window's new bounds, which the window shrinks to
		/// its client area.
		/// </summary>
		public struct NCCALCSIZE_PARAMS
		{
			public RECT rgc1;
			public RECT rgc2;
			public RECT rgc3;
			public IntPtr lppos;
		}

		public struct SCROLLINFO
		{
			public int cbSize;
			public int fMask;
			public int nMin;
			public int nMax;
			public int nPage;
			public int nPos;
		}

		/// <summary>
		/// The message a window-procedure hook sees.
		/// </summary>
		public struct CWPSTRUCT
		{
			public int msg;
		}

		public struct MOUSEHOOKSTRUCT
		{
		}

		public struct MSLLHOOKSTRUCT
		{
		}

		/// <summary>
		/// The header of a notification (WM_NOTIFY) message.
		/// </summary>
		public struct NMHDR
		{
			public IntPtr hwndFrom;
			public IntPtr idFrom;
			public int code;
		}

		/// <summary>
		/// A custom-draw notification: the stage, the device context and the item it is about.
		/// </summary>
		public struct NMCUSTOMDRAW
		{
			public NMHDR hdr;
			public int dwDrawStage;
			public IntPtr hdc;
			public RECT rc;
			public IntPtr dwItemSpec;
			public int uItemState;
			public IntPtr lItemlParam;
		}

		/// <summary>
		/// A tree view's custom-draw notification, with the item's text colours.
		/// </summary>
		public struct NMTVCUSTOMDRAW
		{
			public NMCUSTOMDRAW nmcd;
			public uint clrText;
			public uint clrTextBk;
		}

		/// <summary>
		/// A tree view item's state as TVM_GETITEM reads it.
		/// </summary>
		public struct TV_ITEM
		{
			public int mask;
			public IntPtr hItem;
			public int state;
			public int stateMask;
		}
	}

	public static class NU32
	{
		public const int IMAGE_BITMAP = 0;
		public const int LR_CREATEDIBSECTION = 0x2000;
		public const int LR_LOADFROMFILE = 0x10;
		public const int WS_POPUP = unchecked((int)0x80000000);
		public const int WS_EX_TOPMOST = 0x8;
		public const int WS_EX_TOOLWINDOW = 0x80;
		public const int CS_DROPSHADOW = 0x20000;
	}

	public static partial class NUser32
	{
		public const int SW_HIDE = 0;
		public const int SW_SHOWNOACTIVATE = 4;
		public const int WS_EX_TOPMOST = 0x8;
		public const int WS_EX_TRANSPARENT = 0x20;
		public const int WS_EX_TOOLWINDOW = 0x80;
		public const int WS_EX_LAYERED = 0x80000;

		public struct BLENDFUNCTION
		{
			public byte BlendOp;
			public byte BlendFlags;
			public byte SourceConstantAlpha;
			public byte AlphaFormat;
		}

		public struct MSG
		{
			public IntPtr hwnd;
			public int msg;
			public IntPtr wParam;
			public IntPtr lParam;
		}

		/// <summary>
		/// Loads a bitmap file (LR_LOADFROMFILE) and returns its bitmap handle; anything else, or a
		/// file that cannot be read, gives IntPtr.Zero.
		/// </summary>
		public static IntPtr LoadImage(IntPtr hInstance, string name, int type, int cx, int cy, int flags)
		{
			if (type != NU32.IMAGE_BITMAP || (flags & NU32.LR_LOADFROMFILE) == 0)
				return IntPtr.Zero;
			try
			{
				using (Bitmap bitmap = new Bitmap(name))
					return bitmap.GetHbitmap(Color.FromArgb(0));
			}
			catch (Exception)
			{
				return IntPtr.Zero;
			}
		}

		/// <summary>
		/// Shows (any command but SW_HIDE) or hides the control of the window handle; returns whether
		/// it was visible before.
		/// </summary>
		public static bool ShowWindow(IntPtr hWnd, int nCmdShow)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;
			bool wasVisible = control.Visible;
			if (SetPlacement(control, nCmdShow))
				return wasVisible;
			// A window made without WS_VISIBLE is hidden although Visible is already true: hiding it
			// first makes Windows Forms show it.
			if (nCmdShow != SW_HIDE && wasVisible)
				control.Visible = false;
			control.Visible = nCmdShow != SW_HIDE;
			return wasVisible;
		}

		public const int SWP_NOSIZE = 0x0001;
		public const int SWP_NOMOVE = 0x0002;
		public const int SWP_NOZORDER = 0x0004;

		/// <summary>
		/// Whether the control of the window handle is shown (with all its parents).
		/// </summary>
		public static bool IsWindowVisible(IntPtr hWnd)
		{
			Control control = Control.FromHandle(hWnd);
			return control != null && control.Visible;
		}

		/// <summary>
		/// The name of the visual-styles colour scheme; there is no theme here, so it is empty.
		/// </summary>
		public static string GetCurrentTheme()
		{
			return string.Empty;
		}

		/// <summary>
		/// Puts the window of the handle on top of the others (a form stays there).
		/// </summary>
		public static void SetTopMost(IntPtr hWnd)
		{
			Control control = Control.FromHandle(hWnd);
			Form form = control as Form;
			if (form != null)
				form.TopMost = true;
			else if (control != null)
				control.BringToFront();
		}

		/// <summary>
		/// Brings the window of the handle in front of its siblings, activating it if asked.
		/// </summary>
		public static void BringToFront(IntPtr hWnd, bool activate)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return;
			control.BringToFront();
			if (activate)
				control.Focus();
		}

		/// <summary>
		/// There is no device context to hand out: the neutral IntPtr.Zero (the screen).
		/// </summary>
		public static IntPtr GetDC(IntPtr hWnd)
		{
			return IntPtr.Zero;
		}

		public static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
		{
			ReleaseWindowDC(hDC);
			return 1;
		}

		/// <summary>
		/// Moves and sizes the window to pptDst/psize and paints onto it the bitmap selected into
		/// hdcSrc, from pptSrc on, with its per-pixel alpha scaled by the constant alpha.
		/// </summary>
		public static bool UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref NWin32.POINT pptDst, ref NWin32.SIZE psize, IntPtr hdcSrc, ref NWin32.POINT pptSrc, int crKey, ref BLENDFUNCTION pblend, int dwFlags)
		{
			Control control = Control.FromHandle(hwnd);
			IntPtr hBitmap = NGdi32.GetSelectedObject(hdcSrc);
			if (control == null || hBitmap == IntPtr.Zero)
				return false;

			control.Bounds = new Rectangle(pptDst.x, pptDst.y, psize.cx, psize.cy);
			using (Image image = Image.FromHbitmap(hBitmap))
			using (Graphics g = control.CreateGraphics())
			using (ImageAttributes attributes = new ImageAttributes())
			{
				ColorMatrix matrix = new ColorMatrix();
				matrix.Matrix33 = pblend.SourceConstantAlpha / 255f;
				attributes.SetColorMatrix(matrix);
				g.DrawImage(image, new Rectangle(0, 0, psize.cx, psize.cy), pptSrc.x, pptSrc.y, psize.cx, psize.cy, GraphicsUnit.Pixel, attributes);
			}
			return true;
		}

		/// <summary>
		/// Sets the constant opacity (LWA_ALPHA) of a layered window: a form takes it as its
		/// Opacity; other windows cannot blend with what is under them here and stay opaque.
		/// </summary>
		public static bool SetLayeredWindowAttributes(IntPtr hwnd, int crKey, byte bAlpha, int dwFlags)
		{
			Control control = Control.FromHandle(hwnd);
			Form form = control as Form;
			if (form != null && (dwFlags & LWA_ALPHA) != 0)
				form.Opacity = bAlpha / 255.0;
			return control != null;
		}

		const int LWA_ALPHA = 2;
	}

	public static class NGdi32
	{
		public struct BITMAP
		{
			public int bmType;
			public int bmWidth;
			public int bmHeight;
			public int bmWidthBytes;
			public short bmPlanes;
			public short bmBitsPixel;
			public IntPtr bmBits;
		}

		// Device contexts: handle -> the object selected into it. Bitmaps asked for their bits:
		// handle -> the bits, kept until DeleteObject.
		static readonly Dictionary<IntPtr, IntPtr> s_DCs = new Dictionary<IntPtr, IntPtr>();
		static readonly Dictionary<IntPtr, IntPtr> s_Bits = new Dictionary<IntPtr, IntPtr>();
		static int s_NextDC;

		public static IntPtr CreateCompatibleDC(IntPtr hdc)
		{
			lock (s_DCs)
			{
				IntPtr handle = new IntPtr(++s_NextDC);
				s_DCs[handle] = IntPtr.Zero;
				return handle;
			}
		}

		/// <summary>
		/// Selects the object into the device context and returns the one selected before.
		/// </summary>
		public static IntPtr SelectObject(IntPtr hdc, IntPtr hObject)
		{
			lock (s_DCs)
			{
				IntPtr old = GetSelectedObject(hdc);
				s_DCs[hdc] = hObject;
				return old;
			}
		}

		internal static IntPtr GetSelectedObject(IntPtr hdc)
		{
			lock (s_DCs)
			{
				IntPtr selected;
				return s_DCs.TryGetValue(hdc, out selected) ? selected : IntPtr.Zero;
			}
		}

		/// <summary>
		/// Device contexts here are records of a selected object, not surfaces: there are no pixels
		/// to copy between them (false).
		/// </summary>
		public static bool BitBlt(IntPtr hdcDest, int x, int y, int width, int height, IntPtr hdcSrc, int xSrc, int ySrc, uint rop)
		{
			return false;
		}

		public static bool DeleteDC(IntPtr hdc)
		{
			lock (s_DCs)
				return s_DCs.Remove(hdc);
		}

		/// <summary>
		/// Frees the bits handed out for a bitmap handle by GetObjectBitmap.
		/// </summary>
		/// <summary>
		/// There are no region handles here (IntPtr.Zero, which SetWindowRgn takes for no region):
		/// regions are not made (IntPtr.Zero) or combined (ERROR, 0).
		/// </summary>
		public static IntPtr CreateRectRgn(int left, int top, int right, int bottom)
		{
			return IntPtr.Zero;
		}

		public static int CombineRgn(IntPtr dest, IntPtr src1, IntPtr src2, int mode)
		{
			return 0;
		}

		public static bool DeleteObject(IntPtr hObject)
		{
			lock (s_Bits)
			{
				IntPtr bits;
				if (s_Bits.TryGetValue(hObject, out bits))
				{
					Marshal.FreeHGlobal(bits);
					s_Bits.Remove(hObject);
				}
			}
			return true;
		}

		/// <summary>
		/// Describes the bitmap of the handle as a 32-bit device-independent bitmap whose rows run
		/// bottom-up; bmBits points at its pixels. Returns the bytes written (0 for no bitmap).
		/// </summary>
		public static int GetObjectBitmap(IntPtr hObject, int size, ref BITMAP bitmapInfo)
		{
			Bitmap bitmap;
			try
			{
				bitmap = Image.FromHbitmap(hObject);
			}
			catch (Exception)
			{
				return 0;
			}
			using (bitmap)
			{
				int width = bitmap.Width, height = bitmap.Height, stride = width * 4;
				IntPtr bits = Marshal.AllocHGlobal(stride * height);
				BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				byte[] row = new byte[stride];
				for (int y = 0; y < height; y++)
				{
					Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row, 0, stride);
					Marshal.Copy(row, 0, new IntPtr(bits.ToInt64() + (long)(height - 1 - y) * stride), stride);
				}
				bitmap.UnlockBits(data);

				DeleteObject(hObject);
				lock (s_Bits)
					s_Bits[hObject] = bits;

				bitmapInfo.bmType = 0;
				bitmapInfo.bmWidth = width;
				bitmapInfo.bmHeight = height;
				bitmapInfo.bmWidthBytes = stride;
				bitmapInfo.bmPlanes = 1;
				bitmapInfo.bmBitsPixel = 32;
				bitmapInfo.bmBits = bits;
				return size;
			}
		}
	}
}
