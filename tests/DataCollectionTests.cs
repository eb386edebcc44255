/*
 * Exercises the list, map, set and tagged-value collections made by their factories, checking
 * order, lookup, removal, binding-list change events, unmodifiable mode, dirty tracking and type
 * parameters. Each test builds a fresh collection through a factory. Some tests cast it to its
 * implementation class to add tagged values or reach implementation members, then go back to the
 * interface for tag operations. Iterators are read back into lists with Items.Of so they can be
 * compared with expected arrays. The two private helpers supply a notifier that counts its calls
 * and a comparator that reverses ordinal order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Exception;
using Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.Collection;
using Xunit;

namespace Intuit.Spc.Foundations.Subsystem.DataAccessUtil.Tests
{
    public class DataCollectionTests
    {
        /// <summary>
        /// Counts OnCollectionChanged calls so the dirty-tracking test can tell exactly which
        /// changes raised a notification.
        /// </summary>
        private sealed class CountingNotifier : ISpcfCollectionChangedNotifier
        {
            public int Calls;

            public void OnCollectionChanged()
            {
                Calls++;
            }
        }

        /// <summary>
        /// Swaps the operands of an ordinal compare, so a set built with it sorts descending:
        /// Compare("a", "b") returns CompareOrdinal("b", "a"), which is positive, so "b" comes
        /// before "a".
        /// </summary>
        private sealed class ReverseComparator : ISpcfComparator<string>
        {
            public int Compare(string lhs, string rhs)
            {
                return string.CompareOrdinal(rhs, lhs);
            }
        }

        [Fact]
        public void ListMadeByItsFactoryKeepsItsItemsInOrder()
        {
            ISpcfDataList<string> list = SpcfDataListFactory.CreateInstance<string>();
            list.Add("a");
            list.Add("b");
            list.Add("c");

            // After three adds, index 1 holds the second item added, showing the list keeps
            // insertion order.
            Assert.Equal(3, list.Size);
            Assert.Equal("b", list.GetItem(1));
            Assert.True(list.Contains("c"));
            Assert.Equal(new[] { "a", "b", "c" }, Items.Of(list.Iterator));
            // Enumerating the list as a plain IEnumerable must give the same order as its own
            // iterator.
            Assert.Equal(new[] { "a", "b", "c" }, (IEnumerable<string>)list);
            Assert.True(list.Remove("a"));
            Assert.False(list.Remove("x"));
            // Removing "a" shifts the later items down, so position 1 now holds "c" where it held
            // "b" before.
            Assert.Equal("c", list.ItemGet(1));
            // Only two items remain, so index 2 is one past the end and must throw the
            // collection's out-of-bounds exception.
            Assert.Throws<SpcfIndexOutOfBoundsException>(() => list.GetItem(2));
        }

        [Fact]
        public void ListBoundAsBindingListReportsEachChange()
        {
            // The factory's list also implements IBindingList, so the non-generic binding API and
            // its ListChanged event work on it.
            IBindingList list = (IBindingList)SpcfDataListFactory.CreateInstance<string>();
            List<ListChangedEventArgs> changes = new List<ListChangedEventArgs>();
            list.ListChanged += (sender, e) => changes.Add(e);

            list.Add("a");
            // IBindingList.Add returns the index of the new item: "a" sits at 0, so "b" lands at
            // 1.
            Assert.Equal(1, list.Add("b"));
            list.Remove("a");

            Assert.Equal(new[] { ListChangedType.ItemAdded, ListChangedType.ItemAdded, ListChangedType.ItemDeleted },
                changes.ConvertAll(e => e.ListChangedType));
            // NewIndex for each event: the adds report 0 and 1, and removing "a" reports its
            // former index 0.
            Assert.Equal(new[] { 0, 1, 0 }, changes.ConvertAll(e => e.NewIndex));
            // The non-generic Add takes any object, but an int put into a string list is refused
            // with an illegal-argument exception.
            Assert.Throws<SpcfIllegalArgumentException>(() => list.Add(42));
        }

        [Fact]
        public void MapMadeByItsFactoryReplacesAndRemovesByKey()
        {
            ISpcfDataMap<string, string> map = SpcfDataMapFactory.CreateInstance<string, string>();

            // Add returns the value the key held before, so new keys give null and replacing k1
            // gives back "v1".
            Assert.Null(map.Add("k1", "v1"));
            Assert.Null(map.Add("k2", "v2"));
            Assert.Equal("v1", map.Add("k1", "v1b"));
            Assert.Equal("v1b", map.GetItem("k1"));
            Assert.True(map.ContainsKey("k2"));
            // Replacing a value adds no entry, so there are still only two keys.
            Assert.Equal(2, map.Size);

            Dictionary<string, string> pairs = new Dictionary<string, string>();
            // The map's iterator yields key/value pairs; they are gathered into a Dictionary so
            // the check does not depend on iteration order.
            foreach (SpcfPair<string, string> pair in Items.Of(map.Iterator))
            {
                pairs.Add(pair.KeyItem, pair.ValueItem);
            }
            Assert.Equal(new Dictionary<string, string> { { "k1", "v1b" }, { "k2", "v2" } }, pairs);

            // Remove returns the value it took out, and null once the key is gone.
            Assert.Equal("v2", map.Remove("k2"));
            Assert.False(map.ContainsKey("k2"));
            Assert.Null(map.Remove("k2"));
            Assert.Throws<SpcfArgumentNullException>(() => map.Add(null, "v"));

            ISpcfDataMap<string, int> counts = SpcfDataMapFactory.CreateInstance<string, int>();
            // For a map with int values, a missing key gives default(int), which is 0, rather than
            // throwing.
            Assert.Equal(0, counts.GetItem("k"));
        }

        [Fact]
        public void SetMadeByItsFactoryKeepsOneOfEachItem()
        {
            ISpcfDataSet<string> set = SpcfDataSetFactory.CreateInstance<string>();
            set.Add("a");
            set.Add("b");
            // Adding "a" a second time leaves the set unchanged, so the size stays 2.
            set.Add("a");

            Assert.Equal(2, set.Size);
            Assert.True(set.Contains("a"));
            // Contains takes any object; an int never matches a string item, so it returns false
            // without throwing.
            Assert.False(set.Contains(1));
            List<string> items = Items.Of(set.Iterator);
            // The test fixes no iteration order for this set, so the items are sorted ordinally
            // before they are compared.
            items.Sort(string.CompareOrdinal);
            Assert.Equal(new[] { "a", "b" }, items);
            Assert.True(set.Remove("a"));
            Assert.False(set.Remove("a"));
            Assert.False(set.Contains("a"));
        }

        [Fact]
        public void SetMadeWithAComparatorIteratesInItsOrder()
        {
            // With the reversing comparator the set keeps its items in descending order, whatever
            // order they were added in.
            ISpcfDataSet<string> set = SpcfDataSetFactory.CreateInstance<string>(new ReverseComparator());
            set.Add("b");
            set.Add("c");
            set.Add("a");
            // The duplicate "c" is dropped, so only three items come back.
            set.Add("c");

            Assert.Equal(new[] { "c", "b", "a" }, Items.Of(set.Iterator));
            // ObjectIterator yields the same sequence, typed as object.
            Assert.Equal(new object[] { "c", "b", "a" }, Items.Of(set.ObjectIterator));
        }

        [Fact]
        public void TaggedValueSetFindsValuesByTagIgnoringCase()
        {
            ISpcfTaggedValueDataSet<string> set = SpcfTaggedValueDataSetFactory.CreateInstance<string>();
            SpcfTaggedValueDataSetImpl<string> impl = (SpcfTaggedValueDataSetImpl<string>)set;
            impl.Add(new SpcfTaggedValue<string>("555-1234"));
            impl.Add(new SpcfTaggedValue<string>("555-9876"));

            set.AddTag("555-1234", "Home");
            set.AddTag("555-9876", "Work");
            // Default must name a value already stored in the set.
            set.Default = "555-9876";

            // Tag lookup ignores case: "home" finds the value tagged "Home", and "WORK" counts as
            // used.
            Assert.Equal("555-1234", set.GetValue("home"));
            Assert.True(set.IsTagUsed("WORK"));
            Assert.False(set.IsTagUsed("Mobile"));
            // An unused tag yields null rather than throwing.
            Assert.Null(set.GetValue("Mobile"));
            Assert.Equal("555-9876", set.Default);
            Assert.Equal(2, set.Size);

            // RemoveTag returns true when the value carried that tag; afterwards the tag is
            // reported as unused.
            Assert.True(set.RemoveTag("555-1234", "Home"));
            Assert.False(set.IsTagUsed("Home"));
        }

        [Fact]
        public void TaggedValueListFindsEveryValueOfATag()
        {
            // The list factory takes the value type and the tagged-value element type as separate
            // type arguments.
            ISpcfTaggedValueDataList<string> list = SpcfTaggedValueDataListFactory.CreateInstance<string, SpcfTaggedValue<string>>();
            SpcfTaggedValueDataListImpl<string, SpcfTaggedValue<string>> impl = (SpcfTaggedValueDataListImpl<string, SpcfTaggedValue<string>>)list;
            impl.Add(new SpcfTaggedValue<string>("a@home"));
            impl.Add(new SpcfTaggedValue<string>("b@work"));
            impl.Add(new SpcfTaggedValue<string>("c@home"));

            list.AddTag("a@home", "Home");
            list.AddTag("c@home", "Home");
            list.AddTag("b@work", "Work");
            list.Default = "b@work";

            // Unlike the set, a list lets several values share one tag; GetValue returns the first
            // of them in list order.
            Assert.Equal("a@home", list.GetValue("Home"));
            // GetAllValues returns every value carrying the tag, in list order.
            Assert.Equal(new[] { "a@home", "c@home" }, Items.Of(list.GetAllValues("Home").Iterator));
            Assert.True(list.IsTagUsed("Work"));
            Assert.Equal("c@home", list.ItemGet(2));
            Assert.Equal("b@work", list.Default);

            Assert.True(list.RemoveTag("a@home", "Home"));
            // After "a@home" loses its tag, only "c@home" still carries Home.
            Assert.Equal(new[] { "c@home" }, Items.Of(list.GetAllValues("Home").Iterator));

            ISpcfTaggedValueDataList<int> numbers = SpcfTaggedValueDataListFactory.CreateInstance<int, SpcfTaggedValue<int>>();
            ((SpcfTaggedValueDataListImpl<int, SpcfTaggedValue<int>>)numbers).Add(new SpcfTaggedValue<int>(7));
            // A list of ints that has no tags reports Home as unused.
            Assert.False(numbers.IsTagUsed("Home"));
        }

        [Fact]
        public void TaggedValueListBoundAsBindingListReportsEachChange()
        {
            // Both the implementation's own Add and Remove and the ICollection members are used
            // below, and each of them must raise ListChanged.
            SpcfTaggedValueDataListImpl<string, SpcfTaggedValue<string>> list = (SpcfTaggedValueDataListImpl<string, SpcfTaggedValue<string>>)SpcfTaggedValueDataListFactory.CreateInstance<string, SpcfTaggedValue<string>>();
            ICollection<SpcfTaggedValue<string>> collection = list;
            List<ListChangedEventArgs> changes = new List<ListChangedEventArgs>();
            list.ListChanged += (sender, e) => changes.Add(e);
            // Dirty tracking is on so that the IsDirty check below can show that failed removals
            // leave the flag clear.
            list.EnableDirtyTracking();
            SpcfTaggedValue<string> a = new SpcfTaggedValue<string>("a");
            SpcfTaggedValue<string> b = new SpcfTaggedValue<string>("b");

            list.Add(a);
            collection.Add(b);
            Assert.True(list.Remove(a));
            Assert.True(collection.Remove(b));
            // The flag is cleared after the two successful removals; the failed removals that
            // follow must neither set it nor raise events.
            list.ClearDirty();
            Assert.False(list.Remove(a));
            Assert.False(collection.Remove(b));
            Assert.False(list.IsDirty());
            // Clearing an already empty list still raises one Reset event.
            list.Clear();

            Assert.Equal(new[] { ListChangedType.ItemAdded, ListChangedType.ItemAdded, ListChangedType.ItemDeleted, ListChangedType.ItemDeleted, ListChangedType.Reset },
                changes.ConvertAll(e => e.ListChangedType));
            // Expected NewIndex values: a added at 0, b at 1, a removed from 0, b (by then at 0)
            // removed from 0, and -1 for Reset, which names no position.
            Assert.Equal(new[] { 0, 1, 0, 0, -1 }, changes.ConvertAll(e => e.NewIndex));
        }

        [Fact]
        public void TaggedValueCollectionsRefuseATagOnAnUnknownValue()
        {
            ISpcfTaggedValueDataSet<string> set = SpcfTaggedValueDataSetFactory.CreateInstance<string>();
            ((SpcfTaggedValueDataSetImpl<string>)set).Add(new SpcfTaggedValue<string>("a"));
            set.AddTag("a", "Home");
            ((SpcfTaggedValueDataSetImpl<string>)set).Add(new SpcfTaggedValue<string>("b"));

            // a set gives each tag to one value only
            Assert.Throws<SpcfIllegalArgumentException>(() => set.AddTag("b", "HOME"));
            // Tagging, untagging or making default a value that is not in the collection is
            // refused.
            Assert.Throws<SpcfIllegalArgumentException>(() => set.AddTag("x", "Work"));
            Assert.Throws<SpcfIllegalArgumentException>(() => set.RemoveTag("x", "Home"));
            Assert.Throws<SpcfIllegalArgumentException>(() => set.Default = "x");

            ISpcfTaggedValueDataList<string> list = SpcfTaggedValueDataListFactory.CreateInstance<string, SpcfTaggedValue<string>>();
            // The same holds for an empty list: there is no value to carry a tag or serve as the
            // default.
            Assert.Throws<SpcfIllegalArgumentException>(() => list.AddTag("x", "Home"));
            Assert.Throws<SpcfIllegalArgumentException>(() => list.Default = "x");
        }

        [Fact]
        public void UnmodifiableCollectionsRefuseChangesButStillAnswer()
        {
            ISpcfDataList<string> list = SpcfDataListFactory.CreateInstance<string>();
            list.Add("a");
            // After SetUnmodifiable, each change tried below throws an invalid-operation
            // exception, while reads still answer.
            list.SetUnmodifiable();
            Assert.Throws<SpcfInvalidOperationException>(() => list.Add("b"));
            Assert.Throws<SpcfInvalidOperationException>(() => list.Remove("a"));
            // The implementation's ToSpecific is refused too once the list is unmodifiable.
            Assert.Throws<SpcfInvalidOperationException>(() => ((SpcfDataListImpl<string>)list).ToSpecific());
            Assert.True(list.Contains("a"));

            ISpcfDataMap<string, int> map = SpcfDataMapFactory.CreateInstance<string, int>();
            map.SetUnmodifiable();
            Assert.Throws<SpcfInvalidOperationException>(() => map.Add("k", 1));
            // Clear is refused even though the map is empty.
            Assert.Throws<SpcfInvalidOperationException>(() => map.Clear());

            ISpcfDataSet<string> set = SpcfDataSetFactory.CreateInstance<string>();
            set.Add("a");
            set.SetUnmodifiable();
            Assert.Throws<SpcfInvalidOperationException>(() => set.Add("b"));
            Assert.Throws<SpcfInvalidOperationException>(() => set.Remove("a"));
            Assert.True(set.Contains("a"));

            ISpcfTaggedValueDataSet<string> taggedSet = SpcfTaggedValueDataSetFactory.CreateInstance<string>();
            ((SpcfTaggedValueDataSetImpl<string>)taggedSet).Add(new SpcfTaggedValue<string>("a"));
            taggedSet.AddTag("a", "Home");
            taggedSet.SetUnmodifiable();
            // Adding a tag counts as a change and is refused, while tag queries keep working.
            Assert.Throws<SpcfInvalidOperationException>(() => taggedSet.AddTag("a", "Work"));
            Assert.True(taggedSet.IsTagUsed("Home"));
            Assert.Equal("a", taggedSet.GetValue("Home"));

            ISpcfTaggedValueDataList<string> taggedList = SpcfTaggedValueDataListFactory.CreateInstance<string, SpcfTaggedValue<string>>();
            taggedList.SetUnmodifiable();
            Assert.Throws<SpcfInvalidOperationException>(() => taggedList.Clear());
        }

        [Fact]
        public void DirtyTrackingMarksChangesAndCallsTheNotifier()
        {
            CountingNotifier notifier = new CountingNotifier();
            ISpcfDataList<string> list = SpcfDataListFactory.CreateInstance<string>();
            // The notifier is registered before tracking starts, to show that registering alone
            // does not cause calls.
            list.RegisterCollectionChangedNotifier(notifier);
            list.Add("a");
            // Without EnableDirtyTracking, the add neither marks the list dirty nor calls the
            // notifier.
            Assert.False(list.IsDirty());
            Assert.Equal(0, notifier.Calls);

            list.EnableDirtyTracking();
            list.Add("b");
            Assert.True(list.IsDirty());
            // Once tracking is on, one change gives exactly one notifier call.
            Assert.Equal(1, notifier.Calls);
            list.ClearDirty();
            list.Remove("x");
            // A removal that finds nothing is not a change, so the flag stays clear.
            Assert.False(list.IsDirty());

            ISpcfDataSet<string> set = SpcfDataSetFactory.CreateInstance<string>();
            set.EnableDirtyTracking();
            // The same notifier is shared, so its count continues from the list's one call; here
            // tracking is enabled before registering.
            set.RegisterCollectionChangedNotifier(notifier);
            set.Add("a");
            Assert.True(set.IsDirty());
            set.ClearDirty();
            Assert.False(set.Remove("x"));
            Assert.False(set.IsDirty());
            // One call came from the list's add and one from the set's add; the failed remove
            // added none.
            Assert.Equal(2, notifier.Calls);

            ISpcfDataMap<string, string> map = SpcfDataMapFactory.CreateInstance<string, string>();
            map.EnableDirtyTracking();
            map.Add("k", "v");
            Assert.True(map.IsDirty());
            // Registering a null notifier is refused.
            Assert.Throws<SpcfArgumentNullException>(() => map.RegisterCollectionChangedNotifier(null));

            ISpcfTaggedValueDataSet<string> taggedSet = SpcfTaggedValueDataSetFactory.CreateInstance<string>();
            ((SpcfTaggedValueDataSetImpl<string>)taggedSet).Add(new SpcfTaggedValue<string>("a"));
            taggedSet.EnableDirtyTracking();
            // Setting Default counts as a change for dirty tracking, in both the tagged set and
            // the tagged list.
            taggedSet.Default = "a";
            Assert.True(taggedSet.IsDirty());

            ISpcfTaggedValueDataList<string> taggedList = SpcfTaggedValueDataListFactory.CreateInstance<string, SpcfTaggedValue<string>>();
            ((SpcfTaggedValueDataListImpl<string, SpcfTaggedValue<string>>)taggedList).Add(new SpcfTaggedValue<string>("a"));
            taggedList.EnableDirtyTracking();
            taggedList.Default = "a";
            Assert.True(taggedList.IsDirty());
        }

        [Fact]
        public void TypeParametersAreSetOnceWithTheRightCount()
        {
            // Passing typeof(string) to the factory fills TypeParams with a single entry that
            // wraps that type.
            ISpcfDataList<string> list = SpcfDataListFactory.CreateInstance<string>(typeof(string));
            Assert.Equal(typeof(string), list.TypeParams[0].EncapsulatedType);
            // Assigning the same single type again is accepted; only a different type is refused
            // as already set.
            list.TypeParams = new[] { SpcfClass.CreateInstance(typeof(string)) };
            Assert.Throws<SpcfPropertyAlreadySetException>(() => list.TypeParams = new[] { SpcfClass.CreateInstance(typeof(int)) });
            // The count is checked: two entries give an illegal-argument error rather than the
            // already-set error.
            Assert.Throws<SpcfIllegalArgumentException>(() => list.TypeParams = new[] { SpcfClass.CreateInstance(typeof(string)), SpcfClass.CreateInstance(typeof(int)) });

            ISpcfDataMap<string, int> map = SpcfDataMapFactory.CreateInstance<string, int>(typeof(string), typeof(int));
            // A map holds two type parameters, key first and then value.
            Assert.Equal(typeof(int), map.TypeParams[1].EncapsulatedType);
            // A map refuses to be created with only one type parameter.
            Assert.Throws<SpcfIllegalArgumentException>(() => SpcfDataMapFactory.CreateInstance<string, int>(new[] { SpcfClass.CreateInstance(typeof(string)) }));
            // Changing the value type from int to long after it has been set is refused.
            Assert.Throws<SpcfPropertyAlreadySetException>(() => map.TypeParams = new[] { SpcfClass.CreateInstance(typeof(string)), SpcfClass.CreateInstance(typeof(long)) });

            ISpcfDataSet<string> set = SpcfDataSetFactory.CreateInstance<string>(typeof(string));
            Assert.Throws<SpcfPropertyAlreadySetException>(() => set.TypeParams = new[] { SpcfClass.CreateInstance(typeof(int)) });
            set.SetUnmodifiable();
            // On an unmodifiable set, assigning TypeParams is an invalid operation, even when the
            // type matches.
            Assert.Throws<SpcfInvalidOperationException>(() => set.TypeParams = new[] { SpcfClass.CreateInstance(typeof(string)) });

            ISpcfTaggedValueDataList<string> taggedList = SpcfTaggedValueDataListFactory.CreateInstance<string, SpcfTaggedValue<string>>(typeof(string));
            Assert.Throws<SpcfPropertyAlreadySetException>(() => taggedList.TypeParams = new[] { SpcfClass.CreateInstance(typeof(int)) });
            // Three entries, all null, are the wrong count and are refused with an
            // illegal-argument error.
            Assert.Throws<SpcfIllegalArgumentException>(() => taggedList.TypeParams = new SpcfClass[3]);
        }
    }
}
