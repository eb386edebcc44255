// Stand-in for the Spc Foundations Portability layer, which is not part of this repository.
using System.Collections;
using System.Collections.Generic;

namespace Intuit.Spc.Foundations.Portability.Collections
{
    /// <summary>An enumerator that can also be walked Java-style: HasNext, then Next.</summary>
    public interface ISpcfIterator<T> : IEnumerator<T>
    {
        bool HasNext();
        T Next();
        void Remove();
    }

    /// <summary>Base of the iterators: keeps the current item; removing and resetting are not supported.</summary>
    public abstract class SpcfIterator<T> : ISpcfIterator<T>
    {
        protected T mCurrentItem;
        protected bool mHasCurrentItem;

        public abstract bool HasNext();
        public abstract T Next();
        public abstract bool MoveNext();

        public T Current
        {
            get
            {
                if (!mHasCurrentItem)
                {
                    throw new SpcfNoSuchElementException("No current element in iterator.");
                }
                return mCurrentItem;
            }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public void Remove()
        {
            throw new SpcfUnsupportedOperationException("Cannot remove from iterator", 0);
        }

        public void Reset()
        {
            throw new SpcfUnsupportedOperationException("Cannot reset iterator", 0);
        }

        public void Dispose()
        {
            mHasCurrentItem = false;
            mCurrentItem = default(T);
        }
    }
}
