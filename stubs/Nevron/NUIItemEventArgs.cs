// Stand-in for the outside Nevron.UI library: the event raised for an item (a caption button, for
// one) and its arguments.
using System;

namespace Nevron.UI
{
	public class NUIItemEventArgs : EventArgs
	{
		public NUIItemEventArgs(NUIItem item)
		{
			Item = item;
		}

		/// <summary>
		/// The item the event is about.
		/// </summary>
		public NUIItem Item;

		/// <summary>
		/// Set by a handler that has dealt with the event.
		/// </summary>
		public bool Handled;
	}

	public delegate void NUIItemEventHandler(object sender, NUIItemEventArgs e);

	public enum ImageTextRelation
	{
		ImageBeforeText,
		ImageFollowText
	}
}
