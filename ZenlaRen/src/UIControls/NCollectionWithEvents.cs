using System;
using System.Collections;
using System.ComponentModel;

namespace ZenlaRen.UIControls
{
	/// <summary>
	/// Collection that raises an event after each insert, removal and clear. Replacing an item
	/// through the indexer raises none of them, because OnSetComplete is not overridden.
	/// </summary>
	[Serializable]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NCollectionWithEvents : CollectionBase
	{
		/// <summary>
		/// Occurs when an object have been added to the collection.
		/// </summary>
		public event EventHandler ObjectAdded;

		/// <summary>
		/// Occurs when the collection is directly or indirectly cleared.
		/// </summary>
		public event EventHandler CollectionCleared;

		/// <summary>
		/// Occurs when an object already was removed from the collection.
		/// </summary>
		public event EventHandler ObjectRemoved;

		/// <summary>
		/// Constructor.
		/// </summary>
		public NCollectionWithEvents()
		{
		}

		/// <summary>
		/// Called when the collection is cleared.
		/// </summary>
		protected override void OnClearComplete()
		{
			base.OnClearComplete();

			// Clear raises only this event. No ObjectRemoved is raised for the items it drops.
			if (this.CollectionCleared != null)
				this.CollectionCleared(
					this,
					new EventArgs()
					);
		}

		/// <summary>
		/// Called when an object is added to the collection.
		/// </summary>
		/// <param name="index">
		/// The zero-based collection index at which the new item is inserted.
		/// </param>
		/// <param name="value">
		/// The object being inserted into the collection.
		/// </param>
		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);

			// The sender is the inserted item, not the collection, so handlers that need the
			// collection must hold their own reference. ObjectRemoved follows the same rule.
			if (this.ObjectAdded != null)
				this.ObjectAdded(
					value,
					new EventArgs()
					);
		}

		/// <summary>
		/// Called when an object is removed from the collection.
		/// </summary>
		/// <param name="index">
		/// The zero-based collection index at which the item being removed is contained.
		/// </param>
		/// <param name="value">
		/// The object being removed from the collection.
		/// </param>
		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);

			if (this.ObjectRemoved != null)
				this.ObjectRemoved(
					value,
					new EventArgs()
					);
		}
	}
}
