// Stand-in for the outside Nevron.UI library's element containers: NUIElementContainer, an element
// holding child elements inside its padding (by default stacked top to bottom at their preferred
// heights; with AutoLayout it arranges them again whenever its bounds or a child change), and
// NCaptionElement, a caption whose buttons sit side by side at its right end, its content item
// (first child: text and image) left of them. More of both in NUIElementContainer.Parts.cs.
using System;
using System.Collections.Generic;
using System.Drawing;
using Nevron.Dom;
using Nevron.UI.WinForm.Controls;

namespace Nevron.UI
{
	public partial class NUIElementContainer : NUIElement
	{
		#region Properties

		/// <summary>
		/// Whether the children are arranged again whenever the bounds or a child change.
		/// </summary>
		public bool AutoLayout
		{
			get { return m_bAutoLayout; }
			set { m_bAutoLayout = value; }
		}

		public NPadding Padding
		{
			get { return m_Padding; }
		}

		#endregion

		#region Methods

		public void AddChild(NUIElement child)
		{
			child.m_Parent = this;
			m_Children.Add(child);
			if (m_bAutoLayout)
				this.PerformLayout();
			this.Invalidate();
		}

		/// <summary>
		/// The children; filter, when given, is a type that they must be of.
		/// </summary>
		public NNodeList Children(Type filter)
		{
			NNodeList list = new NNodeList();
			foreach (NUIElement child in m_Children)
			{
				if (filter == null || filter.IsInstanceOfType(child))
					list.Add(child);
			}
			return list;
		}

		public sealed override void PerformLayout()
		{
			this.PerformLayoutCore();
		}

		public override void Paint(NPaintContext context)
		{
			foreach (NUIElement child in m_Children)
			{
				if (child.Visible)
					child.Paint(context);
			}
		}

		/// <summary>
		/// The topmost visible child at the point, else the container itself when it holds the point.
		/// </summary>
		public override NUIElement HitTest(Point pt)
		{
			if (!this.Visible || !this.Bounds.Contains(pt))
				return null;
			for (int i = m_Children.Count - 1; i >= 0; i--)
			{
				NUIElement hit = m_Children[i].HitTest(pt);
				if (hit != null)
					return hit;
			}
			return this;
		}

		/// <summary>
		/// Arranges the visible children one under the other, each as wide as the padded bounds.
		/// </summary>
		protected virtual void PerformLayoutCore()
		{
			Rectangle r = this.PaddedBounds;
			int y = r.Top;
			foreach (NUIElement child in m_Children)
			{
				if (!child.Visible)
					continue;
				int height = child.PrefferedSize.Height;
				child.Bounds = new Rectangle(r.Left, y, r.Width, height);
				y += height;
			}
		}

		protected override Size CalcPreferredSize()
		{
			Size size = Size.Empty;
			foreach (NUIElement child in m_Children)
			{
				if (!child.Visible)
					continue;
				Size childSize = child.PrefferedSize;
				size.Width = Math.Max(size.Width, childSize.Width);
				size.Height += childSize.Height;
			}
			size.Width += m_Padding.Left + m_Padding.Right;
			size.Height += m_Padding.Top + m_Padding.Bottom;
			return size;
		}

		protected override void OnBoundsChanged()
		{
			if (m_bAutoLayout)
				this.PerformLayout();
		}

		protected override void InitializeDefault()
		{
			base.InitializeDefault();
			m_Children = new List<NUIElement>();
			m_Padding = new NPadding();
			m_Padding.PropertyChanged += delegate { if (m_bAutoLayout) this.PerformLayout(); };
		}

		protected override void PerformDispose()
		{
			foreach (NUIElement child in m_Children)
				child.Dispose();
			base.PerformDispose();
		}

		internal Rectangle PaddedBounds
		{
			get
			{
				Rectangle r = this.Bounds;
				return new Rectangle(r.X + m_Padding.Left, r.Y + m_Padding.Top, r.Width - m_Padding.Left - m_Padding.Right, r.Height - m_Padding.Top - m_Padding.Bottom);
			}
		}

		#endregion

		#region Fields

		internal List<NUIElement> m_Children;
		internal NPadding m_Padding;
		internal bool m_bAutoLayout;

		#endregion
	}

	public partial class NCaptionElement : NUIElementContainer
	{
		internal int ButtonSpacing = 2;

		/// <summary>
		/// Places the visible buttons from the right end leftwards at ButtonSize (their preferred
		/// sizes when it is empty), centred in the height; the content item takes the room left of
		/// them.
		/// </summary>
		protected override void PerformLayoutCore()
		{
			Rectangle r = this.PaddedBounds;
			int right = r.Right;
			for (int i = m_Children.Count - 1; i >= 0; i--)
			{
				NUIElement child = m_Children[i];
				if (child == m_Content || !child.Visible)
					continue;
				Size size = m_ButtonSize.IsEmpty ? child.PrefferedSize : m_ButtonSize;
				child.Bounds = new Rectangle(right - size.Width, r.Top + (r.Height - size.Height) / 2, size.Width, size.Height);
				right -= size.Width + ButtonSpacing;
			}
			if (m_Content != null)
				m_Content.Bounds = new Rectangle(r.Left, r.Top, Math.Max(0, right - r.Left), r.Height);
		}

		protected override void InitializeDefault()
		{
			base.InitializeDefault();
			m_bAutoLayout = true;
			m_Content = new NUIItem();
			this.AddChild(m_Content);
		}
	}
}
