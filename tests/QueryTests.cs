/*
 * Checks the query-building types. These are criteria that collect expressions, orders, paths and
 * a result range, and the static expression builders along with the type and operands each result
 * records. The tests also cover equality of expression types and the rules for property names. A
 * private dynamic property id sends its query name and comparison values through the dynamic
 * conversion utilities, so the tests can confirm that expressions and orders use the converted
 * name and values. Amount and Total are shared basic ids, and ListOf builds the list type that the
 * criteria's bulk-add methods take.
 */
using System;
using System.Collections.Generic;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Exception;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Query;
using Xunit;

namespace Intuit.Spc.Foundations.Subsystem.DataAccessUtil.Tests
{
    public class QueryTests
    {
        /// <summary>
        /// Only its Type is used, as the class a criteria is built for.
        /// </summary>
        private sealed class Invoice
        {
        }

        /// <summary>An int property stored at dynamic position 3, as a caller of the criteria would declare it.</summary>
        private sealed class DynamicIntPropertyId : SpcfBasicPropertyId, ISpcfBasicDynamicPropertyId
        {
            public DynamicIntPropertyId(string name) : base(name)
            {
            }

            /// <summary>
            /// The tests expect int comparison values to come back as longs, so 42 becomes 42L.
            /// </summary>
            public object ConvertComparisonValueToActualPersistedType(object valueToConvert)
            {
                return SpcfDynamicEntityDataConversionUtilities.ConvertComparisonValueToActualPersistedType(typeof(int), valueToConvert, 0, 0);
            }

            public string PropertyNameForQuery
            {
                // The tests expect this to yield "DynamicValues.QueryValue3".
                get { return SpcfDynamicEntityDataConversionUtilities.GetPropertyNameForQuery(typeof(int), 3, 0, true); }
            }
        }

        private static readonly SpcfBasicPropertyId Amount = new SpcfBasicPropertyId("Amount");
        private static readonly SpcfBasicPropertyId Total = new SpcfBasicPropertyId("Total");

        /// <summary>
        /// Copies the items in order, keeping any null entries, which lets tests check that bulk
        /// adds refuse nulls.
        /// </summary>
        private static SpcfList<T> ListOf<T>(params T[] items)
        {
            SpcfList<T> list = SpcfFactory.Instance.CreateArrayList<T>();
            foreach (T item in items)
            {
                list.Add(item);
            }
            return list;
        }

        [Fact]
        public void CriteriaCollectsExpressionsOrdersPathsAndRange()
        {
            SpcfCriteria criteria = new SpcfCriteria(typeof(Invoice));
            SpcfMatchValueExpression equal = SpcfExpression.Equal(Amount, 10);
            SpcfNotExpression not = SpcfExpression.Not(SpcfExpression.IsNull(Total));
            SpcfCriteriaOrder order = new SpcfCriteriaOrder(Amount, false);
            SpcfPath path = new SpcfPath();
            path.AddSegment(new SpcfBasicPropertyId("Customer"));
            path.AddSegment(new SpcfBasicPropertyId("Address"));

            criteria.AddExpression(equal);
            // The bulk add appends after the single add, so the expressions stay in insertion
            // order.
            criteria.AddExpressions(ListOf<ISpcfExpression>(not));
            criteria.AddOrder(order);
            criteria.AddPath(path);
            // First result comes before the count here: skip 20 results and return at most 10.
            criteria.AddRange(20, 10);

            Assert.Equal(typeof(Invoice), criteria.CriteriaClass);
            Assert.Equal(new ISpcfExpression[] { equal, not }, Items.Of(criteria.Expressions));
            Assert.Equal("Amount", Assert.Single(Items.Of(criteria.Orders)).PropertyName);
            // The false passed to the order's constructor means descending.
            Assert.False(order.IsAscending());
            // A path keeps its segments in the order they were added.
            Assert.Equal(new[] { "Customer", "Address" }, Items.Of(Assert.Single(Items.Of(criteria.Paths)).Segments).ConvertAll(s => s.PropertyIdName));
            Assert.Equal(20, criteria.FirstResult);
            Assert.Equal(10, criteria.MaxResults);

            criteria.RemoveExpression(equal);
            criteria.RemoveOrder(order);
            criteria.RemovePath(path);
            // RemoveRange sets both bounds back to -1.
            criteria.RemoveRange();
            Assert.Equal(new ISpcfExpression[] { not }, Items.Of(criteria.Expressions));
            Assert.Equal(0, criteria.Orders.Size);
            Assert.Equal(0, criteria.Paths.Size);
            Assert.Equal(-1, criteria.FirstResult);
            Assert.Equal(-1, criteria.MaxResults);
        }

        [Fact]
        public void CriteriaRefusesNullsAndRangesOutOfBounds()
        {
            SpcfCriteria criteria = new SpcfCriteria(typeof(Invoice));

            Assert.Throws<SpcfArgumentNullException>(() => new SpcfCriteria(null));
            // The bulk add fails on the null entry and leaves no expressions behind, not even the
            // valid one before it.
            Assert.Throws<SpcfArgumentNullException>(() => criteria.AddExpressions(ListOf<ISpcfExpression>(SpcfExpression.IsNotNull(Amount), null)));
            Assert.Equal(0, criteria.Expressions.Size);
            Assert.Throws<SpcfArgumentNullException>(() => criteria.AddOrders(ListOf(new SpcfCriteriaOrder[] { null })));
            Assert.Throws<SpcfArgumentNullException>(() => criteria.AddPaths(ListOf(new SpcfPath[] { null })));
            Assert.Throws<SpcfArgumentNullException>(() => criteria.AddExpression(null));

            // A FirstResult of -2 is refused, while 0 is accepted further down.
            Assert.Throws<SpcfIllegalArgumentException>(() => criteria.FirstResult = -2);
            // MaxResults refuses 0 and, through AddRange, -5, but it accepts -1, the value
            // RemoveRange leaves.
            Assert.Throws<SpcfIllegalArgumentException>(() => criteria.MaxResults = 0);
            Assert.Throws<SpcfIllegalArgumentException>(() => criteria.AddRange(0, -5));
            criteria.AddRange(0, -1);
            Assert.Equal(0, criteria.FirstResult);
            Assert.Equal(-1, criteria.MaxResults);
        }

        [Fact]
        public void ExpressionBuildersKeepTheirTypeAndOperands()
        {
            Assert.Equal(SpcfExpressionType.NotEqual, SpcfExpression.NotEqual(Amount, 1).ExpressionType);
            Assert.Equal(SpcfExpressionType.Like, SpcfExpression.Like(Amount, "A%").ExpressionType);
            Assert.Equal(SpcfExpressionType.CaseInsensitiveLike, SpcfExpression.CaseInsensitiveLike(Amount, "a%").ExpressionType);
            Assert.Equal(SpcfExpressionType.GreaterThan, SpcfExpression.GreaterThan(Amount, 1).ExpressionType);
            Assert.Equal(SpcfExpressionType.LessThan, SpcfExpression.LessThan(Amount, 1).ExpressionType);
            Assert.Equal(SpcfExpressionType.GreaterThanOrEqual, SpcfExpression.GreaterThanOrEqual(Amount, 1).ExpressionType);
            Assert.Equal(SpcfExpressionType.LessThanOrEqual, SpcfExpression.LessThanOrEqual(Amount, 1).ExpressionType);
            Assert.Equal(SpcfExpressionType.PropertyNotEqual, SpcfExpression.PropertyNotEqual(Amount, Total).ExpressionType);
            Assert.Equal(SpcfExpressionType.PropertyGreaterThan, SpcfExpression.PropertyGreaterThan(Amount, Total).ExpressionType);
            Assert.Equal(SpcfExpressionType.PropertyLessThan, SpcfExpression.PropertyLessThan(Amount, Total).ExpressionType);
            Assert.Equal(SpcfExpressionType.PropertyGreaterThanOrEqual, SpcfExpression.PropertyGreaterThanOrEqual(Amount, Total).ExpressionType);
            Assert.Equal(SpcfExpressionType.PropertyLessThanOrEqual, SpcfExpression.PropertyLessThanOrEqual(Amount, Total).ExpressionType);

            SpcfMatchValueExpression equal = SpcfExpression.Equal(Amount, 5);
            Assert.Equal(SpcfExpressionType.Equal, equal.ExpressionType);
            Assert.Equal("Amount", equal.PropertyName);
            Assert.Equal(5, equal.PropertyValue);

            // IdEqual matches on the id, so it has no property id and keeps the id as its value.
            SpcfMatchValueExpression idEqual = SpcfExpression.IdEqual("id-1");
            Assert.Equal(SpcfExpressionType.IdEqual, idEqual.ExpressionType);
            Assert.Null(idEqual.PropertyId);
            Assert.Equal("id-1", idEqual.PropertyValue);

            SpcfBetweenExpression between = SpcfExpression.Between(Amount, 1, 9);
            Assert.Equal(SpcfExpressionType.Between, between.ExpressionType);
            Assert.Equal(1, between.LowValue);
            Assert.Equal(9, between.HighValue);

            SpcfInExpression inExpression = SpcfExpression.In(Amount, new object[] { 1, 2 });
            Assert.Equal(SpcfExpressionType.In, inExpression.ExpressionType);
            Assert.Equal(new object[] { 1, 2 }, inExpression.Values);

            SpcfMatchPropertyExpression propertyEqual = SpcfExpression.PropertyEqual(Amount, Total);
            Assert.Equal(SpcfExpressionType.PropertyEqual, propertyEqual.ExpressionType);
            Assert.Equal("Total", propertyEqual.OtherPropertyName);

            SpcfPropertyExpression isNull = SpcfExpression.IsNull(Amount);
            Assert.Equal(SpcfExpressionType.IsNull, isNull.ExpressionType);
            Assert.Equal(SpcfExpressionType.IsNotNull, SpcfExpression.IsNotNull(Amount).ExpressionType);

            SpcfLogicalExpression and = SpcfExpression.And(equal, isNull);
            Assert.Equal(SpcfExpressionType.And, and.ExpressionType);
            // And keeps its operands by reference, as the Same checks confirm.
            Assert.Same(equal, and.Lhs);
            Assert.Same(isNull, and.Rhs);
            Assert.Equal(SpcfExpressionType.Or, SpcfExpression.Or(equal, isNull).ExpressionType);
            SpcfNotExpression not = SpcfExpression.Not(equal);
            Assert.Equal(SpcfExpressionType.Not, not.ExpressionType);
            // Not stores its single operand as Rhs.
            Assert.Same(equal, not.Rhs);
        }

        [Fact]
        public void ExpressionBuildersRefuseMissingOperands()
        {
            Assert.Throws<SpcfArgumentNullException>(() => SpcfExpression.Equal(null, 1));
            // A null bound is refused, and so is a null among the In values.
            Assert.Throws<SpcfArgumentNullException>(() => SpcfExpression.Between(Amount, 1, null));
            Assert.Throws<SpcfArgumentNullException>(() => SpcfExpression.In(Amount, new object[] { 1, null }));
            Assert.Throws<SpcfArgumentNullException>(() => SpcfExpression.PropertyEqual(Amount, null));
            Assert.Throws<SpcfArgumentNullException>(() => SpcfExpression.And(SpcfExpression.IsNull(Amount), null));
            Assert.Throws<SpcfArgumentNullException>(() => SpcfExpression.Not(null));
            Assert.Throws<SpcfArgumentNullException>(() => new SpcfCriteriaOrder(null));
        }

        [Fact]
        public void ExpressionTypesCompareByName()
        {
            // Equals is true for the same type and false for another type, for a string holding
            // the same name, or for null.
            Assert.True(SpcfExpressionType.Equal.Equals(SpcfExpressionType.Equal));
            Assert.False(SpcfExpressionType.Equal.Equals(SpcfExpressionType.NotEqual));
            Assert.False(SpcfExpressionType.Equal.Equals("Equal"));
            Assert.False(SpcfExpressionType.Equal.Equals(null));
            Assert.Equal("Between", SpcfExpressionType.Between.Name);
            // Different expression types give different hash codes here.
            Assert.NotEqual(SpcfExpressionType.Like.GetHashCode(), SpcfExpressionType.In.GetHashCode());
        }

        [Fact]
        public void DynamicPropertyIdsGiveTheQueryNameAndPersistedValues()
        {
            DynamicIntPropertyId quantity = new DynamicIntPropertyId("Quantity");

            SpcfMatchValueExpression equal = SpcfExpression.Equal(quantity, 42);
            // A dynamic id makes the expression use the converted query name and widen the int 42
            // to a long.
            Assert.Equal("DynamicValues.QueryValue3", equal.PropertyName);
            Assert.Equal(42L, equal.PropertyValue);

            SpcfBetweenExpression between = SpcfExpression.Between(quantity, 1, 9);
            Assert.Equal(1L, between.LowValue);
            Assert.Equal(9L, between.HighValue);

            // Each In value is converted as well.
            Assert.Equal(new object[] { 1L, 2L }, SpcfExpression.In(quantity, new object[] { 1, 2 }).Values);
            Assert.Equal("DynamicValues.QueryValue3", new SpcfCriteriaOrder(quantity).PropertyName);
            // An order built without the flag is ascending.
            Assert.True(new SpcfCriteriaOrder(quantity).IsAscending());
            // In PropertyEqual only the dynamic side is renamed; the basic Amount keeps its own
            // name.
            Assert.Equal("DynamicValues.QueryValue3", SpcfExpression.PropertyEqual(Amount, quantity).OtherPropertyName);
            Assert.Equal("Amount", SpcfExpression.PropertyEqual(Amount, quantity).PropertyName);
        }

        [Fact]
        public void PropertyNamesStartWithACapitalAndHoldOnlyLettersAndDigits()
        {
            // Digits are allowed after the leading capital.
            Assert.Equal("Line2", new SpcfBasicPropertyId("Line2").PropertyIdName);
            // ToString wraps the name in a fixed label and single quotes.
            Assert.Equal("Property ID: 'Amount'", Amount.ToString());
            Assert.Equal("Amount", Amount.InternalName);
            Assert.True(SpcfBasicPropertyId.IsValidPropertyName("Amount"));
            Assert.False(SpcfBasicPropertyId.IsValidPropertyName(null));
            // An underscore fails the check, as does null.
            Assert.False(SpcfBasicPropertyId.IsValidPropertyName("Line_2"));

            // A lowercase start, a leading digit, an empty name and a space each throw a syntax
            // error; null throws a null-argument error instead.
            foreach (string name in new[] { "amount", "2Line", "", "Line 2" })
            {
                Assert.Throws<SpcfInvalidSyntaxException>(() => new SpcfBasicPropertyId(name));
            }
            Assert.Throws<SpcfArgumentNullException>(() => new SpcfBasicPropertyId(null));

            SpcfDynamicValuesPropertyId dynamicValues = new SpcfDynamicValuesPropertyId();
            // The dynamic-values id has a name that starts with underscores, and its internal name
            // is the conversion utilities' dynamic values property.
            Assert.Equal("__DynamicValues", dynamicValues.PropertyIdName);
            Assert.Equal(SpcfDynamicEntityDataConversionUtilities.DynamicValuesProperty, dynamicValues.InternalName);
        }
    }
}
