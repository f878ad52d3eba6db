using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Runtime;

using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
    #region NExpander
	/// <summary>
	/// An expander control that show/hides content in collapsable panel. The NExpander can
	/// be used instead of a Panel to show and hide its content using an animated effect.
	/// </summary>
	[ToolboxBitmap(typeof(NExpander), "Resources.ToolboxBitmaps.NExpander.bmp")]
	[Designer(typeof(NParentControlDesigner))]
	[DefaultEvent("StateChanged")]
	[DefaultProperty("Text")]
	[LicenseProvider(typeof(NLicenseProvider))]
	public partial class NExpander : NUIElementHost, INPaletteProvider, INImageAnimationSurface, ISupportInitialize
	{
		#region Constructors and Destructor

		/// <summary>
		/// NExpander constructor
		/// </summary>
		public NExpander() : base()
		{
			CreateHeaderElement();
			
			// The control works on its own copy of the default palette, so edits here never reach
			// other controls that share the default.
			m_Palette = NPalette.Default.GetCopy();
			// Lets the palette drive the control's BackColor, which UpdateBackColor then applies
			// from the palette's color table.
			m_Palette.IsBackColorChangeable = true;
			m_Palette.PropertyChanged += new PropertyChangedEventHandler(OnPalettePropertyChanged);
			
			// Defaults must be in place before UpdateBackColor reads the palette and before any
			// layout uses the header image size.
			InitializeDefaults();

			UpdateBackColor();
		}

		#endregion

		#region Properties

		#region NExpander Public Properties
		/// <summary>
		/// Gets or sets the NPalette used to render the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Gets or sets the NPalette used to render the control.")]
		public NPalette Palette
		{
			get
			{
				return m_Palette;
			}
			set
			{
				// A null palette is rejected because every paint, layout and child update reads
				// m_Palette without a null check.
				if(value == null)
					throw new ArgumentException("You may not assign null as Palette.");

                // The incoming palette takes over the current inheritance setting, so swapping
                // palettes does not change how higher level palette changes are applied.
                value.PaletteInheritance = m_Palette.PaletteInheritance;
				m_Palette = value;

				Invalidate(true);
			}
		}

		/// <summary>
		/// Determines whether the Palette property should be serialized.
		/// </summary>
		[NObfuscatorVisible(false)]
		private bool ShouldSerializePalette()
		{
			return m_Palette.ShouldSerialize();
		}

		/// <summary>
		/// Gets or sets a value which Palette value will be applied on a higher level Palette change.
		/// </summary>
		[DefaultValue(PaletteInheritance.All)]
		[Description("Gets or sets a value which Palette value will be applied on a higher level Palette change.")]
		public PaletteInheritance PaletteInheritance
		{
			get
			{
				return m_Palette.PaletteInheritance;
			}
			set
			{
				m_Palette.PaletteInheritance = value;
			}
		}

		/// <summary>
		/// Applies the specified palette to the component
		/// </summary>
		/// <param name="palette">The NPalette to apply.</param>
		public void ApplyPalette(NPalette palette)
		{
			// Change notifications are held off during the copy, so copying many properties does
			// not raise one invalidation per property.
			++m_Palette.m_DisableChanges;
			if(palette != null)
			{
				// A null palette skips the copy but still refreshes the theme images, snapshot,
				// back color and children from the current palette.
				m_Palette.Copy(palette);
			}
			--m_Palette.m_DisableChanges;

			// Themed arrow images are only loaded for the Windows default scheme with XP themes
			// on; any other scheme releases them.
			if(m_Palette.ColorScheme == ColorScheme.WindowsDefault)
			{
				if(m_Palette.IsXPThemeEnabled)
					ThemeArrowImages.LoadThemeImages();
			}
			else
			{
				ThemeArrowImages.Dispose();
			}

			// The cached snapshot was painted with the old colors, so it is dropped to force a
			// fresh capture on the next animation.
			if(AnimationSnapshot != null)
				AnimationSnapshot.Dispose();

			AnimationSnapshot = null;
			UpdateBackColor();

			// Update child controls
			NUIManager.UpdateChildControls(this, m_Palette);

			Invalidate(true);
		}

		#endregion

		#region INImageAnimationSurface Members

		void INImageAnimationSurface.OnAnimationStarted(Rectangle dest, Rectangle src)
		{
			// Storing the first rectangles lets OnPaintBackground draw the frame from the very
			// first step.
			AnimationDestRect = dest;
			AnimationSourceRect = src;
			
			EventHandler handler = Events[EventAnimationBegin] as EventHandler;
			if(handler != null)
				handler(this, EventArgs.Empty);
		}
		
		/// <summary>
		/// Information for the animation that will be performed when the state of the control is changed. 
		/// When the animation interval is negative the animation will be disabled. Otherwise this member 
		/// specifies the animation interval between the animation steps. Valid values are from 0 to 1000. 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Gets the object containing information about the animation process.")]
		public NImageAnimationInfo AnimationInfo
		{
			get
			{
				return AnimationData;
			}
		}

		Rectangle INImageAnimationSurface.AnimationSurface
		{
			get
			{
				// While collapsing, the surface spans from the header down to the current height;
				// while expanding, it spans down to the remembered expanded height.
				Rectangle headerRect = ElementBounds;
				if(Flags[AnimatingDownBit])
				{
					Rectangle r = this.ClientRectangle;
					return new Rectangle(headerRect.Left, headerRect.Bottom, 
						headerRect.Width, r.Height - headerRect.Bottom);
				}

				return new Rectangle(headerRect.Left, headerRect.Bottom, 
					headerRect.Width, ExpandedSize.Height - headerRect.Bottom);
			}
		}


		Rectangle INImageAnimationSurface.SourceRect
		{
			get
			{
				// Only valid while a snapshot exists, which PerformCollapse and
				// CaptureExpandedContent provide before the animator starts.
				Size imageSize = AnimationSnapshot.Size;
				return new Rectangle(0, 0, imageSize.Width, imageSize.Height);
			}
		}

		Image INImageAnimationSurface.AnimationImage
		{
			get
			{
				return AnimationSnapshot;
			}
			// The setter is ignored; the animator reads the image but the snapshot is owned and
			// disposed by the control.
			set
			{
			}
		}

		void INImageAnimationSurface.OnAnimationStep(Image current, Rectangle dest, Rectangle src)
		{
			AnimationFrame = current;
			AnimationDestRect = dest;
			AnimationSourceRect = src;

			// The control height follows the bottom of the frame's destination rectangle, clamped
			// below.
			int height = dest.Bottom;

			Rectangle headerRect = ElementBounds;
			if(Flags[AnimatingDownBit])
			{
				// Collapsing
				height = Math.Max(headerRect.Bottom, height);
			}
			else
			{
				// Expanding
				height = Math.Min(height, ExpandedSize.Height);
			}

            // Setting Height already repaints through OnSizeChanged; an explicit invalidate is
            // needed only when the height did not change between steps.
            bool resizeBefore = Height != height;
            Height = height;

			if(!resizeBefore)
				Invalidate(false);
		}

		void INImageAnimationSurface.OnAnimationEnded()
		{
			AnimationFrame = null;
			AnimationDestRect = Rectangle.Empty;
			AnimationSourceRect = Rectangle.Empty;

			// ExpandOnEndBit marks an expand, so its value is read before the flags are cleared.
			bool suspend = Flags[ExpandOnEndBit];
			Flags[m_iStateAnimating] = false;
			Flags[AnimatingDownBit] = false;
			Flags[ExpandOnEndBit] = false;

			if(AnimationSnapshot != null)
				AnimationSnapshot.Dispose();
			// The snapshot is released here, so each animation must capture a new one.
			AnimationSnapshot = null;

			
			// After an expand the children become visible again; after a collapse the height snaps
			// to the header bottom, fixing any rounding left by the last step.
			if(suspend)
				SetChildrenVisible(true, true);
			else
				Height = ElementBounds.Bottom;

			
			// Update the layout of the parent
            NExplorerBar explorer = Parent as NExplorerBar;
			// The explorer relayout runs after the final height is set, otherwise it would place
			// siblings using a mid animation size.
			if(explorer != null)
			{
                // Let the explorer layout
                explorer.LayoutExpanders();

                // Some layouts will not always require a scroll bar to be present
                explorer.UpdateScrollBar();

				// Inform the explorer that we have changed state
				explorer.ResetOtherExpanders(this);
			}


			EventHandler handler = Events[EventAnimationEnd] as EventHandler;
			if(handler != null)
				handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// A broken animation ends the same way as a finished one, so flags, the snapshot and the
		/// final size are always restored.
		/// </summary>
		void INImageAnimationSurface.OnAnimationBroken()
		{
			((INImageAnimationSurface)this).OnAnimationEnded();
		}

		#endregion

		#region ISupportInitialize Implementation
		/// <summary>
		/// Signals the control that initialization is starting.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void BeginInit()
		{
			Flags[InitializingBit] = true;
		}

		/// <summary>
		/// Entering the running phase of the host control.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void EndInit()
		{
			Flags[InitializingBit] = false;
			// Layout was skipped while initializing, so it is done once here with the final
			// property values.
			UpdateLayout();

			// A State set during initialization is kept in PendingState and applied here.
			if(PendingState == m_State)
				return;

			bool animate = Animate;
			// Animation is switched off only for this call so the loaded state appears at once,
			// then the user's Animate value is restored.
			Flags[AnimateBit] = false;

			// Set the state, but suppress animation
			ApplyState(PendingState);
			Flags[AnimateBit] = animate;
		}
		#endregion

		#endregion

		#region Events

		/// <summary>
		/// Called when the value of NExpander.State property is changed.
		/// </summary>
		public event EventHandler StateChanged
		{
			add
			{
				Events.AddHandler(EventStateChanged, value);
			}
			remove
			{
				Events.RemoveHandler(EventStateChanged, value);
			}
		}

		/// <summary>
		/// Called when the animation began.
		/// </summary>
		public event EventHandler AnimationBegin
		{
			add
			{
				Events.AddHandler(EventAnimationBegin, value);
			}
			remove
			{
				Events.RemoveHandler(EventAnimationBegin, value);
			}
		}

		/// <summary>
		/// Called when the animation ended.
		/// </summary>
		public event EventHandler AnimationEnd
		{
			add
			{
				Events.AddHandler(EventAnimationEnd, value);
			}
			remove
			{
				Events.RemoveHandler(EventAnimationEnd, value);
			}
		}

		#endregion

		#region Methods

		#region Methods: Overrides
		/// <summary>
		/// Gets the bounds of the expander header section.
		/// </summary>
		public override Rectangle ElementBounds
		{
			get
			{
				Rectangle r = this.ClientRectangle;
				if(HeaderElement == null)
					return r;

				// The header height is the header element's preferred height; a taller header
				// image pushes the header down instead of stretching it.
				Size chromeSize = HeaderElement.PrefferedSize;
				Size displaySize = HeaderImageSizeValue;
				// An image taller than the header chrome gets two extra pixels of room. For
				// example, a 24 pixel image over a 20 pixel header gives an offset of 26 - 20 = 6.
				if(displaySize.Height > chromeSize.Height)
					displaySize.Height += 2;
				
				// With no header image the offset is zero and the header sits at the top of the
				// client area.
				Size imageSize = HeaderImageSource == null ? Size.Empty : displaySize;
				int centerOffset = Math.Max(0, imageSize.Height - chromeSize.Height);
				 
				r.Y += centerOffset;
				r.Height = chromeSize.Height;
				return r;
			}
		}

		/// <summary>
		/// Gets the display rectangle that defines the expander display area.
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			get
			{
				Rectangle r = ClientRectangle;
				Rectangle headerRect = ElementBounds;
				// The content area starts right under the header and takes the rest of the client
				// height, so child docking and layout skip the header.
				return new Rectangle(r.Left, headerRect.Bottom,
					r.Width, r.Height - headerRect.Bottom);
			}
		}
		#endregion

		#region Methods: Protected
		/// <summary>
		/// Called when NExpander.State is changed from NExpanderState.Expanded to NExpanderState.Collapsed.
		/// </summary>
		protected virtual void PerformCollapse()
		{
			// A collapse request during a running animation is ignored; ApplyState also blocks it
			// before the state changes.
			if(Flags[m_iStateAnimating])
				return;

			if(!CanAnimate())
			{
				// Without animation the control snaps straight to the header height and the
				// children keep their visibility.
				Rectangle headerRect = ElementBounds;
				Size s = this.Size;
				this.Size = new Size(s.Width, headerRect.Bottom);
				return;
			}
			
			
			if(AnimationSnapshot != null)
				AnimationSnapshot.Dispose();


			Rectangle srcHeaderRect = ElementBounds;
			Rectangle rect = new Rectangle(0, srcHeaderRect.Bottom, 
				srcHeaderRect.Width, Height - srcHeaderRect.Bottom);
			// The content below the header is captured while the children are still visible; this
			// image is what slides or fades out.
			AnimationSnapshot = NControlHelper.PrintClient(this, rect);


			SuspendLayout();
			// CapturingBit marks the window where the children are hidden but the animation flags
			// are not yet set.
			Flags[CapturingBit] = true;
			NControlHelper.BeginUpdate(this);
			// Children are hidden before the animation starts so that only the snapshot is painted
			// while the height shrinks.
			SetChildrenVisible(false, false);
			ResumeLayout(false);


			Flags[m_iStateAnimating] = true;
			// AnimatingDownBit tells the surface and step handlers to measure from the current
			// height and clamp at the header bottom.
			Flags[AnimatingDownBit] = true;
			AnimationData.Hide = true;
			Flags[CapturingBit] = false;


			NControlHelper.EndUpdate(this, false);


			// The animator drives the rest of the collapse through the INImageAnimationSurface
			// callbacks, ending in OnAnimationEnded.
			NImageAnimator.Instance.Animate(this);
		}

		/// <summary>
		/// Called when NExpander.State is changed from NExpanderState.Collapsed to NExpanderState.Expanded.
		/// </summary>
		protected virtual void PerformExpand()
		{
			if(Flags[m_iStateAnimating])
				return;

			if(!CanAnimate())
			{
				// Animations are disabled, expand immediately
				this.Size = ExpandedSize;
				SetChildrenVisible(true, true);
				return;
			}

	
			if(AnimationSnapshot != null)
			{
				AnimationSnapshot.Dispose();
				AnimationSnapshot = null;
			}


			// The expanded content is painted off screen to a snapshot while the control keeps its
			// collapsed size.
			CaptureExpandedContent();
			

			AnimationData.Hide = false;
			Flags[m_iStateAnimating] = true;
			// ExpandOnEndBit makes OnAnimationEnded show the children instead of snapping to the
			// header height.
			Flags[ExpandOnEndBit] = true;

			
			NImageAnimator.Instance.Animate(this);
		}

		/// <summary>
		/// Raises the StateChanged event.
		/// </summary>
		protected virtual void OnStateChanged(EventArgs e)
		{
			EventHandler handler = Events[EventStateChanged] as EventHandler;
			if(handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Determines whether the expander can animate its state.
		/// </summary>
		protected internal virtual bool CanAnimate()
		{
			// Animation needs a visible window with a created handle and a parent; otherwise the
			// state change is applied at once.
			if(!Flags[AnimateBit])
				return false;

			if(this.Parent == null)
				return false;

			if(!IsHandleCreated)
				return false;

			// Handle is read only after IsHandleCreated, so this check never forces a handle to be
			// created.
			if(!NUser32.IsWindowVisible(Handle))
				return false;

			return AnimationData.Animatable;
		}
		/// <summary>
		/// PerformDispose implementation
		/// </summary>
		protected override void PerformDispose(bool disposing)
		{
			base.PerformDispose(disposing);

			if(m_Renderer != null)
			{
				m_Renderer.Dispose();
				m_Renderer = null;
			}

			if(HeaderFontValue != null)
			{
				HeaderFontValue.Dispose();
				HeaderFontValue = null;
			}

			if(m_Renderer != null)
			{
				m_Renderer.Dispose();
				m_Renderer = null;
			}

			if(AnimationSnapshot != null)
			{
				AnimationSnapshot.Dispose();
				AnimationSnapshot = null;
			}

			if(BackgroundSegments != null)
			{
				BackgroundSegments.Dispose();
				BackgroundSegments = null;
			}

			if(HeaderSegments != null)
			{
				HeaderSegments.Dispose();
				HeaderSegments = null;
			}
		}
		/// <summary>
		/// Raises the SizeChanged event.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			Invalidate(true);
		}
		/// <summary>
		/// Raises the ControlAdded event.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);

			NUIManager.ApplyPalette(e.Control, m_Palette, false);
		}
		#endregion

		#region Methods: Protected Virtual (Override)
		/// <summary>
		/// Size used when host one element, 200 * 200.
		/// </summary>
		protected override Size DefaultSize
		{
			get
			{
				return new Size(200, 200);
			}
		}
		/// <summary>
		/// Refreshes the background of this widget.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// During a snapshot the cached image of the whole client area is drawn instead of the
			// live content, which hides the swap of child visibility.
			if(Flags[CachedPaintBit] && AnimationFrame != null)
			{
				e.Graphics.DrawImageUnscaled(AnimationFrame, this.ClientRectangle);
				return;
			}
			
			NExpanderRenderer renderer = this.Renderer;
			if(renderer == null)
			{
				base.OnPaintBackground(e);
				return;
			}

			Graphics graphics = e.Graphics;
			Rectangle clipRect = e.ClipRectangle;

			// The transparent background is painted first so the animation frame and the renderer
			// draw on top of it.
			PaintTransparentBackground(graphics, clipRect);

			bool isAnimating = Flags[m_iStateAnimating];
			if(isAnimating && AnimationFrame != null)
			{
				graphics.DrawImage(AnimationFrame, 
					AnimationDestRect, AnimationSourceRect, GraphicsUnit.Pixel);
			}

			// The renderer is told whether the control is animating, so it can paint differently
			// while a frame is shown.
			renderer.Render(graphics, this, !isAnimating);
		}
		#endregion

		#region Methods: Internal
		
		#region Method: CreateHeaderElement
		internal void CreateHeaderElement()
		{
			HeaderElement = new ExpanderHeaderItem();
			HeaderElement.Expander = this;
			// The header element gets the image width with a height of one; the header height
			// comes from ElementBounds, not from the image.
			HeaderElement.ImageSize = new Size(HeaderImageSizeValue.Width, 1);
			
			Element = HeaderElement;
		}
		#endregion
		
		#region Method: UpdateLayout
		internal void UpdateLayout()
		{
			// Layout is held off while initializing because properties may still be half set;
			// EndInit runs it once.
			if(Flags[InitializingBit])
				return;
			
			// The header is suspended while its bounds change so it relayouts once, on Resume.
			HeaderElement.Suspend();
			HeaderElement.Bounds = ElementBounds;
			PerformLayout();
			Invalidate(true);
			HeaderElement.Resume(false);
		}
		#endregion
		
		#region Method: ApplyState
		internal void ApplyState(ExpanderState state)
		{
			// Setting the same state again does nothing and raises no StateChanged.
			if(state == m_State)
				return;

			// A state change during an animation is dropped, not queued, so State keeps its old
			// value.
			if(Flags[m_iStateAnimating])
				return;

			if(Flags[InitializingBit])
			{
				PendingState = state;
				return;
			}

			// m_State is set before Expand or Collapse so that handlers and the explorer already
			// see the new state.
			m_State = state;
			switch(state)
			{
				case(ExpanderState.Expanded):
					Expand();
					break;

				case(ExpanderState.Collapsed):
					Collapse();
					break;
			}

			// Raise the StateChanged event
			OnStateChanged(EventArgs.Empty);
		}
		#endregion
		
		#region Collapse
		/// <summary>
		/// Collapses the expander.
		/// </summary>
		internal void Collapse()
		{
			Flags[CollapsingBit] = true;
			// The current size is remembered as the expanded size so a later expand can restore
			// it.
			ExpandedSize = this.Size;

            // Inform the explorer bar
            NExplorerBar explorer = Parent as NExplorerBar;
            // The explorer is told before the collapse runs, so it can react while the control
            // still has its expanded size.
            if (explorer != null)
                explorer.OnExpanderChanged(this);


            PerformCollapse();

            Flags[CollapsingBit] = false;
		}
		#endregion
		
		#region Method: Expand
		internal void Expand()
		{
			Flags[ExpandingBit] = true;

            // Inform the explorer bar
            NExplorerBar explorer = Parent as NExplorerBar;
            // The explorer is told before the expand runs, so it can react while the control still
            // has its collapsed size.
            if(explorer != null)
                explorer.OnExpanderChanged(this);
            
			PerformExpand();

			Flags[ExpandingBit] = false;
		}
		#endregion
		
		#region Method: SetChildrenVisible
		internal void SetChildrenVisible(bool show, bool invalidate)
		{
			SuspendLayout();
			// Layout is suspended so that toggling many children causes one layout pass.
			foreach(Control child in this.Controls)
				child.Visible = show;
			ResumeLayout(false);
		}
		#endregion
		
		#region Method: InvalidateElementBounds
		internal void InvalidateElementBounds()
		{
			Invalidate(ElementBounds, false);
		}
		#endregion
		
		#region Method: BeginSnapshot
		internal void BeginSnapshot()
		{
			// Capture the visuals while contents are in the visible state
			Flags[CachedPaintBit] = true;
			// The frame is taken while the children are still visible, then the children are
			// hidden beneath the cached paint.
			AnimationFrame = NControlHelper.PrintClient(this);


			// Hide the contents
			NControlHelper.BeginUpdate(this);
			SetChildrenVisible(false, false);
			NControlHelper.EndUpdate(this, false);
		}
		#endregion
		
		#region Method: EndSnapshot
		internal void EndSnapshot()
		{
			// Cached painting is turned off first so the next paint shows the live content again.
			Flags[CachedPaintBit] = false;
			if(AnimationFrame != null)
			{
				AnimationFrame.Dispose();
				AnimationFrame = null;
			}

			NControlHelper.BeginUpdate(this);
			// Children are shown only if the control is expanded, which matches the state after
			// the snapshot.
			SetChildrenVisible(m_State == ExpanderState.Expanded, true);
			NControlHelper.EndUpdate(this, true);
		}
		#endregion
		
		#region Method: UpdateBackColor
		internal void UpdateBackColor()
		{
			//change BackColor here
			Color newColor;
			if(m_Palette.IsXPThemeEnabled)
			{
				// With XP themes on, the back color comes from the current visual theme instead of
				// the palette.
				newColor = NUxTheme.GetThemeColor(WindowClass.TaskDialog, 5, 1, 3802);
			}
			else
			{
				newColor = m_Palette.ColorTable.BackColor.Color;
			}


			this.BackColor = newColor;
		}
		#endregion
		
		#region Method: CaptureExpandedContent
		internal void CaptureExpandedContent()
		{
			// ResizingBit marks the temporary resize used only for the capture.
			Flags[ResizingBit] = true;
			Control parent = Parent;
			// The parent's layout is suspended so the temporary resize to ExpandedSize does not
			// move sibling controls.
			parent.SuspendLayout();
			NControlHelper.BeginUpdate(this);
			

			SetChildrenVisible(true, false);
			PerformLayout();
			// Only the width is refreshed; the height stays the one saved by the last collapse.
			ExpandedSize.Width = Width;

			
			Size currSize = this.Size;
			// The control is sized to its expanded size just long enough to paint the content,
			// then returned to its current size.
			this.Size = ExpandedSize;
			Rectangle headerRect = ElementBounds;
			Rectangle rect = new Rectangle(0, headerRect.Bottom, headerRect.Width, 
				ExpandedSize.Height - headerRect.Bottom);
			AnimationSnapshot = NControlHelper.PrintClient(this, rect);
			SetChildrenVisible(false, false);

			
			this.Size = currSize;
			parent.ResumeLayout(false);
			NControlHelper.EndUpdate(this, false);
			Flags[ResizingBit] = false;
		}
		#endregion
		
		#region Method: OnPalettePropertyChanged
		private void OnPalettePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Palette changes during initialization cause no repaint; EndInit's layout refreshes
			// the control.
			if(Flags[InitializingBit])
				return;

			Invalidate(true);
		}
		#endregion
		#endregion

		#region Methods: Protected Virual (New)
		/// <summary>
		/// Raises the OnPaletteChanged event
		/// </summary>
		protected virtual void OnPaletteChanged(NPalette Palette, PaletteChangeEventArgs e)
		{
			ApplyPalette(null);
		}
		#endregion

		#region Methods: Text
		/// <summary>
		/// Gets or sets the text displayed in the header.
		/// </summary>
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				// The header element may not exist yet while the base constructor sets Text, so it
				// is checked for null.
				if(HeaderElement != null)
					HeaderElement.Text = value;
			}
		}
		#endregion 
		#endregion

		#region Properties

		#region Properties: Public (New)

		#region Property: Animate
		/// <summary>
		/// Gets or sets a value whether the control will perform animation when changing its state.
		/// </summary>
		[DefaultValue(true)]
		[Description("Gets or sets a value whether the control will perform animation when changing its state.")]
		public bool Animate
		{
			get
			{
				return Flags[AnimateBit];
			}
			set
			{
				Flags[AnimateBit] = value;
			}
		}
		#endregion
		
		#region Property: FocusRect
		/// <summary>
		/// Gets or sets a value whether the control will display a focused rectangle around its header when focused.
		/// </summary>
		[DefaultValue(true)]
		[Description("Gets or sets a value whether the control will display a focused rectangle around its header when focused.")]
		public bool FocusRect
		{
			get
			{
				return Flags[FocusRectBit];
			}
			set
			{
				if(Flags[FocusRectBit] == value)
					return;

				Flags[FocusRectBit] = value;
				Invalidate(this.ElementBounds);
			}
		}
		#endregion
		
		#region Property: Animating
		/// <summary>
		/// Gets a value whether the control is in the middle of an animation.
		/// </summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool Animating
		{
			get
			{
				return Flags[m_iStateAnimating];
			}
		}
		#endregion
		
		#region Property: Expanding
		/// <summary>
		/// Gets a value whether the control is in the middle of expanding.
		/// </summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool Expanding
		{
			get
			{
				return Flags[ExpandingBit];
			}
		}
		#endregion
		
		#region Property: Collapsing
		/// <summary>
		/// Gets a value whether the control is in the middle of collapsing.
		/// </summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool Collapsing
		{
			get
			{
				return Flags[CollapsingBit];
			}
		}
		#endregion
		
		#region Property: DrawBorder
		/// <summary>
		/// Gets or sets a value whether a border will be drawn around the control.
		/// </summary>
		[DefaultValue(false)]
		[Description("Gets or sets a value whether a border will be drawn around the control.")]
		public bool DrawBorder
		{
			get
			{
				return Flags[DrawBorderBit];
			}
			set
			{
				if(DrawBorder == value)
					return;

				Flags[DrawBorderBit] = value;
				Invalidate(true);
			}
		}
		#endregion
		
		#region Property: Renderer 
		/// <summary>
		/// Gets or sets the renderer used to paint the control. When no renderer is set,
		/// one matching the current color scheme is used.
		/// </summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public NExpanderRenderer Renderer
		{
			get
			{
				if(m_Renderer != null)
					return m_Renderer;

				NExpanderRenderer renderer = null;

				// A renderer set by the caller is used as is; otherwise one is chosen from the
				// color scheme each time, so scheme changes take effect without resetting it.
				switch(m_Palette.ColorScheme)
				{
					case ColorScheme.WindowsDefault:
						if(m_Palette.IsXPThemeEnabled)
						{
							// Use the themed renderer
							renderer = NExpanderRenderer.ThemedRenderer;
						}
						else
						{
							// Use the classic windows renderer
							renderer = NExpanderRenderer.PlainRenderer;
						}
						break;

					default:
						renderer = NExpanderRenderer.Default;
						break;
				}

				return renderer;
			}
			set
			{
				m_Renderer = value;
				Invalidate(true);
			}
		}
		#endregion
		
		#region Property: HeaderFont
		/// <summary>
		/// Gets or sets the font to be used by the header item.
		/// </summary>
		[Description("Gets or sets the font to be used by the header item.")]
		public Font HeaderFont
		{
			get
			{
				if(HeaderFontValue == null)
					return DefaultHeaderFont;
				else
					return HeaderFontValue;
			}
			set
			{
				// The same font instance skips the relayout; the font is kept by reference and
				// disposed with the control.
				if(HeaderFontValue == value)
					return;

				HeaderFontValue = value;
				UpdateLayout();
			}
		}
		#endregion

		#region Property: HeaderImage
		/// <summary>
		/// Gets or sets the image to be displayed to the left of the header text.
		/// </summary>
		public Image HeaderImage
		{
			get
			{
				return HeaderImageSource;
			}
			set
			{
				if(HeaderImageSource == value)
					return;
				
				HeaderImageSource = value;
				if(HeaderImageSource != null)
				{
					// A non-null image only switches the header element to the default image; the
					// image itself is kept in HeaderImageSource and affects ElementBounds.
					HeaderElement.Image = DefaultHeaderImage;
				}
				else
				{
					HeaderElement.Image = null;
				}

				UpdateLayout();
			}
		}
		#endregion

		#region Property: HeaderImageSize
		/// <summary>
		/// Gets or sets the size of the image displayed to the left of the header text.
		/// </summary>
		public Size HeaderImageSize
		{
			get
			{
				return HeaderImageSizeValue;
			}
			set
			{
				if(HeaderImageSizeValue == value)
					return;

				// Both sides are clamped to at least 4 pixels. For example, a 0 x 2 size becomes 4
				// x 4.
				value.Width = Math.Max(4, value.Width);
				value.Height = Math.Max(4, value.Height);

				HeaderImageSizeValue = value;
				HeaderElement.ImageSize = new Size(HeaderImageSizeValue.Width, 1);
				UpdateLayout();
			}
		}
		#endregion

		#region Property: ArrowImageSet
		/// <summary>
		/// Gets the object that contains the set of collapse/expand images displayed by the header item.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Gets the object that contains the set of collapse/expand images displayed by the header item.")]
		public NExpanderArrowImageSet ArrowImageSet
		{
			get
			{
				return ArrowImages;
			}
		}
		#endregion

		#region Property: State
		/// <summary>
		/// Gets or sets the current state of the expander. This property
		/// can be used to expand or collapse the control.
		/// </summary>
		[DefaultValue(ExpanderState.Expanded)]
		[Description("Gets or sets the current state of the expander.")]
		public ExpanderState State
		{
			get
			{
				return m_State;
			}
			set
			{
				if(m_State == value)
					return;

				// don't animate in the designer
				if(DesignMode)
				{
					m_State = value;
					return;
				}

				ApplyState(value);
			}
		}
		#endregion


		#region Property: Background
		/// <summary>
		/// Gets or sets the segmented image used to render the background of the expander.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Gets or sets the segmented image used to render the background of the expander.")]
		public NSegmentedImage Background
		{
			get
			{
				return BackgroundSegments;
			}
		}
		#endregion
		
		#region Property: HeaderBackground
		/// <summary>
		/// Gets or sets the segmented image used to render the header background of the expander.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Gets or sets the segmented image used to render the header background of the expander.")]
		public NSegmentedImage HeaderBackground
		{
			get
			{
				return HeaderSegments;
			}
		}
		#endregion
		
		#region Property: HeaderCursor
		public Cursor HeaderCursor
		{
			get
			{
				return HeaderElement.Cursor;
			}
			set
			{
				HeaderElement.Cursor = value;
			}
		}
		#endregion
		#endregion

		#region Properties: Protected (New)
		#region Property: ShouldSerialize*
		/// <summary>
		/// Determines whether the HeaderFont property should be serialized. 
		/// </summary>
		protected virtual bool ShouldSerializeHeaderFont()
		{
			return HeaderFontValue != null;
		}
		
		/// <summary>
		/// Determines whether the HeaderImage property should be serialized. 
		/// </summary>
		protected virtual bool ShouldSerializeHeaderImage()
		{
			return HeaderImageSource != null;
		}
		
		/// <summary>
		/// Determines whether the ArrowImageSet property should be serialized. 
		/// </summary>
		protected virtual bool ShouldSerializeArrowImageSet()
		{
			return NUISystem.ShouldSerializeObject(ArrowImages);
		}
		
		/// <summary>
		/// Determines whether the HeaderImageSize property should be serialized. 
		/// </summary>
		protected virtual bool ShouldSerializeHeaderImageSize()
		{
			// 16 x 16 is treated as the default image size and is not serialized.
			return HeaderImageSizeValue != new Size(16, 16);
		}
		
		/// <summary>
		/// Determines whether the Background property should be serialized. 
		/// </summary>
		protected virtual bool ShouldSerializeBackground()
		{
			return NUISystem.ShouldSerializeObject(BackgroundSegments);
		}
		
		/// <summary>
		/// Determines whether the HeaderBackground property should be serialized. 
		/// </summary>
		protected virtual bool ShouldSerializeHeaderBackground()
		{
			return NUISystem.ShouldSerializeObject(HeaderSegments);
		}
		
		/// <summary>
		/// Determines whether the HeaderCursor property should be serialized. 
		/// </summary>
		protected virtual bool ShouldSerializeHeaderCursor()
		{
			// The hand cursor is treated as the default header cursor.
			return this.HeaderCursor != Cursors.Hand;
		}
		
		/// <summary>
		/// Determines whether the AnimationInfo property should be serialized. 
		/// </summary>
		protected virtual bool ShouldSerializeAnimationInfo()
		{
			// The animation info is serialized only when it differs from fade and slide both on,
			// 10 steps and an interval of 10.
			if(!AnimationData.Fade)
				return true;
			if(!AnimationData.Slide)
				return true;
			if(AnimationData.Steps != 10)
				return true;
			if(AnimationData.Interval != 10)
				return true;
			return false;
		}
		
		#endregion
		#endregion
		#endregion

		#region Members

		#region Members: Protected
		/// <summary>
		/// Gets the palette used to render the control.
		/// </summary>
		internal NPalette m_Palette;
		/// <summary>
		/// Gets or sets the current renderer.
		/// </summary>
		internal NExpanderRenderer m_Renderer;
		#endregion
		
		#region Members: Internal
		#region Member(s): Header and appearance

		/// <summary>
		/// The header element hosted by the control.
		/// </summary>
		internal ExpanderHeaderItem HeaderElement;
		/// <summary>
		/// Gets or sets the current bitmap to be displayed next to the header text of this object.
		/// </summary>
		internal System.Drawing.Image HeaderImageSource;
		/// <summary>
		/// Returns font to be used for header text.
		/// </summary>
		internal Font HeaderFontValue;
		/// <summary>
		/// Gets or sets the size of the image to appear next to the header text.
		/// </summary>
		internal Size HeaderImageSizeValue;
		/// <summary>
		/// Gets the object managing the collapse/expand image buttons.
		/// </summary>
		internal NExpanderArrowImageSet ArrowImages;
		/// <summary>
		/// The collapse/expand images loaded from the current theme.
		/// </summary>
		internal NExpanderArrowImageSet ThemeArrowImages;
		/// <summary>
		/// The segmented image of the background.
		/// </summary>
		internal NSegmentedImage BackgroundSegments;
		/// <summary>
		/// The segmented image of the header background.
		/// </summary>
		internal NSegmentedImage HeaderSegments;
		/// <summary>
		/// The size of the control in expanded state.
		/// </summary>
		internal Size ExpandedSize;
		/// <summary>
		/// Gets or sets the current state of the expander.
		/// </summary>
		internal ExpanderState m_State;
		/// <summary>
		/// Gets or sets the new (to-be-set) value of th object's State property. This member
		/// is valid only when control HOST is initialized.
		/// </summary>
		internal ExpanderState PendingState;
		/// <summary>
		/// control state bit vector
		/// </summary>
		internal BitVector32 Flags;
		/// <summary>
		/// animation info
		/// </summary>
		internal NImageAnimationInfo AnimationData;
		#endregion
		#endregion
		
		#region Members: Private
		#region Member(s): Animation
		/// <summary>
		/// The animation src and dst rects
		/// </summary>
		[NonSerialized]
		internal Rectangle AnimationSourceRect;
		[NonSerialized]
		internal Rectangle AnimationDestRect;
		/// <summary>
		/// The current animation frame
		/// </summary>
		[NonSerialized]
		internal Image AnimationFrame;
		/// <summary>
		/// The image of the content being animated
		/// </summary>
		[NonSerialized]
		internal Image AnimationSnapshot;
		internal static Size s_HeaderImageSize;
		internal static Font DefaultHeaderFont;
		internal static Image DefaultHeaderImage;
		#endregion
		
		#region Member(s): State bits
		internal static int AnimateBit;

		internal static int ExpandingBit;
		internal static int CollapsingBit;
		/// <summary>
		/// Set for the whole span from the start of a collapse or expand animation to
		/// OnAnimationEnded.
		/// </summary>
		internal static int m_iStateAnimating;

		/// <summary>
		/// animation bits of state
		/// </summary>
		internal static int AnimatingDownBit;
		internal static int ExpandOnEndBit;
		
		internal static int InitializingBit;
		
		internal static int CapturingBit;
		
		internal static int DrawBorderBit;
		
		internal static int ResizingBit;

		/// <summary>
		/// Set between BeginSnapshot and EndSnapshot, while the cached frame replaces the live
		/// paint.
		/// </summary>
		internal static int CachedPaintBit;
		
		internal static int FocusRectBit;
		#endregion
		#endregion
		
		#region Events
		private static object EventStateChanged;
		private static object EventAnimationBegin;
		private static object EventAnimationEnd;
		#endregion
		#endregion
	}
	#endregion
}
