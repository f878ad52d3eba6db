// Stand-in for the outside Nevron.UI library's NTrackBarElement: the track bar as an element. It
// keeps Value within Minimum..Maximum, places its thumb along the shaft by the value (minimum at
// the left or top) and leaves room for the ticks; dragging the thumb, clicking the shaft (a page
// towards the click) and the arrow, page, Home and End keys change the value and raise Scroll and
// ValueChanged. Changes are reported through PropertyChanged (PropId 5011: the orientation).
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace Nevron.UI
{
	public class NTrackBarElement : NUIElement
	{
		#region Constants

		internal const int OrientationPropId = 5011;
		internal const int ThumbLength = 11;
		internal const int ThumbThickness = 21;
		internal const int Margin = 2;

		#endregion

		#region Events

		public event EventHandler ValueChanged;

		/// <summary>
		/// Occurs when the user moves the thumb by mouse or keyboard.
		/// </summary>
		public event EventHandler Scroll;

		#endregion

		#region Properties

		public int Value
		{
			get { return m_Value; }
			set
			{
				value = Math.Max(m_Minimum, Math.Min(m_Maximum, value));
				if (m_Value == value)
					return;
				m_Value = value;
				this.PerformLayout();
				this.Notify("Value", 0);
				if (ValueChanged != null)
					ValueChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The lowest value; a minimum above the maximum raises the maximum to it.
		/// </summary>
		public int Minimum
		{
			get { return m_Minimum; }
			set
			{
				m_Minimum = value;
				if (m_Maximum < value)
					m_Maximum = value;
				this.OnRangeChanged("Minimum");
			}
		}

		/// <summary>
		/// The highest value; a maximum below the minimum lowers the minimum to it.
		/// </summary>
		public int Maximum
		{
			get { return m_Maximum; }
			set
			{
				m_Maximum = value;
				if (m_Minimum > value)
					m_Minimum = value;
				this.OnRangeChanged("Maximum");
			}
		}

		public int SmallChange
		{
			get { return m_SmallChange; }
			set { m_SmallChange = value; }
		}

		public int LargeChange
		{
			get { return m_LargeChange; }
			set { m_LargeChange = value; }
		}

		public Orientation Orientation
		{
			get { return m_Orientation; }
			set
			{
				if (m_Orientation == value)
					return;
				m_Orientation = value;
				this.PerformLayout();
				this.Notify("Orientation", OrientationPropId);
			}
		}

		public TickStyle TickStyle
		{
			get { return m_TickStyle; }
			set { m_TickStyle = value; this.PerformLayout(); this.Notify("TickStyle", 0); }
		}

		/// <summary>
		/// The value distance between two ticks.
		/// </summary>
		public int TickFrequency
		{
			get { return m_TickFrequency; }
			set { m_TickFrequency = Math.Max(1, value); this.Notify("TickFrequency", 0); }
		}

		public int TickHeight
		{
			get { return m_TickHeight; }
			set { m_TickHeight = value; this.PerformLayout(); this.Notify("TickHeight", 0); }
		}

		public ShaftStyle ShaftStyle
		{
			get { return m_ShaftStyle; }
			set { m_ShaftStyle = value; this.Notify("ShaftStyle", 0); }
		}

		public ThumbStyle ThumbStyle
		{
			get { return m_ThumbStyle; }
			set { m_ThumbStyle = value; this.Notify("ThumbStyle", 0); }
		}

		public FocusCues FocusCues
		{
			get { return m_FocusCues; }
			set { m_FocusCues = value; this.Notify("FocusCues", 0); }
		}

		/// <summary>
		/// The thumb; its bounds and state follow the value and the mouse.
		/// </summary>
		public NUIItem Thumb
		{
			get { return m_Thumb; }
		}

		/// <summary>
		/// The bounds offered to the element when its preferred size is asked for.
		/// </summary>
		public Rectangle ProposedBounds
		{
			get { return m_ProposedBounds; }
			set { m_ProposedBounds = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// The track the thumb moves along: the bounds less a margin at both ends, as thick as the
		/// thumb.
		/// </summary>
		public Rectangle GetShaftBounds()
		{
			Rectangle b = this.Bounds;
			Rectangle thumb = m_Thumb.Bounds;
			if (m_Orientation == Orientation.Horizontal)
				return new Rectangle(b.Left + Margin, thumb.Top, b.Width - 2 * Margin, thumb.Height);
			return new Rectangle(thumb.Left, b.Top + Margin, thumb.Width, b.Height - 2 * Margin);
		}

		/// <summary>
		/// Places the thumb by the value along the shaft and after the ticks of the top (left) side.
		/// </summary>
		public override void PerformLayout()
		{
			Rectangle b = this.Bounds;
			bool horizontal = m_Orientation == Orientation.Horizontal;
			int length = (horizontal ? b.Width : b.Height) - 2 * Margin;
			int travel = Math.Max(0, length - ThumbLength);
			int range = m_Maximum - m_Minimum;
			int along = Margin + (range == 0 ? 0 : (int)Math.Round((double)(m_Value - m_Minimum) * travel / range));
			int across = Margin + (this.HasTicksBefore ? this.TickArea : 0);

			if (horizontal)
				m_Thumb.Bounds = new Rectangle(b.Left + along, b.Top + across, ThumbLength, ThumbThickness);
			else
				m_Thumb.Bounds = new Rectangle(b.Left + across, b.Top + along, ThumbThickness, ThumbLength);
			this.Invalidate();
		}

		public override NUIElement HitTest(Point pt)
		{
			return this.Visible && this.Bounds.Contains(pt) ? this : null;
		}

		/// <summary>
		/// Along the shaft: the proposed length; across: the thumb with its ticks and margins when
		/// that side is auto-sized, else the proposed thickness.
		/// </summary>
		protected override Size CalcPreferredSize()
		{
			Rectangle proposed = m_ProposedBounds.IsEmpty ? this.Bounds : m_ProposedBounds;
			int thickness = ThumbThickness + 2 * Margin;
			if (this.HasTicksBefore)
				thickness += this.TickArea;
			if (this.HasTicksAfter)
				thickness += this.TickArea;

			if (m_Orientation == Orientation.Horizontal)
				return new Size(proposed.Width, (this.AutoSizeMask & AutoSizeMask.Height) != 0 ? thickness : proposed.Height);
			return new Size((this.AutoSizeMask & AutoSizeMask.Width) != 0 ? thickness : proposed.Width, proposed.Height);
		}

		protected internal override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			Rectangle thumb = m_Thumb.Bounds;
			if (thumb.Contains(e.Location))
			{
				m_bDragging = true;
				m_DragOffset = m_Orientation == Orientation.Horizontal ? e.X - thumb.Left : e.Y - thumb.Top;
				m_Thumb.ItemState = ItemState.Pressed;
				return;
			}

			// A click on the shaft moves a page towards the click.
			bool before = m_Orientation == Orientation.Horizontal ? e.X < thumb.Left : e.Y < thumb.Top;
			this.ScrollTo(m_Value + (before ? -m_LargeChange : m_LargeChange));
		}

		protected internal override void OnMouseMove(MouseEventArgs e)
		{
			if (!m_bDragging)
			{
				ItemState state = m_Thumb.Bounds.Contains(e.Location) ? ItemState.Hot : ItemState.Normal;
				if (m_Thumb.ItemState != ItemState.Disabled)
					m_Thumb.ItemState = state;
				return;
			}

			bool horizontal = m_Orientation == Orientation.Horizontal;
			Rectangle b = this.Bounds;
			int travel = Math.Max(1, (horizontal ? b.Width : b.Height) - 2 * Margin - ThumbLength);
			int pos = (horizontal ? e.X - b.Left : e.Y - b.Top) - Margin - m_DragOffset;
			this.ScrollTo(m_Minimum + (int)Math.Round((double)pos * (m_Maximum - m_Minimum) / travel));
		}

		protected internal override void OnMouseUp(MouseEventArgs e)
		{
			m_bDragging = false;
			m_Thumb.ItemState = m_Thumb.Bounds.Contains(e.Location) ? ItemState.Hot : ItemState.Normal;
		}

		/// <summary>
		/// Right and Down step up, Left and Up step down by SmallChange; Page Down/Up by
		/// LargeChange; Home and End go to the ends.
		/// </summary>
		protected internal override void OnKeyDown(KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Right:
				case Keys.Down:
					this.ScrollTo(m_Value + m_SmallChange);
					break;
				case Keys.Left:
				case Keys.Up:
					this.ScrollTo(m_Value - m_SmallChange);
					break;
				case Keys.PageDown:
					this.ScrollTo(m_Value + m_LargeChange);
					break;
				case Keys.PageUp:
					this.ScrollTo(m_Value - m_LargeChange);
					break;
				case Keys.Home:
					this.ScrollTo(m_Minimum);
					break;
				case Keys.End:
					this.ScrollTo(m_Maximum);
					break;
				default:
					return;
			}
			e.Handled = true;
		}

		protected override void InitializeDefault()
		{
			base.InitializeDefault();

			m_Maximum = 10;
			m_SmallChange = 1;
			m_LargeChange = 5;
			m_TickFrequency = 1;
			m_TickHeight = 4;
			m_Orientation = Orientation.Horizontal;
			m_TickStyle = TickStyle.BottomRight;
			m_ShaftStyle = ShaftStyle.LightSunkenBorder1;
			m_ThumbStyle = ThumbStyle.LineTriangleKnife;
			m_FocusCues = FocusCues.ShowFocus;
			m_AutoSizeMask = AutoSizeMask.Width | AutoSizeMask.Height;
			m_Thumb = new NUIItem();
			m_Thumb.m_Parent = this;
		}

		#endregion

		#region Implementation

		bool HasTicksBefore
		{
			get { return m_TickStyle == TickStyle.TopLeft || m_TickStyle == TickStyle.Both; }
		}

		bool HasTicksAfter
		{
			get { return m_TickStyle == TickStyle.BottomRight || m_TickStyle == TickStyle.Both; }
		}

		// The ticks, their two-pixel gap from the thumb and the longer end ticks.
		int TickArea
		{
			get { return m_TickHeight + 3; }
		}

		void ScrollTo(int value)
		{
			int old = m_Value;
			this.Value = value;
			if (m_Value != old && Scroll != null)
				Scroll(this, EventArgs.Empty);
		}

		void OnRangeChanged(string name)
		{
			m_Value = Math.Max(m_Minimum, Math.Min(m_Maximum, m_Value));
			this.PerformLayout();
			this.Notify(name, 0);
		}

		void Notify(string name, int id)
		{
			NPropertyChangedEventArgs e = new NPropertyChangedEventArgs(name);
			e.PropId = id;
			this.OnPropertyChanged(e);
		}

		#endregion

		#region Fields

		internal int m_Value, m_Minimum, m_Maximum, m_SmallChange, m_LargeChange;
		internal int m_TickFrequency, m_TickHeight;
		internal Orientation m_Orientation;
		internal TickStyle m_TickStyle;
		internal ShaftStyle m_ShaftStyle;
		internal ThumbStyle m_ThumbStyle;
		internal FocusCues m_FocusCues;
		internal NUIItem m_Thumb;
		internal Rectangle m_ProposedBounds;
		internal bool m_bDragging;
		internal int m_DragOffset;

		#endregion
	}
}
