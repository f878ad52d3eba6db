using System;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	public partial class NForm
	{
		/// <summary>
		/// The frame's caption-button tracking expects Windows' mouse messages while the form holds
		/// the mouse (client ones); Mono sends non-client ones over the frame: the stand-in turns
		/// them into client ones.
		/// </summary>
		static readonly bool s_bCapturedMouseFiltered = Nevron.Utility.NUser32.FilterCapturedFrameMouse();

		/// <summary>
		/// While the form paints its own frame, the messages it leaves to the system go to the
		/// stand-in of Windows' default window procedure for such frames (moving and sizing by the
		/// frame, the system commands); Mono's does not do these for a borderless window.
		/// </summary>
		protected override void DefWndProc(ref Message m)
		{
			if (m_Controller != null && m_Controller.IsHooked && Nevron.Utility.NUser32.DefFrameProc(this, ref m))
				return;
			base.DefWndProc(ref m);
		}

		/// <summary>
		/// Windows tells a window's frame when the window becomes active or inactive
		/// (WM_NCACTIVATE); Mono does not, so the form tells it.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			if (IsHandleCreated)
				Nevron.Utility.NUser32.SendMessage(Handle, 0x0086, new IntPtr(1), IntPtr.Zero);
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			if (IsHandleCreated)
				Nevron.Utility.NUser32.SendMessage(Handle, 0x0086, IntPtr.Zero, IntPtr.Zero);
		}

		/// <summary>
		/// Windows reports every size change to the window (WM_SIZE, with the window's state), which
		/// the frame follows; Mono does not, so the form reports it through the stand-in.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (IsHandleCreated)
				Nevron.Utility.NUser32.NotifySize(Handle);
		}
	}
}
