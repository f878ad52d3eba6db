using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	#region NStatusBar

	/// <summary>
	/// Renders the NStatusBar Windows Forms control. NStatusBar control features a visually structured environment
	/// for adding status panels to the bottom of the form - just like the Microsoft Visual Studio .Net IDE. A NStatusBar
	/// panel may accommodate a simple string as well as a control. The control provides also a sizing grip that lets
	/// the end user resize the form.
	/// </summary>
	[ToolboxBitmap(typeof(NStatusBar), "Resources.ToolboxBitmaps.NStatusBar.bmp")]
	[LicenseProvider(typeof(NLicenseProvider))]
	public partial class NStatusBar : StatusBar, INRendererProvider, INPaletteProvider, INImageListProvider
	{
		#region Declarations

		/// <summary>
		/// Hit-test and system-command values used by the sizing grip handlers below; they must
		/// match the Win32 definitions.
		/// </summary>
		private const int HTCLIENT = 1;
		private const int HTBOTTOMRIGHT = 17;
		private const int WM_NCHITTEST = 0x84;
		private const int WM_NCLBUTTONDOWN = 0xA1;
		private const int WM_SYSCOMMAND = 0x112;
		/// <summary>
		/// SC_SIZE plus a WMSZ_ edge value tells the form which edge to drag, so SC_SIZE +
		/// WMSZ_BOTTOMRIGHT starts a bottom-right resize.
		/// </summary>
		private const int SC_SIZE = 0xF000;
		private const int WMSZ_BOTTOMRIGHT = 8;

		internal NStatusBarRenderer m_Renderer;
		internal ImageList Images;
		internal bool IsDisposing;
		internal NStatusBarPanelCollection m_arrPanels;
		internal bool SuppressRelayout;
		internal bool IsUpdatingPanels;
		internal bool IsDrawingSuspended;
		internal bool SeparatorsEnabled;
		internal GripperStyle GripperStyleValue;
		protected internal Color m_BackColor;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public NStatusBar()
		{
			NUIManager.ValidateLicense(GetType(), EditionType.Complete);

			// The panel collection has to exist before anything below touches Panels or triggers a
			// layout pass.
			m_arrPanels = new NStatusBarPanelCollection(this);

			// The control paints itself.
			SetStyle(ControlStyles.UserPaint, true);

			// Have an optimized redraw.
			SetStyle(ControlStyles.DoubleBuffer, true);

			// Have a better background painting.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			ShowPanels = true;

			// The renderer must be created before UpdateBackColor, which returns early while
			// m_Renderer is null.
			m_Renderer = CreateRendererCore();

			// Update the back color using the renderer
			UpdateBackColor();

			SuppressRelayout = false;
			SeparatorsEnabled = false;
			GripperStyleValue = GripperStyle.Default;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Applies the given NPalette as the NStatusBar.Palette property.
		/// If Palette is NULL all high-level palette change events are ignored.
		/// </summary>
		public virtual void ApplyPalette(NPalette palette)
		{
			if (palette != null)
			{
				// The palette is copied into the existing renderer palette rather than replacing
				// it, so a null argument only refreshes colours and child controls.
				m_Renderer.m_Palette.Copy(palette);
			}

			UpdateBackColor();
			NUIManager.UpdateChildControls(this, m_Renderer.m_Palette);

			Invalidate(true);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets the NUIRenderer to be used to render the control. Assigning a new renderer also
		/// makes the current renderer the parent of the new renderer.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual NUIRenderer Renderer
		{
			get
			{
				return m_Renderer;
			}
			set
			{
				// The type is checked before the palette copy, so a wrong renderer is rejected
				// before it is modified.
				if (!(value is NStatusBarRenderer))
					throw new ArgumentException("You may assign only a valid NStatusRenderer to a NStatusBar.");

				// Take from the old renderes what has to be kept, i.e. palette
				value.m_Palette.Copy(m_Renderer.m_Palette);
				// PaletteInheritance is carried over explicitly because it is assigned separately
				// from the palette copy.
				value.m_Palette.m_PaletteInheritance = m_Renderer.m_Palette.m_PaletteInheritance;

				m_Renderer = (NStatusBarRenderer)value;
				m_Renderer.m_Parent = this;
				this.Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the renderer object that contains the color table that is used by the NStatusBar
		/// to paint itself.
		/// </summary>
		[Category("Nevron.PaletteProvider"),
		NRunTimeBrowsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Gets or sets the NPalette used to render the control.")]
		public NPalette Palette
		{
			get
			{
				return m_Renderer.m_Palette;
			}
			set
			{
				if (value == null)
					throw new ArgumentException("You may not assign null as Palette.");

				// copy the PaletteInheritance value
				value.m_PaletteInheritance = m_Renderer.m_Palette.m_PaletteInheritance;

				m_Renderer.m_Palette = value;

				// invalidate only for control to repaint with the new palette
				this.Refresh();
			}
		}

		/// <summary>
		/// Gets or sets value wich NPalette events is the NStatusBar interested in.
		/// </summary>
		[Category("Nevron.PaletteProvider"),
		Description("Gets or sets a value which Palette value will be applied on a higher level Palette change."),
		DefaultValue(PaletteInheritance.All)]
		public PaletteInheritance PaletteInheritance
		{
			get
			{
				return this.Palette.m_PaletteInheritance;
			}

			set
			{
				Palette.m_PaletteInheritance = value;
			}
		}

		
		[NObfuscatorVisible(false)]
		private bool ShouldSerializePalette()
		{
			return m_Renderer.m_Palette.ShouldSerialize();
		}
		#endregion

		#region Protected Methods

		/// <summary>
		/// Creates a new status bar renderer and returns it.
		/// </summary>
		/// <returns> A new status bar renderer.</returns>
		protected virtual NStatusBarRenderer CreateRendererCore()
		{
			return new NStatusBarRenderer(this);
		}

		#endregion

		#region Related to the NStatusBarPanels

		/// <summary>
		/// Gets or sets the ImageList that contains the images to be displayed by panels.
		/// </summary>	
		[Category("Nevron.StatusBar"),
		Description("Gets or sets the ImageList that contains the images to be displayed by panels."),
		DefaultValue(null)]
		public ImageList ImageList
		{
			get
			{
				return Images;
			}
			set
			{
				// Assigning the same list skips the refresh.
				if (Images == value)
					return;

				Images = value;

				// invalidate
				this.Refresh();
			}
		}

		/// <summary>
		/// Updates the bounds of all visible panels according to their order.
		/// </summary>
		protected internal virtual void UpdatePanels()
		{
			// protect from recursion
			if (IsUpdatingPanels)
				return;

			// The flag is cleared only at the end, so an exception inside the loop leaves it set
			// and every later UpdatePanels call returns at once.
			IsUpdatingPanels = true;

			int count = Panels.Count;
			NStatusBarPanel panel;
			Rectangle r;
			Rectangle rClient = this.ClientRectangle;
			int x = 0;

			int width, maxWidth;
			bool bGripperVisible = IsGripperVisible();
			int realWidth = rClient.Width;
			for (int i = 0; i < count; i++)
			{
				// Position is set on every panel, hidden ones included, so Index is the collection
				// index rather than a count of visible panels.
				panel = m_arrPanels[i];

				// set the panel index
				panel.Position = i;

				if (panel != null && panel.m_bVisible)
				{
					width = panel.Width;
					// Each panel is clipped to the width left of the client area; a panel past the
					// right edge gets zero or negative width.
					maxWidth = realWidth - x;
					
					// if gripper is visible, leave at least 16 px space for it
					if (i == count - 1)
						maxWidth = (bGripperVisible)? realWidth - x - 16 : realWidth - x - 1;

					// Example: client width 300 with the gripper shown, the last panel starting at
					// x = 200 is capped at 300 - 200 - 16 = 84 pixels.
					width = Math.Min(width, maxWidth);

					// now compute the panel's real bounds
					r = new Rectangle(x, 0, width, this.Height);
					panel.SetBounds(r);
					
					// One pixel of gap is left between adjacent panels.
					x += width + 1;

					// Hosted controls are placed after SetBounds, because UpdateControl reads the
					// ContentBounds that SetBounds just computed.
					if (panel.m_Control != null)
						panel.UpdateControl();
				}
			}

			IsUpdatingPanels = false;
		}

		/// <summary>
		/// Returns on overall flag for gripper visibility.
		/// </summary>
		/// <returns> A System.Boolean value indicating overall fasg for gripper visibility.</returns>
		protected virtual bool IsGripperVisible()
		{
			// The base SizingGrip property decides first; the parent form's state can only hide
			// the grip further.
			bool bVisible = this.SizingGrip;
	
			if (!bVisible)
				return false;

			// if no parent - show the gripper
			Form baseParent = FindForm();
			if (baseParent == null)
				return true;

			// If the base ancestor form is minimized, the gripper must not be shown
			return baseParent.WindowState == FormWindowState.Normal;
		}

		/// <summary>
		/// Updates the back color of the control using the renderer.
		/// </summary>
		protected virtual void UpdateBackColor()
		{
			if (m_Renderer == null)
				return;

			// set the BackColor
			if (m_Renderer.m_Palette.IsWindowsClassicThemeEnabled)
			{
				// The classic theme uses the system control colour instead of a lightened palette
				// colour.
				m_BackColor = SystemColors.Control;
				return;
			}
			 
			Color bgColor = m_Renderer.m_Palette.m_ColorTable.m_Control.Color;
			// The back colour is a lightened version of the palette's control colour, so it
			// follows palette changes only when this method runs again.
			m_BackColor = ControlPaint.Light(bgColor);
		}

		///<summary>
		/// Hit tests the sizing grip.
		/// </summary>
		protected virtual void OnWm_NCHITTEST(ref Message m)
		{
			// Gripper is valid only in Form
			Form frm = this.Parent as Form;
			if (frm == null)
			{
				// Returning HTCLIENT instead of calling the base handler makes the whole status
				// bar behave as client area whenever no grip applies.
				m.Result = (IntPtr) HTCLIENT;
				return;
			}

			// If a control is docked in the bottom of the same form
			// the bottom docked control should be above the status bar
			bool bSizeable = ( this.IsGripperVisible() && this.Dock == DockStyle.Bottom );

			if (!bSizeable)
			{
				m.Result = (IntPtr) HTCLIENT;
				return;
			}

			// There should be no other controls huge than the StatusBar docked to the bottom of the form
			ArrayList arrDockedControls = NControlHelper.GetDockedControls(frm);
			// If any control docked on the form reaches lower than this bar, the bar is not at the
			// window's bottom edge and the grip must not resize the form.
			int count = arrDockedControls.Count;

			Control control;
			int bottom = this.Bottom;
			int i;
			for (i = 0; i < count; i++)
			{
				control = (Control) arrDockedControls[i];
				if (control.Bottom > bottom)
				{
					bSizeable = false;
					break;
				}
			}

			if (!bSizeable)
			{
				m.Result = (IntPtr) HTCLIENT;
				return;
			}

			// The LParam of WM_NCHITTEST holds screen coordinates, so they are converted to client
			// coordinates before testing the grip.
			int x = NUser32.LoWord(m.LParam);
			int y = NUser32.HiWord(m.LParam);
			Point pt = this.PointToClient(new Point(x,y));
	
			if (GetGripperRect().Contains(pt))
				m.Result = (IntPtr)HTBOTTOMRIGHT;
			else
				m.Result = (IntPtr)HTCLIENT;
		}

		/// <summary>
		/// Handles a WM_NCLBUTTONDOWN Windows message on the sizing grip
		/// </summary>
		protected virtual void OnWm_NCLButtonDown(ref Message m)
		{
			// The message is always consumed here and never passed to the base window procedure.
			m.Result = IntPtr.Zero;

			int hitTestSection = m.WParam.ToInt32();

			// check if the hit test was performed on the sizing grip
			if (hitTestSection != HTBOTTOMRIGHT)
				return;

			// The resize command is sent to the owning form; without a form there is nothing to
			// resize from the grip.
			Form baseParent = FindForm();
			if (baseParent == null)
				return;

			// Sending SC_SIZE with the bottom-right edge starts the system's own resize loop on
			// the form, as if the user dragged its corner.
			NUser32.SendMessage(
				baseParent.Handle,
				WM_SYSCOMMAND,
				(IntPtr)(SC_SIZE + WMSZ_BOTTOMRIGHT),
				IntPtr.Zero 
				);
		}

		/// <summary>
		/// Gets the rectangle to be used to hit-test the sizing grip.
		/// </summary>
		protected virtual Rectangle GetGripperRect()
		{
			Rectangle r = this.ClientRectangle;
			// The grip hit area is the rightmost 12 pixels over the full height; for a 300 x 22
			// bar that is x 288 to 299.
			return new Rectangle(r.Width - 12, 0, 12, r.Height);
		}

		/// <summary>
		/// Protected method called after a panel is added to the collection
		/// </summary>
		/// <param name="panel"> Panel that was added.</param>
		protected internal virtual void OnPanelAdded(NStatusBarPanel panel)
		{
			// Before the handle exists no Graphics can be created, so measuring and layout are
			// left for later resize or layout events.
			if (!this.IsHandleCreated)
				return;

			this.MeasurePanels();
			this.UpdatePanels();
			this.Invalidate(true);
		}

		/// <summary>
		/// Helper method that measures the text of all panels
		/// </summary>
		internal void MeasurePanels()
		{
			if (!this.IsHandleCreated)
				return;

			// The Graphics is disposed only after the loop; an exception in Measure skips the
			// Dispose call.
			Graphics g = this.CreateGraphics();
			int count = m_arrPanels.Count;
			NStatusBarPanel panel;
			int i;
			
			// measure
			for (i = 0; i < count; i++)
			{
				panel = m_arrPanels[i];
				panel.Measure(g);
			}

			g.Dispose();
		}

		#endregion

		#region Protected Overrides

		/// <summary>
		/// Dispose the the Renderer
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The flag is set before the renderer is disposed, so it already reads true while the
			// renderer and base class tear down.
			IsDisposing = true;
			if (disposing)
				if (m_Renderer != null)
					m_Renderer.Dispose();

			base.Dispose(disposing);
		}

		protected override Size DefaultSize
		{
			get
			{
				// This default size is kept because SetBoundsCore never makes either side smaller
				// than 20 pixels.
				return new Size(100, 22);
			}
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			this.LayoutSpringPanels();
			this.UpdatePanels();
		}

		protected override void OnResize(EventArgs e)
		{
			// Text is re-measured before the base resize, which raises the layout that calls
			// UpdatePanels with the new sizes.
			this.MeasurePanels();
			base.OnResize(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			int count = m_arrPanels.Count;
			Graphics g = e.Graphics;
			NStatusBarPanel panel;
			Rectangle clip = e.ClipRectangle;

			// paint all the panels that are visible
			for (int i = 0; i < count; i++)
			{
				panel = m_arrPanels[i];

				if (panel.m_bVisible)
				{
					Rectangle panelBounds = panel.LayoutBounds;

					// Panels outside the clip rectangle are skipped; LayoutBounds must be current
					// for partial repaints to be drawn.
					if (panelBounds.IntersectsWith(clip))
						m_Renderer.DrawPanel(g, panel);
				}
			}

			// The gripper is drawn last so it is painted over the panels.
			if (IsGripperVisible())
				m_Renderer.DrawGripper(g);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			m_Renderer.DrawParentBackground(e.Graphics);
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);

			// Controls added to the bar, including hosted panel controls, take the bar's palette.
			NUIManager.ApplyPalette(e.Control, m_Renderer.m_Palette, false);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);
			// Sent to the back of the z-order so that, when docked, it is laid out before other
			// docked controls and takes the outermost edge.
			SendToBack();
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// Width and height are forced to at least 20 pixels, whatever the caller or docking
			// asks for.
			width = Math.Max(20, width);
			height = Math.Max(20, height);

			base.SetBoundsCore(x, y, width, height, specified);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			this.MeasurePanels();
			this.UpdatePanels();
		}

		protected override void OnParentFontChanged(EventArgs e)
		{
			base.OnParentFontChanged(e);
			this.MeasurePanels();
			this.UpdatePanels();
		}

		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{
				// Both grip messages are fully handled here and never reach base.WndProc.
				case WM_NCHITTEST:
					this.OnWm_NCHITTEST(ref m);
					break;
				case WM_NCLBUTTONDOWN:
					this.OnWm_NCLButtonDown(ref m);
					break;
				default:
					base.WndProc(ref m);
					break;
			}
		}

		#endregion

		#region Private Overrides

		[
		Description("Gets the collection of NStatusBarPanel objects for the NStatusBar control."),
		Category("Nevron.StatusBar"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public new NStatusBarPanelCollection Panels
		{
			get
			{
				return m_arrPanels;
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets a value representing gripper style.
		/// </summary>
		[
		Category("Nevron.StatusBar"),
		Description("Gets or sets the appearance of the sizing grip."),
		DefaultValue(GripperStyle.Default)
		]
		public GripperStyle GripperStyle
		{
			get
			{
				return GripperStyleValue;
			}

			set
			{
				if (GripperStyleValue == value)
					return;

				GripperStyleValue = value;
				
				// invalidate
				base.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets a value whether there will be a separator between two panels.
		/// </summary>
		[
		Category("Nevron.StatusBar"),
		Description("Gets or sets a value whether there will be a separator between two panels."),
		DefaultValue(false)
		]
		public bool Separators
		{
			get
			{
				return SeparatorsEnabled;
			}
			
			set
			{
				if (SeparatorsEnabled == value)
					return;

				SeparatorsEnabled = value;

				this.MeasurePanels();
				this.UpdatePanels();

				base.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the background color for the StatusBar control.
		/// </summary>
		[Browsable(false),
		EditorBrowsable(EditorBrowsableState.Advanced), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BackColor
		{
			get
			{
				// The value always comes from the renderer palette; the setter ignores
				// assignments.
				return m_BackColor;
			}
			
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets which edge of the parent control the NStatusBar is docked to.
		/// Docking to the left or to the right is not allowed.
		/// </summary>
		public override DockStyle Dock
		{
			get
			{
				return base.Dock;
			}
			
			set
			{
				// Only left and right docking are refused; Top, Bottom, Fill and None pass
				// through.
				if (value == DockStyle.Left || value == DockStyle.Right)
					throw new ArgumentException("A NStatusBar control might be docked top or bottom only.");

				base.Dock = value;
			}
		}

		#endregion
	}

#endregion
}
