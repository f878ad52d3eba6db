using System;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Listens to the window of a control hosted by a command: each message goes to the
	/// command's FilterControlMessage first, and on to the control unless the command takes it.
	/// </summary>
	internal class ControlHostWindow : NativeWindow
	{
		internal ControlHostWindow(NControlHostCommand command)
		{
			m_Command = command;
		}

		protected override void WndProc(ref Message m)
		{
			if(m_Command != null && m_Command.FilterControlMessage(ref m))
				return;
			base.WndProc(ref m);
		}

		internal NControlHostCommand m_Command;
	}

	/// <summary>
	/// The command a toolbar keeps for resetting itself while it is customized: clicking it
	/// restores the toolbar's default commands (after asking).
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	internal class ResetCommandHolder : NCommand
	{
		protected override void OnClick()
		{
			NCommandParent top = TopLevelParent;
			if(top != null)
				top.Reset(true);
		}
	}
}
