// Stand-in for the outside Nevron.UI library's UI elements: INUIElement, the interface of the
// light-weight elements that an NUIElementHost control measures, arranges, paints and hit-tests,
// and NUIElement, the base that the element stand-ins (items, containers, the track bar element)
// share: bounds, preferred size, item state, the link to the parent element and the host control,
// and the mouse and keyboard input the host passes on.
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace Nevron.UI
{
	public interface INUIElement
	{
		Rectangle Bounds { get; set; }
		Size PrefferedSize { get; }
		bool Visible { get; set; }
	}

	public abstract class NUIElement : NBoundableElement, INUIElement
	{
		#region Events

		/// <summary>
		/// Occurs when a change of the element needs its size or position recalculated.
		/// </summary>
		public event EventHandler LayoutRequested;

		public event NPropertyChangedEventHandler PropertyChanged;

		public event EventHandler Click;

		#endregion

		#region Properties

		/// <summary>
		/// The bounds in the coordinates of the host control. Setting them arranges the children.
		/// </summary>
		public virtual Rectangle Bounds
		{
			get { return m_Bounds; }
			set
			{
				if (m_Bounds == value)
					return;
				m_Bounds = value;
				this.OnBoundsChanged();
			}
		}

		public int Height
		{
			get { return m_Bounds.Height; }
		}

		public override int Width
		{
			get { return m_Bounds.Width; }
			set { this.Bounds = new Rectangle(m_Bounds.X, m_Bounds.Y, value, m_Bounds.Height); }
		}

		/// <summary>
		/// The element that contains this one, or null.
		/// </summary>
		public NUIElement ParentNode
		{
			get { return m_Parent; }
		}

		public int Bottom
		{
			get { return m_Bounds.Bottom; }
		}

		/// <summary>
		/// The size the element needs for its content.
		/// </summary>
		public Size PrefferedSize
		{
			get { return this.CalcPreferredSize(); }
		}

		public bool Visible
		{
			get { return m_bVisible; }
			set
			{
				if (m_bVisible == value)
					return;
				m_bVisible = value;
				this.RequestLayout();
			}
		}

		public ItemState ItemState
		{
			get { return m_ItemState; }
			set
			{
				if (m_ItemState == value)
					return;
				m_ItemState = value;
				this.Invalidate();
			}
		}

		public virtual AutoSizeMask AutoSizeMask
		{
			get { return m_AutoSizeMask; }
			set
			{
				if (m_AutoSizeMask == value)
					return;
				m_AutoSizeMask = value;
				this.RequestLayout();
			}
		}

		/// <summary>
		/// Whether a mouse press on the element gives the host control the focus.
		/// </summary>
		public bool FocusOnMouseDown
		{
			get { return m_bFocusOnMouseDown; }
			set { m_bFocusOnMouseDown = value; }
		}

		/// <summary>
		/// The control that hosts the root of this element's tree, or null.
		/// </summary>
		public NUIElementHost Host
		{
			get
			{
				NUIElement root = this;
				while (root.m_Parent != null)
					root = root.m_Parent;
				return root.m_Host;
			}
		}

		public bool ContainsFocus
		{
			get
			{
				NUIElementHost host = this.Host;
				return host != null && host.Focused;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Repaints the element's part of the host.
		/// </summary>
		public void Invalidate()
		{
			NUIElementHost host = this.Host;
			if (host != null && !host.IsDisposed)
				host.Invalidate(Rectangle.Inflate(m_Bounds, 1, 1));
		}

		/// <summary>
		/// Tells the listeners and the auto-layout parent (or, for the root, the host) that the
		/// element has to be measured and arranged again.
		/// </summary>
		public virtual void RequestLayout()
		{
			if (LayoutRequested != null)
				LayoutRequested(this, EventArgs.Empty);

			NUIElementContainer container = m_Parent as NUIElementContainer;
			if (container != null)
			{
				if (container.AutoLayout)
					container.PerformLayout();
				container.Invalidate();
			}
			else if (m_Parent == null && m_Host != null)
				m_Host.LayoutElement();
		}

		/// <summary>
		/// Arranges the element's content in its bounds.
		/// </summary>
		public virtual void PerformLayout()
		{
		}

		public virtual void Paint(NPaintContext context)
		{
		}

		/// <summary>
		/// The innermost visible element at the point (host coordinates), or null.
		/// </summary>
		public virtual NUIElement HitTest(Point pt)
		{
			return m_bVisible && m_Bounds.Contains(pt) ? this : null;
		}

		protected virtual void OnClick(EventArgs e)
		{
			if (Click != null)
				Click(this, e);
		}

		/// <summary>
		/// Clicks the element, as the host does when a press is released over it.
		/// </summary>
		internal void PerformClick()
		{
			this.OnClick(EventArgs.Empty);
		}

		protected virtual Size CalcPreferredSize()
		{
			return Size.Empty;
		}

		protected virtual void OnBoundsChanged()
		{
			this.PerformLayout();
		}

		protected virtual void OnPropertyChanged(NPropertyChangedEventArgs e)
		{
			if (PropertyChanged != null && !this.LockEventFiring)
				PropertyChanged(this, e);
		}

		protected internal virtual void OnMouseDown(MouseEventArgs e)
		{
		}

		protected internal virtual void OnMouseMove(MouseEventArgs e)
		{
		}

		protected internal virtual void OnMouseUp(MouseEventArgs e)
		{
		}

		protected internal virtual void OnKeyDown(KeyEventArgs e)
		{
		}

		protected override void InitializeDefault()
		{
			base.InitializeDefault();
			m_bVisible = true;
			m_ItemState = ItemState.Normal;
		}

		#endregion

		#region Fields

		internal Rectangle m_Bounds;
		internal bool m_bVisible;
		internal ItemState m_ItemState;
		internal AutoSizeMask m_AutoSizeMask;
		internal bool m_bFocusOnMouseDown;
		internal NUIElement m_Parent;
		internal NUIElementHost m_Host;

		#endregion
	}
}
