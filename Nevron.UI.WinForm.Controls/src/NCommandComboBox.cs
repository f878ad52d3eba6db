/*
 * Hosts a combobox inside a command parent and ties its events to the owning NComboBoxCommand.
 * Edit-box mouse messages are rerouted to the parent's DragDropHandler only when the parent has a
 * CommandBarsManager and NCommandBarsManager.lIIII11Il is true. Control state changes are mirrored
 * into the parent's command state. Selection and text changes call SynchronizeCommand, which
 * copies this combo's contents to a linked command's control and exits any hook loop on the
 * top-level parent. PerformCommandClick then fires the linked command or the owner.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Design;
using Nevron.Utility;
using Nevron.UI.WinForm.Controls;

namespace Nevron.UI.WinForm.Controls
{
	// ***********************************************************************
	/// <summary>
	/// Summary description for NCommandComboBox.
	/// </summary>
	[ToolboxItem(false)]
	public class NCommandComboBox : NComboBox
	{
		// *****************
		[NonSerialized]
		internal NComboBoxCommand OwnerCommand;
		/// <summary>
		/// Reset after every window message in WndProc. It takes m_Properties.l1II1lIIl when the
		/// owner's m_State.l11lllI1II is set, as CloneForPendant does, and is null otherwise.
		/// </summary>
		[NonSerialized]
		internal NCommand linkedCommand;
		/// <summary>
		/// Set only by HandleMouseDown; when true, ExitLoop synchronizes the command unless the
		/// sync guard is already set.
		/// </summary>
		[NonSerialized]
		internal bool mouseDownOccurred;
		internal bool mouseClicked;
		/// <summary>
		/// Re-entry guard for SynchronizeCommand; set on its first pass and cleared only by the
		/// constructor and EnterLoop.
		/// </summary>
		internal bool syncInProgress;
		// *****************

		//  CTors
		/// <summary>
		/// Initializes a new instance of the NCommandComboBox class.
		/// </summary>
		public NCommandComboBox(NComboBoxCommand comm)
		{	// *****************
			OwnerCommand = comm;
			linkedCommand = null;
			InteractiveBorderFlag = true;
			syncInProgress = false;
			FocusOnClick = false;		
			// *****************
		}
		
		// Methods
		protected internal override bool OnEditBoxMessage( ref Message m )
		{		// *****************
			if(IsDisposing || OwnerCommand.isDisposed)
				return false;
			// *****************
			if(OwnerCommand.IsDesignMode)
			{	if(m.Msg >= 0x0200 && m.Msg <= 0x020A) // mouse messages
					return true;
				// In design mode the base handler is never reached: mouse messages from 0x0200 to
				// 0x020A and these two codes return true, and every other message returns false.
				if(m.Msg == 0x20 || m.Msg == 0x7)
					return true;
				return false;
			}
			// *****************
			
			if(OwnerCommand.m_Parent == null)
				return base.OnEditBoxMessage(ref m);

			// With no manager, the design-mode test here is always false, since design mode
			// already returned above, so the base handler runs. With a manager, the static flag
			// alone decides.
			if(OwnerCommand.m_Parent.CommandBarsManager == null)
			{	if(!OwnerCommand.IsDesignMode)
					return base.OnEditBoxMessage(ref m);
			}	
			else
			{	if(!NCommandBarsManager.lIIII11Il)
					return base.OnEditBoxMessage(ref m);
			}
			
			// Marshal the message to the command parent
			switch(m.Msg)
			{			
				case 0x0200:		// WM_MOUSEMOVE
				case 0x0201:		// WM_LBUTTONDOWN
					// Moves and left-button downs are forwarded only when wParam is exactly 0x1;
					// with any other wParam they return true without being forwarded.
					if(m.WParam.ToInt32() != 0x1)
						return true;
					// *****************						
					int iXPos = NUser32.LoWord(m.LParam);
					int iYPos = NUser32.HiWord(m.LParam);
				
					// Convert to the coordinates of the command parent
					Point pt = new Point(iXPos, iYPos);
					// LParam is in edit-box client coordinates; passing through screen coordinates
					// maps it into the parent. For example, (5,3) in an edit box whose screen
					// origin is (100,200), with the parent at screen (90,190), becomes (15,13).
					pt = this.EditBox.PointToScreen(pt);
					pt = this.OwnerCommand.m_Parent.PointToClient(pt);
				
					// MouseEventArgs
					MouseEventArgs mea = new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0);
				
					if(m.Msg == 0x0200)
						OwnerCommand.m_Parent.DragDropHandler.OnMouseMove(mea);
					else
						OwnerCommand.m_Parent.DragDropHandler.OnMouseDown(mea);
					return true;

				default:
					// The remaining messages from 0x0200 to 0x0209 return true, as do the cursor,
					// hover and leave codes below; anything else returns false.
					if(m.Msg >= 0x0200 && m.Msg <= 0x0209)
						return true;
					switch(m.Msg)
					{							
						case 0x0020:	// WM_SETCURSOR
						case 0x02A1:	// WM_MOUSEHOVER
						case 0x02A2:	// WM_NCMOUSELEAVE
						case 0x02A0:	// WM_NCMOUSEHOVER
						case 0x02A3:	// WM_MOUSELEAVE
							return true;
						default:
							return false;
					}
			}
		}
		protected internal override void SetState( InteractiveState state )
		{		// *****************
			if(this.OwnerCommand == null || this.OwnerCommand.isDisposed)
				return;
			
			// If the command is not yet added to some parent set the state 
			// of the control and return immediately
			if(this.OwnerCommand.m_Parent == null)
			{	base.SetState(state);
				return;
			}	
			
			// *****************
			// Update the state of the control
			base.SetState(state);

			// Once the owner has a parent, Default maps to CommandState.Default, while both
			// Hovered and Pressed map to CommandState.Hovered; other states leave the parent's
			// command state unchanged.
			switch(this.m_State)
			{
				case InteractiveState.Default:
					this.OwnerCommand.m_Parent.SetCommandState(this.OwnerCommand, CommandState.Default);
					break;
				case InteractiveState.Hovered:
				case InteractiveState.Pressed:
					this.OwnerCommand.m_Parent.SetCommandState(this.OwnerCommand, CommandState.Hovered);
					break;
			}
		}
		protected internal override Point GetDropDownLocation()
		{		// *****************		
			if(OwnerCommand.m_Parent == null)
				return base.GetDropDownLocation();

			NCommandParent parent = OwnerCommand.m_Parent;

			switch(parent.CurrentLayout)
			{
				case CommandLayout.VerticalMaxWidth:
				case CommandLayout.VerticalSingleColumn:
					
					Rectangle orVirtualScreen = SystemInformation.VirtualScreen;
					Rectangle orControlScreen = parent.RectangleToScreen(this.OwnerCommand.m_State.l11lllIl1l);

					int x, y;

					// For vertical layouts the list opens right of the command if it fits within
					// the virtual screen width, else left of it. For example, with right edge 800,
					// list width 150 and screen width 1024, x = 801; with right edge 900, 1050
					// exceeds 1024, so x = Left - 151.
					if(orControlScreen.Right + this.m_List.Width <= orVirtualScreen.Width)
						x = orControlScreen.Right + 1;
					else
						x = orControlScreen.Left - this.m_List.Width - 1;
					
					// The list starts level with the command top unless it would pass the screen
					// height with a 4-pixel margin. In that case it is lifted so its bottom sits
					// one pixel above the screen height.
					if(orControlScreen.Top + this.m_List.Height + 4 <= orVirtualScreen.Height)
						y = orControlScreen.Top;
					else
						y = orVirtualScreen.Height - this.m_List.Height - 1;
							
					return new Point(x, y);
				default:
					return base.GetDropDownLocation();
			}
		}
		protected internal override Size CalculateListboxSize()
		{		// *****************
			Size size = base.CalculateListboxSize();

			// The base size is kept unless the owner is alive, has a parent in
			// VerticalSingleColumn or VerticalWrapping layout, and has ExceedBehavior set to
			// Resize. Then only the width is replaced by the command's WidthValue.
			if(this.OwnerCommand == null || this.OwnerCommand.isDisposed)
				return size;			

			// If the command is not yet added to some parent return base size
			if(this.OwnerCommand.m_Parent == null)
				return size;
		
			// If vertical single column or vertical wrapping set the width 
			// of the list to be equal to the width of the command
			if(this.OwnerCommand.m_Parent.CurrentLayout == CommandLayout.VerticalSingleColumn || this.OwnerCommand.m_Parent.CurrentLayout == CommandLayout.VerticalWrapping)
			{	// If the behaviour is set to resize the listbox, 
				// fit the width of the listbox to the command width
				if(this.OwnerCommand.ExceedBehavior == ExceedBoundsLogic.Resize)
					size.Width = this.OwnerCommand.WidthValue;
			}
			// *****************
			return size;
		}
		
		protected internal override void OnSelectedIndexChanged()
		{		// *****************
			base.OnSelectedIndexChanged();

			// Base handling runs first, so the new selection is in place before it is copied to a
			// linked command and the click is raised.
			this.SynchronizeCommand();
			this.PerformCommandClick();
			// *****************
		}

		protected override void Dispose(bool disposing)
		{		// *****************
			// IsDisposing is raised before anything else so OnEditBoxMessage and EnterLoop return
			// early during teardown; OwnerCommand is dropped only on explicit disposal.
			IsDisposing = true;

			if(disposing)
				this.OwnerCommand = null;
			// *****************
			base.Dispose(disposing);
		}
		protected override void OnMouseLeave( EventArgs e )
		{		// *****************
			if(OwnerCommand.m_Parent == null)
			{	base.OnMouseLeave(e);
				return;
			}

			Point ptTmp = this.OwnerCommand.m_Parent.PointToClient(Control.MousePosition);

			// The leave is ignored while the cursor, mapped into parent coordinates, is still
			// inside the command rectangle m_State.l11lllIl1l, or while the parent's l1lIll111I
			// flag is set.
			if(this.OwnerCommand.m_State.l11lllIl1l.Contains(ptTmp) || this.OwnerCommand.m_Parent.l1lIll111I)
				return;
			// *****************

			base.OnMouseLeave(e);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{		
			if(this.OwnerCommand == null || this.OwnerCommand.isDisposed)
				return;
			// Mouse downs are dropped entirely while the owner is missing, disposed or has an
			// update pending.
			if(this.OwnerCommand.isUpdatePending)
				return;
			
			base.OnMouseDown(e);
		}
		protected internal override void OnTextChangedInternal()
		{		// *****************
			base.OnTextChangedInternal();

			this.SynchronizeCommand();
			this.PerformCommandClick();
			// *****************
		}
		protected internal override void OnDropDown()
		{		// *****************
			if(OwnerCommand.isDisposed)
				return;
			
			// If no parent just call the base method
			if(this.OwnerCommand.m_Parent == null)
			{	base.OnDropDown();
				return;
			}
			
			// Automatically dropping down one command at a time
			NCommand command = this.OwnerCommand.m_Parent.CommandItems[CommandState.DroppedDown];
			
			// Only one command per parent stays dropped down: whichever command holds
			// CommandState.DroppedDown is cleared before this list opens.
			if(command != null)
				this.OwnerCommand.m_Parent.ClearDropped(command);
			
			// *****************
			// Call the base member
			base.OnDropDown();
		}
		protected override MessageHookManager CreateHookCore()
		{		// *****************
			return new CommandComboBoxMessageFilter(this);
			// *****************
		}
		protected internal override void OnVKEscape()
		{		// *****************
			base.OnVKEscape();
			// Escape syncs the linked command and exits any top-level hook loop, but unlike
			// selection or text changes it raises no click.
			this.SynchronizeCommand();
			// *****************
		}

		//  Event handlers
		public override void ExitLoop()
		{		// ***************** Comball part
			base.ExitLoop();

			if(this.mouseDownOccurred && !this.syncInProgress)
				this.SynchronizeCommand();
			// ***************** Comball part
		}
		/// <summary>
		/// Clearing the sync guard here is what lets the next SynchronizeCommand run; without it,
		/// only the first sync after construction would take effect.
		/// </summary>
		public override void EnterLoop()
		{		// *****************
			if(IsDisposing || OwnerCommand.isDisposed)
				return;
			// *****************
			this.syncInProgress = false;
			base.EnterLoop();	
		}
		internal void SynchronizeCommand()
		{		// *****************
			// The guard stays set after this call returns, so further selection or text changes
			// before the next EnterLoop skip the copy and loop exit, though their clicks still
			// run.
			if(this.syncInProgress)
				return;
			this.syncInProgress = true;
			
			if(this.linkedCommand != null)
			{	NCommandComboBox ctrl = ((NComboBoxCommand)this.linkedCommand).HostedControl;
				// The cast requires the linked command to be an NComboBoxCommand; its hosted
				// control is refilled from this owner's control.
				ctrl.InitFromCombo(OwnerCommand.HostedControl);
			}

			// Test whether the top level parent supports hook up
			NCommandParent tlParent = OwnerCommand.TopLevelParent;

			// Only a top-level parent that implements INHookProvider and is not disposing has its
			// active loop exited.
			if(!(tlParent is INHookProvider) || tlParent.IsDisposing)
				return;

			INHookProvider hp = tlParent as INHookProvider;

			if(hp.LoopEntered)
				hp.ExitLoop();
			// *****************			
		}

		internal void PerformCommandClick()
		{		// *****************
			// A linked command takes the click in place of the owner; the owner is clicked only
			// when it is not disposed.
			if(this.linkedCommand != null)
				this.linkedCommand.PerformClick();
			else if(!this.OwnerCommand.isDisposed)
				this.OwnerCommand.PerformClick();
		}

		protected override void WndProc( ref Message m )
		{
			base.WndProc (ref m);

			if(this.OwnerCommand == null || this.OwnerCommand.isDisposed)
				return;

			// Evaluated after base processing so the link reflects the owner's current state for
			// the next event.
			this.linkedCommand = this.OwnerCommand.m_State.l11lllI1II ? this.OwnerCommand.m_Properties.l1II1lIIl as NCommand : null;
		}

		private void HandleMouseDown(object sender , MouseEventArgs e )
		{	
			mouseClicked = true;
			mouseDownOccurred = true;
		}
	}
}
