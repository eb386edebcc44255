/*
 * Abstract base for key/value map collections. Only UnmodifiableDataMap has a body; subclasses
 * supply key and value type reporting, pair iteration over typed and Object pairs, size, dirty
 * tracking, the unmodifiable flag and change notification.
 */
using System;


using Intuit.Spc.Foundations;
using Intuit.Spc.Foundations.Commons;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.Portability.Text;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
    public abstract class SpcfDataMap<TKey, TVal> : ISpcfDataMap<TKey, TVal>
    {
        /// <summary>
        /// Hands back this same map typed as the read-only interface rather than a copy. The getter
        /// does not mark the instance unmodifiable.
        /// </summary>
        public virtual ISpcfUnmodifiableDataMap<TKey, TVal> UnmodifiableDataMap
        {
            get
            {
                return this;
            }
        }
        public abstract ISpcfIterator<SpcfPair<Object, Object>> ObjectIterator { get; }
        public abstract SpcfClass[] TypeParams { get; set; }
        public abstract Type TypeOfTKey { get; }
        public abstract ISpcfIterator<SpcfPair<TKey, TVal>> Iterator { get; }
        public abstract int Size { get; }
        public abstract Type TypeOfTVal { get; }
        public abstract bool IsNotifierSet();
        public abstract void RegisterCollectionChangedNotifier(ISpcfCollectionChangedNotifier notifier);
        public abstract bool IsUnmodifiable();
        public abstract void SetUnmodifiable();
        public abstract void EnableDirtyTracking();
        public abstract void ClearDirty();
        public abstract bool IsDirty();
        public abstract void Clear();
        public abstract TVal GetItem(TKey key);
        /// <summary>
        /// ContainsKey takes an Object key, while GetItem, Remove and Add take a TKey. Remove and
        /// Add both return a TVal.
        /// </summary>
        public abstract bool ContainsKey(Object key);
        public abstract TVal Remove(TKey key);
        public abstract TVal Add(TKey key, TVal val);
    }
}
