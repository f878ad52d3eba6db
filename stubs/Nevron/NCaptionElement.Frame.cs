// Stand-in for the outside Nevron.UI library's NCaptionElement (continued): its buttons as a list,
// the area it lays them out in, and finding a button by point or by state.
using System.Collections;
using System.Drawing;

namespace Nevron.UI
{
	public partial class NCaptionElement
	{
		/// <summary>
		/// The caption's buttons (its children) as a list.
		/// </summary>
		internal ArrayList l11llII111
		{
			get { return ArrayList.Adapter(m_Children); }
		}

		internal ArrayList m_arrChildren
		{
			get { return ArrayList.Adapter(m_Children); }
		}

		/// <summary>
		/// The bounds less the padding.
		/// </summary>
		internal Rectangle LayoutRectangle
		{
			get { return this.PaddedBounds; }
		}

		/// <summary>
		/// The visible child under the point, or null.
		/// </summary>
		public NUIElement ItemFromPoint(Point pt)
		{
			for (int i = m_Children.Count - 1; i >= 0; i--)
			{
				NUIElement child = m_Children[i];
				if (child.Visible && child.Bounds.Contains(pt))
					return child;
			}
			return null;
		}

		/// <summary>
		/// The first child in the state, or null.
		/// </summary>
		public NUIElement FindItem(ItemState state)
		{
			foreach (NUIElement child in m_Children)
			{
				if (child.ItemState == state)
					return child;
			}
			return null;
		}

		/// <summary>
		/// Whether moving or resizing the caption repaints its host; a caption whose owner repaints
		/// it explicitly turns these off.
		/// </summary>
		public bool InvalidateOnLocationChanged;
		public bool InvalidateOnResize;

	}
}
