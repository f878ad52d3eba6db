namespace Nevron.UI.WinForm.Controls
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;

    using Nevron.UI;
    
    /// <summary>
    /// A decorator base class.
    /// </summary>
    
	[Designer(typeof(NParentControlDesigner))]
    [LicenseProvider(typeof(NLicenseProvider))]
    public abstract class NDecoratorBase : NUIElementHost, ISupportInitialize, INPaletteProvider
    {
        #region Constructors and Destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public NDecoratorBase()
		{
            // Validate license
            NUIManager.ValidateLicense(this.GetType(), Nevron.Utility.EditionType.PE);

            // First UpdateProperties
			this.ApplyPalette(null);			
		}
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the NPalette used to render the control.
        /// </summary>
        [Description("Gets or sets the NPalette used to render the control."), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NPalette Palette
        {
			get
			{
				return m_Palette;
			}
			set
			{
				// Null is rejected because every other member reads m_Palette without a null
				// check.
				if (value == null)
				{
					throw new ArgumentException("You may not assign null as Palette.");
				}
				// The new palette takes over the current inheritance setting, so replacing the
				// palette keeps what higher-level changes may overwrite.
				value.m_PaletteInheritance = m_Palette.m_PaletteInheritance;
				m_Palette.PaletteChanged -= this.OnPaletteChanged;
				m_Palette = value;
				m_Palette.PaletteChanged += this.OnPaletteChanged;
				this.ApplyPalette(null);
			}
        }
        /// <summary>
        /// Gets or sets a value which determines which Palette properties will be auto
        /// updated on higher level Palette change.
        /// </summary>
        [DefaultValue(PaletteInheritance.All), 
        Description("Gets or sets a value which Palette value will be applied on a higher level Palette change.")]
        public PaletteInheritance PaletteInheritance
        {
			get
			{
				// Inheritance is stored on the palette object itself, not on the decorator.
				return m_Palette.m_PaletteInheritance;
			}
			set
			{
				m_Palette.m_PaletteInheritance = value;
			}
        }
        
        // Padding
        /// <summary>
        /// Gets the NPadding object which controls the display rectangle of the decorator.
        /// </summary>
        [Description("Gets the NPadding object which controls the display rectangle of the decorator."), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NPadding ClientPadding
        {
			get
			{
				return clientPadding;
			}
        }
		/// <summary>
		/// Gets the NGraphicsOptions object which controls setting of the graphics device.
		/// </summary>
		[Description("Gets the NGraphicsOptions object which controls setting of the graphics device."), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NGraphicsOptions GraphicsOptions
		{
			get
			{
				return graphicsOptions;
			}
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Private, found by the designer through the ShouldSerialize naming pattern.
		/// </summary>
		[Nevron.Utility.NObfuscatorVisible(false)]
		private bool ShouldSerializePalette()
		{
			return this.m_Palette.ShouldSerialize();			
		}

		/// <summary>
		/// Returns a value indicating whether the client padding should be serialized.
		/// </summary>
		/// <returns>true value indicating whether to serialize this property.</returns>
		protected virtual bool ShouldSerializeClientPadding()
		{
			return NUISystem.ShouldSerializeObject(clientPadding);
		}
		/// <summary>
		/// Returns a value indicating whether the graphics options should be serialized.
		/// </summary>
		/// <returns>true value indicating whether to serialize this property.</returns>
		protected virtual bool ShouldSerializeGraphicsOptions()
		{
			return NUISystem.ShouldSerializeObject(graphicsOptions);
		}
		#endregion

        #region Public Methods

        /// <summary>
        /// Use this method to apply a new Palette to the decorator.
        /// </summary>
        public virtual void ApplyPalette(NPalette palette)
        {
			// Update the properties using the base palette first
            this.UpdateFromPalette(palette);			
                        
            // Now apply the palette on all child controls
            NUIManager.UpdateChildControls(this, m_Palette);			
            
            // And finally invalidate
            this.Invalidate(true);
        }

        #endregion

        #region ISupportInitialize Members

		/// <summary>
		/// Implementation of ISupportInitialize.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginInit()
		{
			// While set, attribute and layout changes skip their layout and repaint until EndInit.
			isInitializing = true;
		}
		/// <summary>
		/// Implementation of ISupportInitialize.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public virtual void EndInit()
		{
			// The flag is cleared first so the layout below is not skipped by the initializing
			// check.
			isInitializing = false;

			// Recalculate and layout
			base.PerformLayout(null, null);
			// One full layout here makes up for all the layout passes suppressed during
			// initialization.
			this.DoCustomLayout();
		}
		#endregion
	
		#region Overrides
		/// <summary>
		/// Called from AttributedObjectBase when a property of an 
		/// attribute has changed.
		/// </summary>
		/// <param name="attributeFullName">Full attribute name</param>
		/// <param name="propertyName">Full Property name</param>
		public override void OnAttributePropertyChanged(string attributeFullName, string propertyName)
		{
			// The base runs even during initialization; only the layout and repaint are deferred.
			base.OnAttributePropertyChanged (attributeFullName, propertyName);

			// If we are initializing just return
			if (isInitializing || this.IsSuspended)
			{
				return;
			}
			// First layout and then invalidate	
			base.PerformLayout(null, null);
			
			// Refresh
			this.Invalidate(true);
		} 

		/// <summary>
		/// Returns the element bounds.
		/// </summary>
		public override System.Drawing.Rectangle ElementBounds
		{
			get
			{
				// Hosted elements are laid out inside the padded display rectangle rather than the
				// full client area.
				return this.DisplayRectangle;
			}
		}
		/// <summary>
		/// Calculates the display rectangle.
		/// </summary>
		public override System.Drawing.Rectangle DisplayRectangle
		{
			get
			{
				// Get client rectangle
				System.Drawing.Rectangle rect = this.GetRenderRect();

				int nTop		= clientPadding.Top;
				int nLeft		= clientPadding.Left;
				int nBottom		= clientPadding.Bottom;
				int nRight		= clientPadding.Right;
			
				// Apply insets			
				rect.X		+= nLeft;
				// With a 100-pixel render width and left and right padding of 10, the result is X
				// = 10 and Width = 80; padding wider than the control gives a negative width.
				rect.Width	-= nLeft + nRight;
				rect.Y		+= nTop;
				rect.Height	-= nTop + nBottom;

				return rect;
			}
		}
		/// <summary>
		/// Overridden to auto-layout the decorator.
		/// </summary>
		/// <returns>A System.Drawing.Size object representing the
		/// preferred size of the decorator.</returns>
		public override System.Drawing.Size CalculatePreferredSize()
		{
			// Padding is added to the base size so the content keeps its size inside the insets.
			System.Drawing.Size sz = base.CalculatePreferredSize();

			int nTop		= clientPadding.Top;
			int nLeft		= clientPadding.Left;
			int nBottom		= clientPadding.Bottom;
			int nRight		= clientPadding.Right;
			
			// Apply insets
			sz.Width		+= nLeft + nRight;
			sz.Height		+= nTop + nBottom;

			return sz;
		}
		/// <summary>
		/// Called before actually painting.
		/// </summary>
		/// <param name="g">The graphis object to draw with.</param>
		protected virtual void BeginPaint(System.Drawing.Graphics g)
		{			
			// Computed on every paint, so size and stroke changes need no cached state.
			renderRect = this.GetRenderRect();
			renderPath = this.GetRenderPath();

		}
		/// <summary>
		/// Called after actually painting.
		/// </summary>
		protected virtual void EndPaint()
		{
			// Clear render elements
			renderRect = System.Drawing.Rectangle.Empty;
			// The path is owned by this paint pass and disposed here; GetRenderPath must return a
			// new path each time.
			if (renderPath != null)
			{
				renderPath.Dispose();
			}
			renderPath = null;
		}
		/// <summary>
		/// Does the actual painting.
		/// </summary>
		/// <param name="g">The graphis object to draw with.</param>
		protected virtual void DoPaint(Graphics g)
		{			
		}
		/// <summary>
		/// Returns a rectangle to be used in rendering.
		/// </summary>
		/// <returns></returns>
		protected virtual Rectangle GetRenderRect()
		{
			// One pixel is taken off width and height so a one-pixel pen on the right and bottom
			// edges stays inside the client area.
			Rectangle rect = base.ClientRectangle;
			rect.Width --;
			rect.Height --;

			return rect;
		}
		/// <summary>
		/// Returns a path to be used in rendering. By default this method returns null.
		/// </summary>
		/// <returns></returns>
		protected virtual GraphicsPath GetRenderPath()
		{
			return null;
		}
		/// <summary>
		/// Called by the scrollers when they change.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnLayoutPropertyChanged(object sender, NPropertyChangedEventArgs e)
		{
			// During initialization changes are batched and EndInit performs the layout.
			if  (isInitializing)
			{
				return;
			}

			base.PerformLayout();
			this.Invalidate(true);
		}
		/// <summary>
		/// Updates properties to match the settings of the specified NPalette.
		/// </summary>
		/// <param name="palette">The NPalette containing the new color settings.</param>
		protected virtual void UpdateFromPalette(NPalette palette)
		{
			// Supress event firing
			m_Palette.m_OverallChange++;

			// Update
			if (palette != null)
			{
				// With a null palette nothing is copied, but overrides still refresh derived
				// colours from the current m_Palette.
				m_Palette.Copy(palette);
			}

			// Resume 
			m_Palette.m_OverallChange--;
		}
	    
		/// <summary>
		/// Override to perform custom layout.
		/// </summary>
		protected virtual void DoCustomLayout()
		{
			// EndInit calls this after the base layout; overrides should keep LayoutElement or
			// call the base.
			this.LayoutElement();
		}
		/// <summary>
		/// Implementation of NObject.InitializeDefault.
		/// </summary>
		protected override void InitializeDefault()
		{
			base.InitializeDefault(); 

			// Insets and rounded borders depend on the size, so the whole control must repaint on
			// resize.
			this.ResizeRedraw	= true;

			// Graphics options
			clientPadding								= new NPadding();
			clientPadding.UpdateReferences(this);
			clientPadding.PropertyChanged				+= this.OnLayoutPropertyChanged;

			graphicsOptions			= new NGraphicsOptions();
			graphicsOptions.UpdateReferences(this);

			// Init the Palette
            m_Palette = new NUIPalette();
            // Any change to the palette reapplies it to this control and its children.
            m_Palette.PaletteChanged += this.OnPaletteChanged;			
		}
		/// <summary>
		/// Implementation of Control.OnPaintBackground.
		/// </summary>
		/// <param name="e">A PaintEventArgs that contains information about 
		/// the control to paint.</param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// First call the base
			base.OnPaintBackground(e);

			// Check for suspended drawing
			if (this.IsSuspended)
			{
				return;
			}
			// Get graphics
			Graphics g = e.Graphics;
			graphicsOptions.Apply(g);

			// Allow inherited classes to always calculate the render element, but only 
			// render if the display rectangle is not empty
			this.BeginPaint(g);

			// BeginPaint and EndPaint always run as a pair so the path is disposed even when
			// nothing is drawn.
			if (renderRect.Width > 0 && renderRect.Height > 0)
			{
				this.DoPaint(g);
			}

			// Clear the render elements
			this.EndPaint();
		}
		/// <summary>
		/// Overridden to update the container of the new control
		/// with the current palette.
		/// </summary>
		/// <param name="e">A ControlEventArgs that contains information about
		/// the new control.</param>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			// Call the base
			base.OnControlAdded (e);

			// Call interface based update
			NUIManager.ApplyPalette(e.Control, m_Palette, false);
		}

		/// <summary>
		/// Called when the Palette is changed.
		/// </summary>
		/// <param name="Palette">The Palette that has changed.</param>
		/// <param name="e">A PaletteChangeEventArgs containing information about the event.</param>
		protected virtual void OnPaletteChanged(NPalette Palette, PaletteChangeEventArgs e)
		{
			// Passing null reapplies the already changed palette without copying it onto itself.
			this.ApplyPalette(null);
		}
		#endregion

		#region Protected Members

		/// <summary>
		/// Never null once InitializeDefault has run; Palette rejects null.
		/// </summary>
		internal NPalette					m_Palette;
		internal bool						isInitializing;
		internal Rectangle					renderRect;
		internal GraphicsPath				renderPath;

		internal NPadding					clientPadding;
		internal NGraphicsOptions			graphicsOptions;
		
		#endregion

    }
}
