using System;
using System.Collections;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// A range of the command registry, saved with the command bars' state.
	/// </summary>
	[Serializable]
	public class NRange
	{
	}

	/// <summary>
	/// The ranges of a command registry.
	/// </summary>
	public class NRangeCollection : CollectionBase
	{
		public int Add(NRange range)
		{
			return List.Add(range);
		}

		public NRange this[int index]
		{
			get { return (NRange)List[index]; }
		}
	}
}
