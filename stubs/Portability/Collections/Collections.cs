// Stand-in for the Spc Foundations Portability layer, which is not part of this repository.
using System.Collections.Generic;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.PortabilitySpecific.Collections;

namespace Intuit.Spc.Foundations.Portability.Collections
{
    public abstract class SpcfList<T>
    {
        public abstract void Add(T item);
        public abstract void AddAll(SpcfList<T> items);
        public abstract bool Remove(T item);
        public abstract int Size { get; }
        public abstract ISpcfIterator<T> Iterator { get; }
    }

    public abstract class SpcfArrayList<T> : SpcfList<T>
    {
        public static SpcfList<TItem> CreateInstance<TItem>()
        {
            return SpcfFactory.Instance.CreateArrayList<TItem>();
        }
    }

    /// <summary>A set that iterates in the order its items were first added.</summary>
    public class SpcfSet<T>
    {
        private readonly List<T> mItems = new List<T>();

        internal SpcfSet(SpcfList<T> items)
        {
            HashSet<T> seen = new HashSet<T>();
            ISpcfIterator<T> iter = items.Iterator;
            while (iter.HasNext())
            {
                T item = iter.Next();
                if (seen.Add(item))
                {
                    mItems.Add(item);
                }
            }
        }

        public int Size
        {
            get { return mItems.Count; }
        }

        public ISpcfIterator<T> Iterator
        {
            get { return new SpcfIteratorImpl<T>(mItems.GetEnumerator()); }
        }
    }

    public sealed class SpcfFactory
    {
        public static readonly SpcfFactory Instance = new SpcfFactory();

        private SpcfFactory()
        {
        }

        public SpcfList<T> CreateArrayList<T>()
        {
            return new SpcfArrayListImpl<T>(new List<T>());
        }

        public SpcfList<T> CreateArrayList<T>(int capacity)
        {
            return new SpcfArrayListImpl<T>(new List<T>(capacity));
        }

        /// <summary>A set of the list's items, in the list's order.</summary>
        public SpcfSet<T> CreateHashSet<T>(SpcfList<T> items)
        {
            return new SpcfSet<T>(items);
        }
    }

    public class SpcfPair<TKey, TValue>
    {
        public TKey KeyItem { get; set; }
        public TValue ValueItem { get; set; }
    }

    public interface ISpcfComparator<T>
    {
        /// <returns>Below zero when lhs comes first, zero when both are the same, above zero when rhs comes first.</returns>
        int Compare(T lhs, T rhs);
    }

    /// <summary>A generic type that knows its type arguments at run time.</summary>
    public interface ISpcfParameterizedType
    {
        SpcfClass[] TypeParams { get; set; }
    }
}
