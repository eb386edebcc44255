using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
	//dirty - checks to see if the collection is different (changed) from its future unmodifiable self
	//		As such, dirty is only meaningful when the collection is unmodifiable.

	public interface ISpcfDataCollection : ISpcfParameterizedType
	{
		void EnableDirtyTracking();

		bool IsDirty();

		//dirty should only be cleared when unmodifiable and when the underlying object is clean
		void ClearDirty();

		//after a collection is unmodifiabled, immutable, and its dirty flag is cleared, it 
		//can no longer be modified.  To make modifications, the user must create a new collection
		//(modifiable) and add all items from the unmodifiable collection.

		void SetUnmodifiable();

		bool IsUnmodifiable();

		/// <summary>
		/// Declared on the base, so every unmodifiable list, set and map view also exposes Clear.
		/// </summary>
		void Clear();
		/// <summary>
		/// OnCollectionChanged takes no arguments, so a notifier learns that a change happened, not
		/// what changed.
		/// </summary>
		void RegisterCollectionChangedNotifier(ISpcfCollectionChangedNotifier notifier);

		//size is a read-only size property

		int Size { get; }

		bool IsNotifierSet();
	}
}
