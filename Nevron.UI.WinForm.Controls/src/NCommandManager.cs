using System;
using System.Collections;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The command registry of a command bars manager: its command contexts and context ranges,
	/// and the commands of all its toolbars.
	/// </summary>
	public partial class NCommandManager
	{
		public NCommandManager(NCommandBarsManager manager)
		{
			CommandBarsManager = manager;
			m_arrContexts = new NCommandContextCollection(null);
			m_arrContexts.CommandManager = this;
			m_arrRanges = new NRangeCollection();
		}

		/// <summary>
		/// All commands of the manager's toolbars, sub-commands included.
		/// </summary>
		public ArrayList GetAllCommands()
		{
			ArrayList list = new ArrayList();
			if(CommandBarsManager == null || CommandBarsManager.DockingToolbars == null)
				return list;
			foreach(NDockingToolbar toolbar in CommandBarsManager.DockingToolbars)
			{
				if(toolbar.CommandItems != null)
					AddCommands(toolbar.CommandItems, list);
			}
			return list;
		}

		/// <summary>
		/// Runs the context whose shortcut the key is: its first command is clicked (or, without
		/// commands, the manager's context events are raised).
		/// </summary>
		public bool ProcessShortcut(KeyEventArgs e)
		{
			NCommandContext context = FindShortcut(m_arrContexts, e);
			if(context == null || !context.isEnabled)
				return false;

			if(context.l11I1Ill1 != null && context.l11I1Ill1.Count != 0)
			{
				((NCommand)context.l11I1Ill1[0]).PerformClick();
				return true;
			}
			if(CommandBarsManager.OnCommandContextExecuting(new CommandContextCancelEventArgs(context, null)))
				CommandBarsManager.OnCommandContextExecuted(new CommandContextEventArgs(context, null));
			return true;
		}

		/// <summary>
		/// Closes the open menus, so they are made again with the current palette.
		/// </summary>
		public void ClearRenderers()
		{
			if(CommandBarsManager != null && CommandBarsManager.DockingToolbars != null)
				CommandBarsManager.ClearDroppedCommands(false);
		}

		private static void AddCommands(NCommandCollection commands, ArrayList list)
		{
			foreach(NCommand comm in commands)
			{
				list.Add(comm);
				if(comm.childCommands != null)
					AddCommands(comm.childCommands, list);
			}
		}

		private static NCommandContext FindShortcut(NCommandContextCollection contexts, KeyEventArgs e)
		{
			foreach(NCommandContext context in contexts)
			{
				NShortcut shortcut = context.m_Properties.m_Shortcut;
				if(shortcut != null && !shortcut.IsEmpty() && shortcut.m_Key == e.KeyCode && shortcut.m_Modifiers == e.Modifiers)
					return context;
				if(context.m_arrContexts != null)
				{
					NCommandContext found = FindShortcut(context.m_arrContexts, e);
					if(found != null)
						return found;
				}
			}
			return null;
		}

		public NCommandBarsManager CommandBarsManager;
		internal NCommandContextCollection m_arrContexts;
		internal NRangeCollection m_arrRanges;
	}
}
