using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	#region NVScrollBar
	/// <summary>
	/// Represents a vertical scroll bar control, the twin of NHScrollBar: the first button is at
	/// the top, the second at the bottom and the thumb moves between them.
	/// </summary>
	/// <seealso cref="NHScrollBar"/>
	[LicenseProvider(typeof(NLicenseProvider))]
	[ToolboxBitmap(typeof(NVScrollBar), "Resources.ToolboxBitmaps.NVScrollBar.bmp")]
	public class NVScrollBar : NScrollBar
	{
		#region Constructors

		/// <summary>
		/// A constructor that creates new scroll bar that has vertical orientation.
		/// </summary>
		public NVScrollBar()
		{
			FirstButton.m_Direction = Direction.Up;
			SecondButton.m_Direction = Direction.Down;
			ThumbButton.m_Direction = Direction.Up;
		}
		#endregion

		#region NScrollBar_Overrides

		protected override Size DefaultSize
		{
			get { return new Size(SystemInformation.VerticalScrollBarWidth, 80); }
		}

		/// <summary>
		/// Buttons are as tall as the system arrow and as wide as the control.
		/// </summary>
		protected internal override Size ButtonSize
		{
			get { return new Size(this.Width, SystemInformation.VerticalScrollBarArrowHeight); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override Size MinimumSize
		{
			get
			{
				int buttonHeight = SystemInformation.VerticalScrollBarArrowHeight;
				return new Size(SystemInformation.VerticalScrollBarWidth, 2 * buttonHeight + 2 * MinimumThumbSize);
			}
			set
			{
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override Orientation Orientation
		{
			get { return Orientation.Vertical; }
		}

		protected internal override void UpdateButtons()
		{
			if (!Enabled)
				return;

			Size size = SystemInformation.VerticalScrollBarArrowHeight > Height ? new Size(Width, Height) : ButtonSize;

			FirstButton.m_bVisible = true;
			SecondButton.m_bVisible = true;

			FirstButton.ButtonRect = new Rectangle(new Point(0, 0), size);
			SecondButton.ButtonRect = new Rectangle(new Point(0, this.Height - size.Height), size);
		}

		protected internal override void UpdateThumb()
		{
			if (!Enabled)
				return;

			Rectangle bounds;
			Rectangle rect = ClientRectangle;
			Size size = ButtonSize;

			if (rect.Height - size.Height * 2 >= MinimumThumbSize)
			{
				int thumbPixelSize = GetThumbPixelSize();
				int thumbPixelPos = GetThumbPixelPosition();
				thumbPixelPos = Math.Min(Math.Max(thumbPixelPos, 0), rect.Height);
				ThumbButton.m_bVisible = true;

				bounds = new Rectangle(size.Width / 2 - MinimumThumbSize / 2, thumbPixelPos, MinimumThumbSize, thumbPixelSize);
				// The thumb never runs over the bottom arrow button.
				bounds.Height = Math.Min(bounds.Height, rect.Height - bounds.Top - size.Height);
			}
			else
			{
				ThumbButton.m_bVisible = false;
				bounds = Rectangle.Empty;
			}
			ThumbButton.ButtonRect = bounds;
		}

		protected internal override void OnThumbMove(Point pt)
		{
			Size size = ButtonSize;
			// The thumb's top follows the mouse, less the mouse's offset into the thumb.
			int position = Math.Max(size.Height, pt.Y - ThumbDragStart.Y);

			if (position > this.Height - size.Height - TrackPixelSize)
				Value = MaximumPosition - LargeChangeAmount;
			else
				Value = (int)Math.Round(GetThumbLogicalPosition(position)) + MinimumPosition;

			LastMousePoint = pt;
		}

		protected internal override Rectangle GetThumbTrackRect()
		{
			Size buttonSize = ButtonSize;
			Rectangle thumbRect = ThumbButton.ButtonRect;

			switch (CurrentHitArea)
			{
				case ScrollBarHitArea.BeforeThumbPressed:
					return new Rectangle(0, buttonSize.Height, Width, thumbRect.Top - buttonSize.Height);
				case ScrollBarHitArea.AfterThumbPressed:
					return new Rectangle(0, thumbRect.Bottom, Width, Height - buttonSize.Height - thumbRect.Bottom);
			}
			return Rectangle.Empty;
		}

		/// <summary>
		/// The thumb is as long as one LargeChange page of the track, at least MinimumThumbSize.
		/// </summary>
		protected internal override int GetThumbPixelSize()
		{
			double trackLength = this.ClientRectangle.Height - (this.ButtonSize.Height * 2.0);
			float unitsInRange = (float)(this.MaximumPosition - this.MinimumPosition) / this.LargeChangeAmount;
			int unitPixelSize = (int)Math.Round(trackLength / unitsInRange);

			this.TrackPixelSize = unitPixelSize;
			unitPixelSize = Math.Min((int)Math.Round(trackLength), unitPixelSize);
			return Math.Max(NScrollBar.MinimumThumbSize, unitPixelSize);
		}

		protected internal override int GetThumbPixelPosition()
		{
			float buttonHeight = this.ButtonSize.Height;
			float trackLength = this.ClientRectangle.Height - buttonHeight * 2.0f;
			float rangeLen = this.MaximumPosition - this.MinimumPosition;
			return (int)Math.Round((this.CurrentValue - this.MinimumPosition) * trackLength / rangeLen + buttonHeight);
		}

		protected internal override float GetThumbLogicalPosition(float pixelPos)
		{
			Size buttonSize = this.ButtonSize;
			float trackLength = this.ClientRectangle.Height - buttonSize.Height * 2;
			float rangeLen = this.MaximumPosition - this.MinimumPosition;
			return rangeLen * (pixelPos - buttonSize.Height) / trackLength;
		}

		protected internal override ScrollBarHitArea HitTest(Point pt)
		{
			if (FirstButton.ButtonRect.Contains(pt))
				return this.IsPressed ? ScrollBarHitArea.FirstButtonPressed : ScrollBarHitArea.FirstButton;
			else if (ThumbButton.ButtonRect.Contains(pt))
				return this.IsPressed ? ScrollBarHitArea.ThumbPressed : ScrollBarHitArea.Thumb;
			else if (ThumbButton.ButtonRect.Top > pt.Y)
				return this.IsPressed ? ScrollBarHitArea.BeforeThumbPressed : ScrollBarHitArea.BeforeThumb;
			else if (SecondButton.ButtonRect.Contains(pt))
				return this.IsPressed ? ScrollBarHitArea.SecondButtonPressed : ScrollBarHitArea.SecondButton;
			else if (pt.Y > ThumbButton.ButtonRect.Bottom)
				return this.IsPressed ? ScrollBarHitArea.AfterThumbPressed : ScrollBarHitArea.AfterThumb;
			return ScrollBarHitArea.None;
		}

		#endregion

		#region Internal

		/// <summary>
		/// The scroll position held by the bar, set without raising ValueChanged (the explorer bar
		/// puts it back to the top when its content fits exactly).
		/// </summary>
		internal int m_ScrollPosition
		{
			get { return CurrentValue; }
			set
			{
				CurrentValue = value;
				UpdateThumb();
			}
		}

		#endregion
	}
	#endregion
}
