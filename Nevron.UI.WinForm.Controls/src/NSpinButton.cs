/*
 * Holds the bounds, arrow rectangle, direction, capture flag and interactive state of one spin
 * arrow drawn on a parent control. NNumericUpDown sets its fields and routes mouse events to it,
 * and the State setter invalidates only the button's rectangle on the parent, and only when the
 * state really changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	public class NSpinButton
	{
		internal NSpinButton(Control parent)
		{
			this.m_Parent = parent;
			this.hitBounds = Rectangle.Empty;
			this.m_State = InteractiveState.Default;
			this.m_Direction = Direction.None;
			this.mouseCaptured = false;
		}

		#region Properties
		public Rectangle Bounds
		{
			get
			{
				return this.hitBounds;
			}
		}

		public Rectangle ArrowRect
		{
			get
			{
				return this.arrowBounds;
			}
		}

		public bool Capture
		{
			get
			{
				return this.mouseCaptured;
			}
		}

		public Direction Direction
		{
			get
			{
				return this.m_Direction;
			}
		}

		public Control Parent
		{
			get
			{
				return this.m_Parent;
			}
		}

		public InteractiveState InteractiveState
		{
			get
			{
				return this.m_State;
			}
		}
		#endregion

		#region Fields and Constants
		internal Control m_Parent;
		internal Rectangle hitBounds;
		internal Rectangle arrowBounds;
		internal InteractiveState m_State;
		internal Direction m_Direction;
		internal bool mouseCaptured;
		#endregion

		#region Methods

		internal InteractiveState State
		{
			get
			{
				return this.m_State;
			}
			set
			{
				// Equal values return early, avoiding a redundant invalidate.
				if (this.m_State == value)
					return;

				this.m_State = value;

				this.m_Parent.Invalidate(this.hitBounds);
			}
		}

		internal void UpdateStateFromMouse()
		{
			// While captured the button is Pressed inside its bounds and Hovered outside;
			// uncaptured it is Hovered inside and Default outside.
			Point point = this.m_Parent.PointToClient(Control.MousePosition);
			bool contains = this.hitBounds.Contains(point);

			if (this.mouseCaptured)
			{
				this.State = contains ? InteractiveState.Pressed : InteractiveState.Hovered;
				return;
			}

			this.State = contains ? InteractiveState.Hovered : InteractiveState.Default;
		}
		#endregion
	}
}
