using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Drawing.Imaging;

using Nevron.Utility;
using Nevron.UI;
using Nevron.Dom;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The same as System.Windows.Forms.ListBox.
	/// This one is a little enchanced with overridings for
	/// 3D borders painting support,versitile scrollbars,
	/// predefining palettes for uniform coloring,
	/// advanced item images and standard and radio
	/// check boxes representing checkings in a uniform style.
	/// </summary>
	[
	Designer(typeof(NButtonDesigner)),
	ToolboxBitmap(typeof(NListBox), "Resources.ToolboxBitmaps.NListBox.bmp"),
	LicenseProvider(typeof(NLicenseProvider))
	]
	public partial class NListBox: 
		System.Windows.Forms.ListBox, 
		INRendererProvider, INImageListProvider, INUpdateable, INSerializable,
		INScrollableControl, Nevron.UI.INUIElementHost, Nevron.UI.INUINode, Nevron.Dom.INNode,
		Nevron.Utility.INReferenceHolder, Nevron.UI.INSuspendable, Nevron.Utility.INReferenceProvider,
		INControlBorderProvider,INPaletteProvider
	{
		#region Fields
		[NonSerialized]
		internal NListBoxRenderer m_Renderer;
		[NonSerialized]
		internal ImageList assignedImageList;
		[NonSerialized]
		internal NControlBorder controlBorder;
		[NonSerialized]
		internal NTextBoxNativeHost scrollController;
		[NonSerialized]
		internal NScrollBarElementRenderer customScrollBarRenderer;
		[NonSerialized]
		[NReferenceField]
		internal Nevron.Dom.INNode parentNode;
		[NonSerialized]
		[NReferenceField]
		internal Nevron.Utility.INReferenceProvider m_Provider;
		[NCloneableField]
		internal bool checkBoxesEnabled;
		[NCloneableField]
		internal CheckStyle checkBoxStyle;
		[NCloneableField]
		internal bool checkOnClickEnabled;
		[NCloneableField]
		internal bool integralHeightEnabled;
		[NCloneableField]
		internal bool customScrollBarsEnabled;
		[NCloneableField]
		internal Size itemImageSize;
		internal int pendingCheckIndex;
		internal int spareIndex;
		internal int fixedItemHeight;
		internal int defaultImageIndex = -1;
		[NonSerialized]
		internal bool isMouseDown;
		[NonSerialized]
		internal bool isDisposing;
		[NCloneableField]
		internal bool showFocusRectEnabled;
		[NCloneableField]
		internal bool columnOnLeft;

		private static object CheckedChangedEventKey;

		private const int WM_SHOWWINDOW = 0x0018;
		private const int WM_NCCALCSIZE = 0x0083;
		private const int WM_NCPAINT = 0x0085;
		#endregion

		#region Static construction
		static NListBox()
		{
			CheckedChangedEventKey = new object();
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Creates a new NListBox instance.
		/// </summary>
		public NListBox()
		{
			// Owner-draw variable mode routes measuring and drawing through OnMeasureItem and
			// OnDrawItem.
			DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;

			SetDrawStyles(false);
			CheckOnClick = false;
			this.checkBoxesEnabled = false;
			this.DoubleBuffered = true;

			m_Renderer = CreateRendererCore();

			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			// The native integral-height flag is kept off (see IntegralHeight), or Mono's ListBox
			// cuts the height to whole rows.
			base.IntegralHeight = false;

			controlBorder = new NControlBorder(this);

			scrollController = new NTextBoxNativeHost(this);
			// The scroll controller is created here, but it gets a window handle only in
			// OnHandleCreated.
			scrollController.InitInternal();
		}
		#endregion

		#region Default Palette
		/// <summary>
		/// Applies a palette to the control.
		/// </summary>
		/// <param name="palette">The Palette which is going to be applied to the control.</param>
		public virtual void ApplyPalette(NPalette palette)
		{
			if (palette != null)
			{
				//copy the palette
				this.Palette.Copy(palette);
			}

			//update the border
			this.Border.Update();

			//update all child controls
			NUIManager.UpdateChildControls(this, this.Palette);
			// Back and fore colors are taken from the renderer's palette after the copy, so they
			// follow the theme and not the designer values.
			this.BackColor = this.Renderer.m_Palette.m_ColorTable.l1lll1II.Color;
			this.ForeColor = this.Renderer.m_Palette.m_ColorTable.l1IIl1II1.Color;

			this.Invalidate(true);
		}
        /// <summary>
        /// Gets or sets a value which Palette value will be applied on a higher level Palette change.
        /// </summary>
        [
        DefaultValue(PaletteInheritance.All),
		Category("Nevron.PaletteProvider"),
		Description("Gets or sets a value which Palette value will be applied on a higher level Palette change.")
        ]
        public PaletteInheritance PaletteInheritance
        {
            get
            {
                return this.Palette.l1lllI11;
            }
            set
            {
                this.Palette.l1lllI11 = value;
            }
        }
		/// <summary>
		/// Gets or sets the NUIRenderer used to render the control.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public NUIRenderer Renderer
		{
			get
			{
				return this.m_Renderer;
			}
			set
			{
				// Only NListBoxRenderer instances are accepted, because the m_Renderer field is
				// typed that way.
				if (value is NListBoxRenderer == false)
					throw new System.ArgumentException("You may only assign NListBoxRenderer objects or derived ones!");

				// The new renderer takes a copy of the current palette and its inheritance
				// setting, so swapping renderers keeps the coloring.
				value.m_Palette.Copy(this.m_Renderer.m_Palette);
				value.m_Palette.l1lllI11 = this.m_Renderer.m_Palette.l1lllI11;

				this.m_Renderer = value as NListBoxRenderer;
				this.m_Renderer.m_Parent = this;

				this.Invalidate(true);
			}
		}
		/// <summary>
		/// Gets or sets the NPalette used to render the control.
		/// </summary>
		[
		NRunTimeBrowsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Category("Nevron.PaletteProvider"),
		Description("Gets or sets the NPalette used to render the control.")
		]
		public NPalette Palette
		{
			get
			{
				return this.m_Renderer.m_Palette;
			}
			set
			{
				if (value == null)
					throw new System.ArgumentException("You may not assign null as Palette.");

				// The incoming palette keeps the current inheritance setting, not its own.
				value.l1lllI11 = this.m_Renderer.m_Palette.l1lllI11;

				this.m_Renderer.m_Palette = value;
				this.Invalidate(true);
			}
		}
		[NObfuscatorVisible(false)]
		private bool ShouldSerializePalette()
		{
			return this.m_Renderer.m_Palette.ShouldSerialize();
		}
		#endregion

		#region Images
		/// <summary>
		/// Gets or sets the ImageList associated with the ListBox.
		/// </summary>
		[
		Description("Gets or sets the ImageList associated with the ListBox."),
		DefaultValue(null),
		Category("Nevron.ListBox")
		]
		public ImageList ImageList
		{
			set
			{
				this.assignedImageList = value;
				this.Invalidate(true);
			}
			get
			{
				return this.assignedImageList;
			}
		}
		#endregion

		#region Update & Serialization
		/// <summary>
		/// This is an implementation of the INUpdatable interface. It copies 
		/// all properties of the specified ListBox, including the palette, sorted order
		/// and the item collection.
		/// </summary>
		public void UpdateFrom(object from)
		{
			if (from is NListBox == false)
				throw new System.ArgumentException("The object to update from should be a NListBox!");

			// Cloneable fields are copied first. The explicit property sets that follow rerun
			// their side effects, such as integral-height fitting.
			NUISystem.CopyCloneableFields(from, this);

			NListBox lb = from as NListBox;

			NControlHelper.CopyControlValues(lb, this);
			this.Palette.Copy(lb.Palette);

			this.MultiColumn = lb.MultiColumn;
			this.ColumnWidth = lb.ColumnWidth;
			this.Sorted = lb.Sorted;

			this.HorizontalExtent = lb.HorizontalExtent;
			this.HorizontalScrollbar = lb.HorizontalScrollbar;

			this.ShowFocusRect = lb.ShowFocusRect;
			this.ImageList = lb.ImageList;
			this.ItemHeight = lb.ItemHeight;
			
			this.Items.Clear();
			for (int i = 0; i < lb.Items.Count; i++)
			{
				NListBoxItem from_item = lb.Items[i] as NListBoxItem;
				// Each item is copied by calling its type's constructor with the source item, so
				// item subclasses need such a constructor.
				NListBoxItem item = System.Activator.CreateInstance(from_item.GetType(), 
					new object[]{from_item}) as NListBoxItem;

				this.Items.Add(item);
			}

			// Selection is restored last, after the items exist, so the index refers to the copied
			// items.
			this.SelectedIndex = lb.SelectedIndex;
		}
		/// <summary>
		/// Creates the serialization data object for the list box.
		/// </summary>
		/// <returns></returns>
		public NSerializationData GetSerializationData()
		{
			return new NListBoxData();
		}
		#endregion

		#region NControlBorder
		/// <summary>
		/// Gets the NControlBorder object that manages the border around the control.
		/// </summary>
		[
		Category("Nevron.ListBox"),
		Description("Gets the NControlBorder object that manages the border around the control."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
		]
		public NControlBorder Border
		{
			get
			{
				return this.controlBorder;
			}
		}
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeBorder()
		{
			return Nevron.UI.NUISystem.ShouldSerializeObject(this.controlBorder);
		}
		/// <summary>
		/// Updates the border and the scroll bars.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBorder()
		{
			if (this.IsHandleCreated)
				Nevron.Utility.NUser32.SendNCCalcSize(this.Handle);

			if (this.integralHeightEnabled)
				UpdateIntegralHeight();
		}
		/// <summary>
		/// Gets the current border width.
		/// </summary>
		[Browsable(false)]
		public int BorderWidth
		{
			get
			{
				if(this.controlBorder == null)
					return 0;

				return this.controlBorder.BorderWidth;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the control is 'hot' i.e. in mouse capturing mode or focused.
		/// </summary>
		[Browsable(false)]
		public bool IsBorderHot
		{
			get
			{
				// Focused, captured and disabled states always count as hot; otherwise the mouse
				// must be over the control.
				if(this.Focused || this.Capture || !this.Enabled)
				{
					return true;
				}
				else
				{
					Point pt = this.PointToClient(Control.MousePosition);
					Rectangle rect = this.Bounds;

					// Offsets the bounds rectangle by the border width so the hit area covers the
					// border, since client coordinates start inside it.
					Rectangle rc = new Rectangle(-this.controlBorder.lI1I11lIl, -this.controlBorder.lI1I11lIl, 
						rect.Width, rect.Height);

					return rc.Contains(pt);
				}
			}
		}
		/// <summary>
		/// Gets the default BorderStyle for the NListBox, depending on chosen palette.
		/// </summary>
		[Browsable(false)]
		public BorderStyle3D DefaultBorderStyle
		{
			get
			{
				if(this.m_Renderer.m_Palette.l1llll1I == ColorScheme.WindowsDefault && !this.m_Renderer.m_Palette.l1IIIII1l)
					return BorderStyle3D.Fixed3D;
				else
					return BorderStyle3D.Solid;
			}
		}
		[Browsable(false)]
		public System.Drawing.Color DefaultBaseBorderColor
		{
			get
			{
				return this.m_Renderer.m_Palette.m_ColorTable.m_Control.Color;
			}
		}
		#endregion

		#region INScrollableControl

		bool INScrollableControl.HScroll
		{
			get
			{
				return NControlHelper.HScroll(this);
			}
		}
        bool INScrollableControl.VScroll
		{
			get
			{
				return NControlHelper.VScroll(this);
			}
		}
		void INScrollableControl.BaseWindowProc(ref Message m)
		{
			base.WndProc(ref m);
		}
		System.Drawing.Rectangle INScrollableControl.WindowRect
		{
			get
			{
				System.Drawing.Rectangle rc = NControlHelper.GetWindowRect(this);
				return new System.Drawing.Rectangle(0,0,rc.Width, rc.Height);
			}
		}
		/// <summary>
		/// This is the NScrollBarRenderer renderer used to paint the custom scroll bars.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public NScrollBarElementRenderer ScrollBarRenderer
		{
			set
			{
				this.customScrollBarRenderer = value;
				if(this.IsHandleCreated)
					Nevron.Utility.NUser32.SendNCCalcSize(this.Handle);
			}
			get
			{
				if(this.customScrollBarRenderer != null)
					return this.customScrollBarRenderer;

				NPalette p = this.Palette;
				NScrollBarElementRenderer sbr = null;

				ColorScheme cs = p.l1llll1I;
				switch(cs)
				{
					case ColorScheme.WindowsDefault:
						sbr = p.l1IIIII1l ? NScrollBarElementRenderer.lIlll1lII1 : NScrollBarElementRenderer.lIl11I1I1I;
						break;
					default:
						// For themed schemes, a cubic blend style picks the Office2003 scroll bar
						// renderer; the selected renderer then takes this palette.
						sbr = p.BlendStyle == Nevron.UI.BlendStyle.Cubic ? NScrollBarElementRenderer.Office2003 : NScrollBarElementRenderer.lIlI1lll11;
						break;
				}

				if(sbr != null)
					sbr.m_Palette = p;

				return sbr;
			}
		}
		/// <summary>
		/// Manually updates the scroll bars.
		/// </summary>
		public virtual void UpdateScrollBars()
		{
			this.scrollController.l1IIIlIlIl();
		}
		/// <summary>
		/// Determines whether to use custom scrollbars or use the default windows ones (better performance).
		/// </summary>
		[
		Description("Determines whether to use custom scrollbars or use the default windows ones (better performance)."),
		DefaultValue(true),
		Category("Nevron.ListBox")
		]
		public bool UseCustomScrollBars
		{
			get
			{
				return this.customScrollBarsEnabled;
			}
			set
			{ 
				if(this.customScrollBarsEnabled == value)
					return;

				this.customScrollBarsEnabled = value;
				if(this.IsHandleCreated)
					Nevron.Utility.NUser32.SendNCCalcSize(this.Handle);
			}
		}

		#endregion

		#region INReferenceProvider Members

		void Nevron.Utility.INReferenceHolder.UpdateReferences(Nevron.Utility.INReferenceProvider provider)
		{
			this.m_Provider = provider;

			if (provider != null)
			{
				this.parentNode = provider.ProvideReference(typeof(Nevron.Dom.INNode)) as Nevron.Dom.INNode;
			}
			else
			{
				this.parentNode = null;
			}

			int count = this.Controls.Count;

			for (int i = 0; i < count; i++)
			{
				Nevron.Utility.INReferenceHolder refHolder = this.Controls[i] as Nevron.Utility.INReferenceHolder;

				if (refHolder != null)
				{
					refHolder.UpdateReferences(this);
				}
			}
		}

		void Nevron.Utility.INReferenceHolder.CreateNonSerializedObjects()
		{
			int count = this.Controls.Count;

			for (int i = 0; i < count; i++)
			{
				Nevron.Utility.INReferenceHolder refHolder = this.Controls[i] as Nevron.Utility.INReferenceHolder;

				if (refHolder != null)
				{
					refHolder.CreateNonSerializedObjects();
				}
			}
		}

		Nevron.Utility.INReferenceProvider Nevron.Utility.INReferenceHolder.GetReferenceProvider()
		{
			return this.m_Provider;
		}

		/// <summary>
		/// This is an implementation of the INReferenceProvider interface.
		/// </summary>
		/// <param name="referenceType">Type of the reference.</param>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object ProvideReference(System.Type referenceType)
		{
			// Returns itself for any type it implements; other requests are passed up the provider
			// chain, or null when there is no provider.
			if (referenceType.IsInstanceOfType(this))
			{
				return this;
			}

			if (this.m_Provider != null)
			{
				return this.m_Provider.ProvideReference(referenceType);
			}

			return null;
		}

		#endregion

		#region INNode Members

		Nevron.Dom.INNode Nevron.Dom.INNode.ParentNode
		{
			get
			{
				return this.parentNode;
			}
		}

		Nevron.Dom.INNode Nevron.Dom.INNode.RootNode
		{
			get
			{
				// Walks up the parent chain. This returns null when the control has no parent
				// node, and never returns the control itself.
				Nevron.Dom.INNode node = this.parentNode;
				while (node != null)
				{
					Nevron.Dom.INNode parentNode = node.ParentNode;

					if (parentNode == null)
					{
						return node;
					}

					node = parentNode;
				}

				return null;
			}
		}

		#endregion

		#region INUINode Members

		/// <summary>
		/// This is an implementation of the INUINode interface. Determines 
		/// whether any node in the tree with root a given node is suspended. 
		/// </summary>
		/// <returns>bool</returns>
		bool Nevron.UI.INUINode.GetAnyParentSuspended()
		{
			Nevron.UI.INUINode uiNode = this.parentNode as Nevron.UI.INUINode;

			while (uiNode != null)
			{
				if (uiNode.IsSuspended)
					return true;

				uiNode = uiNode.ParentNode as Nevron.UI.INUINode;
			}

			return false;
		}

		/// <summary>
		/// This is an implementation of the INUINode interface. It is used
		/// to support an internal node state system.
		/// </summary>
		/// <returns>bool</returns>
		bool Nevron.UI.INUINode.GetState(int mask)
		{
			return false;
		}

		bool Nevron.UI.INUINode.ContainsPropEntry(int mask)
		{
			return false;
		}

		void Nevron.UI.INUINode.SetNodeState(int key, bool value)
		{

		}

		#endregion

		#region INSuspendable Members

		void Nevron.UI.INSuspendable.Suspend()
		{
			
		}

		void Nevron.UI.INSuspendable.Resume()
		{
			
		}

		void Nevron.UI.INSuspendable.Resume(bool update)
		{
			
		}

		bool Nevron.UI.INSuspendable.IsSuspended
		{
			get
			{
				return false;
			}
		}

		#endregion

		#region INUIElementHost Members

		Rectangle Nevron.UI.INUIElementHost.ElementBounds
		{
			get
			{
				return this.ClientRectangle;
			}
		}

		Nevron.UI.INUIElement Nevron.UI.INUIElementHost.Element
		{
			get
			{
				return null;
			}
			set
			{

			}
		}

		bool Nevron.UI.INUIElementHost.CanHostElement(Nevron.UI.INUIElement element)
		{
			return true;
		}

		bool Nevron.UI.INUIElementHost.DisplayFocusCues
		{
			get
			{
				return this.ShowFocusCues;
			}
		}

		void Nevron.UI.INUIElementHost.OnFocusRequested(Nevron.UI.INKeyboardInputElement element)
		{
			
		}

		void Nevron.UI.INUIElementHost.OnLayoutRequested()
		{
			
		}

		void Nevron.UI.INUIElementHost.OnInvalidateRequested(Rectangle bounds)
		{
			this.scrollController.l1IIIlIlIl();
		}
		#endregion

		/// <summary>
		/// Gets the client coordinates of the mouse, considering the border width.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public virtual Point ClientMouse
		{
			get
			{
				Point mouse = this.PointToClient(Control.MousePosition);
				int bw = this.BorderWidth;

				// Client coordinates start inside the custom border, so the border width is added
				// to measure from the window's outer corner.
				mouse.X += bw;
				mouse.Y += bw;

				// if the layout is RTL then shift by extra scroll bar width
				if(this.RightToLeft == System.Windows.Forms.RightToLeft.Yes && 
				   NControlHelper.VScroll(this))
				{
					// In a right-to-left layout the vertical scroll bar sits on the left, so the
					// point is shifted by its width as well.
					mouse.X += this.scrollController.lIl11I1111.Width;
				}

				return mouse;
			}
		}

		#region Dispose
		/// <summary>
		/// See Component.Dispose for details.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Set first so that OnEnabledChanged skips non-client painting while the control is
			// being torn down.
			this.isDisposing = true;

			if(disposing)
			{
				if(this.m_Renderer != null)
				{
					this.m_Renderer.Dispose();
				}
				if(this.scrollController != null)
				{
					this.scrollController.Dispose();
				}
			}

			base.Dispose(disposing);
		}
		#endregion

		#region Override for the NListItem collection
		protected override System.Windows.Forms.ListBox.ObjectCollection CreateItemCollection()
		{
			return new NListBoxItemCollection(this);
		}
		#endregion

		#region CreateParams
		/// <summary>
		/// Overrides the CreateParams class to get rid of the win3D
		/// border flag(WS_EX_CLIENTEDGE) - because this one will change the
		/// size of the control, if you change its border style.
		/// </summary>
		protected override CreateParams CreateParams 
		{
			get 
			{
				CreateParams cp = base.CreateParams;
				// Clears the native client-edge style; the border is drawn by NControlBorder, and
				// this keeps a border style change from resizing the control.
				cp.ExStyle &= (~0x200);	// WS_EX_CLIENTEDGE
				return cp;
			}
		}
		#endregion

		#region Virtual OnMeasureItem
		/// <summary>
		/// Overridden to let the item measure itself if a valid index is given.
		/// </summary>
		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			// Indices outside the item range fall back to the default measurement.
			if(e.Index < 0 || e.Index > this.Items.Count - 1)
			{
				base.OnMeasureItem(e);
				return;
			}

			NListBoxItem item = this.Items[e.Index];

			if(item == null)
				throw new System.ArgumentException("The item to be drawn should be NListBoxItem. " +
					"Use NListBox.Items property to add items to a NListBox control!");

			item.Measure(e);
		}
		#endregion

		#region Virtual OnDrawItem
		/// <summary>
		/// Overriden to update the drawing state of the item if a valid index is given
		/// and to invalidate its bounds.
		/// </summary>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			int index = e.Index;
			int max_index = this.Items.Count - 1;

			// check index value
			if(index < 0 || index > max_index)
				return;

			NListBoxItem item = this.Items[index];

			// check item
			if(item == null) 
				throw new System.ArgumentException("The item to be drawn should be NListBoxItem. " +
					"Use NListBox.Items property to add items to a NListBox control!");

			// Maps the Windows draw state onto the item: Focus sets the focused flag and Selected
			// sets Hovered.
			item.m_bFocused = (((int)e.State & (int)DrawItemState.Focus) != 0);
			item.Hovered = (((int)e.State & (int)DrawItemState.Selected) != 0);
			item.HasPendingPaint = this.isMouseDown;

			// The item is not drawn here. Its state is recorded and its bounds are invalidated, so
			// OnPaint does the actual drawing through the renderer; not while painting (Mono's
			// ListBox calls OnDrawItem from its paint, so each paint would start another).
			if(!this.isPainting)
				base.Invalidate(e.Bounds);
		}
		#endregion

		#region OnPaint
		/// <summary>
		/// Paints only the items which appear in the client region and intersect
		/// the clip rectangle.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			#region Determine max fully visible item index
			// An empty list paints nothing here; the border and scroll bars are drawn in
			// non-client handling.
			int nItems		= this.Items.Count;			

			if(nItems == 0)
				return;

			System.Drawing.Rectangle rc = this.ClientRectangle;
			
			// Probes a point three pixels inside the bottom-right corner to find the last item
			// that shows; when no item lies there (fewer items than the view holds), painting runs
			// to the last item.
			System.Drawing.Point pt	= new Point(rc.Width - 3, rc.Height - 3);
			int max_index	= this.IndexFromPoint(pt);

			if(max_index == -1)
				max_index = this.Items.Count - 1;
			#endregion

			NListBoxItem item;
			Rectangle item_rect;

			int iteration_start		= this.TopIndex;

			bool hSB = this.HorizontalScrollbar && this.scrollController.lIl1IlII1l.Visible && 
				this.scrollController.lIl1IlII1l.Enabled;

			Graphics g		= e.Graphics;
			Rectangle clipRect	= e.ClipRectangle;

			for(int i = iteration_start; i <= max_index; i++)
			{
				item = this.Items[i];
				if(item == null) 
					throw new System.ArgumentException("The item to be drawn should be NListBoxItem. " + 
						"Use NListBox.Items property to add items to a NListBox control!");

				item_rect = this.GetItemRectangle(i);

				// shift to the left if needed
				if(hSB)
				{
					// With the horizontal scroll bar shown, item rectangles are shifted left by
					// the amount the item is wider than the client area and widened to
					// HorizontalExtent, so the painted content scrolls with the bar.
					item_rect.X -= item_rect.Width - rc.Width ;
					item_rect.Width = this.HorizontalExtent;
				}

				// only repaint the item if the client region contains it
				if(item_rect.IntersectsWith(clipRect))
				{
					item.ItemRect = item_rect;

					// Clipping to the item rectangle keeps a renderer from drawing over
					// neighbouring items; the clip is left set after the loop.
					g.SetClip(item_rect);

					// While a mouse press is pending, the hover state set in OnDrawItem is kept;
					// otherwise it follows the current selection.
					if(!item.HasPendingPaint)
						item.Hovered = this.GetSelected(i);

					m_Renderer.DrawItem(g, item);
					item.HasPendingPaint = false;
				}
			}
		}
		#endregion

		#region SetBoundsCore
		/// <summary>
		/// If the intergral height is required, override the bounds specified
		/// to refit it so the height will be justified
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, System.Windows.Forms.BoundsSpecified specified)
		{
			// Fitting happens before the base call, so the adjusted height is the one actually
			// applied.
			if(this.integralHeightEnabled)
			{
				UpdateIntegralHeight(ref height);
			}
			base.SetBoundsCore(x, y, width, height, specified);
		}
		#endregion

		#region Window msgs
		/// <summary>
		/// Called when the enabled property has changed.
		/// </summary>
		protected override void OnEnabledChanged(System.EventArgs e) 
		{
			base.OnEnabledChanged(e);

			if(this.isDisposing || !this.IsHandleCreated)
				return;

			NUser32.SendMessage(this.Handle, WM_NCPAINT, 1, 0);
		}
		protected override void OnLostFocus(EventArgs e) 
		{
			base.OnLostFocus(e);
			this.Invalidate(true);
		}
		/// <summary>
		/// Repaints the control when it receives the focus.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			this.Invalidate(true);
		}
		protected override void OnHandleCreated(System.EventArgs e) 
		{
			// The handle is given to the scroll controller before the base handler runs, so its
			// code can already use it.
			scrollController.lIl11IIIl1 = base.Handle;
			base.OnHandleCreated(e);
		}
		protected override void OnHandleDestroyed(System.EventArgs e) 
		{
			// Timers are stopped before the handle is cleared, so none can fire against a
			// destroyed window.
			NTimerManager.Instance.StopAll(scrollController);
			scrollController.lIl11IIIl1 = IntPtr.Zero;
			base.OnHandleDestroyed(e);
		}
		/// <summary>
		/// This function is called when the ListBox recieves a MouseDown msg.
		/// On a double left click it remembers the item under the mouse,
		/// so that its check state is changed on the following MouseUp.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Set before the base call, so item draws triggered during the press are marked as
			// pending paint.
			this.isMouseDown = true;

			base.OnMouseDown(e);

			if ((e.Button != System.Windows.Forms.MouseButtons.Left) || (e.Clicks != 2))
				return;

			System.Drawing.Point pt = new Point(e.X, e.Y);
			//get the item at the mouse position
			int index = this.IndexFromPoint(pt);

			//if no item is found return
			if(index == -1)
				return;

			// Only double left clicks that hit an item reach this line. OnMouseUp uses the stored
			// index, and -1 means nothing is pending.
			this.pendingCheckIndex = index;
		}

		/// <summary>
		/// This function is called when the ListBox recieves a MouseUp msg.
		/// It checks whether the mouse was up over the check box of an item
		/// or, when CheckOnClick is set, over the entire item.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			this.isMouseDown = false;

			base.OnMouseUp(e);

			if(!this.checkBoxesEnabled )
				return;

			if(e.Button != MouseButtons.Left)
				return;

			// A double click recorded in OnMouseDown toggles that item on release, whatever point
			// the mouse is released over.
			if(this.pendingCheckIndex != -1)
			{
				this.OnCheckedChanged(this.Items[this.pendingCheckIndex]);
				this.pendingCheckIndex = -1;
				return;
			}
			
			System.Drawing.Point pt = new Point(e.X, e.Y);
			//get the item at the mouse position
			int index = this.IndexFromPoint(pt);

			// if no such item
			if(index == -1)
				return;

			//get the item at the clicked point
			NListBoxItem item = (NListBoxItem) this.Items[index];

			// With CheckOnClick, or on a second click, a click anywhere on the item toggles it.
			// Otherwise only a click inside the check rectangle does.
			if(this.checkOnClickEnabled || e.Clicks == 2)
			{
				this.OnCheckedChanged(item);
				return;
			}

			//get the check rect
			System.Drawing.Rectangle checkRc = this.GetCheckRect(item);		

			if(checkRc.Contains(pt))
			{
				this.OnCheckedChanged(item);				
			}
		}
		public override void Refresh()
		{
			base.Refresh();

			// force complete repaint of border
			Nevron.Utility.NUser32.SendMessage(this.Handle, WM_NCPAINT, 1, 0);
		}

		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{
				case WM_PAINT:
					this.isPainting = true;
					try { base.WndProc(ref m); }
					finally { this.isPainting = false; }
					return;
				case WM_SHOWWINDOW:
					// WParam 1 means the window is being shown, and that triggers OnLoad to
					// refresh the bounds.
					if(m.WParam.ToInt32() == 1)
						this.OnLoad();

					base.WndProc(ref m);
					return;
				case WM_NCCALCSIZE:
					// The scroll controller adjusts the non-client size (custom border and scroll
					// bars) before the default handling runs.
					scrollController.lIl1l11l1.lI11I11I1(ref m);
					base.WndProc(ref m);
					return;
				case WM_NCPAINT:
					// With native scroll bars, the default non-client paint must run first, and
					// the custom border is painted over it.
					if(!this.customScrollBarsEnabled)					
					{
						base.WndProc(ref m);
						scrollController.lIl1l11l1.l1lllIlI1I(this, this.Palette, m);
						return;
					}

					// With custom scroll bars the border is painted first; the message then falls
					// through to the scroll controller, which may consume it.
					scrollController.lIl1l11l1.l1lllIlI1I(this, this.Palette, m);
					break;
			}

			if(this.customScrollBarsEnabled)
			{
				if(scrollController.ProcessMessage(ref m))
					return ;
			}
					
			base.WndProc(ref m);
		}
		#endregion

		#region Misc methods
		/// <summary>
		/// Fills the Items collection with one item for each value of the enum type.
		/// If spacesBeforeUppers is true the item texts will have spaces before uppers; e.g
		/// SomeObject will become: Some Object.
		/// </summary>
		/// <param name="enumType">Enum type.</param>
		/// <param name="spacesBeforeUppers">True if spaces needed.</param>
		public virtual void FillFromEnum(Type enumType, bool spacesBeforeUppers)
		{
			this.Items.Clear();
			foreach(object item in System.Enum.GetValues(enumType))
			{
				NListBoxItem new_item = new NListBoxItem(item);

				if(spacesBeforeUppers)
				{
					new_item.m_sText = NStringHelper.InsertSpacesBeforeUppers(item.ToString());
				}

				this.Items.Add(new_item);
			}
		}
		/// <summary>
		/// Fills the Items collection with one item for each value of the enum type.
		/// </summary>
		/// <param name="enumType">Enum type.</param>
		public virtual void FillFromEnum(Type enumType)
		{
			this.FillFromEnum(enumType, false);
		}
		#endregion

		#region Check routines
		/// <summary>
		/// Changes the check state of the given item and raises the CheckedChanged event.
		/// </summary>
		protected virtual void OnCheckedChanged(NListBoxItem item)
		{
			// Clears any pending double-click index so a later mouse up does not toggle the item
			// again.
			this.pendingCheckIndex = -1;

			//if radio -> if selecting enabled
			if(this.checkBoxStyle == CheckStyle.Radio)
			{
				//if clicked on a checked item -> do nothing - else
				if(item.CheckedValue == true)
					return;
				else
				{
					//disable all items checkings
					this.UncheckOthers(null);
				}
			}

			//negate the bool checking value
			item.CheckedValue = !item.CheckedValue;

			NListBoxItemCheckedEventHandler e = this.Events[NListBox.CheckedChangedEventKey] as NListBoxItemCheckedEventHandler;
			if(e != null)
			{
				// The handler may override the new state through args.Checked, and that value is
				// written back to the item.
				NListBoxItemCheckEventArgs args = new NListBoxItemCheckEventArgs(item, item.CheckedValue);
				e(this, args);
				item.CheckedValue = args.Checked;
			}

			//invalidate the item for it to appear sinked or not
			this.Invalidate(item.ItemRect);
		}
		#endregion

		#region Renderer methods
		/// <summary>
		/// Creates the renderer of the control.
		/// </summary>
		protected virtual NListBoxRenderer CreateRendererCore()
		{
			return new NListBoxRenderer(this);
		}
		#endregion

		#region Internal methods
		protected internal virtual System.Drawing.Image GetImage(NListBoxItem item)
		{
			if(this.assignedImageList == null)
				return null;

			if(this.assignedImageList.Images.Count == 0)
				return null;

			int lastIndex = this.assignedImageList.Images.Count - 1;

			// An item image index out of range falls back to DefaultImageIndex, and if that is out
			// of range too, no image is drawn.
			if(item.ImageIndexValue < 0 || item.ImageIndexValue > lastIndex)
			{
				if(this.defaultImageIndex < 0 || this.defaultImageIndex > lastIndex)
					return null;

				return this.assignedImageList.Images[this.defaultImageIndex];
			}

			return this.assignedImageList.Images[item.ImageIndexValue];
		}
		protected virtual void OnLoad()
		{
			this.UpdateBounds();
		}
		protected internal virtual void UpdateIntegralHeight(ref int height)
		{
			// calculate the available height
			int availableHeight = height - 2 * this.controlBorder.lI1I11lIl;

			if(this.HorizontalScrollbar && NControlHelper.HScroll(this))
				availableHeight -= System.Windows.Forms.SystemInformation.HorizontalScrollBarHeight;

			int ih = (this.DrawMode == DrawMode.Normal) ? this.fixedItemHeight : this.ItemHeight;
			// The item height used for fitting is never below 13, which also keeps the modulo
			// below away from a zero divisor.
			if (ih < 13)
				ih = 13;

			// Cuts the height down to a whole number of items. Example: height 110, border 1, item
			// height 20: available 108, remainder 8, height becomes 102.
			int leftHeight = availableHeight % ih;

			height -= leftHeight;
			// The height never falls below one item plus both borders, even when the control is
			// smaller than that.
			height = System.Math.Max(height, ih + 2 * this.controlBorder.lI1I11lIl);
		}
		protected internal virtual bool ShouldDrawItemRect(NListBoxItem item)
		{
			return item.Hovered && base.ContainsFocus;
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Selects all items at once
		/// </summary>
		public void SelectAll()
		{
			int iCount = this.Items.Count;

			if(iCount == 0)
				return;

			this.BeginUpdate();

			for(int i = 0 ; i < iCount; i++)
				this.SetSelected(i, true);

			this.EndUpdate();
		}
		/// <summary>
		/// Deselects all items at once
		/// </summary>
		public void DeselectAll()
		{
			int iCount = this.Items.Count;

			if(iCount == 0)
				return;

			this.BeginUpdate();

			for(int i = 0 ; i < iCount; i++)
				this.SetSelected(i, false);

			this.EndUpdate();
		}
		#endregion

		#region Properties
		#region Events
		[Category("Behavior"),
		Description("Notifies of an item check state change. Note that the sender is the NListBoxItem itself.")]
		public event NListBoxItemCheckedEventHandler CheckedChanged
		{
			add
			{
				base.Events.AddHandler(NListBox.CheckedChangedEventKey, value);
			}
			remove
			{
				base.Events.RemoveHandler(NListBox.CheckedChangedEventKey, value);
			}
		}
		#endregion

		#region Internal methods for efficiency
		internal void SetSize()
		{
		}

		internal void UpdateIntegralHeight()
		{
			// Adds both borders before fitting. UpdateIntegralHeight(ref) subtracts them again
			// while fitting, so both methods must keep the same border term.
			int height = this.Height + 2 * this.controlBorder.lI1I11lIl;
			this.UpdateIntegralHeight(ref height);
			this.Height = height;
		}

		/// <summary>
		/// Sets the control styles required for drawing the
		/// items in case of ownerdrawfixed.
		/// </summary>
		/// <param name="value"></param>
		internal void SetDrawStyles(bool value)
		{
			this.SetStyle(ControlStyles.UserPaint, value);
			this.SetStyle(ControlStyles.DoubleBuffer, value);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, value);
			this.SetStyle(ControlStyles.ResizeRedraw, value);

			// Refits only when owner-draw styles are being switched on and integral height is
			// enabled.
			if(!this.integralHeightEnabled || !value)
				return;
			this.UpdateIntegralHeight();
		}
		/// <summary>
		/// Called when a new checking for given item is chosen
		/// so other (one-radio styled) checkings have to be disabled.
		/// </summary>
		/// <param name="exceptItem"></param>
		internal void UncheckOthers(NListBoxItem exceptItem)
		{
			NListBoxItem[] checkedItems = this.Items.CheckedItems;

			int totalCount = checkedItems.Length;

			for(int i = 0; i < totalCount; i++)
			{
				NListBoxItem item = checkedItems[i];

				// Passing null unchecks every checked item.
				if(item == exceptItem)
					continue;

				item.CheckedValue = false;
				
				this.Invalidate(item.ItemRect, false);
			}
		}
		/// <summary>
		/// Gets the check rect. for a given item.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		internal System.Drawing.Rectangle GetCheckRect(NListBoxItem item)
		{
			if(!this.checkBoxesEnabled )
				return Rectangle.Empty;

			// The renderer computes the check rectangle into its m_CheckRect field as a side
			// effect of this call.
			m_Renderer.UpdateRects(null, item);
			return m_Renderer.m_CheckRect;
		}

		#endregion

		#region Visual Props
		/// <summary>
		/// Gets or sets a value indicating whether the listbox will display a focus rect on its focused item.
		/// </summary>
		[Description("Gets or sets a value indicating whether the listbox will display a focus rect on its focused item."),
		Category("Nevron.ListBox"),
		DefaultValue(false),
		NRunTimeBrowsable(true)]
		public bool ShowFocusRect
		{
			get
			{
				return this.showFocusRectEnabled;
			}
			set
			{
				this.showFocusRectEnabled = value;
				this.Invalidate(true);
			}
		}
		#endregion

		#region Items
		/// <summary>
		/// Gets the Items collection for the ListBox.
		/// </summary>
		[Description("Gets the Items collection for the ListBox."),
		Category("Nevron.ListBox"),
		DefaultValue(null),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public NListBoxItemCollection Items
		{
			get
			{
				return base.Items as NListBoxItemCollection;
			}
		}
		protected virtual bool ShouldSerializeItems()
		{
			return this.Items.Count > 0;
		}
		#endregion

		#region CheckedItems
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public object[] CheckedItems
		{
			get
			{
				if(!checkBoxesEnabled )
					return null;

				ArrayList al = new ArrayList();
				int totalCount = this.Items.Count;

				for(int i =0; i < totalCount; i++)
				{
					NListBoxItem item = this.Items[i];

					// Checked items are reported by their tag when one is set, otherwise by the
					// item itself. This returns null when check boxes are off.
					if(item.CheckedValue)
						al.Add(item.TagObject == null ? item : item.TagObject);
				}

				object[] ret = new object[al.Count];
				al.CopyTo(ret);
				return ret;
			}
		}
		#endregion

		#region DrawMode and ItemHeight
		/// <summary>
		/// Gets or sets the DrawMode for the ListBox.
		/// </summary>
		[
		Description("Gets or sets the DrawMode for the ListBox."),
		Category("Nevron.ListBox"),
		DefaultValue(System.Windows.Forms.DrawMode.OwnerDrawFixed)
		]
		public new System.Windows.Forms.DrawMode DrawMode 
		{
			get 
			{
				return base.DrawMode;
			}
			set 
			{
				switch(value)
				{
					case System.Windows.Forms.DrawMode.Normal:
						this.SetDrawStyles(false);
						break;
					case System.Windows.Forms.DrawMode.OwnerDrawFixed:
					case System.Windows.Forms.DrawMode.OwnerDrawVariable:
						this.SetDrawStyles(true);
						break;
				}

				base.DrawMode = value;
			}
		}
		/// <summary>
		/// Gets or sets the height of an item in the ListBox.
		/// </summary>
		[
		Description("Gets or sets the height of an item in the ListBox."),
		Category("Nevron.ListBox"),
		DefaultValue(20)
		]
		public new int ItemHeight 
		{
			get 
			{
				return base.ItemHeight;
			}
			set 
			{
				// Item height is never below 14.
				value = System.Math.Max(14, value);

				base.ItemHeight = value;

                if (this.integralHeightEnabled)
                {
                    UpdateIntegralHeight();
                }
			}
		}
		#endregion

		#region BorderStyle
		[
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public new Nevron.UI.BorderStyle3D BorderStyle
		{
			get
			{
				return this.controlBorder.l1Il1Ill;
			}
			set
			{
				throw new System.ArgumentException("You may not set the border style directly. " +
					"Use Border.BorderStyle instead.");
			}
		}
		#endregion

		#region CheckBoxes and CheckParts

		#region CheckBoxes
		/// <summary>
		/// Gets or sets a value indicating whether the listbox will act as a CheckListBox.
		/// </summary>
		[
		Description("Gets or sets a value indicating whether the listbox will act as a CheckListBox."),
		Category("Nevron.ListBox"),
		DefaultValue(false)
		]
		public bool CheckBoxes
		{
			get
			{
				return this.checkBoxesEnabled ;
			}
			set
			{
				this.checkBoxesEnabled = value;
				Refresh();
			}
		}
		#endregion
			
		#region CheckParts
		/// <summary>
		/// Gets or sets the style of checkboxes (if such are specified).
		/// </summary>
		[Description("Gets or sets the style of checkboxes (if such are specified)."),
		Category("Nevron.ListBox"),
		DefaultValue(CheckStyle.Standard)]
		public CheckStyle CheckStyle 
		{
			set
			{
				if(this.checkBoxStyle == value)
					return;

				
				this.checkBoxStyle = value;
				// Changing the style clears all checks, so switching to radio style never leaves
				// several items checked.
				this.UncheckOthers(null);

				if(this.checkBoxesEnabled)
					Refresh();
			}
			
			get
			{
				return this.checkBoxStyle ;
			}
		}
		#endregion

		#region CheckOnClick
		/// <summary>
		/// Gets or sets a value indicating whether an item checked state will change on a left mouse button click.
		/// </summary>
		[
		Description("Gets or sets a value indicating whether an item checked state will change on a left mouse button click."),
		Category("Nevron.ListBox"),
		DefaultValue(false)
		]
		public bool CheckOnClick 
		{
			get
			{
				return checkOnClickEnabled;
			}
			set
			{
				checkOnClickEnabled = value;
				pendingCheckIndex = -1;
			}
		}
		#endregion

		#endregion

		#region ColumnOnLeft
		/// <summary>
		/// Gets or sets a value whether the NListBox will have column on its left side for displaying images.
		/// </summary>
		[
		Description("Gets or sets a value whether the NListBox will have column on its left side for displaying images."),
		Category("Nevron.ListBox"),
		DefaultValue(true)
		]
		public bool ColumnOnLeft
		{
			set
			{
				this.columnOnLeft = value;
				Refresh();
			}
			get
			{
				return columnOnLeft;
			}
		}
		#endregion

		#region Hider properties

		#region BackColor
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)
		]
		public new System.Drawing.Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeBackColor()
		{
			return false;
		}
		#endregion

		#region ForeColor
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)
		]
		public new System.Drawing.Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
			}
		}
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeForeColor()
		{
			return false;
		}
		#endregion

		#region IntegralHeight
		[
		DefaultValue(true)
		]
		public new bool IntegralHeight
		{
			set
			{
				// The native integral-height flag is always kept off. Fitting is done here through
				// SetBoundsCore so that the custom border is taken into account.
				base.IntegralHeight = false;
				this.integralHeightEnabled = value;

				if (value)
				{
					this.UpdateIntegralHeight();
				}
			}
			get
			{
				return integralHeightEnabled;
			}
		}
		#endregion

		#endregion

		#region Other
		[Browsable(false)]
		public object SelectedItemTag 
		{
			get
			{
				object selectedItem = this.SelectedItem;

				if(selectedItem == null)
					return null;

				NListBoxItem item = selectedItem as NListBoxItem;

				if(item == null || item.TagObject == null)
					return selectedItem;

				return item.TagObject;
			}
		}
		#endregion

		#region Images
		[
		Description("Gets or sets the default image index to be applied on the items(if their own is not specified)"),
		Category("Nevron.ListBox"),
		DefaultValue(-1),
		Editor(typeof(NImageIndexEditor), typeof(UITypeEditor))
		]
		public int DefaultImageIndex
		{
			get
			{
				return this.defaultImageIndex;
			}
			set
			{
				if(this.defaultImageIndex == value)
					return;

				this.defaultImageIndex = value;
				Refresh();
			}
		}
		/// <summary>
		/// Gets or sets the size into which to draw item image.
		/// </summary>
		[
		Description("Gets or sets the size into which to draw item image."),
		Category("Nevron.ListBox")
		]
		public Size ImageSize 
		{
			get
			{
				return this.itemImageSize ;
			}
			set
			{
				if(this.itemImageSize == value)
					return;

				//make sure size is compatible
				value.Width = Math.Max(4, value.Width);
				// Image dimensions are never below 4 pixels.
				value.Height = Math.Max(4, value.Height);

				this.itemImageSize = value;

				if(this.assignedImageList != null)
					Refresh();
			}
		}
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeImageSize()
		{
			// 16 by 16 is treated as the default size and is not serialized.
			return this.itemImageSize != new Size(16, 16);
		}
		#endregion

		#endregion

		#region INUIElementHost Members

		void Nevron.UI.INUIElementHost.Update()
		{
			this.Update();
		}

		bool Nevron.UI.INUIElementHost.Focus()
		{
			return this.Focus();
		}

		System.Drawing.Point Nevron.UI.INUIElementHost.PointToClient(System.Drawing.Point point)
		{
			return this.PointToClient(point);
		}

		System.Drawing.Point Nevron.UI.INUIElementHost.PointToScreen(System.Drawing.Point point)
		{
			return this.PointToScreen(point);
		}

		System.Drawing.Rectangle Nevron.UI.INUIElementHost.RectangleToScreen(System.Drawing.Rectangle point)
		{
			return this.RectangleToScreen(point);
		}

		System.Drawing.Rectangle Nevron.UI.INUIElementHost.RectangleToClient(System.Drawing.Rectangle point)
		{
			return this.RectangleToClient(point);
		}

		System.Drawing.Graphics Nevron.UI.INUIElementHost.CreateGraphics()
		{
			return this.CreateGraphics();
		}

		void Nevron.UI.INUIElementHost.PerformLayout()
		{
			this.PerformLayout();
		}

		bool Nevron.UI.INUIElementHost.Capture
		{
			get
			{
				return this.Capture;
			}
			set
			{
				this.Capture = value;
			}
		}

		Rectangle Nevron.UI.INUIElementHost.ClientRectangle
		{
			get
			{
				return this.ClientRectangle;
			}
		}

		bool Nevron.UI.INUIElementHost.ContainsFocus
		{
			get
			{
				return this.ContainsFocus;
			}
		}

		bool Nevron.UI.INUIElementHost.Enabled
		{
			get
			{
				return this.Enabled;
			}
			set
			{
				this.Enabled = value;
			}
		}

		bool Nevron.UI.INUIElementHost.CanFocus
		{
			get
			{
				return this.CanFocus;
			}
		}
		#endregion
	}
}
