namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
	/// <summary>
	/// Mutable list; Remove and Contains accept any object, not only T.
	/// </summary>
	public interface ISpcfDataList<T> : ISpcfUnmodifiableDataList<T>
	{
		bool Add(T obj);

		//removes the item
		//returns false if the item doesn't exist
		bool Remove(object obj);

		//contains - same as containsObject in PP

		bool Contains(object obj);
	}
}
