/*
 * Abstract base for lists whose values carry string tags. Only UnmodifiableTaggedValueDataList is
 * implemented here. Subclasses provide a settable Default value, tag lookups, adding and removing
 * tags on values, index access through ItemGet, a tagged-value iterator, and the shared
 * dirty-tracking and notifier members.
 */
using System;


using Intuit.Spc.Foundations;
using Intuit.Spc.Foundations.Commons;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.Portability.Text;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
    public abstract class SpcfTaggedValueDataList<T> : ISpcfTaggedValueDataList<T>
    {
        /// <summary>
        /// Returns this instance under the read-only interface, not a copy; the list stays
        /// modifiable through its own type.
        /// </summary>
        public virtual ISpcfUnmodifiableTaggedValueDataList<T> UnmodifiableTaggedValueDataList
        {
            get
            {
                return this;
            }
        }
        public abstract ISpcfIterator<Object> ObjectIterator { get; }
        public abstract SpcfClass[] TypeParams { get; set; }
        public abstract T Default { get; set; }
        public abstract ISpcfIterator<ISpcfTaggedValue<T>> TaggedValueIterator { get; }
        public abstract Type TypeOfT { get; }
        public abstract int Size { get; }
        public abstract void EnableDirtyTracking();
        public abstract void RegisterCollectionChangedNotifier(ISpcfCollectionChangedNotifier notifier);
        public abstract bool IsNotifierSet();
        public abstract bool IsUnmodifiable();
        public abstract void SetUnmodifiable();
        public abstract void ClearDirty();
        public abstract bool IsDirty();
        public abstract void Clear();
        public abstract Object ItemGet(int index);
        public abstract bool IsTagUsed(String tag);
        /// <summary>
        /// GetAllValues returns an SpcfList of every value for a tag, whereas GetValue returns a
        /// single T.
        /// </summary>
        public abstract SpcfList<T> GetAllValues(String tag);
        public abstract T GetValue(String tag);
        public abstract bool RemoveTag(T val, String tag);
        /// <summary>
        /// AddTag returns nothing, while RemoveTag reports its outcome as a bool.
        /// </summary>
        public abstract void AddTag(T val, String tag);
    }
}
