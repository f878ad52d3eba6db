using System;
using System.ComponentModel;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Arguments of the event raised before a command runs; setting Cancel stops it.
	/// </summary>
	public class CommandCancelEventArgs : CancelEventArgs
	{
	}

	/// <summary>
	/// Arguments of the event raised after a command context ran its command.
	/// </summary>
	public class CommandContextEventArgs : EventArgs
	{
		public CommandContextEventArgs(NCommandContext context, NCommand command)
		{
			m_Context = context;
			m_Command = command;
		}

		public NCommandContext Context
		{
			get { return m_Context; }
		}

		public NCommand Command
		{
			get { return m_Command; }
		}

		readonly NCommandContext m_Context;
		readonly NCommand m_Command;
	}

	/// <summary>
	/// Arguments of the event raised before a command context runs its command; setting Cancel
	/// stops it.
	/// </summary>
	public class CommandContextCancelEventArgs : CancelEventArgs
	{
		public CommandContextCancelEventArgs(NCommandContext context, NCommand command)
		{
			m_Context = context;
			m_Command = command;
		}

		public NCommandContext Context
		{
			get { return m_Context; }
		}

		public NCommand Command
		{
			get { return m_Command; }
		}

		readonly NCommandContext m_Context;
		readonly NCommand m_Command;
	}
}
