using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Windows' tree view has its owner draw each item through custom-draw notifications
	/// (NM_CUSTOMDRAW, reflected back to the tree); the Windows Forms tree view here draws nodes
	/// through DrawNode instead. So the tree draws its node texts itself (owner draw), and each
	/// node's drawing is sent to the tree's window procedure as the item prepaint and postpaint
	/// notifications on the node's device context, which the renderer answers. Without custom
	/// drawing, or when the renderer leaves an item to the default drawing, the node is drawn by
	/// default.
	/// </summary>
	public partial class NTreeView
	{
		protected override void OnCreateControl()
		{
			this.DrawMode = TreeViewDrawMode.OwnerDrawText;
			base.OnCreateControl();
		}

		protected override void OnDrawNode(DrawTreeNodeEventArgs e)
		{
			base.OnDrawNode(e);
			e.DrawDefault = !this.CustomDrawEnabled || e.Node == null || !SendItemCustomDraw(e);
		}

		/// <summary>
		/// Sends the node's prepaint and, when asked for, postpaint notification; true when the
		/// postpaint drawing replaced the default drawing.
		/// </summary>
		bool SendItemCustomDraw(DrawTreeNodeEventArgs e)
		{
			NWin32.NMTVCUSTOMDRAW draw = new NWin32.NMTVCUSTOMDRAW();
			draw.nmcd.hdr.hwndFrom = this.Handle;
			draw.nmcd.hdr.code = NM_CUSTOMDRAW;
			draw.nmcd.dwItemSpec = e.Node.Handle;
			IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NWin32.NMTVCUSTOMDRAW)));
			IntPtr hdc = e.Graphics.GetHdc();
			try
			{
				draw.nmcd.hdc = hdc;
				draw.nmcd.dwDrawStage = CDDS_ITEMPREPAINT;
				Marshal.StructureToPtr(draw, lParam, false);
				if ((NUser32.SendMessage(this.Handle, WM_REFLECT + WM_NOTIFY, IntPtr.Zero, lParam) & CDRF_NOTIFYPOSTPAINT) == 0)
					return false;
				// The default drawing between the stages fills the item in its text background, the
				// tree's back colour. The node's device context has no clip, so the whole item that
				// the postpaint redraws is cleared, not only its part inside the paint's clip.
				using (Graphics g = Graphics.FromHdc(hdc))
				using (SolidBrush brush = new SolidBrush(this.BackColor))
					g.FillRectangle(brush, e.Node.Bounds);
				draw.nmcd.dwDrawStage = CDDS_ITEMPOSTPAINT;
				Marshal.StructureToPtr(draw, lParam, false);
				return (NUser32.SendMessage(this.Handle, WM_REFLECT + WM_NOTIFY, IntPtr.Zero, lParam) & CDRF_SKIPDEFAULT) != 0;
			}
			finally
			{
				e.Graphics.ReleaseHdc(hdc);
				Marshal.FreeHGlobal(lParam);
			}
		}

		private const int CDDS_ITEMPREPAINT = 0x00010001;
		private const int CDDS_ITEMPOSTPAINT = 0x00010002;
		private const int CDRF_SKIPDEFAULT = 0x00000004;
		private const int CDRF_NOTIFYPOSTPAINT = 0x00000010;
	}
}
