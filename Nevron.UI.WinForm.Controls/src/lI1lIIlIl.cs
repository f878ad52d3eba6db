using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Listens to the spin child (Controls[0]) of an NNumericUpDown: after the child has painted
	/// itself it paints the up and down buttons with the owner's renderer, and it passes the child's
	/// mouse messages to the owner's OnSpinMouse* handlers; when the child is resized the owner lays
	/// the buttons out again. The child keeps its own behaviour (the
	/// messages go on to it). It lets go of the child when the child's handle is destroyed.
	/// </summary>
	internal class lI1lIIlIl : NativeWindow
	{
		internal lI1lIIlIl(NNumericUpDown owner)
		{
			m_Owner = owner;
			m_Spin = owner.Controls[0];
			m_Spin.HandleDestroyed += new EventHandler(OnSpinHandleDestroyed);
			this.AssignHandle(m_Spin.Handle);
		}

		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case WM_PAINT:
					base.WndProc(ref m);
					this.PaintButtons();
					return;
				case WM_LBUTTONDOWN:
					m_Owner.OnSpinMouseDown(GetMouseArgs(m));
					break;
				case WM_MOUSEMOVE:
					m_Owner.OnSpinMouseMove(GetMouseArgs(m));
					break;
				case WM_LBUTTONUP:
					// The child ends its own capture first, so the buttons are recalculated
					// without it.
					base.WndProc(ref m);
					m_Owner.OnSpinMouseUp(GetMouseArgs(m));
					return;
				case WM_MOUSELEAVE:
					m_Owner.OnSpinMouseLeave();
					break;
				case WM_SIZE:
					// The buttons follow the child's new size.
					base.WndProc(ref m);
					if (m_Owner.upButton != null)
						m_Owner.UpdateButtons();
					return;
			}

			base.WndProc(ref m);
		}

		void PaintButtons()
		{
			// Before UpdateButtons has run there are no buttons to paint.
			if (m_Owner.upButton == null)
				return;

			using (Graphics g = Graphics.FromHwnd(this.Handle))
			{
				m_Owner.m_Renderer.DrawButton(g, m_Owner.upButton);
				m_Owner.m_Renderer.DrawButton(g, m_Owner.downButton);
			}
		}

		static MouseEventArgs GetMouseArgs(Message m)
		{
			int lParam = m.LParam.ToInt32();
			return new MouseEventArgs(Control.MouseButtons, 1, (short)(lParam & 0xFFFF), (short)(lParam >> 16), 0);
		}

		void OnSpinHandleDestroyed(object sender, EventArgs e)
		{
			m_Spin.HandleDestroyed -= new EventHandler(OnSpinHandleDestroyed);
			this.ReleaseHandle();
		}

		readonly NNumericUpDown m_Owner;
		readonly Control m_Spin;

		const int WM_SIZE = 0x0005;
		const int WM_PAINT = 0x000F;
		const int WM_MOUSEMOVE = 0x0200;
		const int WM_LBUTTONDOWN = 0x0201;
		const int WM_LBUTTONUP = 0x0202;
		const int WM_MOUSELEAVE = 0x02A3;
	}
}
