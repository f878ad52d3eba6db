// Stand-in for the outside Nevron.Utility library's event-argument bases.
using System;
using System.ComponentModel;

namespace Nevron.Utility
{
	public class NEventArgs : EventArgs
	{
	}

	public class NCancelEventArgs : CancelEventArgs
	{
	}
}
