// Stand-in for the outside Nevron.UI library's tool items: NButtonItem, an item that is a button
// (it may be checked, AutoCheck toggles it on click, it may be disabled or take no input) with
// how its image stands to its text, and NToolItemContainer, a container of such buttons that tells
// which of them do not fit in its bounds.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI
{
	/// <summary>
	/// How the items of a tool container show themselves.
	/// </summary>
	public enum ItemStyle
	{
		ImageAndText,
		Image,
		Text
	}

	/// <summary>
	/// Whether an item is shown in the overflow of its container when it does not fit.
	/// </summary>
	public enum OverflowVisibility
	{
		AsNeeded,
		Always,
		Never
	}

	public class NButtonItem : NUIItem
	{
		#region Properties

		public virtual bool Checked
		{
			get { return m_bChecked; }
			set
			{
				if (m_bChecked == value)
					return;
				m_bChecked = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Whether a click toggles Checked.
		/// </summary>
		public virtual bool AutoCheck
		{
			get { return m_bAutoCheck; }
			set { m_bAutoCheck = value; }
		}

		public virtual bool Enabled
		{
			get { return m_bEnabled; }
			set
			{
				if (m_bEnabled == value)
					return;
				m_bEnabled = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Whether the item takes mouse input: without it the host neither makes it hot nor
		/// clicks it.
		/// </summary>
		public virtual bool MouseInputEnabled
		{
			get { return m_bMouseInput; }
			set { m_bMouseInput = value; }
		}

		public virtual bool KeyboardInputEnabled
		{
			get { return m_bKeyboardInput; }
			set { m_bKeyboardInput = value; }
		}

		/// <summary>
		/// Whether the item paints its image and text itself (a renderer does otherwise).
		/// </summary>
		public virtual bool AutoPaintImage
		{
			get { return m_bAutoPaintImage; }
			set { m_bAutoPaintImage = value; this.Invalidate(); }
		}

		public virtual bool AutoPaintText
		{
			get { return m_bAutoPaintText; }
			set { m_bAutoPaintText = value; this.Invalidate(); }
		}

		public virtual OverflowVisibility OverflowVisibility
		{
			get { return m_OverflowVisibility; }
			set { m_OverflowVisibility = value; }
		}

		/// <summary>
		/// Whether the image comes before the text or follows it.
		/// </summary>
		public ImageTextRelation ImageTextRelation
		{
			get { return m_ImageTextRelation; }
			set { m_ImageTextRelation = value; this.Invalidate(); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Sizes the item to its preferred size in the dimensions of its AutoSizeMask.
		/// </summary>
		public void PerformAutoSize()
		{
			Size size = this.PrefferedSize;
			Rectangle bounds = this.Bounds;
			if ((this.AutoSizeMask & AutoSizeMask.Width) != 0)
				bounds.Width = size.Width;
			if ((this.AutoSizeMask & AutoSizeMask.Height) != 0)
				bounds.Height = size.Height;
			this.Bounds = bounds;
		}

		public override NUIElement HitTest(Point pt)
		{
			return m_bMouseInput && m_bEnabled ? base.HitTest(pt) : null;
		}

		public override void Paint(NPaintContext context)
		{
			if (m_bAutoPaintImage || m_bAutoPaintText)
				base.Paint(context);
		}

		protected override void OnClick(EventArgs e)
		{
			if (m_bAutoCheck)
				this.Checked = !m_bChecked;
			base.OnClick(e);
		}

		protected virtual bool ShouldSerializeFont()
		{
			return this.ContainsPropEntry(FontEntry);
		}

		protected virtual bool ShouldSerializeImageAlign()
		{
			return this.ImageAlign != ContentAlignment.MiddleLeft;
		}

		protected virtual bool ShouldSerializeTextAlign()
		{
			return this.TextAlign != ContentAlignment.MiddleLeft;
		}

		protected virtual bool ShouldSerializeTreatAsOneEntity()
		{
			return !this.TreatAsOneEntity;
		}

		protected virtual bool ShouldSerializeImageTextRelation()
		{
			return m_ImageTextRelation != ImageTextRelation.ImageBeforeText;
		}

		protected override void InitializeDefault()
		{
			base.InitializeDefault();
			m_bEnabled = true;
			m_bMouseInput = true;
			m_bKeyboardInput = true;
			m_bAutoPaintImage = true;
			m_bAutoPaintText = true;
		}

		#endregion

		#region Fields

		internal bool m_bChecked;
		internal bool m_bAutoCheck;
		internal bool m_bEnabled;
		internal bool m_bMouseInput;
		internal bool m_bKeyboardInput;
		internal bool m_bAutoPaintImage;
		internal bool m_bAutoPaintText;
		internal OverflowVisibility m_OverflowVisibility;
		internal ImageTextRelation m_ImageTextRelation;

		#endregion
	}

	public class NToolItemContainer : NUIElementContainer
	{
		#region Properties

		/// <summary>
		/// The children, in order.
		/// </summary>
		protected internal System.Collections.Generic.List<NUIElement> m_arrChildren
		{
			get { return m_Children; }
		}

		/// <summary>
		/// The padded bounds the items are laid out in.
		/// </summary>
		public Rectangle LayoutRectangle
		{
			get { return this.PaddedBounds; }
		}

		/// <summary>
		/// The size of one large button: that of the first visible item.
		/// </summary>
		public Size ButtonSideBarLargeHeight
		{
			get
			{
				foreach (NUIElement child in m_Children)
				{
					if (child.Visible)
						return child.PrefferedSize;
				}
				return Size.Empty;
			}
		}

		public ItemStyle DefaultItemStyle
		{
			get { return m_DefaultItemStyle; }
			set { m_DefaultItemStyle = value; }
		}

		/// <summary>
		/// Whether a move of the container repaints it.
		/// </summary>
		public bool InvalidateOnLocationChanged
		{
			get { return m_bInvalidateOnLocationChanged; }
			set { m_bInvalidateOnLocationChanged = value; }
		}

		/// <summary>
		/// Whether a resize of the container repaints it.
		/// </summary>
		public bool InvalidateOnResize
		{
			get { return m_bInvalidateOnResize; }
			set { m_bInvalidateOnResize = value; }
		}

		/// <summary>
		/// The cursor over the container's items.
		/// </summary>
		public Cursor Cursor
		{
			get { return m_Cursor; }
			set { m_Cursor = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// The visible items that do not lie wholly inside the container's bounds.
		/// </summary>
		public ArrayList GetOverflowButtons()
		{
			ArrayList list = new ArrayList();
			foreach (NUIElement child in m_Children)
			{
				if (child.Visible && !this.Bounds.Contains(child.Bounds))
					list.Add(child);
			}
			return list;
		}

		public override Rectangle Bounds
		{
			get { return base.Bounds; }
			set
			{
				Rectangle old = base.Bounds;
				base.Bounds = value;
				if ((m_bInvalidateOnLocationChanged && old.Location != value.Location) || (m_bInvalidateOnResize && old.Size != value.Size))
					this.Invalidate();
			}
		}

		protected override void InitializeDefault()
		{
			base.InitializeDefault();
			m_bInvalidateOnLocationChanged = true;
			m_bInvalidateOnResize = true;
		}

		#endregion

		#region Fields

		internal ItemStyle m_DefaultItemStyle;
		internal bool m_bInvalidateOnLocationChanged;
		internal bool m_bInvalidateOnResize;
		internal Cursor m_Cursor;

		#endregion
	}
}
