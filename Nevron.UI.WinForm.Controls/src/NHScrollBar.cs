using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	#region NHScrollBar
	/// <summary>
	/// Represents a horizontal Nevron UI for WinForm scroll bar control.
	/// Use NVScrollBar for vertical scroll bars.
	/// </summary>
	/// <seealso cref="NVScrollBar"/>
	[LicenseProvider(typeof(NLicenseProvider))]
	[ToolboxBitmap(typeof(NHScrollBar), "Resources.ToolboxBitmaps.NHScrollBar.bmp")]
	public class NHScrollBar : NScrollBar
	{
		#region Constructors

		/// <summary>
		/// A constructor that creates new scroll bar that has horizontal orientation.
		/// </summary>
		public NHScrollBar()
		{
			// Set buttons directions
			FirstButton.m_Direction = Direction.Left;
			// The thumb direction is set to Left only so it has a defined value; the thumb draws
			// through its own path and does not use the arrow direction.
			SecondButton.m_Direction = Direction.Right;
			ThumbButton.m_Direction = Direction.Left;
		}
		#endregion

		#region NScrollBar_Overrides

		#region DefaultSize
		/// <summary>
		/// Overrides DefaultSize.
		/// </summary>
		protected override Size DefaultSize
		{
			// The width of 80 is just a starting size. The height follows the system scroll bar
			// height so the control matches native horizontal scroll bars.
			get { return new Size(80, SystemInformation.HorizontalScrollBarHeight); }
		}
		#endregion

		#region ButtonSize
		/// <summary>
		/// Gets the button size.
		/// </summary>
		protected internal override Size ButtonSize
		{
			get 
			{ 
				// Buttons are as wide as the system arrow and as tall as the control. This keeps
				// them square at the default height and lets them stretch if the control is made
				// taller.
				return new Size(SystemInformation.HorizontalScrollBarArrowWidth, this.Height);
			}
		}
		#endregion

		#region MinimumSize
		/// <summary>
		/// Gets the minimum size of the scroll bar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override Size MinimumSize
		{
			get
			{ 
				int buttonWidth = SystemInformation.HorizontalScrollBarArrowWidth;
				int height = SystemInformation.HorizontalScrollBarHeight;
				// The minimum width leaves room for both arrows plus two minimum thumbs. With 17
				// px arrows and MinimumThumbSize 8, that is 2*17 + 2*8 = 50 px. SetBoundsCore
				// enforces this width.
				return new Size(2 * buttonWidth + 2 * MinimumThumbSize, height); 
			}
			// Assignments are ignored on purpose, because the minimum comes only from system
			// metrics.
			set
			{

			}
		}
		#endregion

		#region UpdateButtons
		/// <summary>
		/// This method is called when scrollbar scrollrect changes
		/// </summary>
		protected internal override void UpdateButtons()
		{
			// Nothing to do if disabled
			if (!Enabled)
				return;

			// When the control is narrower than one system arrow, each button takes the whole
			// control rectangle, so the two buttons overlap.
			Size size = SystemInformation.HorizontalScrollBarArrowWidth > Width ? new Size(Width, Height) : ButtonSize;

			// Do the buttons
			FirstButton.m_bVisible = true;
			SecondButton.m_bVisible = true;

			// First button rect
			FirstButton.ButtonRect = new Rectangle(new Point(0, 0), size);
			// The second button is anchored to the right edge, so it moves whenever Width changes.
			// This is why SetBoundsCore calls UpdateButtons after resizing.
			SecondButton.ButtonRect = new Rectangle(new Point(this.Width - size.Width, 0), size);
		}
		#endregion

		#region UpdateThumb
		/// <summary>
		/// This method is called when scrollbar scrollrect changes
		/// </summary>
		protected internal override void UpdateThumb()
		{
			// Nothing to do if disabled
			if (!Enabled)
				return;

			// Thumb bounds rect
			Rectangle bounds;

			// This updates client rect
			Rectangle rect = ClientRectangle;

			// Calculate thumb size
			Size size = ButtonSize;
				
			// Calculate the thumb width

			if (rect.Width - size.Width * 2 >= MinimumThumbSize)
			{
				// GetThumbPixelSize also stores TrackPixelSize, which OnThumbMove reads. So this
				// call must run before a drag uses that value.
				int thumbPixelSize = GetThumbPixelSize();
				int thumbPixelPos = GetThumbPixelPosition();
				// The clamp keeps the thumb inside the client area even when CurrentValue lies
				// outside the range.
				thumbPixelPos = Math.Min(Math.Max(thumbPixelPos, 0), rect.Width);
				ThumbButton.m_bVisible = true;

				// The thumb height is MinimumThumbSize, centred on the button height. With a 17 px
				// button, the top is 17/2 - 8/2 = 4.
				bounds = new Rectangle(thumbPixelPos, size.Height / 2 - MinimumThumbSize / 2, thumbPixelSize, MinimumThumbSize);
				// The width is trimmed so the thumb never runs over the right arrow button.
				bounds.Width = Math.Min(bounds.Width, rect.Width - bounds.Left - size.Width);
			}
			else
			{
				// Not enough room for the thumb hide it
				ThumbButton.m_bVisible = false;
				// An empty rectangle makes Contains fail for every point, so HitTest can never
				// report the hidden thumb.
				bounds = Rectangle.Empty;
			}
			ThumbButton.ButtonRect = bounds;
		}
		#endregion

		#region OnThumbMove
		/// <summary>
		/// Called when the user moves the thumb
		/// </summary>
		/// <param name="pt">The current mouse position.</param>
		protected internal override void OnThumbMove(Point pt)
		{
			// Get buttons size
			Size size = ButtonSize;
			// The difference is measured from ThumbDragStart, not from the previous move, so it is
			// an absolute thumb position in client pixels.
			int value = ThumbDragStart.X;
			int difference;

			if(pt.X >= LastMousePoint.X)
			{
				// Both branches compute pt.X - value. The direction test only affects which branch
				// runs, not the result.
				difference = pt.X - value;
			}
			else
			{
				difference = - (value - pt.X);
			}
			
			int actualWidth = this.Width;
			// The position is clamped to the right edge of the first button, so dragging past the
			// left arrow pins the thumb at the minimum.
			difference = Math.Max(size.Width, difference);
			// Past the last full track unit, the value snaps straight to the largest value the
			// Value setter allows (Maximum - LargeChange). This avoids rounding short of the end.
			bool atMax = difference > actualWidth - size.Width - TrackPixelSize;

			if (atMax)
			{
				// Absolutely at max
				Value = MaximumPosition - LargeChangeAmount;
			}
			else
			{
				// GetThumbLogicalPosition already takes off the button width, so its result is
				// relative to Minimum. That is why MinimumPosition is added back.
				int newValue = (int)Math.Round(GetThumbLogicalPosition(difference));
				Value = newValue + MinimumPosition;
			}

			// LastMousePoint is only used for the direction test above.
			LastMousePoint = pt;
		}
		#endregion

		#region GetThumbTrackRect
		/// <summary>
		/// Returns the thumb track rect
		/// </summary>
		protected internal override Rectangle GetThumbTrackRect()
		{
			Size buttonSize = ButtonSize;
			Rectangle thumbRect = ThumbButton.ButtonRect;

			// A track rectangle exists only while the track is pressed before or after the thumb.
			// OnTimer uses it to stop paging once the thumb passes the mouse, and the UxTheme
			// renderer draws it as the pressed part of the shaft.
			switch (CurrentHitArea)
			{
				case ScrollBarHitArea.BeforeThumbPressed:
					return new Rectangle(buttonSize.Width, 0, thumbRect.Left - buttonSize.Width, Height);
				case ScrollBarHitArea.AfterThumbPressed:
					return new Rectangle(thumbRect.Right, 0, Width - buttonSize.Width - thumbRect.Right, Height);
			}

			// Every other hit area returns Empty. The renderer treats Empty as "no pressed track"
			// and skips that draw.
			return Rectangle.Empty;
		}
		#endregion

		#region GetThumbPixelSize
		/// <summary>
		/// Gets the Size value of thumb, in Pixel.
		/// </summary>
		/// <returns>int</returns>
		protected internal override int GetThumbPixelSize()
		{
			Rectangle clientRect = this.ClientRectangle;
			Size buttonSize = this.ButtonSize;

			// The track length is the client width minus both arrows. For example, 100 - 2*17 = 66
			// px.
			double scrollRectUnits = clientRect.Width - (buttonSize.Width * 2.0);
			float maximum = this.MaximumPosition;
			float minimum = this.MinimumPosition;
			float largeChange = this.LargeChangeAmount;

			// This is the number of LargeChange pages in the range. With the defaults, (100 - 0) /
			// 10 = 10 pages, so a 66 px track gives a 7 px thumb before clamping. A LargeChange of
			// zero divides by zero here, but the LargeChange setter never lets it go below 1.
			float unitsInRange = (maximum - minimum) / largeChange;
			int unitPixelSize = (int)Math.Round(scrollRectUnits / unitsInRange);

			// TrackPixelSize keeps the unclamped page size, so the max-snap test in OnThumbMove
			// uses the real page width and not the enlarged thumb.
			this.TrackPixelSize = unitPixelSize;
			unitPixelSize = Math.Min((int)Math.Round(scrollRectUnits), unitPixelSize);
			// The thumb is capped at the track length and then raised to MinimumThumbSize. When
			// the track is shorter than 8 px, the minimum wins.
			unitPixelSize = Math.Max(NScrollBar.MinimumThumbSize, unitPixelSize);

			return unitPixelSize;
		}
		#endregion

		#region GetThumbPixelPosition
		/// <summary>
		/// Gets the position value of thumb, in Pixel.
		/// </summary>
		/// <returns>int</returns>
		protected internal override int GetThumbPixelPosition()
		{
			SizeF buttonSize = this.ButtonSize;
			float quantity = this.ClientRectangle.Width - (buttonSize.Width * 2.0f);
			float rangeLen = this.MaximumPosition - this.MinimumPosition;
			float temp = this.CurrentValue - this.MinimumPosition;
			// Value maps linearly onto the track, offset by the left button. For example, Value 50
			// on 0..100 with a 66 px track and 17 px buttons gives 50*66/100 + 17 = 50.
			return (int)Math.Round((temp * quantity / rangeLen) + buttonSize.Width);
		}
		#endregion

		#region GetThumbLogicalPosition
		/// <summary>
		/// Gets the position value of thumb, in logical units.
		/// </summary>
		/// <param name="pixelPos">The position in pixels.</param>
		/// <returns>float</returns>
		protected internal override float GetThumbLogicalPosition(float pixelPos)
		{
			Size buttonSize = this.ButtonSize;
			float options = this.ClientRectangle.Width - (buttonSize.Width * 2);
			float rangeLen = this.MaximumPosition - this.MinimumPosition;
			// This is the inverse of GetThumbPixelPosition, but without adding Minimum back. When
			// Maximum equals Minimum, rangeLen is zero and the result is 0, or NaN at the button
			// edge.
			return rangeLen * (pixelPos - buttonSize.Width) / options;
		}
		#endregion

		#region HitTest
		/// <summary>
		/// The method checks whether the given point belongs to the server. 
		/// </summary>
		/// <param name="pt"> The point for hit testing.</param>
		/// <returns>scrollPart</returns>
		protected internal override ScrollBarHitArea HitTest(Point pt) 
		{
			// The order matters. The first button is tested before the before-thumb area, because
			// "Left > pt.X" would also match points on that button.
			if(FirstButton.ButtonRect.Contains(pt))
			{
				//first button (left)
				return this.IsPressed ? ScrollBarHitArea.FirstButtonPressed : ScrollBarHitArea.FirstButton;
			}
			else if(ThumbButton.ButtonRect.Contains(pt))
			{
				//thumb
				return this.IsPressed ? ScrollBarHitArea.ThumbPressed : ScrollBarHitArea.Thumb;
			}
			else if(ThumbButton.ButtonRect.Left > pt.X)
			{
				//before thumb (on the left)
				return this.IsPressed ? ScrollBarHitArea.BeforeThumbPressed : ScrollBarHitArea.BeforeThumb;
			}
			else if(SecondButton.ButtonRect.Contains(pt)) 
			{
				//second button (right)
				return this.IsPressed ? ScrollBarHitArea.SecondButtonPressed : ScrollBarHitArea.SecondButton;
			}
			else if(pt.X > ThumbButton.ButtonRect.Right)
			{
				//after thumb (on the right)
				return this.IsPressed ? ScrollBarHitArea.AfterThumbPressed : ScrollBarHitArea.AfterThumb;
			}
			// None is returned only when the point lies between the thumb's Right and the second
			// button and is not past Right. In practice this is the thumb's exact right edge
			// column.
			return ScrollBarHitArea.None;
		}
		#endregion

		#endregion
	}
	#endregion
}
