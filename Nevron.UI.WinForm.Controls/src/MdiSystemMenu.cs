/*
 * MdiSystemMenu is the context menu that MdiContainer uses as the system menu of its active MDI
 * child. The constructor builds eight commands, each tagged with an id from 0 to 7 in lII11l1ll.
 * Show enables or disables them from the active child's m_State and applies the container's
 * palette. A click sends the command to ExecuteCommand, which maps its id to an action on the
 * child or to the container's NextWindow. Show needs Container to be set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
internal class MdiSystemMenu : NContextMenu
{
    [NonSerialized]
    internal MdiContainer Container;

    internal MdiSystemMenu()
    {
	    BuildItems();
    }

    /// <summary>
    /// The command's action runs before the base click handling.
    /// </summary>
    protected override void OnCommandClick(object sender, CommandEventArgs e)
    {
        ExecuteCommand(e.l1ll1Il1ll);
        base.OnCommandClick(sender, e);
    }
    
    #region Menu Methods
    /// <summary>
    /// Item states are refreshed from the active child each time the menu opens.
    /// </summary>
    public override void Show(Point pt)
        {
	        UpdateItemStates();
		    
            m_Menu.l1l1II11l = Container.PaletteProviderValue;
            base.Show(pt);
        }
    
    /// <summary>
    /// The lII11l1ll ids set here are what UpdateItemStates and ExecuteCommand switch on, so an id
    /// change must be made in all three places.
    /// </summary>
    internal void BuildItems()
    {
        var item = new NCommand();

	    item.m_Properties.m_sText  = "&Restore";
	    item.m_Properties.lII11l1ll  = 0;
	    m_Menu.childCommands.Add(item);

	    item = new NCommand();
	    item.m_Properties.m_sText  = "&Move";
	    item.m_Properties.lII11l1ll  = 1;
	    m_Menu.childCommands.Add(item);

	    item = new NCommand();
	    item.m_Properties.m_sText  = "&Size";
	    item.m_Properties.lII11l1ll  = 2;
	    m_Menu.childCommands.Add(item);
						
	    item = new NCommand();
	    item.m_Properties.m_sText  = "Mi&nimize";
	    item.m_Properties.lII11l1ll  = 3;
	    m_Menu.childCommands.Add(item);

	    item = new NCommand();
	    item.m_Properties.m_sText  = "Ma&ximize";
	    item.m_Properties.lII11l1ll  = 4;
	    m_Menu.childCommands.Add(item);

	    item = new NCommand();
	    item.m_Properties.m_sText  = "Next &Window";
	    item.m_Properties.l1l1llI1l  = true;
	    item.m_Properties.lII11l1ll  = 5;
	    m_Menu.childCommands.Add(item);

	    item = new NCommand();
	    item.m_Properties.m_sText  = "&Previous Window";
	    item.m_Properties.lII11l1ll  = 6;
	    m_Menu.childCommands.Add(item);

	    item = new NCommand();
	    item.m_Properties.m_sText  = "&Close";
	    item.m_Properties.l1l1llI1l  = true;  
	    item.m_Properties.lII11l1ll  = 7;
	    m_Menu.childCommands.Add(item);
    }

    /// <summary>
    /// With no active child, the items keep their states from the last time the menu was shown. For
    /// example, for a maximized child, Restore and Minimize are enabled, while Move, Size and
    /// Maximize are disabled. Ids 5 to 7 are never changed.
    /// </summary>
    internal void UpdateItemStates()
    {
        NMdiChild child = Container.ClientControl.ActiveChild;
        if (child == null)
            return;

        for(int  i 	= 0; i < m_Menu.childCommands.Count; i++)
        {
            var command = m_Menu.childCommands[ i];

              int  id = command.m_Properties.lII11l1ll ;
            switch(id)
            {
            case 0:		// 0 - NCmd::Restore
                command.isEnabled = !(child.m_State == FormWindowState.Normal);
                break;

            case 1:		// 1 - NCmd::Move
            case 2:		// 2 - NCmd::Size
                command.isEnabled = (child.m_State == FormWindowState.Normal);
                break;

            case 3:		// 3 - NCmd::Minimize
                command.isEnabled = !(child.m_State == FormWindowState.Minimized);
                break;

            case 4:		// 4 - NCmd::Maximize
                command.isEnabled = !(child.m_State == FormWindowState.Maximized);
                break;

            default:
                break;
            }
        }
    }
    #endregion
    #region Comand Handlers
    /// <summary>
    /// Move and Size are posted as WM_SYSCOMMAND, so they run from the message queue after this
    /// handler returns. Restore, Maximize, Minimize and Close call the child directly.
    /// </summary>
    internal void ExecuteCommand(NCommand comm)
    {
	    if(Container == null)
		    return;

	    NMdiChild child = Container.ClientControl.ActiveChild ;
	    if(child == null)
		    return;

	    int  id = comm.m_Properties.lII11l1ll ;
	    switch(id)
	    {
	    case 0:		// Cmd::Restore (Normal)
		    child.OnRestored();
		    break;

	    case 3: // Cmd::Minimize
		    child.Minimize();
		    break;

	    case 4:		// Cmd::Maximize
		    child.OnMaximized();
		    break;

	    case 7:		// Cmd::Close
		    child.OnClosed();
		    break;						

	    case 1:		// Cmd::Move
						
		     NUser32.PostMessage (child.Handle, 0x112 /*WM_SYSCOMMAND*/, (IntPtr) 0xF010 /*SC_MOVE*/, IntPtr.Zero);	
		     break;

	     case 2:		// Cmd::Size

		     NUser32.PostMessage (child.Handle, 0x112 /*WM_SYSCOMMAND*/, (IntPtr) 0xF000 /*SC_SIZE*/, IntPtr.Zero);		
		     break;

	    case 5:		// Cmd::NextWindow
		    Container.NextWindow(true);
		    break;
	    
	    case 6:		// Cmd::PreviousWindow
		    Container.NextWindow(false);
		    break;
        }		
    }
    #endregion
}
}
