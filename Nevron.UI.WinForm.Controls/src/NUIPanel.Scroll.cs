using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	public partial class NUIPanel
	{
		/// <summary>
		/// Applies a WM_HSCROLL/WM_VSCROLL request to the bar: a line moves by the small change, a
		/// page by the page, a thumb request to its position (the high word), top and bottom to the
		/// ends. The value stays within the range less one page, and the content scrolls by the
		/// change.
		/// </summary>
		protected virtual void OnWmScroll(ref Message m, NScrollInfo si)
		{
			m.Result = IntPtr.Zero;
			if (!si.IsVisible())
				return;

			int wParam = m.WParam.ToInt32();
			int value = si.m_Value;
			int page = Math.Max(1, si.m_Page);
			switch (wParam & 0xFFFF)
			{
				case NTextBoxNativeHost.SB_LINEUP: value -= si.SmallChange; break;
				case NTextBoxNativeHost.SB_LINEDOWN: value += si.SmallChange; break;
				case NTextBoxNativeHost.SB_PAGEUP: value -= page; break;
				case NTextBoxNativeHost.SB_PAGEDOWN: value += page; break;
				case NTextBoxNativeHost.SB_THUMBPOSITION:
				case NTextBoxNativeHost.SB_THUMBTRACK: value = (wParam >> 16) & 0xFFFF; break;
				case NTextBoxNativeHost.SB_TOP: value = si.m_Min; break;
				case NTextBoxNativeHost.SB_BOTTOM: value = si.m_Max; break;
				default: return;
			}

			value = Math.Max(si.m_Min, Math.Min(value, Math.Max(si.m_Min, si.m_Max - si.m_Page + 1)));
			if (value == si.m_Value)
				return;

			si.m_Value = value;
			Size oldOffset = ScrollOffset;
			SetScrollInfo(true);
			ScrollClientArea(ScrollOffset.Width - oldOffset.Width, ScrollOffset.Height - oldOffset.Height);
		}
	}
}
