using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Tracks the mouse over a command parent: the command under it is hovered, a press pushes it
	/// (or drops down its menu), the release over the pushed command is the click. The parent
	/// performs the click with the command the tool returns.
	/// </summary>
	internal class CommandMouseTool
	{
		internal CommandMouseTool(NCommandParent parent)
		{
			m_Parent = parent;
		}

		#region Queries

		/// <summary>
		/// Whether the parent handles the mouse itself: not while it is disposing or has no
		/// commands.
		/// </summary>
		internal bool CanHandleMouse()
		{
			return !m_Parent.IsDisposing && m_Parent.CommandItems != null;
		}

		/// <summary>
		/// Whether mouse input reaches the commands: also not while the parent is disabled.
		/// </summary>
		internal bool CanProcessInput()
		{
			return CanHandleMouse() && m_Parent.Enabled;
		}

		/// <summary>
		/// Whether a command holds the mouse (was pressed and not yet released).
		/// </summary>
		internal bool HasCapture()
		{
			return m_Parent.CommandItems != null && m_Parent.CommandItems.GetCapture() != null;
		}

		/// <summary>
		/// Whether a release now ends a drag rather than clicking: commands are dragged only while
		/// the bars are customized or designed.
		/// </summary>
		internal bool IsDragPending()
		{
			return lIllII1II() && HasCapture();
		}

		/// <summary>
		/// Whether mouse presses may be handled at all (same rule as CanProcessInput).
		/// </summary>
		internal bool lIllIII1l()
		{
			return CanProcessInput();
		}

		/// <summary>
		/// Whether presses select and drag commands instead of running them: while the bars are
		/// customized or the parent is designed.
		/// </summary>
		internal bool lIllII1II()
		{
			return NCommandBarsManager.lIIII11Il || m_Parent.IsInDesignContext;
		}

		#endregion

		#region Mouse

		internal virtual void OnMouseMove(MouseEventArgs e)
		{
			if(!CanProcessInput())
				return;

			Point pt = new Point(e.X, e.Y);
			NCommand captured = m_Parent.CommandItems.GetCapture();
			if(captured != null)
			{
				// A pressed command looks pushed while the mouse is over it, hovered when it leaves.
				bool over = captured.m_State.m_Bounds.Contains(pt);
				CommandState state = over ? CommandState.Pushed : CommandState.Hovered;
				if(captured.m_State.m_State != state)
				{
					captured.m_State.m_State = state;
					m_Parent.Invalidate(captured.m_State.m_Bounds);
				}
				return;
			}

			NCommand comm = HitTest(pt);
			if(comm == LastHovered)
				return;

			LastHovered = comm;
			if(comm == null)
			{
				NCommandParent.Tooltip.RemoveTooltip();
				NCommand hovered = m_Parent.CommandItems[CommandState.Hovered];
				if(hovered != null)
					m_Parent.ClearHovered(hovered);
				return;
			}

			if(comm.m_State.m_State == CommandState.DroppedDown)
				return;

			m_Parent.SetCommandState(comm, CommandState.Hovered);
			UpdateTooltip(comm);
		}

		internal virtual NCommand OnMouseDown(MouseEventArgs e)
		{
			if(!CanProcessInput() || e.Button != MouseButtons.Left)
				return null;

			Point pt = new Point(e.X, e.Y);
			NCommand comm = HitTest(pt);
			if(comm == null)
				return null;

			NCommandParent.Tooltip.RemoveTooltip();
			// Pressing the command of an open menu again closes the menu.
			if(comm.m_State.m_State == CommandState.DroppedDown)
			{
				m_Parent.ClearDropped(comm);
				return comm;
			}
			if(!comm.isEnabled)
				return comm;

			if(comm.IsDropDownAt(pt, true))
			{
				HasPendingDrop = true;
				m_Parent.SetCommandState(comm, CommandState.DroppedDown);
				return comm;
			}

			m_Parent.SetCommandState(comm, CommandState.Pushed);
			return comm;
		}

		/// <summary>
		/// Ends a press: returns the command to click, the pressed one when released over it.
		/// </summary>
		internal virtual NCommand OnMouseUp(MouseEventArgs e)
		{
			if(!CanProcessInput())
				return null;

			Point pt = new Point(e.X, e.Y);
			NCommand captured = m_Parent.CommandItems.GetCapture();
			if(captured == null)
				return null;

			captured.m_State.m_Capture = false;
			bool over = captured.m_State.m_Bounds.Contains(pt);
			captured.m_State.m_State = over ? CommandState.Hovered : CommandState.Default;
			m_Parent.Invalidate(captured.m_State.m_Bounds);
			return over ? captured : null;
		}

		#endregion

		#region Tooltips

		/// <summary>
		/// Shows the tooltip of a command over the parent.
		/// </summary>
		internal void SetTooltipCommand(NCommand comm, string tooltip)
		{
			TooltipCommand = comm;
			if(comm != null && tooltip != null && tooltip.Length != 0)
				NCommandParent.Tooltip.SetTooltip(m_Parent, tooltip, string.Empty);
		}

		private void UpdateTooltip(NCommand comm)
		{
			if(!m_Parent.TooltipsEnabled)
				return;

			NCommandParent.Tooltip.RemoveTooltip();
			SetTooltipCommand(comm, comm.GetTooltip());
		}

		#endregion

		/// <summary>
		/// The visible command at a point of the parent.
		/// </summary>
		protected NCommand HitTest(Point pt)
		{
			if(m_Parent.CommandItems == null)
				return null;
			return m_Parent.CommandItems[pt];
		}

		/// <summary>
		/// Gets or sets whether a drop-down was opened by the last press.
		/// </summary>
		internal bool HasPendingDrop
		{
			get
			{
				return l1l11I1III;
			}
			set
			{
				l1l11I1III = value;
			}
		}

		internal NCommandParent m_Parent;
		internal NCommand LastHovered;
		internal NCommand TooltipCommand;
		internal bool l1l11I1III;
	}

	/// <summary>
	/// The mouse tool of menu windows: the command under the mouse is hovered (its sub-menu opens
	/// on the parent's timer), and a release over any enabled command without a sub-menu clicks
	/// it, even when the press was made elsewhere (e.g. on the toolbar that opened the menu).
	/// </summary>
	internal class MouseTool : CommandMouseTool
	{
		internal MouseTool(NCommandParent parent) : base(parent)
		{
		}

		internal override NCommand OnMouseDown(MouseEventArgs e)
		{
			if(!CanProcessInput() || e.Button != MouseButtons.Left)
				return null;

			NCommand comm = HitTest(new Point(e.X, e.Y));
			if(comm == null || !comm.isEnabled)
				return comm;

			// A press on an item with a sub-menu opens it at once.
			if(comm.childCommands.Count != 0)
			{
				if(comm.m_State.m_State != CommandState.DroppedDown)
					m_Parent.SetCommandState(comm, CommandState.DroppedDown);
				return comm;
			}
			comm.m_State.m_State = CommandState.Pushed;
			m_Parent.Invalidate(comm.m_State.m_Bounds);
			return comm;
		}

		internal override NCommand OnMouseUp(MouseEventArgs e)
		{
			if(!CanProcessInput())
				return null;

			NCommand comm = HitTest(new Point(e.X, e.Y));
			if(comm == null || !comm.isEnabled || !comm.m_Properties.m_Selectable || comm.childCommands.Count != 0)
				return null;

			comm.m_State.m_State = CommandState.Hovered;
			return comm;
		}
	}
}
