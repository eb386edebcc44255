/*
 * Abstract base for set collections. Apart from UnmodifiableDataSet, every member is abstract,
 * leaving membership, iteration, size, dirty tracking, the unmodifiable flag and change
 * notification to subclasses. Unlike the list base, it has no index access.
 */
using System;


using Intuit.Spc.Foundations;
using Intuit.Spc.Foundations.Commons;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.Portability.Text;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
    public abstract class SpcfDataSet<T> : ISpcfDataSet<T>
    {
        /// <summary>
        /// Returns this instance itself typed as the read-only set interface. No copy is made and
        /// the unmodifiable flag is left unchanged.
        /// </summary>
        public virtual ISpcfUnmodifiableDataSet<T> UnmodifiableDataSet
        {
            get
            {
                return this;
            }
        }
        public abstract ISpcfIterator<Object> ObjectIterator { get; }
        public abstract SpcfClass[] TypeParams { get; set; }
        public abstract ISpcfIterator<T> Iterator { get; }
        public abstract Type TypeOfT { get; }
        public abstract int Size { get; }
        public abstract bool IsNotifierSet();
        public abstract void RegisterCollectionChangedNotifier(ISpcfCollectionChangedNotifier notifier);
        public abstract bool IsUnmodifiable();
        public abstract void SetUnmodifiable();
        public abstract void EnableDirtyTracking();
        public abstract void ClearDirty();
        public abstract bool IsDirty();
        public abstract void Clear();
        /// <summary>
        /// Remove and Contains accept any Object, while Add is limited to T.
        /// </summary>
        public abstract bool Remove(Object obj);
        public abstract bool Contains(Object obj);
        public abstract bool Add(T obj);
    }
}
