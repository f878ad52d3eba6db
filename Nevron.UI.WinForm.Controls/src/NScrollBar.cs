using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	#region NScrollBar
	/// <summary>
	/// An abstract class that serves as a base for NHScrollBar and NVScrollBar.
	/// </summary>
	[DefaultEvent("ValueChanged")]
	[DefaultProperty("Value")]
	[Designer(typeof(NButtonDesigner))]
	[LicenseProvider(typeof(NLicenseProvider))]
	public abstract partial class NScrollBar : Control, INRendererProvider, INPaletteProvider, INUpdateable
	{
		/// <summary>
		/// This holds the active scroll bar renderer. It is replaced only through the Renderer
		/// setter, which carries the palette over.
		/// </summary>
		protected internal NScrollBarRenderer m_Renderer;
	

		#region Variables and constants

		// Member variables associated with Scroll.
		internal int LargeChangeAmount;
		internal int SmallChangeAmount;
		internal int MaximumPosition;
		internal int MinimumPosition;
		internal int CurrentValue;
		internal Point CapturePoint;
		internal Point LastMousePoint;
		internal Point ThumbDragStart;
		internal int TimerInterval;
		internal int TrackPixelSize;
		internal bool IsPressed;
		internal bool IsHotTrackEnabled;
		internal ScrollBarHitArea CurrentHitArea;

		internal System.Windows.Forms.Timer m_Timer;
		internal NScrollBarButton FirstButton;
		internal NScrollBarButton SecondButton;
		internal NScrollBarButton ThumbButton;
		/// <summary>
		/// MinimumThumbSize is the smallest thumb length in pixels. It is also used as the thumb's
		/// thickness and in the MinimumSize calculation.
		/// </summary>
		internal static int MinimumThumbSize = 8;

		#endregion

		/// <summary>
		/// The renderer must be created before Size is set. Setting Size runs SetBoundsCore and the
		/// Update methods, and painting relies on m_Renderer.
		/// </summary>
		public NScrollBar()
		{
			// Check for license
			NUIManager.ValidateLicense(GetType(), EditionType.Enterprise);

			// Set control styles
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);

			// Create the ScrollBarsRenderer object
			m_Renderer = CreateRendererCore();

			// Set the initial size
			Size = DefaultSize;

			// Initial values
			LargeChangeAmount = 10;
			SmallChangeAmount = 1;
			MaximumPosition = 100;
			MinimumPosition = 0;
			CurrentValue = 0;
			TimerInterval = 300;

			// Capture and hot track state
			CapturePoint = Point.Empty;
			IsHotTrackEnabled = true;
			CurrentHitArea = ScrollBarHitArea.None;

			// The timer
			m_Timer = new System.Windows.Forms.Timer();
			// 300 ms is the delay before auto-repeat starts. OnTimer switches to 50 ms after the
			// first repeat.
			m_Timer.Interval = TimerInterval;
			m_Timer.Tick += new EventHandler(OnTimer);

			// Create the buttons
			FirstButton = new NScrollBarButton(this);
			SecondButton = new NScrollBarButton(this);
			ThumbButton = new NScrollBarButton(this);
			// The thumb is marked so that OnMouseMove sends drags to OnThumbMove, and so that
			// UpdateHoverState keeps it pressed while it is captured.
			ThumbButton.IsThumbButton = true;
		}

		#region FireEvent

		#region Attributes

		private static object EventValueChanged = new object();

		#endregion

		/// <summary>
		/// Occurs when the scroll box has been moved.
		/// </summary>
		public event ScrollBarEventHandler ValueChanged
		{
			add { Events.AddHandler(EventValueChanged, value); }
			remove { Events.RemoveHandler(EventValueChanged, value); }
		}

		#endregion

		#region Renderer

		/// <summary>
		/// Gets or sets the NUIRenderer object that is used to render the controls.
		/// You may assign only valid NScrollBarRenderer to the Renderer Property
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NUIRenderer Renderer
		{
			get 
			{
				return m_Renderer;
			}
			set 
			{
				//We only allow NScrollBarRenderer as a renderer
				if (!(value is NScrollBarRenderer))
				{
					throw new ArgumentException("You may assign only valid NScrollBarRenderer to a NScrollBar");
				}

				// To remain intuitive, we copy the Palette, and the palette inheritance to the new 
				// renderer
				value.m_Palette.Copy(m_Renderer.m_Palette);
				// The inheritance flag is copied separately, which suggests Copy does not carry
				// it. Without this line, the new renderer would lose the setting.
				value.m_Palette.l1lllI11 = m_Renderer.m_Palette.l1lllI11;

				m_Renderer = value as NScrollBarRenderer;
				// The renderer is given this control as its parent so it draws for this scroll
				// bar.
				m_Renderer.m_Parent = this;
			}
		}

		/// <summary>
		/// Called in the ctor to create a NScrollBarRenderer.
		/// </summary>
		/// <returns>NScrollBarRenderer</returns>
		protected virtual NScrollBarRenderer CreateRendererCore()
		{
			return new NScrollBarRenderer(this);
		}
		#endregion

		#region Palette
		/// <summary>
		/// Gets or sets the NPalette used to render the control.
		/// </summary>
		[NRunTimeBrowsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Gets or sets the NPalette used to render the control.")]
		[Category("Nevron.PaletteProvider")]
		public NPalette Palette
		{
			get
			{
				return m_Renderer.m_Palette;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentException("You may not assign null as Palette.");
				}
			
				// The incoming palette takes on the current inheritance setting, so swapping the
				// palette does not reset it.
				value.l1lllI11 = m_Renderer.m_Palette.l1lllI11;
				m_Renderer.m_Palette = value;

				Refresh();
			}
		}
		
		[NObfuscatorVisible(false)]
		private bool ShouldSerializePalette()
		{
			return m_Renderer.m_Palette.ShouldSerialize();
		}

		#endregion

		#region ApplyPalette
		/// <summary>
		/// Applies a palette to a control.
		/// </summary>
		/// <param name="palette">A new palette or null.</param>
		public virtual void ApplyPalette(NPalette palette)
		{
			if(palette != null)
				Palette.Copy(palette);

			// The buttons are re-laid out before the child controls are invalidated.
			UpdateButtons();

			Invalidate(true);
		}
		#endregion

		#region PaletteInheritance
		/// <summary>
		/// Gets or sets a value which <see cref="Palette"/> value will be applied on a higher level <see cref="Palette"/> change.
		/// </summary>
		/// <seealso cref="NHScrollBar.Palette"/>
		[DefaultValue(PaletteInheritance.All)]
		[Category("Nevron.PaletteProvider")]
		[Description("Gets or sets a value which Palette value will be applied on a higher level Palette change.")]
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

		#region UpdateFrom
		/// <summary>
		/// Updates the nested control if there is one.
		/// </summary>
		/// <param name="from">The scroll bar to copy the values from.</param>
		public virtual void UpdateFrom(object from)
		{
			if (!(from is NScrollBar))
			{
				throw new ArgumentException("The object to update from should be a NScrollBar!");
			}

			// Copy the licensed properties
			Nevron.UI.NUISystem.CopyCloneableFields(from, this);

			NScrollBar scrollbar = from as NScrollBar;
			
			// Copy the control basic properties
			NControlHelper.CopyControlValues(scrollbar, this);
			
			// Copy the scrollbar values
			this.Minimum = scrollbar.Minimum;
			this.Maximum = scrollbar.Maximum;
			this.LargeChange = scrollbar.LargeChange;
			this.SmallChange = scrollbar.SmallChange;
			this.Value = scrollbar.Value;
			this.Palette.Copy(scrollbar.Palette);

			// The buttons and thumb are laid out again after all the copied values are in place.
			UpdateScrollBar();
		}
		#endregion

		#region ButtonSize
		/// <summary>
		/// Gets the button size.
		/// </summary>
		protected internal virtual Size ButtonSize
		{
			get 
			{ 
				// The base class has no orientation, so it reports no button size. NHScrollBar
				// overrides this.
				return Size.Empty; 
			}
		}
		#endregion

		#region MinimumSize
		/// <summary>
		/// Gets the minimum size of the scroll bar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual Size MinimumSize
		{
			get
			{ 
				// The base minimum is the current Size, so SetBoundsCore never shrinks a scroll
				// bar that does not override this.
				return Size;
			}
			set
			{

			}
		}
		#endregion

		#region UpdateScrollBar
		/// <summary>
		/// This method is called when scroll rectangle changes so that the buttons and thumb positions
		/// will be adjusted accordingly.
		/// </summary>
		internal void UpdateScrollBar()
		{
			UpdateButtons();
			UpdateThumb();
			// The buttons come first, then the thumb, then the redraw, because the thumb layout
			// depends on the button width.
			Invalidate();
		}
		#endregion

		#region UpdateButtons
		/// <summary>
		/// This method is called when scroll rectangle changes so that the buttons and thumb positions
		/// will be adjusted accordingly. This is a protected virtual member so that it can be overriden in 
		/// derived classes
		/// </summary>
		protected internal virtual void UpdateButtons()
		{}
		#endregion

		#region UpdateThumb
		/// <summary>
		/// This method is called when scroll rect changes so that the buttons and thumb positions
		/// will be adjusted accordingly. This is a protected virtual member so that it can be overriden in 
		/// derived classes
		/// </summary>
		protected internal virtual void UpdateThumb()
		{}
		#endregion

		#region GetThumbPixelSize
		/// <summary>
		/// Gets the Size value of thumb, in Pixel.
		/// This is a protected virtual member so that it can be overriden in derived classes
		/// </summary>
		/// <returns>int</returns>
		protected internal virtual int GetThumbPixelSize()
		{
			return 0;
		}
		#endregion

		#region GetThumbPixelPosition
		/// <summary>
		/// Gets the position value of thumb, in Pixel.
		/// This is a protected virtual member so that it can be overriden in derived classes
		/// </summary>
		/// <returns>int</returns>
		protected internal virtual int GetThumbPixelPosition()
		{
			return 0;
		}
		#endregion

		#region GetThumbLogicalPosition
		/// <summary>
		/// Gets the position value of thumb, in logical units.
		/// This is a protected virtual member so that it can be overriden in derived classes
		/// </summary>
		/// <param name="pixelPos">The position in pixels.</param>
		/// <returns>float</returns>
		protected internal virtual float GetThumbLogicalPosition(float pixelPos)
		{
			// This returns -1 as a marker that the base class has no geometry. Derived scroll bars
			// override it.
			return -1;
		}
		#endregion

		#region GetValue
		/// <summary>
		/// Calculates the logical value of the scrollbar.
		/// This is a protected virtual member so that it can be overriden in derived classes
		/// </summary>
		/// <param name="pixelPos">The position in pixels.</param>
		/// <returns>int</returns>
		protected internal virtual int GetValue(float pixelPos) 
		{
			return -1;
		}
		#endregion

		#region HitTest
		/// <summary>
		/// The method checks whether the given point belongs to the server. 
		/// This is a protected virtual member so that it can be overriden in derived classes
		/// </summary>
		/// <param name="pt"> The point for hit testing.</param>
		/// <returns>Scroll_Part</returns>
		protected internal virtual ScrollBarHitArea HitTest(Point pt) 
		{
			return ScrollBarHitArea.None;
		}
		#endregion

		#region OnValueChanged
		/// <summary>
		/// This event is fired when the scroll occurs. The method fires the event OnValueChanged.
		/// </summary>
		/// <param name="e">ScrollBarEventArgs scrollbar event arguments</param>
		protected internal virtual void OnValueChanged(ScrollBarEventArgs e) 
		{
			// The thumb is moved and painted before handlers run, so handlers see the scroll bar
			// already in its new position.
			UpdateThumb();
			Refresh();

			// Handlers are stored in the Events list under a static key, so no event field is kept
			// for each instance.
			ScrollBarEventHandler handler = (ScrollBarEventHandler)Events[EventValueChanged];

			if(handler != null)
				handler(this, e);
		}
		#endregion

		#region OnThumbMove
		/// <summary>
		/// This is a virtual member so that it can be overriden in derived classes
		/// </summary>
		/// <param name="pt">The current mouse position.</param>
		protected internal virtual void OnThumbMove(Point pt)
		{

		}
		#endregion

		#region ContinueLargeChange
		/// <summary>
		/// Continues the large change
		/// </summary>
		protected internal virtual bool ContinueLargeChange(bool before)
		{
			return false;	
		}
		#endregion

		#region GetThumbTrackRect
		/// <summary>
		/// Returns the thumb track rect
		/// </summary>
		protected internal virtual Rectangle GetThumbTrackRect()
		{
			return Rectangle.Empty;
		}
		#endregion

		#region Reset
		/// <summary>
		/// The method returns the Scroll to the position when the mouse is not hovered over him.
		/// </summary>
		internal void Reset() 
		{
			CurrentHitArea = ScrollBarHitArea.None;

			FirstButton.m_State = InteractiveState.Default;
			SecondButton.m_State = InteractiveState.Default;
			ThumbButton.m_State = InteractiveState.Default;

			// Clearing capture also resets the drag anchor points, so a later drag does not start
			// from stale coordinates.
			ClearCapture();

			Refresh();
		}
		#endregion

		#region ClearCapture
		/// <summary>
		/// Clears the capture from all scroll buttons
		/// </summary>
		internal void ClearCapture() 
		{
			// Capture is released on every button at once, so GetCapture returns null until a new
			// press.
			FirstButton.IsCaptured = false;
			SecondButton.IsCaptured = false;
			ThumbButton.IsCaptured = false;

			ThumbDragStart = Point.Empty;
			CapturePoint = Point.Empty;
			LastMousePoint = Point.Empty;
		}
		#endregion

		#region GetCapture

		/// <summary>
		/// Gets the curtrent captured button
		/// </summary>
		internal NScrollBarButton GetCapture()
		{
			// The first button is checked before the second, and the second before the thumb. Only
			// one is expected to be captured.
			if (FirstButton.IsCaptured) return FirstButton;
			if (SecondButton.IsCaptured) return SecondButton;
			if (ThumbButton.IsCaptured) return ThumbButton;
			
			return null;
		}

		#endregion

		#region UpdateValue
		/// <summary>
		/// The method fixes the scroll bar's Value property if its value is out of range.
		/// </summary>
		public void UpdateValue()
		{
			int value = CurrentValue;
			
			// Sets the value in the appropriate range.
			value = Math.Min(MaximumPosition - LargeChangeAmount, value);
			// Max is applied after Min, so when LargeChange exceeds the range, Minimum wins.
			value = Math.Max(MinimumPosition, value);

			Value = value;
		}
		#endregion

		#region OnEnabledChanged
		/// <summary>
		/// Overrides OnEnabledChanged.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			// A disabled control hides its thumb and drops any hover or pressed state. Enabling it
			// only recomputes the thumb, because UpdateThumb does nothing while the control is
			// disabled.
			bool enabled = Enabled;

			// If disabled hide the thumb
			if (!enabled)
				ThumbButton.m_bVisible = false;
			else
				UpdateThumb();

			// Reset
			if (!enabled) 
				Reset();

			base.OnEnabledChanged (e);
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Overrides cleans up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The renderer and timer belong to this control, so they are disposed with it.
				m_Renderer.Dispose();
				m_Timer.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region OnPaint
		/// <summary>
		/// Overrides OnPaint.
		/// </summary>
		/// <param name="e">PaintEventArgs.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			// Draw the scrollbar parts
			m_Renderer.DrawButton(g, FirstButton);
			m_Renderer.DrawButton(g, SecondButton);
			// The thumb is drawn last so it paints over the track.
			m_Renderer.DrawButton(g, ThumbButton);
		}
		#endregion

		#region OnPaintBackground
		/// <summary>
		/// Overrides OnPaintBackground.
		/// </summary>
		/// <param name="e">PaintEventArgs.</param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Call base
			base.OnPaintBackground(e);

			// Draw the parent background
			m_Renderer.DrawParentBackground(e.Graphics);
		}
		#endregion

		#region OnMouseUp
		/// <summary>
		/// Overrides OnMouseUp.
		/// </summary>
		/// <param name="e">MouseEventArgs.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Call base
			base.OnMouseUp(e);

			// End mouse down
			IsPressed = false;

			// Clear the capture
			ClearCapture();

			// When hot tracking is off, the buttons are reset here, because OnMouseMove skips
			// hover updates in that case.
			if (!IsHotTrackEnabled)
			{
				FirstButton.UpdateHoverState();
				ThumbButton.UpdateHoverState();
				SecondButton.UpdateHoverState();
			}
			
			CurrentHitArea = ScrollBarHitArea.None;
			// The timer is stopped so the press does not keep repeating after the mouse is
			// released.
			m_Timer.Stop();

			Refresh();
		}
		#endregion

		#region OnMouseMove
		/// <summary>
		/// Overrides OnMouseMove.
		/// </summary>
		/// <param name="e">MouseEventArgs.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Call base
			base.OnMouseMove(e);

			// Prepare the mouse position
			Point pt = new Point(e.X, e.Y);

			// Take a hit test of the new mouse location, just to see what part is hot
			HitTest(pt);

			// Are we in a mouse down state
			if (IsPressed)
			{
				// Get the captured part
				NScrollBarButton bbutton = GetCapture();

				// Sanity check
				if (bbutton == null)
					return;

				// Let the captured part re-evaluate it's state
				bbutton.UpdateHoverState();
				
				// If the thumb is captured, move it
				if (bbutton.IsThumbButton)
				{
					// The thumb follows the mouse only while it holds capture. Moves outside the
					// control still arrive while the mouse button is held.
					OnThumbMove(pt);
				}

				// While the mouse button is pressed, hover updates for the other buttons are
				// skipped, so only the captured part changes state.
				return;
			}

			// Nothing to do, if hot tracking is off
			if (!IsHotTrackEnabled)
				return;

			// Update buttons
			FirstButton.UpdateHoverState();
			SecondButton.UpdateHoverState();
			ThumbButton.UpdateHoverState();
		}
		#endregion

		#region On_MouseLeave
		/// <summary>
		/// Overrides On_MouseLeave.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			// Call base
			base.OnMouseLeave(e);

			// Stop the timer
			m_Timer.Stop();

			// Reset the scroll bar
			Reset();
		}
		#endregion

		#region SetBoundsCore
		/// <summary>
		/// Overrides SetBoundsCore.
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// Set custom minimum size that does not shrink the scrollbar beyond
			// some regions that we never want the scrollbar to shrink beyond
			Size size = MinimumSize;

			// The requested size is raised to MinimumSize, so the designer or layout can never
			// make the bar too small for both arrows and a thumb.
			width = Math.Max(width, size.Width);
			height = Math.Max(height, size.Height);

			base.SetBoundsCore (x, y, width, height, specified);

			// Mono runs this also for the constructor's Size = DefaultSize, before the buttons exist.
			if (FirstButton == null)
				return;

			// Update size
			UpdateButtons();
			// The buttons and thumb are laid out again after the base resize, because their
			// rectangles depend on the final Width and Height.
			UpdateThumb();
		}
		#endregion

		#region OnTimer
		/// <summary>
		/// Called to handle the timer tick.
		/// </summary>
		protected virtual void OnTimer(object sender, EventArgs e)
		{
			// Let's see if the capture was lost
			if (!IsPressed)
			{
				// We need a mouse down in order for the timer to work
				m_Timer.Stop();
				// If the timer ticks after the press has ended, it stops and clears the state.
				// This prevents a leftover repeat.
				Reset();
				return;
			}
				
			// Get the mouse pos
			Point pt = PointToClient(MousePosition);
		
			switch (CurrentHitArea)
			{
				case ScrollBarHitArea.FirstButtonPressed: 
				{
					// While the mouse is off the held arrow, the timer keeps running but stepping
					// pauses. It resumes if the mouse comes back over the arrow.
					if (!FirstButton.ButtonRect.Contains(pt))
					{
						FirstButton.UpdateHoverState();
						return;
					}

					// Decrement the value by the small change.
					Value -= SmallChangeAmount;
					// The first tick after the 300 ms delay switches to a 50 ms repeat rate.
					m_Timer.Interval = 50;
				
					return;
				}
				case ScrollBarHitArea.SecondButtonPressed: 
				{
					if (!SecondButton.ButtonRect.Contains(pt))
					{
						SecondButton.UpdateHoverState();
						return;
					}

					// Increment the value by the small change.
					Value +=  SmallChangeAmount;
					m_Timer.Interval = 50;

					return;
				}
				case ScrollBarHitArea.BeforeThumbPressed: 
				{
					// Paging stops once the thumb reaches the mouse, because the track rectangle
					// shrinks as the thumb moves toward it.
					Rectangle rect = GetThumbTrackRect();

					// See if the mouse is in the mouse rectangle
					if (!rect.Contains(pt))
						return;

					// Decrement the value by the large change.
					Value -= LargeChangeAmount;
					m_Timer.Interval = 50;

					return;
				}
				case ScrollBarHitArea.AfterThumbPressed: 
				{
					// Get the thumb track rectangle
					Rectangle rect = GetThumbTrackRect();

					// See if the mouse is in the mouse rectangle
					if (!rect.Contains(pt))
						return;

					// Increment the value by the large change.
					Value +=  LargeChangeAmount;
					m_Timer.Interval = 50;

					return;
				}
			}
		}
		#endregion

		#region Properties

		#region Minimum
		/// <summary>
		/// Gets or sets the lower limit of values of the scrollable range. 
		/// </summary>
		[DefaultValue(0)]
		[Description("Gets or sets the minimum position of the thumb.")]
		[Category("Nevron.ScrollBar")]
		[NRunTimeBrowsable(true)]
		public int Minimum
		{
			get
			{
				return MinimumPosition;
			}
			set
			{
				// Do nothing if the same
				if (MinimumPosition == value)
					return;

				// When the new minimum is above the maximum, the maximum is raised to match, so
				// Maximum >= Minimum holds.
				if (MaximumPosition < value)
					MaximumPosition = value;

				// This goes through Value, which raises ValueChanged. UpdateValue then clamps the
				// value against the new minimum and fires the event if it changes again.
				if (value > CurrentValue)
					Value = value;
                
				MinimumPosition = value;
				// MinimumPosition must be set before UpdateValue, because UpdateValue clamps
				// against it.
				UpdateValue();
				UpdateScrollBar();
			}
		}
		#endregion

		#region Maximum
		/// <summary>
		/// Gets or sets the upper limit of values of the scrollable range.
		/// </summary>
		[DefaultValue(100)]
		[Description("Gets or sets the maximum position of the thumb.")]
		[Category("Nevron.ScrollBar")]
		[NRunTimeBrowsable(true)]
		public int Maximum
		{
			get
			{
				return MaximumPosition;
			}
			set
			{
				if (MaximumPosition == value)
					return;

				// When the new maximum is below the minimum, the minimum is lowered to match, so
				// the range never inverts.
				if (MinimumPosition > value) 
					MinimumPosition = value;

				// This runs while MaximumPosition still holds the old value, so the clamp inside
				// Value uses the old maximum. The UpdateValue call below then clamps again against
				// the new one.
				if (value < CurrentValue) 
					Value = value;

				MaximumPosition = value;
				UpdateValue();
				UpdateScrollBar();
			}
		}
		#endregion

		#region Value
		/// <summary>
		/// Gets or sets a numeric value that represents the current position of the scroll box on the scroll bar control. 
		/// </summary>
		[DefaultValue(0)]
		[Description("Gets or sets the current value of the NScrollBar.")]
		[Category("Nevron.ScrollBar")]
		[NRunTimeBrowsable(true)]
		public virtual int Value
		{
			get
			{
				return CurrentValue;
			}
			set
			{
				// Do nothing if the same
				if (CurrentValue == value)
					return;

				// get the old value
				int oldValue = CurrentValue;
			
				// Sets the value in the appropriate range.
				value = Math.Min(MaximumPosition - LargeChangeAmount, value);
				// The lower clamp is applied last, so Minimum wins when LargeChange is larger than
				// the range.
				value = Math.Max(MinimumPosition, value);
            
				CurrentValue = value;

				// get the new value
				int newValue = CurrentValue;

				// don't fire event, if nothing changed
				if (newValue == oldValue)
					return;

				// Fire that the position changed
				ScrollBarEventArgs e = new ScrollBarEventArgs(this, oldValue);
				OnValueChanged(e);
			}
		}
		#endregion

		#region SmallChange
		/// <summary>
		/// Gets or sets a value to be added to or subtracted from the Value property when the scroll box is moved a small distance. 
		/// </summary>
		[DefaultValue(1)]
		[Description("Gets or sets the small change of the NScrollBar.")]
		[Category("Nevron.ScrollBar")]
		[NRunTimeBrowsable(true)]
		public int SmallChange
		{
			get
			{
				return SmallChangeAmount;
			}
			set
			{
				if (SmallChangeAmount == value)
					return;

				// SmallChange is kept between 1 and LargeChange. A value of 0 or less becomes 1.
				value = Math.Max(1, value);
				value = Math.Min(value, LargeChangeAmount);
				SmallChangeAmount = value;

				UpdateValue();
				UpdateScrollBar();
			}
		}
		#endregion

		#region LargeChange
		/// <summary>
		/// Gets or sets a value to be added to or subtracted from the <see cref="Value"/> property when the scroll box is moved a large distance.
		/// </summary>
		[DefaultValue(10)]
		[Description("Gets or sets the large change of the NScrollBar.")]
		[Category("Nevron.ScrollBar")]
		[NRunTimeBrowsable(true)]
		public int LargeChange
		{
			get
			{
				return LargeChangeAmount;
			}
			set
			{
				if (LargeChangeAmount == value)
					return;
                
				value = Math.Max(1, value);
				// LargeChange is capped at the range width. When Maximum equals Minimum, this
				// leaves 0.
				value = Math.Min(value, MaximumPosition - MinimumPosition);

				LargeChangeAmount = value;

				UpdateValue();
				UpdateScrollBar();
			}
		}
		#endregion

		#region HotTrack
		/// <summary>
		/// Determines whether the scrollbar must track the moves of the mouse.
		/// </summary>
		/// <value>The Get method determines the current state of the HotTrack property. The Set method specifies it.</value>
		/// <returns>bool</returns>
		[DefaultValue(true)]
		[Description("Gets or sets a value whether the scrollbar will track the mouse hover.")]
		[Category("Nevron.ScrollBar")]
		[NRunTimeBrowsable(true)]
		public bool HotTrack
		{
			get
			{
				return IsHotTrackEnabled;
			}
			set
			{
				IsHotTrackEnabled = value;
				// The bar repaints so the hover highlight matches the new setting.
				Refresh();
			}
		}
		#endregion

		#region Orientation
		/// <summary>
		/// Gets the orientation of the scroll bar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual System.Windows.Forms.Orientation Orientation
		{
			get
			{
				// The base class reports Horizontal. A vertical subclass has to override this for
				// the renderer to choose vertical theme parts.
				return System.Windows.Forms.Orientation.Horizontal;
			}
		}
		#endregion

		#region Background color
		/// <summary>
		/// Gets/sets the background color. This property is hidden.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public new System.Drawing.Color BackColor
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
			// BackColor and ForeColor are hidden and never serialised, because drawing comes from
			// the palette and renderer.
			return false;
		}
		#endregion

		#region Forecolor
		/// <summary>
		/// Gets/sets the foreground color. This property is hidden.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public new System.Drawing.Color ForeColor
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
	
		#endregion
	}

	#endregion

	#region NScrollBarButton
	/// <summary>
	/// A public class representing a scroll bar button.
	/// </summary>
	public class NScrollBarButton
	{
		#region Constructor
		/// <summary>
		/// Default ctor.
		/// </summary>
		internal NScrollBarButton(NScrollBar parent)
		{
			m_Parent = parent;

			ButtonRect = Rectangle.Empty;
			m_State = InteractiveState.Default;
			IsThumbButton = false;
			IsCaptured = false;
			m_bVisible = true;
			m_Direction = Direction.None;
		}
		#endregion

		#region Properties

		#region State

		/// <summary>
		/// Gets or sets the current button state
		/// </summary>
		internal InteractiveState State
		{
			get { return this.m_State; }
			set
			{
				if (this.m_State == value)
					return;

				this.m_State = value;
				
				// Invalidate
				this.m_Parent.Invalidate(ButtonRect);
				// Update forces the invalidated button to repaint at once, so state changes show
				// during auto-repeat and drags.
				this.m_Parent.Update();
			}
		}
		#endregion	

		#region Bounds
		/// <summary>
		/// Returns the absolute bounds of the button
		/// </summary>
		public Rectangle Bounds
		{
			get
			{
				return ButtonRect;
			}
		}
		#endregion

		#region ArrowRect

		/// <summary>
		/// Returns the arrow that is part of this button
		/// </summary>
		public Rectangle ArrowRect
		{
			get
			{
				return ArrowBounds;
			}
		}

		#endregion	

		#region IsThumb
		/// <summary>
		/// Determines if the button represents the thumb
		/// </summary>
		public bool IsThumb
		{
			get
			{
				return IsThumbButton;
			}
		}
		#endregion	

		#region Capture
		/// <summary>
		/// Determines if the button is capture
		/// </summary>
		public bool Capture
		{
			get
			{
				return IsCaptured;
			}
		}
		#endregion	
	
		#region Direction
		/// <summary>
		/// Returns the button direction
		/// </summary>
		public Direction Direction
		{
			get { return this.m_Direction; }
		}
		#endregion

		#region Parent
		/// <summary>
		/// Returns the parent of the button
		/// </summary>
		public NScrollBar Parent
		{
			get { return this.m_Parent; }
		}
		#endregion

		#region InteractiveState

		/// <summary>
		/// Gets the interactive state of this button
		/// </summary>
		public InteractiveState InteractiveState
		{
			get { return this.m_State; }
		}
		#endregion

		#endregion

		#region Methods

		#region UpdateHoverState
		/// <summary>
		/// Re-evaluates the button state based on the current mouse position.
		/// </summary>
		internal void UpdateHoverState()
		{
			Point mousePos = m_Parent.PointToClient(Control.MousePosition);
			bool isInButton = ButtonRect.Contains(mousePos);

			if (IsCaptured)
			{
				// A captured thumb stays Pressed even when the mouse leaves it. A captured arrow
				// shows Pressed only while the mouse is over it.
				if (this.IsThumbButton)
					State = InteractiveState.Pressed;
				else
					State = isInButton ? (InteractiveState.Pressed) : (InteractiveState.Default);
			}
			else if (m_Parent.IsHotTrackEnabled)
			{
				State = isInButton ? (InteractiveState.Hovered) : (InteractiveState.Default);
			}
			else
			{
				State = InteractiveState.Default;
			}
		}
		#endregion
	
		#endregion

		#region Variables and constants

		internal Rectangle ButtonRect;
		internal Rectangle ArrowBounds;
		internal InteractiveState m_State;
		internal bool IsThumbButton;
		internal bool IsCaptured;
		internal bool m_bVisible;
		internal NScrollBar m_Parent;
		internal Direction m_Direction;

		#endregion
	}
	#endregion
}
