using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The part of a scroll bar under a point; the Pressed values while the mouse button is down.
	/// </summary>
	public enum ScrollBarHitArea
	{
		None,
		FirstButton,
		FirstButtonPressed,
		SecondButton,
		SecondButtonPressed,
		Thumb,
		ThumbPressed,
		BeforeThumb,
		BeforeThumbPressed,
		AfterThumb,
		AfterThumbPressed
	}

	/// <summary>
	/// Provides data for the ValueChanged event of a scroll bar.
	/// </summary>
	public class ScrollBarEventArgs : EventArgs
	{
		public ScrollBarEventArgs(NScrollBar scrollBar, int oldValue)
		{
			m_ScrollBar = scrollBar;
			m_OldValue = oldValue;
		}

		/// <summary>
		/// The value before the change.
		/// </summary>
		public int OldValue
		{
			get { return m_OldValue; }
		}

		/// <summary>
		/// The value after the change.
		/// </summary>
		public int NewValue
		{
			get { return m_ScrollBar.Value; }
		}

		readonly NScrollBar m_ScrollBar;
		readonly int m_OldValue;
	}

	public delegate void ScrollBarEventHandler(object sender, ScrollBarEventArgs e);

	/// <summary>
	/// Draws a scroll bar: its shaft as the background, then its arrow buttons and thumb, through
	/// the scroll-bar element renderer of its palette.
	/// </summary>
	public class NScrollBarRenderer : NUIRenderer
	{
		public NScrollBarRenderer(NScrollBar parent)
		{
			m_Parent = parent;
		}

		/// <summary>
		/// Paints the shaft, with the part held pressed before or after the thumb.
		/// </summary>
		protected internal virtual void DrawParentBackground(Graphics g)
		{
			NScrollBarElement element = CreateElement();
			NScrollBarElementRenderer.For(m_Palette).RenderShaft(g, element);
		}

		/// <summary>
		/// Paints an arrow button or the thumb in its state; hidden buttons are skipped.
		/// </summary>
		protected internal virtual void DrawButton(Graphics g, NScrollBarButton button)
		{
			if (!button.m_bVisible)
				return;

			NScrollBarElementRenderer renderer = NScrollBarElementRenderer.For(m_Palette);
			if (button.IsThumbButton)
				renderer.RenderThumb(g, CreateElement());
			else
				renderer.RenderButton(g, new NScrollBarButtonElement(button.ButtonRect, button.m_Direction, GetItemState(button)));
		}

		ItemState GetItemState(NScrollBarButton button)
		{
			if (!m_Parent.Enabled)
				return ItemState.Disabled;
			switch (button.m_State)
			{
				case InteractiveState.Hovered:
					return ItemState.MouseOver;
				case InteractiveState.Pressed:
					return ItemState.Pressed;
			}
			return ItemState.Default;
		}

		NScrollBarElement CreateElement()
		{
			NScrollBarElement element = new NScrollBarElement();
			element.m_Orientation = m_Parent.Orientation;
			Rectangle bounds = m_Parent.ClientRectangle;
			Rectangle first = m_Parent.FirstButton.ButtonRect, second = m_Parent.SecondButton.ButtonRect;
			if (m_Parent.Orientation == Orientation.Horizontal)
				element.m_ShaftBounds = new Rectangle(first.Right, bounds.Top, Math.Max(0, second.Left - first.Right), bounds.Height);
			else
				element.m_ShaftBounds = new Rectangle(bounds.Left, first.Bottom, bounds.Width, Math.Max(0, second.Top - first.Bottom));
			element.m_ThumbTrackRect = m_Parent.GetThumbTrackRect();
			element.Thumb.m_Bounds = m_Parent.ThumbButton.ButtonRect;
			element.Thumb.m_Visible = m_Parent.ThumbButton.m_bVisible;
			element.Thumb.m_ItemState = GetItemState(m_Parent.ThumbButton);
			return element;
		}

		protected internal NScrollBar m_Parent;
	}
}
