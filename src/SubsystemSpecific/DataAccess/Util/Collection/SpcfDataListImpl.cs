/*
 * Wraps an IList<T> as a data list that also offers the generic and non-generic list views and an
 * IBindingList view, all working on one backing list. Each successful mutation is refused once the
 * list is made unmodifiable, records a dirty change (and calls the registered notifier) when dirty
 * tracking is on, updates the backing list, and then raises ListChanged with the affected index.
 * Type parameters can be fixed to a single type, and setting a different one later throws.
 * Sorting, searching, indexes and AddNew on the binding view are not supported and throw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Reflect;

using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Exception;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection;
using Intuit.Spc.Foundations.PortabilitySpecific.Collections;

namespace Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.Collection
{
	public sealed class SpcfDataListImpl<T> : SpcfDataList<T>, IList<T>, IBindingList, ISpcfToSpecificAsObject
	{
		/// <summary>
		/// One-way switch: SetUnmodifiable sets it, and nothing in this class clears it again; once
		/// set, every mutator, the TypeParams setter and ToSpecific throw.
		/// </summary>
		private bool							mUnmodifiable;
		/// <summary>
		/// Null until assigned; when set it holds exactly one non-null type, enforced by the
		/// TypeParams setter.
		/// </summary>
		private SpcfClass[]						mTypeParams;
		/// <summary>
		/// Backing list that every read and write goes through; the IList&lt;T&gt; constructor
		/// stores the caller's list itself, so the caller and this wrapper share one list.
		/// </summary>
		private IList<T>						mThirdParty;
		/// <summary>
		/// Called only from registerDirty, so it gets nothing unless dirty tracking is on.
		/// </summary>
		private ISpcfCollectionChangedNotifier	mNotifier;
		/// <summary>
		/// Off by default; while it is off, mutations never set mIsDirty or reach the notifier.
		/// </summary>
		private bool							mTrackDirty;
		private bool							mIsDirty;

		public sealed override void SetUnmodifiable()
		{
			this.mUnmodifiable = true;
		}

		public sealed override bool IsUnmodifiable()
		{
			return this.mUnmodifiable;
		}

		public sealed override SpcfClass[] TypeParams
		{
			get
			{
				if (this.mTypeParams == null)
				{
					return new SpcfClass[0];
				}

				// Returns a copy so callers cannot swap the stored type by writing into the
				// returned array.
				return (SpcfClass[]) this.mTypeParams.Clone();
			}

			set
			{
				SpcfParamValidator.CheckIsNotNullOrEmptyArray (value, "typeParams", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);

				if (this.mUnmodifiable)
				{
					throw new SpcfInvalidOperationException ("Cannot set type parameters in unmodifiable data list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
				}

				if (value.Length != 1)
				{
					throw new SpcfIllegalArgumentException ("Type parameters must have exactly one type", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
				}

				if (value[0] == null)
				{
					throw new SpcfArgumentNullException ("Type parameters has null type", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
				}

				// Setting the same type again is allowed and replaces the stored array; only a
				// different first type is rejected. For example, setting [A] and then [A]
				// succeeds, while setting [A] and then [B] throws.
				if (this.mTypeParams != null && !this.mTypeParams[0].Equals (value[0]))
				{
					throw new SpcfPropertyAlreadySetException ("Type Parameters");
				}

				this.mTypeParams = value;
			}
		}

		[Obsolete]
		public sealed override Type TypeOfT
		{
			get
			{
				if (this.mTypeParams == null)
				{
					return null;
				}

				// Safe to index 0 because the setter only stores arrays of length one.
				return mTypeParams[0].EncapsulatedType;
			}
		}

		public SpcfDataListImpl ()
		{
			this.mThirdParty = new List<T> ();
		}

		/// <summary>
		/// Chains to the parameterless constructor first so the backing list exists before the type
		/// parameters are validated.
		/// </summary>
		public SpcfDataListImpl (SpcfClass[] typeParams)
			: this ()
		{
			this.TypeParams = typeParams;
		}

		public SpcfDataListImpl (IList<T> thirdPartyList)
		{
			this.mThirdParty = thirdPartyList;
		}

		public IList<T> ToSpecific ()
		{
			// Refused once unmodifiable because the raw list would let callers change items
			// without these checks, the dirty flag or the change events.
			if (this.mUnmodifiable)
			{
				throw new SpcfInvalidOperationException ("Cannot get platform-specific list from unmodifiable data list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			return this.mThirdParty;
		}

		public object ToSpecificAsObject ()
		{
			return this.ToSpecific ();
		}

		public sealed override void RegisterCollectionChangedNotifier (ISpcfCollectionChangedNotifier notifier)
		{
			if (notifier == null)
			{
				// Rejecting null keeps IsNotifierSet meaningful; a later call replaces the earlier
				// notifier.
				throw new SpcfArgumentNullException ("Collection-changed Notifier", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			this.mNotifier = notifier;
		}

		public sealed override bool IsNotifierSet ()
		{
			return !(this.mNotifier == null);
		}

		public sealed override void EnableDirtyTracking ()
		{
			this.mTrackDirty = true;
		}

		public sealed override bool IsDirty ()
		{
			return this.mIsDirty;
		}

		public sealed override void ClearDirty ()
		{
			// Only clears the flag; the notifier is not called, and tracking stays enabled.
			this.mIsDirty = false;
		}

		/// <summary>
		/// Runs before the backing list changes in most mutators, so the notifier sees the list in
		/// its pre-change state; the RemoveAt paths call it after the removal instead. Because it
		/// runs before the change, the flag stays set even when the following list call throws.
		/// </summary>
		private void registerDirty ()
		{
			if (this.mTrackDirty)
			{
				this.mIsDirty = true;
				if (this.mNotifier != null)
				{
					this.mNotifier.OnCollectionChanged ();
				}
			}
		}

		/// <summary>
		/// Always returns true when it does not throw. The event index is the new last slot: adding
		/// to a list of 3 items raises ItemAdded with index 3.
		/// </summary>
		public sealed override bool Add (T obj)
		{
			if (this.mUnmodifiable)
			{
				throw new SpcfInvalidOperationException ("Cannot add to unmodifiable data list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			this.registerDirty ();
			this.mThirdParty.Add (obj);

			this.Notify (ListChangedType.ItemAdded, this.mThirdParty.Count - 1);
			return true;
		}

		public sealed override bool Remove (object obj)
		{
			if (this.mUnmodifiable)
			{
				throw new SpcfInvalidOperationException ("Cannot remove from unmodifiable data list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			// The cast to T throws an InvalidCastException for an object of another type, instead
			// of returning false.
			int index = this.mThirdParty.IndexOf ((T) obj);

			// A missing item leaves the list clean and raises no event.
			if (index < 0)
			{
				return false;
			}

			this.registerDirty ();
			this.mThirdParty.RemoveAt (index);

			this.Notify (ListChangedType.ItemDeleted, index);
			return true;
		}

		public sealed override void Clear ()
		{
			if (this.mUnmodifiable)
			{
				throw new SpcfInvalidOperationException ("Cannot remove from unmodifiable data list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			this.registerDirty ();
			this.mThirdParty.Clear ();

			// Reset carries index -1 because the whole list changed, not one position.
			this.Notify (ListChangedType.Reset, -1);
		}

		public sealed override bool Contains (object obj)
		{
			// As with Remove, an argument that is not a T throws on the cast rather than returning
			// false.
			return this.mThirdParty.Contains ((T) obj);
		}

		public sealed override int Size
		{
			get
			{
				return this.mThirdParty.Count;
			}
		}

		/// <summary>
		/// Converts the framework's out-of-range exception into the data-access index exception;
		/// the explicit interface indexers below pass the framework exception through unchanged.
		/// </summary>
		public sealed override T GetItem (int index)
		{
			try
			{
				return this.mThirdParty[index];
			}
			catch (ArgumentOutOfRangeException e)
			{
				throw new SpcfIndexOutOfBoundsException (e);
			}
		}

		public sealed override ISpcfIterator<T> Iterator
		{
			get
			{
				// Each call wraps a fresh enumerator of the backing list, so two iterators are
				// independent of each other.
				return new SpcfIteratorImpl<T> (this.mThirdParty.GetEnumerator ());
			}
		}

		public sealed override object ItemGet (int index)
		{
			try
			{
				return this.mThirdParty[index];
			}
			catch (ArgumentOutOfRangeException e)
			{
				throw new SpcfIndexOutOfBoundsException (e);
			}
		}

	  /// <summary>
	  /// Adapter that exposes a typed iterator as an iterator of object by forwarding each call;
	  /// removal and reset are not supported through it.
	  /// </summary>
	  private sealed class DataListObjectIterator : ISpcfIterator<object>
	  {
		private ISpcfIterator<T> mIterator;

		public DataListObjectIterator (ISpcfIterator<T> iterator)
		{
		  this.mIterator = iterator;
		}

		public bool HasNext ()
		{
		  return this.mIterator.HasNext ();
		}

		public object Next ()
		{
		  return this.mIterator.Next ();
		}

		public object Current
		{
		  get
		  {
			return this.mIterator.Current;
		  }
		}

		public bool MoveNext ()
		{
		  return this.mIterator.MoveNext ();
		}

		public void Dispose ()
		{
		  this.mIterator.Dispose ();
		}

		public void Remove ()
		{
		  throw new SpcfUnsupportedOperationException ("Cannot remove from iterator", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
		}

		public void Reset ()
		{
		  throw new SpcfUnsupportedOperationException ("Cannot reset iterator", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
		}
	  }

	  public sealed override ISpcfIterator<object> ObjectIterator
	  {
		get
		{
		  // Builds on the typed Iterator property, so each call starts a new pass over the backing
		  // list.
		  return new DataListObjectIterator (this.Iterator);
		}
	  }

#region IList<T> Members

		int IList<T>.IndexOf (T item)
		{
			return this.mThirdParty.IndexOf (item);
		}

		void IList<T>.Insert (int index, T item)
		{
			if (this.mUnmodifiable)
			{
				throw new SpcfInvalidOperationException ("Cannot insert at index into unmodifiable data list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			registerDirty ();
			this.mThirdParty.Insert (index, item);

			this.Notify (ListChangedType.ItemAdded, index);
		}

		void IList<T>.RemoveAt (int index)
		{
			if (this.mUnmodifiable)
			{
				throw new SpcfInvalidOperationException ("Cannot remove at index from unmodifiable data list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			// Unlike Insert, the removal happens before registerDirty, so an out-of-range index
			// throws before the list is marked dirty.
			this.mThirdParty.RemoveAt (index);
			registerDirty ();
			
			this.Notify (ListChangedType.ItemDeleted, index);
		}

		T IList<T>.this[int index]
		{
			get
			{
				return this.mThirdParty[index];
			}
			set
			{
				if (this.mUnmodifiable)
				{
					throw new SpcfInvalidOperationException ("Cannot insert at index into unmodifiable data list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
				}

				registerDirty ();
				// Replacing an item is reported as ItemChanged at the same index, not as a delete
				// followed by an add.
				this.mThirdParty[index] = value;
				
				this.Notify (ListChangedType.ItemChanged, index);
			}
		}

#endregion

#region ICollection<T> Members

		void ICollection<T>.Clear ()
		{
			if (this.mUnmodifiable)
			{
				throw new SpcfInvalidOperationException ("Cannot clear unmodifiable data list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			registerDirty ();
			this.mThirdParty.Clear ();
			
			this.Notify (ListChangedType.Reset, -1);
		}

		bool ICollection<T>.Contains (T item)
		{
			return this.mThirdParty.Contains (item);
		}

		void ICollection<T>.CopyTo (T[] array, int arrayIndex)
		{
			this.mThirdParty.CopyTo (array, arrayIndex);
		}

		int ICollection<T>.Count
		{
			get
			{
				return this.mThirdParty.Count;
			}
		}

		bool ICollection<T>.IsReadOnly
		{
			get
			{
				// Reports the unmodifiable flag, so binders see the list as read-only exactly when
				// the mutators would throw.
				return this.mUnmodifiable;
			}
		}

		void ICollection<T>.Add (T item)
		{
			if (this.mUnmodifiable)
			{
				throw new SpcfInvalidOperationException ("Cannot add to unmodifiable data list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			this.registerDirty ();
			this.mThirdParty.Add (item);

			// Mirrors the public Add, including the event index of Count - 1, but returns nothing
			// as ICollection<T> requires.
			this.Notify (ListChangedType.ItemAdded, this.mThirdParty.Count - 1);
		}

		bool ICollection<T>.Remove (T item)
		{
			if (this.mUnmodifiable)
			{
				throw new SpcfInvalidOperationException ("Cannot remove from unmodifiable data list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			int index = this.mThirdParty.IndexOf (item);

			if (index < 0)
			{
				return false;
			}

			this.registerDirty ();
			this.mThirdParty.RemoveAt (index);

			this.Notify (ListChangedType.ItemDeleted, index);
			return true;
		}

#endregion

#region IEnumerable<T> Members

		IEnumerator<T> IEnumerable<T>.GetEnumerator ()
		{
			// Enumerates the backing list directly, so a change made to the list during
			// enumeration is handled by the backing list's own enumerator.
			return this.mThirdParty.GetEnumerator ();
		}

#endregion

#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
		{
			return this.mThirdParty.GetEnumerator ();
		}

#endregion

#region IBindingList Members

		void IBindingList.AddIndex (PropertyDescriptor property)
		{
			throw new SpcfUnsupportedOperationException ("AddIndex is not supported", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
		}

		object IBindingList.AddNew ()
		{
			// AllowNew returns false, so binding clients are told not to call this.
			throw new SpcfUnsupportedOperationException ("AddNew is not supported", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
		}

		bool IBindingList.AllowEdit
		{
			get
			{
				// Editing and removal are allowed exactly as long as the list is modifiable.
				return !this.mUnmodifiable;
			}
		}

		bool IBindingList.AllowNew
		{
			get
			{
				return false;
			}
		}

		bool IBindingList.AllowRemove
		{
			get
			{
				return !this.mUnmodifiable;
			}
		}

		void IBindingList.ApplySort (PropertyDescriptor property, ListSortDirection direction)
		{
			throw new SpcfUnsupportedOperationException ("ApplySort is not supported", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
		}

		int IBindingList.Find (PropertyDescriptor property, object key)
		{
			throw new SpcfUnsupportedOperationException ("Find is not supported", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
		}

		bool IBindingList.IsSorted
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Backing delegate for ListChanged; Notify reads it once into a local before invoking it.
		/// </summary>
		private ListChangedEventHandler _listChangedDelegate;
		public event ListChangedEventHandler ListChanged
		{
			// Synchronized instance accessors lock on this object, which is also what SyncRoot
			// returns.
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			add { _listChangedDelegate += value; }
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			remove { _listChangedDelegate -= value; }
		}
		private void Notify (ListChangedType listChangedType, int index)
		{
			// Copying to a local means a handler removed between the null check and the call
			// cannot make the invocation hit null.
			ListChangedEventHandler handler = _listChangedDelegate;

			if (handler != null)
			{
				// Raised after the backing list has changed, so handlers see the new contents.
				handler (this, new ListChangedEventArgs (listChangedType, index));
			}
		}

		void IBindingList.RemoveIndex (PropertyDescriptor property)
		{
			throw new SpcfUnsupportedOperationException ("RemoveIndex is not supported", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
		}

		void IBindingList.RemoveSort ()
		{
			throw new SpcfUnsupportedOperationException ("RemoveSort is not supported", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
		}

		ListSortDirection IBindingList.SortDirection
		{
			get
			{
				throw new SpcfUnsupportedOperationException ("SortDirection is not supported", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}
		}

		PropertyDescriptor IBindingList.SortProperty
		{
			get
			{
				throw new SpcfUnsupportedOperationException ("SortProperty is not supported", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}
		}

		bool IBindingList.SupportsChangeNotification
		{
			get
			{
				// Tied to the unmodifiable flag rather than to whether anyone has subscribed to
				// ListChanged.
				return !this.mUnmodifiable;
			}
		}

		bool IBindingList.SupportsSearching
		{
			get
			{
				return false;
			}
		}

		bool IBindingList.SupportsSorting
		{
			get
			{
				return false;
			}
		}
#endregion

#region IList Members

		int System.Collections.IList.Add (object value)
		{
			// The type check runs before the unmodifiable check. `is T` is false for null, so null
			// is rejected here even when T is a reference type.
			if (!(value is T))
			{
				throw new SpcfIllegalArgumentException ("Type of object does not match type of list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			if (this.mUnmodifiable)
			{
				throw new SpcfInvalidOperationException ("Cannot add to unmodifiable data list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			registerDirty ();
			this.mThirdParty.Add ((T) value);

			int index = this.mThirdParty.Count - 1;
			this.Notify (ListChangedType.ItemAdded, index);
			// Returns the index where the item landed, which is the same index reported in the
			// ItemAdded event.
			return index;
		}

		bool System.Collections.IList.Contains (object value)
		{
			// Unlike the typed Contains, a value of another type (or null) returns false instead
			// of throwing.
			if (!(value is T))
			{
				return false;
			}

			return this.mThirdParty.Contains ((T) value);
		}

		int System.Collections.IList.IndexOf (object value)
		{
			if (!(value is T))
			{
				// -1 is the list convention for "not found"; it also covers null and values of
				// another type.
				return -1;
			}

			return this.mThirdParty.IndexOf ((T) value);
		}

		void System.Collections.IList.Insert (int index, object value)
		{
			if (!(value is T))
			{
				throw new SpcfIllegalArgumentException ("Type of object does not match type of list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			if (this.mUnmodifiable)
			{
				throw new SpcfInvalidOperationException ("Cannot insert into unmodifiable data list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			registerDirty ();
			this.mThirdParty.Insert (index, (T) value);

			this.Notify (ListChangedType.ItemAdded, index);
		}

		bool System.Collections.IList.IsFixedSize
		{
			get
			{
				return this.mUnmodifiable;
			}
		}

		bool System.Collections.IList.IsReadOnly
		{
			get
			{
				return this.mUnmodifiable;
			}
		}

		void System.Collections.IList.Remove (object value)
		{
			if (!(value is T))
			{
				throw new SpcfIllegalArgumentException ("Type of object does not match type of list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			if (this.mUnmodifiable)
			{
				throw new SpcfInvalidOperationException ("Cannot remove from unmodifiable data list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			int index = this.mThirdParty.IndexOf ((T) value);
			// A value that is not in the list is ignored silently, with no dirty mark and no
			// event.
			if (index >= 0)
			{
				registerDirty ();
				this.mThirdParty.RemoveAt (index);

				this.Notify (ListChangedType.ItemDeleted, index);
			}
		}

		void System.Collections.IList.RemoveAt (int index)
		{
			if (this.mUnmodifiable)
			{
				throw new SpcfInvalidOperationException ("Cannot remove from unmodifiable data list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			// As with the generic RemoveAt, the list is marked dirty only after the removal
			// succeeds.
			this.mThirdParty.RemoveAt (index);
			registerDirty ();

			this.Notify (ListChangedType.ItemDeleted, index);
		}

		void System.Collections.IList.Clear ()
		{
			if (this.mUnmodifiable)
			{
				throw new SpcfInvalidOperationException ("Cannot clear unmodifiable data list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}

			registerDirty ();
			this.mThirdParty.Clear ();

			this.Notify (ListChangedType.Reset, -1);
		}

		object System.Collections.IList.this[int index]
		{
			get
			{
				return this.mThirdParty[index];
			}
			set
			{
				if (!(value is T))
				{
					throw new SpcfIllegalArgumentException ("Type of object does not match type of list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
				}

				if (this.mUnmodifiable)
				{
					throw new SpcfInvalidOperationException ("Cannot insert into unmodifiable data list", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
				}

				registerDirty ();
				// The cast cannot fail here because the `is T` check above already rejected other
				// types.
				this.mThirdParty[index] = (T) value;

				this.Notify (ListChangedType.ItemChanged, index);
			}
		}

#endregion

#region ICollection Members

		int System.Collections.ICollection.Count
		{
			get
			{
				return this.mThirdParty.Count;
			}
		}

		/// <summary>
		/// Copies element by element with SetValue, so the target can be any array type that
		/// accepts T. For example, copying 2 items with index 5 fills slots 5 and 6.
		/// </summary>
		void System.Collections.ICollection.CopyTo (System.Array array, int index)
		{
			int arrayIndex = index;
			for (int i = 0; i < this.mThirdParty.Count; i++)
			{
				array.SetValue (this.mThirdParty[i], arrayIndex);
				arrayIndex++;
			}
		}

		bool System.Collections.ICollection.IsSynchronized
		{
			get
			{
				return false;
			}
		}

		object System.Collections.ICollection.SyncRoot
		{
			get
			{
				// Returns the list itself, the same object that the synchronized ListChanged
				// accessors lock on; nothing else in the class takes this lock.
				return this;
			}
		}
#endregion
	}
}
