/*
 * Takes a snapshot of an element's bounds, shaft and thumb geometry, styles, thumb state and
 * focus, together with the palette. Render takes one per call, so every drawing step reads the
 * same values. Clear releases the palette and element references after painting, while the copied
 * values remain.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;

namespace Nevron.UI.WinForm.Controls
{
	public class NTrackBarRenderCache
	{
		public NTrackBarRenderCache(NTrackBarElement element, NPalette palette)
		{
			m_ElementBounds = element.Bounds;

			m_ShaftBounds = element.GetShaftBounds();
		
			m_Orientation = element.Orientation;
			m_ThumbBounds = element.Thumb.Bounds;
			m_ThumbItemState = element.Thumb.ItemState;
			m_TickStyle = element.TickStyle;
			m_ShaftStyle = element.ShaftStyle;
			m_iTickHeight = element.TickHeight;
			m_iTickFrequency = element.TickFrequency;
			m_Palette = palette;
			m_Element = element;
			m_ThumbStyle = element.ThumbStyle;
			// Focus is read once here; it drives both the focus rectangle and the hot colouring of
			// a normal thumb.
			m_bFocused = element.ContainsFocus;
		}

		#region Implementation
		public void Clear()
		{
			m_Palette = null;
			m_Element = null;
		}
		#endregion

		#region Fields
		public Rectangle m_ShaftBounds;
		public Rectangle m_ElementBounds;
		public Orientation m_Orientation;
		public Rectangle m_ThumbBounds;
		public TickStyle m_TickStyle;
		public ShaftStyle m_ShaftStyle;
		public int m_iTickHeight;
		public int m_iTickFrequency;
		public NPalette m_Palette;
		public NTrackBarElement m_Element;
		public ThumbStyle m_ThumbStyle;
		public ItemState m_ThumbItemState;
		public bool m_bFocused;
		#endregion
	}

}
