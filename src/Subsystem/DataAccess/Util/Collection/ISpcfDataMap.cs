namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
	/// <summary>
	/// This is the interface for a modifiable Map. 
	/// </summary>
	/// <typeparam name="TKey">One specific type of object that can be stored in the map as a key.</typeparam>
	/// <typeparam name="TVal">One specific type of object that can be stored in the map as a value.</typeparam>
	public interface ISpcfDataMap<TKey, TVal> : ISpcfUnmodifiableDataMap<TKey, TVal>
	{
		/// <summary>
		/// Add and Remove return TVal, not bool like the list and set counterparts.
		/// </summary>
		TVal Add(TKey key, TVal val);
		TVal Remove(TKey key);
	}
}
