namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
	/// <summary>
	/// Same members as ISpcfDataList; the difference is only in the uniqueness rule Add is expected
	/// to keep.
	/// </summary>
	public interface ISpcfDataSet<T> : ISpcfUnmodifiableDataSet<T>
	{

		//add should enforce that only one "item" of a given key is allowed
		//extra care must be taken by the group that gives the user a collection
		//to not allow add and remove after the collection is unmodifiable

		bool Add(T obj);

		//returns true or false depending on if object requested to be removed
		//is found

		bool Remove(object obj);

		//returns true if item is contained in the set
		bool Contains(object obj);
	}

}
