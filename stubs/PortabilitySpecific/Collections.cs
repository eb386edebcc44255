// Stand-in for the Spc Foundations PortabilitySpecific layer, which is not part of this repository.
using System;
using System.Collections.Generic;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.PortabilitySpecific.Collections
{
    /// <summary>An iterator over a .NET enumerator; it looks one item ahead to answer HasNext.</summary>
    public sealed class SpcfIteratorImpl<T> : SpcfIterator<T>
    {
        private readonly IEnumerator<T> mThirdPartyIterator;
        private bool mHasNext;

        public SpcfIteratorImpl(IEnumerator<T> thirdPartyIterator)
        {
            mThirdPartyIterator = thirdPartyIterator;
            mHasNext = Advance();
        }

        public override bool HasNext()
        {
            return mHasNext;
        }

        public override T Next()
        {
            if (!mHasNext)
            {
                throw new SpcfNoSuchElementException("No more elements in iterator.");
            }
            mCurrentItem = mThirdPartyIterator.Current;
            mHasCurrentItem = true;
            mHasNext = Advance();
            return mCurrentItem;
        }

        public override bool MoveNext()
        {
            if (!mHasNext)
            {
                mHasCurrentItem = false;
                return false;
            }
            Next();
            return true;
        }

        private bool Advance()
        {
            try
            {
                return mThirdPartyIterator.MoveNext();
            }
            catch (InvalidOperationException e)
            {
                throw new SpcfConcurrentModificationException(e);
            }
        }
    }

    /// <summary>A SpcfList over a .NET list, which it shares.</summary>
    public sealed class SpcfArrayListImpl<T> : SpcfArrayList<T>
    {
        private readonly IList<T> mThirdParty;

        public SpcfArrayListImpl(IList<T> thirdPartyList)
        {
            mThirdParty = thirdPartyList;
        }

        public override void Add(T item)
        {
            mThirdParty.Add(item);
        }

        public override void AddAll(SpcfList<T> items)
        {
            ISpcfIterator<T> iter = items.Iterator;
            while (iter.HasNext())
            {
                mThirdParty.Add(iter.Next());
            }
        }

        public override bool Remove(T item)
        {
            return mThirdParty.Remove(item);
        }

        public override int Size
        {
            get { return mThirdParty.Count; }
        }

        public override ISpcfIterator<T> Iterator
        {
            get { return new SpcfIteratorImpl<T>(mThirdParty.GetEnumerator()); }
        }
    }
}
