/*
 * Adapts a non-generic IEnumerator to SpcfIterator<T> by reading one element ahead.
 * mHasNextElement tells whether the underlying enumerator sits on an element not yet read.
 * MoveNext copies that element into the current item and then advances again, and Next is HasNext
 * followed by MoveNext. mFinalFlag lets the call that takes the last element still return true.
 */
namespace Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.Collection
{

    //--------------------------------<<IMPORTS>>---------------------------------

    using Portability;
    using Portability.Collections;


	public class SpcfDataIteratorImpl<T> : SpcfIterator<T>
    {
        #region Fields

        protected System.Collections.IEnumerator mThirdPartyIterator;

        private bool mHasNextElement;
        private bool mFinalFlag;
        #endregion

        #region Constructors
        public SpcfDataIteratorImpl(System.Collections.IEnumerator thirdPartyIterator)
        {
            SpcfParamValidator.CheckIsNotNull(thirdPartyIterator, "thirdPartyIterator");
            mThirdPartyIterator = thirdPartyIterator;
            // Advances once so HasNext can answer before anything is read; mFinalFlag is set only
            // when the source has at least one element.
            mHasNextElement = mThirdPartyIterator.MoveNext();
            if (mHasNextElement)
            {
                mFinalFlag = true;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Convert the specific iterator to a 3rd party iterator. Reset the iterator and
        /// return the Object back.
        /// </summary>
        /// <returns> A resetted 3rd party iterator object. </returns>
        public System.Collections.IEnumerator ToSpecific()
        {
            // Rewinds the shared enumerator; this wrapper's flags and current item keep their
            // values.
            mThirdPartyIterator.Reset();
            return mThirdPartyIterator;
        }

        public override bool HasNext()
        {
          // With nothing read ahead, the underlying MoveNext is called again; an
          // InvalidOperationException there sets mHasNextElement to true, so the next MoveNext
          // advances the enumerator, where another such exception becomes
          // SpcfConcurrentModificationException.
          if (!mHasNextElement)
          {
             try
             {
                mThirdPartyIterator.MoveNext();
             }
             catch (System.InvalidOperationException)
             {
                mHasNextElement = true;
             }
          }
          return mHasNextElement;
        }

        public override T Next()
        {
            if (HasNext())
            {
                MoveNext();
            }
            else
            {
                throw new SpcfNoSuchElementException("Invalid element in iterator.");
            }
            return mCurrentItem;
        }

       public override bool MoveNext()
       {
          try
          {
             mHasCurrentItem = false;
             if (HasNext())
             {
                mCurrentItem = (T)mThirdPartyIterator.Current;
                mHasCurrentItem = true;
             }
             else
             {
                mThirdPartyIterator.MoveNext();
                return false;
             }
             mHasNextElement = mThirdPartyIterator.MoveNext();
          }
          catch (System.InvalidOperationException e)
          {
             throw new SpcfConcurrentModificationException(e);
          }

          // With two elements, the first call reads e1 and returns true; the second reads e2,
          // finds nothing after it, clears mFinalFlag and still returns true; the third returns
          // false.
          if (!mHasNextElement && mFinalFlag)
          {
             mFinalFlag = false;
             return true;
          }
          return mHasNextElement;
       }
        #endregion
    }
}
