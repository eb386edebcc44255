using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection;
using Xunit;

namespace Intuit.Spc.Foundations.Subsystem.DataAccessUtil.Tests
{
    public class DataListTests
    {
        [Fact]
        public void ListMadeByItsFactoryKeepsItsItemsInOrder()
        {
            ISpcfDataList<string> list = SpcfDataListFactory.CreateInstance<string>();
            list.Add("a");
            list.Add("b");
            list.Add("c");

            Assert.Equal(3, list.Size);
            Assert.Equal("b", list.GetItem(1));
            Assert.True(list.Contains("c"));
            Assert.True(list.Remove("a"));
            Assert.False(list.Remove("x"));

            ISpcfIterator<string> iter = list.Iterator;
            Assert.Equal("b", iter.Next());
            Assert.Equal("c", iter.Next());
            Assert.False(iter.HasNext());
            Assert.Throws<SpcfIndexOutOfBoundsException>(() => list.GetItem(2));
        }
    }
}
