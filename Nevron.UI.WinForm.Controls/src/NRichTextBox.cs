/*
 * Turns a WinForms RichTextBox into a palette-themed control with a custom-painted border,
 * optional custom scrollbars and its own Undo/Redo/Cut/Copy/Paste context menu. It also adds a
 * text box that records a key combination as a shortcut, and a renderer that pushes palette colors
 * onto a text box. In NRichTextBox, WndProc routes non-client messages to the border and scrollbar
 * helper owned by messageHandler. The palette lives on m_Renderer, so the Palette, ApplyPalette,
 * ScrollBarRenderer and border defaults all read colors through it. The context menu is rebuilt on
 * each right-click, and each command's internal ID selects the action in
 * OnContextMenuCommandClick.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Nevron.Dom;
using Nevron.Utility;
using Nevron.UI;
using Nevron.UI.WinForm;

namespace Nevron.UI.WinForm.Controls
{
	[Designer(typeof(NButtonDesigner))]
	[ToolboxBitmap(typeof(NRichTextBox), "Resources.ToolboxBitmaps.NRichTextBox.bmp")]
	[LicenseProvider(typeof(NLicenseProvider))]
	public class NRichTextBox : RichTextBox, INRendererProvider, INScrollableControl, INUIElementHost, INUINode, INNode, INReferenceHolder, INSuspendable, INReferenceProvider, INControlBorderProvider, INPaletteProvider
	{
		#region Fields
		[NonSerialized]internal NTextBoxRenderer m_Renderer;
		[NonSerialized]internal bool isDisposing;
		[NonSerialized]internal NControlBorder controlBorder;
		[NonSerialized]internal bool isShowingContextMenu;
		[NonSerialized]internal NContextMenu m_ContextMenu;
		[NonSerialized]internal ImageList imageList;
		/// <summary>
		/// Not marked NonSerialized, unlike the fields around it; the UseCustomScrollBars property
		/// reads and writes it, and WndProc checks it.
		/// </summary>
		internal bool customScrollBarsEnabled;
		[NonSerialized]internal NTextBoxNativeHost messageHandler;
		[NonSerialized]internal NScrollBarElementRenderer scrollBarRendererOverride;
		/// <summary>
		/// Read by ParentNode, RootNode and GetAnyParentSuspended as the start of the upward node
		/// chain.
		/// </summary>
		[NonSerialized]
		[NReferenceField]
		internal INNode hostParent;
		/// <summary>
		/// Set through INReferenceHolder.UpdateReferences; ProvideReference falls back to it when
		/// this control does not match the requested type.
		/// </summary>
		[NonSerialized]
		[NReferenceField]
		internal INReferenceProvider m_Provider;
		#endregion

		#region Constructors

		/// <summary>
		/// The order matters: ApplyPalette reads m_Renderer and controlBorder, so both must exist
		/// before it runs. Because ApplyPalette reads Handle, the window handle is created inside
		/// the constructor.
		/// </summary>
		public NRichTextBox()
		{
			NUIManager.ValidateLicense(this.GetType(), EditionType.Enterprise);

			customScrollBarsEnabled = true;
			controlBorder = new NControlBorder(this);
			messageHandler = new NTextBoxNativeHost(this);
			m_Renderer = new NTextBoxRenderer(this);
			// Goes through the hiding BorderStyle setter, which accepts only None; the visible
			// border is drawn by controlBorder.
			BorderStyle = System.Windows.Forms.BorderStyle.None;

            ApplyPalette(null);

            // Init Image List
            string resPath = "Nevron.UI.WinForm.Controls.Resources";
            imageList = NResourceHelper.ImageListFromBitmap(typeof(NRichTextBox), 
				new Size(16, 16), Color.Silver, "Standard.bmp", resPath);
		}
		#endregion
		#region INScrollableControl Members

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

		/// <summary>
		/// Keeps only the size of the window rectangle, moved to origin 0,0, so callers get the
		/// whole window including its non-client area in window-relative coordinates.
		/// </summary>
		Rectangle INScrollableControl.WindowRect
		{
			get
			{
				Rectangle winRect = NControlHelper.GetWindowRect(this);

				return new Rectangle(0, 0, winRect.Width, winRect.Height);
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public NScrollBarElementRenderer ScrollBarRenderer
		{
			// An explicit renderer set through the setter always wins. Otherwise the choice
			// follows the palette: WindowsDefault gives OfficeXP or Standard depending on the
			// office flag, a non-gradient blend gives Flat, and a gradient blend gives Office2003.
			// The chosen shared renderer is then pointed at this control's palette.
			get
			{
				if(scrollBarRendererOverride != null)
					return scrollBarRendererOverride;

				NPalette palette = this.Palette;

				NScrollBarElementRenderer renderer = null;
				ColorScheme scheme = palette.m_ePaletteStyle;

				if(scheme == ColorScheme.WindowsDefault)
				{
					renderer = palette.m_bOfficeStyle ? NScrollBarElementRenderer.OfficeXP : NScrollBarElementRenderer.Standard;
				}
				else if(palette.BlendStyle != BlendStyle.Gradient)
				{
					renderer = NScrollBarElementRenderer.Flat;
				}
				else
				{                    
					renderer = NScrollBarElementRenderer.Office2003;
				}

				if(renderer != null)
					renderer.m_Palette = palette;
				
				return renderer;
			}
			// Setting null clears the override, so the getter goes back to choosing by palette.
			// Sending WM_NCCALCSIZE makes the non-client area get measured and painted again with
			// the new renderer.
			set
			{
				scrollBarRendererOverride = value;

				if(this.IsHandleCreated)
					NUser32.SendNCCalcSize(this.Handle);
			}
		}

		#region UIs

		/// <summary>
		/// Scrollbars are not redrawn here directly; the native host is asked to redo its layout.
		/// </summary>
		public virtual void UpdateScrollBars()
		{
			messageHandler.InvalidateLayout();
		}

		[
		DefaultValue(true),
		Description("Determines whether to use custom scrollbars or use the default windows ones (better performance).")
		]
		public bool UseCustomScrollBars
		{
			get
			{
				return customScrollBarsEnabled;
			}
			// Returns early when the value is unchanged. Otherwise it forces a non-client size
			// recalculation, because WndProc handles WM_NCCALCSIZE and WM_NCPAINT differently
			// depending on this flag.
			set
			{
				if (this.customScrollBarsEnabled == value)
					return;

				this.customScrollBarsEnabled = value;

				if (this.IsHandleCreated)
					NUser32.SendNCCalcSize(this.Handle);
			}
		}
		#endregion
		#endregion
		#region INReferenceHolder

		void INReferenceHolder.UpdateReferences(INReferenceProvider provider)
		{
			m_Provider = provider;
		}

		/// <summary>
		/// Only forwards the call to child controls that are reference holders; nothing of this
		/// control's own is recreated here.
		/// </summary>
		void INReferenceHolder.CreateNonSerializedObjects()
		{
			for (int i = 0, count = this.Controls.Count; i < count; i++)
			{
				INReferenceHolder holder = this.Controls[i] as INReferenceHolder;
				if (holder != null)
					holder.CreateNonSerializedObjects();
			}
		}

		INReferenceProvider INReferenceHolder.GetReferenceProvider()
		{
			return m_Provider;
		}
		#endregion
		#region INReferenceProvider

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object ProvideReference(Type referenceType)
		{
			// Returns this control when it is an instance of the requested type. Otherwise it asks
			// the provider from UpdateReferences, or returns null when there is none.
			if (referenceType.IsInstanceOfType(this))
			{
				return this;
			}
			if (m_Provider != null)
				return m_Provider.ProvideReference(referenceType);
			return null;
		}
		#endregion
		#region INUINode Implementation

		void INUINode.SetNodeState(int key, bool value)
		{
		}

		INNode INNode.ParentNode
		{
			get
			{
				return hostParent;
			}
		}

		INNode INNode.RootNode
		{
			get
			{
				// Climbs from hostParent until a node has no parent and returns that node. With no
				// hostParent the result is null, not this control.
				for (INNode node = hostParent; node != null; )
				{
					INNode next = node.ParentNode;

					if (next == null)
						return node;

					node = next;
				}

				return null;
			}
		}

		bool INUINode.GetAnyParentSuspended()
		{
			// Walks up only while each ancestor is an INUINode, so the search stops at the first
			// ancestor that is not one.
			for(INUINode node = this.hostParent as INUINode; node != null; node = ((INNode)node).ParentNode as INUINode)
			{
				if(((INSuspendable)node).IsSuspended)
					return true;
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

		Rectangle INUIElementHost.ElementBounds
		{
			get
			{
				return ClientRectangle;
			}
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
			get
			{
				return this.ShowFocusCues;
			}
		}

		void INUIElementHost.OnFocusRequested(INKeyboardInputElement element)
		{
		}

		void INUIElementHost.OnLayoutRequested()
		{			
		}

		/// <summary>
		/// The requested bounds are ignored; the whole scrollbar layout is invalidated.
		/// </summary>
		void INUIElementHost.OnInvalidateRequested(Rectangle bounds)
		{
			messageHandler.InvalidateLayout();
		}
		#endregion
		#region Public Properties

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public virtual Point ClientMouse
		{
			// Converts the screen cursor to client coordinates, then shifts it into the coordinate
			// space that includes the border. For example, with a border width of 2, client point
			// (10,5) becomes (12,7). With right-to-left layout and a visible vertical scrollbar, X
			// also grows by the scrollbar width, since that bar then sits on the left.
			get
			{
				Point point = PointToClient(Control.MousePosition);
				int iBorderWidth = BorderWidth;
				point.X += iBorderWidth;
				point.Y += iBorderWidth;

				if(this.RightToLeft == RightToLeft.Yes && NControlHelper.VScroll(this))
				{
					point.X += messageHandler.m_VScrollBarElement.Width;
				}
                
				return point;
			}
		}
		#endregion

		#region ApplyPalette
		/// <summary>
		/// The given palette is copied into the current one rather than replacing it, so the object
		/// returned by Palette stays the same. Passing null just reapplies the current palette's
		/// colors. Reading Handle creates the window if it does not exist yet.
		/// </summary>
		public virtual void ApplyPalette(NPalette palette)
		{
			// If valid, apply the given palette
			if(palette != null)
				this.Palette.Copy(palette);

			// Apply general colors
			this.BackColor = m_Renderer.m_Palette.m_ColorTable.m_Window.Color;
			this.ForeColor = m_Renderer.m_Palette.m_ColorTable.m_WindowText.Color;

			// Invalidate the border
			this.controlBorder.Update();

            // A wParam of 1 asks for the whole non-client area to be repainted, so the border
            // picks up the new colors.
            NUser32.SendMessage(this.Handle, (int)NWindowMessage.WmNCPaint, 1, 0);
            
            this.Invalidate(true);
		}
		#endregion
		#region INRendererProvider Implementation
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public NUIRenderer Renderer
		{
			get
			{
				return m_Renderer;
			}
			// Anything that is not an NTextBoxRenderer, including null, throws. The new renderer
			// takes a copy of the old palette's values and inheritance type, then is bound to this
			// control before the refresh.
			set
			{
				if(!(value is NTextBoxRenderer))
					throw new ArgumentException("You may assign only a valid NTextBoxRenderer!");

				value.m_Palette.Copy(m_Renderer.m_Palette);				
				value.m_Palette.m_InheritanceType = m_Renderer.m_Palette.m_InheritanceType;

				m_Renderer = value as NTextBoxRenderer;
				m_Renderer.m_Parent = this;
                
				Refresh();
			}
		}

		[
		Category("Nevron.PaletteProvider"), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Gets or sets the NPalette used to render the control.")
		]
		public NPalette Palette
		{
			get
			{
				return m_Renderer.m_Palette;
			}
			// The incoming palette object becomes the renderer's palette and takes over the old
			// palette's inheritance type, so that setting survives the swap.
			set
			{
				if(value == null)
					throw new ArgumentException("You may not assign null as Palette.");

				value.m_InheritanceType = m_Renderer.m_Palette.m_InheritanceType;

				m_Renderer.m_Palette = value;
				Refresh();
			}
		}

		[
		Category("Nevron.PaletteProvider"), 
		DefaultValue(PaletteInheritance.All),
		Description("Gets or sets a value which Palette value will be applied on a higher level Palette change.")
		]
		public PaletteInheritance PaletteInheritance
		{
			get
			{
				return this.Palette.m_InheritanceType;
			}
			set
			{
				this.Palette.m_InheritanceType = value;				
			}
		}
		
		[NObfuscatorVisible(false)]
		private bool ShouldSerializePalette()
		{
			return m_Renderer.m_Palette.ShouldSerialize();
		}
		#endregion
		#region NControlBorder
		[
		Category("Nevron.ListBox"), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Gets the NControlBorder object that manages the border around the control.")
		]
		public NControlBorder Border
		{
			get
			{
				return controlBorder;
			}
		}

		[NObfuscatorVisible(false)]
		private bool ShouldSerializeBorder()
		{
			return NUISystem.ShouldSerializeObject(controlBorder);
		}
		#endregion
		#region INControlBorderProvider Members
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBorder()
		{
			// Before the handle exists nothing is sent; the border is measured when the window is
			// first sized.
			if(this.IsHandleCreated)
				NUser32.SendNCCalcSize(this.Handle);
		}

		[Browsable(false)]
		public int BorderWidth
		{
			get
			{
				if(controlBorder == null)
					return 0;

				return controlBorder.BorderWidth;
			}
		}

		[Browsable(false)]
		public bool IsBorderHot
		{
			// The border counts as hot while the control is focused, capturing the mouse or
			// disabled. Otherwise it is hot only while the cursor is inside the client rectangle.
			get
			{
				if(Focused || Capture || !Enabled)
					return true;

				Point ptMouse = PointToClient(Control.MousePosition);

				return this.ClientRectangle.Contains(ptMouse);
			}
		}
		#endregion
		#region INControlBorderSkinProvider Members
		[Browsable(false)]
		public virtual BorderStyle3D DefaultBorderStyle
		{
			get
			{
                // Only the WindowsDefault scheme without office style gives a flat border; every
                // other palette gives Raised2.
                if (m_Renderer.m_Palette.m_ePaletteStyle == ColorScheme.WindowsDefault)
                {
                    if (!m_Renderer.m_Palette.m_bOfficeStyle)
                        return BorderStyle3D.Flat;
                    return BorderStyle3D.Raised2;
                }

                return BorderStyle3D.Raised2;
			}
		}

		[Browsable(false)]
		public Color DefaultBaseBorderColor
		{
			get
			{
				return m_Renderer.m_Palette.m_ColorTable.m_Control.Color;
			}
		}
		#endregion
		#region dtor, OnResize, CreateHandle
		protected override void Dispose(bool disposing)
		{
			// Set before anything else so that WndProc passes messages straight to DefWndProc, and
			// CreateHandle refuses to build a new window, while the base class tears down.
			isDisposing = true;

			if(disposing)
			{
			    if(m_Renderer != null)
				    m_Renderer.Dispose();    

				if(imageList != null)
					imageList.Dispose();
			}

			base.Dispose(disposing);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// Reading Handle here creates the window if needed; the message repaints the border at
			// the new size.
			NUser32.SendMessage(this.Handle, (int)NWindowMessage.WmNCPaint, 1, 0);
		}

		protected override void CreateHandle()
		{
			if (isDisposing)
				return;

			base.CreateHandle();
		}
		#endregion
		#region HandleCreate/Destroy

		protected override void OnHandleCreated(EventArgs e)
		{
			// Stored before the base call, so HandleCreated subscribers already see the native
			// host pointed at the new window.
			this.messageHandler.m_hPointerWindow = this.Handle;

			base.OnHandleCreated (e);
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			// Timers tied to the native host are stopped before its window pointer is cleared, so
			// none fires against a destroyed handle.
			NTimerManager.Instance.StopAll(this.messageHandler);
                
			this.messageHandler.m_hPointerWindow = IntPtr.Zero;

			base.OnHandleDestroyed(e);
		}
		#endregion
		#region WndProc, ContextMenu

		#region WndProc

		protected override void WndProc(ref Message m)
		{
			if (isDisposing)
			{
				DefWndProc(ref m);
				return;
			}

			switch (m.Msg)
			{
				// Right-button-up never reaches the base procedure: it is either ignored or used
				// to show this control's own menu. After Show returns, the menu is disposed, and
				// the next right-click builds a fresh one.
				case (int)NWindowMessage.WmRButtonUp:
					if(!CanShowContextMenu())
						return;
					
					ShowContextMenu();
					m_ContextMenu.Dispose();					
					return;
				case (int)NWindowMessage.WmNCCalcSize:
					// The helper adjusts the sizing message before the base handles it, so it can
					// reserve space in the non-client area.
					messageHandler.m_NCMessageHelper.HandleNCCalcSize(ref m);
					base.WndProc(ref m);
					return;
				case (int)NWindowMessage.WmNCPaint:
					// Without custom scrollbars, the base paints first and the helper paints the
					// border on top. With them, the helper paints, then the message falls through
					// to the native host and, if the host does not consume it, to the base.
					if(!customScrollBarsEnabled)
					{
						base.WndProc (ref m);
						messageHandler.m_NCMessageHelper.HandleNCPaint(this, this.Palette, m);
						return;
					}
					messageHandler.m_NCMessageHelper.HandleNCPaint(this, this.Palette, m);
					break;
			}
			
			// Offer WM UI Management callback
			if(customScrollBarsEnabled && messageHandler.ProcessMessage(ref m))
				return;            
			
			base.WndProc (ref m);
		}
		
		/// <summary>
		/// The menu is offered only while this control has focus, is not being disposed and is not
		/// already showing its menu.
		/// </summary>
		protected internal virtual bool CanShowContextMenu()
		{
			if (isDisposing || isShowingContextMenu)
				return false;

			return this.Focused;
		}

		protected internal virtual void InitContextMenu()
		{	
			m_ContextMenu = new NContextMenu();

			m_ContextMenu.ImageList = imageList;
			m_ContextMenu.CommandClick += new CommandEventHandler(OnContextMenuCommandClick);

			// Read once so that Cut and Copy are enabled on the same selection length.
			int iTextSelectionLength = this.SelectionLength;

			/*
			 *	Undo
			 * 
			 */
			NCommand cmd = new NCommand();

			// Each command's internal ID picks its action in OnContextMenuCommandClick: 4 Undo, 5
			// Redo, 0 Cut, 1 Copy, 2 Paste. The ImageIndex values index the 16x16 images cut from
			// Standard.bmp in the constructor.
			cmd.isEnabled = CanUndo;
			if (cmd.isEnabled)
				cmd.m_Properties.m_sText = "&Undo " + this.UndoActionName;
			else
				cmd.m_Properties.m_sText = "Can't Undo ";
			cmd.m_Properties.ImageIndex = 7;
			cmd.m_Properties.m_iInternalID = 4;

			m_ContextMenu.Commands.Add(cmd);
			/*
			 *	Redo
			 * 
			 */
			cmd = new NCommand();

			cmd.isEnabled = CanRedo;
			if (cmd.isEnabled)
				cmd.m_Properties.m_sText = "&Redo " + this.RedoActionName;
			else
				cmd.m_Properties.m_sText = "Can't Redo ";
			cmd.m_Properties.ImageIndex = 8;
			cmd.m_Properties.m_iInternalID = 5;

			m_ContextMenu.Commands.Add(cmd);
			/*
			 * Cut
			 */
			cmd = new NCommand();
			cmd.m_Properties.m_sText = "Cu&t";
			cmd.m_Properties.m_bBeginGroup = true;
			cmd.m_Properties.ImageIndex = 3;
			cmd.m_Properties.m_iInternalID = 0;
			cmd.isEnabled = iTextSelectionLength > 0;

			m_ContextMenu.Commands.Add(cmd);
			/*
			 * Copy
			 */
			cmd = new NCommand();
			cmd.m_Properties.m_sText = "&Copy";
			cmd.m_Properties.ImageIndex = 4;
			cmd.m_Properties.m_iInternalID = 1;
			cmd.isEnabled = iTextSelectionLength > 0;
			m_ContextMenu.Commands.Add(cmd);

			/*
			 * Paste
			 */
			cmd = new NCommand();
			// Starts disabled and is enabled at the first clipboard format that CanPaste accepts.
			// An empty format list keeps Paste disabled.
			cmd.isEnabled = false;
			cmd.m_Properties.m_sText = "&Paste";
			cmd.m_Properties.ImageIndex = 5;
			cmd.m_Properties.m_iInternalID = 2;            

			// Paste is enabled if the control can paste any one of the clipboard's current
			// formats.
			// Mono gives no data object for an empty clipboard.
			IDataObject dataObject = Clipboard.GetDataObject();
			string[] asFormats = dataObject != null ? dataObject.GetFormats() : new string[0];
                        
			for (int i=0; i<asFormats.Length; i++)
			{
				if (CanPaste(DataFormats.GetFormat(asFormats[i])))
				{
					cmd.isEnabled = true;
					break;
				}
			}

			m_ContextMenu.Commands.Add(cmd);
		}

		/// <summary>
		/// The flag is set only around Show, so CanShowContextMenu and this method refuse a second
		/// menu while Show is running.
		/// </summary>
		protected internal virtual void ShowContextMenu()
		{					
			if (isShowingContextMenu)
				return;

			InitContextMenu();

			isShowingContextMenu = true;
			m_ContextMenu.Show(this, Control.MousePosition);
			isShowingContextMenu = false;
		}

		protected internal virtual void OnContextMenuCommandClick(object sender, CommandEventArgs e)
		{
			switch (e.Command.m_Properties.m_iInternalID)
			{
				case 4:
					Undo();
					break;
				case 5:
					Redo();
					break;
				case 1:
					Copy();
					break;
				case 0:
					Cut();
					break;
				case 2:
					Paste();
					break;
				case 3:
				break;
			}
		}

		#endregion
		#endregion

		#region Resolve Design Hiding

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public new BorderStyle BorderStyle
		{
			get
			{
				return base.BorderStyle;
			}
			set
			{
				if(value != BorderStyle.None)
					return;

				base.BorderStyle = value;
			}
		}

		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)
		]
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

		[NObfuscatorVisible(false)]
		private bool ShouldSerializeBackColor()
		{
			return false;
		}

		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)
		]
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

		[NObfuscatorVisible(false)]
		private bool ShouldSerializeForeColor()
		{
			return false;
		}
		#endregion
        #region INUIElementHost Members

        void INUIElementHost.Update()
        {
            this.Update();
        }

        bool INUIElementHost.Focus()
        {
            return base.Focus();
        }

        Point INUIElementHost.PointToClient(Point p)
        {
            return base.PointToClient(p);
        }

        Point INUIElementHost.PointToScreen(Point p)
        {
            return base.PointToScreen(p);
        }

        Rectangle INUIElementHost.RectangleToScreen(Rectangle p)
        {
            return base.RectangleToScreen(p);
        }

        Rectangle INUIElementHost.RectangleToClient(Rectangle p)
        {
            return base.RectangleToClient(p);
        }

        Graphics INUIElementHost.CreateGraphics()
        {
            return base.CreateGraphics();
        }

        void INUIElementHost.PerformLayout()
        {
            base.PerformLayout();
        }

        bool INUIElementHost.Capture
        {
            get
            {
                return this.Capture;
            }
            set
            {
                base.Capture = value;
            }
        }

        Rectangle INUIElementHost.ClientRectangle
        { 
            get
            {
                return base.ClientRectangle;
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
                return base.Enabled;
            }
            set
            { 
                base.Enabled = value;
            }
        }

        bool INUIElementHost.CanFocus
        { 
            get
            {
                return base.CanFocus;
            }
        }
        #endregion
	}

	#region NShortcutTextBox
	[LicenseProvider(typeof(NLicenseProvider))]
	public class NShortcutTextBox : NTextBox
	{
		#region Fields
		internal NShortcut m_Shortcut;
		internal bool isUpdatingText;
		internal string lastText;
		#endregion

		#region Constructors
		public NShortcutTextBox(NShortcut sc)
		{
			SetShortcut(sc);
		}
		public NShortcutTextBox()
		{
			m_Shortcut = new NShortcut(Keys.None, Keys.None);
			lastText = this.Text;
			this.SelectionLength = 0;
		}
		#endregion

		#region Protected
		
		/// <summary>
		/// Returns true for every key, so keys such as Tab and the arrows reach the key handlers
		/// instead of moving focus or being used by the form.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			return true;
		}

		/// <summary>
		/// Any text change not made through SetText is undone by putting back lastText, so the user
		/// cannot edit the text by hand.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			if(!isUpdatingText)
				this.Text = lastText;
			
			base.OnTextChanged (e);
		}

		/// <summary>
		/// Only a Backspace with no modifiers clears the shortcut; keys held with modifiers are
		/// left for OnKeyUp. base.OnKeyDown is not called, so the KeyDown event is not raised.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// check for backspace only
			if(e.Modifiers != Keys.None)
				return;

			// remove everything
			if(e.KeyCode == Keys.Back)
			{
				m_Shortcut.m_InternalKeyCode = Keys.None;
				m_Shortcut.m_InternalModifiers = Keys.None;
				SetText("");
			}
		}		

		/// <summary>
		/// The shortcut is taken on key-up and only for a non-modifier key pressed together with
		/// modifiers. For example, releasing S while Ctrl is held stores S with Control and shows
		/// the shortcut's text.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			// check for normal keys only
			if(e.Modifiers == Keys.None)
				return;

			// check if its a modifier
			if(NKeyHelper.IsModifier(e.KeyCode))
				return;
			
			// If it isnt get shortcut
			m_Shortcut.m_InternalKeyCode = e.KeyCode;
			m_Shortcut.m_InternalModifiers = e.Modifiers;
			
			SetText(m_Shortcut.ToString());
		}

		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{
				// Key-down messages reach the base procedure only when wParam is 8. Character and
				// mouse-move messages are always dropped, so typed characters are never inserted.
				case (int)NWindowMessage.WmKeyDown:
					if(m.WParam.ToInt32() == 8)
						base.WndProc (ref m);
					break;

				case (int)NWindowMessage.WmChar:
					break;

				case (int)NWindowMessage.WmMouseMove:
					break;

				default:
					base.WndProc (ref m);
					break;
			}
		}
		#endregion

		#region Public
		/// <summary>
		/// A null shortcut is replaced by NShortcut.Empty, so m_Shortcut is never left null and its
		/// ToString can always be called.
		/// </summary>
		public void SetShortcut(NShortcut sc)
		{
			m_Shortcut = sc;
			if(m_Shortcut == null)
				m_Shortcut = NShortcut.Empty;

			SetText(m_Shortcut.ToString());
		}
		/// <summary>
		/// The text "None" is shown as empty. The flag lets OnTextChanged accept this change, the
		/// caret is moved to the end, and lastText is stored as the value that later outside edits
		/// revert to.
		/// </summary>
		internal void SetText(string text)
		{
			if(text == "None")
				text = "";

			isUpdatingText = true;
			
			this.Text = text;
			this.SelectionStart = text.Length;
			
			// refresh string
			lastText = text;

			isUpdatingText = false;
		}
		#endregion

		#region Properties
		[
		BrowsableAttribute(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public NShortcut Shortcut
		{
			get
			{
				return m_Shortcut;
			}
		}
		#endregion
	}
	#endregion
	#region NTextBoxRenderer
	public class NTextBoxRenderer : NControlRenderer
	{
		public NTextBoxRenderer(TextBoxBase tb) : base(tb)
		{
		}

		/// <summary>
		/// After the base update, copies the palette's window and window-text colors onto the bound
		/// control, so a palette change reaches the text box's own background and text colors.
		/// </summary>
		public override void Update()
		{
			base.Update ();

			m_Parent.BackColor = m_Palette.m_ColorTable.m_Window.Color;
			m_Parent.ForeColor = m_Palette.m_ColorTable.m_WindowText.Color;
		}
	}
	#endregion
}
