// Stand-in for the Spc Foundations Portability layer, which is not part of this repository.
using System;
using System.Globalization;

namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>An identifier made from its non-blank string form.</summary>
    public sealed class SpcfUniqueId
    {
        private readonly string mId;

        private SpcfUniqueId(string id)
        {
            mId = id;
        }

        public static SpcfUniqueId CreateInstance(string id)
        {
            SpcfParamValidator.CheckIsNotNullOrBlankString(id, "id", 0, 0, 0);
            return new SpcfUniqueId(id);
        }

        public override string ToString()
        {
            return mId;
        }
    }

    /// <summary>A point in time, in milliseconds since 1970-01-01 UTC.</summary>
    public sealed class SpcfCalendar
    {
        private readonly long mTimeInMilliseconds;

        private SpcfCalendar(long timeInMilliseconds)
        {
            mTimeInMilliseconds = timeInMilliseconds;
        }

        public static SpcfCalendar CreateInstance(long timeInMilliseconds)
        {
            return new SpcfCalendar(timeInMilliseconds);
        }

        public long TimeInMilliseconds
        {
            get { return mTimeInMilliseconds; }
        }
    }

    /// <summary>A decimal number that keeps its scale; its string form uses '.' whatever the culture.</summary>
    public class SpcfDecimal
    {
        private readonly decimal mValue;

        private SpcfDecimal(decimal value)
        {
            mValue = value;
        }

        protected SpcfDecimal(SpcfDecimal value) : this(value.mValue)
        {
        }

        public static SpcfDecimal CreateInstance(string value)
        {
            return new SpcfDecimal(decimal.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture));
        }

        public int Sign
        {
            get { return Math.Sign(mValue); }
        }

        public override string ToString()
        {
            return mValue.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>An amount of money.</summary>
    public class SpcfMoney : SpcfDecimal
    {
        public SpcfMoney(SpcfDecimal value) : base(value)
        {
        }
    }

    public static class SpcfMath
    {
        /// <summary>The shortest string that parses back to the same double.</summary>
        public static string ToStringUnrounded(double value)
        {
            return value.ToString("R");
        }

        /// <summary>The IEEE 754 bits of the double, every NaN folded into one.</summary>
        public static long DoubleToLongBits(double value)
        {
            return double.IsNaN(value) ? 0x7ff8000000000000L : BitConverter.DoubleToInt64Bits(value);
        }
    }
}
