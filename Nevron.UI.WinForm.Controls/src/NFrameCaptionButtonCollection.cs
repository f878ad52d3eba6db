namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Implements a collection of <see cref="NFrameCaptionButton"/>.
	/// </summary>
	public class NFrameCaptionButtonCollection : NCollectionBase
	{
		#region Construction
		/// <summary>
		/// Constructor.
		/// </summary>
		public NFrameCaptionButtonCollection()
		{
		}
		#endregion

		#region Members

		/// <summary>
		/// Adds a <see cref="NFrameCaptionButton"/> to the collection.
		/// </summary>
		/// <param name="item">The item to add.</param>
		/// <returns>The index where the item was added.</returns>
		public int Add(NFrameCaptionButton item)
		{
			// Returns the index at which the button was added.
			return this.List.Add(item);
		}

		/// <summary>
		/// Removes a <see cref="NFrameCaptionButton"/> from the collection.
		/// </summary>
		/// <param name="item">The item to remove.</param>
		public void Remove(NFrameCaptionButton item)
		{
			// Removing a button that is not in the list is handled by the underlying List.
			this.List.Remove(item);
		}

		/// <summary>
		/// Indexer.
		/// </summary>
		public NFrameCaptionButton this[int index]
		{
			get
			{
				// The cast throws if the stored entry is not an NFrameCaptionButton.
				return (NFrameCaptionButton)this.List[index];
			}
		}

		#endregion
	} // end of class NFrameCaptionButtonCollection
} // end of namespace Nevron.UI.WinForm.Controls
