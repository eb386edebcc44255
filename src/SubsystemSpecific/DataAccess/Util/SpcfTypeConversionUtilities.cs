using System;
using System.Collections.Generic;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Util;
using Intuit.Spc.Foundations.PortabilitySpecific.Collections;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection;
using Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.Collection;

namespace Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util
{
    /// <summary>
    /// All conversions in this class do not return result objects because
    /// all the conversions will always succeed
    /// </summary>
    public static class SpcfTypeConversionUtilities
    {
        /// <summary>
        /// Convert from UniqueId to String
        /// </summary>
        /// <param name="id">UniqueId to convert</param>
        /// <returns>String representation of the UniqueId</returns>
        public static String ConvertUniqueIdToString(SpcfUniqueId id)
        {
            // Null maps to null in both directions.
            if (id != null)
            {
                return id.ToString();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Convert from String to UniqueId
        /// </summary>
        /// <param name="stringId">String to convert</param>
        /// <returns>UniqueId equivalent of the String</returns>
        public static SpcfUniqueId ConvertStringToUniqueId(String stringId)
        {
            if (stringId != null)
            {
                return SpcfUniqueId.CreateInstance(stringId);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Convert from SpcfCalendar to DateTime
        /// </summary>
        /// <param name="calendar">SpcfCalendar to convert</param>
        /// <returns>DateTime equivalent of the SpcfCalendar</returns>
        public static DateTime? ConvertSpcfCalendarToDateTime(SpcfCalendar calendar)
        {
            if (calendar != null)
            {
                // Milliseconds become 100 ns ticks: 1,500 ms gives BaseTicks + 15,000,000, that is
                // 1970-01-01 00:00:01.5 UTC. Negative values give earlier dates, and values
                // outside DateTime's range throw ArgumentOutOfRangeException.
                return new DateTime(
                    BaseTicks + calendar.TimeInMilliseconds * TimeSpan.TicksPerMillisecond, 
                    DateTimeKind.Utc);
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Convert from DateTime to SpcfCalendar
        /// </summary>
        /// <param name="date">DateTime to convert</param>
        /// <returns>SpcfCalendar equivalent of the DateTime</returns>
        public static SpcfCalendar ConvertDateTimeToSpcfCalendar(DateTime date)
        {
            // date.Kind is ignored, so a local time's ticks are taken as UTC. Integer division
            // drops sub-millisecond ticks toward zero: 15,000 ticks past the epoch give 1 ms.
            return SpcfCalendar.CreateInstance((date.Ticks - BaseTicks) / TimeSpan.TicksPerMillisecond);
        }

        /// <summary>
        /// Gets a DateTime instance representing the current day and time in Universal Time, 
        /// truncated down to second granularity.  System.DateTime provides resolution down to 
        /// 100 nanoseconds. The platform only supports millisecond resolution. 
        /// Truncation of DateTime.Now is required for testing & to maintain data integrity.
        /// </summary>
        public static DateTime Now
        {
            get
            {
                // Truncates to whole seconds, not milliseconds: 12:00:05.789 becomes 12:00:05.000.
                long ticksWithoutMills = TicksWithoutMilliseconds(DateTime.UtcNow.Ticks);
                return new DateTime(ticksWithoutMills, DateTimeKind.Utc);
            }
        }

        /// <summary>
        /// Returns the supplied tick value truncated to seconds.
        /// </summary>
        /// <param name="ticks">Ticks to truncate</param>
        /// <returns>Number of ticks as of seconds</returns>
        public static long TicksWithoutMilliseconds(long ticks)
        {
            // Dividing and then multiplying drops the remainder: 123,456,789 ticks give
            // 120,000,000.
            return ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond;
        }

        /// <summary>
        /// Convert from SpcfDataList to IList
        /// </summary>
        /// <param name="list">SpcfDataList to convert</param>
        /// <returns>IList equivalent of SpcfDataList</returns>
        public static IList<T> ConvertDataListToList<T>(ISpcfDataList<T> list)
        {
            if (list != null)
            {
                // Only SpcfDataListImpl instances are accepted; any other ISpcfDataList
                // implementation throws InvalidCastException.
                return ((SpcfDataListImpl<T>)list).ToSpecific();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Convert from IList to SpcfDataList
        /// </summary>
        /// <param name="list">IList to convert</param>
        /// <returns>SpcfDataList equivalent of IList</returns>
        public static SpcfDataListImpl<T> ConvertListToDataList<T>(IList<T> list)
        {
            if (list != null)
            {
                return new SpcfDataListImpl<T>(list);
            }
            else
            {
                return null;
            }
        }

		/// <summary>
		/// Convert a Platform-specific List to a Platform Foundations ArrayList
		/// </summary>
		/// <param name="nonPortableList">The Platform-specific (non-portable) list to convert</param>
		/// <returns>An equivalent Platform Foundations ArrayList</returns>
        public static SpcfList<T> CreateSpcfArrayListFromList<T>(IList<T> nonPortableList)
		{
			return new SpcfArrayListImpl<T>(nonPortableList);
		}

		/// <summary>
		/// Convert a Platform – specific List to a Platform Foundations List containing only unique objects. 
		/// The order of the Platform – specific List should be retained. 
		/// This should be used by Data Access when a persistent Foundations framework type (e.g. SpcfUniqueId) has already been turned into its 
		/// underlying non-portable type (e.g. System.String) and needs converted into a Foundations collection so that the enclosing 
		/// Foundations type may be returned from Data Access.
		/// </summary>
		/// <param name="list">The Platform – specific List to convert to a Platform Foundations List.</param>
		/// <returns>The resulting Platform Foundations List. A null input for list should result in a null return value.</returns>
        public static SpcfList<T> CreateUniqueListFromList<T>(IList<T> list)
		{
            if (list == null)
            {
                return null;
            }

            SpcfList<T> returnValue = CreateSpcfArrayListFromList<T>(list);
            SpcfSet<T> setValue = SpcfFactory.Instance.CreateHashSet<T>(returnValue);

			// Equal sizes mean the list has no duplicates, so it is returned in its original order
			// without rebuilding.
			bool isSetSameSizeAsList = (setValue.Size == returnValue.Size);

            if (!isSetSameSizeAsList)
            {
                SpcfList<T> uniqueList = SpcfFactory.Instance.CreateArrayList<T>(setValue.Size);
                // Keeps the first occurrence of each item in list order, judged by T's default
                // Equals and GetHashCode: [a, b, a, c] becomes [a, b, c].
                HashSet<T> seen = new HashSet<T>();

                foreach (T item in list)
                {
                    if (seen.Add(item))
                    {
                        uniqueList.Add(item);
                    }
                }

                returnValue = uniqueList;
            }

            return returnValue;
		}

        /// <summary>
        /// Convert from SpcfDataSet to ISet
        /// </summary>
        /// <param name="set">SpcfDataSet to convert</param>
        /// <returns>ISet equivalent of SpcfDataSet</returns>
        public static ISet<T> ConvertDataSetToSet<T>(ISpcfDataSet<T> set)
        {
            if (set != null)
            {
                // Only SpcfDataSetImpl instances are accepted; any other ISpcfDataSet
                // implementation throws InvalidCastException.
                return ((SpcfDataSetImpl<T>)set).ToSpecific();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Convert from ISet to SpcfDataSet
        /// </summary>
        /// <param name="set">ISet to convert</param>
        /// <returns>SpcfDataSet equivalent of ISet</returns>
        public static SpcfDataSetImpl<T> ConvertSetToDataSet<T>(ISet<T> set)
        {
            if (set != null)
            {
                return new SpcfDataSetImpl<T>(set);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Convert a Platform Foundations List to a String containing the objects from the SpcfList as underlying, comma – separated items to be used in a 
        /// WHERE .. IN (..,..) SQL clause. 
        /// The String should be quoted based on the input parameter. Each of the objects in the SpcfList should have its toString() method 
        /// called to convert the parameter to a String.
        /// </summary>
        /// <param name="inList">The Platform Foundations List to convert</param>
        /// <param name="quote">A boolean indicating whether or not the resulting String should be quoted</param>
        /// <returns>The String representation of the SpcfList</returns>
        public static string ConvertSpcfListToSqlDelimitedString<T>(SpcfList<T> inList, bool quote)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            // inList must not be null. An empty list gives an empty string.
            ISpcfIterator<T> iter = inList.Iterator;

            while (iter.HasNext())
            {
                T item = iter.Next();

                if (quote)
                {
                    builder.Append("'");
                    // Single quotes are doubled so an item stays one SQL literal: O'Brien becomes
                    // 'O''Brien'. Convert.ToString turns a null item into an empty string, giving
                    // ''.
                    builder.Append(Convert.ToString(item).Replace("'", "''"));
                    builder.Append("'");
                }
                else
                {
                    // Unquoted items go in as their ToString text with no escaping. A null item
                    // adds nothing but still gets its comma.
                    builder.Append(item);
                }

                // Commas go only between items: 1, 2, 3 gives "1,2,3".
                if (iter.HasNext())
                {
                    builder.Append(",");
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Ticks of 1970-01-01 00:00 UTC. SpcfCalendar times count milliseconds from this point in
        /// both conversions below.
        /// </summary>
        public static readonly long BaseTicks = DateTime.UnixEpoch.Ticks;
    }
}
