// Stand-in for the outside Nevron.UI library's NUIElementHost: a control that hosts one UI element
// (an item, a container of elements, a track bar element). It places the element in
// ElementBounds, paints it, and passes the mouse and keyboard to it: the element under the mouse
// is hit-tested and becomes hot, a pressed element gets the mouse until release and is clicked when
// released over it. Timers that NTimerManager runs for the host tick in ProcessTimerTick.
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Nevron.Utility;

namespace Nevron.UI
{
	public class NUIElementHost : Control, INTimerCallBack
	{
		#region Constructors

		public NUIElementHost()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
			this.InitializeDefault();
		}

		#endregion

		/// <summary>
		/// Mono clips the painting of a window with a region (Region) to it, but not that of its
		/// back buffer: such a window paints straight to the screen, and outside its region not at all.
		/// </summary>
		protected override void OnRegionChanged(EventArgs e)
		{
			base.OnRegionChanged(e);
			this.SetStyle(ControlStyles.DoubleBuffer, this.Region == null);
		}

		/// <summary>
		/// Windows' default answer to where a point of a window falls (WM_NCHITTEST) is its client
		/// area (HTCLIENT); Mono's is nowhere.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if (m.Msg == 0x0084 && m.Result == IntPtr.Zero)
				m.Result = new IntPtr(1);
		}

		#region Properties

		/// <summary>
		/// The hosted element; null for none. An element the host cannot host is refused.
		/// </summary>
		public INUIElement Element
		{
			get { return m_Element; }
			set
			{
				if (m_Element == value)
					return;
				if (value != null && !this.CanHostElement(value))
					throw new ArgumentException("The element cannot be hosted by this control.");

				NUIElement old = m_Element as NUIElement;
				if (old != null)
					old.m_Host = null;

				m_Element = value;
				m_Hot = m_Pressed = null;

				NUIElement element = value as NUIElement;
				if (element != null)
					element.m_Host = this;

				this.LayoutElement();
			}
		}

		/// <summary>
		/// The rectangle the element is placed in.
		/// </summary>
		public virtual Rectangle ElementBounds
		{
			get { return this.ClientRectangle; }
		}

		/// <summary>
		/// True while the control is being disposed: nothing is laid out or painted then.
		/// </summary>
		public bool IsSuspended
		{
			get { return this.IsDisposed || this.Disposing; }
		}

		/// <summary>
		/// The mouse position in client coordinates.
		/// </summary>
		public Point ClientMouse
		{
			get { return this.PointToClient(Control.MousePosition); }
		}

		#endregion

		#region Methods

		public virtual bool CanHostElement(INUIElement element)
		{
			return true;
		}

		/// <summary>
		/// The size the visible element needs.
		/// </summary>
		public virtual Size CalculatePreferredSize()
		{
			if (m_Element == null || !m_Element.Visible)
				return Size.Empty;
			return m_Element.PrefferedSize;
		}

		/// <summary>
		/// Places the element in ElementBounds, arranges it and repaints.
		/// </summary>
		public void LayoutElement()
		{
			if (m_Element == null || this.IsSuspended)
				return;

			m_Element.Bounds = this.ElementBounds;
			NUIElement element = m_Element as NUIElement;
			if (element != null)
				element.PerformLayout();
			this.Invalidate();
		}

		/// <summary>
		/// Called when a property of one of the control's settings objects has changed.
		/// </summary>
		public virtual void OnAttributePropertyChanged(string attributeFullName, string propertyName)
		{
			this.Invalidate();
		}

		protected virtual void InitializeDefault()
		{
		}

		/// <summary>
		/// Called when one of the host's timers (NTimerManager) ticks.
		/// </summary>
		protected virtual void ProcessTimerTick(NTimer timer)
		{
		}

		void INTimerCallBack.OnTimerTick(object sender, EventArgs e)
		{
			this.ProcessTimerTick((NTimer)sender);
		}

		/// <summary>
		/// Releases what the control owns; the hosted element is disposed with it.
		/// </summary>
		protected virtual void PerformDispose(bool disposing)
		{
			NUIElement element = m_Element as NUIElement;
			if (disposing && element != null)
				element.Dispose();
		}

		#endregion

		#region Overrides

		protected override void Dispose(bool disposing)
		{
			if (!m_bDisposed)
			{
				m_bDisposed = true;
				this.PerformDispose(disposing);
				NTimerManager.Instance.StopAll(this);
			}
			base.Dispose(disposing);
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			this.LayoutElement();
		}

		/// <summary>
		/// Mono's text box takes its own height when its window is made, after the dock layout (a
		/// multiline one its last asked height); the host lays out anew once shown, as Mono's
		/// scrollable controls do.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (this.Visible)
				this.PerformLayout(this, "Visible");
		}

		/// <summary>
		/// A resize places the element anew at once, also while the control's layout is suspended.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			this.LayoutElement();
			base.OnSizeChanged(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			NUIElement element = m_Element as NUIElement;
			if (element == null || !element.Visible || this.IsSuspended)
				return;

			NPaintContext context = NPaintContext.Default;
			context.Initialize(e.Graphics);
			element.Paint(context);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			NUIElement target = this.HitTest(e.Location);
			if (m_Pressed == null)
				this.SetHot(target);
			else
				m_Pressed.OnMouseMove(e);
			if (target != null && m_Pressed == null)
				target.OnMouseMove(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			NUIElement target = this.HitTest(e.Location);
			if (target == null)
				return;

			NUIElement root = m_Element as NUIElement;
			if ((target.FocusOnMouseDown || root.FocusOnMouseDown) && this.CanFocus)
				this.Focus();

			if (e.Button == MouseButtons.Left)
			{
				m_Pressed = target;
				if (target.ItemState == ItemState.Normal || target.ItemState == ItemState.Hot)
					target.ItemState = ItemState.Pressed;
				this.Capture = true;
			}
			target.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			NUIElement pressed = m_Pressed;
			if (pressed == null)
				return;

			m_Pressed = null;
			this.Capture = false;
			NUIElement target = this.HitTest(e.Location);
			if (pressed.ItemState == ItemState.Pressed)
				pressed.ItemState = target == pressed ? ItemState.Hot : ItemState.Normal;
			pressed.OnMouseUp(e);
			if (target == pressed)
				pressed.PerformClick();
			this.SetHot(target);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (m_Pressed == null)
				this.SetHot(null);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			NUIElement element = m_Element as NUIElement;
			if (element != null && element.Visible)
				element.OnKeyDown(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			this.Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			this.Invalidate();
		}

		#endregion

		#region Implementation

		NUIElement HitTest(Point pt)
		{
			NUIElement element = m_Element as NUIElement;
			return element == null ? null : element.HitTest(pt);
		}

		void SetHot(NUIElement target)
		{
			if (m_Hot == target)
				return;
			if (m_Hot != null && m_Hot.ItemState == ItemState.Hot)
				m_Hot.ItemState = ItemState.Normal;
			// An item with a cursor of its own shows it while the mouse is over it.
			if (m_SavedCursor != null)
			{
				this.Cursor = m_SavedCursor;
				m_SavedCursor = null;
			}
			m_Hot = target;
			if (target != null && target.ItemState == ItemState.Normal)
				target.ItemState = ItemState.Hot;
			NUIItem item = target as NUIItem;
			if (item != null && item.Cursor != null)
			{
				m_SavedCursor = this.Cursor;
				this.Cursor = item.Cursor;
			}
		}

		#endregion

		#region Fields

		internal INUIElement m_Element;
		internal NUIElement m_Hot;
		internal NUIElement m_Pressed;
		internal Cursor m_SavedCursor;
		internal bool m_bDisposed;

		#endregion
	}
}
