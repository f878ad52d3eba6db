using System;
using System.ComponentModel;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The arguments of an event about a navigation pane band.
	/// </summary>
	public class NBandEventArgs : EventArgs
	{
		public NBandEventArgs(NNavigationPaneBand band)
		{
			Band = band;
		}

		public readonly NNavigationPaneBand Band;
	}

	/// <summary>
	/// The arguments of a cancelable event about a navigation pane band.
	/// </summary>
	public class NBandCancelEventArgs : CancelEventArgs
	{
		public NBandCancelEventArgs(NNavigationPaneBand band)
		{
			Band = band;
		}

		public readonly NNavigationPaneBand Band;
	}
}
