/*
 * Implements a key/value data map over a non-generic IDictionary, which is a Hashtable unless the
 * caller supplies one. Add, Remove and Clear share one guard on the unmodifiable flag and then
 * call registerDirty, which sets the dirty flag and fires the registered notifier, but only after
 * EnableDirtyTracking has been called. Reads cast the stored objects back to K and V. Two nested
 * iterators walk the dictionary's entries and wrap each one as either a typed pair or an object
 * pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Exception;

namespace Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.Collection
{
  public sealed class SpcfDataMapImpl<K, V> : SpcfDataMap<K, V>, ISpcfToSpecificAsObject
  {
    /// <summary>
    /// Once true, nothing here sets it back to false; every mutator, the TypeParams setter and
    /// ToSpecific throw while it is set.
    /// </summary>
    private bool mUnmodifiable;
    /// <summary>
    /// Null until TypeParams is set; once set, index 0 holds the key type and index 1 the value
    /// type.
    /// </summary>
    private SpcfClass[] mTypeParams;
    /// <summary>
    /// Backing store for every entry; reads cast its objects to K and V, so an entry of another
    /// type put in through ToSpecific throws InvalidCastException when read.
    /// </summary>
    private IDictionary mThirdParty;
    private ISpcfCollectionChangedNotifier mNotifier;
    /// <summary>
    /// The dirty flag and the notifier only react while this is true; nothing here turns it back
    /// off.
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
        // An unset list reads as an empty array; otherwise a copy is returned so callers cannot
        // change the stored types.
        if (mTypeParams == null)
        {
          return new SpcfClass[0];
        }

        return (SpcfClass[]) mTypeParams.Clone();
      }

      set
      {
        SpcfParamValidator.CheckIsNotNullOrEmptyArray(value, "typeParams", 0, 0,
                                                      SpcfArchitectureModuleEnum.DataAccess.Id);
        if (mUnmodifiable)
        {
          // can't set the value if the collection is unmodifiable
          throw new SpcfInvalidOperationException(
            "Cannot set type parameters in unmodifiable data map", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
        }

        if (value.Length != 2)
        {
          throw new SpcfIllegalArgumentException(
            "Type parameters must have exactly two types", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
        }

        if (value[0] == null)
        {
          throw new SpcfArgumentNullException(
            "Type parameters has null key type", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
        }

        if (value[1] == null)
        {
          throw new SpcfArgumentNullException(
            "Type parameters has null value type", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
        }

        // make sure that they match up with the type parameters already set, if any
        if (mTypeParams != null)
        {
          // A second set passes only with the same two types; re-setting {string,int} after
          // {string,int} passes, but {string,long} throws.
          if (!mTypeParams[0].Equals(value[0]))
          {
            throw new SpcfPropertyAlreadySetException("Type Parameters");
          }

          if (!mTypeParams[1].Equals(value[1]))
          {
            throw new SpcfPropertyAlreadySetException("Type Parameters");
          }
        }

        mTypeParams = value;
      }
    }

    /// <summary>
    /// Null until TypeParams has been set.
    /// </summary>
    [Obsolete]
    public override Type TypeOfTKey
    {
      get
      {
        if (mTypeParams == null)
        {
          return null;
        }

        return mTypeParams[0].EncapsulatedType;
      }
    }

    [Obsolete]
    public override Type TypeOfTVal
    {
      get
      {
        if (mTypeParams == null)
        {
          return null;
        }

        return mTypeParams[1].EncapsulatedType;
      }
    }

    /// <summary>
    /// Starts with an empty Hashtable and no type parameters.
    /// </summary>
    public SpcfDataMapImpl()
    {
      mThirdParty = new Hashtable();
    }

    /// <summary>
    /// Keeps a reference to the given dictionary as the backing store, so changes made through
    /// either view are seen by the other.
    /// </summary>
    public SpcfDataMapImpl(IDictionary thirdPartyMap)
    {
      mThirdParty = thirdPartyMap;
    }

    /// <summary>
    /// Goes through the TypeParams setter, so the array is checked for length two and for non-null
    /// entries.
    /// </summary>
    public SpcfDataMapImpl(SpcfClass[] typeParams)
      : this()
    {
      TypeParams = typeParams;
    }

    /// <summary>
    /// Hands out the live backing dictionary; this is blocked once unmodifiable, because writes to
    /// it would skip the unmodifiable check and dirty tracking.
    /// </summary>
    public IDictionary ToSpecific()
    {
      if (mUnmodifiable)
      {
        // can't return the internal data structure if the collection is unmodifiable
        throw new SpcfInvalidOperationException(
          "Cannot get platform-specific map from unmodifiable data map", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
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
        throw new SpcfArgumentNullException(
          "Collection-changed Notifier", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
      }

      mNotifier = notifier;
    }

    public sealed override bool IsNotifierSet()
    {
      return (mNotifier != null);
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
      mIsDirty = false;
    }

    /// <summary>
    /// Called before each mutation; does nothing unless EnableDirtyTracking was called, so a
    /// notifier registered without tracking never fires.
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
    /// Returns the value the key held before, or default(V) when the key was absent or mapped to
    /// null, since the Hashtable indexer yields null for a missing key; dirty is flagged before the
    /// write happens.
    /// </summary>
    public override V Add(K key, V value)
    {
      SpcfParamValidator.CheckIsNotNull(key, "key");
      if (mUnmodifiable)
      {
        // can't set the value if the collection is unmodifiable
        throw new SpcfInvalidOperationException(
          "Cannot add to unmodifiable data map.", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
      }

      registerDirty();

      object oldVal = mThirdParty[key];
      mThirdParty[key] = value;

      if (oldVal != null)
      {
        return (V) oldVal;
      }

      return default(V);
    }

    /// <summary>
    /// Returns the removed value, or default(V) when the key was absent; the map is marked dirty
    /// even if the key was not present.
    /// </summary>
    public override V Remove(K key)
    {
      SpcfParamValidator.CheckIsNotNull(key, "key");
      if (mUnmodifiable)
      {
        // can't remove if the collection is unmodifiable
        throw new SpcfInvalidOperationException(
          "Cannot remove from unmodifiable data map", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
      }

      registerDirty();

      object val = mThirdParty[key];
      mThirdParty.Remove(key);

      if (val != null)
      {
        return (V) val;
      }

      return default(V);
    }

    /// <summary>
    /// Marks the map dirty even when it is already empty.
    /// </summary>
    public sealed override void Clear()
    {
      if (mUnmodifiable)
      {
        // can't clear if the collection is unmodifiable
        throw new SpcfInvalidOperationException(
          "Cannot remove from unmodifiable data map", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
      }

      registerDirty();

      mThirdParty.Clear();
    }

    /// <summary>
    /// A missing key and a null value both give default(V); with V as int, an absent key returns 0,
    /// so ContainsKey is needed to tell the two apart.
    /// </summary>
    public override V GetItem(K key)
    {
      SpcfParamValidator.CheckIsNotNull(key, "key");

      object val = mThirdParty[key];
      if (val != null)
      {
        return (V) val;
      }

      return default(V);
    }

    public override int Size
    {
      get { return mThirdParty.Count; }
    }

    /// <summary>
    /// Unlike the other key methods, the argument is not checked for null here; it is passed
    /// straight to IDictionary.Contains.
    /// </summary>
    public override bool ContainsKey(object obj)
    {
      return mThirdParty.Contains(obj);
    }

    /// <summary>
    /// Each access builds a fresh iterator over a new enumerator of the backing dictionary.
    /// </summary>
    public override ISpcfIterator<SpcfPair<K, V>> Iterator
    {
      get { return new DataMapIterator(mThirdParty.GetEnumerator()); }
    }

    public override ISpcfIterator<SpcfPair<object, object>> ObjectIterator
    {
      get { return new DataMapObjectIterator(mThirdParty.GetEnumerator()); }
    }

    /// <summary>
    /// Adapts the dictionary enumerator to typed pairs; HasNext, Next and MoveNext all go through
    /// SpcfDataIteratorImpl, and removal and reset are not supported.
    /// </summary>
    private sealed class DataMapIterator : ISpcfIterator<SpcfPair<K, V>>
    {
      private SpcfDataIteratorImpl<DictionaryEntry> mIterator;

      public DataMapIterator(IDictionaryEnumerator iterator)
      {
        mIterator = new SpcfDataIteratorImpl<DictionaryEntry>(iterator);
      }

      public bool HasNext()
      {
        return mIterator.HasNext();
      }

      /// <summary>
      /// Builds a new pair on each call; the key is cast to K, and a null value leaves ValueItem
      /// unset rather than unboxing null to V, which would throw for a value-type V.
      /// </summary>
      public SpcfPair<K, V> Next()
      {
        DictionaryEntry item = mIterator.Next();

        var retVal = new SpcfPair<K, V>();
        retVal.KeyItem = (K) item.Key;
        if (item.Value != null)
        {
          retVal.ValueItem = (V) item.Value;
        }
        return retVal;
      }

      public SpcfPair<K, V> Current
      {
        get
        {
          DictionaryEntry item = mIterator.Current;

          var retVal = new SpcfPair<K, V>();
          retVal.KeyItem = (K) item.Key;
          if (item.Value != null)
          {
            retVal.ValueItem = (V) item.Value;
          }
          return retVal;
        }
      }

      /// <summary>
      /// The non-generic view returns the same typed pair, boxed as object.
      /// </summary>
      object System.Collections.IEnumerator.Current
      {
        get
        {
          DictionaryEntry item = mIterator.Current;

          var retVal = new SpcfPair<K, V>();
          retVal.KeyItem = (K) item.Key;
          if (item.Value != null)
          {
            retVal.ValueItem = (V) item.Value;
          }
          return retVal;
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

      /// <summary>
      /// Entries cannot be removed while iterating; removal goes through the map's own Remove.
      /// </summary>
      public void Remove()
      {
        throw new SpcfUnsupportedOperationException(
          "Cannot remove from iterator", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
      }

      public void Reset()
      {
        throw new SpcfUnsupportedOperationException(
          "Cannot reset iterator", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
      }
    }

    /// <summary>
    /// Same walk as DataMapIterator, but keys and values are yielded uncast, so it works without
    /// knowing K and V.
    /// </summary>
    private sealed class DataMapObjectIterator : ISpcfIterator<SpcfPair<Object, Object>>
    {
      private SpcfDataIteratorImpl<DictionaryEntry> mIterator;

      public DataMapObjectIterator(IDictionaryEnumerator iterator)
      {
        mIterator = new SpcfDataIteratorImpl<DictionaryEntry>(iterator);
      }

      public bool HasNext()
      {
        return mIterator.HasNext();
      }

      public SpcfPair<object, object> Next()
      {
        DictionaryEntry item = mIterator.Next();

        var retVal = new SpcfPair<object, object>();
        retVal.KeyItem = item.Key;
        if (item.Value != null)
        {
          retVal.ValueItem = item.Value;
        }
        return retVal;
      }

      public SpcfPair<object, object> Current
      {
        get
        {
          DictionaryEntry item = mIterator.Current;

          var retVal = new SpcfPair<object, object>();
          retVal.KeyItem = item.Key;
          if (item.Value != null)
          {
            retVal.ValueItem = item.Value;
          }
          return retVal;
        }
      }

      object System.Collections.IEnumerator.Current
      {
        get
        {
          DictionaryEntry item = mIterator.Current;

          var retVal = new SpcfPair<object, object>();
          retVal.KeyItem = item.Key;
          if (item.Value != null)
          {
            retVal.ValueItem = item.Value;
          }
          return retVal;
        }
      }

      public bool MoveNext()
      {
        return mIterator.MoveNext();
      }

      /// <summary>
      /// Only drops the reference to the wrapped iterator rather than disposing it.
      /// </summary>
      public void Dispose()
      {
        mIterator = null;
      }

      public void Remove()
      {
        throw new SpcfUnsupportedOperationException(
          "Cannot remove from iterator", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
      }

      public void Reset()
      {
        throw new SpcfUnsupportedOperationException(
          "Cannot reset iterator", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
      }
    }
  }
}
