/*
 * Wraps a platform set of tagged entries, each pairing a value with case-insensitive tags, behind
 * the portable tagged-value data set API. Every mutator first checks the one-way unmodifiable
 * flag, then changes the backing set or an entry and routes through RegisterDirty, which only
 * flags and notifies after EnableDirtyTracking. Tag lookups, default selection and tag edits are
 * linear scans over the backing set, so "first match" follows the set's own enumeration order.
 * Three nested iterators expose the same backing set as plain values, boxed objects or whole
 * entries.
 */
using System;
using Iesi.Collections;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Exception;
using System.Collections.Generic;
using System.Collections;

namespace Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.Collection
{
	public class SpcfTaggedValueDataSetImpl<T> : SpcfTaggedValueDataSet<T>,
		ISpcfTaggedValueDataSet<T>, ISpcfToSpecificAsObject
	{
		/// <summary>
		/// One-way: no member clears the flag, so every later mutation and ToSpecific throw.
		/// </summary>
		public override void SetUnmodifiable()
		{
			mUnmodifiable = true;
		}
		
		public override bool IsUnmodifiable()
		{
			return mUnmodifiable;
		}

		/// <summary>
		/// Getter hands out a clone so callers cannot alter the stored array, and an empty array
		/// while unset; the setter stores the caller's array itself.
		/// </summary>
		public sealed override SpcfClass[] TypeParams
		{
			get
			{
                if (mTypeParams == null)
                {
                    return new SpcfClass[0];
                }
                else
                {
                    return (SpcfClass[])mTypeParams.Clone();
                }
            }

			set
			{
                // Order of checks: non-empty array, modifiable set, exactly one element, non-null
                // element, then consistency with any earlier value.
                SpcfParamValidator.CheckIsNotNullOrEmptyArray(value, "typeParams", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);

                if (mUnmodifiable)
				{
                    throw new SpcfInvalidOperationException("Cannot set type parameters in unmodifiable data list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
				}

				if ( value.Length != 1 )
				{ 
					throw new SpcfIllegalArgumentException("Type parameters must have exactly one type", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
				}

				if ( value[0] == null )
				{ 
					throw new SpcfArgumentNullException("Type parameters has null type", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
				}

				// Re-setting the same type is allowed and only swaps the stored array; a different
				// type after the first set throws.
				if (mTypeParams != null && !mTypeParams[0].Equals(value[0]))
				{				
                    throw new SpcfPropertyAlreadySetException("Type Parameters");
				}

				mTypeParams = value;
            }
		}

        [Obsolete]
		public sealed override Type TypeOfT
		{
			get
			{
                // Null rather than an empty result while type parameters are unset.
                if (mTypeParams == null)
                {
                    return null;
                }

                return mTypeParams[0].EncapsulatedType;
			}
		}

		public SpcfTaggedValueDataSetImpl()
		{
            // Default backing set; the parameterless path leaves TypeParams unset until assigned.
            mThirdParty = new HashSet<object>();
		}

		public SpcfTaggedValueDataSetImpl(SpcfClass[] typeParams) : this ()
		{
			// Goes through the property setter so the single-type rules apply at construction.
			TypeParams = typeParams;
		}
		
		public SpcfTaggedValueDataSetImpl(ISet<object> thirdPartySet)
		{
			// Adopts the caller's set by reference, so changes made through either side are seen
			// by the other.
			mThirdParty = thirdPartySet;
		}

		public ISet<object> ToSpecific()
		{
			// Handing out the live backing set would let callers bypass the unmodifiable flag, so
			// it is refused once set.
			if (mUnmodifiable)
			{
                throw new SpcfInvalidOperationException("Cannot get platform-specific set from unmodifiable data set", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}
			
			return mThirdParty;
		}

        public object ToSpecificAsObject()
        {
            return ToSpecific();
        }

		public sealed override void RegisterCollectionChangedNotifier(ISpcfCollectionChangedNotifier notifier)
		{
			if (notifier == null)
			{
                throw new SpcfArgumentNullException("Collection-changed Notifier", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			mNotifier = notifier;
		}

		public sealed override bool IsNotifierSet()
		{
			return (mNotifier != null);
		}

		/// <summary>
		/// Nothing is recorded until EnableDirtyTracking has run; once enabled, the notifier fires
		/// on every change, even when the set is already dirty.
		/// </summary>
		private void RegisterDirty()
		{
			if (mTrackDirty)
			{
				mIsDirty = true;

				if (mNotifier != null)
				{
					mNotifier.OnCollectionChanged();
				}
			}
		}

		public sealed override void EnableDirtyTracking()
		{
			mTrackDirty = true;
		}

		public sealed override bool IsDirty()
		{
			return mIsDirty;
		}

		public sealed override void ClearDirty()
		{
			// Only resets the flag; tracking stays enabled, so the next change marks the set dirty
			// again.
			mIsDirty = false;
		}

		public bool Add(ISpcfTaggedValue<T> obj)
		{
		    // A null reference fails the ValueType test, so null always reaches the null check;
		    // only a boxed struct entry skips it.
		    if ( !(obj is ValueType) )
		    {						
		        SpcfParamValidator.CheckIsNotNull(obj, "obj");
		    }

		    if (mUnmodifiable)
			{
                throw new SpcfInvalidOperationException("Cannot add to unmodifiable data set", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			// if set returns false, it is because the same value is already be contained in the set
			// so just return true because, technically, the add "succeeded"
			if (mThirdParty.Add(obj))
			{
				// Only a real insertion marks dirty; a duplicate leaves the dirty flag and
				// notifier untouched.
				RegisterDirty();
			}
			
			return true;
		}

		public sealed override void Clear()
		{
			if (mUnmodifiable)
			{
                throw new SpcfInvalidOperationException("Cannot clear unmodifiable tagged-value data set", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			// Marks dirty and notifies before emptying, so the notifier still sees the old
			// contents, and an already empty set is still marked dirty.
			RegisterDirty();

			mThirdParty.Clear();
		}

		public bool Remove(object obj)
		{
			SpcfParamValidator.CheckIsNotNull(obj, "obj");
			
			if (mUnmodifiable)
			{
                throw new SpcfInvalidOperationException("Cannot remove from unmodifiable data set", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			// Returns true whether or not obj was present; only an actual removal marks dirty.
			if (mThirdParty.Remove(obj))
			{
				RegisterDirty();
			}
			
			return true;
		}

		public sealed override int Size
		{
			get
			{
				return mThirdParty.Count;
			}
		}

		public ISpcfIterator<T> Iterator
		{
			get
			{
				// A fresh enumerator over the backing set on each access, mapping each entry to
				// its value.
				return new DataSetIterator(mThirdParty.GetEnumerator());
			}
		}

		public sealed override ISpcfIterator<object> ObjectIterator
		{
			get
			{
				// Wraps a new value iterator, exposing the same values as objects.
				return new TaggedValueDataSetObjectIterator(Iterator);
			}
		}

		public override ISpcfIterator<ISpcfTaggedValue<T>> TaggedValueIterator
		{
			get
			{
				return new TaggedValueDataSetIterator(mThirdParty.GetEnumerator());
			}
		}
		
		// overriden
		public override T GetValue(string tag)
		{
            // Returns the value of the first entry with a tag matching ordinally and ignoring
            // case, e.g. "home" finds an entry tagged "Home"; default(T) when none matches.
            foreach (ISpcfTaggedValue<T> entry in mThirdParty)
            {
                ISpcfUnmodifiableDataSet<string> tags = entry.Tags;

                // Entries without a tag set are skipped rather than failing the scan.
                if (tags != null)
				{
                    ISpcfIterator<string> iter = tags.Iterator;

                    while (iter.HasNext())
					{
                        if (tag.Equals(iter.Next(), StringComparison.OrdinalIgnoreCase))
						{
                            return entry.Value;
						}
					}
				}
			}

			return default(T);
		}

		public override bool IsTagUsed(string tag)
		{
            // Same case-insensitive scan as GetValue, stopping at the first match; AddTag relies
            // on it to keep tags unique across the whole set.
            foreach (ISpcfTaggedValue<T> entry in mThirdParty)
            {
                ISpcfUnmodifiableDataSet<string> tags = entry.Tags;

                if (tags != null)
                {
                    ISpcfIterator<string> iter = tags.Iterator;

                    while (iter.HasNext())
                    {
                        if (tag.Equals(iter.Next(), StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
		}

        public override T Default
        {
            set
            {
                if (mUnmodifiable)
				{
                    throw new SpcfInvalidOperationException("Cannot remove tag to unmodifiable tagged-value data set", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
				}

                // The target must already be in the set; its entry is located by value equality.
                SpcfTaggedValue<T> tv = FindTaggedValue(value);

                if (tv != null)
				{
                    // Clearing the previous default before flagging the new one keeps at most one
                    // default; e.g. with A default and B not, setting B leaves A false and B true,
                    // and re-setting A clears then re-flags A.
                    SpcfTaggedValue<T> defTv = FindDefaultTaggedValue();

                    if (defTv != null)
					{
                        defTv.DefaultValue = false;
					}

                    RegisterDirty();
                    tv.DefaultValue = true;
				}
				else
				{
					throw new SpcfIllegalArgumentException("The specified tagged data value does not exist - unable to set it as default data value", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
				}
			}

            get
            {
                // default(T) when no entry is flagged, which cannot be told apart from a default
                // entry whose value is default(T).
                SpcfTaggedValue<T> defTv = FindDefaultTaggedValue();
                if (defTv != null)
                {
                    return defTv.Value;
                }

                return default(T);
            }
        }

        public override bool RemoveTag(T value, string tag)
        {
            if (mUnmodifiable)
            {
                throw new SpcfInvalidOperationException("Cannot remove tag to unmodifiable tagged-value data set", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
            }

            SpcfTaggedValue<T> tv = FindTaggedValue(value);

            if ( tv != null )
            {
                // The set is marked dirty before the entry is asked to remove the tag, so it
                // becomes dirty even when the entry lacked that tag and the result is false.
                RegisterDirty();
                return tv.RemoveTag(tag);
            }
            else
            {
                throw new SpcfIllegalArgumentException("The specified tagged data value does not exist - unable to remove tag for the specified data value", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
            }
        }

        public override void AddTag(T value, string tag)
        {
            if (mUnmodifiable)
            {
                throw new SpcfInvalidOperationException("Cannot add tag to unmodifiable tagged-value data set", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
            }

            // make sure tag is not already used
            if (!IsTagUsed(tag))
            {
                SpcfTaggedValue<T> tv = FindTaggedValue(value);

                if (tv != null)
                {
                    // Dirty is registered before the entry changes, so the notifier runs before
                    // the tag is actually added.
                    RegisterDirty();

                    tv.AddTag(tag);
                }
                else
                {
                    throw new SpcfIllegalArgumentException("Unable to add tag for the specified data value", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
                }
            }
            else
            {
                throw new SpcfIllegalArgumentException("Tag already exists-unable to add tag for the specified data value", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
            }
        }

		public SpcfTaggedValue<T> FindTaggedValue(T value)
		{
            SpcfTaggedValue<T> returnTv = null;

            // Every entry must be the concrete SpcfTaggedValue<T>, since the cast is needed to
            // reach the writable default and tag members; any other implementation fails the cast.
            foreach (ISpcfTaggedValue<T> entry in mThirdParty)
            {
                SpcfTaggedValue<T> tv = (SpcfTaggedValue<T>)entry;

				if ( tv != null )
				{
					// Static object.Equals handles nulls, so a null value matches an entry whose
					// Value is null.
					if ( Equals(tv.Value, value) )
					{
                        returnTv = tv;
                        break;
					}
				}
			}

			return returnTv;
		}

        /// <summary>
        /// Returns the first entry flagged default in enumeration order, or null when none is
        /// flagged.
        /// </summary>
        private SpcfTaggedValue<T> FindDefaultTaggedValue()
		{
            SpcfTaggedValue<T> returnTv = null;

            foreach (ISpcfTaggedValue<T> entry in mThirdParty)
            {
                SpcfTaggedValue<T> tv = (SpcfTaggedValue<T>)entry;

                if (tv.IsDefaultValue())
				{
                    returnTv = tv;
                    break;
				}
			}

			return returnTv;
		}

		/// <summary>
		/// Presents entries as bare values; a null entry yields default(T), and removal and reset
		/// are not supported.
		/// </summary>
		private sealed class DataSetIterator : ISpcfIterator<T>
		{
			SpcfDataIteratorImpl<object> mIterator;
		
			public DataSetIterator(IEnumerator iterator)
			{
                mIterator = new SpcfDataIteratorImpl<object>(iterator);
			}

			public bool HasNext()
			{
				return mIterator.HasNext();
			}
			
			public T Next()
			{
                ISpcfTaggedValue<T> tv = (ISpcfTaggedValue<T>)mIterator.Next();

                if (tv != null)
                {
                    return tv.Value;
                }
                else
                {
                    return default(T);
                }
			}

			public T Current
			{
				get
				{
                    ISpcfTaggedValue<T> tv = (ISpcfTaggedValue<T>)mIterator.Current;

                    if (tv != null)
                    {
                        return tv.Value;
                    }
                    else
                    {
                        return default(T);
                    }
				}
			}

            /// <summary>
            /// Non-generic view boxes the same value the typed Current returns.
            /// </summary>
            Object IEnumerator.Current
            {
				get
				{
                    ISpcfTaggedValue<T> tv = (ISpcfTaggedValue<T>)mIterator.Current;

                    if (tv != null)
                    {
                        return tv.Value;
                    }
                    else
                    {
                        return default(T);
                    }
				}
			}

			public bool MoveNext()
			{
				return mIterator.MoveNext();
			}

			public void Dispose()
			{
				mIterator.Dispose();
			}

			public void Remove()
			{
                 throw new SpcfUnsupportedOperationException("Cannot remove from iterator", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}
			
			public void Reset()
			{
                throw new SpcfUnsupportedOperationException("Cannot reset iterator", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}
		}

		/// <summary>
		/// Yields the entries themselves, cast back from the untyped enumerator.
		/// </summary>
		private sealed class TaggedValueDataSetIterator : ISpcfIterator<ISpcfTaggedValue<T>>
		{
			SpcfDataIteratorImpl<object> mIterator;
		
			public TaggedValueDataSetIterator(IEnumerator iterator)
			{
                mIterator = new SpcfDataIteratorImpl<object>(iterator);
			}

			public bool HasNext()
			{
				return mIterator.HasNext();
			}
			
            // wow! this method can never fail, since the constructor only accepts
            // a collection that is tagged-value collection itself
            // so, there is no need to wrap the return value in a result object since
            // there is no FailNow condition or exception thrown
            public ISpcfTaggedValue<T> Next()
			{
				return (ISpcfTaggedValue<T>)mIterator.Next();
			}

			public ISpcfTaggedValue<T> Current
			{
				get
				{
					return (ISpcfTaggedValue<T>)mIterator.Current;
				}
			}

			Object IEnumerator.Current
			{
				get
				{
					// Returns the raw entry without the cast the typed Current applies.
					return mIterator.Current;
				}
			}

			public bool MoveNext()
			{
				return mIterator.MoveNext();
			}

			public void Dispose()
			{
				mIterator.Dispose();
			}

			public void Remove()
			{
                 throw new SpcfUnsupportedOperationException("Cannot remove from iterator", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}
			
			public void Reset()
			{
                throw new SpcfUnsupportedOperationException("Cannot reset iterator", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}
		}

        /// <summary>
        /// Adapts the value iterator to object; every call forwards unchanged, boxing value-type
        /// results.
        /// </summary>
        private sealed class TaggedValueDataSetObjectIterator : ISpcfIterator<object>
        {
            ISpcfIterator<T> mIterator;

            public TaggedValueDataSetObjectIterator(ISpcfIterator<T> iterator)
            {
                mIterator = iterator;
            }

            public bool HasNext()
            {
                return mIterator.HasNext();
            }

            public object Next()
            {
                return mIterator.Next();
            }

            public object Current
            {
                get
                {
                    return mIterator.Current;
                }
            }

            public bool MoveNext()
            {
                return mIterator.MoveNext();
            }

            public void Dispose()
            {
                mIterator.Dispose();
            }

            public void Remove()
            {
                throw new SpcfUnsupportedOperationException("Cannot remove from iterator", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
            }

            public void Reset()
            {
                throw new SpcfUnsupportedOperationException("Cannot reset iterator", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
            }
        }

        /// <summary>
        /// Backing set of tagged entries, possibly shared with whoever passed it to the
        /// constructor.
        /// </summary>
        private ISet<object> mThirdParty;
        private bool mUnmodifiable;
        /// <summary>
        /// Null until assigned; once set it always holds exactly one non-null type.
        /// </summary>
        private SpcfClass[] mTypeParams;
        /// <summary>
        /// Optional; a later registration replaces the earlier notifier.
        /// </summary>
        private ISpcfCollectionChangedNotifier mNotifier;
        /// <summary>
        /// One-way like the unmodifiable flag; no member turns tracking off.
        /// </summary>
        private bool mTrackDirty;
        private bool mIsDirty;
	}
}
