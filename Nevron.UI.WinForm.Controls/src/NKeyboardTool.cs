using System;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Keyboard navigation of a command parent while its menu loop runs: the selected command is
	/// the hovered one; the keys move the selection, open sub-menus and click commands. KeyDown is
	/// raised first and can take the key.
	/// </summary>
	public class NKeyboardTool : IDisposable
	{
		internal NKeyboardTool(NCommandParent parent)
		{
			m_Parent = parent;
		}

		public event KeyEventHandler KeyDown;

		/// <summary>
		/// Makes a command the selected (hovered) one; a hosted control takes the focus, and with
		/// it the keys that follow.
		/// </summary>
		public void SelectCommand(NCommand comm)
		{
			if(comm == null || m_Parent.CommandItems == null)
				return;

			NCommand hovered = m_Parent.CommandItems[CommandState.Hovered];
			if(hovered != null && hovered != comm)
				m_Parent.ClearHovered(hovered);

			comm.m_State.m_State = CommandState.Hovered;
			m_Parent.Invalidate(comm.m_State.m_Bounds);
			if(comm is NControlHostCommand && ((NControlHostCommand)comm).m_Control != null)
				((NControlHostCommand)comm).m_Control.Focus();
		}

		/// <summary>
		/// Raises KeyDown only; returns whether a handler took the key.
		/// </summary>
		internal bool RaiseKeyDown(Keys keyData)
		{
			KeyEventArgs e = new KeyEventArgs(keyData);
			if(KeyDown != null)
				KeyDown(this, e);
			return e.Handled;
		}

		/// <summary>
		/// Handles a key pressed while the loop runs; returns whether it was used.
		/// </summary>
		internal bool ProcessKey(Keys keyData)
		{
			KeyEventArgs e = new KeyEventArgs(keyData);
			KeyEventHandler handler = KeyDown;
			if(handler != null)
			{
				handler(this, e);
				if(e.Handled)
					return true;
			}
			if(m_Parent.IsDisposing || m_Parent.CommandItems == null)
				return false;
			return OnKeyDown(e.KeyCode);
		}

		/// <summary>
		/// Navigates on a key; returns false for keys the parent level should handle.
		/// </summary>
		protected virtual bool OnKeyDown(Keys key)
		{
			return false;
		}

		/// <summary>
		/// The selected command, or the one whose menu is open.
		/// </summary>
		internal NCommand Selected
		{
			get
			{
				NCommand comm = m_Parent.CommandItems[CommandState.Hovered];
				if(comm == null)
					comm = m_Parent.CommandItems[CommandState.DroppedDown];
				return comm;
			}
		}

		/// <summary>
		/// Selects the next (or previous) selectable command, wrapping around.
		/// </summary>
		protected void Move(bool forward)
		{
			NCommandCollection items = m_Parent.CommandItems;
			NCommand current = Selected;
			NCommand next;
			if(current == null)
				next = forward ? items.GetFirstVisibleByMask(CommandKind.Default) : items.GetLastVisibleByMask(CommandKind.Default);
			else
			{
				CommandState state = current.m_State.m_State;
				int index = forward ? items.GetNextCommandIndex(state, CommandKind.Default) : items.GetPreviousCommandIndex(state, CommandKind.Default);
				next = index < 0 ? null : items[index];
			}
			if(next == null)
				return;

			if(current != null && current.m_State.m_State == CommandState.DroppedDown)
			{
				// Moving on from an open menu opens the next command's menu, if it has one.
				m_Parent.ClearDropped(current);
				if(next.childCommands.Count != 0)
				{
					OpenMenu(next);
					return;
				}
			}
			SelectCommand(next);
		}

		/// <summary>
		/// Opens the sub-menu of a command and selects its first command.
		/// </summary>
		protected void OpenMenu(NCommand comm)
		{
			m_Parent.SetCommandState(comm, CommandState.DroppedDown);
			NMenuWindow menu = comm.m_Menu;
			if(menu == null || menu.CommandItems == null)
				return;
			NCommand first = menu.CommandItems.GetFirstVisibleByMask(CommandKind.Default);
			if(first != null && menu.KeyboardTool != null)
				menu.KeyboardTool.SelectCommand(first);
		}

		/// <summary>
		/// A letter or digit acts as Enter on the command whose mnemonic it is; false when no
		/// command has it.
		/// </summary>
		protected bool PressMnemonic(Keys key)
		{
			foreach(NCommand comm in m_Parent.CommandItems)
			{
				if(key <= Keys.Z && comm.m_State.Visible && Control.IsMnemonic((char)key, comm.m_Properties.m_sText))
				{
					SelectCommand(comm);
					return OnKeyDown(Keys.Return);
				}
			}
			return false;
		}

		/// <summary>
		/// Ends the top-level loop and clicks a command.
		/// </summary>
		protected void Click(NCommand comm)
		{
			NCommandParent top = m_Parent.TopLevelParent;
			if(top is INHookProvider)
				((INHookProvider)top).ExitLoop();
			comm.PerformClick();
		}

		public void Dispose()
		{
			KeyDown = null;
		}

		internal NCommandParent m_Parent;
	}

	/// <summary>
	/// Keyboard navigation in a menu window: Up/Down move, Right/Enter open a sub-menu, Enter
	/// clicks, Escape/Left close this menu (Left/Right of a first-level menu go back to the bar),
	/// a mnemonic letter acts as Enter on its command; in a command group the arrows and Enter
	/// work on the commands of its pane.
	/// </summary>
	internal class KeyboardTool : NKeyboardTool
	{
		internal KeyboardTool(NCommandParent parent) : base(parent)
		{
		}

		protected override bool OnKeyDown(Keys key)
		{
			NCommand selected = Selected;
			NCommandGroup group = selected as NCommandGroup;
			if(group != null && MoveInGroup((NCommandPane)group.m_Control, key))
				return true;
			switch(key)
			{
				case Keys.Down:
					Move(true);
					return true;
				case Keys.Up:
					Move(false);
					return true;
				case Keys.Right:
					if(selected != null && selected.childCommands.Count != 0)
					{
						OpenMenu(selected);
						return true;
					}
					return false;
				case Keys.Return:
					if(selected == null || !selected.isEnabled)
						return true;
					if(selected.childCommands.Count != 0)
						OpenMenu(selected);
					else
						Click(selected);
					return true;
				case Keys.Left:
				case Keys.Escape:
					return CloseMenu(key == Keys.Escape);
			}
			return PressMnemonic(key);
		}

		/// <summary>
		/// The arrows move over the grid of a command group's pane (the first one selects its
		/// first command), Enter clicks the selected command; false for a key that leaves the grid.
		/// </summary>
		private bool MoveInGroup(NCommandPane pane, Keys key)
		{
			NCommandCollection items = pane.CommandItems;
			NCommand current = items[CommandState.Hovered];
			if(key == Keys.Return)
			{
				if(current != null)
				{
					pane.ClearHovered(current);
					Click(current);
				}
				return true;
			}
			int columns = pane.m_ColumnCount > 0 ? pane.m_ColumnCount : items.Count;
			int step = key == Keys.Left ? -1 : key == Keys.Right ? 1 : key == Keys.Up ? -columns : key == Keys.Down ? columns : 0;
			int index = current == null ? 0 : items.IndexOf(current) + step;
			if(step == 0 || index < 0 || index >= items.Count)
				return false;
			if(current != null)
				pane.ClearHovered(current);
			items[index].m_State.m_State = CommandState.Hovered;
			pane.Invalidate(items[index].m_State.m_Bounds);
			return true;
		}

		/// <summary>
		/// Closes this menu and selects the command that opened it; a context menu that has no
		/// opening command ends its loop on Escape.
		/// </summary>
		private bool CloseMenu(bool escape)
		{
			NMenuWindow menu = m_Parent as NMenuWindow;
			NCommand owner = menu != null ? menu.ParentCommand : null;
			if(owner == null || owner.m_Parent == null)
			{
				if(escape && m_Parent is INHookProvider)
					((INHookProvider)m_Parent).ExitLoop();
				return escape;
			}
			// Left in a menu opened from a toolbar belongs to the toolbar (previous command).
			if(!escape && !(owner.m_Parent is NMenuWindow))
				return false;

			NCommandParent parent = owner.m_Parent;
			parent.ClearDropped(owner);
			if(parent.KeyboardTool != null)
				parent.KeyboardTool.SelectCommand(owner);
			return true;
		}
	}

	/// <summary>
	/// Keyboard navigation on a toolbar or menu bar: Left/Right move, Down/Enter open a menu,
	/// Enter clicks, Escape ends the loop, a mnemonic letter acts as Enter on its command.
	/// </summary>
	internal class NToolbarLayout : NKeyboardTool
	{
		internal NToolbarLayout(NCommandParent parent) : base(parent)
		{
		}

		protected override bool OnKeyDown(Keys key)
		{
			NCommand selected = Selected;
			bool vertical = m_Parent.CurrentLayout == CommandLayout.VerticalSingleColumn || m_Parent.CurrentLayout == CommandLayout.VerticalWrapping;
			Keys next = vertical ? Keys.Down : Keys.Right;
			Keys previous = vertical ? Keys.Up : Keys.Left;
			Keys open = vertical ? Keys.Right : Keys.Down;

			if(key == next || key == previous)
			{
				Move(key == next);
				return true;
			}
			if(key == open || key == Keys.Return)
			{
				if(selected == null || !selected.isEnabled)
					return true;
				if(selected.childCommands.Count != 0)
				{
					if(selected.m_State.m_State != CommandState.DroppedDown)
						OpenMenu(selected);
				}
				else if(key == Keys.Return)
					Click(selected);
				return true;
			}
			if(key == Keys.Escape)
			{
				if(m_Parent is INHookProvider)
					((INHookProvider)m_Parent).ExitLoop();
				return true;
			}
			// With no menu open (the keys' mode after Alt alone) a mnemonic opens its command's menu.
			return (selected == null || selected.m_State.m_State != CommandState.DroppedDown) && PressMnemonic(key);
		}
	}
}
