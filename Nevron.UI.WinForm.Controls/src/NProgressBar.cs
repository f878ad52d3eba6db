/*
 * A custom-painted progress bar control keeps its range, position, step, orientation, style,
 * segments and text in a separate NProgressBarProperties object, and takes its drawing and colors
 * from an NProgressBarRenderer and that renderer's NPalette. Each change to the properties object
 * raises PropertyChanged. The control handles it by swapping width and height on an orientation
 * change and then repainting. Palette changes flow through PaletteChanged into ApplyPalette, which
 * derives a chunk color, updates the border and repaints. Painting is split: OnPaintBackground
 * updates RenderInfo and draws background and border, then OnPaint draws the progress from that
 * same RenderInfo.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using Nevron.UI;
using System.Runtime.Serialization;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Represents a contol used to indicates the progress of an operation.
	/// </summary>
	[ToolboxBitmap(typeof(Nevron.UI.WinForm.Controls.NProgressBar), "Resources.ToolboxBitmaps.NProgressBar.bmp")]
	[Designer(typeof(NButtonDesigner)), LicenseProvider(typeof(NLicenseProvider))]	
	public partial class NProgressBar : System.Windows.Forms.Control, 
								INRendererProvider, 
								INPaletteProvider,
								INControlBorderProvider
	{
		#region Constructors
		/// <summary>
		/// Constructs a default NProgressBar.
		/// </summary>
		public NProgressBar()
		{
			NUIManager.ValidateLicense(this.GetType(), EditionType.NetworkNodeLocked);

			// User painting, painting only during WM_PAINT and double buffering together let
			// OnPaintBackground and OnPaint draw into one buffered pass. ResizeRedraw repaints the
			// whole control whenever its size changes.
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			// The properties object is created before the renderer and the border. Its
			// PropertyChanged handler is what turns each property change into a repaint.
			// CreatePropertiesCore is virtual, so a derived control can supply its own properties
			// type.
			m_Properties = this.CreatePropertiesCore();
			m_Properties.PropertyChanged += new PropertyChangedEventHandler(this.OnPropertiesPropertyChanged);

			// initialize the renderer
			m_Renderer = this.CreateRendererCore();
			// The renderer's palette is subscribed here. The Renderer and Palette setters move
			// this subscription whenever they swap objects.
			m_Renderer.m_Palette.PaletteChanged += new PaletteChangeEventHandler(this.OnPaletteChanged);

			// create ControlBorder manager
			ControlBorder = new NControlBorder(this);

			// RenderInfo is filled by UpdateRenderInfo at paint time. The border created just
			// above must already exist when ApplyPalette runs below, because ApplyPalette calls
			// Border.Update.
			RenderInfo = new NProgressBarRenderInfo();
			
			// set palette
			this.ApplyPalette(null);
		}
		#endregion
		#region IDisposable
		/// <summary>
		/// Dispose resources here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Sets this control's own IsDisposed field, which hides Control.IsDisposed, before the
			// renderer and properties are released. When disposing is false, only the flag is set.
			IsDisposed = true;

			if(disposing)
			{
				if(m_Renderer != null)
					m_Renderer.Dispose();
				if(m_Properties != null)
					m_Properties.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion
		#region Base class overrides
			#region OnPaintBackground
		/// <summary>
		/// Runs ahead of OnPaint in each paint pass. It recomputes RenderInfo first, so the
		/// background, the border and the progress drawn later in OnPaint all share the same
		/// freshly updated RenderInfo.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			this.UpdateRenderInfo();
			Graphics g = e.Graphics;

			m_Renderer.DrawBackground(g, RenderInfo);
			m_Renderer.DrawBorder(g, RenderInfo);			
		}
			#endregion
			#region OnPaint
		/// <summary>
		/// Draws only the progress. It does not update RenderInfo itself and relies on
		/// OnPaintBackground having done so earlier in the same pass.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			m_Renderer.DrawProgress(e.Graphics, RenderInfo);
		}
			#endregion
			#region SetBoundsCore / MinimumSize
		/// <summary>
		/// Clamps every requested size to MinimumSize before passing it on. With a border width of
		/// 2, a request of 100 x 3 becomes 100 x 6.
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height,BoundsSpecified specified)
		{
			// never go below the minimum size
			System.Drawing.Size size = this.MinimumSize;
			width  = Math.Max(width, size.Width);
			height = Math.Max(height, size.Height);

			base.SetBoundsCore(x, y, width, height, specified);				
		}
			#region MinimumSize
		/// <summary>
		/// Gets or sets minimum NProgressBar size.
		/// 
		/// This property is overloaded to return the
		/// minimum size of the control.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Drawing.Size MinimumSize
		{
			// The minimum is the border on both sides plus one pixel each way. A border width of 2
			// gives 6 x 6, and while there is no border yet (BorderWidth 0) the minimum is 2 x 2.
			get
			{
				// Get the border width
				int borderWidth = this.BorderWidth;

				return new System.Drawing.Size(2 * borderWidth + 2, 2 * borderWidth + 2);
			}
			// Assignments are ignored, because the getter computes the minimum from the border
			// width.
			set
			{
			}
		}
			#endregion
		#endregion
			#region DefaultSize
		protected override System.Drawing.Size DefaultSize
		{
			get
			{
				Size retSize = Size.Empty;

				// m_Properties can still be null here when DefaultSize is read before the
				// constructor body runs, as the base Control constructor does. In that case the
				// horizontal default is returned.
				if (m_Properties == null)					
					return new Size(160, 24);		
	
				// Horizontal bars default to 160 x 24 and vertical ones to the turned size, 24 x
				// 160. Any other enum value falls through and yields Size.Empty.
				switch (m_Properties.m_Orientation)
				{
					case Orientation.Horizontal:
						retSize = new Size(160, 24);
						break;
					case Orientation.Vertical:
						retSize = new Size(24,160);
						break;					
				}

				return retSize;
			}
		}

			#endregion
		#endregion
		#region Virtual Methods
		/// <summary>
		/// Should create a NProgressBarRenderer used for rendering the progress bar.
		/// </summary>
		protected virtual NProgressBarRenderer CreateRendererCore()
		{
			return new NProgressBarRenderer();
		}
		/// <summary>
		/// Creates an NProgressBarProprties used to initialize the progress bar.
		/// </summary>
		protected virtual NProgressBarProperties CreatePropertiesCore()	
		{
			return new NProgressBarProperties();
		}
		/// <summary>
		/// Called when the progress displayed by the NProgressBAr changes.
		/// </summary>
		protected virtual void UpdateProgress()
		{
			// Refresh invalidates and repaints immediately, so each progress change is drawn
			// synchronously.
			this.Refresh();
		}
		/// <summary>
		/// Called by the m_Properties when a property changes.
		/// </summary>
		protected virtual void OnPropertiesPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Handle orientation
			if(e.PropertyName == "Orientation")
			{
				// Turning the bar swaps width and height, so a 160 x 24 horizontal bar becomes 24
				// x 160. The new orientation is already stored when this runs. Only the exact name
				// "Orientation" triggers the swap; every other name just repaints.
				this.Size = new Size(this.Height, this.Width);
			}

			this.UpdateProgress();
		}
		/// <summary>
		/// Advances the current position of the NProgressBar by the amount of the Step property.
		/// </summary>
		public virtual void PerformStep()
		{
			// Uses the raw step field, so a negative Step moves the bar backwards.
			this.Increment(m_Properties.StepValue);
		}
		/// <summary>
		/// Advances the current position of the NProgressBar by the specified amount.
		/// </summary>
		public virtual void Increment(int value)
		{
			// Writes the field directly, bypassing the Value setter's range check and its
			// PropertyChanged event, then clamps the result into MinimumValue..MaximumValue. For
			// example, with range 0..100 and value 95, an increment of 10 gives 105, clamped to
			// 100, and an increment of -200 gives -105, clamped to 0. Because no event fires,
			// UpdateProgress repaints explicitly.
			m_Properties.CurrentValue += value;

			if(m_Properties.CurrentValue < m_Properties.MinimumValue)
				m_Properties.CurrentValue = m_Properties.MinimumValue;
			if(m_Properties.CurrentValue > m_Properties.MaximumValue)
				m_Properties.CurrentValue = m_Properties.MaximumValue;

			this.UpdateProgress();
		}
		#endregion
		#region Properties
			#region m_Properties

		/// <summary>
		/// Internal, so other code in the assembly reads and writes its fields directly rather than
		/// through the validating public setters.
		/// </summary>
		internal NProgressBarProperties m_Properties;
		/// <summary>
		/// Gets or sets the common NProgressBar properties.
		/// </summary>
		[Category("Nevron.ProgressBar")]
		[Description("Gets or sets the common NProgressBar properties.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NProgressBarProperties Properties
		{
			get
			{
				return m_Properties;
			}
			set
			{
				// Assigning the same instance does nothing, and null throws ArgumentException. The
				// previous instance is disposed, which releases its event list, and the new one is
				// subscribed so that its changes repaint this control.
				if(m_Properties == value)
					return;

				if(value == null)
					throw new ArgumentException("You may not set null as NProgressBarProperties.");

				if(m_Properties != null)
					m_Properties.Dispose();

				m_Properties = value;
				m_Properties.PropertyChanged += new PropertyChangedEventHandler(OnPropertiesPropertyChanged);
			}
		}
		/// <summary>
		/// Determines whether the Properties property should be serialized.
		/// </summary>
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeProperties()
		{
			// Whether the designer writes the properties object is decided by
			// NUISystem.ShouldSerializeObject.
			return NUISystem.ShouldSerializeObject(m_Properties);
		}
		#endregion
		#region m_Renderer
		internal NProgressBarRenderer m_Renderer;
		/// <summary>
		/// Gets or sets the Renderer of the control.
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
				// Any value that is not an NProgressBarRenderer is rejected, null included,
				// because the is test fails for null.
				if(!(value is NProgressBarRenderer))
				{
					throw new ArgumentException("You may assign only a valid NProgressBarRenderer to a NProgressBar.");
				}

				// The new renderer takes over the current palette's contents and its l1lllI11
				// value, which PaletteInheritance exposes, so swapping renderers keeps the look.
				// The PaletteChanged subscription then moves from the old palette to the new one.
				value.m_Palette.Copy(m_Renderer.m_Palette);
				value.m_Palette.l1lllI11 = m_Renderer.m_Palette.l1lllI11;

				m_Renderer.m_Palette.PaletteChanged -= new PaletteChangeEventHandler(this.OnPaletteChanged);
				m_Renderer = value as NProgressBarRenderer;
				m_Renderer.m_Palette.PaletteChanged += new PaletteChangeEventHandler(this.OnPaletteChanged);

				this.Refresh();
			}
		}
		#endregion
		#region INPaletteProvider Members
			#region Palette
		/// <summary>
		/// Gets the Palette attached to this NProgressBar.
		/// </summary>
		[Category("Nevron.PaletteProvider")]
		[Description("Gets or sets the NPalette used to render the control.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NPalette Palette
		{
			get
			{
				return m_Renderer.m_Palette;
			}
			set
			{
			
				// Null is rejected. The incoming palette takes the old palette's l1lllI11 value,
				// and the PaletteChanged handler is moved so that only the active palette notifies
				// this control.
				if(value == null)
					throw new ArgumentException("You may not assign null as Palette.");
						
				// Copy Inheritance
				if(m_Renderer.m_Palette != null)
				{
					value.l1lllI11 = m_Renderer.m_Palette.l1lllI11;
					m_Renderer.m_Palette.PaletteChanged -= new PaletteChangeEventHandler(this.OnPaletteChanged);
				}

				m_Renderer.m_Palette = value;
				m_Renderer.m_Palette.PaletteChanged += new PaletteChangeEventHandler(this.OnPaletteChanged);

				// ApplyPalette refreshes the control.
				this.ApplyPalette(null);
			}
		}
		/// <summary>
		/// Determines whether the Palette property should be serialized.
		/// </summary>
		[NObfuscatorVisible(false)]
		private bool ShouldSerializePalette()
		{
			return m_Renderer.m_Palette.ShouldSerialize();
		}
			#endregion
			#region PaletteInheritance
		/// <summary>
		/// Gets or sets a value which Palette value will be applied on a higher level
		/// Palette change.
		/// </summary>
		[Category("Nevron.PaletteProvider")]
		[Description("Gets or sets a value which Palette value will be applied on a higher level Palette change."), DefaultValue(PaletteInheritance.All)]
		public PaletteInheritance PaletteInheritance
		{
			get
			{
				// The value is stored on the palette itself as l1lllI11. That is why the Renderer
				// and Palette setters copy it to replacement palettes.
				return m_Renderer.m_Palette.l1lllI11;
			}
			set
			{
				m_Renderer.m_Palette.l1lllI11 = value;
			}
		}
		#endregion
		#region ApplyPalette
		/// <summary>
		/// With a palette argument, its contents are first copied into the renderer's palette; with
		/// null, the current palette is reapplied unchanged. In both cases a chunk color is derived
		/// by blending the m_Control color with the l1lll1II color at factor 0.5 and stored as the
		/// DefaultColor of lIIIl1llI. The border is then updated and the control repainted.
		/// </summary>
		public void ApplyPalette(NPalette palette)
		{
			if(palette != null)
				m_Renderer.m_Palette.Copy(palette);

			Color baseColor = m_Renderer.m_Palette.m_ColorTable.m_Control.Color;
			Color progressColor = m_Renderer.m_Palette.m_ColorTable.l1lll1II.Color;

			Color progressChunkColor = NColorHelper.InterpolateColors(baseColor, progressColor, 0.5f); ;

			m_Renderer.m_Palette.m_ColorTable.lIIIl1llI.DefaultColor = progressChunkColor;

			// Border.Update runs before Refresh so that the repaint uses the border's new state.
			this.Border.Update();

			this.Refresh();
		}
		#endregion
		#endregion
		#endregion
		#region INRendererProvider Members
		#endregion
		#region INControlBorderProvider Members
			#region Border
		/// <summary>
		/// Exposed read-only through Border. BorderWidth allows for it being null, which is the
		/// case if sizing runs before the constructor assigns it.
		/// </summary>
		internal NControlBorder ControlBorder;
		/// <summary>
		/// Gets the NControlBorder responsible for the border around the control.
		/// </summary>
		[Category("Nevron.ProgressBar")]
		[Description("Gets the NControlBorder object that manages the border around the control.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NControlBorder Border
		{
			get
			{
				return ControlBorder;
			}
		}
		/// <summary>
		/// Determines whether the Border property should be serialized.
		/// </summary>
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeBorder()
		{
			return NUISystem.ShouldSerializeObject(ControlBorder);
		}
			#endregion
			#region DefaultBorderStyle
		/// <summary>
		/// Gets the default border style.
		/// </summary>
		[Browsable(false)]
		public BorderStyle3D DefaultBorderStyle
		{
			get
			{
				// When the palette's l1llll1I equals ColorScheme.WindowsDefault, the l1IIIII1l
				// flag chooses Flat over Lowered. Every other scheme gives Raised.
				if(m_Renderer.m_Palette.l1llll1I == ColorScheme.WindowsDefault)
					return m_Renderer.m_Palette.l1IIIII1l ? BorderStyle3D.Flat : BorderStyle3D.Lowered;
				else
					return BorderStyle3D.Raised;
			}
		}
			#endregion
			#region DefaultBaseBorderColor
		/// <summary>
		/// Gets the default base border color.
		/// </summary>
		[Browsable(false)]
		public Color DefaultBaseBorderColor
		{
			get
			{
				// The border's own l1Il1Ill style is used unless it is None, in which case
				// DefaultBorderStyle decides. Raised selects the lIIlIlIll color; any other style,
				// including a Flat or Lowered default, selects the m_Control color.
				BorderStyle3D borderStyle = this.ControlBorder.l1Il1Ill;
				
				if(borderStyle == BorderStyle3D.None)
					borderStyle = this.DefaultBorderStyle;
				
				switch(borderStyle)
				{
					case BorderStyle3D.Raised :
						return this.m_Renderer.m_Palette.m_ColorTable.lIIlIlIll.Color;
					default :
						return this.m_Renderer.m_Palette.m_ColorTable.m_Control.Color;
				}
			}
		}
			#endregion
			#region IsBorderHot
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsBorderHot
		{
			get
			{
				// Returns false regardless of the mouse state.
				return false;
			}
		}
			#endregion
			#region BorderWidth
		/// <summary>
		/// Gets the border width for the NProgressBar.
		/// </summary>
		[Browsable(false)]
		public int BorderWidth
		{
			get
			{
				// Returns 0 while ControlBorder is still null, which keeps MinimumSize and
				// SetBoundsCore usable if sizing happens during construction.
				return (ControlBorder == null) ? 0 : this.ControlBorder.BorderWidth;
			}
		}
			#endregion
		#region UpdateBorder
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void UpdateBorder()
		{
			// A border update needs nothing here but a repaint.
			this.Refresh();
		}
		#endregion
		#endregion
		#region Event Handlers
		/// <summary>
		/// Check if the Palette has changed at a higher level
		/// </summary>
		private void OnPaletteChanged(NPalette Palette, PaletteChangeEventArgs e)
		{
			// Apply Palette
			this.ApplyPalette(null);
		}
		#endregion
		#region Hidden Properties
			#region BackColor
		/// <summary>
		/// BackColor and ForeColor keep their base behavior but are hidden from the designer and
		/// the editor. Their ShouldSerialize methods return false, so neither is written to
		/// designer code.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override Color BackColor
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
		#endregion
			#region ForeColor
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override Color ForeColor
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
		#endregion
			#region ShouldSerializeXXX
			/// <summary>
			/// Determines whether the BackColor property should be serialized.
			/// </summary>
			[NObfuscatorVisible(false)]
			private bool ShouldSerializeBackColor()
			{
				return false;
			}
			/// <summary>
			/// Determines whether the ForeColor property should be serialized.
			/// </summary>
			[NObfuscatorVisible(false)]
			private bool ShouldSerializeForeColor()
			{
				return false;
			}
			#endregion
		#endregion
		#region Fields
		/// <summary>
		/// Filled by UpdateRenderInfo in OnPaintBackground and passed to the renderer in both paint
		/// overrides.
		/// </summary>
		internal NProgressBarRenderInfo RenderInfo;
		/// <summary>
		/// Hides Control.IsDisposed with new. Dispose sets it before releasing the renderer and
		/// properties.
		/// </summary>
		internal new bool IsDisposed;
		#endregion
	}

	#region NProgressBarProperties
	/// <summary>
	/// Represents the common NProgressBar properties.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class NProgressBarProperties : IDisposable, ISerializable
	{
		#region Fields
		/// <summary>
		/// The backing fields are internal. NProgressBar.Increment and the deserialization
		/// constructor write them directly, skipping the range checks and PropertyChanged
		/// notifications of the public setters.
		/// </summary>
		internal System.Windows.Forms.Orientation m_Orientation;
		internal ProgressBarStyle m_Style;
		internal int MinimumValue;
		internal int MaximumValue;
		internal int StepValue;
		internal int CurrentValue;
		internal int SegmentStepSize;
		internal bool SegmentsEnabled;
		internal bool TextVisible;
		internal string m_sText;
		#region Events
		/// <summary>
		/// Not serialized, so both constructors create the list; deserialization does not run the
		/// parameterless constructor.
		/// </summary>
		[NonSerialized]
		private System.ComponentModel.EventHandlerList m_Events;
		/// <summary>
		/// Lets Dispose return early on repeated calls. It is not serialized.
		/// </summary>
		[NonSerialized]
		internal bool IsDisposed;
		#endregion
		#endregion
		#region Construction and Destruction
		/// <summary>
		/// The event list is created before anything can subscribe. The numeric, enum and bool
		/// defaults set here match the DefaultValue attributes on the public properties.
		/// </summary>
		public NProgressBarProperties()
		{
			m_Events = new System.ComponentModel.EventHandlerList();

			this.m_Orientation = Orientation.Horizontal;
			this.m_Style = ProgressBarStyle.Solid;
			this.SegmentsEnabled = false;
			this.TextVisible = false;
			this.m_sText = "";
			this.MinimumValue = 0;
			this.MaximumValue = 100;
			this.CurrentValue = 0;
			this.StepValue = 1;
			this.SegmentStepSize = 20;
		}
		/// <summary>
		/// The finalizer reaches only Dispose(false), which sets IsDisposed without touching the
		/// event list.
		/// </summary>
		~NProgressBarProperties()
		{
			this.Dispose(false);
		}
		#endregion
		#region Properties
			#region Properties

			#region MinimumProperty
		/// <summary>
		/// Gets or sets the minimum value of the range.
		/// </summary>
		[Category("Nevron.ProgressBarProperties")]
		[Description("Gets or sets the minimum value of the range."), DefaultValue(0)]
		public int Minimum
		{
			get
			{
				return this.MinimumValue;
			}
			set
			{
				// Negative minimums throw. Raising the minimum above Maximum drags Maximum up with
				// it, and Value is pulled up to stay in range: with 0..100 at 10, setting Minimum
				// to 150 gives 150..150 at 150. Only the "Minimum" event is raised, even when
				// Maximum and Value also changed.
				if(value < 0)
					throw new ArgumentException("The minimum is 0.");
				if(this.MinimumValue == value)
					return;

				// Adjust Maximum
				if(this.MaximumValue < value)
					this.MaximumValue = value;

				this.MinimumValue = value;
				// Adjust Value
				if(this.CurrentValue < this.MinimumValue)
					this.CurrentValue = this.MinimumValue;

				this.OnPropertyChanged("Minimum");
			}
		}
			#endregion
			#region MaximumProperty
		/// <summary>
		/// Gets or sets the maximum value of the range.
		/// </summary>
		[Category("Nevron.ProgressBarProperties")]
		[Description("Gets or sets the maximum value of the range."), DefaultValue(100)]
		public int Maximum
		{
			get
			{
				return this.MaximumValue;
			}
			set
			{
				// Lowering the maximum below Minimum drags Minimum down, and Value is pulled down
				// to stay in range: with 20..100 at 80, setting Maximum to 10 gives 10..10 at 10.
				// Only the "Maximum" event is raised.
				if(this.MaximumValue == value)
					return;

				// Adjust Minimum
				if(this.MinimumValue > value)
					this.MinimumValue = value;

				this.MaximumValue = value;
				// Adjust Value
				if(this.CurrentValue > this.MaximumValue)
					this.CurrentValue = this.MaximumValue;

				this.OnPropertyChanged("Maximum");
			}
		}
			#endregion
			#region ValueProperty
		/// <summary>
		/// Gets or sets the current position of the NProgressBar.
		/// </summary>
		[Category("Nevron.ProgressBarProperties")]
		[Description("Gets or sets the current position of the NProgressBar."), DefaultValue(0)]
		public int Value
		{
			get
			{
				return this.CurrentValue;
			}
			set
			{
				// An unchanged value returns before the range check. Any other value outside
				// Minimum..Maximum throws rather than being clamped, unlike
				// NProgressBar.Increment.
				if(this.CurrentValue == value)
					return;

				if(value < this.MinimumValue || value > this.MaximumValue)
					throw new ArgumentException("The specified value must be within the minimum and maximum range.");

				this.CurrentValue = value;

				this.OnPropertyChanged("Value");
			}
		}
			#endregion
			#region StepProperty
		/// <summary>
		/// Gets or sets the amount with which to increase the position of the NProgressBar due to
		/// a call PerformStep() method.
		/// </summary>
		[Category("Nevron.ProgressBarProperties")]
		[Description("Gets or sets the amount with which to increase the position of the NProgressBar due to a call PerformStep() method."), DefaultValue(1)]
		public int Step
		{
			get
			{
				return this.StepValue;
			}
			set
			{
				// Step has no validation, so a zero or negative step is accepted; PerformStep then
				// leaves the value unchanged or moves it down.
				if(this.StepValue == value)
					return;

				this.StepValue = value;

				this.OnPropertyChanged("Step");
			}
		}
			#endregion
			#region SegmentedStepProperty
		/// <summary>
		/// Gets or sets the width of a single segment(works if NProgressBar.Style == ProgressBarStyle.Segments).
		/// </summary>
		[Category("Nevron.ProgressBarProperties")]
		[Description("Gets or sets the width of a single segment(works if NProgressBar.Style == ProgressBarStyle.Segments)."), DefaultValue(20)]
		public int SegmentStep
		{
			get
			{
				return this.SegmentStepSize;
			}
			set
			{
				if(this.SegmentStepSize == value)
					return;

				// Widths below 4 throw. An unchanged value returns before this check.
				if(value < 4)
					throw new ArgumentException("Minimum segment step is 4.");

				this.SegmentStepSize = value;	

				this.OnPropertyChanged("Segmentstep");
			}
		}
			#endregion
		#endregion
		#region General
			#region OrientationProperty
		[Category("Nevron.ProgressBarProperties")]
		[Description("Gets or sets the orientation of the NProgressBar."), DefaultValue(Orientation.Horizontal)]
		public Orientation Orientation
		{
			get
			{
				return this.m_Orientation;
			}
			set
			{
				// Raising "Orientation" makes the owning NProgressBar swap its width and height.
				if(this.m_Orientation == value)
					return;

				this.m_Orientation = value;			
				this.OnPropertyChanged("Orientation");			
			}
		}
			#endregion
			#region StyleProperty
		[Category("Nevron.ProgressBarProperties")]
		[Description("Gets or sets the style of the NProgressBar."),DefaultValue(ProgressBarStyle.Solid)]
		public ProgressBarStyle Style
		{
			get
			{
				return m_Style;
			}
			set
			{
				if(this.m_Style == value)
					return;

				this.m_Style = value;
				this.OnPropertyChanged("Style");
			}	
		}
			#endregion
			#region SegmentedProperty
		[Category("Nevron.ProgressBarProperties")]
		[Description("Gets or sets a value indicating whether the NProgressBar will segmented."), DefaultValue(false)]
		public bool Segments
		{
			get
			{
				return SegmentsEnabled;
			}
			set
			{
				if(this.SegmentsEnabled == value)
					return;

				this.SegmentsEnabled = value;
				this.OnPropertyChanged("Segments");
			}
		}
			#endregion
			#region PaintTextProperty
		[Category("Nevron.ProgressBarProperties")]
		[Description("Gets or sets a value whether the NProgressBar will display text."), DefaultValue(false)]
		public bool ShowText
		{
			get
			{
				return TextVisible;
			}
			set
			{
				if(this.TextVisible == value)
					return;

				this.TextVisible = value;
				this.OnPropertyChanged("ShowText");
			}
		}
		#endregion
			#region TextProperty
		[Category("Nevron.ProgressBarProperties")]
		[Description("Gets or sets the text to be displayed by the NProgressBar. If null and ShowText is true the NProgressBar will display the percentage of ist progress."), DefaultValue(false)]
		public string Text
		{
			get
			{
				return m_sText;
			}
			set
			{
				// Unlike the other setters, there is no equality check, so assigning the same text
				// still raises "Text" and triggers a repaint.
				m_sText = value;
				this.OnPropertyChanged("Text");
			}
		}
			#endregion
		#endregion
		#region PropertyChanged
		/// <summary>
		/// Handlers are stored in the EventHandlerList under the static EventPropertyChanged key
		/// instead of in a delegate field.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				m_Events.AddHandler(EventPropertyChanged, value);
			}
			remove
			{
				m_Events.RemoveHandler(EventPropertyChanged, value);
			}
		}
		#endregion
		#endregion
		#region Methods
			#region Copy
		public void Copy(NProgressBarProperties props)
		{
			// Field copying is delegated to NUISystem.CopyFields, with props passed first and this
			// instance second.
			NUISystem.CopyFields(props, this);
		}
			#endregion
			#region GetObjectData
		/// <summary>
		/// Writes ten values under fixed string keys, with the enums stored as ints. These keys
		/// must match the ones read by the deserialization constructor.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// segments
			info.AddValue("segments", this.SegmentsEnabled);
			// maximum
			info.AddValue("maximum", this.MaximumValue);
			// minimum
			info.AddValue("minimum", this.MinimumValue);
			// step
			info.AddValue("segmentStep", this.SegmentStepSize);
			// step
			info.AddValue("step", this.StepValue);
			// value
			info.AddValue("value", this.CurrentValue);
			// orientation
			info.AddValue("orientation", (int)this.m_Orientation);
			// style
			info.AddValue("style", (int)this.m_Style);
			// text
			info.AddValue("text", this.m_sText);
			// show tet
			info.AddValue("showText", this.TextVisible);
		}
			#endregion
			#region ToString
		public override string ToString()
		{
			return "ProgressBar Properties";
		}
			#endregion
		#endregion
		#region OnXXX
			#region OnPropertyChanged
		protected virtual void OnPropertyChanged(string propName)
		{
			// With no subscribers, the lookup yields null and nothing is raised.
			System.ComponentModel.PropertyChangedEventHandler handler = m_Events[EventPropertyChanged] as PropertyChangedEventHandler;
			if(handler == null)
				return;

			handler(this, new PropertyChangedEventArgs(propName));
		}
			#endregion
		#endregion
		#region Construction and destruction.
			#region IDisposable
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);	
		}
		protected virtual void Dispose(bool disposing)
		{
			// Repeated calls return early. Only the event list is released, and only on the
			// disposing path.
			if (IsDisposed)
				return;

			if (disposing)
			{
				if (m_Events != null)
					m_Events.Dispose();
			}
			IsDisposed = true;
		}
			#endregion
			#region Deserialization Constructor
		/// <summary>
		/// The formatter uses this constructor instead of the parameterless one, so no defaults are
		/// set. The event list is created first so subscriptions work afterwards. Fields are read
		/// in order and any exception is swallowed, so every field after a missing key keeps its
		/// zero, false or null value. For example, a stream without "value" leaves CurrentValue at
		/// 0 and orientation, style, text and showText unread.
		/// </summary>
		protected NProgressBarProperties(SerializationInfo info, StreamingContext context)
		{
			m_Events = new System.ComponentModel.EventHandlerList();
			try
			{
				// segments
				this.SegmentsEnabled = info.GetBoolean("segments");
				// maximum
				this.MaximumValue = info.GetInt32("maximum");
				// minimum
				this.MinimumValue = info.GetInt32("minimum");
				// segmentStep
				this.SegmentStepSize = info.GetInt32("segmentStep");
				// step
				this.StepValue = info.GetInt32("step");
				// value
				this.CurrentValue = info.GetInt32("value");
				// orientation
				this.m_Orientation = (Orientation)info.GetInt32("orientation");
				// style
				this.m_Style = (ProgressBarStyle)info.GetInt32("style");
				// text
				this.m_sText = info.GetString("text");
				// show text
				this.TextVisible = info.GetBoolean("showText");
			}
			catch{}
		}
			#endregion
		#endregion
		#region Events
		/// <summary>
		/// A single key object, shared by all instances, that identifies the PropertyChanged
		/// handlers in each instance's EventHandlerList.
		/// </summary>
		private static readonly object EventPropertyChanged;
		#endregion
		#region Static Constructor
		static NProgressBarProperties()
		{
			EventPropertyChanged = new object();
		}
		#endregion
	}
	#endregion
}
