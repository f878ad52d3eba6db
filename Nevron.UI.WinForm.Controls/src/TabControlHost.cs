using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The band of an NTabControl that holds its tab strip, with the scroll arrows (when the tabs
	/// do not fit) and the close button at its end. It adds itself to the tab control.
	/// </summary>
	internal class TabControlHost : Control
	{
		internal TabControlHost(NTabControl owner)
		{
			m_Owner = owner;
			m_bHasArrows = true;

			m_FakePanel = new Panel();
			m_TabStrip = new NTabStrip(owner);
			m_LeftScroll = new HostButton(delegate { m_TabStrip.ScrollTabs(-1); }, ScrollButton.Left);
			m_RightScroll = new HostButton(delegate { m_TabStrip.ScrollTabs(1); }, ScrollButton.Right);
			m_ClosePanel = new HostButton(CloseSelectedPage, null);
			m_FakePanel.Controls.Add(m_TabStrip);
			Controls.Add(m_FakePanel);

			owner.Controls.Add(this);
		}

		/// <summary>
		/// Lays out the strip and, at its end, the close button and the scroll arrows (only while
		/// the tabs do not fit), then repaints.
		/// </summary>
		internal void UpdateAll()
		{
			m_FakePanel.Bounds = ClientRectangle;
			bool horizontal = m_TabStrip.Horizontal;
			int length = horizontal ? Width : Height;
			int thickness = horizontal ? Height : Width;
			int size = Math.Max(0, Math.Min(16, thickness));

			int end = length;
			Place(m_ClosePanel, m_bHasClose, ref end, size, horizontal);
			bool arrows = m_bHasArrows && m_TabStrip.TotalLength > end;
			Place(m_RightScroll, arrows, ref end, size, horizontal);
			Place(m_LeftScroll, arrows, ref end, size, horizontal);

			m_TabStrip.Bounds = horizontal ? new Rectangle(0, 0, Math.Max(0, end), thickness) : new Rectangle(0, 0, thickness, Math.Max(0, end));
			if (m_TabStrip.m_SelectedTab != null)
				m_TabStrip.EnsureVisible(m_TabStrip.m_SelectedTab);
			Invalidate(true);
		}

		void Place(Control button, bool shown, ref int end, int size, bool horizontal)
		{
			if (!shown)
			{
				m_FakePanel.Controls.Remove(button);
				return;
			}
			end -= size;
			int middle = ((horizontal ? Height : Width) - size) / 2;
			button.Bounds = horizontal ? new Rectangle(end, middle, size, size) : new Rectangle(middle, end, size, size);
			m_FakePanel.Controls.Add(button);
		}

		internal void EnsureVisible(NTab tab)
		{
			m_TabStrip.EnsureVisible(tab);
		}

		/// <summary>
		/// The close button takes the selected page out of the tab control.
		/// </summary>
		void CloseSelectedPage()
		{
			NTabPage page = m_Owner.SelectedTab;
			if (page != null)
				m_Owner.Controls.Remove(page);
		}

		/// <summary>
		/// A scroll arrow or, without a direction, the close button.
		/// </summary>
		class HostButton : Control
		{
			internal HostButton(MethodInvoker action, ScrollButton? direction)
			{
				m_Action = action;
				m_Direction = direction;
				SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			}

			protected override void OnMouseDown(MouseEventArgs e)
			{
				base.OnMouseDown(e);
				m_Pressed = true;
				Invalidate();
			}

			protected override void OnMouseUp(MouseEventArgs e)
			{
				base.OnMouseUp(e);
				bool click = m_Pressed && ClientRectangle.Contains(e.Location);
				m_Pressed = false;
				Invalidate();
				if (click)
					m_Action();
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				ButtonState state = m_Pressed ? ButtonState.Pushed : (Enabled ? ButtonState.Flat : ButtonState.Inactive);
				if (m_Direction.HasValue)
					ControlPaint.DrawScrollButton(e.Graphics, ClientRectangle, m_Direction.Value, state);
				else
					ControlPaint.DrawCaptionButton(e.Graphics, ClientRectangle, CaptionButton.Close, state);
			}

			readonly MethodInvoker m_Action;
			readonly ScrollButton? m_Direction;
			bool m_Pressed;
		}

		internal readonly NTabControl m_Owner;
		internal readonly NTabStrip m_TabStrip;
		internal readonly Panel m_FakePanel;
		internal readonly Control m_LeftScroll;
		internal readonly Control m_RightScroll;
		internal readonly Control m_ClosePanel;
		internal bool m_bHasArrows;
		internal bool m_bHasClose;
	}
}
