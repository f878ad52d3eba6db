using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

using Nevron.UI;


namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Bands are basically components which are attached to the navigation pane. All user interaction with components 
	/// attached to the navigation pane takes place using bands.
	/// </summary>

	[ToolboxItem(false)]
	public class NNavigationPaneBand : Panel
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public NNavigationPaneBand()
		{

			// Bands start with the window background colour.
			base.BackColor = SystemColors.Window;

			// =======================================================
			// create the large button used by this band
			// =======================================================
			this.bandButton = new BandButton();

			// set this band as its owner
			this.bandButton.band = this;

			// set the image
			this.bandButton.Image = NNavigationPane.DefaultImage;

			// set the caption
			this.bandButton.Text = "Band";

			// set the small image
			this.smallImage = NNavigationPane.DefaultSmallImage;

			// this band will update the navigation pane caption image by default
			this.captionImageEnabled = true;
		}

		#endregion

		#region Overriden Implementation

		/// <summary>
		/// Raises the ParentChanged event
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			// call the base method
			base.OnParentChanged(e);
			
			// if the parent changes,
			// we need to keep the reference to the navigation pane up-to-date
			this.navigationPane = Parent as NNavigationPane;
		}

		/// <summary>
		/// Gets or sets the context menu for this band
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public NContextMenu ContextMenu
		{
			get
			{
				return this.m_ContextMenu;
			}
			set
			{
				this.m_ContextMenu = value;
			}
		}

		/// <summary>
		/// Raises the ControlAdded event.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			// call the base class
			base.OnControlAdded (e);

			// if the band is not yet attached to a Navigation Pane
			// there is nothing more to do
			if(this.navigationPane == null)
				return;

			// get the added control
			Control control = e.Control;

			// Controls added to an attached band take on the pane's palette; controls added before
			// attaching are left as they are.
			NUIManager.ApplyPalette(control, this.navigationPane.Palette, false);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets a value indicating whether the band is active.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool Active
		{
			get
			{
				if(this.bandButton == null)
					return false;
				return this.bandButton.Checked;
			}
			set
			{
				if(this.bandButton == null)
					return;
				// The assigned value is ignored, so setting false still activates the band.
				this.bandButton.SetChecked();			
			}
		}

		/// <summary>
		/// Gets or sets the image to be displayed by the large button associated with the band.
		/// </summary>
		[Description("Gets or sets the image to be displayed by the large button associated with the band.")]
		public System.Drawing.Image Image
		{
			get
			{
				return this.bandButton.Image;
			}
			set
			{
				// just set the image
				// it is being painted internally
				this.bandButton.Image = value;
			}
		}
			
		/// <summary>
		/// Gets or sets the image to be displayed by the associated item when the band
		/// is pinned to the toolbar.
		/// </summary>
		[Description("Gets or sets the image to be displayed by the associated item when the band is pinned to the toolbar.")]
		public System.Drawing.Image SmallImage
		{
			get
			{
				return this.smallImage;
			}
			set
			{
				// avoid unnecessary work
				if(this.smallImage == value)
					return;
			
				// set the image
				this.smallImage = value;
			
				// if in standalone mode, there is nothing more to do
				if (this.navigationPane == null)
					return;

				// update the pane toolbar
				this.navigationPane.ButtonContainer.UpdateCommandMenu();
			}
		}

		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get
			{
				if(this.bandButton == null)
					return null;
				return this.bandButton.Text;
			}
			set
			{
				// A null text is ignored and leaves the button text unchanged.
				if(value == null)
					return;
				this.bandButton.Text = value;

				// if no navigation pane is attached there is nothing more to do
				if(this.navigationPane == null)
					return;

				// if the band is not active there is nothing more to do
				if(!this.bandButton.Checked)
					return;

				// update the caption button and invalidate the pane
				this.navigationPane.CaptionHost.Text = value;
				this.navigationPane.Invalidate(true);
			}
		}

		/// <summary>
		/// Gets or sets a value whether the current band is visible within its parent Pane. The user may always
		/// display it again by the Configure command.
		/// </summary>
		[Description("Gets or sets a value whether the current band is visible within its parent Pane. The user may always display it again by the Configure command.")]
		[DefaultValue(true)]
		public bool IsVisible
		{
			get
			{
                return this.bandButton.Visible;
			}
			set
			{
				// avoid unnecessary work
                if (value == this.IsVisible)
					return;

				// set the visibility flag
                this.bandButton.Visible = value;

				// if the band is not attached to a navigation pane, 
				// there is nothing more to do
				if(this.navigationPane == null)
					return;

				// store the active flag
				bool bWasActive = this.Active;

				// update the navigation pane layout
				this.navigationPane.DoLayout();

				// update the toolbar
				this.navigationPane.ButtonContainer.UpdateCommandMenu();
				
				// if we were active, we need to show the first visible band
				if(bWasActive) 
					this.navigationPane.CheckFirstVisibleBand();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the band will update Navigation Pane's caption with its image.
		/// </summary>
		[Description("Gets or sets a value indicating whether the band will update Navigation Pane's caption with its image.")]
		[DefaultValue(true)]
		public bool ShowCaptionImage
		{
			get
			{
				return this.captionImageEnabled;
			}
			set
			{
				// avoid unnecessary work
				if(this.captionImageEnabled == value)
					return;
			
				this.captionImageEnabled = value;

				// if the band is not attached to a navigation pane, there is nothing more to do
				if(this.navigationPane == null)
					return;

				// update the caption button
				this.navigationPane.CaptionHost.Image = this.captionImageEnabled ? this.smallImage : null;
			}
		}

		#endregion

		#region Serialization

		/// <summary>
		/// asks the designer whether the Image property should be serialized.
		/// </summary>
		/// <returns>True if the Image property should be serialized, false otherwise</returns>
		protected virtual bool ShouldSerializeImage()
		{
			// Reference comparison with the shared default image, so only a replaced image is
			// serialized.
			return (this.Image != NNavigationPane.DefaultImage);
		}	
		/// <summary>
		/// asks the designer whether the SmallImage property should be serialized.
		/// </summary>
		/// <returns>True if the SmallImage property should be serialized, false otherwise</returns>
		protected virtual bool ShouldSerializeSmallImage()
		{
			return (this.SmallImage != NNavigationPane.DefaultSmallImage);
		}	
		/// <summary>
		/// asks the designer whether the Text property should be serialized.
		/// </summary>
		/// <returns>True if the Text property should be serialized, false otherwise</returns>
		protected virtual bool ShouldSerializeText()
		{
			// "Band" is the default caption set in the constructor, so it is not serialized.
			return this.bandButton.Text != "Band";
		}

		#endregion
		#region Implementation
		/// <summary>
		/// Selects the band using a service provider
		/// </summary>
		internal void SelectInDesigner()
		{
			// do nothing if the band is not in design mode
			if(!this.DesignMode)
				return;
			
			// get the selection service
			ISelectionService selectionService = this.GetService(typeof(ISelectionService)) as ISelectionService;
			if(selectionService == null)
				return;	

			// create a selection list
			ArrayList selection = new ArrayList();
			selection.Add(this);

			// raise the designer selection event
			selectionService.SetSelectedComponents(selection, SelectionTypes.Replace); 
		}
		#endregion
		#region Internal Fields
		/// <summary>
		/// The large button that is displayed on the navigation pane toolbar
		/// </summary>
		internal BandButton bandButton;

		/// <summary>
		/// The navigation pane the band is attached to. Null if the band is standalone
		/// </summary>
		internal NNavigationPane navigationPane;

		/// <summary>
		/// The small image is used both by the toolbar button and the navigation pane caption button
		/// </summary>
		internal System.Drawing.Image smallImage;

		/// <summary>
		/// Whether the band will update the navigation pane caption
		/// </summary>
		internal bool captionImageEnabled;

		/// <summary>
		/// Gets or sets the context menu.
		/// </summary>
		internal NContextMenu m_ContextMenu;

		#endregion
	}


	#region BandButton
	/// <summary>
	/// The large button 
	/// </summary>
	internal partial class BandButton : NButtonItem
	{
		#region Construcros

		/// <summary>
		/// internal constructor disallows external creation
		/// </summary>
		internal BandButton()
		{

		}
		#endregion

		#region Overriden Implementation

		/// <summary>
		/// Gets a value indicating whether the item is enabled.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				if(this.band != null)
					return this.band.Enabled;
				return base.Enabled;
			}
			set
			{
				// do nothing
				// Enabled is an ambient property taken from the Navigation Pane band
			}
		}

		/// <summary>
		/// Gets the minimum size.
		/// </summary>
		public override Size MinimumSize
		{
			get
			{
				if(this.band == null)
					return System.Drawing.Size.Empty;
				
				// get the pane
				NNavigationPane navigationPane = this.band.navigationPane;
				if(navigationPane == null)
					return System.Drawing.Size.Empty;

				// The minimum size equals the pane's button size, or Empty while the band is
				// unattached.
				return navigationPane.ButtonSizeValue;
			}
			set
			{
				// do nothing
				// MinimumSize is an ambient property taken from the Navigation Pane band
			}
		}

		/// <summary>
		/// Gets or sets the font.
		/// </summary>
		public override Font Font
		{
			get
			{
				// if the toolbar was removed from the navigation pane
				// the font is internal anymore
				PaneHost host = this.Host as PaneHost;
				if(host == null)
					return base.Font;

				// if the host does not have a an associated navigation pane,
				// we use a private font
				if(host.navigationPane == null)
					return base.Font;

				// return the captions font
				return host.navigationPane.ButtonFontCache;
			}	
			set
			{
				// call the base class
				base.Font = value;
			}
		}	
		
		#endregion

		#region Element overrides

		/// <summary>
		/// Method that is called when the visual node should be initialized for the first time.
		/// </summary>
		protected override void InitializeDefault()
		{
			// call the base class
			base.InitializeDefault ();

			this.AutoSizeMask = Nevron.UI.AutoSizeMask.Height;
			this.Padding.All = 4;
			this.Padding.Left = 6;
			this.ImageTextSpacing = 8;
		}

		/// <summary>
		/// Raises the Click event.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			// call the base class
			base.OnClick(e);

			// set this item checked
			if(!this.Checked)
				this.SetChecked();
		}

		#endregion

		#region Static Overrides

		/// <summary>
		/// Calculates the preferred size of the provided work item.
		/// </summary>
		/// <returns>The preferred size of the work item.</returns>
		protected override Size CalcPreferredSize()
		{
			if(this.band == null || this.band.navigationPane == null)
				return System.Drawing.Size.Empty;
			
			Size size = this.band.navigationPane.ButtonSizeValue;
			// Buttons always take the full width of the container, and their height comes from the
			// pane's button size.
			NBoundableElement bound = (NBoundableElement)this.ParentNode;
			if(bound == null)
				return size;
			size.Width = bound.Width;
			return size;
		}
		#endregion

		#region Implementation
		/// <summary>
		/// Sets the band check state
		/// </summary>
		internal void SetChecked()
		{
			// Checking this button comes first; the loop then unchecks and hides the other bands
			// so exactly one band is visible.
			this.Checked = true;
			
			NUIElementContainer els = this.ParentNode as NUIElementContainer;
			if(els == null)
				return;

			NNavigationPane navigationPane = this.band.Parent as NNavigationPane;
			if(navigationPane == null)
				return;
							
			// Painting is held off only when the pane has a handle; EndUpdate below uses the same
			// check so the two calls stay paired.
			if(navigationPane.IsHandleCreated)
				NControlHelper.BeginUpdate(navigationPane);
			
			int iCount = els.ChildrenCount(null);
			for(int i=0; i<iCount; i++)
			{
				// The cast assumes every child of the container is a BandButton.
				BandButton button = (BandButton)els.GetChildAt(i);
				if(button == this)
					continue;
				
				button.Checked = false;
				button.band.Visible = false;
			}
			this.band.Visible = true;
			// In the designer, selecting a band also selects it in the design surface.
			this.band.SelectInDesigner();
			
			// update the pane caption
			navigationPane.CaptionHost.Text = this.Text;
			// The caption shows the band's small image only when ShowCaptionImage is on, otherwise
			// no image.
			navigationPane.CaptionHost.Image = this.band.captionImageEnabled ? this.band.smallImage : null;			
			navigationPane.Invalidate(navigationPane.CaptionHost.Bounds);

			// update the pane toolbar
			navigationPane.ButtonContainer.UpdateCommandMenu();			

			if(navigationPane.IsHandleCreated)
				NControlHelper.EndUpdate(navigationPane, true);
			
			// The event is raised last, after painting resumes, so handlers see the caption and
			// command menu already updated.
			navigationPane.RaiseSelectedBandChanged();
		}
		#endregion

		#region Fields

		/// <summary>
		/// The band that owns this button
		/// </summary>
		internal NNavigationPaneBand band;

		#endregion
	}
	#endregion
	#region PaneHost
	/// <summary>
	/// Hosts the <see cref="BandButton"/> instances of a navigation pane
	/// </summary>
	internal partial class PaneHost : NUIElementHost
	{
		#region Costructors.

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PaneHost()
		{
			// set styles
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);

			// allocate a command toolbar
			this.commandToolbar = new CommandToolbar();
			
			// set the menu as a child of the work space so that it can receive input
			this.commandToolbar.Parent = this;

			// create a tool item container and assign it as an element to the element host
			this.m_Element = new ButtonContainer();
			this.Element = this.m_Element;
		}
		#endregion

		#region Overriden Implementation
		/// <summary>
		/// Raises the SizeChanged event.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			// call the base method
			base.OnSizeChanged (e);

			// update the commander menu
			this.UpdateCommandMenu();

			// we need to update the navigation pane layout
			// because the toolbar's height affects the client rectangle
			if(this.navigationPane != null)
				this.navigationPane.NotifyComponentChanged();
		}

		/// <summary>
		/// Sets the size of the control.
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// clip the passed height to the minimum height
			height = Math.Max(height, this.MinimumHeight);
			
			// call the base class
			base.SetBoundsCore (x, y, width, height, specified);
		}
		/// <summary>
		/// Raises the ParentChanged event
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			// call the base method
			base.OnParentChanged(e);
			
			// if the parent changes,
			// we need to keep the reference to the navigation pane up-to-date
			this.navigationPane = this.Parent as NNavigationPane;
		}

		/// <summary>
		/// Raises the Paint event.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// if no NavigationPane is set we cannot paint
			if(this.navigationPane == null)
				return;

			// when painting multiple times the toolbar we have to 
			// skip repainting
			if(this.skipNextPaint)
			{
				this.skipNextPaint = false;
				return;
			}

			// stock graphics
			Graphics g = e.Graphics;

			// paint clipping rectangle
			Rectangle r = e.ClipRectangle;

			// declare a reusable rectangle 
			Rectangle rect;

			// get the renderer
			NNavigationPaneRenderer renderer = navigationPane.m_Renderer;
			
			// get the element as a container
			NUIElementContainer parent = (NUIElementContainer)this.Element;
			int iCount = parent.ChildrenCount(null);
			NButtonItem button;

			// get the client rectangle
			Rectangle clientRect = this.DisplayRectangle;
			for(int i = 0; i < iCount;  i++)
			{
				button = (NButtonItem)parent.GetChildAt(i);
				if(!button.Visible)
					continue;
				
				rect = button.Bounds;
				// paint only visible items
				if(r.IntersectsWith(rect))
				{
					// paint only items that are within the client rectangle
					if(rect.Bottom <= clientRect.Bottom)
					{
						renderer.DrawItem(g, button);
					}
				}
			}
		
			// paint the gripper
			renderer.DrawGripper(g, this.GripperBounds);
		}
		/// <summary>
		/// Raises the mosue move event.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// when resizing the toolbar through the gripper,
			// .NET generates spurious MouseMove
			if(this.skipNextMouseMove)
			{
				this.skipNextMouseMove = false;
				return;
			}

			base.OnMouseMove(e);
			
			// calculate location
			Point loc = new Point(e.X, e.Y);

			// calculate gripper state
			bool bGripperOn = this.GripperBounds.Contains(loc);

			// the user is not dragging the resize gripper
			if(!this.isResizing)
			{
				// change the cursor dependin on the gripper state
				this.Cursor = bGripperOn ? Cursors.SizeNS : Cursors.Hand;
				return;
			}

			// we are dragging the gripper so the cursor should always be the vertical resize cursor
			this.Cursor = Cursors.SizeNS;
					

			// check whether we are within our bounds
			// calculate the anchor position					
			Point anchor = (this.lastMouseLocation == Point.Empty ? this.resizeAnchor : this.lastMouseLocation);

			// calculate the resize direction
			Direction direction;
			// Screen Y grows downward, so a pointer above the anchor means the stack is being
			// dragged up.
			if(anchor.Y > e.Y)
				direction = Direction.Up;
			else if(anchor.Y < e.Y)
				direction = Direction.Down;
			else 
				direction = Direction.None;

			// update the mouse offset variables
			this.lastDragOffset = e.Y - anchor.Y;
			this.totalDragOffset += this.lastDragOffset;

			// store the current location
			this.lastMouseLocation = loc;

			// perform the actual resize
			OnGripperDragged(direction);
		}
		/// <summary>
		/// Raises the Mouse up event.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// call the base method
			base.OnMouseUp (e);

			// reset the drag anchor and the offset used to drag the gripper
			this.ResetMouseState();
		}
		/// <summary>
		/// Raises the layout event.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs levent)
		{
			// if the toolbar is not yet initialized, there is nothing else to do
			if(this.navigationPane != null)
			{
				Rectangle clientRect = this.ClientRectangle;
				// The command toolbar fills the bottom strip of BottomGripperHeight pixels.
				this.commandToolbar.Bounds = new Rectangle(clientRect.Left, clientRect.Bottom - BottomGripperHeight,
						clientRect.Width, BottomGripperHeight);
			}
			
			// call the base
			base.OnLayout (levent);
		}

		/// <summary>
		/// Gets the element bounds.
		/// </summary>
		public override Rectangle ElementBounds
		{
			get
			{
				if(this.navigationPane == null)
					return this.DisplayRectangle;

				// get the client rectangle
				Rectangle clientRect = this.ClientRectangle;
			
				// move the top of the client rectangle down with a distance equal to TopGripperHeight
				clientRect.Y += TopGripperHeight;

				// decrease the height
				clientRect.Height -= TopGripperHeight;

				// decrease the height with with the height of the gripper
				clientRect.Height -= BottomGripperHeight;

				return clientRect;
			}
		}
		/// <summary>
		/// Gets or sets the cursor for the toolbar.
		/// </summary>
		public override Cursor Cursor
		{
			get
			{
				// when the grabber is restaining us to capture mouse clicks all
				// over the screen, we don't want the controls under to set their
				// cursors, we want our grabber cursor for the moment
				if(this.Capture)
					return Cursor.Current;

				// call the base class
				return base.Cursor;
			}
			set
			{
				// call the base class
				base.Cursor = value;
			}
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Gets the collapsible area height
		/// </summary>
		/// <param name="availableHeight">The available height</param>
		/// <returns>The height of the toolbar</returns>
		internal int CalcToolbarHeight(int availableHeight)
		{
			// calculate the preferred height
			int prefferedHeight = CalcPreferredHeight(availableHeight);

			// if there is no explicit preferred height
			// return the preferred height
			if(this.preferredHeight == 0)
				return prefferedHeight;

			// if the user specified a preferred height that is smaller that the calculated one,
			// clip it
			if(this.preferredHeight <= prefferedHeight)
				return this.preferredHeight;

			// otherwise use the calculated height
			return CalcPreferredHeight(availableHeight);
		}
		/// <summary>
		/// Sets the preffered height of the commander according.
		/// Takes into account the number of visible items and the number of columns
		/// </summary>
		internal int CalcPreferredHeight(int availableHeight)
		{
			// The container layout is refreshed first so PrefferedSize and ItemSize reflect the
			// current visible buttons.
			m_Element.PerformLayout();
			
			// get the item container size
			Size containerSize = this.m_Element.PrefferedSize;

			// get the items size
			Size itemSize = this.m_Element.ItemSize;

			// calculate the maximum height
			int maximumHeight = containerSize.Height + this.NonClientHeight;

			// if the maximum height is smaller than the available height
			// there is nothing more to do
			if(maximumHeight <= availableHeight)
				return maximumHeight;

			// otherwise calculate how much space should be left after the commander's resize
			int margin = maximumHeight - availableHeight;

			// get the number of items that should be clipped due to the resize
			int itemCount = (int)Math.Ceiling((float)margin/itemSize.Height);

			// calculate how much space is left
			int freeSpace = maximumHeight - itemCount*itemSize.Height;

			// if the free space is smaller than the commander's minimum height 
			// we should clip it to one row height

			return Math.Max(freeSpace, this.MinimumHeight);
		}

		/// <summary>
		/// Adds a button to the toolbar
		/// </summary>
		/// <param name="button">The button to add</param>
		internal void AddButton(BandButton button)
		{
			this.m_Element.AddChild(button);
		}

		/// <summary>
		/// Removes a button from the toolbar
		/// </summary>
		/// <param name="button">The button to remove</param>
		internal void RemoveButton(BandButton button)
		{
			this.m_Element.RemoveChild(button);
		}

		/// <summary>
		/// Gets a value containing the gripper bounds
		/// </summary>
		internal System.Drawing.Rectangle GripperBounds
		{
			get
			{
				Rectangle clientRect = this.ClientRectangle;
				return new Rectangle(clientRect.Left, clientRect.Top, clientRect.Width, TopGripperHeight);
			}
		}
		
		/// <summary>
		/// Reacts to a gripper being dragged.
		/// </summary>
		internal void OnGripperDragged(Direction dir)
		{
			// if we are not actually dragging the gripper we should leave
			if(dir == Direction.None)
				return;
			
			// check whether we are allowed to drag
			Size itemSize = this.m_Element.ItemSize;

			// ignore the drag request if the item size is not available
			if(itemSize == Size.Empty)
				return;

			// The control already moved by lastDragOffset, so subtracting it gives the height the
			// toolbar had before this drag step, which bounds how many rows may be shown.
			int prevHieght = this.Height - this.lastDragOffset;

			// calculate the maximum height
			int maxiumumHeight = this.CalcPreferredHeight(prevHieght);

			// the commander's height is resized to the maximum height so that 
			// it displays its items entirely
			this.preferredHeight = maxiumumHeight;

			// Setting Height below raises a spurious MouseMove; skipping it keeps that event from
			// being read as a further drag step.
			this.skipNextMouseMove = true;

			// reset the mouse movement variables
			this.lastMouseLocation = Point.Empty;
			// The anchor and offsets are cleared so the next drag step is measured from
			// resizeAnchor again instead of compounding with this one.
			this.lastDragOffset = 0;
			this.totalDragOffset = 0;
			
			// update the toolbar's height
			this.Height = maxiumumHeight;
		}
		/// <summary>
		/// Resets all mouse movement variables.
		/// </summary>
		internal void ResetMouseState()
		{
			this.isResizing = false;
			this.resizeAnchor = Point.Empty;
			this.lastMouseLocation = Point.Empty;
			this.lastDragOffset = 0;
			this.totalDragOffset = 0;
		}
		/// <summary>
		/// Gets the minimum height of the item container.
		/// </summary>
		internal int MinimumHeight
		{
			get
			{
				// The minimum equals the non-client height, 6 + 32 = 38 pixels with the default
				// strip sizes.
				return TopGripperHeight + BottomGripperHeight;
			}
		}

		/// <summary>
		/// Gets the height of the non client area
		/// </summary>
		internal int NonClientHeight
		{
			get
			{
				int nonClientHeight = TopGripperHeight; // the grip height
				nonClientHeight += BottomGripperHeight ; // the gripper height
				return nonClientHeight;
			}
		}

		/// <summary>
		/// Gets or sets the preferred toolbar height.
		/// </summary>
		internal int PreferredHeight
		{
			get
			{
				return this.preferredHeight;
			}
			set
			{
				// snap the value to add or remove rows from the smaller end
				this.SnapHeight(ref value);

				// set the preferred height
				this.preferredHeight = value;
			}
		}

		/// <summary>
		/// Updates the command menu 
		/// </summary>
		internal void UpdateCommandMenu()
		{
			ArrayList buttons = this.m_Element.GetOverflowItems();
			int iCount = buttons.Count;
			NCommand command;
			BandButton button;
			// Suspending the toolbar keeps it from refreshing once per added command;
			// UpdateCommands below applies everything at once.
			this.commandToolbar.Suspend = true;
			this.commandToolbar.ClearCommands();
			// Overflow buttons are walked from last to first, so the command menu lists them in
			// reverse stack order.
			for(int i=iCount-1; i >= 0; i--)
			{
				button = (BandButton)buttons[i];
				command = new NCommand();
				
				command.m_Properties.m_sText = button.Text;
				command.m_Properties.l1lI1I11l1.m_Image = button.band.smallImage;
				// The command keeps a reference to its button.
				command.m_Properties.l1II1lIIl = button;
				command.isEnabled = button.band.Enabled;
				command.isChecked = button.Checked;
				this.commandToolbar.CommandItems.Add(command);
			}
			this.commandToolbar.Suspend = false;
			this.commandToolbar.UpdateCommands(true, true);
		}

		/// <summary>
		/// Snaps the specified value to allow adding or removing rows from 
		/// the smaller end
		/// </summary>
		/// <param name="value">The height to snap</param>
		internal void SnapHeight(ref int value)
		{
			// if the height is 0, no matter what value the toolbar has, 
			// the smaller end will still be the same
			// therefore we don't need to snap the value
			if(value == 0)
				return;
		
			// get the current height
			int currentHeight = this.commandToolbar.Height;

			// calculate the height difference between the current height and the specified height
			int heightDifference = value - currentHeight;

			// get the item size
			Size itemSize = this.navigationPane.ButtonSizeValue;

			// calculate the size adjustment
			int sizeAdjustment = heightDifference % itemSize.Height;

			// reduce the height difference with the adjustment
			heightDifference -= sizeAdjustment;

			// set the snapped height
			value = heightDifference + currentHeight + TopGripperHeight;
		}
		#endregion

		#region Internal Fields

		/// <summary>
		/// The top gripper height
		/// </summary>
		internal static int TopGripperHeight = 6;

		/// <summary>
		/// The bottom gripper height
		/// </summary>
		internal static int BottomGripperHeight = 32;

		/// <summary>
		/// The Navigation pane this client is attached to. Null if not attached to a Navigation pane.
		/// </summary>
		internal  NNavigationPane navigationPane;

		/// <summary>
		/// The toolbar that commands the buttons which do not fit
		/// </summary>
		internal  CommandToolbar commandToolbar;

		/// <summary>
		/// Gets the container of the client.
		/// </summary>
		internal ButtonContainer m_Element;

		/// <summary>
		/// The height of the commander.
		/// </summary>
		internal int preferredHeight;

		/// <summary>
		/// Determines whether the commander is in the process of resizing itself.
		/// </summary>
		internal  bool isResizing;

		/// <summary>
		/// Invalidates the command until the next mouse move event and sets to false.
		/// </summary>
		internal bool skipNextMouseMove;

		/// <summary>
		/// Invalidates the command until the next invalidate and sets to false.
		/// </summary>
		internal  bool skipNextPaint;

		/// <summary>
		/// Maintains the point from which the user clicked.
		/// </summary>
		internal Point lastMouseLocation;

		/// <summary>
		/// Maintais the point from which the resize was initiated.
		/// </summary>
		internal Point resizeAnchor;

		/// <summary>
		/// Maintains the vertical component of the mouse movement last time the gripper was dragged.
		/// </summary>
		internal int lastDragOffset;

		/// <summary>
		/// Maintains the vertical component of the mouse movement since the user initiated resize.
		/// </summary>
		internal  int totalDragOffset;
		#endregion
	}
	#endregion
	#region ButtonContainer
	/// <summary>
	/// Defines the container of the band buttons
	/// </summary>
	internal class ButtonContainer : NToolItemContainer
	{
		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		internal ButtonContainer()
		{
		}
		#endregion

		#region Element overrides
		/// <summary>
		/// Method that is called when the visual node should be initialized for the first time.
		/// </summary>
		protected override void InitializeDefault()
		{
			// call the base class
			base.InitializeDefault ();
			this.DefaultItemStyle = ItemStyle.ImageAndText;
			this.AutoLayout = true;

			this.InvalidateOnLocationChanged = false;
			this.InvalidateOnResize = false;

			this.Cursor = Cursors.Hand;
		}

		#endregion

		#region Static Overrides

		/// <summary>
		/// Recalculates the size of the client.
		/// </summary>
		protected override Size CalcPreferredSize()
		{
			Size size = Size.Empty;
			int iCount = this.m_arrChildren.Count;
			BandButton lButton;
			Size prefSize;
			for (int i = 0; i < iCount; i++)
			{
				lButton = (BandButton)this.m_arrChildren[i];
				if (!lButton.Visible)
					continue;
				prefSize = lButton.PrefferedSize;
				size.Height += prefSize.Height;
			}
			// The height is the sum of the visible buttons' heights; the width is the container's
			// own width.
			size.Width = base.Width;
			return size;
		}
		/// <summary>
		/// Performs the layout of this element.
		/// When this method is called the current element's layout does not necessarily need to be performed.
		/// For example if no children in an NItemStack element stack, calling Measure() and Arrange() of the stack is
		/// propably not goind to change any layout attributes.
		/// </summary>
		protected override void PerformLayoutCore()
		{
			int iCount = m_arrChildren.Count;
			INUIElement element;
			Size size;
			Rectangle bounds = this.LayoutRectangle;
			int y = bounds.Top;
			for (int i = 0; i < iCount; i++)
			{
				element = m_arrChildren[i] as INUIElement;
				if (element == null || !element.Visible)
					continue;
				size = element.PrefferedSize;
				// Buttons are stacked top to bottom with no gap, each as wide as the layout
				// rectangle.
				element.Bounds = new Rectangle(bounds.Left,	y, bounds.Width, size.Height);
				y += size.Height;
			}
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Gets the size of the items in the toolbar 
		/// </summary>
		internal System.Drawing.Size ItemSize
		{
			get
			{
				int iCount = this.m_arrChildren.Count;
				INUIElement element;
				// return the size of the first visible button
				for (int i = 0; i < iCount; i++)
				{
					element = (INUIElement)this.m_arrChildren[i];
					if (element.Visible)
					{
						// The first visible button's preferred size is used as the row height for
						// every row.
						return element.PrefferedSize;
					}
				}

				// if nothing is visible but we still have access to a pane
				// leave the pane button size
				PaneHost host = this.Host as PaneHost;
				// Empty is returned when no button is visible and no pane is attached;
				// OnGripperDragged then ignores drags.
				if(host == null || host.navigationPane == null)
					return System.Drawing.Size.Empty;
				return host.navigationPane.ButtonSizeValue;
			}
		}

		/// <summary>
		/// Returns a collecion of overlapping items
		/// </summary>
		/// <returns></returns>
		internal ArrayList GetOverflowItems()
		{
			ArrayList list = new ArrayList();

			int iCount = this.m_arrChildren.Count;
			BandButton child;
			Rectangle parentBounds = this.Bounds;
			for (int i = 0; i < iCount; i++)
			{
				child = (BandButton)this.m_arrChildren[i];
				// if the item is visible, but not within our bounds, add it to the list
				if (child.Visible && !parentBounds.Contains(child.Bounds))
				{
					list.Add(child);
				}
			}
			return list;
		}
		#endregion
	}
	#endregion
	#region CaptionItem
	/// <summary>
	/// Implements the navigation pane button
	/// </summary>
	internal class CaptionItem : NButtonItem
	{
		#region Constructors
		public CaptionItem()
		{
		}
		#endregion
		
		#region Class Overrides

		/// <summary>
		/// Gets or sets the font.
		/// </summary>
		public override Font Font
		{
			get
			{
				if(this.navigationPane == null)
					return base.Font;
				// if the font has been set explicitly for this element, return it
				// otherwise return the font set by the navigation pane
				if(this.ContainsPropEntry(18))
					return base.Font;
				return this.navigationPane.CaptionFont;
			}
			set
			{
				// call the base class
				base.Font = value;
			}
		}

		/// <summary>
		/// Gets or sets the navigation size.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override Size ImageSize
		{
			get
			{
				return base.ImageSize;
			}
			set
			{
				base.ImageSize = value;
			}
		}

		/// <summary>
		/// Gets or sets the image.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]	
		[Browsable(false)]
		public override System.Drawing.Image Image
		{
			get
			{
				return base.Image;
			}
			set	
			{
				// call the base class
				base.Image = value;
			}		
		}

		/// <summary>
		/// Gets or sets the item AutoSizeMask.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override Nevron.UI.AutoSizeMask AutoSizeMask
		{
			get
			{
				return base.AutoSizeMask;
			}
			set
			{
				// call the base class
				base.AutoSizeMask = value;
			}
		}

		/// <summary>
		/// Gets or sets a vlue determining whether the damage manager auto paints
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override bool AutoPaintImage
		{
			get
			{
				return false;
			}
			set
			{
				// ignore
			}
		}

		/// <summary>
		/// Gets or sets a vlue determining whether the damage manager auto paints
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override bool AutoPaintText
		{
			get
			{
				return false;
			}
			set
			{
				// ignore
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the button is checked.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override bool Checked
		{
			get
			{
				return false;
			}
			set
			{
				// ignore
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the button should receive input from keyboard.
		/// </summary>
		/// <value>
		/// A <see cref="bool"/> value indicating whether the button should receive input from keyboard.
		/// </value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override bool AutoCheck
		{
			get
			{
				return false;
			}
			set
			{
				// ignore
			}
		}

		/// <summary>
		/// Gets or sets a boolean specifying whether the item can receive keyboard input.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override bool KeyboardInputEnabled
		{
			get
			{
				return false;
			}
			set
			{
				// ignore
			}
		}

		/// <summary>
		/// Gets or sets a boolean specifying whether the item can receive mouse input.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override bool MouseInputEnabled
		{
			get
			{
				return false;
			}
			set
			{
				// ignore
			}
		}

		/// <summary>
		/// Gets or sets the overflow visibility.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override Nevron.UI.OverflowVisibility OverflowVisibility
		{
			get
			{
				return base.OverflowVisibility;
			}
			set
			{
				// ignore
			}
		}

		/// <summary>
		/// Gets the minimum size.
		/// </summary>
		public override Size MinimumSize
		{
			get
			{
                if (this.navigationPane == null)
                    return base.MinimumSize;

                // The caption spans the pane width less two pixels and is at least the pane's
                // minimum caption height.
                return new Size(this.navigationPane.Width - 2, this.navigationPane.MinCaptionHeightValue);
			}
			set
			{
				// ignore
			}
		}

		#endregion

		#region Element Overrides

		/// <summary>
		/// Initializes the default properties of the element.
		/// </summary>
		protected override void InitializeDefault ()
		{
			// call the base class
			base.InitializeDefault ();

			// set horizontal padding
			this.Padding.Left = 4;
			this.Padding.Right = 4;
			this.Padding.Top = 2;
			this.Padding.Bottom = 2;

			// by default image and text are rendered side by side
			this.TreatAsOneEntity = false;
			this.ImageTextRelation = ImageTextRelation.ImageFollowText;

			// image should be right aligned
			this.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;

			// text should be rendered left
			this.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// this item should be conducted to the AL
			this.AutoSizeMask = Nevron.UI.AutoSizeMask.Height;

			// the item is always the one that is displayed, the band is managed through the command menu
			this.MouseInputEnabled = false;
			this.KeyboardInputEnabled = false;
		}

		/// <summary>
		/// Asks whether the Font property should be serialized.
		/// </summary>
		/// <returns>True if the serialize method should serialize the property, false otherwise.</returns>
		protected override bool ShouldSerializeFont ()
		{
			return this.ContainsPropEntry(18);
		}

		/// <summary>
		/// Asks whether the ImageAlign property should be serialized.
		/// </summary>
		/// <returns>True if the serialize method should serialize the property, false otherwise.</returns>
		protected override bool ShouldSerializeImageAlign ()
		{
			return (this.ImageAlign != System.Drawing.ContentAlignment.MiddleRight) ;
		}

		/// <summary>
		/// Asks whether the TextAlign property should be serialized.
		/// </summary>
		/// <returns>True if the serialize method should serialize the property, false otherwise.</returns>
		protected override bool ShouldSerializeTextAlign ()
		{
			return (this.TextAlign != System.Drawing.ContentAlignment.MiddleLeft) ;
		}

		/// <summary>
		/// Asks whether the TreatAsOneEntity property should be serialized.
		/// </summary>
		/// <returns>True if the serialize method should serialize the property, false otherwise.</returns>
		protected override bool ShouldSerializeTreatAsOneEntity ()
		{
			// TreatAsOneEntity defaults to false, so it is serialized only when it is true.
			bool bTrue = true;
			return (this.TreatAsOneEntity == bTrue) ;
		}

		/// <summary>
		/// Asks whether the ImageTextRelation property should be serialized.
		/// </summary>
		/// <returns>True if the serialize method should serialize the property, false otherwise.</returns>
		protected override bool ShouldSerializeImageTextRelation ()
		{
			return (this.ImageTextRelation != ImageTextRelation.ImageFollowText) ;
		}
		#endregion

		#region Fields

		/// <summary>
		/// The navigation pane the item is attached to. 
		/// Null if the item is not attached to a navigation pane.
		/// </summary>
		internal NNavigationPane navigationPane;

		#endregion
	}
	#endregion
	#region ConfigureButtonsCommand
	/// <summary>
	/// Defines the configure buttons command, which does not paint itself.
	/// </summary>
	internal class ConfigureButtonsCommand : NCommand
	{
		#region Constructors.

		/// <summary>
		/// Constructor.
		/// </summary>
		internal ConfigureButtonsCommand()
		{
			// This command only carries its caption; its OnPaint draws nothing.
			this.m_Properties.m_sText = "Configure Buttons";
		}
		#endregion

		#region Command Overrides
		/// <summary>
		/// Does not paint anything.
		/// </summary>
		protected internal override void OnPaint(Graphics g)
		{
		}
		#endregion
	}
	#endregion
}
