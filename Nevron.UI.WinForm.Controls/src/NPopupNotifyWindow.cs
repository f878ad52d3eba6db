namespace Nevron.UI.WinForm.Controls
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Collections.Specialized;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using Microsoft.Win32;

	using Nevron.Dom;
	using Nevron.UI;
	using Nevron.Utility;
	using Nevron.UI.WinForm.Controls;
	using Nevron.GraphicsCore;	
	
	/// <summary>
	/// The NPopupNotifyWindow class visualizes a single notification window that can
	/// be displayed using animation.
	/// </summary>
	[ToolboxItem(false)]
	public partial class NPopupNotifyWindow : NDecorator
	{	
		#region Events

		/// <summary>
		/// This event is invoked after the window is displayed and animation has ended.
		/// </summary>
		public event EventHandler Displayed
		{
			add
			{
				base.Events.AddHandler(EVENT_DISPLAYED, value);
			}
			remove
			{
				base.Events.RemoveHandler(EVENT_DISPLAYED, value);
			}
		}
		/// <summary>
		/// This event is invoked after the window is hidden.
		/// </summary>
		public event EventHandler Closed
		{
			add
			{
				base.Events.AddHandler(EVENT_CLOSED, value);
			}
			remove
			{
				base.Events.RemoveHandler(EVENT_CLOSED, value);
			}
		}
		/// <summary>
		/// This event is invoked when a caption button item is clicked.
		/// </summary>
		public event NUIItemEventHandler CaptionButtonClick
		{
			add
			{
				base.Events.AddHandler(EVENT_CAPTIONBUTTONCLICK, value);
			}
			remove
			{
				base.Events.RemoveHandler(EVENT_CAPTIONBUTTONCLICK, value);
			}
		}
		/// <summary>
		/// This event is invoked when an options menu command is clicked.
		/// </summary>
		public event CommandEventHandler OptionsCommandClick
		{
			add
			{
				base.Events.AddHandler(EVENT_OPTIONSCOMMANDCLICK, value);
			}
			remove
			{
				base.Events.RemoveHandler(EVENT_OPTIONSCOMMANDCLICK, value);
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// A default constructor.
		/// </summary>
		public NPopupNotifyWindow()
		{
			NUIManager.ValidateLicense(this.GetType(), EditionType.WinFormControls);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Displays the popup window.
		/// </summary>
		public void ShowPopup()
		{
			// Adjust button images
			NCaptionButtonItem button = m_Element.CaptionElement.GetChildAt(1) as NCaptionButtonItem;
			// Only visible buttons get the custom images; empty images in the source leave the
			// current ones in place.
			if (button != null && button.Visible)
			{
				CopyImages(button.ImageSet, OptionsImages);
			}

			button = m_Element.CaptionElement.GetChildAt(2) as NCaptionButtonItem;
			if (button != null && button.Visible)
			{
				CopyImages(button.ImageSet, CloseImages);
			}

			// Show popup
			Point location = GetPopupLocation(); 
			Size size = GetSize();
			
			ShowPopup(new Rectangle(location, size));
		}
		/// <summary>
		/// Hides the popup window without animation.
		/// </summary>
		public void HidePopup()
		{
			// Stop animation
			NUser32.ShowWindow(this.Handle, SW_HIDE);
			NTimerManager.Instance.StopAll(this);
			EndAnimation();
			
			// Close
			Flags[VisibleMask] = false;
			// -1 matches no opacity value in 0..255, so the next SetOpacity call always reaches
			// the window instead of being skipped as unchanged.
			LayeredOpacity = -1;

			// Dispose of image
			if (CapturedImage != null)
			{
				CapturedImage.Dispose();
				CapturedImage = null;
			}

			// Fire event
			this.OnClosed(EventArgs.Empty);			
		}
		#endregion

		#region Overrides

		#region Element
		/// <summary>
		/// Overriden to return the element bounds.
		/// </summary>
		public override Rectangle ElementBounds
		{
			get
			{ 
				if(Layout == null)
					return base.ElementBounds;
				
				return Layout.ElementBounds;				
			}
		}
		/// <summary>
		/// Overriden to return the default size.
		/// </summary>
		protected override Size DefaultSize
		{
			get
			{ 
				if(Layout == null)
					return base.DefaultSize;

				return Layout.DefaultSize;			
			}
		}
		#endregion

		#region CreateParams
		/// <summary>
		/// Overriden to create the popup window.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams ret = new CreateParams();
				// Mono cannot create a window without a caption.
				ret.Caption = Text;
                ret.Style = WS_POPUP;
				int dwStyle = WS_EX_TOOLWINDOW;
                if (Flags[TopMostMask])
                    dwStyle |= WS_EX_TOPMOST;		
				
				// WS_EX_LAYERED is needed before SetLayeredWindowAttributes can apply alpha; it is
				// set whenever the popup is translucent or fades.
				if (Opacity < 255 || (Animation & PopupAnimation.Fade) == PopupAnimation.Fade)
                    dwStyle |= WS_EX_LAYERED;
				
				ret.ExStyle = dwStyle;

				return ret;
			}
		}
		#endregion

		#region Initialize
		/// <summary>
		/// Overriden to correctly initialize the control.
		/// </summary>
		protected override void InitializeDefault()
		{
			// Initialize logic
			Layout = new PopupLayout(this);

			// Subscribed here and removed in PerformDispose; it clears LockedBounds when desktop
			// settings change so the popup follows the new taskbar.
			SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(this.OnUserPreferenceChanged);

			// Call base
			base.InitializeDefault();

			OptionsImages = new NUIItemImageSet();
			CloseImages = new NUIItemImageSet();
			CaptionFillInfo = new NFillInfo();
			Flags = new BitVector32();
			graphicsOptions.SmoothingMode = SmoothingMode.None;
			AppBarData = new NShell32.APPBARDATA();
			// cbSize must be set for SHAppBarMessage to accept the structure.
			AppBarData.cbSize = Marshal.SizeOf(AppBarData);
			OptionsCommands = new NCommandCollection();
			AnchorBounds = Rectangle.Empty;
			AnimationInterval = 20;
			AnimationSteps = 20;
			
			// Animation
			Opacity = 255;
			LayeredOpacity = -1;
			DisplayDuration = 5000;
			Animation = PopupAnimation.Fade;
			SlideDistance = 10;
			Flags[AutoHideMask] = true;
			Flags[TopMostMask] = true;
			Flags[HideOnMouseLeaveMask] = true;
			Flags[CaptionHitTestMask] = true;
			Flags[FadeMask] = true;
			Flags[OptionsButtonVisibleMask] = true;
			Flags[CloseButtonVisibleMask] = false;
			Flags[LockPositionMask] = true;
			
			// Initialize elements
			m_Element = new PopupNotifyLayout(this);
			Element = m_Element;
					
			m_Element.CaptionElement.ButtonItemClick += new NUIItemEventHandler(this.OnCaptionButtonItemClick);

			// Populate palette with defaults
			Layout.InitializeDefault();
		}
		#endregion

        #region BeginPaint
        /// <summary>
        /// Overridden to give the renderer a chance to prepare before rendering.
        /// </summary>
        /// <param name="g"></param>
        protected override void BeginPaint(Graphics g)
        {
            base.BeginPaint(g);

            ActiveRenderer = this.Renderer;

            if(ActiveRenderer != null)
            {
                ActiveRenderer.Palette = this.m_Palette;
            }
        }
        #endregion

        #region EndPaint
        /// <summary>
        /// Overridden to clear the paint data.
        /// </summary>
        protected override void EndPaint()
        {
            base.EndPaint();

            ActiveRenderer = null;
        }
        #endregion

		#region PerformDispose
		/// <summary>
		/// Overriden to hide the popup's window.
		/// </summary>
		/// <param name="bManaged"></param>
		protected override void PerformDispose(bool bManaged)
		{
			// Hiding first stops timers that would otherwise tick on a disposed control.
			if(Flags[VisibleMask])
				HidePopup();

			// Removing the handler matters because SystemEvents holds static references and would
			// otherwise keep this control alive.
			SystemEvents.UserPreferenceChanged -= new UserPreferenceChangedEventHandler(this.OnUserPreferenceChanged);

			if(this.RegionPath != null)
				this.RegionPath.Dispose();

			// Call base
			base.PerformDispose (bManaged);
		}
		#endregion

		#region RenderFilling
		/// <summary>
		/// Overriden to render the background.
		/// </summary>
		/// <param name="g"></param>
		protected override void RenderFilling(Graphics g)
		{
			// Call base
			base.RenderFilling (g);
			
			// Render filling
			if(Layout != null)
				Layout.RenderFilling(g);
		}
		#endregion

		#region UpdateFromPalette
		/// <summary>
		/// Updates the control from its color palette.
		/// </summary>
		/// <param name="palette">Color palette to update from</param>
		protected override void UpdateFromPalette(NPalette palette)
		{
			// Call base
			base.UpdateFromPalette (palette);
			
			// set fore color
			this.ForeColor = m_Palette.m_ColorTable.m_MainText.Color;
			
			// Set fill
			CaptionFillInfo.fallbackColor = m_Palette.m_ColorTable.m_PrimaryFill.Color;
			CaptionFillInfo.gradient1Override = m_Palette.m_ColorTable.m_PrimaryFill.Light;
			CaptionFillInfo.gradient2Override = m_Palette.m_ColorTable.m_PrimaryFill.Color;

            m_Element.CaptionElement.Content.ForeColor = m_Palette.m_ColorTable.m_CaptionText.Color;
		}

		#endregion

		#region OnPaint
		/// <summary>
		/// Overriden to draw the caption.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Foreground painting is suppressed while animating; OnPaintBackground already drew
			// the snapshot.
			if (Flags[m_iStateAnimating])
				return;
			
			base.OnPaint (e);
		}
		#endregion

		#region OnPaintBackground
		/// <summary>
		/// This method is overriden to paint on the control client area.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Rectangle rect = this.ClientRectangle;
			Graphics g = e.Graphics;

			// Check animation image
			if (Flags[m_iStateAnimating] && CapturedImage != null)
			{
				// During animation the pre-rendered snapshot is drawn unscaled so partly shown
				// frames crop the finished image instead of re-laying out the content.
				g.DrawImageUnscaled(CapturedImage, rect);
				return;
			}

			// Check popup image
			if (CaptionBitmap == null)
			{
				base.OnPaintBackground (e);
				return;
			}

			// Render popup image
			g.DrawImage(CaptionBitmap, rect);

			// Render caption
			this.BeginPaint(g);
			this.RenderCaption(g);
			this.EndPaint();
		}
		#endregion

		#region WndProc

		/// <summary>
		/// Processes window messages
		/// </summary>
		/// <param name="m"></param>
		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				// Default processing runs first so that only points the system reports as client
				// area are reinterpreted.
				case WM_NCHITTEST: 
					base.WndProc(ref m);
	
					int hr = m.Result.ToInt32();
					if (HTCLIENT != hr)
						return;

					// Report the moveable area of the caption as caption, so that the popup can be dragged
					if (!Flags[CaptionHitTestMask])
						return;

					Point mouse = this.ClientMouse;
					Rectangle moveableBounds = this.GetMoveableBounds();
					if (moveableBounds.Contains(mouse))
					{
						// Make sure not to hide the embedded buttons
						INUIElement element = m_Element.CaptionElement.ChildFromPoint(mouse, true);
						// Caption buttons must stay in the client area, otherwise reporting
						// HTCAPTION would make them drag the window instead of receiving clicks.
						if (element is NCaptionButtonItem)
						{
							return;
						}

						// HTCAPTION lets the system move the window when the caption is dragged.
						m.Result = new IntPtr(HTCAPTION);
					}

					return;

				case WM_ENTERSIZEMOVE:
					// Dragging stops the animation and restarts the display time
					if (Flags[m_iStateAnimating])
					{
						// A drag during animation ends it at once and restarts the full display
						// time (when the popup hides by itself), so the popup cannot vanish mid-drag.
						NTimerManager.Instance.StopAll(this);
						EndAnimation();
						if (Flags[AutoHideMask])
							NTimerManager.Instance.StartTimer(this, DisplayDuration, TimerAutostartStep, null);
					}
					break;

				case WM_EXITSIZEMOVE:
					base.WndProc(ref m);
					// Remembering the dragged position lets the next show reuse it while
					// LockPositionMask is set.
					LockedBounds = this.Bounds;
					return;

				case WM_NCMOUSELEAVE:
				case WM_MOUSELEAVE:
					// On mouse leave the opacity drops back to the configured value, but only when
					// fading is on, the popup is translucent and no animation is running.
					if (Flags[m_iStateAnimating] || !Flags[FadeMask] ||
                        Opacity >= 255 || ContainsMouse())
					{
						break;
					}

					SetOpacity(Opacity);
					break;

				case WM_NCMOUSEMOVE:
				case WM_MOUSEMOVE:
					if (Flags[FadeMask] && LayeredOpacity < 255)
					{
						// While animating, only the animation's value is raised so the next step
						// applies it; SetOpacity directly would be overwritten.
						if (Flags[m_iStateAnimating])
							CurrentOpacity = 255;
						else
							SetOpacity(255);
					}

					if (m.Msg == WM_NCMOUSEMOVE)
					{
						// The system sends WM_NCMOUSELEAVE only after TrackMouseEvent is
						// requested; without this the non-client leave would never arrive.
						NControlHelper.TrackMouseEvent(this, TME_LEAVE | TME_NONCLIENT);
					}
					break;
			}

			// Allow default message processing
			base.WndProc (ref m);
		}
		#endregion

		#region ProcessTimerTick
		/// <summary>
		/// Processes the timer ticks.
		/// </summary>
		/// <param name="timer">NTimer object requesting tick processing.</param>
		protected override void ProcessTimerTick(NTimer timer)
		{
			switch (timer.Code)
			{
				case TimerShowStep:
					AnimateShowStep();
					break;

				case TimerHideStep:
					AnimateHideStep();
					break;

				case TimerAutostartStep:
					OnDisplayTimeout();
					break;
			}
		}
		#endregion
		#endregion

		#region Protected Methods
		
		#region Paint
		/// <summary>
		/// This method is used to render the pop up's caption.
		/// </summary>
		/// <param name="g">A reference to a System.Drawing.Graphics object.</param>
		protected internal virtual void RenderCaption(Graphics g)
		{
			// Check if we have an actual paint renderer and caption bar element
			if (ActiveRenderer == null ||
				!m_Element.CaptionElement.Visible)
				return;
			
            // Render caption
            ActiveRenderer.RenderCaption(g, this.CaptionFillInfo, m_Element.CaptionElement);
		}


		/// <summary>
		/// Gets the moveable bounds of the caption bar.
		/// </summary>
		/// <returns></returns>
		protected virtual Rectangle GetMoveableBounds()
		{	
			if(Layout == null)
				return Rectangle.Empty;

			return Layout.GetMoveableBounds();
		}
		/// <summary>
		/// Returns the rectangle occupied by the caption bar.
		/// </summary>
		/// <returns></returns>
		protected internal virtual Rectangle GetCaptionBounds()
		{	
			if(Layout == null)
				return Rectangle.Empty;

			return Layout.GetCaptionBounds();
		}
		
		/// <summary>
		/// Returns the bounds of the content element.
		/// </summary>
		/// <returns></returns>
		protected internal virtual Rectangle GetContentBounds()
		{	
			if(Layout == null)
				return Rectangle.Empty;

			return Layout.GetContentBounds();
		}
		#endregion
		
		#region Events
		/// <summary>
		/// This method is invoked when a button on the caption bar is pressed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnCaptionButtonItemClick(object sender, NUIItemEventArgs e)
		{
			if(m_Container != null)
			{
				m_Container.OnCaptionButtonItemClick(e);
				
				// A handled event from the container skips the built-in close and options
				// behavior.
				if(e.Handled)
					return;
			}

			switch (((INIdentifiable)e.Item).Id)
			{
				case CloseButtonId:
					HidePopup();
					break;
				
				case OptionsButtonId:
					DisplayOptions();
					break;
			}
		}
		#endregion

		#region Renderer
		/// <summary>
		/// Gets the default renderer for this control.
		/// </summary>
		protected virtual NPopupNotifyRenderer DefaultRenderer
		{
			get
			{	
				if(Layout == null)
					return null;

				return Layout.DefaultRenderer;
			}
		} 
		#endregion

		#region On..
		/// <summary>
		/// This method is invoked when the window is hidden.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnClosed(EventArgs e)
		{
			if (m_Container != null)
			{
				m_Container.OnClosed(e);
			}
		}
		/// <summary>
		/// This method is invoked when the window is displayed
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnDisplayed(EventArgs e)
		{
			if (m_Container != null)
			{
				m_Container.OnDisplayed(e);
			}
		}
		/// <summary>
		/// Displays the options.
		/// </summary>
		protected virtual void DisplayOptions()
		{
			NUIItem item = m_Element.CaptionElement.GetChildFromId(OptionsButtonId) as NUIItem;

			if (item == null)
			{
				return;
			}

			// The flag stops auto-hide while the menu is open; it is cleared once the menu closes.
			Flags[OptionsMenuOpenMask] = true;

			NContextMenu menu = new NContextMenu();

			menu.Commands.AddRange(this.OptionsCommands.ToArray());
			Rectangle r = this.RectangleToScreen(item.Bounds);
			Point point = new Point(r.X, r.Bottom);
			menu.CommandClick += new Nevron.UI.WinForm.Controls.CommandEventHandler(this.OnOptionsMenuCommandClick);

			// Show is expected to block until the menu closes, since the commands are cleared and
			// the menu disposed right after it.
			menu.Show(this, point);

			menu.Commands.Clear();
			menu.Dispose();

			item.ItemState = ItemState.None;
			Flags[OptionsMenuOpenMask] = false;
		}
		/// <summary>
		/// This method is invoked when the menu options are clicked
		/// </summary>
		protected virtual void OnOptionsMenuCommandClick(object sender, CommandEventArgs e)
		{
			if (m_Container != null)
			{
				m_Container.OnOptionsMenuCommandClick(e);
			}
		} 
		#endregion

		#endregion

		#region Protected Internal Methods
		/// <summary>
		/// Gets the size of the popup.
		/// </summary>
		/// <returns></returns>
		protected internal virtual Size GetSize()
		{	
			if(Layout == null)
				return Size.Empty;

			return Layout.GetSize();
		}
		
		/// <summary>
		/// Updates the region of this window.
		/// </summary>
		protected  virtual void UpdateWindowRegion()
		{
			if(Layout != null)
				Layout.UpdateWindowRegion();
		}
		
		/// <summary>
		/// Initializes the embedded buttons.
		/// </summary>
		protected virtual void EnableEmbeddedButtons()
		{
			// first button
			NUIItem item = m_Element.CaptionElement.GetChildAt(1) as NUIItem;

			if (item != null)
			{
				item.Visible = Flags[OptionsButtonVisibleMask];
			}

			// second button
			item = m_Element.CaptionElement.GetChildAt(2) as NUIItem;
			
			if (item != null)
			{
				item.Visible = Flags[CloseButtonVisibleMask];
			}
		}
		#endregion

		#region Internal Methods
		
		#region Help methods

		/// <summary>
		/// Gets the location of the popup
		/// </summary>
		/// <returns></returns>
		internal Point GetPopupLocation()
		{
			// 1) Last bounds 
			if (Flags[LockPositionMask] &&
				LockedBounds != Rectangle.Empty)
			{
				return this.LockedBounds.Location;
			}

			// 2) Explicit location
			if (AnchorBounds.Location != Point.Empty)
			{
				return this.AnchorBounds.Location;
			}

			// 3) Corner of the screen next to the task bar
			NShell32.SHAppBarMessage(ABM_GETTASKBARPOS, ref AppBarData);
			Rectangle r = SystemInformation.VirtualScreen;
			Size size = this.GetSize();
			Rectangle rectBar = NLayoutHelper.RectangleFromRect(this.AppBarData.rc);
			DockStyle edge = NShell32.GetTaskBarDockEdge(AppBarData.uEdge);

			int x = 0;
			int y = 0;
	
			switch (edge)
			{
				case DockStyle.Bottom:
					// __LOWER RIGHT__
					x = r.Right - size.Width - PopupMargin;
					// Bottom taskbar: the popup sits PopupMargin above the bar's top edge,
					// right-aligned to the screen edge.
					y = rectBar.Top - size.Height - PopupMargin;
					break;
					
				case DockStyle.Top:
					// __UPPER RIGHT__
					x = r.Right - size.Width - PopupMargin;
					y = r.Top + rectBar.Height + PopupMargin;
					break;

				case DockStyle.Left:
					// __UPPER LEFT__
					x = r.Left + rectBar.Width + PopupMargin;
					y = r.Top  + PopupMargin;
					break;

				case DockStyle.Right:
					// __UPPER RIGHT__
					x = r.Right - rectBar.Width - PopupMargin - size.Width;
					y = r.Top + PopupMargin;
					break;
			}

			return new Point(x, y);
		}
		
		/// <summary>
		/// Sets the opacity of the layered window
		/// </summary>
		/// <param name="opacity"></param>
		internal void SetOpacity(int opacity)
		{	
			// Skips the native call when nothing changed; LayeredOpacity caches the last applied
			// alpha and is reset to -1 on hide.
			if (LayeredOpacity == opacity) 
				return;
			
			LayeredOpacity = opacity;
			int crKey = ColorTranslator.ToWin32(Color.Empty);

			// apply alpha setting
            NUser32.SetLayeredWindowAttributes(this.Handle, crKey, (byte)opacity, LWA_ALPHA);
		}
		/// <summary>
		/// Returns true if the current state contains the specifed state
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		internal bool GetFlag(int key)
		{
			return Flags[key];
		}
		/// <summary>
		/// Sets the specified state
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		internal void SetFlag(int key, bool value)
		{
			Flags[key] = value;
		}
		/// <summary>
		/// Initializes and starts the hide animation
		/// </summary>
		internal void StartAnimation()
		{
			// Despite running at show time elsewhere, this path drives the hide animation only: it
			// starts TimerHideStep from the current bounds and opacity.
			RemainingSteps = AnimationSteps;
			// AnimateHideStep never reads TargetBounds; emptying it keeps stale show-animation
			// targets from being reused.
			TargetBounds = Rectangle.Empty;
			CurrentBounds = this.Bounds;
			CurrentOpacity = Opacity;
			
			// compute incrementation values
			StepWidth  = CurrentBounds.Width/AnimationSteps;
			StepHeight = CurrentBounds.Height/AnimationSteps;
			StepOpacity  = Opacity/AnimationSteps;

			StepWidth = Math.Max(1, StepWidth);
			StepHeight = Math.Max(1, StepHeight);
			StepOpacity = Math.Max(1, StepOpacity);

			// set internal state
			Flags[AnimationRunningMask] = true;
			Flags[m_iStateAnimating] = true;
			
			// start animating
			NTimerManager.Instance.StartTimer(this, AnimationInterval, TimerHideStep, null);
		}
		/// <summary>
		/// Ends the animation
		/// </summary>
		internal void EndAnimation()
		{
			Flags[AnimationRunningMask] = false;
			Flags[AnimatingFlagMask] = false;
			Flags[m_iStateAnimating] = false;
		}
		/// <summary>
		/// Performs a show animation step
		/// </summary>
		internal void AnimateShowStep()
		{
			if ((Animation & PopupAnimation.Slide) == PopupAnimation.Slide)
			{
				DockStyle taskbarPosition = NShell32.GetTaskBarDockEdge(AppBarData.uEdge);
				switch (taskbarPosition)
				{
					case DockStyle.Bottom:
						CurrentBounds.Y -= StepHeight;
						CurrentBounds.Height += StepHeight;
						// Clamping to TargetBounds.Y keeps the rising top edge from overshooting
						// the final position when StepHeight does not divide the height evenly.
						CurrentBounds.Y = Math.Max(TargetBounds.Y, CurrentBounds.Y);
						break;
					
					case DockStyle.Top:
						CurrentBounds.Height += StepHeight;
						break;
					
					case DockStyle.Left:
						CurrentBounds.Width += StepWidth;
						break;
						
					case DockStyle.Right:
						CurrentBounds.X -= StepWidth;
						CurrentBounds.Width += StepWidth;
						CurrentBounds.X = Math.Max(TargetBounds.X, CurrentBounds.X);
						break;
				}
			
				// the last frame snaps to the target bounds
				if (RemainingSteps == 1)
				{
					// Rounded steps rarely sum to the exact size, so the last frame snaps to the
					// target to end on the requested rectangle.
					CurrentBounds = TargetBounds;
				}
			}
			
			if ((Animation & PopupAnimation.Fade) == PopupAnimation.Fade)
			{
				CurrentOpacity += StepOpacity;
				if (RemainingSteps == 1)
				{
					CurrentOpacity = Opacity;
				}
				
				int iUpper = Opacity;
				
				// if the mouse is in the popup,
				// the window must be set as completely opaque
				if (Flags[FadeMask])
				{
					// While the mouse is over the popup the fade-in is allowed to reach full
					// opacity, matching the mouse-move handling in WndProc.
					iUpper = ContainsMouse() ? 255 : Opacity;
				}
				
				CurrentOpacity = Math.Min(iUpper, CurrentOpacity);
				
				// set it as layered window attribute
				SetOpacity(CurrentOpacity);
			}

			// the last frame can sometimes overlap the bounds of the control
			// and causes flicker. This is not good, so we need to avoid it
			CurrentBounds.Height = Math.Min(TargetBounds.Height, CurrentBounds.Height);
			CurrentBounds.Width = Math.Min(TargetBounds.Width, CurrentBounds.Width);

			// set the animation bounds
			this.Bounds = CurrentBounds;

			// decrement the step
			RemainingSteps--;
			if (RemainingSteps > 0)
			{
				return;
			}

			// stop the animation timer
			NTimerManager.Instance.StopTimer(this, TimerShowStep, null);
			EndAnimation();
				
			// pop up has shown up completely
			if (Flags[FadeMask] &&
				Opacity < 255 && 
				ContainsMouse())
			{
				SetOpacity(255);
			}

			// Notify the world that the popup is displayed
			if(Flags[VisibleMask])
				this.OnDisplayed(EventArgs.Empty);

			// do we have an auto hide time
			if (!Flags[AutoHideMask])
			{
				return;
			}

			// auto time
			NTimerManager.Instance.StartTimer(this, DisplayDuration, TimerAutostartStep, null);
		}
		/// <summary>
		/// Performs a hide animation step
		/// </summary>
		internal void AnimateHideStep()
		{
			// If the mouse returned or a menu or capture is active, the hide animation is
			// abandoned and the popup is restored.
			if (!CanAutoHide())
			{
				RestorePopup();
				return;
			}

			if ((Animation & PopupAnimation.Slide) == PopupAnimation.Slide)
			{
				DockStyle taskbarPosition = NShell32.GetTaskBarDockEdge(AppBarData.uEdge);
				switch (taskbarPosition)
				{
					case DockStyle.Bottom:
						CurrentBounds.Y += StepHeight;
						CurrentBounds.Height -= StepHeight;
						break;

					case DockStyle.Top:
						CurrentBounds.Height -= StepHeight;
						break;

					case DockStyle.Left:
						CurrentBounds.Width -= StepWidth;
						break;

					case DockStyle.Right:
						CurrentBounds.X += StepWidth;
						CurrentBounds.Width -= StepWidth;
						break;
				}
			}

			if ((Animation & PopupAnimation.Fade) == PopupAnimation.Fade)
			{
				CurrentOpacity -= StepOpacity;
				CurrentOpacity = Math.Max(0, CurrentOpacity);
				SetOpacity(CurrentOpacity);
			}

			// Clamped at zero because Rectangle accepts negative sizes and the last step can
			// overshoot.
			CurrentBounds.Height = Math.Max(0, CurrentBounds.Height);
			CurrentBounds.Width = Math.Max(0, CurrentBounds.Width);

			// set the animation bounds
			this.Bounds = CurrentBounds;

			RemainingSteps--;
			if (RemainingSteps > 0)
			{
				return;
			}

			// HidePopup stops all timers, clears the animation flags and raises Closed, so nothing
			// more runs after the last step.
			HidePopup();
		}
		/// <summary>
		/// This is the handler of the display time timer
		/// </summary>
		internal void OnDisplayTimeout()
		{
			// The display timer keeps firing until the popup can hide, so hovering the mouse
			// postpones the hide rather than cancelling it.
			if (!this.CanAutoHide())
			{
				return;
			}

			// stop display timer because it's expired
			NTimerManager.Instance.StopTimer(this, TimerAutostartStep, null);
			// With no animation there are no steps to run, so the popup hides at once.
			if (Animation == PopupAnimation.None)
			{
				HidePopup();
				return;
			}
			
			// end animation if any
			EndAnimation();

			this.StartAnimation();
		}
		/// <summary>
		/// Returns true if the popup can be hidden after the display time has expired.
		/// </summary>
		/// <returns></returns>
		internal bool CanAutoHide()
		{
			// An open options menu or mouse capture blocks hiding; without HideOnMouseLeaveMask
			// the mouse position is ignored.
			if(this.Capture || Flags[OptionsMenuOpenMask])
				return false;
			
			if (!(Flags[HideOnMouseLeaveMask]))
				return true;

			return !ContainsMouse();
		}
		/// <summary>
		/// Shows the popup at the given position with the given size.
		/// </summary>
		/// <param name="screenBounds"></param>
		internal void ShowPopup(Rectangle screenBounds)
		{
			if (this.IsHandleCreated)
			{
				// Recreating the handle makes CreateParams run again, so changes to TopMostMask,
				// Opacity or Animation since the last show reach the window styles.
				this.RecreateHandle();
			}
			else
			{
				// initializes the handle
				this.CreateControl();
			}

			// RecreateHandle above has already run, so a second call while visible hides the popup
			// and returns instead of showing it again; calling ShowPopup twice toggles it.
			if (Flags[VisibleMask])
			{
				HidePopup();
				return;
			}
			
			// create layout, create window
			this.UpdateWindowRegion();

			// enable embedded buttons according to the popup properties.
			this.EnableEmbeddedButtons();

			// set common state
			Flags[VisibleMask] = true;
			
			// create render image for animation.
			this.PrepareSnapshot(screenBounds);
			
			// now we need to show it
			NUser32.ShowWindow(this.Handle, SW_SHOWNOACTIVATE);

			// set layered window settings
			this.SetOpacity(Opacity);

			// save actual pop up bounds
			RequestedBounds = screenBounds;
			// LockedBounds is overwritten on every show, so with LockPositionMask set the next
			// show reuses this rectangle unless a drag (WM_EXITSIZEMOVE) or a desktop preference
			// change replaces or clears it.
			LockedBounds = screenBounds;

			// start animation
			if (Animation == PopupAnimation.None)
			{
				this.Bounds = screenBounds;
				// don't forget to start the auto hide timer
				if (Flags[AutoHideMask])
					NTimerManager.Instance.StartTimer(this, DisplayDuration, TimerAutostartStep, null);
				this.OnDisplayed(EventArgs.Empty);
				return;
			}
			
			this.BeginShowAnimation(screenBounds);
		}
		/// <summary>
		/// Creates the bitmap rendered of the popup.
		/// </summary>
		/// <param name="screenBounds"></param>
		internal void PrepareSnapshot(Rectangle screenBounds)
		{	
			// make sure to dispose of any old image
			if (CapturedImage != null)
			{
				CapturedImage.Dispose();
				CapturedImage = null;
			}

			if (Animation == PopupAnimation.None)
			{
				return;
			}
			
			// set the actual bounds to the animation bounds
			Rectangle saveBounds = this.Bounds;
			// The snapshot is printed at the final size, not the current one, so animation frames
			// show the finished popup; the old bounds are restored after printing.
			this.Bounds = screenBounds;

			// layout the control
			m_Element.PerformLayout();
			
			// print the control client area to an image
			CapturedImage = NControlHelper.PrintClient(this);

			// restore bounds
			this.Bounds = saveBounds;
		}
		/// <summary>
		/// Assigns the source imageset images that are not empty to the destination image sets.
		/// </summary>
		/// <param name="dest"></param>
		/// <param name="source"></param>
		internal void CopyImages(NUIItemImageSet dest, NUIItemImageSet source)
		{
			// Normal image
			Image image = source.NormalImage;
			if(image != null)
				dest.NormalImage = image;

			// Hot image
			image = source.HotImage;
			if(image != null)
				dest.HotImage = image;

			// Pressed image
			image = source.PressedImage;
			if(image != null)
				dest.PressedImage = image;
		}
		/// <summary>
		/// Returns True, when we are captured or the mouse is in our client rectangle
		/// </summary>
		/// <returns></returns>
		internal Boolean ContainsMouse()
		{
			if(this.Capture)
				return true;

			return NControlHelper.ControlContainsMouse(this, true);
		}
		/// <summary>
		/// Returns the element bounds of the base class
		/// </summary>
		internal Rectangle BaseElementBounds
		{
			get
			{
				return base.ElementBounds;
			}
		}
		/// <summary>
		/// Resets the locked position when the desktop settings change
		/// </summary>
		private void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
		{
			if(e.Category == UserPreferenceCategory.Desktop)
				LockedBounds = Rectangle.Empty;
		}
		#endregion

		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the renderer for this control.
		/// </summary>
		public virtual NPopupNotifyRenderer Renderer
		{
			get
			{
				if(m_Renderer != null)
					return m_Renderer;

				return this.DefaultRenderer;
			}
			set
			{
				if (m_Renderer == value)
					return;

				m_Renderer = value;

				base.Invalidate(true);
			}
		}
		#endregion

		#region Fields

		#region Private Fields
		/// <summary>
		/// An animation step event code.
		/// </summary>
		private const int TimerShowStep = 0;
		/// <summary>
		/// A hide animation step event code.
		/// </summary>
		private const int TimerHideStep = 1;
		/// <summary>
		/// The display time event code.
		/// </summary>
		private const int TimerAutostartStep = 2;

		private const int CloseButtonId = 0;
		private const int OptionsButtonId = 1;

		private const int WS_POPUP = unchecked((int)0x80000000);
		private const int WS_EX_TOOLWINDOW = 0x00000080;
		private const int WS_EX_TOPMOST = 0x00000008;
		private const int WS_EX_LAYERED = 0x00080000;

		private const int WM_NCHITTEST = 0x0084;
		private const int WM_NCMOUSEMOVE = 0x00A0;
		private const int WM_MOUSEMOVE = 0x0200;
		private const int WM_ENTERSIZEMOVE = 0x0231;
		private const int WM_EXITSIZEMOVE = 0x0232;
		private const int WM_NCMOUSELEAVE = 0x02A2;
		private const int WM_MOUSELEAVE = 0x02A3;

		private const int HTCLIENT = 1;
		private const int HTCAPTION = 2;
		private const uint TME_LEAVE = 0x00000002;
		private const uint TME_NONCLIENT = 0x00000010;
		private const int SW_HIDE = 0;
		private const int SW_SHOWNOACTIVATE = 4;
		private const int LWA_ALPHA = 0x00000002;
		private const int ABM_GETTASKBARPOS = 5;

		/// <summary>
		/// The distance between the popup and the screen or task bar edge.
		/// </summary>
		private static int PopupMargin = 1;

		internal Int32				Opacity;
		internal Int32				DisplayDuration;
		internal Int32				SlideDistance;
		internal PopupAnimation		Animation;
		internal NFillInfo			CaptionFillInfo;
		internal NCommandCollection OptionsCommands;
		internal Int32				AnimationInterval;
		internal Int32				AnimationSteps;
		internal Rectangle			PendingBounds;
		internal Rectangle			m_ContentBounds;
		internal Rectangle			CachedBounds;
		internal Bitmap				CaptionBitmap;
		internal Color				AccentColor;
		internal Rectangle			AnchorBounds;
		internal NUIItemImageSet	OptionsImages;
		internal NUIItemImageSet	CloseImages;

		[NonSerialized]
		internal NShell32.APPBARDATA	AppBarData;
		[NonSerialized]
		internal Rectangle			TargetBounds;
		[NonSerialized]
		internal Rectangle			CurrentBounds;
		[NonSerialized]
		internal Rectangle			RequestedBounds;
		[NonSerialized]
		internal Rectangle			LockedBounds;
		[NonSerialized]
		internal int				CurrentOpacity;
		[NonSerialized]
		internal int				LayeredOpacity;
		[NonSerialized]
		internal Image				CapturedImage;
		[NonSerialized]
		internal new PopupLayout	Layout;
		[NonSerialized]
		internal GraphicsPath		RegionPath;
		[NonSerialized]
		internal NPopupNotify		m_Container = null;
		[NonSerialized]
		internal int				RemainingSteps;
		[NonSerialized]
		internal int				StepWidth;
		[NonSerialized]
		internal int				StepHeight;
		[NonSerialized]
		internal int				StepOpacity;
		[NonSerialized]
		internal BitVector32		Flags;
		#endregion
		
		#region Element variables
		[NonSerialized]
		internal NPopupNotifyRenderer m_Renderer;
		[NonSerialized]
		internal NPopupNotifyRenderer ActiveRenderer;
		[NonSerialized]
		internal PopupNotifyLayout m_Element;
		#endregion
		
		#region Mask Ints
		/// <summary>
		/// Each mask is created from the previous one, so the flags occupy successive bits;
		/// inserting one shifts all later masks.
		/// </summary>
		internal static int AnimatingFlagMask = BitVector32.CreateMask();
		internal static int AnimationRunningMask = BitVector32.CreateMask(AnimatingFlagMask);
		internal static int m_iStateAnimating = BitVector32.CreateMask(AnimationRunningMask);
		internal static int VisibleMask = BitVector32.CreateMask(m_iStateAnimating);
		internal static int TopMostMask = BitVector32.CreateMask(VisibleMask);
		internal static int AutoHideMask = BitVector32.CreateMask(TopMostMask);
		internal static int HideOnMouseLeaveMask = BitVector32.CreateMask(AutoHideMask);
		internal static int CaptionHitTestMask = BitVector32.CreateMask(HideOnMouseLeaveMask);
		internal static int FadeMask = BitVector32.CreateMask(CaptionHitTestMask);
		internal static int OptionsButtonVisibleMask = BitVector32.CreateMask(FadeMask);
		internal static int CloseButtonVisibleMask = BitVector32.CreateMask(OptionsButtonVisibleMask);
		internal static int OptionsMenuOpenMask = BitVector32.CreateMask(CloseButtonVisibleMask);
		internal static int LockPositionMask = BitVector32.CreateMask(OptionsMenuOpenMask);

		#endregion

		#endregion

		#region Private Events
		private static readonly object EVENT_DISPLAYED = new object();
		private static readonly object EVENT_CLOSED = new object();
		private static readonly object EVENT_OPTIONSCOMMANDCLICK = new object();
		private static readonly object EVENT_CAPTIONBUTTONCLICK = new object();

		#endregion

		#region Nested Types
		internal enum PopupPhase : int
		{
			AnimateShow = 0,
			AnimateHide = 1,
			VisibleSpan = 2,
		}
		#endregion
	}
}
