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
	}

	/// <summary>
	/// Arguments of the event raised before a command context runs its command; setting Cancel
	/// stops it.
	/// </summary>
	public class CommandContextCancelEventArgs : CancelEventArgs
	{
	}
}
