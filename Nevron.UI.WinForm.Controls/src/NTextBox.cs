using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	#region Class NTextBox
	/// <summary>
	/// NTextBox derives from TextBox Windows Control and provides advanced UI behavior.
	/// </summary>
	[ToolboxBitmap(typeof(NTextBox), "Resources.ToolboxBitmaps.NTextBox.bmp"), Designer(typeof(NButtonDesigner))]
	[LicenseProvider(typeof(NLicenseProvider))]
	public partial class NTextBox : System.Windows.Forms.TextBox,
							INRendererProvider,
							INScrollableControl,
							INUIElementHost,
							INUINode,
							Nevron.Dom.INNode,
							INReferenceHolder,
							INSuspendable,
							INReferenceProvider,
							INControlBorderProvider,
							INPaletteProvider
	{
		#region Fields

		[NonSerialized]
		internal NTextBoxRenderer m_Renderer;
		[NonSerialized]
		internal NControlBorder borderControl;
		[NonSerialized]
		internal ImageList imageList;
		internal TextBoxInputMode currentInputMode;
		[NonSerialized]
		internal bool isDisposing;
		[NonSerialized]
		internal bool isContextMenuShowing;
		[NonSerialized]
		internal NContextMenu m_ContextMenu;
		[NonSerialized]
		internal NTextBoxNativeHost nativeHost;
		[NonSerialized]
		internal NScrollBarElementRenderer customScrollBarRenderer;
		[NonSerialized]
		[NReferenceField]
		internal Nevron.Dom.INNode parentNodeRef;
		[NonSerialized]
		[NReferenceField]
		internal INReferenceProvider m_Provider;
		internal bool customScrollBarsEnabled;
		internal bool showErrorMessage;
		internal string errorMessageText;

		/// <summary>
		/// The message displayed when an invalid character is entered and no ErrorMessage is set.
		/// </summary>
		public static string DefaultErrorMessage = "The current input mode for the NtextBox control is TextBoxInputMode.NumericInteger and only numbers are allowed.";

		private const int CommandCut = 0;
		private const int CommandCopy = 1;
		private const int CommandPaste = 2;
		private const int CommandDelete = 3;
		private const int CommandUndo = 4;
		/// <summary>
		/// The command IDs are matched by OnContextMenuCommandClick and need only be distinct; 5 is
		/// unused.
		/// </summary>
		private const int CommandSelectAll = 6;

		#endregion

		#region Constructors

		/// <summary>
		/// The default constructor.
		/// </summary>
		public NTextBox()
		{
			// The license is validated before anything is built, so an unlicensed use fails before
			// any handle or renderer exists.
			NUIManager.ValidateLicense(GetType(), EditionType.Industrial);

            this.customScrollBarsEnabled = true;

			// initialize the border
			this.borderControl = new NControlBorder(this);
			// The native host receives the window handle later, in OnHandleCreated, and loses it
			// in OnHandleDestroyed.
			this.nativeHost = new NTextBoxNativeHost(this);

			// create the renderer
			this.m_Renderer = new NTextBoxRenderer(this);

			// disable the fixed height and repaint on resize
			this.SetStyle(ControlStyles.FixedHeight, false);
			this.SetStyle(ControlStyles.ResizeRedraw, true);

			// by default the full functionality will be used
			this.currentInputMode = TextBoxInputMode.Default;

			// the NTextBox doesn't use the border style
			this.BorderStyle = BorderStyle.None;
			this.AutoSize = false;

			// update the border object to ensure it has valid state
			this.borderControl.Update();

			// load the standard image list for the context menu
			String assemblyName = "Nevron.UI.WinForm.Controls.Resources";
			this.imageList = NResourceHelper.ImageListFromBitmap(typeof(NTextBox),
				 new Size(16, 16),
				 Color.Silver,
				 "Standard.bmp",
				 assemblyName);

			// Passing null keeps the renderer's own palette and only applies its colours and
			// updates the border.
			this.ApplyPalette(null);

			this.errorMessageText = null;
			this.showErrorMessage = false;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Applies the suite look.
		/// </summary>
		public virtual void ApplyPalette(NPalette palette)
		{
			// The given palette is copied into the current one rather than replacing it, so the
			// renderer keeps its own palette object.
			if (palette != null)
				this.Palette.Copy(palette);

			// update its colors
			this.ApplyColors();

			// update the border object to ensure it has valid state
			this.borderControl.Update();

			// invalidate to call repainting - we pass true to force background erasing
			this.Invalidate(true);
		}
		#endregion

		#region NTextBox Specific

		#region Render Properties

		/// <summary>
		/// Gets or sets the NTextBoxRenderer used to render the control.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NUIRenderer Renderer
		{
			//renderer
			get
			{
				return this.m_Renderer;
			}
			set
			{
				// validate the value
				if (!(value is NTextBoxRenderer))
					throw new ArgumentException("You may assign only a valid NTextBoxRenderer!");

				// copy the palette of the old renderer to the new one (to track the palette-object relation)
				value.m_Palette.Copy(m_Renderer.m_Palette);

				// copy the PaletteInheritance enum too
				value.m_Palette.m_Inheritance = m_Renderer.m_Palette.m_Inheritance;

				// assign the new renderer
				this.m_Renderer = value as NTextBoxRenderer;
				// The new renderer is re-parented so it paints this control.
				this.m_Renderer.m_Parent = this;

				// refresh the backstage
				this.Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the NPalette used to render the control.
		/// </summary>
		[Description("Gets or sets the NPalette used to render the control.")]
		[Category("Nevron.PaletteProvider")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NPalette Palette
		{
			//	Palette
			get
			{
				return this.m_Renderer.m_Palette;
			}
			set
			{
				if (value == null)
					throw new ArgumentException("You may not assign null as Palette.");

				// save the old inheritance value
				value.m_Inheritance = this.m_Renderer.m_Palette.m_Inheritance;
				//	assign the palette
				this.m_Renderer.m_Palette = value;
				// refresh the backstage
				this.Refresh();
			}
		}

		/// <summary>
		/// Gets or sets a value which Palette palue will be applied on a higher level Palette change.
		/// </summary>
		[Category("Nevron.PaletteProvider")]
		[Description("Gets or sets a value which Palette value will be applied on a higher level Palette change.")]
		[DefaultValue(PaletteInheritance.All)]
		public PaletteInheritance PaletteInheritance
		{
			//get
			get
			{
				return this.Palette.m_Inheritance;
			}
			//set
			set
			{
				this.Palette.m_Inheritance = value;
			}
		}

		/// <summary>
		/// Determines if the Palette should be serialized.
		/// NOTE: This one is called automatically by the designer and is not a property.
		/// </summary>
		[NObfuscatorVisible(false)]
		private bool ShouldSerializePalette()
		{
			return this.m_Renderer.m_Palette.ShouldSerialize();
		}
		#endregion

		#region Border Properties

		/// <summary>
		/// Gets the NControlBorder object that manages the border around the control.
		/// </summary>
		[Description("Gets the NControlBorder object that manages the border around the control.")]
		[Category("Nevron.TextBox")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NControlBorder Border
		{
			//border
			get
			{
				return this.borderControl;
			}
		}

		/// <summary>
		/// Determines if the NControlBorder object that manages the border around the control.
		/// should be serialized.
		/// NOTE: This one is called automatically by the designer and is not a property.
		/// </summary>
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeBorder()
		{
			return NUISystem.ShouldSerializeObject(borderControl);
		}

		/// <summary>
		/// Updates the border.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBorder()
		{
			// Before the handle exists there is no non-client area to recalculate; the next
			// WM_NCCALCSIZE after creation picks up the border.
			bool handleCreated = this.IsHandleCreated;

			if (!handleCreated)
				return;

			// we want the border to repaint and get the correct scrollbar
			// sizes so force WM_NCCALCSIZE calculation
			this.SetBoundsCore(this.Left, this.Top, this.Width, this.Height, BoundsSpecified.All);
			NUser32.SendNCCalcSize(this.Handle);
		}

		/// <summary>
		/// Gets the width of the border.
		/// </summary>
		[Browsable(false)]
		public int BorderWidth
		{
			get
			{
				if (this.borderControl == null)
					return 0;

				return this.borderControl.BorderWidth;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the border is hot.
		/// </summary>
		[Browsable(false)]
		public bool IsBorderHot
		{
			get
			{
				// A focused, captured or disabled box always reports a hot border; otherwise only
				// while the mouse is over the client rectangle.
				if (this.Focused || this.Capture || !this.Enabled)
					return true;

				// if our rectangle contains the current mouse position 
				// return true
				Point pt = this.PointToClient(Control.MousePosition);

				return this.ClientRectangle.Contains(pt);
			}
		}

		/// <summary>
		/// Gets the default border style for the control.
		/// </summary>
		[Browsable(false)]
		public virtual BorderStyle3D DefaultBorderStyle
		{
			//default style
			get
			{
				if (this.m_Renderer.m_Palette.m_ColorScheme == ColorScheme.WindowsDefault)
				{
					if (this.m_Renderer.m_Palette.m_bUseWindows2000Behavior == false)
						return BorderStyle3D.WindowsXP;
					else
						return BorderStyle3D.Etched;
				}
				else
					return BorderStyle3D.Etched;
			}
		}

		/// <summary>
		/// Gets the default color of the border.
		/// </summary>
		[Browsable(false)]
		public Color DefaultBaseBorderColor
		{
			//	default border color
			get
			{
				return this.m_Renderer.m_Palette.m_ColorTable.m_Control.Color;
			}
		}
		#endregion

		#region ScrollBar Properties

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

		Rectangle INScrollableControl.WindowRect
		{
			get
			{
				Rectangle windowRect = NControlHelper.GetWindowRect(this);

				return new Rectangle(0, 0, windowRect.Width, windowRect.Height);
			}
		}

		/// <summary>
		/// Gets or sets the scrollbar renderer for the palette
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NScrollBarElementRenderer ScrollBarRenderer
		{
			//get
			get
			{
				if (customScrollBarRenderer != null)
					return customScrollBarRenderer;

				NPalette palette = this.Palette;
				NScrollBarElementRenderer scrollBarRenderer = null;

				ColorScheme cp = palette.m_ColorScheme;
				if (cp == ColorScheme.WindowsDefault)
				{
					// When m_bUseWindows2000Behavior is true the XP renderer is chosen, and when
					// false the Windows 2000 one, the reverse of DefaultBorderStyle.
					scrollBarRenderer = palette.m_bUseWindows2000Behavior
						? NScrollBarElementRenderer.s_WindowsXP
						: NScrollBarElementRenderer.s_Windows2000;
				}
				else if (palette.BlendStyle != BlendStyle.Office2003)
					scrollBarRenderer = NScrollBarElementRenderer.s_Applications;
				else
					scrollBarRenderer = NScrollBarElementRenderer.Office2003;

				// The shared static renderer is pointed at this control's palette each time it is
				// fetched, so the last caller's palette wins.
				if (scrollBarRenderer != null)
					scrollBarRenderer.m_Palette = palette;

				return scrollBarRenderer;
			}
			//set
			set
			{
				customScrollBarRenderer = value;

				// Scrollbar sizes belong to the non-client area, so it is recalculated when the
				// renderer changes.
				if (IsHandleCreated)
					NUser32.SendNCCalcSize(Handle);
			}
		}

		/// <summary>
		/// Updates the scrollbars.
		/// </summary>
		public virtual void UpdateScrollBars()
		{
			this.nativeHost.PaintCustomNonclientArea();
		}

		/// <summary>
		/// Determines whether to use custom scrollbars or use the default windows ones (better performance).
		/// </summary>
		[DefaultValue(true)]
		[Description("Determines whether to use custom scrollbars or use the default windows ones (better performance).")]
		public bool UseCustomScrollBars
		{
			get
			{
				return customScrollBarsEnabled;
			}
			set
			{
				// Unchanged values return early so no needless non-client recalculation is sent.
				if (customScrollBarsEnabled == value)
					return;

				customScrollBarsEnabled = value;

				// recalculate the non-client area
				if (IsHandleCreated)
					NUser32.SendNCCalcSize(Handle);
			}
		}
		#endregion

		#region INReferenceHolder Members

		void INReferenceHolder.UpdateReferences(Nevron.Utility.INReferenceProvider provider)
		{
			m_Provider = provider;
			if (provider != null)
				parentNodeRef = provider.ProvideReference(typeof(Nevron.Dom.INNode)) as Nevron.Dom.INNode;
			else
				parentNodeRef = null;

			// propagate the call down the object tree
			foreach (Control child in Controls)
			{
				INReferenceHolder referenceHolder = child as INReferenceHolder;
				if (referenceHolder != null)
					referenceHolder.UpdateReferences(this);
			}
		}

		void INReferenceHolder.CreateNonSerializedObjects()
		{
			// propagate the call down the object tree
			foreach (Control child in Controls)
			{
				INReferenceHolder referenceHolder = child as INReferenceHolder;
				if (referenceHolder != null)
					referenceHolder.CreateNonSerializedObjects();
			}
		}

		Nevron.Utility.INReferenceProvider INReferenceHolder.GetReferenceProvider()
		{
			return m_Provider;
		}

		/// <summary>
		/// Provides reference for the specified type or null if no reference could be provided.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object ProvideReference(Type referenceType)
		{
			// This control answers any type it implements itself and defers everything else up the
			// provider chain.
			if (referenceType.IsInstanceOfType(this))
				return this;

			if (m_Provider != null)
				return m_Provider.ProvideReference(referenceType);

			return null;
		}

		/// <summary>
		/// Gets the parent node of this node or NULL if it has none.
		/// </summary>
		Nevron.Dom.INNode Nevron.Dom.INNode.ParentNode
		{
			get
			{
				return parentNodeRef;
			}
		}

		/// <summary>
		/// Gets the root node owner or null if it has none.
		/// </summary>
		Nevron.Dom.INNode Nevron.Dom.INNode.RootNode
		{
			get
			{
				Nevron.Dom.INNode parent = parentNodeRef;
				// Walks up until a node with no parent; a control with no parent node has no root,
				// so null is returned, not this.
				while (parent != null)
				{
					Nevron.Dom.INNode ancestor = parent.ParentNode;
					if (ancestor == null)
						return parent;

					parent = ancestor;
				}

				return null;
			}
		}
		#endregion

		#region INSuspenadable

		bool Nevron.UI.INUINode.GetAnyParentSuspended()
		{
			// check all ancestors for suspended UI updates
			for (INUINode node = parentNodeRef as INUINode; node != null; node = ((Nevron.Dom.INNode)node).ParentNode as INUINode)
			{
				if (((INSuspendable)node).IsSuspended)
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

		#region INUIElementHost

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
				return ShowFocusCues;
			}
		}

		void INUIElementHost.OnFocusRequested(INKeyboardInputElement element)
		{
		}

		void INUIElementHost.OnLayoutRequested()
		{
		}

		void INUIElementHost.OnInvalidateRequested(Rectangle bounds)
		{
			this.nativeHost.PaintCustomNonclientArea();
		}

		void INUIElementHost.Update()
		{
			base.Update();
		}

		bool INUIElementHost.Focus()
		{
			return base.Focus();
		}

		Point INUIElementHost.PointToClient(Point point)
		{
			return base.PointToClient(point);
		}

		Point INUIElementHost.PointToScreen(Point point)
		{
			return base.PointToScreen(point);
		}

		Rectangle INUIElementHost.RectangleToScreen(Rectangle rect)
		{
			return base.RectangleToScreen(rect);
		}

		Rectangle INUIElementHost.RectangleToClient(Rectangle rect)
		{
			return base.RectangleToClient(rect);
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
				return base.Capture;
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
				return base.ContainsFocus;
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

		#region NTextBox Specific Properties

		/// <summary>
		/// Gets the mouse location in client coordinates.
		/// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual Point ClientMouse
		{
			get
			{
				Point clientMouse = PointToClient(Control.MousePosition);

				int borderWidth = this.BorderWidth;

				// Client coordinates are shifted by the border width to match the element
				// coordinates of the non-client area.
				clientMouse.X += borderWidth;
				clientMouse.Y += borderWidth;

				//
				// If the text box has RTL layout, then we need to adjust the 
				// client mouse relative to the left scrollbar width, if any.
				//
				if (RightToLeft == RightToLeft.Yes && NControlHelper.VScroll(this))
					clientMouse.X += this.nativeHost.m_VScrollBar.Width;

				return clientMouse;
			}
		}

		/// <summary>
		/// Gets the preferred height of the control.
		/// </summary>
		public new int PreferredHeight
		{
			get
			{
				// Border on both sides plus one text line and one pixel; for thickness 2 and font
				// height 13 this gives 2*2+13+1 = 18.
				return 2 * this.borderControl.BorderThickness + this.FontHeight + 1;
			}
		}

		/// <summary>
		/// Gets or sets the input mode for the NTextBox.
		/// </summary>
		[DefaultValue(TextBoxInputMode.Default)]
		[Category("Nevron.TextBox")]
		[Description("Gets or sets the input mode for the NTextBox.")]
		public TextBoxInputMode InputMode
		{
			get
			{
				return this.currentInputMode;
			}
			set
			{
				if (value == this.currentInputMode)
					return;

				this.currentInputMode = value;
				this.UpdateText();
			}
		}

		/// <summary>
		/// Gets or sets the text of the control. In numeric mode only valid integers are accepted.
		/// </summary>
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				if (this.currentInputMode == TextBoxInputMode.Default)
				{
					base.Text = value;
					return;
				}

				// Any other non-default input mode silently ignores the assignment and leaves the
				// text unchanged.
				if (this.currentInputMode != TextBoxInputMode.NumericInteger)
					return;

				int number;
				// In numeric mode an unparsable value is not assigned; the user gets a message box
				// and the previous text stays.
				if (int.TryParse(value, out number))
					base.Text = value;
				else
					MessageBox.Show("The text is not a valid Int32 number.", "Nevron.TextBox", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Gets whether the clipboard holds text that can be pasted.
		/// </summary>
		[Browsable(false)]
		public bool CanPaste
		{
			get
			{
				IDataObject dataObject = Clipboard.GetDataObject();
				// Mono gives no data object for an empty clipboard.
				return dataObject != null && dataObject.GetDataPresent(DataFormats.StringFormat);
			}
		}

		/// <summary>
		/// Gets or sets whether an error message is displayed when an invalid character is entered.
		/// </summary>
		[DefaultValue(false)]
		[Category("Nevron.TextBox")]
		[Description("Gets a value whether there an error message will be displayed if invalid character is entered.")]
		public bool DisplayErrorMessage
		{
			get
			{
				return this.showErrorMessage;
			}
			set
			{
				this.showErrorMessage = value;
			}
		}

		/// <summary>
		/// Gets or sets the message displayed when an invalid character is entered.
		/// </summary>
		[Description("Gets or sets the message to be displayed when an invalid character is entered. DisplayErrorMessage should be true in order message to appear.")]
		[Category("Nevron.TextBox")]
		[DefaultValue(false)]
		public string ErrorMessage
		{
			get
			{
				return this.errorMessageText;
			}
			set
			{
				this.errorMessageText = value;
			}
		}

		#endregion

		#region Hidden Properties

		/// <summary>
		/// The NTextBox always uses BorderStyle.None.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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
				// Any assigned value is replaced by None because the control paints its own
				// border.
				base.BorderStyle = BorderStyle.None;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DefaultValue(false)]
		public new bool AutoSize
		{
			get
			{
				return base.AutoSize;
			}
			set
			{
				base.AutoSize = value;
			}
		}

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

		[NObfuscatorVisible(false)]
		private bool ShouldSerializeBackColor()
		{
			return false;
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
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

		#region Overrides

		protected override void Dispose(bool disposing)
		{
			this.isDisposing = true;

			if (disposing && this.m_Renderer != null)
				this.m_Renderer.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// While disposing, no handle is recreated, which could otherwise happen when a property is
		/// touched during teardown.
		/// </summary>
		protected override void CreateHandle()
		{
			if (this.isDisposing)
				return;

			base.CreateHandle();
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;

				// remove the WS_EX_CLIENTEDGE style - the border is painted by the control
				createParams.ExStyle &= ~0x200;

				return createParams;
			}
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// Mono's TextBoxBase sets a single-line box to its font height; the box keeps the
			// height it is given while AutoSize is off, as on Windows.
			this.SetBoundsKeepingHeight(x, y, width, height, specified);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			this.nativeHost.m_hWnd = this.Handle;
			base.OnHandleCreated(e);
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			// Timers owned by the native host are stopped before its handle is cleared so none
			// fires against a destroyed window.
			NTimerManager.Instance.StopAll(this.nativeHost);
			this.nativeHost.m_hWnd = IntPtr.Zero;
			base.OnHandleDestroyed(e);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			if (this.isDisposing)
				return;

			base.OnEnabledChanged(e);

			this.ApplyColors();

			// repaint the non-client area
			NUser32.SendMessage(this.Handle, (int)Msg.WM_NCPAINT, 1, 0);
		}

		protected override void OnEnter(EventArgs e)
		{
			if (this.isDisposing)
				return;

			base.OnEnter(e);

			// Focus changes repaint the border only when it reacts to interaction.
			if (this.borderControl.InteractiveBorderFlag)
				NUser32.SendMessage(this.Handle, (int)Msg.WM_NCPAINT, 1, 0);
		}

		protected override void OnLeave(EventArgs e)
		{
			if (this.isDisposing)
				return;

			base.OnLeave(e);

			if (this.borderControl.InteractiveBorderFlag)
				NUser32.SendMessage(this.Handle, (int)Msg.WM_NCPAINT, 1, 0);
		}

		/// <summary>
		/// Disposal is checked first: once Dispose has begun every message goes straight to
		/// DefWndProc, so no handler below touches the renderer or border after they are released.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (this.isDisposing)
			{
				this.DefWndProc(ref m);
				return;
			}

			switch (m.Msg)
			{
				case (int)Msg.WM_CONTEXTMENU:
					if (!this.Focused)
						this.Focus();

					if (!this.CanShowContextMenu())
						return;

					this.ShowContextMenu();
					// The menu is rebuilt by InitContextMenu on every right-click and disposed
					// right after Show returns, so m_ContextMenu does not outlive one showing.
					this.m_ContextMenu.Dispose();
					return;

				// In NumericInteger mode a rejected character is swallowed here and never reaches
				// the edit control; Default mode passes every character through.
				case (int)Msg.WM_CHAR:
					if (this.currentInputMode == TextBoxInputMode.Default)
					{
						base.WndProc(ref m);
					}
					else
					{
						char code = (char)m.WParam.ToInt32();
						if (!this.IsCharValid(code))
						{
							this.OnInvalidChar(code);
							m.Result = IntPtr.Zero;
						}
						else
						{
							base.WndProc(ref m);
						}
					}

					// After each character the custom scrollbars are repainted, because typing can
					// change the scroll range without a non-client paint.
					if (this.customScrollBarsEnabled)
						this.nativeHost.PaintCustomNonclientArea();
					return;

				// The border shrinks the client rectangle before the base handler runs, so the
				// text area excludes the painted border and any custom scrollbars.
				case (int)Msg.WM_NCCALCSIZE:
					this.nativeHost.borderControl.CalcNonClientSize(ref m);
					base.WndProc(ref m);
					return;

				case (int)Msg.WM_NCPAINT:
					// With native scrollbars the base paints them first and the border is drawn on
					// top; with custom ones the border is painted and the message falls through to
					// the native host.
					if (!this.customScrollBarsEnabled)
					{
						base.WndProc(ref m);
						this.nativeHost.borderControl.PaintNonClient(this, this.Palette, m);
						return;
					}

					this.nativeHost.borderControl.PaintNonClient(this, this.Palette, m);
					break;
			}

			// The native host sees each remaining message only while custom scrollbars are
			// enabled; returning true means it consumed the message.
			if (this.customScrollBarsEnabled && this.nativeHost.ProcessMessage(ref m))
				return;

			base.WndProc(ref m);
		}

		#endregion

		#region Implementation

		internal void UpdateText()
		{
		}

		/// <summary>
		/// Applies the palette colors to the back and fore colors.
		/// </summary>
		internal void ApplyColors()
		{
			Color backColor = this.m_Renderer.m_Palette.m_ColorTable.m_Window.Color;
			Color foreColor = this.m_Renderer.m_Palette.m_ColorTable.m_WindowText.Color;

			// Disabled colours are derived from the control colours by GetGrayed rather than the
			// window colours.
			this.BackColor = this.Enabled ? backColor : this.m_Renderer.m_Palette.m_ColorTable.m_Control.GetGrayed(-30);
			this.ForeColor = this.Enabled ? foreColor : this.m_Renderer.m_Palette.m_ColorTable.m_ControlText.GetGrayed(-60);
		}

		/// <summary>
		/// Determines whether a context menu can be automatically shown on Right-Click.
		/// </summary>
		protected internal virtual bool CanShowContextMenu()
		{
			if (this.isDisposing || this.isContextMenuShowing)
				return false;

			// The menu appears only on a focused box; the WM_CONTEXTMENU handler focuses it first.
			return this.Focused;
		}

		/// <summary>
		/// Initializes the context menu.
		/// </summary>
		protected internal virtual void InitContextMenu()
		{
			this.m_ContextMenu = new NContextMenu();
			this.m_ContextMenu.ImageList = this.imageList;
			this.m_ContextMenu.CommandClick += new CommandEventHandler(OnContextMenuCommandClick);

			int selectionLength = this.SelectionLength;
			bool readOnly = this.ReadOnly;

			NCommand command = new NCommand();
			command.m_Properties.m_sText = "&Undo";
			// Image indices address the 16x16 strip loaded from Standard.bmp in the constructor.
			command.m_Properties.ImageIndex = 7;
			command.m_Properties.m_ID = CommandUndo;
			command.isEnabled = !readOnly && this.CanUndo;
			this.m_ContextMenu.Commands.Add(command);

			command = new NCommand();
			command.m_Properties.m_sText = "Cu&t";
			command.m_Properties.m_bBeginGroup = true;
			command.m_Properties.ImageIndex = 3;
			command.m_Properties.m_ID = CommandCut;
			command.isEnabled = !readOnly && selectionLength > 0;
			this.m_ContextMenu.Commands.Add(command);

			command = new NCommand();
			command.m_Properties.m_sText = "&Copy";
			command.m_Properties.ImageIndex = 4;
			command.m_Properties.m_ID = CommandCopy;
			command.isEnabled = selectionLength > 0;
			this.m_ContextMenu.Commands.Add(command);

			command = new NCommand();
			command.m_Properties.m_sText = "&Paste";
			command.m_Properties.ImageIndex = 5;
			command.m_Properties.m_ID = CommandPaste;
			command.isEnabled = !readOnly && this.CanPaste;
			this.m_ContextMenu.Commands.Add(command);

			command = new NCommand();
			command.m_Properties.m_sText = "&Delete";
			command.m_Properties.ImageIndex = 6;
			command.m_Properties.m_ID = CommandDelete;
			command.isEnabled = !readOnly && selectionLength > 0;
			this.m_ContextMenu.Commands.Add(command);

			command = new NCommand();
			command.m_Properties.m_sText = "Select &All";
			command.m_Properties.m_bBeginGroup = true;
			command.m_Properties.m_ID = CommandSelectAll;
			// Select All is enabled only when part of the text is unselected; on empty text 0 < 0
			// is false, so it is disabled.
			command.isEnabled = selectionLength < this.Text.Length;
			this.m_ContextMenu.Commands.Add(command);
		}

		/// <summary>
		/// Displays a context menu for the NTextBox.
		/// </summary>
		protected internal virtual void ShowContextMenu()
		{
			if (this.isContextMenuShowing)
				return;

			this.InitContextMenu();

			// The flag is set around Show so CanShowContextMenu and ShowContextMenu refuse a
			// second menu while this one is open.
			this.isContextMenuShowing = true;
			this.m_ContextMenu.Show(this, Control.MousePosition);
			this.isContextMenuShowing = false;
		}

		/// <summary>
		/// Performs the action of the clicked context menu command.
		/// </summary>
		protected internal virtual void OnContextMenuCommandClick(object sender, CommandEventArgs e)
		{
			switch (e.Command.m_Properties.m_ID)
			{
				case CommandUndo:
					this.Undo();
					break;

				case CommandCopy:
					this.Copy();
					break;

				case CommandCut:
					this.Cut();
					break;

				case CommandDelete:
					int selectionLength = this.SelectionLength;
					int selectionStart = this.SelectionStart;
					// Delete goes through the Text setter, so in numeric mode a result that is not
					// a valid Int32 (for example an empty box) is refused with a message box.
					this.Text = this.Text.Remove(selectionStart, selectionLength);
					// The caret is put back where the removed selection began; assigning Text
					// would otherwise move it.
					this.SelectionStart = selectionStart;
					break;

				case CommandPaste:
					this.Paste();
					break;

				case CommandSelectAll:
					this.SelectAll();
					break;
			}
		}

		/// <summary>
		/// Determines whether the character is valid for the current input mode.
		/// </summary>
		protected virtual bool IsCharValid(char code)
		{
			// backspace is always allowed
			if (code == 8)
				return true;

			// char.IsNumber also accepts non-ASCII digits and numeric symbols, and a minus sign is
			// rejected, so typed input alone cannot enter a negative number.
			if (this.currentInputMode == TextBoxInputMode.NumericInteger && !char.IsNumber(code))
				return false;

			return true;
		}

		/// <summary>
		/// Called when an invalid character is entered.
		/// </summary>
		protected virtual void OnInvalidChar(char code)
		{
			if (!this.showErrorMessage)
				return;

			string message = this.errorMessageText;
			if (message == null)
				message = DefaultErrorMessage;

			MessageBox.Show(message, "Nevron.TextBox", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		#endregion

		#endregion
	}
	#endregion

/// <summary>
/// A class representing the edit box of an NComboBox.
/// </summary>
[ToolboxItem(false)]
[Designer(typeof(ComboEditBoxDesigner))]
internal class ComboEditBox : NTextBox
{
	#region Fields

	[NonSerialized]
	internal NComboBox m_Parent;
	internal string storedText;
	internal bool raiseTextChanged;
	internal bool skipNextSelection;

	#endregion

	// constructors
	#region Constructors

	/// <summary>
	/// The default constructor.
	/// </summary>
	/// <param name="parent"></param>
	internal ComboEditBox(NComboBox parent)
	{
		// disable the standard click handling
		this.SetStyle(ControlStyles.StandardClick, false);

		// disable the standard double click handling
		this.SetStyle(ControlStyles.StandardDoubleClick, false);

		// remember the parent control
		m_Parent = parent;

		// add to the controls collection of the combo box
		m_Parent.Controls.Add(this);

		raiseTextChanged = false;
	}

	#endregion

	#region Methods

	/// <summary>
	/// Raises the MouseMove event and puts the combo box in hovered state.
	/// </summary>
	/// <param name="e">The MouseEventArgs that contains the event data.</param>
	protected override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);
		// nothing to do while the combo box is disposing
		if (this.m_Parent.IsDisposing)
			return;

		// when the state is default change it to hovered
		if (this.m_Parent.m_State == InteractiveState.Default)
			this.m_Parent.SetState(InteractiveState.Hovered);
	}

	/// <summary>
	/// Determines whether a context menu can be automatically shown on
	/// Right-Click.
	/// </summary>
	/// <returns>
	/// True if the context menu can be shown, false otherwise.
	/// </returns>
	protected internal override bool CanShowContextMenu()
	{
		// not while disposing
		if (this.isDisposing)
			return false;

		// we don't show a context menu if the combo box is hosted in a menu window
		if (this.m_Parent.Parent is NMenuWindow)
			return false;

		return this.Focused;
	}

	/// <summary>
	/// Initializes the context menu.
	/// </summary>
	protected internal override void InitContextMenu()
	{
		// init the menu with the commands
		base.InitContextMenu();

		// The combo box's loop is ended after the commands are built and before the menu is shown.
		this.m_Parent.ExitLoop();
	}

	/// <summary>
	/// Displays a context menu for the NTextBox.
	/// </summary>
	protected internal override void ShowContextMenu()
	{
		// The combo box returns to its default look before the menu takes over the mouse.
		this.m_Parent.m_State = InteractiveState.Default;
		this.m_Parent.Invalidate();

		base.ShowContextMenu();
	}

	#endregion

	#region Properties

	/// <summary>
	/// Gets the default border style for the control.
	/// </summary>
	public override BorderStyle3D DefaultBorderStyle
	{
		//	Default border style
		get
		{
			return BorderStyle3D.Flat;
		}
	}

	#endregion

	#region Overrides

	/// <summary>
	/// The default window procedure.
	/// </summary>
	/// <param name="m">A Windows Message object.</param>
	/// <remarks>
	/// Passes the messages to the parent combo box first and keeps its state in sync
	/// on WM_SETFOCUS, WM_KILLFOCUS and WM_CHAR.
	/// </remarks>
	protected override void WndProc(ref Message m)
	{
		// if ther is not host or if we are disposing - do the default
		if (m_Parent == null || m_Parent.IsDisposing)
		{
			base.WndProc(ref m);
			return;
		}

		// send the message to the parent - if handled return
		bool handled = m_Parent.OnEditBoxMessage(ref m);
		if (handled)
			return;

		switch (m.Msg)
		{
				// remember the text when receiving focus
			case (int)Msg.WM_SETFOCUS:
				// The text at focus time is what RestoreText puts back.
				storedText = this.Text;

				base.WndProc(ref m);

				if (m_Parent.m_State == InteractiveState.Default)
					m_Parent.SetState(InteractiveState.Hovered);
				break;

				// needed for fixing the loss of focus which transitions the NComboBox in a wrong state
			case (int)Msg.WM_KILLFOCUS:
				base.WndProc(ref m);

				// only when we are not showing the list
				if (!m_Parent.Dropped)
					m_Parent.SetState(InteractiveState.Default);
				break;

				// select the list item matching the typed text
			case (int)Msg.WM_CHAR:
				base.WndProc(ref m);

				// One character can be exempted from list matching by setting skipNextSelection;
				// the flag resets after that character.
				if (this.skipNextSelection)
				{
					this.skipNextSelection = false;
					break;
				}

				// FindStringExact returns -1 when no item matches, which clears the list
				// selection.
				this.m_Parent.m_List.SelectedIndex = this.m_Parent.m_List.FindStringExact(this.Text);
				break;

			default:
				base.WndProc(ref m);
				break;
		}
	}
	#endregion

	#region Methods

	internal void SetText(string text)
	{
		// Goes through the Text setter, so numeric-mode validation also applies here.
		this.Text = text;
		this.storedText = text;

		// TextChanged on the combo box is raised only when raiseTextChanged is set, which the
		// constructor leaves false.
		if (!this.raiseTextChanged)
			return;

		m_Parent.OnTextChangedInternal();
	}

	/// <summary>
	/// Restores the textbox to its initial state when opening.
	/// </summary>
	internal void RestoreText()
	{
		this.Text = this.storedText;
	}

	#endregion
}
}
