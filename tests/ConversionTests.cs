/*
 * Tests the conversion of dynamic entity values to strings and back, and to longs for queries,
 * through SpcfDynamicEntityDataConversionUtilities. It also tests SpcfTypeConversionUtilities,
 * which converts calendars and DateTimes, unique ids, wrapped lists and sets, unique lists and SQL
 * value lists. A last test covers string length validation. The RoundTrip and QueryLong helpers
 * route most checks through the same few calls, so each assertion line reads as an input and an
 * expected result.
 */
using System;
using System.Collections.Generic;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Primary;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Exception;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Validation;
using Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util;
using Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.Collection;
using Xunit;

namespace Intuit.Spc.Foundations.Subsystem.DataAccessUtil.Tests
{
    public class ConversionTests
    {
        /// <summary>
        /// This converts the value to text and parses the text back with the same type, so each
        /// assertion checks both directions at once. A type that fails either direction throws from
        /// here.
        /// </summary>
        private static object RoundTrip(Type type, object value)
        {
            string text = SpcfDynamicEntityDataConversionUtilities.ConvertValueToString(type, value);
            return SpcfDynamicEntityDataConversionUtilities.ConvertValueFromString(type, text);
        }

        /// <summary>
        /// The scale is passed through unchanged. The tests use 0 for whole values and 2 for
        /// decimal amounts.
        /// </summary>
        private static long QueryLong(Type type, object value, int scale)
        {
            return SpcfDynamicEntityDataConversionUtilities.ConvertNonNullValueToQueryLong(type, value, scale);
        }

        [Fact]
        public void DynamicValuesConvertToStringAndBack()
        {
            Assert.Equal("text", RoundTrip(typeof(string), "text"));
            Assert.Equal(-7, RoundTrip(typeof(int), -7));
            Assert.Equal(1L << 40, RoundTrip(typeof(long), 1L << 40));
            // 0.1 + 0.2 is 0.30000000000000004, not 0.3, so this passes only if the string keeps
            // every digit the double needs.
            Assert.Equal(0.1 + 0.2, RoundTrip(typeof(double), 0.1 + 0.2));
            Assert.Equal(true, RoundTrip(typeof(bool), true));
            Assert.Equal("id-42", RoundTrip(typeof(SpcfUniqueId), SpcfUniqueId.CreateInstance("id-42")).ToString());
            // The calendar is compared by its milliseconds rather than as an object.
            Assert.Equal(1234567890123L, ((SpcfCalendar)RoundTrip(typeof(SpcfCalendar), SpcfCalendar.CreateInstance(1234567890123L))).TimeInMilliseconds);
            // The trailing zero of -12.50 must survive, so the text keeps the decimal's scale and
            // not just its value.
            Assert.Equal("-12.50", RoundTrip(typeof(SpcfDecimal), SpcfDecimal.CreateInstance("-12.50")).ToString());
            Assert.Equal("3.5", ((SpcfItemizableDecimal)RoundTrip(typeof(SpcfItemizableDecimal), new SpcfItemizableDecimal(SpcfDecimal.CreateInstance("3.5")))).OriginalValue.ToString());
            Assert.Equal("9.99", RoundTrip(typeof(SpcfMoney), new SpcfMoney(SpcfDecimal.CreateInstance("9.99"))).ToString());

            // The description contains the same '|' that separates the parts. The text must
            // therefore be split after the amount only, not at every '|'.
            SpcfItem item = new SpcfItem("Widget|large", SpcfDecimal.CreateInstance("12.50"));
            // The amount comes first, then the description: 12.50 and "Widget|large" give
            // "12.50|Widget|large".
            Assert.Equal("12.50|Widget|large", SpcfDynamicEntityDataConversionUtilities.ConvertValueToString(typeof(SpcfItem), item));
            SpcfItem back = (SpcfItem)RoundTrip(typeof(SpcfItem), item);
            Assert.Equal("Widget|large", back.Description);
            Assert.Equal("12.50", back.Amount.ToString());

            // A null value and null text each give null instead of throwing.
            Assert.Null(SpcfDynamicEntityDataConversionUtilities.ConvertValueToString(typeof(int), null));
            Assert.Null(SpcfDynamicEntityDataConversionUtilities.ConvertValueFromString(typeof(int), null));
        }

        [Fact]
        public void UnsupportedTypesAndBadStringsAreRefused()
        {
            // DateTime is not a convertible type in either direction here, even though
            // SpcfTypeConversionUtilities turns it into a calendar.
            Assert.Throws<SpcfDynamicEntityDataException>(() => SpcfDynamicEntityDataConversionUtilities.ConvertValueToString(typeof(DateTime), DateTime.Now));
            Assert.Throws<SpcfDynamicEntityDataException>(() => SpcfDynamicEntityDataConversionUtilities.ConvertValueFromString(typeof(DateTime), "2020-01-01"));
            // A value whose runtime type differs from the declared type is refused rather than
            // coerced; here an int is passed where a string is declared.
            Assert.Throws<SpcfDynamicEntityDataException>(() => SpcfDynamicEntityDataConversionUtilities.ConvertValueToString(typeof(string), 5));
            Assert.Throws<SpcfDynamicEntityDataException>(() => SpcfDynamicEntityDataConversionUtilities.ConvertValueFromString(typeof(int), "seven"));
            // Text without the '|' delimiter cannot be split into an amount and a description.
            Assert.Throws<SpcfDynamicEntityDataException>(() => SpcfDynamicEntityDataConversionUtilities.ConvertValueFromString(typeof(SpcfItem), "no delimiter"));
            // Strings have no long form for queries, even when the text is numeric.
            Assert.Throws<SpcfDynamicEntityDataException>(() => QueryLong(typeof(string), "5", 0));
            // A null type is an argument error rather than a conversion error, so it surfaces as
            // SpcfArgumentNullException.
            Assert.Throws<SpcfArgumentNullException>(() => SpcfDynamicEntityDataConversionUtilities.ConvertValueToString(null, 5));

            // A parse failure keeps .NET's FormatException as the cause and carries the
            // DynamicEntityDataError code that SpcfDynamicEntityDataException always sets.
            SpcfDynamicEntityDataException e = Assert.Throws<SpcfDynamicEntityDataException>(() => SpcfDynamicEntityDataConversionUtilities.ConvertValueFromString(typeof(long), "x"));
            Assert.IsType<FormatException>(e.InnerException);
            Assert.Equal(SpcfDataAccessErrorEnum.DynamicEntityDataError.Id, e.ErrorCode);
        }

        [Fact]
        public void ValuesConvertToLongsForQueries()
        {
            // Ints and longs pass through unchanged, bool maps true to 1 and false to 0, and a
            // calendar gives its milliseconds; 86400000 is one day.
            Assert.Equal(42L, QueryLong(typeof(int), 42, 0));
            Assert.Equal(42L, QueryLong(typeof(long), 42L, 0));
            Assert.Equal(1L, QueryLong(typeof(bool), true, 0));
            Assert.Equal(0L, QueryLong(typeof(bool), false, 0));
            Assert.Equal(86400000L, QueryLong(typeof(SpcfCalendar), SpcfCalendar.CreateInstance(86400000L), 0));
            // Decimals are scaled by ten to the power of the scale: 12.5 at scale 2 is 12.5 × 100
            // = 1250. The sign is kept, so -12.5 gives -1250.
            Assert.Equal(1250L, QueryLong(typeof(SpcfDecimal), SpcfDecimal.CreateInstance("12.5"), 2));
            Assert.Equal(-1250L, QueryLong(typeof(SpcfDecimal), SpcfDecimal.CreateInstance("-12.5"), 2));
            // Money and itemizable decimals take the same path: 42 at scale 2 is 4200, and at
            // scale 0 it stays 42.
            Assert.Equal(4200L, QueryLong(typeof(SpcfMoney), new SpcfMoney(SpcfDecimal.CreateInstance("42")), 2));
            Assert.Equal(42L, QueryLong(typeof(SpcfItemizableDecimal), new SpcfItemizableDecimal(SpcfDecimal.CreateInstance("42")), 0));
            // Digits past the scale are dropped, not rounded: 12.3456 at scale 2 gives 1234, not
            // 1235.
            Assert.Equal(1234L, QueryLong(typeof(SpcfDecimal), SpcfDecimal.CreateInstance("12.3456"), 2));

            // For doubles only the order is checked, not the values. Each long must be below the
            // next, across negative infinity, negative numbers, zero and positive numbers.
            double[] ordered = { double.NegativeInfinity, -2.5, -1.5, 0.0, 1.5, 2.5 };
            for (int i = 1; i < ordered.Length; i++)
            {
                Assert.True(QueryLong(typeof(double), ordered[i - 1], 0) < QueryLong(typeof(double), ordered[i], 0));
            }

            // 12345678901234567890.5 × 100 is about 1.2 × 10^21, past the long maximum of about
            // 9.2 × 10^18, so the conversion throws instead of overflowing.
            Assert.Throws<SpcfDynamicEntityDataException>(() => QueryLong(typeof(SpcfDecimal), SpcfDecimal.CreateInstance("12345678901234567890.5"), 2));
        }

        [Fact]
        public void QueryPropertyNamesFollowTheConversionToLong()
        {
            // The last argument adds the "DynamicValues." prefix. Types that convert to a long get
            // QueryValueN, and the others keep the plain ValueN that GetNonQueryPropertyName also
            // gives.
            Assert.Equal("DynamicValues.QueryValue3", SpcfDynamicEntityDataConversionUtilities.GetPropertyNameForQuery(typeof(int), 3, 0, true));
            Assert.Equal("QueryValue3", SpcfDynamicEntityDataConversionUtilities.GetPropertyNameForQuery(typeof(int), 3, 0, false));
            Assert.Equal("Value3", SpcfDynamicEntityDataConversionUtilities.GetPropertyNameForQuery(typeof(string), 3, 0, false));
            Assert.Equal("DynamicValues.Value3", SpcfDynamicEntityDataConversionUtilities.GetPropertyNameForQuery(typeof(string), 3, 0, true));
            Assert.Equal("Value3", SpcfDynamicEntityDataConversionUtilities.GetNonQueryPropertyName(3));

            // For decimals, the number passed with the type decides the outcome: 18 still converts
            // to a long and 19 does not. At 19 the property name falls back to Value1.
            Assert.True(SpcfDynamicEntityDataConversionUtilities.WillConvertToLongForQueries(typeof(SpcfDecimal), 18));
            Assert.False(SpcfDynamicEntityDataConversionUtilities.WillConvertToLongForQueries(typeof(SpcfDecimal), 19));
            Assert.Equal("Value1", SpcfDynamicEntityDataConversionUtilities.GetPropertyNameForQuery(typeof(SpcfItemizableDecimal), 1, 19, false));

            // The comparison value follows the same choice. With 10, 12.5 at scale 2 becomes
            // 1250L; with 19, it stays the string "12.5". Strings pass through unchanged, and null
            // stays null.
            Assert.Equal(1250L, SpcfDynamicEntityDataConversionUtilities.ConvertComparisonValueToActualPersistedType(typeof(SpcfDecimal), SpcfDecimal.CreateInstance("12.5"), 10, 2));
            Assert.Equal("12.5", SpcfDynamicEntityDataConversionUtilities.ConvertComparisonValueToActualPersistedType(typeof(SpcfDecimal), SpcfDecimal.CreateInstance("12.5"), 19, 2));
            Assert.Equal("abc", SpcfDynamicEntityDataConversionUtilities.ConvertComparisonValueToActualPersistedType(typeof(string), "abc", 0, 0));
            Assert.Null(SpcfDynamicEntityDataConversionUtilities.ConvertComparisonValueToActualPersistedType(typeof(int), null, 0, 0));
        }

        [Fact]
        public void CalendarsAndDateTimesConvertThroughMillisecondsSince1970()
        {
            // 1970-01-02 00:00:01.500 UTC is one day (86400000 ms) plus 1500 ms after the start of
            // 1970, which gives 86401500.
            DateTime date = new DateTime(1970, 1, 2, 0, 0, 1, 500, DateTimeKind.Utc);
            SpcfCalendar calendar = SpcfTypeConversionUtilities.ConvertDateTimeToSpcfCalendar(date);

            Assert.Equal(86401500L, calendar.TimeInMilliseconds);
            // Converting back gives an equal DateTime of kind Utc, and a null calendar gives null.
            Assert.Equal(date, SpcfTypeConversionUtilities.ConvertSpcfCalendarToDateTime(calendar));
            Assert.Equal(DateTimeKind.Utc, SpcfTypeConversionUtilities.ConvertSpcfCalendarToDateTime(calendar).Value.Kind);
            Assert.Null(SpcfTypeConversionUtilities.ConvertSpcfCalendarToDateTime(null));

            // Now is cut to whole seconds, with no ticks below a second, and is in UTC. The
            // 60-second bound only checks that it is current.
            DateTime now = SpcfTypeConversionUtilities.Now;
            Assert.Equal(0L, now.Ticks % TimeSpan.TicksPerSecond);
            Assert.Equal(DateTimeKind.Utc, now.Kind);
            Assert.True((DateTime.UtcNow - now).TotalSeconds < 60);
        }

        [Fact]
        public void UniqueIdsConvertToStringsAndBack()
        {
            // A unique id converts to its string and back, and null gives null in either direction
            // in both utility classes.
            Assert.Equal("A-1", SpcfTypeConversionUtilities.ConvertUniqueIdToString(SpcfTypeConversionUtilities.ConvertStringToUniqueId("A-1")));
            Assert.Null(SpcfTypeConversionUtilities.ConvertStringToUniqueId(null));
            Assert.Null(SpcfTypeConversionUtilities.ConvertUniqueIdToString(null));
            Assert.Null(SpcfDynamicEntityDataConversionUtilities.ConvertStringToUniqueId(null));
        }

        [Fact]
        public void WrappedListsAndSetsShareTheirCollection()
        {
            // Each wrapper shares the given collection instead of copying it. Adding "b" through
            // the data list shows up in items, converting back returns the same list object, and
            // null converts to null.
            List<string> items = new List<string> { "a" };
            SpcfDataListImpl<string> dataList = SpcfTypeConversionUtilities.ConvertListToDataList(items);
            dataList.Add("b");
            Assert.Equal(new[] { "a", "b" }, items);
            Assert.Same(items, SpcfTypeConversionUtilities.ConvertDataListToList<string>(dataList));
            Assert.Null(SpcfTypeConversionUtilities.ConvertListToDataList<string>(null));

            // Sets behave the same way: 2 added through the data set lands in numbers.
            HashSet<int> numbers = new HashSet<int> { 1 };
            SpcfDataSetImpl<int> dataSet = SpcfTypeConversionUtilities.ConvertSetToDataSet(numbers);
            dataSet.Add(2);
            Assert.Contains(2, numbers);
            Assert.Same(numbers, SpcfTypeConversionUtilities.ConvertDataSetToSet<int>(dataSet));
            Assert.Null(SpcfTypeConversionUtilities.ConvertDataSetToSet<int>(null));

            // The SpcfList made from items also writes into it, so after "a" and "b" the list
            // holds "c" as well.
            SpcfList<string> spcfList = SpcfTypeConversionUtilities.CreateSpcfArrayListFromList(items);
            spcfList.Add("c");
            Assert.Equal(new[] { "a", "b", "c" }, items);
        }

        [Fact]
        public void UniqueListsDropRepeatsAndKeepTheFirstSeenOrder()
        {
            // Repeats are dropped and the first-seen order is kept: b, a, b, c, a gives b, a, c.
            // Nothing is sorted, so 3, 1, 2 stays as it is.
            Assert.Equal(new[] { "b", "a", "c" }, Items.Of(SpcfTypeConversionUtilities.CreateUniqueListFromList(new List<string> { "b", "a", "b", "c", "a" })));
            Assert.Equal(new[] { 3, 1, 2 }, Items.Of(SpcfTypeConversionUtilities.CreateUniqueListFromList(new List<int> { 3, 1, 2 })));
            Assert.Null(SpcfTypeConversionUtilities.CreateUniqueListFromList<string>(null));
        }

        [Fact]
        public void ListsBecomeSqlInLists()
        {
            // With true, each item is quoted and any single quote inside is doubled, so O'Brien
            // becomes 'O''Brien'. With false, items are written bare. Items are joined by commas
            // with no spaces, and an empty list gives an empty string.
            SpcfList<string> names = SpcfTypeConversionUtilities.CreateSpcfArrayListFromList(new List<string> { "a", "O'Brien" });
            SpcfList<int> numbers = SpcfTypeConversionUtilities.CreateSpcfArrayListFromList(new List<int> { 1, 2, 3 });

            Assert.Equal("'a','O''Brien'", SpcfTypeConversionUtilities.ConvertSpcfListToSqlDelimitedString(names, true));
            Assert.Equal("1,2,3", SpcfTypeConversionUtilities.ConvertSpcfListToSqlDelimitedString(numbers, false));
            Assert.Equal("", SpcfTypeConversionUtilities.ConvertSpcfListToSqlDelimitedString(SpcfFactory.Instance.CreateArrayList<int>(), false));
        }

        [Fact]
        public void StringLengthIsValidUpToTheMaximum()
        {
            // Null counts as valid for any maximum, even 0. A string is valid up to and including
            // the maximum: 3 characters at 3 pass, and 4 do not.
            Assert.True(SpcfBasicTypeValidation.IsStringLengthValid(null, 0));
            Assert.True(SpcfBasicTypeValidation.IsStringLengthValid("abc", 3));
            Assert.False(SpcfBasicTypeValidation.IsStringLengthValid("abcd", 3));
        }
    }
}
