/*
 * Keeps a list of tagged values, each wrapping a value of type T with a set of string tags and a
 * default flag, and exposes it through the tagged-value list base class, the generic and
 * non-generic IList interfaces and IBindingList. Lookups by value, by tag or for the default entry
 * scan the inner SpcfDataListImpl's iterator from the front. List-changing members mostly follow
 * one order: refuse when the unmodifiable flag is set, call RegisterDirty, change the inner list
 * (usually through its ToSpecific view), then raise ListChanged through Notify. Dirty state and
 * the collection-changed notifier only react after EnableDirtyTracking. Sorting, searching,
 * indexing and AddNew from IBindingList are refused with exceptions.
 */
using System;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Reflect;

using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection;

namespace Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.Collection {
	[Serializable]
	public class SpcfTaggedValueDataListImpl<T, TV> : SpcfTaggedValueDataList<T>, System.Collections.Generic.IList<TV>, System.ComponentModel.IBindingList, ISpcfToSpecificAsObject where TV : ISpcfTaggedValue<T> {
		/// <summary>
		/// Chains to the parameterless constructor so the inner list exists first, then goes
		/// through the TypeParams setter, so the same checks apply: one or two non-null types.
		/// </summary>
		public SpcfTaggedValueDataListImpl(SpcfClass[] typeParams)
			: this() {
			TypeParams = typeParams;
		}

        /// <summary>
        /// Adapter that presents an ISpcfIterator&lt;TV&gt; as an
        /// ISpcfIterator&lt;ISpcfTaggedValue&lt;T&gt;&gt;; each member forwards to the wrapped
        /// iterator, and TV values convert to the interface through the type constraint.
        /// </summary>
        private sealed class TaggedValueDataListIterator : ISpcfIterator<ISpcfTaggedValue<T>> {
			private ISpcfIterator<TV> mIterator;

			public TaggedValueDataListIterator(ISpcfIterator<TV> iterator) {
				mIterator = iterator;
			}

			#region Enumerator Members
			public bool HasNext()
			{
			    return mIterator.HasNext();
			}

			/// <summary>
			/// Subsequent call to Current returns a legal entry if HasNext() returns
			/// true.
			/// </summary>
			public ISpcfTaggedValue<T> Next() {
                return mIterator.Next();
			}

            public ISpcfTaggedValue<T> Current
            {
                get
                {
                    return mIterator.Current;
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return mIterator.Current;
                }
            }
			#endregion Enumerator Members

			#region ISpcfIterator Members
			/// <summary>
			/// Subsequent call to Current returns a legal entry if HasNext() returns
			/// true.
			/// </summary>
			public bool MoveNext() {
                return mIterator.MoveNext();
			}

		    /// <summary>
		    /// Nulls the wrapped iterator after disposing it, so any later call on this adapter
		    /// fails with a NullReferenceException.
		    /// </summary>
		    public void Dispose() {
				mIterator.Dispose();
				mIterator = null;
			}

			/// <summary>
			/// Optional operation. Remove the entry pointed to by Current of this
			/// Iterator.
			/// </summary>
			public void Remove() {
				mIterator.Remove();
			}

			/// <summary>
			/// Reset this Iterator's cursor to the first call of Next() when
			/// this Current is invoked. Reset is an optional operation.
			/// </summary>
			public void Reset() {
				mIterator.Reset();
			}
			#endregion ISpcfIterator Members
		}
		#region SpcfTaggedValueDataList Members

		/// <summary>
		/// Backing storage for every element; all reads and writes in this class go to it.
		/// </summary>
		private SpcfDataListImpl<TV> mSpcfDataList;
		/// <summary>
		/// One-way flag: SetUnmodifiable is the only member that assigns it and it only sets true.
		/// It is serialized, so a deserialized copy stays unmodifiable.
		/// </summary>
		private bool mUnmodifiable;
		/// <summary>
		/// Null until the TypeParams setter runs; afterwards it holds one or two non-null types.
		/// </summary>
		private SpcfClass[] mTypeParams;

        /// <summary>
        /// NonSerialized, so a deserialized list starts with tracking off and EnableDirtyTracking
        /// has to be called again.
        /// </summary>
        [NonSerialized]
        private bool mTrackDirty;

        /// <summary>
        /// Also NonSerialized, so a deserialized list reports not dirty.
        /// </summary>
        [NonSerialized]
        private bool mIsDirty;

        /// <summary>
        /// Not serialized; after deserialization IsNotifierSet returns false until a notifier is
        /// registered again.
        /// </summary>
        [NonSerialized]
        private ISpcfCollectionChangedNotifier mNotifier;

		#region Constructors
		public SpcfTaggedValueDataListImpl() {
			mSpcfDataList = new SpcfDataListImpl<TV>();
		}

        /// <summary>
        /// Hands the caller's list to SpcfDataListImpl instead of starting empty.
        /// </summary>
        public SpcfTaggedValueDataListImpl(System.Collections.Generic.IList<TV> thirdPartyList)
        {
            mSpcfDataList = new SpcfDataListImpl<TV>(thirdPartyList);
        }
		#endregion Constructors

		#region Properties

		#region ISpcfTaggedValueDataList
		/// <summary>
		/// No ListChanged event is raised because list membership does not change, only the tags of
		/// one entry.
		/// </summary>
		public override bool RemoveTag(T tvalue, string tag) {

			if (mUnmodifiable) {
				throw new SpcfInvalidOperationException("Cannot remove tag from an unmodifiable tagged-value data list",	SpcfArchitectureModuleEnum.DataAccess.Id);
			}
			// We need to validate the value; this will allow us not to assign
			// a value to a type than its canonial form.
			//
			// Identify the specific bean in the list and fetch it.
			SpcfTaggedValue<T> theValue = FindTaggedValue(tvalue);
			// RegisterDirty runs before the removal, so the list is marked dirty even when the
			// entry lacks the tag and RemoveTag returns false.
			if (theValue != null) {
				RegisterDirty();
				return theValue.RemoveTag(tag);
			} else {
				// An unknown value is an error rather than a false result, so callers can tell
				// "value not in list" from "tag not on value".
				throw new SpcfIllegalArgumentException("The specified tagged data value does not exist - unable to remove tag for the specified data value",
					SpcfArchitectureModuleEnum.DataAccess.Id);
			}
		}

		/// <summary>
		/// Same flow as RemoveTag: unmodifiable check, lookup by value, mark dirty, then change the
		/// tags in place without a ListChanged event.
		/// </summary>
		public override void AddTag(T tvalue, String tag) {

			if (mUnmodifiable) {
				throw new SpcfInvalidOperationException("Cannot add tag to unmodifiable tagged-value data list",
					SpcfArchitectureModuleEnum.DataAccess.Id);
			}
			// We need to validate the value; this will allow us not to assign
			// a value to a type than its canonial form.
			//
			// Identify the specific bean in the list and fetch it.
			SpcfTaggedValue<T> theValue = FindTaggedValue(tvalue);
			if (theValue != null) {
				RegisterDirty();
				theValue.AddTag(tag);
			} else {
				throw new SpcfIllegalArgumentException("The specified tagged data value does not exist - unable to add tag for the specified data value",
					SpcfArchitectureModuleEnum.DataAccess.Id);
			}
		}

		#endregion ISpcfTaggedValueDataList

		#region Business methods
		/// <summary>
		/// Identify the specific tagged-value in the list
		/// </summary>
		public virtual SpcfTaggedValue<T> FindTaggedValue(T tvalue) {
		    // Linear scan using static object.Equals, so a null tvalue matches an entry whose
		    // Value is null, and null elements are skipped. With duplicate values the first in
		    // list order wins. The cast expects each element to be a SpcfTaggedValue<T>.
		    ISpcfIterator<TV> taggedValueIter = mSpcfDataList.Iterator;
			while (taggedValueIter.HasNext()) {
				ISpcfTaggedValue<T> taggedValue = taggedValueIter.Next();
				if (taggedValue != null) {
					if (Equals(taggedValue.Value, tvalue)) {
						return (SpcfTaggedValue<T>)taggedValue;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Identify the default value in the list of tagged-values
		/// </summary>
		/// <returns></returns>
		private SpcfTaggedValue<T> FindDefaultTaggedValue() {
            // Returns the first entry whose IsDefaultValue is true, or null when none is flagged;
            // the Default getter and setter both rely on it.
            ISpcfIterator<TV> taggedValueIter = mSpcfDataList.Iterator;
			while (taggedValueIter.HasNext()) {
                ISpcfTaggedValue<T> taggedValue = taggedValueIter.Next();
				if (taggedValue.IsDefaultValue()) {
					return (SpcfTaggedValue<T>)taggedValue;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the Value of the first entry in list order that carries the tag. When none does
		/// it returns default(T), which for a reference type is null and cannot be told apart from
		/// a stored null value. The tag must be non-null once any tag set yields an element, since
		/// tag.Equals is called on it.
		/// </summary>
		public override T GetValue(string tag) {
            ISpcfIterator<TV> taggedValueIter = mSpcfDataList.Iterator;
			while (taggedValueIter.HasNext()) {
				TV taggedValue = taggedValueIter.Next();
				ISpcfUnmodifiableDataSet<string> tags = taggedValue.Tags;
				if (tags != null) {
					ISpcfIterator<string> tagIter = tags.Iterator;
                    
					while (tagIter.HasNext()) { 
                        if (tag.Equals(tagIter.Next())) {
							return taggedValue.Value;
						}
					}
				}
			}
			return default(T);
		}

        /// <summary>
        /// Collects the Value of every entry carrying the tag, in list order. Example: entries
        /// A{x,y}, B{y}, C with no tags and tag "y" give [A.Value, B.Value]; the break stops
        /// scanning an entry's tags after the first match.
        /// </summary>
        public override SpcfList<T> GetAllValues(string tag)
        {
			SpcfList<T> alist= SpcfFactory.Instance.CreateArrayList<T>();
            ISpcfIterator<TV> taggedValueIter = mSpcfDataList.Iterator;
			while (taggedValueIter.HasNext()) {
				TV taggedValue = taggedValueIter.Next();
				ISpcfUnmodifiableDataSet<string> tags = taggedValue.Tags;
				if (tags != null) {
					ISpcfIterator<string> tagIter = tags.Iterator;
                    
					while (tagIter.HasNext()) { 
                        if (tag.Equals(tagIter.Next())) {
                            alist.Add(taggedValue.Value);
                            break;
						}
					}
				}
			}
			return alist;
        }

		/// <summary>
		/// Builds the full match list only to test whether it is empty.
		/// </summary>
		public override bool IsTagUsed(String tag) {
			return (GetAllValues(tag).Size > 0);
		}

		#endregion Business methods

		#region ISpcfDataCollection

		/// <summary>
		/// This is meant to facilitate the implementation of spring-based lazy object
		/// dirty checking and changes - where a default constructor only is invoked,
		/// and the tracking of dirty-changes needs to be explicitly tracked.
		/// </summary>
		public sealed override void EnableDirtyTracking()
		{
			// Until this is called RegisterDirty does nothing, so changes leave IsDirty false and
			// the notifier is not called.
			mTrackDirty = true;
		}
		/// <summary>
		/// Check if this instance of the subject has changed. 
		/// </summary>
		public sealed override bool IsDirty()
		{
			return mIsDirty;
		}

		public sealed override void ClearDirty()
		{
			// Resets only the flag; tracking stays enabled and the next change sets it again.
			mIsDirty = false;
		}
		public sealed override bool IsUnmodifiable() {
			return mUnmodifiable;
		}

		/// <summary>
		/// Cannot be undone; every mutator and ToSpecific check this flag first.
		/// </summary>
		public sealed override void SetUnmodifiable() {
			mUnmodifiable = true;
		}
        
        /// <summary>
        /// A null notifier is rejected; a new one replaces any earlier one, since only one is kept.
        /// </summary>
        public sealed override void RegisterCollectionChangedNotifier(ISpcfCollectionChangedNotifier notifier)
        {
            if (notifier == null)
            {
                throw new SpcfArgumentNullException("Collection-changed Notifier",
                    SpcfArchitectureModuleEnum.DataAccess.Id);
            }
            
            mNotifier = notifier;
        }

        public sealed override bool IsNotifierSet()
        {
            return (mNotifier != null);
        }
		#endregion ISpcfDataCollection
		#endregion Business methods

		#region ISpcfToSpecific Members

        /// <summary>
        /// Returns the inner list's live platform view. Changes made through it skip the
        /// unmodifiable checks, RegisterDirty and ListChanged, which is why it is refused once the
        /// list is unmodifiable.
        /// </summary>
        public System.Collections.Generic.IList<TV> ToSpecific()
        {
			if (mUnmodifiable) {
				throw new SpcfInvalidOperationException("Cannot get platform-specific list from unmodifiable tagged-value data list",
					SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			return mSpcfDataList.ToSpecific();
		}
		#endregion ISpcfToSpecific Members

		#region IList Members

        /// <summary>
        /// Null is rejected before the unmodifiable check. The event index is read after adding, so
        /// with three items the new one is reported at index 3.
        /// </summary>
        public bool Add(TV obj) {
			SpcfParamValidator.CheckIsNotNull(obj, "obj");
			if (mUnmodifiable) {
				throw new SpcfInvalidOperationException("Cannot add to unmodifiable tagged-value data list",
					SpcfArchitectureModuleEnum.DataAccess.Id);
			}
			RegisterDirty();
			bool added = mSpcfDataList.Add(obj);
			Notify(System.ComponentModel.ListChangedType.ItemAdded, mSpcfDataList.Size - 1);
			return added;
		}

        /// <summary>
        /// Reset events use index -1, as ListChangedEventArgs expects for a whole-list change.
        /// </summary>
        public sealed override void Clear() {
			if (mUnmodifiable) {
				throw new SpcfInvalidOperationException("Cannot clear unmodifiable tagged-value data list",
					SpcfArchitectureModuleEnum.DataAccess.Id);
			}
			RegisterDirty();
			mSpcfDataList.Clear();
			Notify(System.ComponentModel.ListChangedType.Reset, -1);
		}

        /// <summary>
        /// The cast to TV throws for an object of another type instead of returning false; removal
        /// itself, dirty marking and the event all come from the explicit
        /// ICollection&lt;TV&gt;.Remove.
        /// </summary>
        public bool Remove(Object obj) {
			SpcfParamValidator.CheckIsNotNull(obj, "obj");
			if (mUnmodifiable) {
				throw new SpcfInvalidOperationException("Cannot remove from unmodifiable tagged-value data list",
					SpcfArchitectureModuleEnum.DataAccess.Id);
			}
			return ((System.Collections.Generic.ICollection<TV>)this).Remove((TV)obj);
		}
		#endregion IList Members

		#region Private methods

		/// <summary>
		/// Calls the notifier only while tracking is enabled. Most callers run it before changing
		/// the inner list, so the notifier is called before the change is made.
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
		#endregion Private methods

		#region ISpcfToSpecificAsObject Members

        /// <summary>
        /// Goes through ToSpecific, so the same unmodifiable check applies.
        /// </summary>
        public virtual Object ToSpecificAsObject()
        {
            return ToSpecific();
		}
		#endregion ISpcfToSpecificAsObject Members

        #region ISpcfDataCollection Members

        /// <summary>
        /// Returns the element's Value, whereas the IList indexers return the TV element itself.
        /// </summary>
        public override object ItemGet(int index)
        {
            return mSpcfDataList.GetItem(index).Value;
        }

        #endregion
        #endregion SpcfTaggedValueDataList Members

		#region SpcfDataCollection Members

        public override T Default
        {
            get
            {
                // Nothing flagged as default yields default(T).
                SpcfTaggedValue<T> defaultValue = FindDefaultTaggedValue();
                if (defaultValue != null)
                {
                    return  defaultValue.Value;
                }
                return default(T);
            }
            set
            {
                // The new default must already be in the list. The old default's flag is cleared
                // before the new one is set, so this path leaves one flagged entry. Setting the
                // value that is already default finds the same entry, clears its flag, sets it
                // again and still marks the list dirty. No ListChanged event is raised.
                if (mUnmodifiable)
                {
                    throw new SpcfInvalidOperationException("Cannot set the default data value in an unmodifiable tagged-value data list",
                        SpcfArchitectureModuleEnum.DataAccess.Id);
                }
                // We need to validate the value; this will allow us not to assign
                // a value to a type than its canonical form.
                //
                // Identify the specific bean in the list and fetch it.
                SpcfTaggedValue<T> theValue = FindTaggedValue(value);
                if (theValue != null)
                {
                    // There is one already designated as default
                    SpcfTaggedValue<T> current = FindDefaultTaggedValue();
                    if (current != null)
                    {
                        // Remove the current default
                        current.DefaultValue = false;
                    }
                    // Set the new default
                    RegisterDirty();
                    theValue.DefaultValue = true;
                }
                else
                {
                    throw new SpcfIllegalArgumentException("The specified tagged data value does not exist - unable to set it as default data value",
                        SpcfArchitectureModuleEnum.DataAccess.Id);
                }
            }
        }

        /// <summary>
        /// Delegates to the inner list.
        /// </summary>
        public override ISpcfIterator<object> ObjectIterator
        {
            get
            {
                return mSpcfDataList.ObjectIterator;
            }
        }

        /**
         * Get the underlying type of T.
         *
         * @return the type of T.
         */
        [Obsolete]
        public sealed override Type TypeOfT
        {
            // Reads only the first type parameter; null while none are set.
            get
            {
                if (mTypeParams == null)
                {
                    return null;
                }
                return mTypeParams[0].EncapsulatedType;
            }
        }

        /**
         * Get the size of this data list - this should be the sum total of both
         * value and tagged-value objects added.
         *
         * @return the size of the list
         */
        public sealed override int Size
        {
            get
            {
                return mSpcfDataList.Size;
            }
        }

        /// <summary>
        /// The getter returns a copy, so callers cannot change the stored array, and an empty array
        /// when unset.
        /// </summary>
        public sealed override SpcfClass[] TypeParams
        {
            get
            {
                if (mTypeParams == null)
                {
                    return new SpcfClass[] { } ;
                }
                return (SpcfClass[])mTypeParams.Clone();
            }
            // Null or empty input is rejected first. Once set, the types may only be set again to
            // equal values. Example: with {A,B} stored, {A,C} throws PropertyAlreadySet for index
            // 1, while {A,B} is accepted.
            set
            {
                // IMP: Sideffect - using the set method of abstract base class in the implementation
                // - virtual method call in constructor.
                SpcfParamValidator.CheckIsNotNullOrEmptyArray(value, "typeParams",
                    SpcfArchitectureModuleEnum.DataAccess.Id);
                if (mUnmodifiable)
                {
                    throw new SpcfInvalidOperationException("Cannot set type parameters in unmodifiable tagged-value data list",
                        SpcfArchitectureModuleEnum.DataAccess.Id);
                }

                if (value.Length == 2)
                {
                    if (value[0] == null || value[1] == null)
                    {
                        throw new SpcfArgumentNullException("Type parameters has null type",
                            SpcfArchitectureModuleEnum.DataAccess.Id);
                    }

                    if (mTypeParams != null)
                    {
                        if (!mTypeParams[0].Equals(value[0]))
                        {
                            throw new Subsystem.DataAccess.Util.Exception.SpcfPropertyAlreadySetException("Type Parameters 0");
                        }

                        if (!mTypeParams[1].Equals(value[1]))
                        {
                            throw new Subsystem.DataAccess.Util.Exception.SpcfPropertyAlreadySetException("Type Parameters 1");
                        }
                    }

                    mTypeParams = value;
                }
                else if (value.Length == 1)
                {
                    if (value[0] == null)
                    {
                        throw new SpcfArgumentNullException("Type parameters has null type",
                            SpcfArchitectureModuleEnum.DataAccess.Id);
                    }

                    if (mTypeParams != null)
                    {
                        if (!mTypeParams[0].Equals(value[0]))
                        {
                            throw new Subsystem.DataAccess.Util.Exception.SpcfPropertyAlreadySetException("Type Parameters");
                        }
                    }

                    mTypeParams = value;
                }
                else
                {
                    // Three or more types are refused.
                    throw new SpcfIllegalArgumentException("Type parameters must have exactly one or two types",
                        SpcfArchitectureModuleEnum.DataAccess.Id);
                }
            }
        }
        
        /// <summary>
        /// Each read creates a new adapter over a fresh inner iterator.
        /// </summary>
        public override ISpcfIterator<ISpcfTaggedValue<T>> TaggedValueIterator
        {
            get
            {
                return new TaggedValueDataListIterator(mSpcfDataList.Iterator);
            }
        }

        #endregion SpcfDataCollection Members

        #region System.Collections.Generic.IList<TV> Members

        int System.Collections.Generic.IList<TV>.IndexOf(TV item)
        {
            return mSpcfDataList.ToSpecific().IndexOf(item);
        }

        /// <summary>
        /// The event reports the insertion index as ItemAdded.
        /// </summary>
        void System.Collections.Generic.IList<TV>.Insert(int index, TV item)
        {
			if (mUnmodifiable) {
				throw new SpcfInvalidOperationException("Cannot insert at index into unmodifiable data list",
					SpcfArchitectureModuleEnum.DataAccess.Id);
			}
			RegisterDirty();
			mSpcfDataList.ToSpecific().Insert(index, item);
			Notify(System.ComponentModel.ListChangedType.ItemAdded, index);
        }

        /// <summary>
        /// The inner removal runs first, so an out-of-range index throws before dirty is registered
        /// or any event is raised.
        /// </summary>
        void System.Collections.Generic.IList<TV>.RemoveAt(int index)
        {
			if (mUnmodifiable) {
				throw new SpcfInvalidOperationException("Cannot remove at index from unmodifiable data list",
					SpcfArchitectureModuleEnum.DataAccess.Id);
			}
			mSpcfDataList.ToSpecific().RemoveAt(index);
			RegisterDirty();
			Notify(System.ComponentModel.ListChangedType.ItemDeleted, index);
        }

        TV System.Collections.Generic.IList<TV>.this[int index]
        {
            get
            {
                return mSpcfDataList.ToSpecific()[index];
            }
            // Replacing an element is reported as ItemChanged at its index.
            set
            {
				if (mUnmodifiable) {
					throw new SpcfInvalidOperationException("Cannot insert at index into unmodifiable data list",
						SpcfArchitectureModuleEnum.DataAccess.Id);
				}
				RegisterDirty();
				mSpcfDataList.ToSpecific()[index] = value;
				Notify(System.ComponentModel.ListChangedType.ItemChanged, index);
            }
        }

        /// <summary>
        /// Same behaviour as the public Clear, but it works through the platform view.
        /// </summary>
        void System.Collections.Generic.ICollection<TV>.Clear()
        {
			if (mUnmodifiable) {
				throw new SpcfInvalidOperationException("Cannot clear unmodifiable data list",
					SpcfArchitectureModuleEnum.DataAccess.Id);
			}
			RegisterDirty();
			mSpcfDataList.ToSpecific().Clear();
			Notify(System.ComponentModel.ListChangedType.Reset, -1);
        }

        bool System.Collections.Generic.ICollection<TV>.Contains(TV item)
        {
            return mSpcfDataList.ToSpecific().Contains(item);
        }

        void System.Collections.Generic.ICollection<TV>.CopyTo(TV[] array, int arrayIndex)
        {
            mSpcfDataList.ToSpecific().CopyTo(array, arrayIndex);
        }

        int System.Collections.Generic.ICollection<TV>.Count
        {
            get
            {
                return mSpcfDataList.ToSpecific().Count;
            }
        }

        /// <summary>
        /// Reflects the unmodifiable flag, matching the checks in the mutators.
        /// </summary>
        bool System.Collections.Generic.ICollection<TV>.IsReadOnly
        {
            get
            {
                return mUnmodifiable;
            }
        }

        /// <summary>
        /// Unlike the public Add, this has no null check and returns nothing. The event index is
        /// Count - 1 after the add.
        /// </summary>
        void System.Collections.Generic.ICollection<TV>.Add(TV item)
        {
			if (mUnmodifiable) {
				throw new SpcfInvalidOperationException("Cannot add to unmodifiable data list",
					SpcfArchitectureModuleEnum.DataAccess.Id);
			}
			RegisterDirty();
            mSpcfDataList.ToSpecific().Add(item);
            Notify(System.ComponentModel.ListChangedType.ItemAdded, mSpcfDataList.ToSpecific().Count - 1);
        }

        /// <summary>
        /// The index is looked up first: an absent item returns false with no dirty mark and no
        /// event, and the event reports the position the item had before removal.
        /// </summary>
        bool System.Collections.Generic.ICollection<TV>.Remove(TV item)
        {
			if (mUnmodifiable) {
				throw new SpcfInvalidOperationException("Cannot remove from unmodifiable data list",
					SpcfArchitectureModuleEnum.DataAccess.Id);
			}
            int index = mSpcfDataList.ToSpecific().IndexOf(item);
            if (index < 0) {
                return false;
            }
			RegisterDirty();
            mSpcfDataList.ToSpecific().RemoveAt(index);
            Notify(System.ComponentModel.ListChangedType.ItemDeleted, index);
            return true;
        }

        #endregion

        #region System.Collections.Generic.IEnumerable<TV> Members

        /// <summary>
        /// Both enumerators come straight from the inner platform view, so enumeration does not go
        /// through any check in this class.
        /// </summary>
        System.Collections.Generic.IEnumerator<TV> System.Collections.Generic.IEnumerable<TV>.GetEnumerator()
        {
            return mSpcfDataList.ToSpecific().GetEnumerator();
        }

        #endregion

        #region System.Collections.IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return mSpcfDataList.ToSpecific().GetEnumerator();
        }

        #endregion

		#region System.ComponentModel.IBindingList Members

		/// <summary>
		/// Indexing, sorting, searching and AddNew are not supported; the Supports* and AllowNew
		/// properties below report this to binding clients.
		/// </summary>
		void System.ComponentModel.IBindingList.AddIndex(System.ComponentModel.PropertyDescriptor property)
		{
			throw new SpcfUnsupportedOperationException("AddIndex is not supported",
				SpcfArchitectureModuleEnum.DataAccess.Id);
		}

		object System.ComponentModel.IBindingList.AddNew()
		{
			throw new SpcfUnsupportedOperationException("AddNew is not supported",
				SpcfArchitectureModuleEnum.DataAccess.Id);
		}

		/// <summary>
		/// AllowEdit and AllowRemove both follow the unmodifiable flag.
		/// </summary>
		bool System.ComponentModel.IBindingList.AllowEdit
		{
			get { return !mUnmodifiable; }
		}

		bool System.ComponentModel.IBindingList.AllowNew
		{
			get { return false; }
		}

		bool System.ComponentModel.IBindingList.AllowRemove
		{
			get { return !mUnmodifiable; }
		}

		void System.ComponentModel.IBindingList.ApplySort(System.ComponentModel.PropertyDescriptor property, System.ComponentModel.ListSortDirection direction)
		{
			throw new SpcfUnsupportedOperationException("ApplySort is not supported",
				SpcfArchitectureModuleEnum.DataAccess.Id);
		}

		int System.ComponentModel.IBindingList.Find(System.ComponentModel.PropertyDescriptor property, object key)
		{
			throw new SpcfUnsupportedOperationException("Find is not supported",
				SpcfArchitectureModuleEnum.DataAccess.Id);
		}

		bool System.ComponentModel.IBindingList.IsSorted
		{
			get { return false; }
		}

        /// <summary>
        /// NonSerialized, so ListChanged subscribers are not carried through serialization.
        /// </summary>
        [NonSerialized]
		private System.ComponentModel.ListChangedEventHandler mListChangedEventHandler;
		
        /// <summary>
        /// Synchronized accessors lock on the instance while Combine and Remove build a new
        /// delegate, so concurrent subscriptions are not lost.
        /// </summary>
        public event System.ComponentModel.ListChangedEventHandler ListChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { mListChangedEventHandler = (System.ComponentModel.ListChangedEventHandler) System.Delegate.Combine(mListChangedEventHandler, value); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { mListChangedEventHandler = (System.ComponentModel.ListChangedEventHandler) System.Delegate.Remove(mListChangedEventHandler, value); }
		}

		/// <summary>
		/// Copies the delegate to a local first, so an unsubscribe between the null check and
		/// Invoke cannot leave it null.
		/// </summary>
		private void Notify(System.ComponentModel.ListChangedType listChangedType, int index)
		{
			System.ComponentModel.ListChangedEventHandler listChanged = this.mListChangedEventHandler;
			if (listChanged != null)
				listChanged.Invoke(this, new System.ComponentModel.ListChangedEventArgs(listChangedType, index));
		}

		void System.ComponentModel.IBindingList.RemoveIndex(System.ComponentModel.PropertyDescriptor property)
		{
			throw new SpcfUnsupportedOperationException("RemoveIndex is not supported",
				SpcfArchitectureModuleEnum.DataAccess.Id);
		}

		void System.ComponentModel.IBindingList.RemoveSort()
		{
			throw new SpcfUnsupportedOperationException("RemoveSort is not supported",
				SpcfArchitectureModuleEnum.DataAccess.Id);
		}

        System.ComponentModel.ListSortDirection System.ComponentModel.IBindingList.SortDirection
		{
			get { throw new SpcfUnsupportedOperationException("SortDirection is not supported",
				SpcfArchitectureModuleEnum.DataAccess.Id); }
		}

		System.ComponentModel.PropertyDescriptor System.ComponentModel.IBindingList.SortProperty
		{
			get { throw new SpcfUnsupportedOperationException("SortProperty is not supported",
				SpcfArchitectureModuleEnum.DataAccess.Id); }
		}

		/// <summary>
		/// Reports no change notification once unmodifiable, since no mutator can then raise
		/// ListChanged.
		/// </summary>
		bool System.ComponentModel.IBindingList.SupportsChangeNotification
		{
			get { return !mUnmodifiable; }
		}

		bool System.ComponentModel.IBindingList.SupportsSearching
		{
			get { return false; }
		}

		bool System.ComponentModel.IBindingList.SupportsSorting
		{
			get { return false; }
		}

		#endregion
		
        #region System.Collections.IList Members

		/// <summary>
		/// The type check runs first; null fails "is TV", so it is refused here too. Returns the
		/// new element's index: adding to a two-item list returns 2.
		/// </summary>
		int System.Collections.IList.Add(object value)
		{
			if (!(value is TV)) {
				throw new SpcfIllegalArgumentException("Type of object does not match type of list",
					SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			if (mUnmodifiable) {
				throw new SpcfInvalidOperationException("Cannot add to unmodifiable data list",
					SpcfArchitectureModuleEnum.DataAccess.Id);
			}
			RegisterDirty();
			mSpcfDataList.ToSpecific().Add((TV)value);

            int index = mSpcfDataList.ToSpecific().Count-1;
            Notify(System.ComponentModel.ListChangedType.ItemAdded, index);
            return index;
		}

		/// <summary>
		/// An object of another type, including null, gives false instead of an exception.
		/// </summary>
		bool System.Collections.IList.Contains(object value)
		{
			if (!(value is TV))
			    return false;
            else
                return mSpcfDataList.ToSpecific().Contains((TV)value);
		}

		/// <summary>
		/// An object of another type gives -1, the same as not found.
		/// </summary>
		int System.Collections.IList.IndexOf(object value)
		{
			if (!(value is TV))
			    return -1;
            else
                return mSpcfDataList.ToSpecific().IndexOf((TV)value);
		}

		void System.Collections.IList.Insert(int index, object value)
		{
			if (!(value is TV)) {
				throw new SpcfIllegalArgumentException("Type of object does not match type of list",
					SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			if (mUnmodifiable) {
				throw new SpcfInvalidOperationException("Cannot insert into unmodifiable data list",
					SpcfArchitectureModuleEnum.DataAccess.Id);
			}
			RegisterDirty();
			mSpcfDataList.ToSpecific().Insert(index, (TV)value);
			Notify(System.ComponentModel.ListChangedType.ItemAdded, index);
		}

        /// <summary>
        /// IsFixedSize and IsReadOnly both follow the unmodifiable flag.
        /// </summary>
        bool System.Collections.IList.IsFixedSize
        {
            get
            {
                return mUnmodifiable;
            }
        }

        bool System.Collections.IList.IsReadOnly
        {
            get
            {
                return mUnmodifiable;
            }
        }

		/// <summary>
		/// An item that is absent is ignored: no exception, no dirty mark, no event.
		/// </summary>
		void System.Collections.IList.Remove(object value)
		{
			if (!(value is TV)) {
				throw new SpcfIllegalArgumentException("Type of object does not match type of list",
					SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			if (mUnmodifiable) {
				throw new SpcfInvalidOperationException("Cannot remove from unmodifiable data list",
					SpcfArchitectureModuleEnum.DataAccess.Id);
			}
			int index = mSpcfDataList.ToSpecific().IndexOf((TV)value);
			if (index >= 0) {
				RegisterDirty();
				mSpcfDataList.ToSpecific().RemoveAt(index);
				Notify(System.ComponentModel.ListChangedType.ItemDeleted, index);
			}
		}

		/// <summary>
		/// As in the generic RemoveAt, the inner removal comes before RegisterDirty and the event.
		/// </summary>
		void System.Collections.IList.RemoveAt(int index)
		{
			if (mUnmodifiable) {
				throw new SpcfInvalidOperationException("Cannot remove from unmodifiable data list",
					SpcfArchitectureModuleEnum.DataAccess.Id);
			}
			mSpcfDataList.ToSpecific().RemoveAt(index);
			RegisterDirty();
			Notify(System.ComponentModel.ListChangedType.ItemDeleted, index);
		}

		void System.Collections.IList.Clear()
		{
			if (mUnmodifiable) {
				throw new SpcfInvalidOperationException("Cannot clear unmodifiable data list",
					SpcfArchitectureModuleEnum.DataAccess.Id);
			}
			RegisterDirty();
			mSpcfDataList.ToSpecific().Clear();
			Notify(System.ComponentModel.ListChangedType.Reset, -1);
    }

		/// <summary>
		/// The getter returns the TV element, not its Value as ItemGet does.
		/// </summary>
		object System.Collections.IList.this[int index]
		{
			get
			{
				return mSpcfDataList.ToSpecific()[index];
			}
			set
			{
				if (!(value is TV)) {
					throw new SpcfIllegalArgumentException("Type of object does not match type of list",
						SpcfArchitectureModuleEnum.DataAccess.Id);
				}

				if (mUnmodifiable) {
					throw new SpcfInvalidOperationException("Cannot insert into unmodifiable data list",
						SpcfArchitectureModuleEnum.DataAccess.Id);
				}
				RegisterDirty();
				mSpcfDataList.ToSpecific()[index] = (TV)value;
				Notify(System.ComponentModel.ListChangedType.ItemChanged, index);
			}
		}

		#endregion

		#region System.Collections.ICollection Members

        int System.Collections.ICollection.Count
        {
            get
            {
                return mSpcfDataList.ToSpecific().Count;
            }
        }

        /// <summary>
        /// Copies one element at a time with Array.SetValue, starting at index: three items copied
        /// at index 2 fill slots 2, 3 and 4. A short array or an incompatible element type throws
        /// from SetValue after the earlier slots were already written.
        /// </summary>
        void System.Collections.ICollection.CopyTo(System.Array array, int index)
        {
            int j = index;
            for (int i=0; i< mSpcfDataList.ToSpecific().Count; i++)
            {
                array.SetValue(mSpcfDataList.ToSpecific()[i], j);
                j++;
            }
        }

        bool System.Collections.ICollection.IsSynchronized
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the list itself, the same object the Synchronized event accessors lock on.
        /// </summary>
        object System.Collections.ICollection.SyncRoot
        {
            get { return this; }
        }

		#endregion
	}
}
