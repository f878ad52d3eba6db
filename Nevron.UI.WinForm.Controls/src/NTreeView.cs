#region Using directives

using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

using Nevron.UI;
using Nevron.Dom;
using Nevron.Utility;

#endregion

namespace Nevron.UI.WinForm.Controls
{
	#region NTreeView

	/// <summary>
	/// TreeView class supporting all modern skin extensions to the control rendering.
	/// </summary>
	[LicenseProvider(typeof(NLicenseProvider))]
	[ToolboxBitmap(typeof(Nevron.UI.WinForm.Controls.NTreeView), "Resources.ToolboxBitmaps.NTreeView.bmp")]
	public partial class NTreeView : TreeView, INRendererProvider, INImageListProvider, Nevron.UI.WinForm.Controls.INScrollableControl, INUIElementHost, INUINode, Nevron.Dom.INNode, INReferenceHolder, INSuspendable, INReferenceProvider, INControlBorderProvider, INPaletteProvider
	{
		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public NTreeView()
		{
			NUIManager.ValidateLicense(this.GetType(), EditionType.WinForm);
			CustomScrollBarsEnabled = true;	

			ControlBorder = new NControlBorder(this);
			MessageHandler = new NTextBoxNativeHost(this);

			// The renderer is created before anything reads Palette, because the palette lives on
			// the renderer.
			m_Renderer = this.CreateRendererCore();

			// The state images are allocated now and rebuilt against the real palette once a
			// handle exists.
			this.InitializeStateImages();
			this.CustomDrawEnabled = true;
			m_LineColor = Color.Empty;
			
			this.ItemHeight = 18;
			this.BorderStyle = BorderStyle.None;
			
			// apply the default theme
			this.ApplyPalette(null);
			ControlBorder.Update();
		}

		#endregion

		#region Scrolling

		bool Nevron.UI.WinForm.Controls.INScrollableControl.HScroll
		{
			get { return NControlHelper.HScroll(this);  }
		}

		bool Nevron.UI.WinForm.Controls.INScrollableControl.VScroll
		{
			get { return NControlHelper.VScroll(this); }
		}

		void Nevron.UI.WinForm.Controls.INScrollableControl.BaseWindowProc(ref Message m)
		{
			base.WndProc(ref m);
		}

		Rectangle Nevron.UI.WinForm.Controls.INScrollableControl.WindowRect
		{
			get
			{
				// The bounds are in Window coordinates.
				Rectangle bounds = NControlHelper.GetWindowRect(this);
				return new Rectangle(0, 0, bounds.Width, bounds.Height);
			}
		}

		/// <summary>
		/// Custom scroll bar renderer.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public NScrollBarElementRenderer ScrollBarRenderer
		{
			get
			{
				// An explicitly assigned renderer takes precedence. Otherwise one of the shared
				// static renderers is chosen from the colour scheme, visual styles and blend
				// style, and the current palette is attached to it.
				if(CustomScrollBarRenderer != null)
					return CustomScrollBarRenderer;

				NPalette palette = this.Palette;

				NScrollBarElementRenderer renderer = null;

				ColorScheme scheme = palette.m_ColorScheme;

				if(scheme == ColorScheme.WindowsDefault)
				{
					renderer = palette.UseVisualStyles 
						? NScrollBarElementRenderer.s_WindowsXP
						: NScrollBarElementRenderer.s_Classic;
				}	
				else if(palette.BlendStyle != BlendStyle.Normal)
					renderer = NScrollBarElementRenderer.s_Office2007;
				else
					renderer = NScrollBarElementRenderer.Office2003;

				if(renderer != null)
					renderer.m_Palette = palette;

				return renderer;
			}
			set
			{
				CustomScrollBarRenderer = value;

				// The scroll bar layout lives in the non-client area, so changing the renderer or
				// toggling custom scroll bars requires a WM_NCCALCSIZE.
				if(this.IsHandleCreated)
					NUser32.SendNCCalcSize(this.Handle);
			}
		}

		/// <summary>
		/// Updates the scroll bars.
		/// </summary>
		public virtual void UpdateScrollBars()
		{
			MessageHandler.UpdateScrollBars();
		}
		/// <summary>
		/// Gets or sets a value, which specifies whether to use custom scroll bars or the windows scrollbars.
		/// The custom scroll bars allow for a better control over the scroll bar appearance.
		/// </summary>
		[Description("Determines whether to use custom scrollbars or use the default windows ones (better performance).")]
		[DefaultValue(true)]
		public bool UseCustomScrollBars
		{
			get
			{
				return CustomScrollBarsEnabled;
			}
			set
			{
				if(CustomScrollBarsEnabled == value)
					return;
				CustomScrollBarsEnabled = value;
				if(this.IsHandleCreated)
					NUser32.SendNCCalcSize(this.Handle);
			}
		}

		#endregion 

		#region INReferenceHolder Members

		void INReferenceHolder.UpdateReferences(INReferenceProvider provider)
		{
			// The provider is stored first so that child controls, which get this control as their
			// provider, can resolve references through it.
			m_Provider = provider;
			if(provider != null)
				ReferencedParentNode = provider.ProvideReference(typeof(INNode)) as INNode;
			else
				ReferencedParentNode = null;

			for(int i = 0, count = this.Controls.Count; i < count; i++)
			{
				INReferenceHolder holder = this.Controls[i] as INReferenceHolder;
				if(holder != null)
					holder.UpdateReferences(this);
			}		
	
		}
		void INReferenceHolder.CreateNonSerializedObjects()
		{
			for(int i = 0, count = this.Controls.Count; i < count; i++)
			{
				INReferenceHolder holder = this.Controls[i] as INReferenceHolder;
				if(holder != null)
					holder.CreateNonSerializedObjects();
			}		
	
		}
		INReferenceProvider INReferenceHolder.GetReferenceProvider()
		{
			return m_Provider;
		}
		#endregion

		#region INReferenceProvider Members

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object ProvideReference(Type referenceType)
		{
			// This control answers for any type it implements. Other types are delegated up the
			// provider chain, and the result is null when there is no provider.
			if(referenceType.IsInstanceOfType(this))
				return this;
			if(m_Provider != null)
				return m_Provider.ProvideReference(referenceType);
			return null;
		}

		#endregion

		#region INNode Members
		INNode INNode.ParentNode
		{
			get 
			{ 
				return ReferencedParentNode; 
			}
		}

		INNode INNode.RootNode
		{
			get
			{
				INNode node = ReferencedParentNode;
				// The walk climbs to the topmost ancestor. It returns null only when there is no
				// parent at all, never this control.
				while(node != null)
				{
					INNode parent = node.ParentNode;
					if(parent == null)
						return node;

					node = parent;
				}

				return null;
			}
		}
		#endregion

		#region INUINode Members

		bool INUINode.GetAnyParentSuspended()
		{
			INUINode parent = ReferencedParentNode as INUINode;

			while(parent != null)
			{
				if(parent.IsSuspended)
					return true;

				parent = ((INNode)parent).ParentNode as INUINode;
			}
			
			return false;
		}
		bool INUINode.GetState(int mask)
		{
			return false;
		}
		bool INUINode.ContainsPropEntry(int mask)
		{
			return false;
		}
		void INUINode.SetNodeState(int key, bool value)
		{
		}


		void INSuspendable.Suspend()
		{
		}
		void INSuspendable.Resume()
		{
		}
		void INSuspendable.Resume(bool update)
		{
		}

		bool INSuspendable.IsSuspended
		{
			get
			{
				return false;
			}
		}


		#endregion

		#region INUIElementHost Members

		Rectangle INUIElementHost.ElementBounds
		{
			get { return this.ClientRectangle; }
		}

		INUIElement INUIElementHost.Element
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		bool INUIElementHost.CanHostElement(INUIElement element)
		{
			return true;
		}

		bool INUIElementHost.DisplayFocusCues
		{
			get { return this.ShowFocusCues; }
		}

		void INUIElementHost.OnFocusRequested(INKeyboardInputElement element)
		{
		}

		void INUIElementHost.OnLayoutRequested()
		{
		}

		void INUIElementHost.OnInvalidateRequested(Rectangle bounds)
		{
			MessageHandler.UpdateScrollBars();
		}

		/// <summary>
		/// Gets the mouse position in the coordinate system of the view.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual Point ClientMouse
		{
			get
			{
				Point point = this.PointToClient(Control.MousePosition);
				int offset = this.BorderWidth;
				// Client coordinates exclude the self-drawn border, so the border width is added
				// to express the point in view coordinates. In right-to-left layout a visible
				// vertical scroll bar sits on the left and is added as well. For example, a border
				// of 1 and a scroll bar of 17 turn (10, 5) into (28, 6).
				point.X += offset;
				point.Y += offset;

				if(this.RightToLeft == RightToLeft.Yes)
				{
					if(Nevron.UI.WinForm.Controls.NControlHelper.VScroll(this))
						point.X += MessageHandler.m_SBCMScrollBar.Width;
				}

				return point;
			}
		}

		#endregion

		#region ITreeViewRendererProvider Members

		/// <summary>
		/// Applies a certain palette either changing the current or changing it completely. Using a palette the user
		/// can control all visual aspects of the control. Instances of this object are part of the skin files.
		/// </summary>
		/// <param name="palette">Palette that will be applied. 
		/// If null the palette will be reset to reflect the current color scheme.</param>
		public virtual void ApplyPalette(NPalette palette)
		{
			// A given palette is copied into the current one rather than replacing it. A null
			// argument keeps the existing palette and only reapplies its colours.
			if(palette != null)
				this.Palette.Copy(palette);

			// Back and fore colours are always taken from the palette's window colours, so values
			// set directly are overwritten on the next palette application.
			this.BackColor = m_Renderer.m_Palette.m_ColorTable.m_Window.Color;
			this.ForeColor = m_Renderer.m_Palette.m_ColorTable.m_WindowText.Color;

			ControlBorder.Update();

			// Everything after this point talks to the native window. Before the handle exists,
			// OnHandleCreated performs the same updates.
			if(!this.IsHandleCreated)
				return;

			if(CustomDrawEnabled)
			{
				this.UpdateLineColor();
				this.UpdateStateImageList();
			}
			
			// A non-client recalculation is forced because the border width or style may have
			// changed with the palette.
			NUser32.SendNCCalcSize(this.Handle);
			this.Invalidate(true);
		}

		/// <summary>
		/// The renderer that will be used in this treeview.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public NUIRenderer Renderer
		{
			get
			{
				return m_Renderer;
			}
			set
			{
				// Only tree view renderers are accepted. The new renderer inherits the current
				// colours and inheritance flags and is then attached to this control.
				if(!(value is NTreeViewRenderer))
					throw new ArgumentException("You may assign only a valid NTreeViewRenderer to a NTreeView!");

				// copy the colors 
				value.m_Palette.Copy(m_Renderer.m_Palette);
				// copy the inheritance
				value.m_Palette.m_PaletteInheritance = m_Renderer.m_Palette.m_PaletteInheritance;

				m_Renderer = value as NTreeViewRenderer;
				m_Renderer.m_Parent = this;

				this.Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the NPalette used to render the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Gets or sets the NPalette used to render the control.")]
		public NPalette Palette
		{
			get
			{
				return m_Renderer.m_Palette;
			}
			set
			{
				if(value == null)
					throw new ArgumentException("You may not assign null as Palette.");

				// assign the palette
				value.m_PaletteInheritance = m_Renderer.m_Palette.m_PaletteInheritance;
				m_Renderer.m_Palette = value;

				this.Refresh();
			}
		}
		/// <summary>
		/// Indicates which information from the parent palette (a higher level one) should
		/// be updated in this palette automatically, when the parent palette changes. Refer to
		/// H:Nevron.UI.WinForm.Controls.PaletteInheritance for informaiton.
		/// </summary>
		[Description("Gets or sets a value which Palette value will be applied on a higher level Palette change.")]
		[DefaultValue(PaletteInheritance.All)]
		public PaletteInheritance PaletteInheritance
		{
			get
			{
				return this.Palette.m_PaletteInheritance;
			}
			set
			{
				this.Palette.m_PaletteInheritance = value;
			}
		}
		// Used by the designer
		[NObfuscatorVisible(false)]
		private bool ShouldSerializePalette()
		{
			return m_Renderer.m_Palette.ShouldSerialize();
		}
	
		/// <summary>
		/// Gets the NControlBorder object that manages the border around the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Gets the NControlBorder object that manages the border around the control.")]
		public NControlBorder Border
		{
			get
			{
				return ControlBorder;
			}
		}
		// Used by the designer
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeBorder()
		{
			return NUISystem.ShouldSerializeObject(ControlBorder);
		}
		/// <summary>
		/// Updates the border.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBorder()
		{
			if(this.IsHandleCreated)
				NUser32.SendNCCalcSize(this.Handle);
		}

		/// <summary>
		/// Gets the width of the control border.
		/// </summary>
		[Browsable(false)]
		public int BorderWidth
		{
			get
			{
				if(ControlBorder == null)
					return 0;

				return ControlBorder.BorderWidth;
			}
		}
		/// <summary>
		/// Gets a boolean value determining wether the border is hot or not (is the control focused or the mouse over it).
		/// </summary>
		[Browsable(false)]
		public bool IsBorderHot
		{
			get
			{
				// Return true if the control is focused, captures the mouse or is disabled
				if(this.Focused || this.Capture || !this.Enabled)
					return true;

				// Check wether the mouse is over the control
				Point mousePosition = PointToClient(Control.MousePosition);
				Rectangle controlRect = this.Bounds;
				// The rectangle is the control's size shifted by the border width, so the border
				// strip itself counts as inside the control.
				Rectangle controlRectAdjusted = new Rectangle(-ControlBorder.m_BorderWidth, -ControlBorder.m_BorderWidth, controlRect.Width, controlRect.Height);
				return controlRectAdjusted.Contains(mousePosition);
			}
		}


		/// <summary>
		/// Gets a default border style for this control (depends on the current color scheme).
		/// </summary>
		[Browsable(false)]
		public BorderStyle3D DefaultBorderStyle
		{
			get
			{
				if(m_Renderer.m_Palette.m_ColorScheme == ColorScheme.WindowsDefault)
				{
					if(!m_Renderer.m_Palette.UseVisualStyles)
						return BorderStyle3D.Bump;
					else
						return BorderStyle3D.Flat;
				}
				else
					return BorderStyle3D.Flat;
			}
		}

		/// <summary>
		/// Gets the default base color for the borders.
		/// </summary>
		[Browsable(false)]
		public Color DefaultBaseBorderColor
		{
			get
			{
				return m_Renderer.m_Palette.m_ColorTable.m_Control.Color;
			}
		}

		#endregion

		#region Virtual/Protected methods

		/// <summary>
		/// This method is used by the constructor of the NTreeView class to 
		/// create a new NNTreeViewRenderer object to be used as a default renderer in the tree view.
		/// This method is needed to support inheritance since the constructor can't have virtual methods.
		/// </summary>
		/// <returns>The NTreeViewRenderer instance to use as a renderer.</returns>
		protected virtual NTreeViewRenderer CreateRendererCore()
		{
			return new NTreeViewRenderer(this);
		}

		/// <summary>
		/// Updates the state image list.
		/// </summary>
		protected internal virtual void UpdateStateImageList()
		{
			if(!CustomDrawEnabled)
				return;

			if(StateImageList != null)
				StateImageList.Images.Clear();
			else
				StateImageList = new ImageList();

			// The checkbox strip is three 16×16 cells, giving a 48×16 bitmap. AddStrip splits it
			// by ImageSize into three images. Any change to the cell size must keep the bitmap
			// width at 3 × width.
			Size size = new Size(16, 16);

			StateImageList.ImageSize = size;

			if(StateImageBitmap != null)
				StateImageBitmap.Dispose();
			
			StateImageBitmap = new Bitmap(3 * size.Width, size.Height);
			
			// The renderer paints the checkbox states into the strip using the current palette.
			// This is why ApplyPalette rebuilds the list.
			m_Renderer.RenderCheckBoxes(StateImageBitmap);

			// add the state images
			StateImageList.Images.AddStrip(StateImageBitmap);

			// Set the new state image list of the treeview
			NUser32.SendMessage(this.Handle, TVM_SETIMAGELIST, (IntPtr)TVSIL_STATE, StateImageList.Handle);
		}

		/// <summary>
		/// Updates the line color.
		/// </summary>
		protected internal virtual void UpdateLineColor()
		{
			// TVM_SETLINECOLOR is TV_FIRST + 40, which is 0x1128. The colour is sent in Win32
			// COLORREF form.
			int TVM_SETLINECOLOR = TV_FIRST + 40;

			Color color = this.LineColor;
			NUser32.SendMessage(this.Handle, TVM_SETLINECOLOR, 0, ColorTranslator.ToWin32(color));
		}

		#endregion

		#region Methods

		/// <summary>
		/// Initializes the state image list
		/// </summary>
		internal void InitializeStateImages()
		{
			StateImageList = new ImageList();
			StateImageList.ImageSize = new Size(16, 16);
			StateImageBitmap = new Bitmap(48, 16);		
		}

		/// <summary>
		/// Gets the state of the specified node.
		/// </summary>
		/// <param name="node">The node whose state to obtain.</param>
		/// <returns>The state of the node.</returns>
		public int GetNodeState(TreeNode node)
		{
			if(node == null || node.Handle == IntPtr.Zero)
				return 0;

			NWin32.TV_ITEM ti = new NWin32.TV_ITEM();
			ti.hItem = node.Handle;
			ti.mask = TVIF_HANDLE | TVIF_STATE;
			// Only the selected and expanded bits are requested. Other state bits in the result
			// are not meant to be relied on. A null node or a node without a handle yields 0.
			ti.stateMask = TVIS_SELECTED | TVIS_EXPANDED;
			
			NUser32.SendMessage(this.Handle, TVM_GETITEMW, 0, ref ti);

			return ti.state;
		}	
		#endregion 

		#region Overrides

		/// <summary>
		/// Releases the used resources.
		/// </summary>
		/// <param name="disposing">Specifies wether we are disposing the object.</param>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(m_Renderer != null)
					m_Renderer.Dispose();

				if(StateImageList != null)
					StateImageList.Dispose();	

				if(StateImageBitmap != null)
					StateImageBitmap.Dispose();	
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// We override this method so we can obtain the handle of the control.
		/// </summary>
		/// <param name="e">Data for the event.</param>
		protected override void OnHandleCreated(EventArgs e)
		{
			// Reading Handle forces the window to exist. The scroll bar handler receives it before
			// the base class raises HandleCreated, because handlers of that event may already
			// trigger scroll bar work.
			IntPtr hwnd = this.Handle;
			MessageHandler.m_TreeViewHwnd = hwnd;
			base.OnHandleCreated( e );

			// The getter is read only for its side effect, so the native control picks up the
			// image list before the state images are set.
			ImageList l = this.ImageList; // this is done so that the treeview will initialize the imagelist
			// The state image list and line colour are native settings and are lost when the
			// handle is recreated, which CheckBoxes and CustomDraw both do, so they are pushed
			// again for every new handle.
			this.UpdateStateImageList();
			this.UpdateLineColor();
			m_Renderer.m_FullRowHighlight = this.FullRowSelect && !this.ShowLines;
		}

		/// <summary>
		/// We override this method so we can obtain the handle of the control.
		/// </summary>
		/// <param name="e">Data for the event.</param>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			// Timers are stopped and the stored handle is cleared before the base teardown, so no
			// timer callback can reach a destroyed window.
			NTimerManager.Instance.StopAll(MessageHandler);
			MessageHandler.m_TreeViewHwnd = IntPtr.Zero;
			base.OnHandleDestroyed( e );
			
		}

		/// <summary>
		/// This override is done to completely remove the WS_EX_CLIENTEDGE
		/// from the CreateParams. The border is completely handled by NTreeView
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams ret = base.CreateParams;
				// The native client edge is removed because the border is drawn by ControlBorder
				// during non-client processing.
				ret.ExStyle &= ~WS_EX_CLIENTEDGE;
				return ret;
			}
		}
		/// <summary>
		/// Handles Windows Messages.
		/// </summary>
		/// <param name="m">The Windows message to handle.</param>
		protected override void WndProc(ref Message m)
		{			
			// Expand/collapse notifications, TVM_EXPAND and reflected key presses change the
			// visible row count, so with custom scroll bars the base handler runs first and the
			// scroll bars are updated after it. Skipping the update while the handle is being
			// recreated keeps it away from a window that is going away.
			switch(m.Msg)
			{
				// Update the custom scroll bars when the items are expanded or collapsed
				case TVN_ITEMEXPANDEDW:
				case TVN_ITEMEXPANDINGW:
				case TVM_EXPAND:
				case WM_REFLECT + WM_KEYDOWN:
					if(this.CustomScrollBarsEnabled)
					{
						base.WndProc(ref m);
						if(!this.RecreatingHandle)
							MessageHandler.UpdateScrollBars();				
						return;
					}					
					break;

				// The base handler must see every reflected notification first. Only NM_CUSTOMDRAW
				// is handed to the renderer afterwards, and the message never reaches the custom
				// scroll bar handler.
				case WM_REFLECT + WM_NOTIFY:
					base.WndProc(ref m);
					if(!this.CustomDrawEnabled)
						return;

					NWin32.NMHDR nmhdr = (NWin32.NMHDR)m.GetLParam(typeof(NWin32.NMHDR));
					switch (nmhdr.code)
					{
						case NM_CUSTOMDRAW:
							this.m_Renderer.OnCustomDraw(ref m);
							break;
					}
					return;

				// When a custom background fill is pending, the erase is swallowed with a zero
				// result and the flag is cleared, so the next erase goes through normally.
				// Otherwise the base handler runs and the scroll bar handler is skipped.
				case WM_ERASEBKGND: 
					if(CustomScrollBarsEnabled)
					{
						if(MessageHandler.CustomBKFillPending)
						{
							m.Result = IntPtr.Zero;
							MessageHandler.CustomBKFillPending = false;
							return; // Do not call base class' WndProc   
						}
						base.WndProc (ref m); 
						return;						
					}
					break;

				// The border shrinks the client area here before the base handler adds its own
				// non-client parts, so the border and the scroll bars share the non-client region
				// in that order.
				case WM_NCCALCSIZE: 
					MessageHandler.ControlBorder.ProcessNCCALCSIZE(ref m);
					base.WndProc (ref m);
					return;

				// With native scroll bars the base handler paints them first and the border is
				// drawn over the result. With custom scroll bars the border is painted and the
				// message falls through to the scroll bar handler.
				case WM_NCPAINT:
					if(!CustomScrollBarsEnabled)
					{
						base.WndProc(ref m);
						MessageHandler.ControlBorder.ProcessNCPAINT(this, this.Palette, m);
						return;
					}
					MessageHandler.ControlBorder.ProcessNCPAINT(this, this.Palette, m);
					break;
			}

			// Any message not fully handled above is offered to the custom scroll bar handler. The
			// base window procedure runs only if that handler does not consume it.
			if(CustomScrollBarsEnabled)
			{
				if(MessageHandler.ProcessMessage(ref m))
					return;
			}

			base.WndProc (ref m); 	
		}

		#endregion 

		#region Properties

		/// <summary>
		/// We do not need the control to have a border since the NTreeView 
		/// will be painting it instead. We override this method to make it impossible to be set by the programmer.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public new BorderStyle BorderStyle
		{
			get
			{
				return base.BorderStyle;
			}
			set
			{
				// Any value assigned is replaced by None, so the native border never duplicates
				// the painted one.
				base.BorderStyle = BorderStyle.None;
			}
		}

		/// <summary>
		/// Gets / Sets the height of each item in the tree view. Please note that this height should be at least 18 pixels.
		/// </summary>
		[Description("Gets or sets the height of an item in the NTreeView control.")]
		[DefaultValue(18)]
		public new int ItemHeight
		{
			get
			{
				return base.ItemHeight;
			}
			set
			{
				// Heights below 18 are rejected. 18 is also the constructor's default.
				if(value < 18)
					throw new ArgumentException("Minimum item height is 18 pixels.");

				base.ItemHeight = value;
			}
		}

		/// <summary>
		/// See base class implementation.
		/// </summary>
		public new bool FullRowSelect
		{
			get
			{
				return base.FullRowSelect;
			}
			set
			{
				base.FullRowSelect = value;
				// Full-row highlight is used only when FullRowSelect is on and lines are hidden.
				// FullRowSelect, ShowLines and OnHandleCreated must all recompute it the same way.
				m_Renderer.m_FullRowHighlight = this.FullRowSelect && !this.ShowLines;
			}
		}

		/// <summary>
		/// See base class implementation.
		/// </summary>
		public new bool HideSelection
		{
			get
			{
				return base.HideSelection;
			}
			set
			{
				base.HideSelection = value;

				if(m_Renderer != null)
					m_Renderer.m_HideSelection = value;
			}
		}

		/// <summary>
		/// See base class implementation.
		/// </summary>
		public new bool CheckBoxes
		{
			get
			{
				return base.CheckBoxes;
			}
			set
			{
				base.CheckBoxes = value;

				// recreate the handle of the treeview
				this.RecreateHandle();
			}
		}

		/// <summary>
		/// See base class implementation.
		/// </summary>
		public new bool ShowLines
		{
			get
			{
				return base.ShowLines;
			}
			set
			{
				base.ShowLines = value;
				m_Renderer.m_FullRowHighlight = this.FullRowSelect && !this.ShowLines;
			}
		}

		/// <summary>
		/// Gets or sets whether the treeview will perform custom drawing
		/// </summary>
		[DefaultValue(true)]
		[Description("Gets or sets a value whether the treeview will perform custom drawing.")]
		public bool CustomDraw
		{
			get
			{
				return CustomDrawEnabled;
			}
			set
			{
				if(CustomDrawEnabled == value)
					return;

				CustomDrawEnabled = value;

				// recreate the handle of the treeview
				this.RecreateHandle();
			}
		}

		/// <summary>
		/// Can't set the back color of treeview since the custom renderer will be used.
		/// Functionality for changing the back color is provided through changing the Palette color tables
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public new Color BackColor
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
		// Used by the designer
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeBackColor()
		{
			// always return FALSE
			return false;
		}

		/// <summary>
		/// Can't set the fore color of treeview since the custom renderer will be used.
		/// Functionality for changing the back color is provided through changing the Palette color tables
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public new Color ForeColor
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
		// Used by the designer
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeForeColor()
		{
			// always return FALSE
			return false;
		}
		/// <summary>
		/// Gets or sets the line color used to draw the lines in the trtee.
		/// Set this to empty to use the palette to determine the line color.
		/// </summary>
		[Description("Gets or sets the line color for the treeview.")]
		public Color LineColor
		{
			// An explicit colour wins. An empty colour falls back to the palette's light
			// window-text colour, or to SystemColors.ControlDark when custom drawing is off or no
			// renderer exists.
			get
			{
				if(m_LineColor != Color.Empty)
					return m_LineColor;
				else
				{
					if(!CustomDrawEnabled || m_Renderer == null)
						return SystemColors.ControlDark;
					else
						return m_Renderer.m_Palette.m_ColorTable.m_WindowText.LightLight;
				}
			}
			set
			{
				// The comparison is made against the effective colour. Assigning a colour equal to
				// the palette-derived one is therefore ignored and stays unserialized, and setting
				// Empty while the effective colour is some other value stores Empty and restores
				// the palette fallback.
				if(value == this.LineColor)
					return;

				m_LineColor = value;

				this.UpdateLineColor();
			}
		}
		// Used by the designer
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeLineColor()
		{
			return m_LineColor != Color.Empty;
		}

		#endregion 

		#region INImageListProvider Members

		ImageList INImageListProvider.ImageList
		{
			get
			{
				return this.ImageList;
			}
			set
			{
				this.ImageList = value;
			}
		}

		#endregion

		#region INUIElementHost Member
		void INUIElementHost.Update()
		{
			this.Update();
		}

		bool INUIElementHost.Focus()
		{
			return this.Focus();
		}

		Point INUIElementHost.PointToClient(Point c)
		{
			return this.PointToClient(c);
		}

		Point INUIElementHost.PointToScreen(Point c)
		{
			return this.PointToScreen(c);
		}

		Rectangle INUIElementHost.RectangleToScreen(Rectangle c)
		{
			return this.RectangleToScreen(c);
		}

		Rectangle INUIElementHost.RectangleToClient(Rectangle c)
		{
			return this.RectangleToClient(c);
		}

		Graphics INUIElementHost.CreateGraphics()
		{
			return this.CreateGraphics();
		}

		void INUIElementHost.PerformLayout()
		{
			this.PerformLayout();
		}

		bool INUIElementHost.Capture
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

		Rectangle INUIElementHost.ClientRectangle
		{
			get 
			{
				return this.ClientRectangle;
			}
		}

		bool INUIElementHost.ContainsFocus
		{
			get
			{
				return this.ContainsFocus;
			}
		}

		bool INUIElementHost.Enabled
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

		bool INUIElementHost.CanFocus
		{
			get
			{
				return this.CanFocus;
			}
		
		}

		#endregion

		#region Constants

		private const int WM_ERASEBKGND = 0x0014;
		private const int WM_NOTIFY = 0x004E;
		private const int WM_NCCALCSIZE = 0x0083;
		private const int WM_NCPAINT = 0x0085;
		private const int WM_KEYDOWN = 0x0100;
		private const int WM_REFLECT = 0x2000;
		private const int WS_EX_CLIENTEDGE = 0x0200;
		private const int NM_CUSTOMDRAW = -12;
		private const int TVN_ITEMEXPANDINGW = -454;
		private const int TVN_ITEMEXPANDEDW = -455;
		private const int TV_FIRST = 0x1100;
		private const int TVM_EXPAND = TV_FIRST + 2;
		private const int TVM_SETIMAGELIST = TV_FIRST + 9;
		private const int TVM_GETITEMW = TV_FIRST + 62;
		private const int TVSIL_STATE = 2;
		private const int TVIF_STATE = 0x0008;
		private const int TVIF_HANDLE = 0x0010;
		private const int TVIS_SELECTED = 0x0002;
		private const int TVIS_EXPANDED = 0x0020;

		#endregion

		#region Fields 

		internal NTreeViewRenderer m_Renderer;        // The main renderer used to draw the control 
		internal bool CustomDrawEnabled;
		internal bool CustomScrollBarsEnabled;
		internal Color m_LineColor;
		internal ImageList StateImageList;  // Image list used to paint the checkboxes
		internal Bitmap StateImageBitmap; // Image of the checkboxes
		internal NControlBorder ControlBorder;  // The border of the control
		[NonSerialized]
		internal NTextBoxNativeHost MessageHandler;  // Processes the messages for the custom scroll bars.
		[NonSerialized]
		internal NScrollBarElementRenderer CustomScrollBarRenderer;

		[NonSerialized] // Do NOT serialize the parent since this will cause 
		// the all parent and children have to be serializbale.
		[NReferenceField]
		internal INNode ReferencedParentNode;
		[NonSerialized] // Do NOT serialize the reference provider
		[NReferenceField]
		internal INReferenceProvider m_Provider;
		#endregion
	}
	#endregion

}
