using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The drop side of moving commands while the bars are customized: a dragged command dropped
	/// on a command parent is inserted before the command under the mouse (the drag mark shows
	/// where); one dragged off every parent is removed.
	/// </summary>
	internal class NDragDropTool
	{
		internal NDragDropTool(NCommandParent parent)
		{
			m_Parent = parent;
			DragMarkRect = Rectangle.Empty;
		}

		internal void OnDragEnter(DragEventArgs e)
		{
			OnDragOver(e);
		}

		internal void OnDragOver(DragEventArgs e)
		{
			NCommand comm = e.Data.GetData(typeof(NCommand)) as NCommand;
			if(comm == null || m_Parent.CommandItems == null)
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			e.Effect = DragDropEffects.Move;
			SetMark(GetMarkRect(m_Parent.PointToClient(new Point(e.X, e.Y))));
		}

		internal void OnDragDrop(DragEventArgs e)
		{
			NCommand comm = e.Data.GetData(typeof(NCommand)) as NCommand;
			SetMark(Rectangle.Empty);
			if(comm == null || m_Parent.CommandItems == null)
				return;

			int index = GetInsertIndex(m_Parent.PointToClient(new Point(e.X, e.Y)));
			NCommandCollection from = comm.ownerCollection;
			if(from == m_Parent.CommandItems && from.IndexOf(comm) < index)
				index--;
			if(from != null)
				from.Remove(comm);
			m_Parent.CommandItems.Insert(Math.Min(index, m_Parent.CommandItems.Count), comm);
		}

		internal void OnDragLeave()
		{
			SetMark(Rectangle.Empty);
		}

		/// <summary>
		/// A command released outside every command parent is taken off its bar.
		/// </summary>
		internal void OnDragAborted()
		{
			SetMark(Rectangle.Empty);
			NCommand comm = m_Parent.CommandBarsManager != null ? m_Parent.CommandBarsManager.SelectedCommand : null;
			if(comm != null && comm.ownerCollection != null)
			{
				m_Parent.CommandBarsManager.ClearSelectedCommand();
				comm.ownerCollection.Remove(comm);
			}
		}

		/// <summary>
		/// The index before which a command dropped at a point goes.
		/// </summary>
		private int GetInsertIndex(Point pt)
		{
			NCommandCollection items = m_Parent.CommandItems;
			bool vertical = IsVertical;
			for(int i = 0; i < items.Count; i++)
			{
				Rectangle r = items[i].m_State.m_Bounds;
				if(!items[i].m_State.Visible)
					continue;
				bool before = vertical ? pt.Y < r.Top + r.Height / 2 && pt.X < r.Right : pt.X < r.Left + r.Width / 2 && pt.Y < r.Bottom;
				if(before)
					return i;
			}
			return items.Count;
		}

		private Rectangle GetMarkRect(Point pt)
		{
			NCommandCollection items = m_Parent.CommandItems;
			int index = GetInsertIndex(pt);
			if(items.Count == 0)
				return new Rectangle(2, 2, IsVertical ? m_Parent.Width - 4 : 2, IsVertical ? 2 : m_Parent.Height - 4);
			bool after = index >= items.Count;
			Rectangle r = items[after ? items.Count - 1 : index].m_State.m_Bounds;
			if(IsVertical)
				return new Rectangle(r.Left, (after ? r.Bottom : r.Top) - 1, r.Width, 2);
			return new Rectangle((after ? r.Right : r.Left) - 1, r.Top, 2, r.Height);
		}

		private void SetMark(Rectangle r)
		{
			if(r == DragMarkRect)
				return;
			Rectangle old = DragMarkRect;
			DragMarkRect = r;
			if(!old.IsEmpty)
				m_Parent.Invalidate(Rectangle.Inflate(old, 2, 2));
			if(!r.IsEmpty)
				m_Parent.Invalidate(Rectangle.Inflate(r, 2, 2));
		}

		private bool IsVertical
		{
			get
			{
				return m_Parent.CurrentLayout != CommandLayout.HorizontalSingleRow && m_Parent.CurrentLayout != CommandLayout.HorizontalWrapping;
			}
		}

		internal Rectangle DragMarkRect;
		internal NCommandParent m_Parent;
	}

	/// <summary>
	/// The drag side of customizing: a press selects the command under the mouse (for the property
	/// grid), and moving it with the button held starts dragging it.
	/// </summary>
	internal class CommandDragDropHandler
	{
		internal CommandDragDropHandler(NCommandParent parent)
		{
			m_Parent = parent;
		}

		/// <summary>
		/// Selects the command under the mouse; returns whether there was one.
		/// </summary>
		internal bool OnMouseDown(MouseEventArgs e)
		{
			m_DragStart = Point.Empty;
			if(e.Button != MouseButtons.Left || m_Parent.CommandItems == null)
				return false;

			NCommand comm = m_Parent.CommandItems[new Point(e.X, e.Y)];
			if(comm == null)
				return false;

			m_DragStart = new Point(e.X, e.Y);
			m_Command = comm;
			NCommandBarsManager manager = m_Parent.CommandBarsManager;
			if(manager != null)
			{
				if(manager.SelectedCommand != null && manager.SelectedCommand != comm)
					manager.SelectedCommand.m_Properties.m_bSelected = false;
				manager.SetSelectedCommand(comm);
			}
			comm.m_Properties.m_bSelected = true;
			m_Parent.InvalidateCommand(comm);
			return true;
		}

		/// <summary>
		/// Starts dragging the pressed command once the mouse has moved past the drag size.
		/// </summary>
		internal void OnMouseMove(MouseEventArgs e)
		{
			if(e.Button != MouseButtons.Left || m_Command == null || m_DragStart == Point.Empty)
				return;

			Size drag = SystemInformation.DragSize;
			if(Math.Abs(e.X - m_DragStart.X) < drag.Width && Math.Abs(e.Y - m_DragStart.Y) < drag.Height)
				return;

			NCommand comm = m_Command;
			m_Command = null;
			m_DragStart = Point.Empty;
			m_Parent.DoDragDrop(comm, DragDropEffects.Move);
		}

		/// <summary>
		/// Selects a control (a toolbar) in the designer.
		/// </summary>
		internal void l1IlIIlII(Control control)
		{
			System.ComponentModel.Design.ISelectionService selection = m_Parent.GetServiceInternal(typeof(System.ComponentModel.Design.ISelectionService)) as System.ComponentModel.Design.ISelectionService;
			if(selection != null)
				selection.SetSelectedComponents(new object[] { control });
		}

		/// <summary>
		/// Ends the customizing loop: closes open menus and drops the selection.
		/// </summary>
		internal void l1lll1lI1()
		{
			m_Command = null;
			NCommandBarsManager manager = m_Parent.CommandBarsManager;
			if(manager == null)
				return;
			if(manager.SelectedCommand != null)
				manager.SelectedCommand.m_Properties.m_bSelected = false;
			manager.ClearDroppedCommands(true);
		}

		internal NCommandParent m_Parent;
		internal NCommand m_Command;
		internal Point m_DragStart;
	}
}
