using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
    /// <summary>
    /// This interface is for a Map that cannot be modified. If you want a modifiable map, use ISpcfDataMap.
    /// </summary>
    /// <typeparam name="TKey">One specific type of object that can be stored in the map as a key.</typeparam>
    /// <typeparam name="TVal">One specific type of object that can be stored in the map as a value.</typeparam>
    public interface ISpcfUnmodifiableDataMap<TKey, TVal> : ISpcfNonGenericDataMap
    {
        TVal GetItem(TKey key);
        /// <summary>
        /// ContainsKey takes object while GetItem takes TKey, so membership can be tested with a
        /// key of any type.
        /// </summary>
        bool ContainsKey(object key);
        ISpcfIterator<SpcfPair<TKey, TVal>> Iterator { get; }
        ISpcfUnmodifiableDataMap<TKey, TVal> UnmodifiableDataMap { get; }
    }
}
