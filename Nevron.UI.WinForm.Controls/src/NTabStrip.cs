using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The side of a tab control that holds the tabs.
	/// </summary>
	public enum TabAlign
	{
		Top,
		Bottom,
		Left,
		Right
	}

	/// <summary>
	/// The look of the tabs: Standard tabs, or the flat tabs of document windows (MultiDocument).
	/// </summary>
	public enum TabStyle
	{
		Standard,
		MultiDocument
	}

	/// <summary>
	/// The row of tabs of an NTabControl. It lays its tabs out along its side, draws them through
	/// the tab control's renderer, tracks the hovered one and selects a tab when it is clicked.
	/// </summary>
	internal class NTabStrip : Control
	{
		internal NTabStrip(NTabControl owner)
		{
			m_Owner = owner;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);

			m_Tabs = new List<NTab>();
			m_TabHeight = 20;
			m_TabCurveWidth = 4;
			m_bShowToolTips = true;
			m_bHotTrack = true;
			m_bShowFocus = true;
			Selectable = true;
		}

		/// <summary>
		/// Occurs when another tab is selected.
		/// </summary>
		public event EventHandler SelectedTabChanged;

		internal bool Horizontal
		{
			get { return m_TabAlign == TabAlign.Top || m_TabAlign == TabAlign.Bottom; }
		}

		/// <summary>
		/// Whether the strip takes the focus when a tab is clicked.
		/// </summary>
		internal bool Selectable
		{
			set
			{
				m_Selectable = value;
				SetStyle(ControlStyles.Selectable, value);
			}
		}

		/// <summary>
		/// Measures the tab height from the font, sets the strip's thickness, keeps a selected tab
		/// (the first one when the selected tab is gone) and lays the tabs out.
		/// </summary>
		internal void Init()
		{
			m_TabHeight = Math.Max(20, Font.Height + 6);
			int thickness = m_TabHeight + 2;
			if (Horizontal)
				Height = thickness;
			else
				Width = thickness;

			if (m_SelectedTab != null && !m_Tabs.Contains(m_SelectedTab))
				m_SelectedTab = null;
			m_FirstVisible = Math.Max(0, Math.Min(m_FirstVisible, m_Tabs.Count - 1));
			LayoutTabs();
			if (m_SelectedTab == null && m_Tabs.Count > 0)
				SetSelected(m_Tabs[0]);
			Invalidate();
		}

		/// <summary>
		/// Selects tab, shows it and raises SelectedTabChanged.
		/// </summary>
		internal void SetSelected(NTab tab)
		{
			if (tab == m_SelectedTab)
				return;

			m_SelectedTab = tab;
			Invalidate();
			if (SelectedTabChanged != null)
				SelectedTabChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// The length all the tabs need along the strip.
		/// </summary>
		internal int TotalLength
		{
			get
			{
				int length = 4;
				foreach (NTab tab in m_Tabs)
					length += MeasureTab(tab);
				return length;
			}
		}

		/// <summary>
		/// Scrolls the strip by count tabs (back when negative).
		/// </summary>
		internal void ScrollTabs(int count)
		{
			m_FirstVisible = Math.Max(0, Math.Min(m_FirstVisible + count, m_Tabs.Count - 1));
			LayoutTabs();
			Invalidate();
		}

		/// <summary>
		/// Scrolls the strip until tab lies wholly inside it (or is the first tab shown).
		/// </summary>
		internal void EnsureVisible(NTab tab)
		{
			int index = m_Tabs.IndexOf(tab);
			if (index < 0)
				return;

			if (index < m_FirstVisible)
				m_FirstVisible = index;
			LayoutTabs();
			int length = Horizontal ? Width : Height;
			while (m_FirstVisible < index && End(tab.m_Bounds) > length)
			{
				m_FirstVisible++;
				LayoutTabs();
			}
			Invalidate();
		}

		int End(Rectangle bounds)
		{
			return Horizontal ? bounds.Right : bounds.Bottom;
		}

		/// <summary>
		/// Places the tabs one after another from the first shown tab on; the tabs before it lie
		/// before the strip's start.
		/// </summary>
		void LayoutTabs()
		{
			int position = 2;
			for (int i = m_FirstVisible - 1; i >= 0; i--)
				position -= MeasureTab(m_Tabs[i]);

			int thickness = m_TabHeight + 2;
			foreach (NTab tab in m_Tabs)
			{
				int length = MeasureTab(tab);
				tab.m_Bounds = Horizontal ? new Rectangle(position, 0, length, thickness) : new Rectangle(0, position, thickness, length);
				position += length;
			}
		}

		/// <summary>
		/// A tab's length: its text, its image if it has one, and a margin.
		/// </summary>
		int MeasureTab(NTab tab)
		{
			int length = TextRenderer.MeasureText(tab.Text, Font).Width + 12;
			if (GetImage(tab) != null)
				length += 20;
			return length;
		}

		/// <summary>
		/// The image of a tab's page in the image list; null when there is none.
		/// </summary>
		internal Image GetImage(NTab tab)
		{
			NTabPage page = tab.m_Owner as NTabPage;
			if (m_ImageList == null || page == null || page.ImageIndex < 0 || page.ImageIndex >= m_ImageList.Images.Count)
				return null;
			return m_ImageList.Images[page.ImageIndex];
		}

		NTab HitTest(Point point)
		{
			foreach (NTab tab in m_Tabs)
			{
				if (tab.m_Bounds.Contains(point))
					return tab;
			}
			return null;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			m_Owner.m_Renderer.DrawTabStrip(e.Graphics, this);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			NTab tab = HitTest(e.Location);
			if (tab == null || e.Button != MouseButtons.Left)
				return;

			if (m_Selectable)
				Focus();
			SetSelected(tab);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			NTab hot = m_bHotTrack ? HitTest(e.Location) : null;
			if (hot == m_HotTab)
				return;
			m_HotTab = hot;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			m_HotTab = null;
			Invalidate();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}

		internal readonly NTabControl m_Owner;
		internal readonly List<NTab> m_Tabs;
		internal NTab m_SelectedTab;
		internal NTab m_HotTab;
		internal int m_FirstVisible;

		internal TabAlign m_TabAlign;
		internal TabStyle m_TabStyle;
		internal TextOrientation m_eTextOrientation;
		internal int m_TabHeight;
		internal int m_TabCurveWidth;
		internal bool m_bShowToolTips;
		internal bool m_bAllowReorder;
		internal bool m_bHotTrack;
		internal bool m_bShowFocus;
		internal bool m_Selectable;
		internal ImageList m_ImageList;
	}
}
