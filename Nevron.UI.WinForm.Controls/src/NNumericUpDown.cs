/*
 * Extends NumericUpDown so that its border, spin buttons and edit colors come from a palette held
 * by an NUpDownRenderer, and so that a letters-only suffix can follow the number. The constructor
 * builds the renderer and an NControlBorder and forces the native border off; WndProc then gives
 * non-client sizing and painting to that border object. OnHandleCreated places two NSpinButton
 * objects over the button child, and the spin and edit mouse handlers move their states and the
 * isSpinHot flag, asking for a frame repaint when the border's l1llI111lI flag is set.
 * SetBoundsCore pins the window height to PrefferedHeight whenever a handle exists.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// NNumericUpDown control.
	/// </summary>
	[ToolboxBitmap(typeof(NNumericUpDown), "Resources.ToolboxBitmaps.NNumericUpDown.bmp"),
	LicenseProvider(typeof(NLicenseProvider))]
	public partial class NNumericUpDown : NumericUpDown, INRendererProvider, INPaletteProvider, INUpdateable, INControlBorderProvider
	{
		#region Constructors

		public NNumericUpDown()
		{
			NUIManager.ValidateLicense(this.GetType(), Nevron.Utility.EditionType.Internet);

			// Created first because WndProc, PrefferedHeight and ApplyPalette all read the
			// renderer or borderManager.
			this.m_Renderer = new NUpDownRenderer(this);
			this.borderManager = new NControlBorder(this);
			
			this.BorderStyle = BorderStyle.None;

			// Controls[1] is the edit box (this class casts it to TextBox); pointer enter and
			// leave on it toggle the hot state.
			Control edit = this.Controls[1];
			edit.MouseEnter +=new EventHandler(this.OnEditMouseEnter);
			edit.MouseLeave +=new EventHandler(this.OnEditMouseLeave);

			// With null nothing is copied; the call only pushes the current palette into the edit
			// colors, border and text box layout.
			this.ApplyPalette(null);
		}

		#endregion

		#region Events

		/// <summary>
		/// Key for the EditTextChanged handler in the Events list, one static object shared by
		/// every instance.
		/// </summary>
		private static readonly object editTextChangedKey = new object();
		public event EventHandler EditTextChanged
		{
			add
			{
				Events.AddHandler(editTextChangedKey, value);
			}
			remove
			{
				Events.RemoveHandler(editTextChangedKey, value);
			}
		}
		#endregion

		#region NUpDownRenderer

		/// <summary>
		/// Also holds the palette: Palette, DefaultBorderStyle and the color helpers all read
		/// m_Renderer.m_Palette.
		/// </summary>
		internal NUpDownRenderer m_Renderer;
		/// <summary>
		/// Gets or sets the NUpDownRenderer used to render this control.
		/// It does not make much sense to get or set this property via code. 
		/// Rather, it is useful to set this property at design time,
		/// which will result in the selected renderer being instantiated and loaded 
		/// with information from the designer.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		public NUIRenderer Renderer
		{
			get
			{
				return m_Renderer;
			}
			set
			{
				// A null value fails this test as well, so null throws too.
				if (!(value is NUpDownRenderer))
				{
					throw new ArgumentException("You may assign only a valid NUpDownRenderer to a NNumericUpDown control.");
				}

				// The old palette's values and its l1lllI11 value, which the PaletteInheritance
				// property reads, move to the new renderer so the look survives the swap.
				value.m_Palette.Copy(m_Renderer.m_Palette);
				value.m_Palette.l1lllI11 = m_Renderer.m_Palette.l1lllI11;

				this.m_Renderer = value as NUpDownRenderer;
				// Re-points the renderer at this control, as it may have been built for another
				// one.
				this.m_Renderer.m_Parent = this;
				this.Refresh();
			}
		}
		#endregion

		#region INPaletteProvider Members

		/// <summary>
		/// Implementation of the INPaletteProvider interface. Default value = null.
		/// </summary>
		[Category("Nevron.PaletteProvider"),
		Description("Gets or sets the NPalette used to render the control."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NPalette Palette
		{
			get
			{
				return this.m_Renderer.m_Palette;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentException("You may not assign null as Palette.");
				}

				// The incoming palette takes over the old PaletteInheritance value before it
				// replaces the old palette.
				value.l1lllI11 = this.m_Renderer.m_Palette.l1lllI11;
				this.m_Renderer.m_Palette = value;

				this.Refresh();
			}
		}
		/// <summary>
		/// Decides whether to serialize the Palette.
		/// </summary>
		[Nevron.Utility.NObfuscatorVisible(false)]
		private bool ShouldSerializePalette()
		{
			return this.m_Renderer.m_Palette.ShouldSerialize();
		}
		/// <summary>
		/// Implementation of the INPaletteProvider interface.  Default value = PaletteInheritance.All.
		/// </summary>
		[Category("Nevron.PaletteProvider"),
		Description("Gets or sets a value which Palette value will be applied on a higher level Palette change."),
		DefaultValue(PaletteInheritance.All)]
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
		#endregion

		#region INUpdateable Members
		/// <summary>
		/// Illustrates the UpdateFrom function of the IUpdateable interface.
		/// Updates from the specifed object, copying its exact state to this object.
		/// </summary>
		/// <param name="from">Object to update form. Should be NNumericUpDown.</param>
		public void UpdateFrom(object from)
		{
			// Null fails the type test too, so null throws.
			if (!(from is NNumericUpDown))
			{
				throw new ArgumentException("The object to update from should be a NNumericUpDown!");
			}

			// -- Copy simple fields
			NUISystem.CopyCloneableFields(from, this);

			// -- Get the other object and copy more complex properties

			NNumericUpDown other = from as NNumericUpDown;

			NControlHelper.CopyControlValues(other, this);
		}
		#endregion

		/// <summary>
		/// Copies the given palette into the existing one rather than replacing it, then refreshes
		/// edit colors, the border and the text box layout and invalidates the control with its
		/// children.
		/// </summary>
		public virtual void ApplyPalette(NPalette palette)
		{
			if (palette != null)
			{
				this.Palette.Copy(palette);
			}

			this.UpdateTextBoxColors();
			this.borderManager.Update();
			this.OnTextBoxResize(null,EventArgs.Empty);
			
			this.Invalidate(true);
		}

		#region Fields

		/// <summary>
		/// Set by the spin and edit mouse handlers while the pointer is over the edit box or the
		/// spin area.
		/// </summary>
		internal bool isSpinHot;
		/// <summary>
		/// Tracks focus through OnEnter and OnLeave.
		/// </summary>
		internal bool m_bFocused;

		/// <summary>
		/// Win32 message and SetWindowPos flag values used by WndProc, Refresh, OnEnabledChanged
		/// and SetBoundsCore.
		/// </summary>
		private const int WM_NCCALCSIZE = 0x0083;
		private const int WM_NCPAINT = 0x0085;

		private const int SWP_NOSIZE = 0x0001;
		private const int SWP_NOMOVE = 0x0002;
		private const int SWP_NOZORDER = 0x0004;
		private const int SWP_NOACTIVATE = 0x0010;

		#endregion

		#region State

		/// <summary>
		/// True only while SetEditText writes the edit box, so OnTextBoxTextChanged ignores that
		/// self-made change.
		/// </summary>
		internal bool isUpdatingText;
		/// <summary>
		/// Suffix shown after the number; null or empty means none.
		/// </summary>
		internal string customTextValue;
		internal int borderThickness;

		#endregion

		#region Border Members

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Nevron.TextBox"),
		Description("Gets the NControlBorder object that manages the border around the control.")]
		public NControlBorder Border
		{
			get
			{
				return this.borderManager;
			}
		}

		[Nevron.Utility.NObfuscatorVisible(false)]
		private bool ShouldSerializeBorder()
		{
			return NUISystem.ShouldSerializeObject(this.borderManager);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBorder()
		{
			// Does nothing before the handle exists; otherwise re-applies the current bounds
			// through SetBoundsCore, so the height is recomputed from PrefferedHeight with the
			// current border, then calls NUser32.SendNCCalcSize on the handle.
			bool handleCreated = base.IsHandleCreated;

			if (!handleCreated)
				return;

			this.SetBoundsCore(this.Left, this.Top, this.Width, this.Height, BoundsSpecified.All);
			Nevron.Utility.NUser32.SendNCCalcSize(base.Handle);
		}

		[Browsable(false)]
		public int BorderWidth
		{
			get
			{
				// Zero while borderManager has not been built yet.
				if (this.borderManager == null)
				{
					return 0;
				}

				return this.borderManager.BorderWidth;
			}
		}

		[Browsable(false)]
		public bool IsBorderHot
		{
			get
			{
				// Focus inside, mouse capture or a disabled control all count as hot; otherwise
				// hot means the pointer is over the client area.
				if (this.ContainsFocus || base.Capture || !base.Enabled)
				{
					return true;
				}

				Point mouse = this.PointToClient(MousePosition);
				return this.ClientRectangle.Contains(mouse);
			}
		}

		[Browsable(false)]
		public virtual Nevron.UI.BorderStyle3D DefaultBorderStyle
		{
			get
			{
				// Under WindowsDefault the style depends on the palette's l1IIIII1l flag,
				// Rectangle when set and Sunken when not; every other scheme uses Rectangle.
				if (this.m_Renderer.m_Palette.l1llll1I == ColorScheme.WindowsDefault)
				{
					if (this.m_Renderer.m_Palette.l1IIIII1l)
					{
						return Nevron.UI.BorderStyle3D.Rectangle;
					}
					else
					{
						return Nevron.UI.BorderStyle3D.Sunken;
					}
				}
				else
				{
					return Nevron.UI.BorderStyle3D.Rectangle;
				}
			}
		}

		[Browsable(false)]
		public Color DefaultBaseBorderColor
		{
			get
			{
				return this.m_Renderer.m_Palette.m_ColorTable.m_Control.Color;
			}
		}

		#endregion

		#region Methods

		public override void Refresh()
		{
			base.Refresh();
			// WM_NCPAINT with wParam 1 asks for the whole frame, which WndProc hands to the border
			// manager.
			Nevron.Utility.NUser32.SendMessage(this.Handle,
				WM_NCPAINT,
				1, 0);
		}

		protected override void Dispose(bool disposing)
		{
			// The renderer is disposed only on an explicit Dispose, not from the finalizer path.
			if (disposing && this.m_Renderer != null)
			{
				this.m_Renderer.Dispose();
			}

			base.Dispose(disposing);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			new lI1lIIlIl(this);

			// The child at index 0 becomes the parent of both spin buttons, so their bounds, hit
			// tests and invalidation use its client coordinates.
			Control children = this.Controls[0];

			this.upButton = new NSpinButton(children);
			this.upButton.m_Direction = Direction.Up;

			this.downButton = new NSpinButton(children);
			this.downButton.m_Direction = Direction.Down;

			this.UpdateButtons();
		}

		protected override void OnTextBoxTextChanged(object source, EventArgs e)
		{
			// Skips the base handling and EditTextChanged when the change came from SetEditText.
			if (this.isUpdatingText)
			{
				return;
			}

			base.OnTextBoxTextChanged(source, e);

			EventHandler eh = Events[editTextChangedKey] as EventHandler;
			if (eh != null)
				eh(this, e);
		}

		/// <summary>
		/// Updates the Text displayed by the UpDown control.
		/// </summary>
		protected override void UpdateEditText()
		{
			// The base writes the formatted number and SetEditText then appends the suffix: Value
			// 5 with CustomText " kg" first gives "5", then "5 kg".
			base.UpdateEditText();

			this.SetEditText();
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			this.m_bFocused = false;

			// The frame is repainted on focus change only when the border's l1llI111lI flag is
			// set.
			if (this.borderManager.l1llI111lI)
			{
				this.Refresh();
			}
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			this.m_bFocused = true;

			if (this.borderManager.l1llI111lI)
			{
				this.Refresh();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			if (base.Handle != IntPtr.Zero)
			{
				// Example: same position, same width and a height already equal to PrefferedHeight
				// give 0x10 | 0x04 | 0x02 | 0x01 = 0x17, so the window neither moves nor resizes.
				int flags = SWP_NOACTIVATE | SWP_NOZORDER;

				if (this.Left == x && this.Top == y)
				{
					flags |= SWP_NOMOVE;
				}

				// Compares the current Height with PrefferedHeight rather than the requested
				// height, since the requested height is not passed on here.
				if (this.Width == width && this.Height == this.PrefferedHeight)
				{
					flags |= SWP_NOSIZE;
				}

				// A request for height 50 with PrefferedHeight 18 still yields an 18-pixel window.
				Nevron.Utility.NUser32.SetWindowPos(base.Handle, IntPtr.Zero, x, y, width,
					this.PrefferedHeight, flags);
			}
			else
			{
				// Without a handle only the stored bounds change, and they keep the requested
				// height.
				base.UpdateBounds(x, y, width, height);
			}

			// Spin buttons exist only after OnHandleCreated; before that there is nothing to lay
			// out.
			if (this.upButton == null)
				return;

			this.UpdateButtons();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			// Edit colors switch before the base raises EnabledChanged, and the frame is repainted
			// afterward so the border shows the new state.
			this.UpdateTextBoxColors();

			base.OnEnabledChanged(e);

			Nevron.Utility.NUser32.SendMessage(this.Handle,
				WM_NCPAINT,
				1, 0);
		}

		protected override void WndProc(ref Message m)
		{
			// Under Mono the up-down base makes its window in its constructor, before the border
			// manager exists; until then the messages go to the base.
			switch (this.borderManager == null ? 0 : m.Msg)
			{
				// The border manager adjusts the client area, then the base still runs.
				case WM_NCCALCSIZE:
					this.borderManager.lI11I11I1(ref m);
					break;
				// Fully painted by the border manager; returning skips the default frame painting.
				case WM_NCPAINT:
					this.borderManager.l1lllIlI1I(this, this.Palette, m);
					return;
			}

			base.WndProc(ref m);
		}

		[Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new BorderStyle BorderStyle
		{
			get
			{
				// ALways use no border
				return base.BorderStyle;
			}
			set
			{
				// ALways use no border
				value = BorderStyle.None;
				// Any value is replaced with None, since the frame comes from the border manager.
				base.BorderStyle = value;
			}
		}

		public int PrefferedHeight
		{
			get
			{
				// FontHeight plus twice lI1I11lIl, plus 3 more when lI1I11lIl is positive:
				// FontHeight 13 and lI1I11lIl 1 give 13 + 2 + 3 = 18, while lI1I11lIl 0 gives 13.
				int ph = this.FontHeight;

				if (this.borderManager != null)
				{
					ph += 2 * this.borderManager.lI1I11lIl;

					if (this.borderManager.lI1I11lIl > 0)
					{
						ph += 3;
					}
				}

				return ph;
			}
		}

		/// <summary>
		/// BackColor and ForeColor are hidden from the editor and their ShouldSerialize methods
		/// return false, so designer code never stores them.
		/// </summary>
		[Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)]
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

		[Nevron.Utility.NObfuscatorVisible(false)]
		private bool ShouldSerializeBackColor()
		{
			return false;
		}

		[Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)]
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

		[Nevron.Utility.NObfuscatorVisible(false)]
		private bool ShouldSerializeForeColor()
		{
			return false;
		}

		[Category("Nevron.NumericUpDown"),
		Description("Gets or sets the custom text to be added at the end of the value."),
		DefaultValue(null)]
		public virtual string CustomText
		{
			get
			{
				return this.customTextValue;
			}
			set
			{
				// Rejected text leaves the old suffix in place and shows a message box; null and
				// the empty string pass.
				if (!this.ValidateCustomText(value))
				{
					MessageBox.Show("You may set custom string containing letters only.");
					return;
				}

				this.customTextValue = value;
				// Rewrites the edit box at once so the new suffix shows.
				this.UpdateEditText();
			}
		}

		public override string Text
		{
			get
			{
				// Without a suffix the base text is returned; with one, the suffix is stripped
				// from the edit text, so "5 kg" reads back as "5".
				if (this.customTextValue == null || this.customTextValue.Length == 0)
				{
					return base.Text;
				}

				return this.GetDefaultText();
			}
			set
			{
				base.Text = value;
			}
		}
		#endregion

		#region NUpDown specific
		internal NSpinButton upButton;
		internal NSpinButton downButton;

		/// <summary>
		/// Resets both buttons' fields directly, not through State, so no invalidation is queued;
		/// callers repaint or recompute afterward.
		/// </summary>
		protected internal virtual void ClearButtons()
		{
			this.upButton.m_State = InteractiveState.Default;
			this.upButton.mouseCaptured = false;

			this.downButton.m_State = InteractiveState.Default;
			this.downButton.mouseCaptured = false;
		}

		protected internal virtual void UpdateTextBoxColors()
		{
			TextBox textBox = this.Controls[1] as TextBox;

			Color activeBack = this.m_Renderer.m_Palette.m_ColorTable.l1lll1II.Color;
			Color activeFore = this.m_Renderer.m_Palette.m_ColorTable.l1IIl1II1.Color;

			// Enabled uses the palette's l1lll1II and l1IIl1II1 colors; disabled uses the control
			// and lII1l1I11 colors passed through GetGrayed with -30 and -60.
			textBox.BackColor = this.Enabled ? activeBack : this.m_Renderer.m_Palette.m_ColorTable.m_Control.GetGrayed(-30);
			textBox.ForeColor = this.Enabled ? activeFore : this.m_Renderer.m_Palette.m_ColorTable.lII1l1I11.GetGrayed(-60);
		}

		[NonSerialized]
		internal NControlBorder borderManager;

		protected string GetDefaultText()
		{
			TextBox edit = this.Controls[1] as TextBox;

			string text = edit.Text;

			// Removes every occurrence of the suffix from the edit text.
			return text.Replace(this.customTextValue, "");
		}

		protected virtual void SetEditText()
		{
			TextBox edit = this.Controls[1] as TextBox;

			if (edit == null)
			{
				return;
			}

			this.isUpdatingText = true;

			// Reads the suffix-free value through the Text getter, so the suffix is not appended
			// twice.
			string text = this.Text;

			if (this.customTextValue != null)
			{
				text += this.customTextValue;
			}

			edit.Text = text;

			this.isUpdatingText = false;
		}

		protected virtual bool ValidateCustomText(string text)
		{
			// Null is allowed; otherwise every character must be a letter or a space, so " kg"
			// passes and "kg2" fails.
			if (text == null) return true;

			char[] cta = text.ToCharArray();
			foreach (char ch in cta)
			{
				if (!Char.IsLetter(ch) && ch != ' ') return false;
			}

			return true;
		}

		protected internal virtual void OnSpinMouseDown(MouseEventArgs e)
		{
			Point point = new Point(e.X, e.Y);

			// hitBounds are in the spin host's client coordinates, as UpdateStateFromMouse shows,
			// so e must use them too; the up button is tested first and at most one button gets
			// pressed.
			Rectangle bounds = this.upButton.hitBounds;
			if (bounds.Contains(point))
			{
				this.upButton.State = InteractiveState.Pressed;
				this.upButton.mouseCaptured = true;
				return;
			}

			bounds = this.downButton.hitBounds;
			if (bounds.Contains(point))
			{
				this.downButton.State = InteractiveState.Pressed;
				this.downButton.mouseCaptured = true;
			}
		}

		protected internal virtual void OnSpinMouseLeave()
		{
			// Refresh is needed because ClearButtons does not invalidate anything.
			this.ClearButtons();
			this.Refresh();

			this.isSpinHot = false;

			if (this.borderManager.l1llI111lI)
			{
				Nevron.Utility.NUser32.SendMessage(this.Handle,
					WM_NCPAINT,
					1, 0);
			}
		}

		protected internal virtual void OnSpinMouseUp(MouseEventArgs e)
		{
			// Capture is dropped first, so UpdateStateFromMouse then marks the button under the
			// pointer Hovered and the other Default.
			this.ClearButtons();
			this.upButton.UpdateStateFromMouse();
			this.downButton.UpdateStateFromMouse();
		}

		protected internal virtual void OnSpinMouseMove(MouseEventArgs e)
		{
			this.upButton.UpdateStateFromMouse();
			this.downButton.UpdateStateFromMouse();

			this.isSpinHot = true;

			if (this.borderManager.l1llI111lI)
			{
				Nevron.Utility.NUser32.SendMessage(this.Handle,
					WM_NCPAINT,
					1, 0);
			}
		}

		protected internal virtual void OnEditMouseEnter(object sender, EventArgs e)
		{
			// Entering the edit box makes the control hot; the frame repaints only when l1llI111lI
			// is set.
			this.isSpinHot = true;

			if (this.borderManager.l1llI111lI)
			{
				Nevron.Utility.NUser32.SendMessage(this.Handle,
					WM_NCPAINT,
					1, 0);
			}
		}

		protected internal virtual void OnEditMouseLeave(object sender, EventArgs e)
		{
			this.isSpinHot = false;

			if (this.borderManager.l1llI111lI)
			{
				Nevron.Utility.NUser32.SendMessage(this.Handle,
					WM_NCPAINT,
					1, 0);
			}
		}
		#endregion
	}
}
