/*
 * Two owner-drawn WinForms controls and the state object behind one of them. NAnimationSurface
 * serves an external image animator: reading its animation image renders its segmented image into
 * a bitmap the size of the client area, and the animator then reports start, each frame, and end
 * or break back to it. While animating, it paints the current frame in its background pass;
 * otherwise it paints the segmented image unless the last animation asked to hide it. NButton
 * keeps interaction state in an NButtonBaseInfo, which its mouse and key overrides drive and which
 * refreshes the button whenever the state changes. It hands all drawing to an NButtonRenderer and
 * sends non-client messages to an NControlBorder.
 */
using Nevron.Dom;
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.Utility;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	// Class NAnimationSurface
	[LicenseProvider(typeof(NLicenseProvider))]
	[ToolboxBitmap(typeof(NAnimationSurface), "Resources.ToolboxBitmaps.NAnimationSurface.bmp")]
	public class NAnimationSurface : NControl, Nevron.UI.INImageAnimationSurface
	{
		#region Constructors and Destructor

		/// <summary>
		/// The license is validated before anything else. ResizeRedraw makes a resize repaint the
		/// whole surface, because the segmented image is stretched over the client rectangle.
		/// </summary>
		public NAnimationSurface()
		{
			NUIManager.ValidateLicense(this.GetType(), EditionType.Nitro);
			
			this.SetStyle(ControlStyles.ResizeRedraw, true);

			m_Image = new NSegmentedImage();
			// Any property change on the segmented image reaches OnImageChanged and invalidates
			// the surface, so design-time edits show at once.
			m_Image.PropertyChanged += new PropertyChangedEventHandler(OnImageChanged);

			AnimationData = new NImageAnimationInfo();
		
			// Both flags live in this one vector. A fresh vector has every bit clear, so the
			// surface starts neither animating nor hidden.
			m_State = new BitVector32();
		}
		static NAnimationSurface()
		{
			// StateHide's mask is built from this mask, so the two flags take separate bits of the
			// same BitVector32.
			m_iStateAnimating = BitVector32.CreateMask();
			StateHide = BitVector32.CreateMask(m_iStateAnimating);
		}

		#endregion

		#region Properties

		[Description("Gets the object containing information about the animation process.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NImageAnimationInfo AnimationInfo
		{
			get
			{
				return AnimationData;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual Rectangle AnimationSurface
		{
			get
			{
				return ClientRectangle;
			}
		}
		/// <summary>
		/// Reads AnimationBitmap, which only a prior read of AnimationImage assigns, and
		/// OnAnimationEnded sets it back to null. Read it between those two points.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual Rectangle SourceRect
		{
			get
			{
				Size size = AnimationBitmap.Size;
				return new Rectangle(0, 0, size.Width, size.Height);
			}
		}
		/// <summary>
		/// Returns null when the segmented image has no image. Otherwise it renders the whole image
		/// stretched to the client size: a 120x40 client gives a 120x40 bitmap. That bitmap is kept
		/// in AnimationBitmap for SourceRect and disposed in OnAnimationEnded. Assigning this
		/// property has no effect.
		/// </summary>
		Image INImageAnimationSurface.AnimationImage
		{
			get
			{
				if(m_Image.Image == null)
					return null;
				
				Rectangle rect = ClientRectangle;
				
				// A 32bpp ARGB format keeps the transparent parts of the segmented image
				// transparent in the copy handed to the animator.
				Bitmap bitmap = new Bitmap(rect.Width, rect.Height, PixelFormat.Format32bppArgb);
				Graphics g = Graphics.FromImage(bitmap);

				m_Image.Paint(g, new Rectangle(0, 0, rect.Width, rect.Height), Nevron.UI.ImageSegment.All);
				g.Dispose();

				AnimationBitmap = bitmap;
				return AnimationBitmap;
			}
			set
			{ 
			}
		}

		#endregion
		
		#region Event Handling

		// Nevron.UI.INImageAnimationSurface Members
		void INImageAnimationSurface.OnAnimationStarted(Rectangle dest, Rectangle src)
		{
			// CurrentFrame is cleared, so the background pass draws nothing until the first step
			// supplies a frame.
			AnimationDestination = dest;
			AnimationSource = src;

			CurrentFrame = null;

			m_State[m_iStateAnimating] = true;
			// Hide is read only here, so changing AnimationData.Hide mid-animation takes effect at
			// the next start. The flag outlives the animation, since OnAnimationEnded leaves it
			// set.
			m_State[StateHide] = AnimationData.Hide;
			
			EventHandler handler = (EventHandler)Events[EVENT_ANIMATION_BEGIN];
			if(handler != null)
				handler(this, EventArgs.Empty);
		}
		void INImageAnimationSurface.OnAnimationStep(Image current, Rectangle dest, Rectangle src)
		{
			// The frame and rectangles come from the animator on every step and are consumed only
			// by OnPaintBackground.
			CurrentFrame = current;
			AnimationDestination = dest;
			AnimationSource = src;
			
			// Invalidate(false) leaves child controls alone. Update then paints synchronously, so
			// each frame is on screen before the animator moves on.
			this.Invalidate(false);
			
			this.Update();
		}
		void INImageAnimationSurface.OnAnimationEnded()
		{
			// Clearing the frame and the animating flag before invalidating makes the next paint
			// draw the static image, or nothing if the hide flag was set at start.
			CurrentFrame = null;
			AnimationDestination = Rectangle.Empty;
			AnimationSource = Rectangle.Empty;

			m_State[m_iStateAnimating] = false;
		
			// The bitmap created by the AnimationImage getter is owned here and released once the
			// animation is over.
			if(AnimationBitmap != null)
				AnimationBitmap.Dispose();
			
			AnimationBitmap = null;

			this.Invalidate(true);
			
			EventHandler handler = (EventHandler)Events[EVENT_ANIMATION_END];
			if(handler != null)
				handler(this, EventArgs.Empty);
		}
		/// <summary>
		/// A broken animation runs exactly the same cleanup as a normal end and also raises
		/// AnimationEnd; there is no separate event for it.
		/// </summary>
		void INImageAnimationSurface.OnAnimationBroken()
		{
			((INImageAnimationSurface)this).OnAnimationEnded();
		}
		/// <summary>
		/// Handlers are kept in the control's Events list under the static keys below, so no
		/// delegate field is needed per instance.
		/// </summary>
		public event EventHandler AnimationBegin
		{
			add { Events.AddHandler(EVENT_ANIMATION_BEGIN, value); }
			remove { Events.RemoveHandler(EVENT_ANIMATION_BEGIN, value); }
		}
		public event EventHandler AnimationEnd
		{
			add { Events.AddHandler(EVENT_ANIMATION_END, value); }
			remove { Events.RemoveHandler(EVENT_ANIMATION_END, value); }
		}

		// Control Members
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Drawing is done in the background pass after the base fill, so an animation frame
			// replaces only the background, not child controls.
			base.OnPaintBackground (e);
			Graphics g = e.Graphics;

			if(m_State[m_iStateAnimating])
			{
				// The frame's source rectangle is cut from the frame image in pixels and scaled
				// into the destination rectangle the animator reported.
				if(CurrentFrame != null)
					g.DrawImage(CurrentFrame, AnimationDestination, AnimationSource, GraphicsUnit.Pixel);
			}
			else if(!m_State[StateHide])
				m_Image.Paint(e.Graphics, ClientRectangle, Nevron.UI.ImageSegment.All);
		}
		private void OnImageChanged(object sender, PropertyChangedEventArgs e)
		{
			// Invalidate with no argument leaves child controls out.
			this.Invalidate();
		}

		#endregion

		#region Public Properties

		[Description("Gets or sets the segmented image to be used for animations.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NSegmentedImage Image
		{
			get
			{
				return m_Image;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool Animating
		{
			get
			{
				return m_State[m_iStateAnimating];
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override System.Drawing.Image BackgroundImage
		{
			// The getter always reports null, while the setter still stores the value in the base
			// control.
			get	
			{ 
				return null; 
			}
			set
			{ 
				base.BackgroundImage = value;
			}
		}

		#endregion

		#region Serialization

		protected virtual bool ShouldSerializeImage()
		{
			// Designer hook: the segmented image is written to designer code only when NUISystem
			// judges it worth serializing.
			return NUISystem.ShouldSerializeObject(m_Image);
		}

		#endregion

		#region Fields

		/// <summary>
		/// Created once in the constructor and never replaced; only its contents change.
		/// </summary>
		internal NSegmentedImage	m_Image;
		// Animation info
		internal NImageAnimationInfo	AnimationData;
		/// <summary>
		/// AnimationSource, AnimationDestination and CurrentFrame are meaningful only between
		/// OnAnimationStarted and OnAnimationEnded.
		/// </summary>
		[NonSerialized()]
		internal Rectangle			AnimationSource;
		[NonSerialized()]
		internal Rectangle			AnimationDestination;
		[NonSerialized()]
		internal Image				CurrentFrame;
		[NonSerialized()]
		internal Image				AnimationBitmap;
		[NonSerialized()]
		internal BitVector32		m_State;
		// Masks
		internal static readonly int m_iStateAnimating;
		internal static readonly int StateHide;
		// static members
		private static readonly object EVENT_ANIMATION_BEGIN = new object();
		private static readonly object EVENT_ANIMATION_END = new object();

		#endregion
	}

	// Class NButton
	[LicenseProvider(typeof(NLicenseProvider))]
	[ToolboxBitmap(typeof(NButton), "Resources.ToolboxBitmaps.NButton.bmp")]
	[Designer(typeof(NButtonDesigner))]
	public class NButton : Button, INRendererProvider, INPaletteProvider, INInteractiveControl, INImageListProvider, ICloneable, INUpdateable, INControlBorderProvider
	{
		//////////////////////////////////////////////////////////////////////
		#region Constructors and Destructor
		public NButton()
		{
			// Order matters here: the border and renderer exist before the info object is created,
			// and ControlBorder.Update runs last, when everything it may read is in place.
			// UserPaint with AllPaintingInWmPaint and DoubleBuffer routes all drawing through
			// OnPaint into an off-screen buffer.
			NUIManager.ValidateLicense(this.GetType(), EditionType.Nitro);

			ControlBorder = new NControlBorder(this);

			// Called from the constructor before m_Info exists, so an override of
			// CreateRendererCore must not use ButtonProperties.
			m_Renderer = CreateRendererCore();

			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.Opaque, false);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			m_Info = CreateButtonInfo();

			ControlBorder.Update();
		}
		protected override void Dispose(bool disposing)
		{
			// Set first and never cleared. From here on WndProc hands every message to DefWndProc,
			// and OnMouseUp stops updating the info.
			IsDisposing = true;
			
			if(disposing)
			{
				// Dispose theme rendererss
				if(m_Renderer != null)
					m_Renderer.Dispose();
			}
			
			base.Dispose (disposing);
		}
		#endregion

		//////////////////////////////////////////////////////////////////////
		#region Event Handling
		public override void NotifyDefault(bool value)
		{
			// The renderer can read IsDefaulted from the info to draw the default-button look.
			m_Info.IsDefaulted = value;

			base.NotifyDefault (value);
		}
		// Control Members
		protected override void OnEnabledChanged(EventArgs e)
		{
			// Resetting state and both press flags means a button disabled mid-press does not come
			// back drawn as pressed.
			m_Info.SetState(InteractiveState.Default);
			
			m_Info.IsMouseDown = false;
			m_Info.IsKeyDown = false;

			base.OnEnabledChanged (e);
		}
		
		protected override bool IsInputKey(Keys keyData)
		{
			// Marking Space as an input key makes it reach OnKeyDown instead of being taken by
			// dialog key handling.
			if(keyData == Keys.Space)
				return true;

			return base.IsInputKey (keyData);
		}
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Space)
			{
				m_Info.SetState(InteractiveState.Pressed);
				m_Info.IsKeyDown = true;
			}

			base.OnKeyDown (e);
		}
		protected override void OnKeyUp(KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Space)
			{
				m_Info.IsKeyDown = false;
				
				// When Space is released, the state follows the pointer: Hovered if it is inside
				// the client rectangle, otherwise Default.
				Point p = this.PointToClient(Control.MousePosition);
				InteractiveState state = this.ClientRectangle.Contains(p) ? InteractiveState.Hovered : InteractiveState.Default;
				m_Info.SetState(state);
			}

			base.OnKeyUp (e);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// The base is called first, and it can raise Click. If a Click handler disposes the
			// button, IsDisposing is already set and the info update below is skipped.
			base.OnMouseUp (e);
			
			if(IsDisposing)
				return;
			
			m_Info.OnMouseUp(e);
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
			m_Info.OnMouseMove(e);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			m_Info.OnMouseDown(e);
		}		
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			m_Info.OnMouseEnter();
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			m_Info.OnMouseLeave();
		}
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);

			// A refresh is needed only when a focus rectangle is drawn, since focus changes
			// nothing else in the painting.
			if(m_Info.FocusRectVisible)
				this.Refresh();
		}
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);

			if(m_Info.FocusRectVisible)
				this.Refresh();
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// Measuring first fills m_TextSize for the renderer calls that follow.
			m_Info.Measure(g);

			if(!Enabled)
			{
				// A disabled button gets a single disabled pass and no focus rectangle.
				m_Renderer.DrawButtonDisabled(e.Graphics, m_Info);
				return;
			}

			// The layers go background, image, text, border, so each one draws over the ones
			// before it.
			m_Renderer.DrawBackground(g, m_Info);
			m_Renderer.DrawImage(g, m_Info);
			m_Renderer.DrawText(g, m_Info);
			m_Renderer.DrawBorder(g, m_Info);

			// The focus rectangle is drawn only when it is enabled in ButtonProperties and the
			// button holds focus.
			if(!m_Info.FocusRectVisible || !this.Focused)
				return;
			
			m_Renderer.DrawFocusRect(g, m_Info, false);
		}
		protected override void OnClick(EventArgs e)
		{
			// Clearing the press flag before the base raises Click means handlers already see the
			// button released.
			m_Info.IsMouseDown = false;
			
			base.OnClick (e);
		}
		protected override void WndProc(ref Message m)
		{
			// During disposal the messages skip both the border handling and the base Button
			// processing.
			if(IsDisposing)
			{
				DefWndProc(ref m);
				return;
			}
			
			switch(m.Msg)
			{
				case WM_NCCALCSIZE:
				{
					// WM_NCCALCSIZE and WM_NCPAINT go only to the border and not to the base, so
					// the border owns the sizing and painting of the non-client area.
					ControlBorder.OnWMNCCALCSIZE(ref m);
					break;
				}
				case WM_NCPAINT:
				{
					ControlBorder.OnWMNCPAINT(this, this.Palette, m);
					break;
				}
				case WM_SHOWWINDOW:
				{
					// A WParam of 1 means the window is being shown. OnLoad runs on the first show
					// only, guarded by IsLoaded.
					if((int)m.WParam == 1 && !IsLoaded)
					{	
						OnLoad();
						IsLoaded = true;
					}
					
					base.WndProc(ref m);
					
					break;
				}
				case WM_NCHITTEST:
				default:
					base.WndProc (ref m);
					break;
			}
		}
		#endregion

		//////////////////////////////////////////////////////////////////////
		#region Implementation
		public virtual void ApplyPalette(NPalette palette)
		{
			// The palette's values are copied into the renderer's existing palette instead of
			// replacing it. A null argument skips the copy but still invalidates.
			if(palette != null)
				m_Renderer.m_Palette.Copy(palette);

			this.Invalidate(true);
		}
		#endregion
		//////////////////////////////////////////////////////////////////////
		#region Public Properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual NUIRenderer Renderer 
		{ 
			get 
			{
				return m_Renderer;
			} 
			set
			{
				// Only an NButtonRenderer is accepted. The new renderer gets a copy of the current
				// palette and its inheritance setting, so switching renderers keeps the colours,
				// and it is attached to this button.
				if(!(value is NButtonRenderer))
					throw new ArgumentException("You may assign only a valid NButtonRenderer to a NButton.");

				value.m_Palette.Copy(m_Renderer.m_Palette);
				value.m_Palette.m_PaletteInheritance = m_Renderer.m_Palette.m_PaletteInheritance;
				
				m_Renderer = value as NButtonRenderer;
				m_Renderer.m_Parent = this;
				this.Refresh();
			} 
		}
		[Category("Nevron.PaletteProvider")]
		[Description("Gets or sets the NPalette used to render the control.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NPalette Palette 
		{ 
			get 
			{
				return this.Renderer.m_Palette;
			} 
			set
			{
				// Unlike ApplyPalette, this replaces the palette instance, but it first carries
				// over the current inheritance setting.
				if(value == null)
					throw new ArgumentException("You may not assign null as Palette.");
			
				value.m_PaletteInheritance = m_Renderer.m_Palette.m_PaletteInheritance;
				m_Renderer.m_Palette = value;
				Refresh();
			} 
		}
		[NObfuscatorVisible(false)]
		private bool ShouldSerializePalette()
		{
			return m_Renderer.m_Palette.ShouldSerialize();
		}
		
		[Description("Gets or sets a value which Palette value will be applied on a higher level Palette change.")]
		[DefaultValue(PaletteInheritance.All)]
		[Category("Nevron.PaletteProvider")]
		public PaletteInheritance PaletteInheritance 
		{ 
			// Kept on the palette object itself, which is why the Palette and Renderer setters
			// copy it across when they swap objects.
			get 
			{
				return this.Palette.m_PaletteInheritance; 
			} 
			set
			{
				this.Palette.m_PaletteInheritance  = value;
			} 
		}

		protected virtual NButtonRenderer CreateRendererCore()
		{
			return new NButtonRenderer(this);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public InteractiveState State
		{
			get
			{
				return m_Info.m_State;
			}
			set
			{			
				// SetState would also skip an unchanged value; on a change it refreshes the
				// button.
				if(m_Info.m_State == value)
					return;
			
				m_Info.SetState(value);
			}
		}
		[Description("Gets or sets the ImageList that contains the image to be displayed on the button.")]
		[Category("Nevron.Button")]
		[DefaultValue(null)]
		public new ImageList ImageList
		{
			get
			{
				return base.ImageList;
			}
			set
			{
				base.ImageList = value;
			}
		}
		#endregion
		//////////////////////////////////////////////////////////////////////
		#region Cloning
		public virtual object Clone()
		{
			// Creates an instance of the runtime type, so a subclass needs a public parameterless
			// constructor, then copies state into it through UpdateFrom.
			NButton button = Activator.CreateInstance(this.GetType()) as NButton;

			button.UpdateFrom(this);

			return button;
		}

		public virtual void UpdateFrom(object from)
		{
			// Copies in this order: cloneable fields, control values, info settings, palette, then
			// image properties. ImageList is assigned after ImageIndex.
			if(!(from is NButton))
				throw new ArgumentException("The object to update from should be a NButton!");

			// copy cloneable fields
			NUISystem.CopyCloneableFields(from, this);

			NButton src = from as NButton;

			// copy control values
			NControlHelper.CopyControlValues(src, this);

			// get the button info
			this.m_Info.Copy(src.m_Info);

			// apply source palette
			ApplyPalette(src.Palette);

			// copy image
			this.Image = src.Image;
			this.ImageIndex = src.ImageIndex;
			this.ImageList = src.ImageList;
			this.TextAlign = src.TextAlign;
			this.ImageAlign = src.ImageAlign;
		}
		#endregion
		//////////////////////////////////////////////////////////////////////
		#region Border
		[Category("Nevron.Button")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Gets the NControlBorder object that manages the border around the control.")]
		public NControlBorder Border
		{
			get
			{
				return ControlBorder;
			}
		}
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeBorder()
		{
			return NUISystem.ShouldSerializeObject(ControlBorder);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBorder()
		{
			// Without a window handle there is nothing to recalculate.
			bool handleCreated = this.IsHandleCreated;
			
			if(!handleCreated)
				return;
			
			// Sends the handle a non-client size recalculation, which WndProc passes to
			// ControlBorder, so a border change takes effect without a resize.
			NUser32.SendNCCalcSize(this.Handle);
			
			if(!this.DesignMode)
				return;
			
			// In design mode the change service is told the component changed, so the designer
			// registers the border edit.
			IComponentChangeService changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			
			if(changeService != null)
				changeService.OnComponentChanged(this, null, null, null);
		}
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
		[Browsable(false)]
		public bool IsBorderHot
		{
			get
			{
				// The border counts as hot when the button is focused, captures the mouse, or is
				// disabled. Otherwise it is hot only while the pointer is inside the client
				// rectangle.
				if(this.Focused || this.Capture || !this.Enabled)
					return true;
			
				Point p = PointToClient(Control.MousePosition);
			
				if(ClientRectangle.Contains(p))
					return true;

				return false;
			}
		}
		[Browsable(false)]
		public virtual BorderStyle3D DefaultBorderStyle
		{
			get
			{
				return BorderStyle3D.Single;
			}
		}
		[Browsable(false)]
		public Color DefaultBaseBorderColor
		{
			get
			{
				// Taken from the renderer's current palette, so it follows ApplyPalette and
				// Palette changes.
				return m_Renderer.m_Palette.m_ColorTable.m_Control.Color;
			}
		}
		#endregion
		//////////////////////////////////////////////////////////////////////
		#region Button Info
		protected virtual NButtonBaseInfo CreateButtonInfo()
		{
			// Called from the constructor after the renderer exists; a subclass returns its own
			// info type here.
			return new ButtonInfoBase(this);
		}

		/// <summary>
		/// Runs once, from the first WM_SHOWWINDOW that shows the window.
		/// </summary>
		protected virtual void OnLoad()
		{
		}
		#endregion
		//////////////////////////////////////////////////////////////////////
		#region Hide Base Properies

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new FlatStyle FlatStyle
		{
			get
			{
				return base.FlatStyle;
			}
			// Assignments are ignored, so FlatStyle stays as the base Button sets it.
			set
			{
			}
		}
		[NRunTimeBrowsable(true)]
		[Description("Gets or sets the imagelist index value of the image displayed on the NButton.")]
		[Editor(typeof(NImageIndexEditor), typeof(UITypeEditor))]
		[DefaultValue(-1)]
		[Category("Nevron.Button")]
		public new int ImageIndex
		{
			get
			{
				return base.ImageIndex;
			}
			set
			{
				base.ImageIndex = value;
			}
		}
		[Category("Nevron.Button")]
		[NRunTimeBrowsable(true)]
		[Description("Gets or sets a value whether the button can receive focus.")]
		[DefaultValue(true)]
		public bool Selectable
		{
			get
			{
				return GetStyle(ControlStyles.Selectable);
			}
			set
			{
				// UpdateStyles applies the style change, and TabStop is kept equal to it, so a
				// non-selectable button also drops out of tab order.
				SetStyle(ControlStyles.Selectable, value);
				UpdateStyles();

				TabStop = value;
			}
		}
		#endregion
		//////////////////////////////////////////////////////////////////////
		#region Properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Nevron.Button")]
		[Description("Gets the common NButton properties.")]
		public NButtonBaseInfo ButtonProperties
		{
			get
			{
				return m_Info;
			}
		}
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeButtonProperties()
		{
			// The info object is written to designer code only when one of its settings differs
			// from its default.
			return m_Info.ShouldSerialize();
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
			// Returning false keeps the designer from writing BackColor; ShouldSerializeForeColor
			// does the same for ForeColor.
			return false;
		}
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
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeForeColor()
		{
			return false;
		}
		#endregion

		//////////////////////////////////////////////////////////////////////
		#region Fields
		protected internal NButtonRenderer	m_Renderer;
		internal NControlBorder		ControlBorder;
		internal bool				IsDisposing;
		internal bool				IsLoaded;
		internal NButtonBaseInfo	m_Info;

		/// <summary>
		/// Win32 message identifiers handled in WndProc.
		/// </summary>
		private const int WM_SHOWWINDOW = 0x0018;
		private const int WM_NCCALCSIZE = 0x0083;
		private const int WM_NCHITTEST = 0x0084;
		private const int WM_NCPAINT = 0x0085;
		#endregion

	}

	//
	// NButtonBaseInfo Class
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class NButtonBaseInfo
	{
		#region Implementation

		public override string ToString()
		{
			// This text is what the property grid shows for the collapsed ButtonProperties entry.
			return "NButton Properties";
		}
		public void Copy(NButtonBaseInfo info)
		{
			// Only the image size and focus-rectangle flag are copied; wrapping, border offset and
			// interaction state are left as they are.
			ImageDimensions		= info.ImageDimensions;
			FocusRectVisible = info.FocusRectVisible;
		}

		internal Image GetImage()
		{
			// The Image property wins. Otherwise the ImageList entry at ImageIndex is used when it
			// is in range: with three images, index 3 or -1 gives null.
			if(m_Parent.Image != null)
				return m_Parent.Image;

			ImageList imageList = m_Parent.ImageList;
			if(imageList == null)
				return null;

			int index = m_Parent.ImageIndex;
			if(index < 0 || index > imageList.Images.Count - 1)
				return null;

			return imageList.Images[index];
		}
		protected internal virtual void Measure(Graphics g)
		{
			// Without a renderer provider or a renderer, m_TextSize keeps its previous value.
			if(!(m_Parent is INRendererProvider))
				return;
				
			NUIRenderer renderer = ((INRendererProvider)m_Parent).Renderer;
			
			if(renderer == null)
				return;
			
			if(TextWraps)
			{
				// Wrapped text is measured within the paint width: a 100-pixel-wide client with
				// offset 4 wraps at 92 pixels.
				Rectangle r = GetPaintRect();

				m_TextSize = Size.Ceiling(g.MeasureString(m_Parent.Text, m_Parent.Font, r.Width, renderer.m_StringFormat));
			}
			else
				m_TextSize = NUIRenderer.MeasureText(g, m_Parent.Text, m_Parent.Font, renderer.m_StringFormat);
		}
		protected internal virtual void FitRect(ref Rectangle r, Rectangle paint)
		{
			// The origin is moved to at least the paint rectangle's top-left, and the size is
			// capped at the paint size. For example, r (0,0,200,50) with paint (4,4,92,32) becomes
			// (4,4,92,32).
			r.X = Math.Max(r.Left, paint.Left); // set left
			r.Y = Math.Max(r.Top, paint.Top); // set top
			r.Width = Math.Min(paint.Width, r.Width); // set width
			r.Height = Math.Min(paint.Height, r.Height); // set height
		}
		protected internal virtual Rectangle GetPaintRect()
		{
			Rectangle r = m_Parent.ClientRectangle;
			// The client rectangle is shrunk by BorderPadding on every side: 100x30 with offset 4
			// gives (4,4,92,22).
			r.Inflate(-BorderPadding, -BorderPadding);

			return r;
		}
		protected internal virtual Rectangle GetImageRect()
		{
			// The base layout has no image, text or check areas; subclasses supply real rectangles
			// and theme marks.
			return Rectangle.Empty;
		}
		protected internal virtual Rectangle GetTextRect()
		{
			return Rectangle.Empty;
		}
		protected internal virtual Rectangle GetCheckRect()
		{
			return Rectangle.Empty;
		}
		protected internal virtual Rectangle GetCheckRectRightToLeft()
		{
			return Rectangle.Empty;
		}
		protected internal virtual void DrawThemeCheckMark(Graphics g)
		{		
		}
		protected internal virtual void DrawThemeRadioMark(Graphics g)
		{		
		}

		protected internal virtual void OnMouseDown(MouseEventArgs e)
		{
			// Only the left button presses the button; other buttons leave the state alone.
			if(e.Button != MouseButtons.Left)
				return;

			IsMouseDown = true;
			SetState(InteractiveState.Pressed);
		}
		protected internal virtual void OnMouseMove(MouseEventArgs e)
		{
			// sim to mouse down
			Point p = m_Parent.PointToClient(Control.MousePosition);
			
			if(!IsMouseDown)
				SetState(m_Parent.ClientRectangle.Contains(p) ? InteractiveState.Hovered : InteractiveState.Default);	
			else
				SetState(m_Parent.ClientRectangle.Contains(p) ? InteractiveState.Pressed : InteractiveState.Hovered);	
		}
		protected internal virtual void OnMouseUp(MouseEventArgs e)
		{
			if(e.Button != MouseButtons.Left)
				return;

			IsMouseDown = false;

			// sim to mouse move
			Point p = m_Parent.PointToClient(Control.MousePosition);
			// On release the state settles on Hovered or Default, depending on where the pointer
			// is.
			SetState(m_Parent.ClientRectangle.Contains(p) ? InteractiveState.Hovered : InteractiveState.Default);
		}
		protected internal virtual void OnMouseEnter()
		{
			// Enter and leave are ignored while the button is held, so a press dragged out and
			// back keeps the states chosen by OnMouseMove.
			if(!IsMouseDown)
				SetState(InteractiveState.Hovered);
		}
		protected internal virtual void OnMouseLeave()
		{
			if(!IsMouseDown)
				SetState(InteractiveState.Default);
		}
		protected internal virtual void SetState(InteractiveState state)
		{
			// Every state change goes through here, so the button refreshes synchronously only
			// when the state actually changes.
			if(m_State == state)
				return;
				
			m_State = state;
			m_Parent.Refresh();
		}
		internal bool ShouldSerialize()
		{
			// True when any setting differs from its default: focus rectangle, image size 16x16,
			// border offset 4, or wrapping off.
			if(ShouldSerializeShowFocusRect()) return true;
			if(ShouldSerializeImageSize()) return true;
			if(ShouldSerializeBorderOffset()) return true;
			if(TextWraps) return true;
			
			return false;
		}
		#endregion
		//////////////////////////////////////////////////////////////////////
		#region Propertues
		[Category("Nevron.ButtonProperties")]
		[NRunTimeBrowsable(true)]
		[Description("Gets or sets a value indicating whether the button will display a focus rect when it contains focus.")]
		public bool ShowFocusRect 
		{
			get 
			{
				return FocusRectVisible;
			}
			set 
			{
				// Refreshes even when the value is unchanged.
				FocusRectVisible = value;
				if(m_Parent != null)
					m_Parent.Refresh();
			}
		}
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeShowFocusRect()
		{
			return !(FocusRectVisible == DefaultShowFocusRect);
		}
		[DefaultValue(false)]
		[Category("Nevron.ButtonProperties")]
		[Description("Gets or sets a value indicating whether button's text will support wrapping.")]
		public bool WrapText
		{
			get
			{
				return TextWraps;
			}
			set
			{
				if(TextWraps == value)
					return;
				
				TextWraps = value;

				if(m_Parent != null)
					m_Parent.Refresh();
			}
		}
		[Category("Nevron.ButtonProperties")]
		[NRunTimeBrowsable(true)]
		[Description("Gets or sets the image size for the NButton.")]
		public Size ImageSize
		{
			get
			{
				return ImageDimensions;
			}
			set
			{
				// Either dimension below 16 throws; for example, (16, 12) is rejected.
				if(value.Width < 16 || value.Height < 16)
					throw new ArgumentException("Minimum ImageSize is (16, 16).");

				ImageDimensions = value;
				m_Parent.Refresh();
			}
		}
		[Description("Gets or sets the padding from button edges.")]
		[Category("Nevron.ButtonProperties")]
		public int BorderOffset
		{
			get
			{
				return BorderPadding;
			}
			set
			{
				// The equality test runs on the raw value before clamping. With an offset of 0,
				// setting -3 is clamped to 0 and still triggers a refresh.
				if(BorderPadding == value)
					return;
					
				value = Math.Max(0, value);

				BorderPadding = value;
				if(m_Parent != null)
					m_Parent.Refresh();
			}
		}
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeBorderOffset()
		{
			return !(BorderPadding == 4);
		}
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeImageSize()
		{
			return !(ImageDimensions == new Size(16, 16));
		}
		#endregion

		//////////////////////////////////////////////////////////////////////
		#region Attributes
		protected internal virtual CheckState CheckState
		{
			// Base answers for state that only some buttons have; subclasses override these for
			// the renderer to read.
			get
			{
				return CheckState.Indeterminate;
			}
		}
		protected internal virtual bool TextOffset
		{
			get
			{
				return false;
			}
		}
		protected internal virtual bool HighlightText
		{
			get
			{
				return true;
			}
		}
		#endregion

		//////////////////////////////////////////////////////////////////////
		#region Fields
		internal ButtonBase		m_Parent;
		internal InteractiveState m_State;
		internal bool				IsDefaulted;
		internal bool				IsMouseCaptured;
		internal bool				IsMouseDown;
		internal bool				IsKeyDown;		
		internal bool				FocusRectVisible;
		internal bool				TextWraps;
		internal bool				DefaultShowFocusRect;
		internal int				BorderPadding;
		internal Size				ImageDimensions;
		/// <summary>
		/// Written by Measure before each paint and read while drawing the text.
		/// </summary>
		internal Size				m_TextSize;
		#endregion
	}
}
