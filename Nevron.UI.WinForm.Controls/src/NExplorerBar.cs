/*
 * Stacks NExpander children vertically and adds a scroll bar when they don't fit. OnLayout calls
 * LayoutExpanders, which places each expander at full width below the previous one, shifted by the
 * scroll value. It then calls UpdateScrollBar, which compares RequiredContentHeight with the
 * display height, and LayoutScrollBar, which docks the bar at the right. Expanders report changes
 * through OnExpanderChanged, which repeats the scroll bar and layout steps and starts snapshots on
 * the other expanders. One palette is shared with every child control and is reapplied whenever it
 * changes. Between BeginInit and EndInit, layout is skipped and scroll positions are only saved,
 * to be applied when initialization ends.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.ComponentModel.Design;
using Nevron.UI;
using Nevron.UI.WinForm;
using Nevron.UI.WinForm.Controls;
using Nevron.GraphicsCore;
using Nevron.Dom;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	#region NExplorerBar
	/// <summary>
	/// Defines a control used to show and hide more convenient task windows.
	/// </summary>
	[LicenseProvider(typeof(NLicenseProvider))]
	[Designer(typeof(ExplorerBarDesigner))]
	[DefaultProperty("Palette")]
	[ToolboxBitmap(typeof(NExplorerBar), "Resources.ToolboxBitmaps.NExplorerbar.bmp")]
	public class NExplorerBar : NControl, ISupportInitialize, INPaletteProvider
	{
		#region Constructor

		/// <summary>
		/// The basic constructor is the most common way to create a NExplorerBar instance.
		/// </summary>
		public NExplorerBar()
		{
			// The license is checked before any state is set up.
			NUIManager.ValidateLicense(this.GetType(), EditionType.Enterprise);
			
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			
			ScrollEnabled = true;

			BackgroundImage = new NSegmentedImage();
			BackgroundImage.PropertyChanged += new PropertyChangedEventHandler(OnBackSegmentChanged);

			// The scroll bar starts hidden; UpdateScrollBar shows it only when the content
			// overflows. Its visibility changes and value changes both feed back into expander
			// layout.
			ScrollBar = new NVScrollBar();
			ScrollBar.SmallChange = 1;
			ScrollBar.Minimum = 0;
			ScrollBar.Visible = false;			
			// The width follows the system scroll bar width and is refreshed on every ApplyPalette
			// call.
			ScrollBar.Width = SystemInformation.VerticalScrollBarWidth;
			ScrollBar.Parent = this;
			ScrollBar.VisibleChanged += new EventHandler(OnScrollBarVisibleChanged);
			ScrollBar.ValueChanged +=new ScrollBarEventHandler(OnScrollBarValueChanged);
			
			// OnLayout returns early while LastLayoutArgs is null, and the ExpanderOffset setter
			// replays it, so it must be created here.
			LastLayoutArgs = new LayoutEventArgs(null, null);

			// create the palette
			m_Palette = new NUIPalette();
			m_Palette.PaletteChanged += new PaletteChangeEventHandler(this.OnPaletteChanged);

			// create attributes
			InnerPadding = new NPadding();
			InnerPadding.All = 8;
			// Editing the padding triggers a full layout unless initialization is in progress.
			InnerPadding.PropertyChanged += new NPropertyChangedEventHandler(OnElementPropertyChanged);

			// create attributes
			ExpanderGap = 8;

			// apply the default palette
			ApplyPalette(null);
		}
		#endregion

		#region ISupportInitialize Implementation
		/// <summary>
		/// Notifies the object that initialization is beginning.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginInit()
		{
			// While this flag is set, OnLayout and padding changes do nothing, and ScrollPosition
			// only records its value.
			IsInitializing = true;
		}
		/// <summary>
		/// Notifies the object that initialization is complete.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndInit()
		{
			IsInitializing = false;
			
			// The layout runs first, so the scroll bar has its Maximum before the saved position
			// is applied. A saved value of 0 is left unapplied.
			this.PerformLayout();

			if (SavedScrollPosition > 0 && ScrollEnabled)
				ScrollBar.Value = SavedScrollPosition;
		}
		#endregion

		#region Palette Implementation
		/// <summary>
		/// Gets or sets the NPalette used to render the control.
		/// </summary>
		[Description("Gets or sets the NPalette used to render the control.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NPalette Palette
		{
			get
			{
				return m_Palette;
			}
			set 
			{
				if (value == null)
					throw new ArgumentException("You may not assign null as Palette.");

				// The new palette keeps the current inheritance setting. The old palette's handler
				// is detached so it no longer drives this control.
				value.m_PaletteInheritance = m_Palette.m_PaletteInheritance;
				m_Palette.PaletteChanged -= new PaletteChangeEventHandler(this.OnPaletteChanged);
				m_Palette = value;
				m_Palette.PaletteChanged += new PaletteChangeEventHandler(this.OnPaletteChanged);

				// applies the palette to child controls and redraws
				this.ApplyPalette(null);
			}
		}
		[NObfuscatorVisible(false)]
		private bool ShouldSerializePalette()
		{
			return m_Palette.ShouldSerialize();
		}
		
		/// <summary>
		/// Gets or sets a value which Palette value will be applied on a higher level Palette change.
		/// </summary>
		[Description("Gets or sets a value which Palette value will be applied on a higher level Palette change.")]
		[DefaultValue(PaletteInheritance.All)]
		public PaletteInheritance PaletteInheritance
		{
			get
			{
				return m_Palette.m_PaletteInheritance;
			}
			set 
			{
				m_Palette.m_PaletteInheritance = value;
			}
		}


		public void ApplyPalette(NPalette palette)
		{
			// Rendering is disabled only for the duration of the copy. With a null palette, the
			// copy is skipped and the current palette is just pushed to the children again and
			// redrawn.
			m_Palette.m_DisableRender++;
			if (palette != null)
				m_Palette.Copy(palette);
			m_Palette.m_DisableRender--;

			// calculate created automatically data
			ScrollBar.Width = SystemInformation.VerticalScrollBarWidth;

			// apply the palette to child controls
			NUIManager.UpdateChildControls(this, m_Palette);

			// redraw the control
			Invalidate(true);
		}
		#endregion

		#region DisplayRectangle
		
		public override Rectangle DisplayRectangle
		{
			get
			{
				Rectangle displayRect = base.DisplayRectangle;

				if (!ScrollBar.Visible)
					return displayRect;

				// A visible scroll bar and a 1-pixel gap are removed from the width. For example,
				// a base width of 250 with a 17-wide bar gives 232.
				displayRect.Width -= ScrollBar.Width + 1;
				return displayRect;
			}
		}
		#endregion

		#region Perform Dispose
		protected override void PerformDispose(bool disposing)
		{
			base.PerformDispose(disposing);

			// clear events
			InnerPadding.ClearEvents();

			if (BackgroundImage != null)
				BackgroundImage.Dispose();

			// cleanup palette
			if (m_Palette != null)
				m_Palette.Dispose();
		}
		#endregion

		#region On Change
		
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded (e);
			
			Control ctrl = e.Control;
			// The control's own scroll bar is the only child allowed that is not an NExpander;
			// anything else throws. Each accepted expander receives the palette immediately.
			if (ctrl == ScrollBar)
				return;

			NExpander expander = ctrl as NExpander;
			if (expander == null)
				throw new ArgumentException("You may add controls of type NExpander only!");
			
			expander.ApplyPalette(m_Palette);
		}
		
		
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout (e);
			// A nonzero nesting level means LayoutExpanders is moving children, so the layouts
			// this raises are ignored.
			if (IsInitializing || LayoutNestingLevel != 0)
				return;

			// locals
			if (LastLayoutArgs == null)
				return;

			// first update the width of the expander
			NExpander expander = e.AffectedControl as NExpander;
			if (expander != null)
			{
				BitVector32 state = expander.Flags;
				// While the affected expander has its ResizingBit set, only the width of its
				// ExpandedSize is refit and the full layout is skipped.
				if (state[NExpander.ResizingBit])
				{
					FitExpanderWidth(expander);
					return;
				}
			}
						
			// layout the expanders
			LayoutExpanders();

			// While any expander is animating, the scroll bar is neither resized nor repositioned.
			if (ScrollBar == null || IsAnimating)
				return;

			// now update the ScrollBar and perform layout to it
			UpdateScrollBar();
			LayoutScrollBar();
		}
		#endregion

		#region Overrides
		
		protected override Size DefaultSize
		{
			get
			{ 
				return new Size(250, 300); 
			}
		}
		
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// Each dimension is raised to at least s_MinimumSize (24x24).
			width	= Math.Max(s_MinimumSize.Width, width);
			height	= Math.Max(s_MinimumSize.Height, height);

			base.SetBoundsCore(x, y, width, height, specified);
		}
		
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle clientRect = this.ClientRectangle;
			if (this.BackColor == Color.Transparent)
				this.PaintTransparentBackground(g, clientRect);

			// A background image, when set, covers the whole client area and replaces the color
			// scheme painting.
			if (BackgroundImage.Image != null)
			{
				BackgroundImage.Paint(g, clientRect, ImageSegment.All);
				return;
			}

			// calculate the BackColor
			Color backColor1 = Color.Empty;
			Color backColor2 = backColor1;

			ColorScheme colorScheme = m_Palette.m_ColorScheme;

			// windows default scheme
			if (colorScheme == ColorScheme.WindowsDefault)
			{
				// check Visual Styles
				if (m_Palette.m_EnableVisualStyles)
					NUxTheme.DrawThemeBackground(WindowClass.ExplorerBar, 
						g, 13, 1, clientRect);
				else
					g.Clear(SystemColors.Window);

				return;
			}

			// office2003 scheme
			backColor1 = m_Palette.m_ColorTable.m_Control.Light;
			backColor2 = m_Palette.m_ColorTable.m_Control.Dark;

			LinearGradientBrush backBrush = new LinearGradientBrush(clientRect,
				backColor1, backColor2, 90f);

			g.FillRectangle(backBrush, clientRect);
		
			backBrush.Dispose();
		}
		#endregion
		#region Internal
		
		internal int RequiredContentHeight
		{
			get 
			{ 
				Control.ControlCollection controls = this.Controls;
				int count = controls.Count;
				if (count == 0)
					return 0;
				
				// The height is the padding height plus each expander's height, with ExpanderGap
				// between them. With padding 8 on all sides and expanders of 100 and 40, this
				// gives 16+100+8+40=164. An expanding expander counts its target ExpandedSize
				// height, and a collapsing one counts only up to its header bottom.
				int scrollHeight = InnerPadding.Height;
				int elemHeight;
				
				NExpander expander;
				for (int i=0; i<count; i++) 
				{
					expander = controls[i] as NExpander;
					if (expander == null)
						continue;

					if (expander.Expanding)
					{
						Size expandedBounds = expander.ExpandedSize;
						elemHeight = expandedBounds.Height;						
					}
					else if (expander.Collapsing)
					{
						elemHeight = expander.ElementBounds.Bottom;
					}
					else
					{
						elemHeight = expander.Height;
					}
					
					scrollHeight += elemHeight;
					if (i < count-1)
						scrollHeight += ExpanderGap;
				}
				return scrollHeight; 
			}
		}
		
		internal bool IsAnimating
		{
			get
			{
				Control.ControlCollection controls = this.Controls;
				int count = controls.Count;
				if (count == 0)
					return false;
				
				NExpander expander;
				for (int i=0; i<count; i++) 
				{
					expander = controls[i] as NExpander;
					if (expander == null)
						continue;

					// Returns true as soon as any child expander reports Animating.
					if (expander.Animating)
						return true;
				}
				return false;
			}
		}
		/// <summary>
		/// Updates NScrollBar's properties.
		/// </summary>
		
		protected internal virtual void UpdateScrollBar()
		{
			if (!ScrollEnabled)
			{
				ScrollBar.Visible = false;
				return;
			}
			// Because DisplayRectangle depends on the bar's current visibility, the available
			// height is measured with the bar as it is now.
			Rectangle client = this.DisplayRectangle;
			int availableSpace = client.Height;
			int maximumScrollPos = this.RequiredContentHeight;
			int diff = maximumScrollPos - availableSpace;

			bool showScrollBar = (diff > 0);
			if (showScrollBar == false)
			{
				// The stored position is reset only when the content exactly fits; when the
				// content is smaller, the bar is just hidden.
				if (diff == 0)
					ScrollBar.m_ScrollPosition = 0;

				ScrollBar.Visible = false;
				return;
			}

			// update the properties of the scroll bar
			ScrollBar.Maximum = maximumScrollPos;
			ScrollBar.LargeChange = availableSpace;
			ScrollBar.UpdateScrollBar();

			ScrollBar.Visible = true;
		}
		/// <summary>
		/// Lays out the expander elements - Bounds and Size.
		/// </summary>
		protected internal virtual void LayoutExpanders()
		{
			if (InnerPadding == null)
				return;

			// suspend layout
			this.SuspendLayout();
			// Raising the nesting level makes OnLayout ignore the layouts caused by setting the
			// children's Bounds.
			LayoutNestingLevel++;

			// iterate the controls
			Control.ControlCollection controls = this.Controls;
			int count = controls.Count;

			NExpander expander;
			Rectangle displayRect = this.DisplayRectangle;

			Size expanderSize;
			// With 8 padding on a 250-wide display, expanders sit at x=8 with width 234. A scroll
			// value of 50 moves the first one from top 8 to -42.
			int left = displayRect.Left + InnerPadding.Left; 
			int top = displayRect.Top + InnerPadding.Top; 

			int width = displayRect.Width - InnerPadding.Width;

			if (ScrollBar.Visible)
				top -= ScrollBar.Value;

			
			for (int i=0; i<count; i++)
			{
				expander = controls[i] as NExpander;
				if (expander == null)
					continue;

				// Only position and width are set; each expander keeps its own height. The next
				// top advances by the size read back after the assignment.
				expander.Bounds = new Rectangle(left, top, width, expander.Height);
				expanderSize = expander.Size;
 
				top += expanderSize.Height + ExpanderGap;
			}

			this.ResumeLayout(false);
			LayoutNestingLevel--;
		}
		
		protected internal virtual void LayoutScrollBar()
		{
			if (ScrollBar == null)
				return;

			Rectangle clientRect = this.ClientRectangle;
			int scrollWidth = ScrollBar.Width;
			// The bar is docked to the right edge over the full client height and ignores the
			// padding.
			ScrollBar.Bounds = new Rectangle(clientRect.Width - scrollWidth, 0, scrollWidth, clientRect.Height);
		}
		protected virtual void OnScrollBarValueChanged(object sender, ScrollBarEventArgs e)
		{
			// Scrolling re-places the expanders and repaints at once. When the designer has
			// enabled notifications, the change is also reported to IComponentChangeService.
			this.LayoutExpanders();

			this.Refresh();

			if (!NotifyDesignerChanges)
				return;

			IComponentChangeService componentService = this.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if (componentService == null)
				return;

			componentService.OnComponentChanged(this, null, null, null);
		}
		
		internal bool NeedsScrollBar()
		{
			// This compares the content height with the whole control Height rather than with
			// DisplayRectangle.
			int availableSpace = this.Height;
			int maximumScrollPos = this.RequiredContentHeight;
			int diff = maximumScrollPos - availableSpace;
			return (diff > 0);
		}
		
		internal void OnExpanderChanged(NExpander expander)
		{
			// The scroll bar is updated first, so that LayoutExpanders uses the resulting
			// DisplayRectangle width.
			this.UpdateScrollBar();
			this.LayoutExpanders();

			// invalidate only when needed
			if (!expander.CanAnimate())
				return;
			
			this.Refresh();
			this.CollapseOtherExpanders(expander);
		}
		
		internal void FitExpanderWidth(NExpander expander)
		{
			// The bar's visibility is predicted from the content height, and base.DisplayRectangle
			// is used so the bar width is subtracted at most once.
			bool showScrollBar = this.NeedsScrollBar();
			Rectangle clientRect = base.DisplayRectangle;
			if (showScrollBar)
				clientRect.Width -= (ScrollBar.Width + 1);

			Size size = expander.ExpandedSize;
			size.Width = clientRect.Width;

			// Only the width of ExpandedSize changes; the height is kept.
			expander.ExpandedSize = size;
		}
		
		internal void CollapseOtherExpanders(NExpander expanderToSkip)
		{
			Control.ControlCollection controls = this.Controls;
			int count = controls.Count;

			NExpander expander;
			for (int i=0; i<count; i++)
			{
				expander = controls[i] as NExpander;
				if (expander == null)
					continue;
				
				if (expander == expanderToSkip)
					continue;
					
				// Every other expander child starts a snapshot; ResetOtherExpanders ends them
				// again with EndSnapshot.
				expander.BeginSnapshot();
			}
		}
		
		internal void ResetOtherExpanders(NExpander expanderToSkip)
		{
			Control.ControlCollection controls = this.Controls;
			int count = controls.Count;

			NExpander expander;
			for (int i=0; i<count; i++)
			{
				expander = controls[i] as NExpander;
				if (expander == null)
					continue;
				
				if (expander == expanderToSkip)
					continue;
					
				expander.EndSnapshot();
			}
		}
		
		private void OnElementPropertyChanged(object sender, NPropertyChangedEventArgs e)
		{
			if (IsInitializing)
				return;
			
			this.PerformLayout();
		}
		private void OnPaletteChanged(NPalette Palette, PaletteChangeEventArgs e)
		{
			this.ApplyPalette(null);
		}
		private void OnScrollBarVisibleChanged(object sender, EventArgs e)
		{
			// Visibility changes during animation do not re-place the expanders.
			if (IsAnimating)
				return;

			this.LayoutExpanders();
		}

		private void OnBackSegmentChanged(object sender, PropertyChangedEventArgs e)
		{
			this.Invalidate(true);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets a value whether the control will display a vertical scrollbar 
		/// when the display rectangle becomes smaller to show all expanders.
		/// </summary>
		[Description("Gets or sets a value whether the control will display a vertical scrollbar when the display rectangle becomes smaller to show all expanders.")]		
		[DefaultValue(true)]
		public bool Scrollable
		{
			get
			{
				return ScrollEnabled;
			}
			set
			{
				if (ScrollEnabled == value)
					return;

				ScrollEnabled = value;
				// Turning scrolling off hides the bar right away through UpdateScrollBar.
				this.UpdateScrollBar();
			}
		}
		/// <summary>
		/// Gets the NPadding attribute which controls the inner spacing between 
		/// control's bounds and child expanders.
		/// </summary>
		[Description("Gets the NPadding attribute which controls the inner spacing between control's bounds and child expanders.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NPadding Padding
		{ 
			get{ return InnerPadding; } 
		}
		protected virtual bool ShouldSerializePadding()
		{ 
			// Serialized only when All differs from the constructor default of 8.
			return !(InnerPadding.All == 8); 
		}
		
		/// <summary>
		/// Gets the segmented image used to render control's background.
		/// </summary>		
		[Description("Gets the segmented image used to render control's background.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NSegmentedImage Background
		{ 
			get{ return BackgroundImage; } 
		}
		
		protected virtual bool ShouldSerializeBackground()
		{
			return NUISystem.ShouldSerializeObject(BackgroundImage);
		}

		/// <summary>
		/// Gets or sets the offset between each expander's bottom value and the next one top.
		/// </summary>
		[Description("Gets or sets the offset between each expander's bottom value and the next one top.")]
		public int ExpanderOffset
		{
			get
			{
				return ExpanderGap;
			}
			set
			{
				if (ExpanderGap == value)
					return;

				// Negative offsets are clamped to 0, and layout is rerun directly with the stored
				// LastLayoutArgs.
				value = Math.Max(0, value);
				ExpanderGap = value;
				this.OnLayout(LastLayoutArgs);
			}
		}
		protected virtual bool ShouldSerializeExpanderOffset()
		{ 
			return !(ExpanderGap == 8); 
		}
		
		/// <summary>
		/// Gets or sets the scrollbar's position.
		/// </summary>
		[DefaultValue(0)]
		[Browsable(false)]
		public int ScrollPosition
		{
			get
			{
				// Returns 0 when scrolling is disabled or the bar is hidden.
				if (!ScrollEnabled)
					return 0;

				if (ScrollBar.Visible)
					return ScrollBar.Value;

				return 0;
			}
			set
			{
				if (!ScrollEnabled)
					return;

				// The value is always saved so that EndInit can apply it. It is applied to the bar
				// right away only outside initialization.
				SavedScrollPosition = value;
				
				if (!IsInitializing)
					ScrollBar.Value = value;
			}
		}
		#endregion

		#region Fields
		internal NPalette m_Palette;
		internal NPadding InnerPadding;
		internal int ExpanderGap;
		internal bool ScrollEnabled;
		internal NSegmentedImage BackgroundImage;
		[NonSerialized]internal bool NotifyDesignerChanges = false; // instruc the control to notify the designer on scroll
		/// <summary>
		/// This holds the position requested during initialization; EndInit applies it only if it
		/// is positive.
		/// </summary>
		[NonSerialized]internal int SavedScrollPosition;
		internal NVScrollBar ScrollBar;
		internal bool IsInitializing;
		/// <summary>
		/// A nonzero level means LayoutExpanders is running.
		/// </summary>
		internal int LayoutNestingLevel;
		internal LayoutEventArgs LastLayoutArgs;
		private static Size s_MinimumSize = new Size(24, 24);
		#endregion


    }
	#endregion

}
