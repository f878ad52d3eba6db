// Stand-in for the outside Nevron.UI library's scroll-bar elements: the scroll bar as a whole
// (orientation, shaft, pressed track, thumb), its arrow buttons and its thumb, as element
// renderers draw them. The controls library fills them in from its scroll-bar controls. A scroll
// bar is a range element: a request to change its value goes to whoever handles
// ValueUpdateRequested.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI
{
	public class NScrollBarElement : Nevron.Utility.NRangeElement
	{
		public NScrollBarElement()
		{
			m_Thumb = new NThumbElement();
			m_Enabled = true;
		}

		public bool Enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public event EventHandler<NValueUpdateEventArgs> ValueUpdateRequested;

		public override void RequestValueUpdate(NValueUpdateEventArgs args)
		{
			if (ValueUpdateRequested != null)
				ValueUpdateRequested(this, args);
		}

		/// <summary>
		/// The bar's bounds in its window.
		/// </summary>
		public Rectangle Bounds
		{
			get { return m_Bounds; }
			set { m_Bounds = value; }
		}

		public Orientation Orientation
		{
			get { return m_Orientation; }
			set { m_Orientation = value; }
		}

		public NThumbElement Thumb
		{
			get { return m_Thumb; }
		}

		/// <summary>
		/// The shaft: the area between the two arrow buttons.
		/// </summary>
		public Rectangle GetShaftBounds()
		{
			return m_ShaftBounds;
		}

		/// <summary>
		/// The part of the shaft held pressed before or after the thumb; Empty when none is.
		/// </summary>
		public Rectangle GetThumbTrackRect()
		{
			return m_ThumbTrackRect;
		}

		internal Orientation m_Orientation;
		internal Rectangle m_ShaftBounds;
		internal Rectangle m_ThumbTrackRect;
		internal bool m_Enabled;
		internal Rectangle m_Bounds;
		readonly NThumbElement m_Thumb;
	}

	public class NScrollBarButtonElement
	{
		public NScrollBarButtonElement(Rectangle bounds, Direction direction, ItemState state)
		{
			m_Bounds = bounds;
			m_Direction = direction;
			m_ItemState = state;
		}

		public Rectangle Bounds
		{
			get { return m_Bounds; }
		}

		public Direction Direction
		{
			get { return m_Direction; }
		}

		public ItemState ItemState
		{
			get { return m_ItemState; }
		}

		readonly Rectangle m_Bounds;
		readonly Direction m_Direction;
		readonly ItemState m_ItemState;
	}

	public class NThumbElement
	{
		public Rectangle Bounds
		{
			get { return m_Bounds; }
		}

		public bool Visible
		{
			get { return m_Visible; }
		}

		public ItemState ItemState
		{
			get { return m_ItemState; }
		}

		internal Rectangle m_Bounds;
		internal bool m_Visible;
		internal ItemState m_ItemState;
	}
}
