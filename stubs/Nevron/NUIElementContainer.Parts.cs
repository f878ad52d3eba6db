// Stand-in for the outside Nevron.UI library's element containers (second part): children by index,
// by point and by id, reordering and removal; the caption's content item, sizes and the event its
// buttons raise when clicked.
using System;
using System.Drawing;
using Nevron.Utility;

namespace Nevron.UI
{
	public partial class NUIElementContainer
	{
		/// <summary>
		/// The number of children; filter, when given, is a type that they must be of.
		/// </summary>
		public int ChildrenCount(Type filter)
		{
			return this.Children(filter).Count;
		}

		public NUIElement GetChildAt(int index)
		{
			return index >= 0 && index < m_Children.Count ? m_Children[index] : null;
		}

		/// <summary>
		/// The first child whose id (INIdentifiable) is id, or null.
		/// </summary>
		public NUIElement GetChildFromId(int id)
		{
			foreach (NUIElement child in m_Children)
			{
				INIdentifiable identifiable = child as INIdentifiable;
				if (identifiable != null && identifiable.Id == id)
					return child;
			}
			return null;
		}

		/// <summary>
		/// The topmost child at the point (only visible ones when visibleOnly), or null.
		/// </summary>
		public NUIElement ChildFromPoint(Point pt, bool visibleOnly)
		{
			for (int i = m_Children.Count - 1; i >= 0; i--)
			{
				NUIElement child = m_Children[i];
				if ((child.Visible || !visibleOnly) && child.Bounds.Contains(pt))
					return child;
			}
			return null;
		}

		public void RemoveChild(NUIElement child)
		{
			if (!m_Children.Remove(child))
				return;
			child.m_Parent = null;
			if (m_bAutoLayout)
				this.PerformLayout();
			this.Invalidate();
		}

		/// <summary>
		/// Moves the child to the index among the children.
		/// </summary>
		public void SetChildIndex(NUIElement child, int index)
		{
			if (!m_Children.Remove(child))
				return;
			m_Children.Insert(Math.Max(0, Math.Min(index, m_Children.Count)), child);
			if (m_bAutoLayout)
				this.PerformLayout();
			this.Invalidate();
		}
	}

	public partial class NCaptionElement
	{
		/// <summary>
		/// Occurs when one of the caption's buttons is clicked.
		/// </summary>
		public event NUIItemEventHandler ButtonItemClick;

		/// <summary>
		/// The item showing the caption's text and image, left of the buttons.
		/// </summary>
		public NUIItem Content
		{
			get { return m_Content; }
		}

		/// <summary>
		/// The size of each button; empty lets each take its preferred size.
		/// </summary>
		public Size ButtonSize
		{
			get { return m_ButtonSize; }
			set
			{
				m_ButtonSize = value;
				if (m_bAutoLayout)
					this.PerformLayout();
			}
		}

		/// <summary>
		/// The size the caption asks for; empty asks for the size of its children.
		/// </summary>
		public Size ItemSize
		{
			get { return m_ItemSize; }
			set { m_ItemSize = value; }
		}

		protected override Size CalcPreferredSize()
		{
			return m_ItemSize.IsEmpty ? base.CalcPreferredSize() : m_ItemSize;
		}

		internal void OnButtonItemClick(NUIItem item)
		{
			if (ButtonItemClick != null)
				ButtonItemClick(this, new NUIItemEventArgs(item));
		}

		internal NUIItem m_Content;
		internal Size m_ButtonSize;
		internal Size m_ItemSize;
	}
}

namespace Nevron.Utility
{
	/// <summary>
	/// An object known by a number.
	/// </summary>
	public interface INIdentifiable
	{
		int Id { get; }
	}
}
