/*
 * Wraps a .NET ISet<T> as the framework's data set. The wrapped set is a hash set by default, a
 * sorted set ordered by a framework comparator, or a caller's set that is kept as is and shared
 * with the caller. Add, Remove and Clear first refuse when the set has been made unmodifiable,
 * then call registerDirty for a real change. registerDirty records the change and fires the
 * registered notifier only after EnableDirtyTracking has been called. The type parameter can be
 * stored once, from the constructor or the property. ToSpecific hands out the wrapped set itself.
 */
using System;
using System.Collections.Generic;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Exception;

namespace Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.Collection
{
  public sealed class SpcfDataSetImpl<T> : SpcfDataSet<T>, ISpcfToSpecificAsObject
  {
    /// <summary>
    /// This is a one-way switch that nothing resets. It blocks Add, Remove, Clear, setting
    /// TypeParams and ToSpecific, but reading and iterating still work.
    /// </summary>
    private bool mUnmodifiable;
    private SpcfClass[] mTypeParams;
    private ISet<T> mThirdParty;
    /// <summary>
    /// This is optional and holds at most one notifier, which registerDirty calls on each recorded
    /// change.
    /// </summary>
    private ISpcfCollectionChangedNotifier mNotifier;
    /// <summary>
    /// mTrackDirty turns recording on for good. mIsDirty stays true from the first recorded change
    /// until ClearDirty is called.
    /// </summary>
    private bool mTrackDirty;
    private bool mIsDirty;

    public override void SetUnmodifiable()
    {
      mUnmodifiable = true;
    }

    public override bool IsUnmodifiable()
    {
      return mUnmodifiable;
    }

    public override SpcfClass[] TypeParams
    {
      get
      {
        // An unset value gives an empty array, and a set value comes back as a copy, so callers
        // cannot change the stored array through it.
        if (mTypeParams == null)
        {
          return new SpcfClass[0];
        }

        return (SpcfClass[]) mTypeParams.Clone();
      }

      set
      {
        // The checks run in this order: a null or empty array, the unmodifiable flag, more than
        // one entry, a null entry, then a type different from the one already stored. Passing an
        // equal type again is accepted and stores the new array.
        SpcfParamValidator.CheckIsNotNullOrEmptyArray(value, "typeParams", 0, 0,
                                                      SpcfArchitectureModuleEnum.DataAccess.Id);
        if (mUnmodifiable)
        {
          // can't set the value if the collection is unmodifiable
          throw new SpcfInvalidOperationException(
            "Cannot set type parameters in unmodifiable data set", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
        }

        if (value.Length != 1)
        {
          throw new SpcfIllegalArgumentException(
            "Type parameters must have exactly one type", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
        }

        if (value[0] == null)
        {
          throw new SpcfArgumentNullException(
            "Type parameters has null type", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
        }

        // make sure that it matches up with the type parameter already set, if any
        if (mTypeParams != null && !mTypeParams[0].Equals(value[0]))
        {
          throw new SpcfPropertyAlreadySetException("Type Parameters");
        }

        mTypeParams = value;
      }
    }

    [Obsolete]
    public override Type TypeOfT
    {
      // This is null until TypeParams is set; after that it is the type of its only entry.
      get
      {
        if (mTypeParams == null)
        {
          return null;
        }

        return mTypeParams[0].EncapsulatedType;
      }
    }

    public SpcfDataSetImpl()
    {
      mThirdParty = new HashSet<T>();
    }

    /// <summary>
    /// SortedSet also uses the comparator for equality. Two items it compares as zero count as one,
    /// and the second Add leaves the first item in place.
    /// </summary>
    public SpcfDataSetImpl(ISpcfComparator<T> comparator)
    {
      mThirdParty = new SortedSet<T>(Comparer<T>.Create(comparator.Compare));
    }

    /// <summary>
    /// The caller's set is kept rather than copied, so a change made through either side is seen by
    /// the other.
    /// </summary>
    public SpcfDataSetImpl(ISet<T> thirdPartySet)
    {
      mThirdParty = thirdPartySet;
    }

    /// <summary>
    /// This runs the TypeParams setter on a fresh hash set, so a bad array throws from the
    /// constructor.
    /// </summary>
    public SpcfDataSetImpl(SpcfClass[] typeParams)
      : this()
    {
      TypeParams = typeParams;
    }

    /// <summary>
    /// This gives the live wrapped set, and changes made on it skip the unmodifiable checks and
    /// dirty tracking. That is why it is refused once the set is unmodifiable.
    /// </summary>
    public ISet<T> ToSpecific()
    {
      if (mUnmodifiable)
      {
        // can't return the internal data structure if the collection is unmodifiable
        throw new SpcfInvalidOperationException(
          "Cannot get platform-specific set from unmodifiable data set", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
      }
      return mThirdParty;
    }

    public object ToSpecificAsObject()
    {
      return ToSpecific();
    }

    /// <summary>
    /// A later call replaces the earlier notifier.
    /// </summary>
    public sealed override void RegisterCollectionChangedNotifier(ISpcfCollectionChangedNotifier notifier)
    {
      if (notifier == null)
      {
        throw new SpcfArgumentNullException(
          "Collection-changed Notifier", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
      }

      mNotifier = notifier;
    }

    public sealed override bool IsNotifierSet()
    {
      return (mNotifier != null);
    }

    /// <summary>
    /// No call turns tracking off again; ClearDirty only resets the flag.
    /// </summary>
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
      mIsDirty = false;
    }

    /// <summary>
    /// This does nothing until EnableDirtyTracking has been called. After that, the notifier is
    /// called on every change, even when the set is already dirty.
    /// </summary>
    private void registerDirty()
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

    /// <summary>
    /// This always returns true. Only an item that was not yet present marks the set dirty and
    /// notifies.
    /// </summary>
    public override bool Add(T obj)
    {
      if (mUnmodifiable)
      {
        throw new SpcfInvalidOperationException(
          "Cannot add to unmodifiable data set", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
      }

      // if the set already holds the item, it keeps the one it has: the add "succeeded"
      if (mThirdParty.Add(obj))
      {
        registerDirty();
      }

      return true;
    }

    /// <summary>
    /// Contains runs first, so an object of another type gives false instead of failing the cast
    /// below. The change is recorded before the removal, so the notifier still sees the item in the
    /// set.
    /// </summary>
    public override bool Remove(object obj)
    {
      if (mUnmodifiable)
      {
        throw new SpcfInvalidOperationException(
          "Cannot remove from unmodifiable data set", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
      }

      if (!Contains(obj))
      {
        return false;
      }

      registerDirty();

      return mThirdParty.Remove((T) obj);
    }

    /// <summary>
    /// This records a change even when the set is already empty, and it notifies before the items
    /// are gone.
    /// </summary>
    public sealed override void Clear()
    {
      if (mUnmodifiable)
      {
        throw new SpcfInvalidOperationException(
          "Cannot clear unmodifiable data set", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
      }

      registerDirty();

      mThirdParty.Clear();
    }

    /// <summary>
    /// "null is T" is false, so null is never reported as present, and Remove(null) returns false.
    /// </summary>
    public override bool Contains(object obj)
    {
      // an item of another type is not in the set
      return (obj is T) && mThirdParty.Contains((T) obj);
    }

    public override int Size
    {
      get { return mThirdParty.Count; }
    }

    /// <summary>
    /// Each get builds a new iterator over the live set. Changing the set while it is being walked
    /// makes the .NET enumerator throw on its next move.
    /// </summary>
    public override ISpcfIterator<T> Iterator
    {
      get { return new SpcfDataIteratorImpl<T>(mThirdParty.GetEnumerator()); }
    }

    public override ISpcfIterator<object> ObjectIterator
    {
      get { return new SpcfDataIteratorImpl<object>(mThirdParty.GetEnumerator()); }
    }
  }
}
