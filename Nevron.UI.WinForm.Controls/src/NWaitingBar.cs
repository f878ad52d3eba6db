namespace Nevron.UI.WinForm.Controls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using Nevron.Utility;

	#region NWaitingBar

	/// <summary>
	/// The NWaitingBar control shows an animated progress bar. 
	/// Its main purpose is to be used in case of long lasting background threads in order to inform the user that the application is busy.
	/// </summary>
	[	
	ToolboxBitmap(typeof(NWaitingBar), "Resources.ToolboxBitmaps.NWaitingBar.bmp"),
	LicenseProvider(typeof(NLicenseProvider)),
	Designer(typeof(NButtonDesigner))
	]
	public partial class NWaitingBar : Control, INRendererProvider, INPaletteProvider, INControlBorderProvider
	{
		#region Fields

		internal NWaitingBarRenderer			 m_Renderer;
		internal NWaitingBarRenderInfo			 m_RenderInfo;
		internal NControlBorder				m_Border;
		internal NWaitingBarProperties m_Properties;
		internal bool						 m_Disposed;
		internal Timer							 m_Timer;
		#endregion		

		#region Constructors

		/// <summary>
		/// A constructor to initialize a new instance of an NWaitingBar class.
		/// </summary>
		public NWaitingBar()
		{
			// validate the license
			NUIManager.ValidateLicense(this.GetType(), EditionType.Basic);

			// create a properties object
			m_Properties = this.CreatePropertiesCore();

			// wire for properties changed
			m_Properties.PropertyChanged += new PropertyChangedEventHandler(OnPropertiesPropertyChanged);

			// create a renderer object.
			m_Renderer = this.CreateRendererCore();
			// Palette changes on the renderer go through ApplyPalette, which updates the border
			// and repaints.
			m_Renderer.m_Palette.PaletteChanged += new PaletteChangeEventHandler(OnRendererPaletteChanged);

			// force user paint
			this.SetStyle(ControlStyles.UserPaint, true);

			// enable hopefully faster painting (no WM_ERASEBACKGROUND)
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			// optimize redrawing
			this.SetStyle(ControlStyles.DoubleBuffer, true);

			// redraw when resized
			this.SetStyle(ControlStyles.ResizeRedraw, true);

			// allow a transparent back color
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			m_Border = new NControlBorder(this);
			m_RenderInfo = new NWaitingBarRenderInfo();

			//create the timer object
			m_Timer = new Timer();
			// The timer is created stopped; BeginWait starts it.
			m_Timer.Interval = m_Properties.m_Interval;
			m_Timer.Tick += new EventHandler(OnTimer);

			// apply the palette
			this.ApplyPalette(null);
		}
		#endregion

		#region Overridden Methods

		/// <summary>
		/// Disposes the control and all the resources it uses.
		/// </summary>
		/// <param name="disposing">Indicates whether to release unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			// The flag is set even when disposing is false, so it records any Dispose call.
			m_Disposed = true;
			if(disposing)
			{
				if(m_Renderer != null)
					m_Renderer.Dispose();
				if(m_Properties != null)
					m_Properties.Dispose();
				if(m_Timer != null)
					m_Timer.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Gets the default size of the NWaitingBar control.
		/// </summary>
		protected override Size DefaultSize
		{
			get
			{
				Size sz = Size.Empty;

				// DefaultSize can be read by the base Control constructor before m_Properties
				// exists, so a horizontal default is returned then.
				if(m_Properties == null)
					return new Size(160, 24);

				switch (m_Properties.m_Orientation)
				{
					case Orientation.Horizontal:
						sz = new Size(160, 24);
						break;
					case Orientation.Vertical:
						sz = new Size(24, 160);
						break;
				}
				return sz;
			}
		}
		/// <summary>
		/// Sets the bounds of the control.
		/// </summary>
		/// <param name="x">The new X coordinate of the control.</param>
		/// <param name="y">The new Y coordinate of the control.</param>
		/// <param name="width">The new width coordinate of the control.</param>
		/// <param name="height">The new height coordinate of the control.</param>
		/// <param name="specified">The specified member variable.</param>
		protected override void SetBoundsCore(int x, int y, int width, int height, System.Windows.Forms.BoundsSpecified specified)
		{
			Size minSize = MinimumSize;

			// The width and height are clamped so the control always stays larger than its border
			// on both sides.
			width = Math.Max(width, minSize.Width);
			height = Math.Max(height, minSize.Height);

			base.SetBoundsCore(x, y, width, height, specified);
		}
		/// <summary>
		/// Handles the OnPaint event of the control.
		/// </summary>
		/// <param name="e">An PaintEventArgs object containing info about the event.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// OnPaintBackground has already refreshed m_RenderInfo, so this draws the moving
			// rectangle over the current background and border.
			m_Renderer.DrawWaitingRect(e.Graphics, m_RenderInfo);
		}
		/// <summary>
		/// Handles the OnPaintBackground event of the control.
		/// </summary>
		/// <param name="e">A PaintEventArgs object containing info about the event.</param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// The render info is updated first so the background and border use the current
			// bounds.
			this.UpdateRenderInfo();

			Graphics g = e.Graphics;
			m_Renderer.DrawBackground(g, m_RenderInfo);
			m_Renderer.DrawBorder(g, m_RenderInfo);
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Should be called when a wait should begin.
		/// </summary>
		public virtual void BeginWait()
		{
			m_Timer.Start();
		}
		/// <summary>
		/// Should be called when a wait should end.
		/// </summary>
		public virtual void EndWait()
		{
			m_Timer.Stop();
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the minimum size that the NWaitingBar can have.
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public virtual Size MinimumSize
		{
			get
			{
				int borderWidth = this.BorderWidth;
				// Room for the border on both sides plus two pixels; for example a border of 2
				// gives a minimum of 6 x 6.
				return new Size(2 * borderWidth + 2, 2 * borderWidth + 2);
			}
			// The setter does nothing, since the minimum always comes from the border width.
			set{}
		}
		#endregion

		#region Creation

		/// <summary>
		/// Creates a new NWaitingBarRenderer object and returns it.
		/// </summary>
		/// <returns></returns>
		protected virtual NWaitingBarRenderer CreateRendererCore()
		{
			return new NWaitingBarRenderer();
		}
		/// <summary>
		/// Creates a new NWaitingBarProperties members and returns it.
		/// </summary>
		/// <returns></returns>
		protected virtual NWaitingBarProperties CreatePropertiesCore()
		{
			return new NWaitingBarProperties();
		}
		#endregion

		#region PropertiesChanged

		/// <summary>
		/// Called when a property value in the NWaitingBarProperties object is changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnPropertiesPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch(e.PropertyName)
			{
				case "Orientation":
					// Swapping width and height turns the control to match the new orientation.
					this.Size = new Size(this.Height, this.Width);
					break;
				case "Interval":
					m_Timer.Interval = m_Properties.m_Interval;
					break;
				case "Position":
					Rectangle rect = m_RenderInfo.Bounds;
					int maxPos = m_Properties.m_Orientation == Orientation.Horizontal ? rect.Width : rect.Height;

					// The position wraps by subtracting the length once, so a value more than
					// twice the length stays out of range until later ticks.
					if(m_Properties.m_Position > maxPos)
						m_Properties.m_Position = m_Properties.m_Position - maxPos;
					break;
			}
			
			this.Refresh();
		}
		#endregion

		#region INRendererProvider Members

		/// <summary>		
		/// Gets or sets a value indicating the NUIRenderer used to render the NWaitingBar control.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public virtual NUIRenderer Renderer
		{
			get
			{
				return m_Renderer;
			}
			set
			{
				if(!(value is NWaitingBarRenderer))
					throw new ArgumentException("You may assign only a valid NWaitingBarRenderer to a NWaitingBar.");

				// The new renderer takes a copy of the current palette and its inheritance, so
				// switching renderers keeps the look.
				value.m_Palette.Copy(m_Renderer.m_Palette);
				value.m_Palette.m_PaletteInheritance = m_Renderer.m_Palette.m_PaletteInheritance;

				// The palette-changed handler moves from the old renderer's palette to the new one.
				m_Renderer.m_Palette.PaletteChanged -= new PaletteChangeEventHandler(OnRendererPaletteChanged);
				m_Renderer = value as NWaitingBarRenderer;
				m_Renderer.m_Palette.PaletteChanged += new PaletteChangeEventHandler(OnRendererPaletteChanged);
				this.Refresh();
			}
		}
		#endregion        

		#region INPaletteProvider Members

		/// <summary>
		/// Gets or sets a value indiciating the NPalette used to render the control.
		/// </summary>
		[
		Category("Nevron.PaletteProvider"),
		Description("Gets or sets the NPalette used to render the control."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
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

				// The new palette keeps the current inheritance setting, so a higher-level palette
				// change applies the same way as before.
				value.m_PaletteInheritance = m_Renderer.m_Palette.m_PaletteInheritance;

				m_Renderer.m_Palette.PaletteChanged -= new PaletteChangeEventHandler(OnRendererPaletteChanged);
				m_Renderer.m_Palette = value;
				m_Renderer.m_Palette.PaletteChanged += new PaletteChangeEventHandler(OnRendererPaletteChanged);

				this.ApplyPalette(null);
			}
		}
		/// <summary>
		/// Gets a value indicating whether the Palette should be serialized.
		/// </summary>
		/// <returns></returns>
		[
		NObfuscatorVisible(false)
		]
		private bool ShouldSerializePalette()
		{
			return m_Renderer.m_Palette.ShouldSerialize();
		}
		/// <summary>
		/// Gets or sets a value indicating which Palette value should be applied on a higher level Palette change.
		/// </summary>
		[
		DefaultValueAttribute(PaletteInheritance.All),
		Category("Nevron.PaletteProvider"),
		Description("Gets or sets a value which Palette value will be applied on a higher level Palette change.")
		]
		public PaletteInheritance PaletteInheritance
		{
			get
			{
				return m_Renderer.m_Palette.m_PaletteInheritance;
			}
			set
			{
				m_Renderer.m_Palette.m_PaletteInheritance = value;
			}
		}
		/// <summary>
		/// Causes the NWaitingBar to recalculate its image based on the current renderer.
		/// </summary>
		/// <remarks>Clients should call this method when they have changed the assigned renderer or one of its properties. 
		/// This method is also called automatically from some of the designers, so that the NWaitingBar could display itself at design time.</remarks>
		/// <param name="palette">The palette with which to apply the current renderer.</param>
		public void ApplyPalette(NPalette palette)
		{
			if(palette != null)
				m_Renderer.m_Palette.Copy(palette);

			this.m_Border.Update();
			this.Refresh();
		}
		#endregion

		#region INControlBorderProvider Members

		/// <summary>
		/// Gets the NControlBorder object that manages the border around the control.
		/// </summary>
		[
		Category("Nevron.WaitingBar"),
		Description("Gets the NControlBorder object that manages the border around the control."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public NControlBorder Border
		{
			get
			{
				return m_Border;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the Border should be serialized.
		/// </summary>
		/// <returns></returns>
		[
		NObfuscatorVisible(false)
		]
		private bool ShouldSerializeBorder()
		{
			return NUISystem.ShouldSerializeObject(m_Border);
		}

		/// <summary>
		/// Gets the default border style of the control.
		/// </summary>
		[
		Browsable(false)
		]
		public BorderStyle3D DefaultBorderStyle
		{
			get
			{
				// With Windows themes on, the themed background draws its own frame, so no border
				// is used.
				if(m_Renderer.m_Palette.Theme == KnownThemes.WindowsDefault)
					return (m_Renderer.m_Palette.UseWindowsThemes) ? BorderStyle3D.None : BorderStyle3D.StaticFlat;

				return BorderStyle3D.Raised;
			}
		}
		/// <summary>
		/// Gets the default base border color of the control. This color is used to tint the border.
		/// </summary>
		[
		Browsable(false)
		]
		public Color DefaultBaseBorderColor
		{
			get
			{
				BorderStyle3D bs = m_Border.m_BorderStyle;
				if (bs  == BorderStyle3D.Default)
					bs = DefaultBorderStyle;

				switch(bs)
				{
					case BorderStyle3D.Raised:
						return m_Renderer.m_Palette.m_ColorTable.Button.Color;
				}

				return m_Renderer.m_Palette.m_ColorTable.m_Control.Color;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the border is hot and should draw differently.
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)
		]
		public bool IsBorderHot
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Gets the width of the border
		/// </summary>
		[
		Browsable(false)
		]
		public int BorderWidth
		{
			get
			{
				if(m_Border == null)
					return 0;

				return m_Border.BorderWidth;
			}
		}
		/// <summary>
		/// Causes the control to redraw its border.
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public void UpdateBorder()
		{
			Refresh();
		}
		#endregion

		#region Renderer Property Changed Handler

		private void OnRendererPaletteChanged( NPalette Palette, PaletteChangeEventArgs e)
		{
			this.ApplyPalette(null);
		}
		#endregion

		#region Tick Handler

		private void OnTimer(object sender, EventArgs e)
		{
			// Each tick moves the position by one step and wraps it back once it passes the length
			// of the bar along its orientation.
			m_Properties.m_Position += m_Properties.m_Step;

			Rectangle rect = m_RenderInfo.Bounds;
			int maxPos = m_Properties.m_Orientation == Orientation.Horizontal ? rect.Width : rect.Height;

			// For example, with a width of 160, position 158 and step 5 gives 163, which wraps to
			// 3.
			if(m_Properties.m_Position > maxPos)
				m_Properties.m_Position = m_Properties.m_Position - maxPos;

			Refresh();
		}
		#endregion

		#region Control's Members Overrides

		/// <summary>
		/// Gets or sets the background color of the coontrol.
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)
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
		/// <summary>
		/// Gets a value indicating whether the back color should be serialized.
		/// </summary>
		/// <returns></returns>
		[NObfuscatorVisible(false)]
		private new bool ShouldSerializeBackColor()
		{
			return false;
		}

		/// <summary>
		/// Gets or sets the foreground color of the control.
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)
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
		/// <summary>
		/// Gets a value indicating whether the fore color should be serialized.
		/// </summary>
		/// <returns></returns>
		[
		NObfuscatorVisible(false)
		]
		private new bool ShouldSerializeForeColor()
		{
			return false;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the properties of a NWaitingBarProperties.
		/// </summary>
		[
		Category("Nevron.WaitingBar"),
		Description("Gets or sets the common NWaitingBar properties."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public NWaitingBarProperties Properties
		{
			get
			{
				return m_Properties;
			}
			set
			{
				if(value == m_Properties)
					return;

				// The old properties object is disposed, so the setter must not be passed the same
				// instance again; the first check returns early in that case.
				if(value == null)
					throw new ArgumentException("You may not set null as NWaitingBarProperties.");

				m_Properties.Dispose();

				m_Properties = value;
				// The new properties are not applied right away; the timer interval and layout
				// change only when one of their values changes.
				m_Properties.PropertyChanged += new PropertyChangedEventHandler(OnPropertiesPropertyChanged);
			}
		}
		/// <summary>
		/// Gets a value indicating whether the Properties should be serialized.
		/// </summary>
		/// <returns></returns>
		[
		NObfuscatorVisible(false)
		]
		private bool ShouldSerializeProperties()
		{
			return NUISystem.ShouldSerializeObject(m_Properties);
		}
		#endregion
	}
	#endregion
}
