/*
 * Builds a split button whose right-hand arrow area opens extra options, plus two specializations:
 * a colour button and a button that drops down a user-supplied control. NOptionButton decides in
 * OnClick whether a click raises the normal Click event or goes to ShowOptions, which runs
 * ShowModal in Modal mode or, in DropDown mode, opens an NContextMenu2 just below the button. The
 * base DropDown waits in the menu's Show call, then clears m_bDroppedDown, restores the hovered
 * state and raises CloseDropDown. OptionButtonInfo narrows the painted content area so it stays
 * clear of the arrow. NColorButton swaps in a ColorPickerMenu whose Closed event clears the
 * dropped flag. NControlDropDownButton puts one host command holding the chosen control into the
 * menu and records the closing key in DialogResult.
 */
namespace Nevron.UI.WinForm.Controls
{
	#region NOptionButton

	#region NOptionButton custom sourcecode

	#region Include directives

	using System;
	using System.Drawing;
	using System.Drawing.Design;
	using System.ComponentModel;
	using System.Windows.Forms;
    using System.ComponentModel.Design;

    using Nevron.UI;
	using Nevron.Dom;
	using Nevron.GraphicsCore;
    using Nevron.Utility;
	#endregion
	#region NOptionButton
	/// <summary>
	/// This is class NOptionButton. It is a customized Button control.
	/// </summary>
    [Designer(typeof(NButtonDesigner))]
	[ToolboxBitmap(typeof(NOptionButton), "Resources.ToolboxBitmaps.NOptionButton.bmp")]
    [LicenseProvider(typeof(NLicenseProvider))]
	public class NOptionButton : NButton
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="NOptionButton"/> class.
		/// </summary>
		public NOptionButton()
		{
			// Starts at 14 px and bypasses the ArrowWidth setter, so neither its clamping nor its
			// Refresh runs during construction.
			m_iArrowWidth = 14;
			m_Mode = OptionButtonMode.DropDown;
			// With both flags true, only a click on the arrow opens the options, and a click on
			// the rest of the button raises Click as usual.
			m_bArrowClickOptions = true;
			m_bShowArrow = true;
		}
		#endregion
		#region Dispose
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// The menu is created lazily, so a button whose Commands was never read has
				// nothing to dispose here.
				if ( m_ContextMenu != null )
					m_ContextMenu.Dispose();
			}
			base.Dispose( disposing );
		}

        #endregion
		#region Event handling
		/// <param name="e">A PaintEventArgs that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// The arrow (or the dots in Modal mode) is painted over whatever the base button drew.
			if ( m_bShowArrow )
				DrawArrow( e.Graphics );
		}
		#region OnClick

		protected override void OnClick(EventArgs e)
		{
            //since the "DropDown" links method is implemented via the MouseDown event and the 
            //MouseUp event resets the pressed flag we need to invert it :)
            m_Info.IsMouseDown = false;

            //check to see if the arrow was clicked	
            Rectangle rect = ArrowRect;
			// Control.MousePosition is in screen coordinates, so it is converted to client
			// coordinates before the hit test against ArrowRect.
			Point	p = this.PointToClient(Control.MousePosition);
            // ArrowRect is Rectangle.Empty when the arrow is hidden, so this is false and every
            // click counts as a body click.
            bool	isOnArrow = rect.Contains(p);
			//check for an arrow click
			if ( isOnArrow )
			{
				// ArrowClick is raised before the options open, so handlers run while the
				// drop-down is still closed.
				OnArrowClick();
			}

            //check to see if clicking the button will result in the 
            //original event to fire, or should be skipped
            if (m_bShowArrow && m_bArrowClickOptions && !isOnArrow)
            {
                // A click outside the arrow raises the normal Click only when the arrow is shown
                // and ArrowClickOptions is set. When the arrow is hidden or ArrowClickOptions is
                // false, any click anywhere opens the options instead.
                base.OnClick(e);
            }
            //otherwise we will call the shared function handling the options
            else
            {
                ShowOptions();
            }

		}


		#endregion
		#region OnMouseLeave
		protected override void OnMouseLeave(EventArgs e)
		{
			// While the menu is open the leave and up messages are swallowed, so the pressed look
			// set by ShowOptions is not reset by the base button.
			if (m_bDroppedDown)
				return;
			
			base.OnMouseLeave (e);
		}
		#endregion
		#region OnMouseUp
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (m_bDroppedDown)
				return;
			
			base.OnMouseUp (e);
		}
		#endregion
		#region On CommandClick

		protected internal virtual void OnCommandClick(CommandEventArgs e)
		{
			// All three events live in the control's shared Events list, keyed by the static
			// objects at the end of the class, so a handler exists only after someone subscribes.
			CommandEventHandler handler = Events[ CommandClickEventKey ] as CommandEventHandler;
			if ( handler != null )
				handler(this, e);
		}

        #endregion
		#region On ArrowClick
		protected internal virtual void OnArrowClick()
		{
			EventHandler handler = Events[ ArrowClickEventKey ] as EventHandler;
			if ( handler != null )
				handler( this, EventArgs.Empty );
		}

		#endregion
		#region On CloseDropDown

		protected internal virtual void OnCloseDropDown()
		{
			EventHandler handler = Events[ CloseDropDownEventKey ] as EventHandler;
			if ( handler != null )
				handler( this, EventArgs.Empty );
		}

	#endregion

		#region UpdateFrom
		public override void UpdateFrom(object from)
		{
            //this will update the base props
			base.UpdateFrom (from);

			// The cast throws if the source is not an NOptionButton.
			NOptionButton button = (NOptionButton)from;

			// The commands are replaced only when the source has a menu. Reading Commands here
			// creates this button's own menu if it has none yet.
			if (button.m_ContextMenu != null)
			{
				// Each old command is disposed, walking backwards, before the collection is
				// cleared. Clones are added in their place so the two buttons never share NCommand
				// instances.
				for ( int i = Commands.Count - 1; i >= 0; i-- )
					Commands[i].Dispose();

				Commands.Clear();

				foreach (NCommand cmd in button.Commands)
					Commands.Add(cmd.Clone() as NCommand);
			}
		}
		#endregion
		
        #endregion
		#region Events

        #region ArrowClick

		[Category("Nevron.OptionButton")]
		[Description("Occurs when the user clicks the ArrowRect of the NOptionButton.")]
		public event EventHandler ArrowClick
        {
			add    
			{ 
				Events.AddHandler( ArrowClickEventKey, value );	
			}
			remove 
			{ 
				Events.RemoveHandler( ArrowClickEventKey, value );	
			}
		}
		#endregion
		#region CommandClick

		[Category("Nevron.OptionButton")]
		[Description("Occurs when the user clicks a command from the Commands collection of " +
			"the NOptionButton. This event is available only for OptionButtonMode.DropDown.")]
		public event CommandEventHandler CommandClick
        {
			add    
			{ 
				Events.AddHandler( CommandClickEventKey, value );	
			}
			remove 
			{ 
				Events.RemoveHandler( CommandClickEventKey, value );	
			}
		}
		#endregion
		#region CloseDropDown


		[Category("Nevron.OptionButton")]
		[Description("Fired when the NOptionButton closes its drop-down part"+
					"(available only for OptionButtonMode.DropDown.")]
		public event EventHandler CloseDropDown
        {
			add    
			{ 
				Events.AddHandler( CloseDropDownEventKey, value );	
			}
			remove 
			{ 
				Events.RemoveHandler( CloseDropDownEventKey, value );	
			}
		}
		#endregion
		#endregion
		#region Functionality methods
		#region ShowOptions
				
		/// <summary>
		/// This function is used to show the options of the NOptionButton.
		/// Produces the effect described by Mode.
		/// </summary>
		public virtual void ShowOptions()
		{
			// Any other Mode value does nothing.
			switch (m_Mode)
			{
				case OptionButtonMode.Modal:
				{
					ShowModal();
				}break;
				case OptionButtonMode.DropDown:
				{
					// A second request while the menu is open is ignored.
					if (m_bDroppedDown)
						return;
						
					// The pressed state is set before DropDown so the button paints pressed for as
					// long as the menu stays open.
					m_Info.IsMouseDown = true;
					m_Info.SetState(InteractiveState.Pressed);

					this.DropDown();
				}break;
			}

		}
		#endregion
		#region HideOptions

		public virtual void HideOptions()
		{
			// Only a button that is currently dropped down can be closed; otherwise nothing
			// happens and CloseDropDown is not raised.
			if (!m_bDroppedDown)
				return;

			// ExitLoop ends the menu's loop, which lets a DropDown call still waiting in Show
			// return.
			if (m_ContextMenu != null)
				m_ContextMenu.ExitLoop();
			m_bDroppedDown = false;
			m_Info.IsMouseDown = false;
			m_Info.SetState(InteractiveState.Hovered);

			OnCloseDropDown();
		}

        #endregion
		#region DropDown

		/// <summary>
		/// Displays the context menu aligned with the bottom-left corner
		/// of the button.
		/// </summary>
		protected internal virtual void DropDown()
		{
			// Nothing opens without a menu or while one is already open, and subclasses can add
			// further conditions.
			if ( !CanDropDown() )
				return;

            //we need to associate our form with the menu 
            //in order to have mouse messages routed to us
            if ( !m_ContextMenu.MessageHook.l1ll11III.Contains( this.Handle ) )
                m_ContextMenu.MessageHook.l1ll11III.Add( this.Handle );

			// Mouse capture held from the mouse-down on the button is released before the menu
			// shows.
			this.Capture = false;

            // Converts the button's top-left corner to screen coordinates and moves it one pixel
            // below the bottom edge. Example: a button at (10, 20) in a parent whose client origin
            // is at screen (100, 200), with height 23, gives (110, 244). Parent must not be null
            // here.
            Point loc = this.Parent.PointToScreen( this.Location );
            loc.Y += this.Height + 1;

			// The menu's palette is overwritten with the button's palette each time it opens, so
			// changes to the button's look carry over.
			m_ContextMenu.m_Renderer.m_Palette.Copy( m_Renderer.m_Palette );
			// The flag is true only while Show runs and is cleared as soon as Show returns. During
			// that time OnMouseLeave, OnMouseUp and CanDropDown see the button as open.
			m_bDroppedDown = true;
			m_ContextMenu.Show(loc);
			m_bDroppedDown = false;

			m_Info.IsMouseDown = false;
			m_Info.SetState(InteractiveState.Hovered);

			OnCloseDropDown();

		}

        #endregion
		#region ShowModal

		protected internal virtual void ShowModal()
		{
        }
		#endregion
		#region CreateMenuCore

		protected internal virtual NContextMenu2 CreateMenuCore()
		{
			// Menu command clicks are forwarded through OnContextMenuCommandClick as this button's
			// CommandClick event. Reading Handle creates the window handle if it does not exist
			// yet.
			NContextMenu2 cm = new NContextMenu2();
			cm.CommandClick += new CommandEventHandler(OnContextMenuCommandClick);
			cm.MessageHook.l1ll11III.Add(this.Handle);

			return cm;
		}

        #endregion
		#region DrawArrow

		protected internal virtual void DrawArrow( Graphics g )
		{
            Rectangle rect	= this.ClientRectangle;
			// Clipping to the client area keeps the border lines and the arrow from spilling
			// outside the button.
			g.SetClip( rect );
			rect  = this.GetArrowRect();
			//-----------------------------
			// Calculate offset
			//-----------------------------
			bool add = m_Renderer.m_Palette.l1llll1I 
				== ColorScheme.WindowsDefault;
			// With the WindowsDefault scheme, a pressed button shifts the arrow by (1, 1), the
			// same shift DrawColorRect applies to the colour swatch.
			add = add && m_Info.m_State == InteractiveState.Pressed;

			if ( add ) 
				rect.Offset( 1,1 );

			//-----------------------------
			// Draw the border line
			//-----------------------------
			m_Renderer.m_Pen.Color = 
				m_Renderer.m_Palette.m_ColorTable.lIllll11l.Dark;

			// Two one-pixel separator lines are drawn 3 and 2 px left of the arrow rectangle, a
			// dark one and a light one, the light one shifted down by 1. Example: an arrow
			// rectangle at x = 84 puts the lines at x = 81 and x = 82.
			g.DrawLine( m_Renderer.m_Pen, rect.Left - 3, rect.Top,
				rect.Left - 3 ,rect.Bottom - 1 );

			m_Renderer.m_Pen.Color  = 
				m_Renderer.m_Palette.m_ColorTable.lIIIl1llI.LightLight;

			g.DrawLine( m_Renderer.m_Pen, rect.Left - 2, rect.Top + 1,
				rect.Left - 2, rect.Bottom );

			//-----------------------------
			// Draw the Arrow
			//-----------------------------
			switch ( m_Info.m_State )
			{
				// States other than Default, Hovered and Pressed leave the brush with whatever
				// colour it last held.
				case InteractiveState.Default:
				{
					m_Renderer.m_Brush.Color = this.Enabled ? 
                        m_Renderer.m_Palette.m_ColorTable.lII1l1I11.Color :
						m_Renderer.m_Palette.m_ColorTable.lII1l1I11.GetGrayed( -100 );  

					break;
				}
				case InteractiveState.Hovered:
				case InteractiveState.Pressed:
				{
					m_Renderer.m_Brush.Color = 
						m_Renderer.m_Palette.m_ColorTable.l11IIIll1.Color; 

					// Under the Office2003 scheme, hovered and pressed arrows use the same colour
					// as the enabled default state.
					if ( m_Renderer.m_Palette.l1llll1I == ColorScheme.Office2003 )
						m_Renderer.m_Brush.Color = 
							m_Renderer.m_Palette.m_ColorTable.lII1l1I11.Color; 

					break;
				}
			}

			int Width = 6;
			int Height = 3;

			switch (m_Mode)
			{
				//draw context menu arrow
				case OptionButtonMode.DropDown:
				{
					// Centres a 6 x 3 arrow in the arrow rectangle, nudged 1 px left. Example: a
					// rectangle of (84, 5, 14, 20) gives left 84 + (14 - 6) / 2 - 1 = 87 and top 5
					// + (20 - 3) / 2 = 13.
					rect = new Rectangle(rect.Left +(rect.Width - Width) / 2 - 1, 
						rect.Top + (rect.Height- Height) / 2, Width, Height);

					NUIRenderer.DrawArrow(g, rect, Nevron.UI.Direction.Southward, m_Renderer.m_Brush.Color, true);  
                    
					break;
				}
                //draw modal button dots
				case OptionButtonMode.Modal:
				{
					// Modal mode draws "..." instead of an arrow, laid out in the arrow rectangle
					// with the renderer's string format.
					g.DrawString("...", this.Font, m_Renderer.m_Brush, 
                        rect, m_Renderer.l1II1llI1);
					break;
				}
			}

        }

        #endregion
        #region CanDropDown

        protected internal virtual bool CanDropDown()
		{
            // The menu exists only after Commands was read or a subclass created it, so a plain
            // button with no commands never drops down.
            if ( m_ContextMenu == null || m_bDroppedDown )
				return false;
			return true;
		}

		#endregion
		#endregion
		#region Implementation

	private void OnContextMenuCommandClick(object sender, CommandEventArgs e)
		{
			OnCommandClick(e);
		}
		#endregion
		#region Bonus

		protected override NButtonBaseInfo CreateButtonInfo()
		{
			// Supplies the info object whose GetPaintRect keeps the base content clear of the
			// arrow.
			return new OptionButtonInfo(this);
		}


		#endregion
		#region Properties

		#region Mode

		[DefaultValue(OptionButtonMode.DropDown)]
		[Category("Nevron.OptionButton")]
		[Description("Gets or sets the mode for the NOptionButton.")]
		[NRunTimeBrowsable(true)]
		public virtual OptionButtonMode Mode
		{
			get 
			{	
				return m_Mode;
			}
			set
			{
				m_Mode = value;
				// Refresh repaints at once, because the mode decides whether an arrow or dots are
				// drawn.
				this.Refresh();
			}
		}
		#endregion
		#region ArrowWidth

		[DefaultValue(16)]
		[Category("Nevron.OptionButton")]
		[Description("Gets or sets the width of the arrow part of the NOptionButton.")]
		[NRunTimeBrowsable(true)]
		public int ArrowWidth
		{
			get 
			{	
				return m_iArrowWidth;
			}
			set
			{
				// The value is first raised to at least 10, then capped at Width - 10, so the cap
				// wins on narrow buttons. Example: with Width 15, setting 12 keeps 12 after the
				// first check but becomes 5 after the second.
				if (value < 10)
					value = 10;
                
				if (value > this.Width - 10)
					value = this.Width - 10;

				m_iArrowWidth = value;

				this.Refresh();
			}
		}
		#endregion
		#region Commands

		[Category("Nevron.OptionButton")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Gets the commands to be displayed by the drop-down menu.")]
		[NRunTimeBrowsable(true)]
		public virtual NCommandCollection Commands
		{
			get 
			{
				// Reading this property is what creates the drop-down menu for a plain
				// NOptionButton.
				if ( m_ContextMenu == null )
					m_ContextMenu = CreateMenuCore();

				return m_ContextMenu.CommandItems;
			}
		}
		#endregion
		#region ArrowClickOptions

		[DefaultValue(true)]
		[Category("Nevron.OptionButton")]
		[Description("Gets or sets a value indicating whether the NOptionButton" +
			" will expose its functionality only when the user clicks the arrow rect.")]
		[NRunTimeBrowsable(true)]
		public bool ArrowClickOptions
		{
			get 
			{	
				return m_bArrowClickOptions;
			}
			set
			{
				m_bArrowClickOptions = value;
			}
		}
		#endregion
		#region ShowArrow

		[DefaultValue(true)]
		[Category("Nevron.OptionButton")]
		[Description("Gets or sets a value indicating whether the NOptionButton" +
			" will display arrow or dots.")]
		[NRunTimeBrowsable(true)]
		public bool ShowArrow
		{
			get 
			{	
				return m_bShowArrow;
			}
			set
			{
				m_bShowArrow = value;
				// Refresh repaints at once, since the arrow's visibility changes both the drawing
				// and the click hit test.
				this.Refresh();
			}
		}
		#endregion
		#region ArrowRect
	
		[Browsable(false)]
		public Rectangle ArrowRect
		{
			get 
			{
				if ( ! m_bShowArrow )
					return Rectangle.Empty;

				Rectangle rect = this.GetArrowRect();
				// The hit area is grown by 5 px above and below, so it spans the full button
				// height. Example: (84, 5, 14, 20) becomes (84, 0, 14, 30).
				rect.Inflate( 0, 5 );
				return rect;
			}
		}
		
		protected internal virtual Rectangle GetArrowRect()
		{
			Rectangle clientRect = this.ClientRectangle;
			// Keeps a 2 px gap from the right edge and a 5 px margin top and bottom. Example: a
			// 100 x 30 client area with arrow width 14 gives (84, 5, 14, 20).
			return new Rectangle(clientRect.Width - m_iArrowWidth - 2, 
				5, m_iArrowWidth, this.Height - 10);
		}
		#endregion


		#endregion
		#region Members
		/// <summary>
		/// The arrow width, mode and the two flags carry NCloneableField; the menu and the
		/// dropped-down flag do not.
		/// </summary>
		[NCloneableField]
		protected internal int				m_iArrowWidth; 
		[NCloneableField]
		protected internal OptionButtonMode	m_Mode;
		protected internal NContextMenu2		m_ContextMenu;
		[NCloneableField]
		protected internal bool				m_bArrowClickOptions;
		[NCloneableField]
		protected internal bool				m_bShowArrow;
		/// <summary>
		/// This flag is true while the options are open. NOptionButton.DropDown clears it after
		/// Show returns, and HideOptions or NColorButton's Closed handler also clear it.
		/// </summary>
		protected internal bool				m_bDroppedDown = false;
		static readonly object				ArrowClickEventKey = new object();
		static readonly object				CommandClickEventKey = new object(); 
		static readonly object				CloseDropDownEventKey = new object(); 
		#endregion
	}
	#endregion

	#region OptionButtonInfo
	internal class OptionButtonInfo : ButtonInfoBase
	{
		#region Constructor
		internal OptionButtonInfo(NOptionButton parent)
			: base(parent)
		{
		}
		#endregion

		#region Functionality

		protected internal override Rectangle GetPaintRect()
		{
			NOptionButton btn = m_Parent as NOptionButton;

			Rectangle rect = base.GetPaintRect();

			// Narrows the content area by the arrow width plus 4 px so the base text and image do
			// not run under the arrow. Example: arrow width 14 removes 18 px.
			if (btn.m_bShowArrow)
				rect.Width -= btn.m_iArrowWidth + 4;
			return rect;
		}
		#endregion
	}
	#endregion

    #region NColorButton
	/// <summary>
	/// NColorButton is derived from NOptionButton. It is a custom made Windows style button, displaying a color in an embedded  rectangle.
	/// </summary>
	[Designer(typeof(NButtonDesigner))]
	[ToolboxBitmap(typeof(NColorButton), "Resources.ToolboxBitmaps.NColorButton.bmp")]
    [LicenseProvider(typeof(NLicenseProvider))]
	public class NColorButton : NOptionButton
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="NColorButton"/> class.
		/// </summary>
		public NColorButton() 
		{
			m_Color = Color.White;
			// A click anywhere on a colour button opens the picker, not only a click on the arrow.
			m_bArrowClickOptions = false;
			m_Menu = new ColorPickerMenu();
			// A colour picked in the menu flows back through OnColorCommandMenuColorChanged into
			// the Color property, which raises ColorChanged.
			m_Menu.ColorChanged += new EventHandler(OnColorCommandMenuColorChanged);
			// This menu's Closed event is what clears m_bDroppedDown, because this class's
			// DropDown does not clear it after Show.
			m_Menu.Closed += new EventHandler(OnDropDownClosed);
			m_Menu.MessageHook.l1ll11III.Add( Handle );

			m_Info.FocusRectVisible = false;
			m_Info.DefaultShowFocusRect = false;
		}


        #endregion
		#region Dispose
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( m_Menu != null )
					m_Menu.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion
		#region Event handling
			
		/// <summary>
		/// The base button painting is replaced completely, and the focus rectangle is drawn last
		/// so it sits above the swatch and the arrow.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
    
			//paint the background & border
			if (!Enabled )
			{
				m_Renderer.DrawButtonDisabled( g, m_Info );
			}
			else
			{
				m_Renderer.DrawBackground(g, m_Info);
			}

			m_Renderer.DrawBorder(g, m_Info);
    
			//paint the color rectangle
			DrawColorRect(g);

			if (m_bShowArrow)
				DrawArrow( e.Graphics );

			//paint focus rectangle
			if ( !m_Info.FocusRectVisible || !this.Focused )
				return; 
    
			m_Renderer.DrawFocusRect( g, m_Info, false);

		}
		#region SetBoundsCore

		protected override void SetBoundsCore(int x, int y, int width, int height, 
			BoundsSpecified specified)
		{
			// The size is held to at least 26 x 20 so the swatch, whose width and height are
			// derived from the client size, has room.
			width = Math.Max(26, width);
			height = Math.Max(20, height);
    
			base.SetBoundsCore (x, y, width, height, specified);
		}

		#endregion

		#endregion
		#region Functionality methods
		#region DropDown

		protected internal override void DropDown()
		{
			// This replaces the base DropDown and does not use m_ContextMenu or CanDropDown.
			// Pressed-state and CloseDropDown handling from the base method are not repeated here.
			if (m_bDroppedDown)
				return;

			this.Capture = false;
            Point loc = this.Parent.PointToScreen( this.Location );
            loc.Y += this.Height + 1; 

			// The picker starts from the current colour each time it opens (set without raising
			// its ColorChanged, which would report a colour the user has not picked).
			m_Menu.m_Color = m_Color; 			
			m_Menu.m_Renderer.m_Palette.Copy( m_Renderer.m_Palette );

			m_bDroppedDown = true;

			// SourceControl links the picker back to this button before Show.
			m_Menu.SourceControl = this;
			m_Menu.Show(loc);
		}

		#endregion
		#region ShowModal

		protected internal override void ShowModal()
		{
			NColorDialog dlg = new NColorDialog(Color);
			NUIManager.ApplyPalette(dlg, m_Renderer.m_Palette);

			// The colour changes only on OK. Assigning it through Color repaints the button and
			// raises ColorChanged.
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				Color = dlg.l1IllllIl;
			}
		}

		#endregion
		#region DrawColorRect

		protected internal virtual void DrawColorRect(Graphics g)
		{
			bool offset = m_Renderer.m_Palette.l1llll1I == ColorScheme.WindowsDefault;
			offset = offset && m_Info.m_State == InteractiveState.Pressed;
			Rectangle rect = this.ClientRectangle;

			// The swatch starts at (5, 5) and leaves 14 px plus the arrow width on the right when
			// the arrow shows, otherwise 11 px. Example: a 100 x 30 button with arrow width 14
			// gives a 72 x 20 swatch, or 89 x 20 without the arrow.
			int arrowExtent = m_bShowArrow ? m_iArrowWidth +11+3: 11;
			Rectangle clrRect = new Rectangle(5, 5, rect.Width - arrowExtent, rect.Height - 10);

			if (offset)
				clrRect.Offset(1, 1);

			m_Renderer.m_Brush.Color = m_Color;
			g.FillRectangle(m_Renderer.m_Brush, clrRect);

			m_Renderer.m_Pen.Color = Color.Black;
			// The outline is shrunk by 1 because DrawRectangle draws one pixel beyond the given
			// width and height.
			clrRect.Width -= 1;
			clrRect.Height -= 1;
			g.DrawRectangle(m_Renderer.m_Pen, clrRect);
	
		}
		#endregion
		#region GetColorPane

		internal NColorPane GetColorPane()
		{
			// Relies on the picker's first command being a ColorCommandGroup whose hosted control
			// is an NColorPane. Otherwise a null result surfaces as an exception in CellSize.
			ColorCommandGroup item = m_Menu.CommandItems[0] as ColorCommandGroup;
			return item.m_Control as NColorPane;
		}
		#endregion
		#region On ColorCommandMenu events handling

		private void OnColorCommandMenuColorChanged(object sender, EventArgs e)
		{
			Color = m_Menu.Color; 
		}

		private void OnDropDownClosed(object sender, EventArgs e)
		{
			m_bDroppedDown = false;
		}
		#endregion
		#endregion
		#region Events
		#region ColorChanged


		public event EventHandler ColorChanged
        {
			add    
			{ 
				Events.AddHandler( ColorChangedEventKey, value );	
			}
			remove 
			{ 
				Events.RemoveHandler( ColorChangedEventKey, value );	
			}
		}
		#endregion
		#region On ColorChanged

		protected internal virtual void OnColorChanged()
		{
			// Repaints before the handlers run, so they see the new swatch on screen.
			this.Refresh();

			EventHandler handler = Events[ ColorChangedEventKey ] as EventHandler;
			if ( handler != null )
				handler( this, EventArgs.Empty );
		}

		#endregion
		#endregion
		#region Properties


		#region Text

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
        {
			get 
			{
				return base.Text;
			}
			set
			{
			}
		}
		#endregion
		#region Color

		[Category("Nevron.ColorButton")]
		[NRunTimeBrowsable(true)]
		[Description("Gets or sets the color displayed by the button.")]
		public Color Color
		{
			get 
			{	
				return m_Color;
			}
			set
			{
				m_Color = value;
				// The event fires on every assignment, including assigning the colour already
				// shown.
				OnColorChanged();
			}
		}
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeColor()
		{
			// Follows the WinForms ShouldSerialize pattern: the colour is written only when it
			// differs from White, the constructor's value.
			return this.Color != Color.White;
		}
		#endregion
		#region CellSize

		[Category("Nevron.ColorButton")]
		[Description("Gets or sets the size of a single cell.")]
		public Size CellSize
        {
			get
			{
				return GetColorPane().MinimumCommandSize;
			}
			set
			{
				// Both dimensions must be at least 4, otherwise the value is rejected before it
				// reaches the pane.
				if (value.Width < 4 || value.Height < 4)
					throw new ArgumentException("Minimum command size is (4, 4)");
		
				GetColorPane().MinimumCommandSize = value;

				// The picker rebuilds its command layout so the new cell size takes effect.
				m_Menu.UpdateCommands(true, false);
			}
		}
		
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeCellSize()
		{
			// The pane's cell size is written to designer code only when it is not 21 x 21.
			return this.CellSize != new Size(21, 21);
		}
		#endregion
		#region Commands

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new NCommandCollection Commands
		{
			get 
			{	
				// Declared with new, this hides NOptionButton.Commands so callers of NColorButton
				// cannot reach the predefined picker commands.
				throw(new ArgumentException( 
					"You have no access to the predefined NColorButton Commands."));
			}
		}
		#endregion
		#endregion
		#region Members
		[NCloneableField]
		internal Color m_Color;
		internal ColorPickerMenu m_Menu;

		static readonly object ColorChangedEventKey = new object(); 

		#endregion

	}
	#endregion
    
    #region NControlDropDownButton
	/// <summary>
	/// NControlDropDownButton is a derived from NOptionButton. It transforms the user defined Control,
	/// provided by the DropDownControl property, into a drop-down button. The Control is shown by clicking
	/// the arrow braced by the button.
	/// </summary>
	[Designer(typeof(NButtonDesigner))]
	[DefaultProperty("DropDownControl")]
	[DefaultEvent("CloseDropDown")]
	[ToolboxBitmap(typeof(NControlDropDownButton), "Resources.ToolboxBitmaps.NControlDropDownButton.bmp")]
    [LicenseProvider(typeof(NLicenseProvider))]
	public class NControlDropDownButton : NOptionButton
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="NControlDropDownButton"/> class.
		/// </summary>
		public NControlDropDownButton()
		{
			// The menu is created eagerly here, so base CanDropDown only waits for a hosted
			// control.
			m_ContextMenu = CreateMenuCore();

			m_ContextMenu.KeyboardTool.KeyDown += new KeyEventHandler(OnContextMenuKeyDown);
			// Both menu option flags and both host command properties are switched off before the
			// host command becomes the menu's only command item.
			m_ContextMenu.Options.l1I1IlI1I = false;
			m_ContextMenu.Options.l1llIl1Il1 = false;

			HostCommand = new NControlHostCommand();
			HostCommand.ownsPaint = true;
			HostCommand.m_Properties.l111IIIll = false;
			HostCommand.m_Properties.lII1lI1II = false;

					
			m_ContextMenu.CommandItems.Add( HostCommand );
			AcceptReturnFlag = true;
			AcceptEscapeFlag = true;
			// DialogResult stays No until Enter or Escape closes the drop-down, so after
			// CloseDropDown the caller can tell how it closed.
			DialogResult = DialogResult.No; // Initial value of DialogResult = No, so someone knows this is initial state...
		}


        #endregion
		#region Functionality methods
					
		#region CanDropDown

		protected internal override bool CanDropDown()
		{
			// Nothing can drop down until DropDownControl has been given a control.
			if ( HostedControl == null )
				return false;
			
			return base.CanDropDown ();
		}

		#endregion
        #region DropDown
               
        protected internal override void DropDown()
        {
			DialogResult = DialogResult.No; // Initial value of DialogResult = No, so someone knows this is initial state...
            // The base call waits in the menu's Show until ExitLoop runs, so DialogResult holds
            // OK, Cancel or No by the time CloseDropDown fires.
            base.DropDown();
        }

        #endregion

        #region Methods
		#region AssignDropDownControl
		protected virtual void AssignDropDownControl()
		{
			if ( HostedControl == null )
				return;

			HostCommand.SetControl( HostedControl );

			// The host command takes the control's current size, and OnDropDownControlSizeChanged
			// keeps it in step afterwards.
			HostCommand.WidthValue = HostedControl.Width;
			HostCommand.HeightValue = HostedControl.Height;

			// The control is parented to the menu before the ParentChanged handler is attached, so
			// this assignment does not trigger the handler.
			HostedControl.Parent = m_ContextMenu;

			HostedControl.ParentChanged += new EventHandler(OnDropDownControlParentChanged);
			HostedControl.SizeChanged += new EventHandler(OnDropDownControlSizeChanged);
		}
		#endregion
		#region ReleaseDropDownControl

		protected virtual void ReleaseDropDownControl()
		{
			if ( HostedControl == null )
				return;

			HostCommand.ReleaseControl();

			// The handlers are detached before Parent is set to null. Otherwise
			// OnDropDownControlParentChanged would put the control straight back into the menu.
			HostedControl.ParentChanged -= new EventHandler(OnDropDownControlParentChanged);
			HostedControl.SizeChanged -= new EventHandler(OnDropDownControlSizeChanged);

			HostedControl.Parent = null;
			HostedControl = null;
		}

		#endregion
		#endregion
		#region Event handling
		#region On DropDownControl events handling

		protected virtual void OnDropDownControlParentChanged(object sender, EventArgs e)
		{
			// Any attempt to move the hosted control elsewhere is undone, so it stays inside the
			// drop-down menu.
			if (HostedControl.Parent != m_ContextMenu )
			{
				HostedControl.Parent = m_ContextMenu;
			}
		}

		protected virtual void OnDropDownControlSizeChanged(object sender, EventArgs e)
		{
			if ( HostedControl == null )
				return;

			Size size = HostedControl.Size;
			HostCommand.WidthValue = size.Width;
			HostCommand.HeightValue = size.Height;
		}

		#endregion
		#region OnContextMenuKeyDown

		protected virtual void OnContextMenuKeyDown(object sender, KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.Enter:
				{
					// With AcceptReturn off, Enter is left unhandled and the drop-down stays open.
					if (!AcceptReturnFlag)
						break;

					m_ContextMenu.ExitLoop();
					e.Handled = true;
					DialogResult = DialogResult.OK;
					break;
				}
				case Keys.Escape:
				{
					// Escape is always marked handled and sets Cancel, but the drop-down closes
					// only when AcceptEscape is on.
					if (AcceptEscapeFlag)
						m_ContextMenu.ExitLoop();
					e.Handled = true;
					DialogResult = DialogResult.Cancel;
					break;
				}
			}
		}

		#endregion
		#endregion
		#endregion
		#region Properties

		#region Commands

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override NCommandCollection Commands
		{
			get 
			{	
				// This override makes every call to Commands on this button throw, so the single
				// host command cannot be reached through it.
				throw(new ArgumentException( 
					"You have no access to the Commands collection of " +
					"the predefined NControlDropDownButton."));
			}
		}
		#endregion
        #region DropDownControl

		[Category("Nevron.DropDownControlButton")]
        [DefaultValue(null)]
		[Description("Gets or sets the Control to be displayed in the drop-down portion of the button.")]
        public Control DropDownControl
		{
			get 
			{	
				return HostedControl;
			}
			set
			{
				if (HostedControl == value)
					return;

				// Only a top-level Form is rejected. A Form that is not top-level may be hosted.
				if ( value is Form && ((Form)value).TopLevel )
					throw ( new ArgumentException("You may not drop-down a top-level Form."));

				// Hosting the button itself or its parent is ignored silently, and the previous
				// control stays in place.
				if ( value == this || value == this.Parent )
					return;

				// The previous control is released and detached before the new one is stored.
				ReleaseDropDownControl();

				HostedControl = value;

				// In design mode the control is only stored and is not moved into the menu.
				if (this.DesignMode)
					return;

				if (HostedControl == null)
					return;
		
				AssignDropDownControl();

			}
		}
		#endregion
		#region AcceptReturn

		[DefaultValue(true)]
		[Description("Gets or sets a value indicating whether by pressing the \"Return\" key the button will close its drop-down part")]
		[Category("Nevron.DropDownControlButton")]
		public bool AcceptReturn
		{
			get
			{
				return AcceptReturnFlag;
			}
			set
			{
				AcceptReturnFlag = value;
			}
		}
		#endregion
		#region AcceptEscape

		[Category("Nevron.DropDownControlButton")]
		[DefaultValue(true)]
		[Description("Gets or sets a value indicating whether by pressing the \"Escape\" key the button will close its drop-down part")]
		public bool AcceptEscape
		{
			get
			{
				return AcceptEscapeFlag;
			}
			set
			{
				AcceptEscapeFlag = value;
			}
		}
		#endregion
		#endregion
		#region Members

        /// <summary>
        /// Holds the control shown in the drop-down; it is null when none is assigned and after
        /// ReleaseDropDownControl.
        /// </summary>
        internal Control HostedControl = null;
        internal NControlHostCommand HostCommand;


        /// <summary>
        /// These flags are set true in the constructor and read by OnContextMenuKeyDown.
        /// </summary>
        internal bool AcceptReturnFlag;
        internal bool AcceptEscapeFlag;

		#endregion
	}
	#endregion
	#endregion
	#endregion
}
