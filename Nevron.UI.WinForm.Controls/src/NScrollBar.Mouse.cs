using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	public abstract partial class NScrollBar
	{
		/// <summary>
		/// A left press captures the part under the mouse: an arrow steps Value by SmallChange, the
		/// shaft before or after the thumb by LargeChange, and both repeat on the timer while held;
		/// the thumb is taken for dragging.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if (e.Button != MouseButtons.Left)
				return;

			Point pt = new Point(e.X, e.Y);
			IsPressed = true;
			CapturePoint = pt;
			LastMousePoint = pt;
			CurrentHitArea = HitTest(pt);

			switch (CurrentHitArea)
			{
				case ScrollBarHitArea.FirstButtonPressed:
					FirstButton.IsCaptured = true;
					FirstButton.State = InteractiveState.Pressed;
					Value -= SmallChangeAmount;
					break;
				case ScrollBarHitArea.SecondButtonPressed:
					SecondButton.IsCaptured = true;
					SecondButton.State = InteractiveState.Pressed;
					Value += SmallChangeAmount;
					break;
				case ScrollBarHitArea.BeforeThumbPressed:
					Value -= LargeChangeAmount;
					break;
				case ScrollBarHitArea.AfterThumbPressed:
					Value += LargeChangeAmount;
					break;
				case ScrollBarHitArea.ThumbPressed:
					ThumbButton.IsCaptured = true;
					ThumbButton.State = InteractiveState.Pressed;
					// The mouse's offset into the thumb, so the thumb keeps it while dragged.
					ThumbDragStart = new Point(pt.X - ThumbButton.ButtonRect.Left, pt.Y - ThumbButton.ButtonRect.Top);
					return;
				default:
					return;
			}

			m_Timer.Interval = TimerInterval;
			m_Timer.Start();
			Invalidate();
		}
	}
}
