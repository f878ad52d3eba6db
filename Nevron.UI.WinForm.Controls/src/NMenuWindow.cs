/*
 * Provides popup menu windows built on NCommandParent. NMenuWindow measures its commands, sizes
 * itself against the screen (adding scroll buttons when too tall), picks an alignment, positions
 * itself and shows without taking activation, with optional animation and shadow. NContextMenu2
 * adds a message-loop hook: Show records the working area of the source control's screen in a
 * static field, shows the window and enters the loop, and ExitLoop tears the window down and
 * raises Closed. ColorPickerMenu fills that menu with a color pane and a "More Colors..." command
 * and raises ColorChanged. Both Show paths run measure, size, arrange, alignment, location and
 * display in that order, because location reads the alignment.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

using Nevron.UI;
using Nevron.Utility;
using Nevron.GraphicsCore;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Implements a menu window.
	/// </summary>
	[ToolboxItem(false)]
	[LicenseProvider(typeof(NLicenseProvider))]
	public partial class NMenuWindow : Nevron.UI.WinForm.Controls.NCommandParent
	{
		#region Constructors And Disposer

		/// <summary>
		/// Constructs a menu window.
		/// </summary>
		/// <param name="manager">The command bar manager that this command bar should use.</param>
		public NMenuWindow(Nevron.UI.WinForm.Controls.NCommandBarsManager manager):
			 base(manager)
		{
		}

		/// <summary>
		/// Constructs a menu window.
		/// </summary>
		public NMenuWindow():
			base()
		{
		}

		/// <summary>
		/// Called when [load].
		/// </summary>
		protected override void OnLoad()
		{
		}
		
		/// <summary>
		/// Outside design mode this builds a new CreateParams rather than extending the base one,
		/// so the window is a plain WS_POPUP. It is owned by NUIManager.MainWindow when one exists,
		/// and that window is also recorded as HostControl, which FitWindowInScreen later uses to
		/// convert the location to screen coordinates.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				if(DesignMode)
					return base.CreateParams;

				CreateParams cp = new CreateParams();
				cp.Caption = Text;
				cp.Style = WS_POPUP;
		
				// Use the main window since in N2.0 NDockManger and NFloatingWindow, etc
				// can be outside the forms hierarchy (without parent field)
				Control mainWindow = NUIManager.MainWindow;
				if(mainWindow != null)
				{
					cp.Parent = mainWindow.Handle;
					HostControl = mainWindow;
				}
				else
				{
					cp.Parent = IntPtr.Zero;
					HostControl = null;
				}
				
				// The tool-window style keeps the popup off the taskbar, and topmost keeps it
				// above other windows.
				cp.ExStyle = WS_EX_TOOLWINDOW | WS_EX_TOPMOST;
				return cp;
			}
		}

		protected override void WndProc(ref Message m) 
		{
			int msg = m.Msg;
			// Answering WM_MOUSEACTIVATE with MA_NOACTIVATE lets clicks reach the menu without
			// activating it, so the owning form keeps activation while the menu is open.
			if(msg == WM_MOUSEACTIVATE)
				m.Result = (IntPtr)MA_NOACTIVATE;
			else
				base.WndProc (ref m);
		}
		
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);
			// Unless KeepInParent was set, any reparenting is undone: the KeepInParent setter
			// detaches the window and makes it top-level again.
			if(!KeepInParentFlag)
				KeepInParent = false;
		}

		#endregion

		#region Overriden functionality

		#region Gettters

		/// <summary>
		/// The arrow is a square of m_iArrowWidth at the right of the command, centred vertically,
		/// with X taken from the rectangle's width alone. Example: width 150, top 20, height 22,
		/// arrow 8 gives (142, 27, 8, 8), since (22-8)/2 = 7.
		/// </summary>
		protected internal override Rectangle GetArrowRect(NCommand comm)
		{
			Rectangle rc = comm.m_State.m_rcRect;
			int size = m_iArrowWidth;
			return new Rectangle(rc.Width-size,rc.Top+(rc.Height-size)/2,size,size);
		}
		#endregion

		protected override void UpdateChildControl(Control control)
		{
			// Null is ignored. EnterLoop calls this for each child control so hosted controls take
			// the renderer's palette.
			if(control == null)
				return;

			NUIManager.ApplyPalette(control, m_Renderer.m_Palette, false);
		}
		/// <summary>
		/// Called as the command bar control is being created.
		/// </summary>
		/// <remarks>Override this method to initialize specific parts of your command bar like the command bar's renderer, command layout, etc.</remarks>
		protected override void PreInit()
		{
			// NContextMenu2 overrides this to set the flag to true instead.
			IsPreInitialized = false;
		}
		/// <summary>
		/// Sets the default values for most properties of this instance.
		/// </summary>
		protected override void InitDefault()
		{
			// Options must exist before base.InitDefault runs. The values assigned after the base
			// call win over anything the base sets.
			Options = new NMenuOptions();

			Font = SystemInformation.MenuFont;

			base.InitDefault ();
			BorderEnabled = true;
			IsShown = false;
			IsDefaultStyle = true;
			ShadowEnabled = NUser32.CanHaveShadow();
			m_Alignment = MenuAlignment.Automatic;
			TooltipsEnabled = false;
			ShowCaption = false;
			ShowGripper = false;
			CurrentLayout = CommandLayout.VerticalMaxWidth;
			BackColor = SystemColors.Window;
			DefaultStyle = CommandStyle.ImageAndText;
		}

		protected override void PerformDispose()
		{
			// The shadow is a separate window, so it is disposed here before the base disposal
			// runs.
			IsShown = false;
			if(ShadowWindow != null)
				ShadowWindow.Dispose();
			base.PerformDispose ();
		}

		/// <summary>
		/// Creates the <see cref="Nevron.UI.WinForm.Controls.NCommandRenderer">renderer</see> for this command bar.
		/// </summary>
		/// <returns>The renderer to be used by the command bar.</returns>
		protected override Nevron.UI.WinForm.Controls.NCommandRenderer CreateRendererCore()
		{
			return new NMenuRenderer(this);
		}

		internal override void InitializeControls()
		{
			KeyboardTool = new KeyboardTool(this);
		}

		protected override void CreateMouseToolCore()
		{
			MouseTool = new MouseTool(this);
		}

		/// <summary>
		/// Sets the window size.
		/// </summary>
		protected internal override void SetSize()
		{
			// The preferred size is grown by 4 in each direction. Example: 180x300 on a 768-high
			// primary working area becomes 184x304. A preferred height of 800 gives 804 > 768, so
			// the height falls back to the broken layout height + 4 and scroll buttons are
			// created.
			Size szChilds = m_Layout.GetPrefferedSize();
			//Get the working area
			Rectangle rcScreen = SystemInformation.WorkingArea;
			szChilds.Width += 4;
			if(szChilds.Height+4 <= rcScreen.Height)
			{
				szChilds.Height += 4;
				//If the window fits in the screen completely
				this.Size = szChilds;
		
			}
			else 
			{
				szChilds.Height = m_Layout.GetPrefferedBreakedHeight()+4;
				this.Size = szChilds;
				
				//Create the scroll buttons
				CreateScrollButtons();
				HasScrollButtons = true;

				//Make visibility
				foreach(NCommand comm in CommandItems) //Enbale the visibility
					comm.SetVisibility(comm.m_Properties.m_bVisible);
			}
		}
		
		/// <summary>
		/// Sets the command as hovered.
		/// </summary>
		/// <param name="comm">The command to set as hovered.</param>
		protected override void SetHovered(NCommand comm)
		{
			// The previous hover is cleared first. The timer is restarted only when the hover
			// moves to a different command, so resting on the same item does not reset the
			// drop-down delay.
			NCommand hover = CommandItems[CommandState.Hovered];

			if(hover != null)
				ClearHovered(hover);

			//The command starting a timer to track mouse move
			if(hover != comm)
			{
				m_Timer.Stop();
				m_Timer.Start();
			}

			comm.m_State.m_State = CommandState.Hovered;

			// The dropped-down command is repainted so its look updates while another item is
			// hovered.
			NCommand drop = CommandItems[CommandState.DroppedDown];
			if(drop != null)
				Invalidate(drop.m_State.m_rcRect);
		}

		/// <summary>
		/// On each tick, if the hovered command is still under the mouse it is set to DroppedDown,
		/// opening its submenu. Otherwise any open drop-down is closed and the timer stops. Nothing
		/// happens once disposal has begun.
		/// </summary>
		protected override void OnTimer(object sender, EventArgs e)
		{
			if(IsDisposing)
				return;

			NCommand hovered = CommandItems[CommandState.Hovered];
			if(hovered == null)
			{
				m_Timer.Stop();
				return;
			}

			//See if the mouse is over the command
			Point pt = PointToClient(Control.MousePosition);
			bool mouseOver = hovered.IsDropDownAt(pt, false);

			if(mouseOver)
			{
				//The command might be already dropped or can be dropped
				SetCommandState(hovered, CommandState.DroppedDown);
			}
			else
			{
				NCommand dropped = CommandItems[CommandState.DroppedDown];
				if(dropped != null)
					ClearDropped(dropped);
				m_Timer.Stop();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Only the left button selects, and nothing is selected while the mouse tool holds
			// capture.
			if(e.Button != System.Windows.Forms.MouseButtons.Left)
				return;

			if(MouseTool.HasCapture())
				return;

			//Get the command 
			NCommand selected = MouseTool.OnMouseUp(e);
			if(selected == null)
				return;

			//Exit loop if the command desires quiting the loop
			if(selected.m_Properties.m_bExitLoopOnClick)
				ExitMessageLoop();

			//Finally send an activate event to the command
			selected.PerformClick();
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// While the mouse tool holds capture, presses go to the drag-drop handler instead of
			// normal selection.
			if(MouseTool.HasCapture())
				DragDropHandler.OnMouseDown(e);
			else
				MouseTool.OnMouseDown(e);
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			NCommand comm = this.CommandItems[CommandState.Hovered];

			// If the hovered item hosts a control that has focus, leaving the window keeps
			// everything as is, so the hosted control keeps its highlight.
			if(comm is NControlHostCommand && ((NControlHostCommand)comm).Focused)
				return;

			base.OnMouseLeave (e);
			// Clear the drop-down state in case the mouse was down
			comm = this.CommandItems[CommandState.DroppedDown];
			if(comm != null)
				Invalidate(comm.m_State.m_rcRect);
		}
		/// <summary>
		/// Walks up through ParentCommand: a submenu asks the command that opened it, and a root
		/// menu returns itself. ShowWindow and ExitMessageLoop use this to reach the hook provider.
		/// </summary>
		public override NCommandParent TopLevelParent
		{
			get
			{
				if(ParentCommand != null)
					return ParentCommand.TopLevelParent;

				return this;
			}
		}

		#region Show Methods

		protected internal virtual void Show(NCommand parentCommand, bool animate)
		{
			// Flat style applies only when the palette's Base is 0 and WinXP drawing is off.
			// Dropping is allowed only with a manager and customization enabled.
			IsFlatStyle = m_Renderer.m_Palette.Base == 0 && !m_Renderer.m_Palette.UseWinXP;
			AllowDrop = CommandBarsManager != null && NCommandBarsManager.CustomizationEnabled;
			ParentCommand = parentCommand;
			
			// The order matters: sizes must be measured before SetSize, and the alignment must be
			// chosen before AdjustLocation reads m_Alignment.
			MeasureCommands();
			SetSize();
			m_Layout.Arrange();

			AdjustAlignment();
			AdjustLocation();
			ShowWindow(animate);
		}

		/// <summary>
		/// Like the command-based Show, but the window is placed relative to a screen point and
		/// animation is always requested; ShouldAnimate can still veto it.
		/// </summary>
		public virtual void Show(Point pt)
		{
			MeasureCommands();
			SetSize();
			m_Layout.Arrange();
			
			AdjustAlignment();
			AdjustLocation(pt);
			ShowWindow(true);
		}

		#endregion

		protected internal virtual bool ShouldAnimate()
		{
			// Windows hosting child controls, or shown while the mouse tool has capture, appear
			// without animation. Otherwise the global popup animation setting decides.
			if(this.Controls.Count > 0 || MouseTool.HasCapture())
				return false;
			return NUIManager.MenuSettings.PopupAnimation != MenuAnimation.None;
		}

		protected internal virtual void ShowWindow(bool animate)
		{
			// Registering with the top-level parent's hook lets the running message loop track
			// this window.
			NCommandParent top = TopLevelParent;
			if(top is INHookProvider)
				((INHookProvider)top).Hook.AddMenuWindow(this);

			IsShown = true;

			//Fit the window completely in screen
			FitWindowInScreen();
			//Offset the commands below the scroll button if needed
			if(HasScrollButtons)
				OffsetCommandLocations(0,22);
			//Update the visibility of the commands
			UpdateCommandVisibility();
			SmartRefresh();
			//Show the window
			if(!animate || !ShouldAnimate())
			{
				// SW_SHOWNOACTIVATE shows the window while the owner keeps activation, matching
				// the WM_MOUSEACTIVATE handling.
				NUser32.ShowWindow(Handle, SW_SHOWNOACTIVATE);
			}
			else
			{
				// Fade uses AnimateWindow's blend. The other modes choose their direction from the
				// current alignment.
				int time = NUIManager.MenuSettings.PopupAnimationInterval;
				switch(NUIManager.MenuSettings.PopupAnimation)
				{
					case MenuAnimation.Fade:
						NUser32.AnimateWindow(Handle, time, AW_BLEND);
						break;
					case MenuAnimation.Slide:
						AnimateSlide(time);
						break;
					case MenuAnimation.Scroll:
						AnimateScroll(time);
						break;
					case MenuAnimation.Unfold:
						AnimateUnfold(time);
						break;
				}
			}

			//DropShadow
			RefreshShadow();
		}

		/// <summary>
		/// The existing shadow is always disposed. A new one is created only when shadows are
		/// enabled for this window, the options show them, there is no mouse capture and the global
		/// DropShadow setting is on.
		/// </summary>
		internal void RefreshShadow()
		{
			if(ShadowWindow != null)
				ShadowWindow.Dispose();

			if(ShadowEnabled && Options.shadowVisible && !MouseTool.HasCapture())
			{
				if(!NUIManager.MenuSettings.DropShadow)
					return;

				//Show the shadow
				ShadowWindow = new MenuShadowWindow(this);
				ShadowWindow.ShowWindow();
			}
		}
		
		#region Popup Animations

		/// <summary>
		/// The slide direction follows the alignment, so the menu grows away from its anchor.
		/// Automatic is treated like Right.
		/// </summary>
		internal void AnimateSlide(int time)
		{
			switch(m_Alignment)
			{
				case MenuAlignment.Left:
					NUser32.AnimateWindow(Handle, time, AW_SLIDE|AW_HOR_NEGATIVE);
					break;
					
				case MenuAlignment.Automatic:
				case MenuAlignment.Right:
					NUser32.AnimateWindow(Handle, time, AW_SLIDE|AW_HOR_POSITIVE);
					break;
					
				case MenuAlignment.Top:
					NUser32.AnimateWindow(Handle, time, AW_SLIDE|AW_VER_NEGATIVE);
					break;
					
				case MenuAlignment.Bottom:
					NUser32.AnimateWindow(Handle, time, AW_SLIDE|AW_VER_POSITIVE);
					break;

				default:
					return;
					
			}
		}
		
		/// <summary>
		/// Uses the same direction mapping as AnimateSlide but without AW_SLIDE, so AnimateWindow
		/// uses its default roll animation.
		/// </summary>
		internal void AnimateScroll(int time)
		{
			switch(m_Alignment)
			{
				case MenuAlignment.Left:
					NUser32.AnimateWindow(Handle, time, AW_HOR_NEGATIVE);
					break;
					
				case MenuAlignment.Automatic:
				case MenuAlignment.Right:
					NUser32.AnimateWindow(Handle, time, AW_HOR_POSITIVE);
					break;
					
				case MenuAlignment.Top:
					NUser32.AnimateWindow(Handle, time, AW_VER_NEGATIVE);
					break;
					
				case MenuAlignment.Bottom:
					NUser32.AnimateWindow(Handle, time, AW_VER_POSITIVE);
					break;

				default:
					return;
					
			}
		}

		/// <summary>
		/// Unfolds diagonally by combining a horizontal and a vertical direction. Automatic and
		/// Bottom behave like Right.
		/// </summary>
		internal void AnimateUnfold(int time)
		{
			switch(m_Alignment)
			{
				case MenuAlignment.Automatic:
				case MenuAlignment.Right:
				case MenuAlignment.Bottom:
					NUser32.AnimateWindow(Handle, time, AW_SLIDE | AW_HOR_POSITIVE | AW_VER_POSITIVE);
					break;

				case MenuAlignment.Left:
					NUser32.AnimateWindow(Handle, time, AW_SLIDE | AW_HOR_NEGATIVE | AW_VER_POSITIVE);
					break;

				case MenuAlignment.Top:
					NUser32.AnimateWindow(Handle, time, AW_SLIDE | AW_HOR_POSITIVE | AW_VER_NEGATIVE);
					break;

				default:
					return;
			}
		}

		#endregion

		#region Adjust Location Methods

		/// <summary>
		/// Top moves the window above the point and Right shifts it left by its width. Automatic
		/// flips only the axis that would overflow. Example: bottom 768, pt.Y 700, height 200 gives
		/// 900 &gt; 768, so Y becomes 500. The result is then clamped to the working area's
		/// top-left corner.
		/// </summary>
		protected internal virtual void AdjustLocation(Point pt)
		{
			Rectangle rcWorking;
			if(Options.fitWithinWorkArea)
				rcWorking = ScreenWorkingArea;
			else
				rcWorking = NUIManager.WorkingArea;
			
			int height = Height;
			int width = Width;
			
			switch(m_Alignment)
			{
				case MenuAlignment.Top:
					pt.Y -= Height;
					break;
					
				case MenuAlignment.Right:
					pt.X -= Width;
					break;
					
				case MenuAlignment.Automatic:
					if(pt.Y + height > rcWorking.Bottom)
						pt.Y -= height;
					if(pt.X + width > rcWorking.Right)
						pt.X -= width;
					break;
			}

			//Position the window
			pt.X = Math.Max(pt.X, rcWorking.X);
			pt.Y = Math.Max(pt.Y, rcWorking.Y);
			Location = pt;
		}
		/// <summary>
		/// Returns without a parent command. The command's rectangle is converted to screen
		/// coordinates. Toolbar parents get a 1-pixel overlap and menu parents a 1-pixel gap.
		/// Example for Bottom: rect (100,20,60,22) gives (100,41). No screen clamping happens here;
		/// FitWindowInScreen does it during ShowWindow.
		/// </summary>
		protected internal virtual void AdjustLocation()
		{
			if(ParentCommand == null)
				return;
			Rectangle rcRect = ParentCommand.m_Parent.RectangleToScreen(ParentCommand.m_State.m_rcRect);
			//Check for toolbar
			bool bToolBar = ParentCommand.m_Parent is NToolbar;

			int x = 0;
			int y = 0;
			//Calculate starting x and y coordinates depending on the alignment
			switch(m_Alignment)
			{
				case MenuAlignment.Bottom:
					x = rcRect.Left;
					y = rcRect.Bottom-1;
					break;
					
				case MenuAlignment.Right:
					if(bToolBar)
						x = rcRect.Right-1;
					else
						x = rcRect.Right+1;
					y = rcRect.Top;
					break;
					
				case MenuAlignment.Left:
					if(bToolBar)
						x = rcRect.Left+1-Width;
					else
						x = rcRect.Left-Width-1;
					y = rcRect.Top;
					break;
					
				case MenuAlignment.Top:
					x = rcRect.Left;
					y = rcRect.Top+1-Height;
					break;
			}
			//adjust by size
			Point pt = new Point(x,y);
			this.Location = pt;
		}

		protected internal virtual void AdjustAlignment()
		{
			// An explicit alignment in the options always wins, even without a parent command.
			if(Options.m_Alignment != MenuAlignment.Automatic)
			{
				m_Alignment = Options.m_Alignment;
				return;
			}
			if(ParentCommand == null)
				return;
			//Get the working area
			Rectangle rcWorking;

            if (Options.fitWithinWorkArea)
                rcWorking = ScreenWorkingArea;
            else
                rcWorking = NUIManager.WorkingArea;
			//Get the relevant rectangle based on the command style
			Rectangle rcRect = ParentCommand.m_State.m_rcRect;
			rcRect = ParentCommand.m_Parent.RectangleToScreen(rcRect);
			//Check to see if the area the command resides in, is a toolbar to adjust the spacing
			bool bToolbar = ParentCommand.m_Parent is NToolbar;
			//Decide the alignment
			if(bToolbar)
			{
				switch(ParentCommand.m_Parent.CurrentLayout)
				{
					case CommandLayout.HorizontalSingleRow:
					case CommandLayout.HorizontalWrapping:
						// A horizontal toolbar opens below unless the menu would pass the bottom.
						// Then it opens above when the space above is more than 1 pixel, else left
						// or right. Example: top 700, height 22, menu 200, bottom 768 gives 922 >
						// 768 and 700-200 = 500 > 1, so Top.
						if((rcRect.Top + Height + rcRect.Height)> rcWorking.Bottom)
						{
							if((rcRect.Top -  Height) > 1)
								m_Alignment = MenuAlignment.Top;
							else if(rcRect.Left + Width + rcRect.Width > rcWorking.Right)
								m_Alignment = MenuAlignment.Left;
							else
								m_Alignment = MenuAlignment.Right;
						}
						else
							m_Alignment = MenuAlignment.Bottom;
						break;

					case CommandLayout.VerticalMaxWidth:
					case CommandLayout.VerticalSingleColumn:
					case CommandLayout.VerticalWrapping:
						// On vertical toolbars and in menus, the menu opens left when opening
						// right would run into the right edge minus the command width.
						if(rcRect.Left + Width + rcRect.Width> rcWorking.Right - rcRect.Width)
							m_Alignment = MenuAlignment.Left;
						else
							m_Alignment = MenuAlignment.Right;
						break;
				}
			}
			else
			{
				if(rcRect.Left + Width > rcWorking.Right - rcRect.Width)
					m_Alignment = MenuAlignment.Left;
				else
					m_Alignment = MenuAlignment.Right;
			}
		}
	
		/// <summary>
		/// Shifts only the axis across the alignment. Side-aligned menus move up and top/bottom
		/// menus move left. Example: Right-aligned at Y 600, height 300, bottom 768 gives Y = 469.
		/// Automatic is not adjusted here.
		/// </summary>
		protected internal virtual void FitWindowInScreen()
		{
			Rectangle rcWorking = Options.fitWithinWorkArea ? ScreenWorkingArea : NUIManager.WorkingArea;
			
			Point pt = Bounds.Location;
			if(HostControl != null && !IsInDesignContext)
				pt = HostControl.PointToScreen(pt);

			switch(m_Alignment)
			{
				case MenuAlignment.Left:
				case MenuAlignment.Right:
					if(pt.Y+Height > rcWorking.Bottom)
						pt.Y = rcWorking.Bottom-Height+1;
					break;
				case MenuAlignment.Top:
				case MenuAlignment.Bottom:
					if(pt.X+Width > rcWorking.Right)
						pt.X = rcWorking.Right-Width-1;
					break;
			}

			Location = pt;
		}

		#endregion

		#region Level controling

		/// <summary>
		/// Does nothing when the top-level parent is not a hook provider.
		/// </summary>
		internal void ExitMessageLoop()
		{
			NCommandParent top = TopLevelParent;
			if(top is INHookProvider)
				((INHookProvider)top).ExitLoop();
		}

		#endregion

		#region Scroll Buttons

		/// <summary>
		/// The buttons are created once and reused. The top one starts hidden because the list
		/// begins at its first item, and the bottom one starts visible.
		/// </summary>
		internal void CreateScrollButtons()
		{
			if(TopScrollButton == null)
			{
				TopScrollButton = new MenuScrollButton(this, Direction.Up);
				TopScrollButton.Location = new Point(1,2);
				TopScrollButton.Height = 22;
				TopScrollButton.Width = Width-2;
				this.Controls.Add(TopScrollButton);
			}
			TopScrollButton.SetVisibility(false);
			
			if(BottomScrollButton == null)
			{
				BottomScrollButton = new MenuScrollButton(this, Direction.Down);
				BottomScrollButton.Location = new Point(1,Height-24);
				BottomScrollButton.Height = 22;
				BottomScrollButton.Width = Width-2;
				this.Controls.Add(BottomScrollButton);
			}
			BottomScrollButton.SetVisibility(true);
		}

		/// <summary>
		/// Moves every command by y and hides visible commands that enter the 24-pixel band at
		/// either end. Each scroll button stays visible only if something is hidden on its side.
		/// Commands flagged invisible never count.
		/// </summary>
		internal void ScrollCommands(int y)
		{
			Point pt;
			NCommand comm;
			int count = CommandItems.Count;
			bool bTop = false;
			bool bBottom = false;
			for(int i=0;i<count;i++)
			{
				comm = CommandItems[i];
				Rectangle rc = comm.m_State.m_rcRect;
				pt = rc.Location;
				pt.Offset(0,y);
				comm.SetLocation(pt);
				
				rc = comm.m_State.m_rcRect;
				if(rc.Y<24 && comm.m_Properties.m_bVisible)
				{
					comm.SetVisibility(false);
					bTop = true;
				}
				else if(rc.Y + rc.Height > Height - 24 && comm.m_Properties.m_bVisible)
				{
					comm.SetVisibility(false);
					bBottom = true;
				}
				else 
					comm.SetVisibility(comm.m_Properties.m_bVisible);

			}
			TopScrollButton.SetVisibility(bTop);
			BottomScrollButton.SetVisibility(bBottom);
		}

		internal void UpdateCommandVisibility()
		{
			NCommand comm;
			Rectangle rc;
			
			// Without scroll buttons the band is 0, so only commands outside the window height are
			// hidden.
			int upper = HasScrollButtons ? 24 : 0;
			int count = CommandItems.Count;
			int end = Height - upper;

			for(int i=0;i<count;i++)
			{
				comm = CommandItems[i];
				rc = comm.m_State.m_rcRect;
				if(rc.Y < upper || rc.Y+rc.Height > end)
					comm.SetVisibility(false);
				else
					comm.SetVisibility(comm.m_Properties.m_bVisible);
			}
		}

		/// <summary>
		/// Moves each command by the given amount without changing visibility; ShowWindow calls
		/// UpdateCommandVisibility afterwards.
		/// </summary>
		internal void OffsetCommandLocations(int x,int y)
		{
			NCommand comm;
			int count = CommandItems.Count;
			
			for(int i=0;i<count;i++)
			{
				comm = CommandItems[i];
				Point pt = comm.m_State.m_rcRect.Location;
				pt.Offset(x,y);
				comm.SetLocation(pt);
			}
		}
	
		/// <summary>
		/// Setting false detaches the window from any parent and makes it top-level. Setting true
		/// only records the flag.
		/// </summary>
		internal bool KeepInParent
		{
			get{return KeepInParentFlag;}
			set
			{
				KeepInParentFlag = value;
				if(!value)
				{
					if(Parent != null)
					{
						//Remove the child relationship
						Parent = null;
						//Make it a top level window
						SetTopLevel(true);
						
					}
				}
			}
		}
		#endregion


		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the options of this menu
		/// </summary>
		public NMenuOptions MenuOptions
		{
			get{return Options;}
			set{Options = value;}
		}

		/// <summary>
		/// Defines the alignment of this window
		/// </summary>
		public MenuAlignment Alignment
		{
			get{return m_Alignment;}
		}

		#endregion

		#region Constants

		/// <summary>
		/// These are standard Win32 window, message, ShowWindow and AnimateWindow values. unchecked
		/// is needed because 0x80000000 does not fit in a signed int.
		/// </summary>
		internal const int WS_POPUP = unchecked((int)0x80000000);
		internal const int WS_EX_TOPMOST = 0x00000008;
		internal const int WS_EX_TOOLWINDOW = 0x00000080;
		internal const int WM_MOUSEACTIVATE = 0x0021;
		internal const int MA_NOACTIVATE = 3;
		internal const int SW_HIDE = 0;
		internal const int SW_SHOWNOACTIVATE = 4;
		internal const int AW_HOR_POSITIVE = 0x00000001;
		internal const int AW_HOR_NEGATIVE = 0x00000002;
		internal const int AW_VER_POSITIVE = 0x00000004;
		internal const int AW_VER_NEGATIVE = 0x00000008;
		internal const int AW_SLIDE = 0x00040000;
		internal const int AW_BLEND = 0x00080000;

		#endregion

		#region Internal members

		/// <summary>
		/// Disposed and recreated on each RefreshShadow.
		/// </summary>
		[NonSerialized]
		internal MenuShadowWindow ShadowWindow;
		[NonSerialized]
		internal NCommand ParentCommand;
		[NonSerialized]
		internal MenuScrollButton TopScrollButton;
		[NonSerialized]
		internal MenuScrollButton BottomScrollButton;
		[NonSerialized]
		internal Rectangle CachedBounds;
		/// <summary>
		/// The alignment actually in use, chosen by AdjustAlignment. Options.m_Alignment holds the
		/// requested alignment.
		/// </summary>
		internal MenuAlignment m_Alignment;

		internal bool ShadowEnabled;
		internal bool IsShown;
		internal bool IsLayoutDirty;
		internal bool HasScrollButtons;
		internal bool IsFlatStyle;
		internal bool KeepInParentFlag;
		internal bool IsDefaultStyle;

		/// <summary>
		/// Set by CreateParams; null when there is no main window.
		/// </summary>
		internal Control HostControl;
		internal NMenuOptions Options;

		/// <summary>
		/// Shared by every menu window and set by NContextMenu2.Show from the source control's
		/// screen. It is read only when Options.fitWithinWorkArea is set.
		/// </summary>
		internal static Rectangle ScreenWorkingArea;
		#endregion
	}

	/// <summary>
	/// Implements the loop management of menu windows
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[LicenseProvider(typeof(NLicenseProvider))]
	public partial class NContextMenu2 : NMenuWindow, INHookProvider
	{
		#region Constructors And Disposer
		
		public NContextMenu2():
			base()
		{
			// Each context menu owns its own hook, which drives its message loop.
			MessageHook = new MessageLoopHook(this);
		}
		public NContextMenu2(NCommandBarsManager manager):
			base(manager)
		{
			// The manager is stored again here after the base constructor.
			this.CommandBarsManager = manager;
			MessageHook = new MessageLoopHook(this);
		}

		#endregion

		#region Overriden members

		public override string ToString()
		{
			return "Nevron.ContextMenu";
		}

		protected internal override void OnCommandClick(CommandEventArgs args)
		{
			// The loop is exited before the base raises the click, so the menu is hidden before
			// handlers run.
			if(args.m_Command.m_Properties.m_bExitLoopOnClick)
				ExitLoop();

			base.OnCommandClick (args);
		}

		protected override void PerformDispose()
		{
			// An active loop is ended first so the hook is stopped and Closed is raised before
			// disposal.
			if(LoopActive)
				ExitLoop();
			base.PerformDispose ();
		}

		protected override void  PreInit()
		{
			IsPreInitialized = true;
		}

		public override void Show(Point pt)
		{
			foreach(NCommand comm in CommandItems)
				ApplyStyle(comm);
			
			// The working area comes from the screen of the source control, or of the menu itself
			// when there is none, so multi-monitor placement uses the right screen.
			Control control = (SourceControl as Control);
			if(control == null)
				control = this;
			NMenuWindow.ScreenWorkingArea = Screen.GetWorkingArea(control);
			
			base.Show (pt);
			// The loop is entered only after the window has been shown.
			EnterLoop();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public override bool ShowTooltips
		{
			// The setter ignores its value, so tooltips stay as InitDefault set them.
			get{return TooltipsEnabled;}
			set{}
		}
		
		#endregion

		#region Events

		/// <summary>
		/// Handlers are stored in the component's Events list under the ms_Closed key and raised at
		/// the end of ExitLoop.
		/// </summary>
		public event EventHandler Closed
		{
			add{Events.AddHandler(ms_Closed,value);}
			remove{Events.RemoveHandler(ms_Closed,value);}
		}

		#endregion

		#region Properties
		
		[Browsable(false)]
		public MessageHookManager Hook
		{
			get{ return MessageHook;}
		}

		[Browsable(false)]
		public bool LoopEntered
		{
			get{return LoopActive;}
		}

		#endregion

		#region INHookOwner members

		/// <summary>
		/// Guards against disposal and re-entry. Capture is released so the hook sees the mouse,
		/// and palettes are applied to children, before the hook is installed and the loop begins.
		/// </summary>
		public virtual void EnterLoop()
		{
			if(IsDisposing)
				return;
			
			if(LoopActive)
				return;
			
			NUser32.ReleaseCapture();
			LoopActive = true;
			
			foreach(Control control in this.Controls)
			{
				this.UpdateChildControl(control);
			}
			
			MessageHook.WndProcHook();
			MessageHook.BeginMessageLoop();
		}

		/// <summary>
		/// Does nothing when no loop is active. The scroll buttons are disposed, and SetSize
		/// creates them again when the menu next overflows.
		/// </summary>
		public virtual void ExitLoop()
		{
			if(!LoopActive)
				return;

			//Get rid of the scrollers
			if(TopScrollButton != null)
			{
				TopScrollButton.Dispose();
				TopScrollButton = null;
			}
			if(BottomScrollButton != null)
			{
				BottomScrollButton.Dispose();
				BottomScrollButton = null;
			}

			if(ShadowWindow != null)
			{
				ShadowWindow.Dispose();
				ShadowWindow = null;
			}

			//Hide the window
			NUser32.ShowWindow(Handle, SW_HIDE);

			SourceControl = null;
			NCommand comm = CommandItems[CommandState.DroppedDown];
			if(comm != null)
				ClearDropped(comm);
			comm = CommandItems[CommandState.Hovered];
			if(comm != null)
				ClearHovered(comm);

			//Finish everything
			IsShown = false;
			m_bOpenChild = false;
			// LoopActive is cleared before EndMessageLoop, so a re-entrant ExitLoop call returns
			// early. Closed is raised last.
			LoopActive = false;
			MessageHook.EndMessageLoop();
			EventHandler handler = Events[ms_Closed] as EventHandler;
			if(handler != null)
				handler(this, EventArgs.Empty);
		}
		#endregion

		#region Internal members

		[NonSerialized]
		internal MessageLoopHook MessageHook;
		[NonSerialized]
		internal object SourceControl;
		[NonSerialized]
		internal bool LoopActive;

		private static object ms_Closed = new object();

		#endregion
	}

	/// <summary>
	/// Implements a color menu
	/// </summary>
	[ToolboxItem(false)]
	internal class ColorPickerMenu : NContextMenu2
	{
		#region Constructors And Disposer

		/// <summary>
		/// The color group must stay at index 0 because Show casts CommandItems[0] to
		/// ColorCommandGroup.
		/// </summary>
		internal ColorPickerMenu()
		{
			m_Color = Color.Transparent;
			ShadowEnabled = true;

			//Create the picker pane
			ColorCommandGroup comm = new ColorCommandGroup();
			((NColorPane)comm.m_Control).ColorChanged += new EventHandler(OnColorPicked);
			CommandItems.Add(comm);
				
			//Create more colors button
			NCommand custom = new NCommand();
			custom.Click += new CommandEventHandler(OnShowColorDlg);
			custom.m_Properties.m_sText = "&More Colors...";
			custom.m_Properties.m_bBeginSection = true;
			custom.m_Properties.m_bIconColumn = false;
			CommandItems.Add(custom);
				
			Options.imageSpaceReserved = false;
		}
		#endregion

		#region Overriden member

		/// <summary>
		/// The pane is synced to the current color before showing. LastShownColor records the color
		/// in effect when the menu opened.
		/// </summary>
		public override void Show(Point pt)
		{
			//Set the current color
			ColorCommandGroup comm = (CommandItems[0] as ColorCommandGroup);
			NColorPane pane = comm.m_Control as NColorPane;
			pane.SetColor(m_Color);
			LastShownColor = m_Color;
			base.Show (pt);
		}

		#endregion

		#region Properties
		public Color Color
		{
			get{return m_Color;}
			set
			{
				// ColorChanged is raised only when NColorHelper.AreEqual reports a difference.
				if(!NColorHelper.AreEqual(m_Color, value, true))
				{
					m_Color = value;
					OnColorChanged();
				}
			}
		}
		#endregion 

		#region Events

		public event EventHandler ColorChanged
		{
			add{Events.AddHandler(ms_ColorChanged,value);}
			remove{Events.RemoveHandler(ms_ColorChanged,value);}
		}

		protected internal void OnColorChanged()
		{
			EventHandler handler = Events[ms_ColorChanged] as EventHandler;
			if(handler != null)
				handler(this, EventArgs.Empty);
		}

		#endregion

		#region Event Handlers
		/// <summary>
		/// The field is assigned directly, bypassing the setter. The loop is exited and
		/// ColorChanged is raised even when the same color is picked again.
		/// </summary>
		private void OnColorPicked(object sender,EventArgs e)
		{
			NColorPane pane = sender as NColorPane;
			m_Color = pane.m_Color;
			ExitLoop();
			OnColorChanged();
		}
		private void OnShowColorDlg(object sender,CommandEventArgs e)
		{
			//Show the color dlg
			NColorDialog dlg = new NColorDialog(m_Color);
			// The modal dialog takes the menu's palette. Only OK applies its color, through the
			// setter, so the event fires only on a real change.
			NUIManager.ApplyPalette(dlg,this.m_Renderer.m_Palette);
			DialogResult result = dlg.ShowDialog();
			if(result == DialogResult.OK)
				Color = dlg.m_Pane.Color;
		}
		#endregion
		
		#region Internal members

		internal Color m_Color;
		internal Color LastShownColor;

		private static object ms_ColorChanged = new object();
		#endregion
	}
}
