/*
 * Converts the property values of dynamic entities between typed objects, strings and longs, and
 * builds the column names under which the values are stored. WillConvertToLongForQueries decides
 * everything: GetPropertyNameForQuery uses it to pick a QueryValueN or a ValueN name.
 * ConvertComparisonValueToActualPersistedType uses it to pick the long or the string conversion,
 * so a comparison value takes the form of its column. Both string converters handle the same types
 * in the same order. All members are static and keep no state.
 */
namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util
{

	using System;
	using Intuit.Spc.Foundations.Portability;
	using Intuit.Spc.Foundations.Portability.Util;
	using Intuit.Spc.Foundations.Primary;

	using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Exception;

	/// <summary>
	/// Collection of utility methods to help convert between types.
	/// </summary>
	public sealed class SpcfDynamicEntityDataConversionUtilities
	{
		public const string DynamicValuesAlias = "DynamicValues";
		/// <summary>
		/// The name returned by SpcfDynamicValuesPropertyId.
		/// </summary>
		public const string DynamicValuesProperty = "__DynamicValues";
		private const string DynamicValuesPrefix = "Value";
		private const string DynamicValuesQueryPrefix = "QueryValue";
		/// <summary>
		/// A long holds up to 9223372036854775807, which has 19 digits, so every 18-digit number
		/// fits; decimals of higher precision are stored as strings instead.
		/// </summary>
		public const int MaxPrecisionForConvertingToQueryLong = 18;

		/// <summary>
		/// Separates an SpcfItem's amount from its description; reading back splits at the first
		/// "|", so "12.50|Lunch|tip" gives amount 12.50 and description "Lunch|tip".
		/// </summary>
		private const string Delimiter = "|";

		public static string ConvertUniqueIdToString(SpcfUniqueId id)
		{
			return (id == null) ? null : id.ToString();
		}

		public static SpcfUniqueId ConvertStringToUniqueId(string stringId)
		{
			return (stringId == null) ? null : SpcfUniqueId.CreateInstance(stringId);
		}

		/// <summary>
		/// Types are matched by exact Type equality, so a subclass or a nullable type counts as
		/// unsupported; a null value returns null before any type is tested, so even an unsupported
		/// type passes when the value is null.
		/// </summary>
		public static string ConvertValueToString(Type propertyType, object propertyValue)
		{
		 SpcfParamValidator.CheckIsNotNull(propertyType, "propertyType", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);

		 if (propertyValue == null)
		 {
			return null;
		 }

		 string returnValue = null;
		 bool isSupportedType = true;
		 try
		 {
			if (typeof(string).Equals(propertyType))
			{
			   // A value of another runtime type, such as 5 with typeof(string), fails this cast
			   // and is rethrown below as SpcfDynamicEntityDataException.
			   returnValue = (string) propertyValue;
			}
			else if (typeof(int).Equals(propertyType))
			{
			   returnValue = propertyValue.ToString();
			}
			else if (typeof(long).Equals(propertyType))
			{
			   returnValue = propertyValue.ToString();
			}
			else if (typeof(double).Equals(propertyType))
			{
			   returnValue = SpcfMath.ToStringUnrounded((double) propertyValue);
			}
			else if (typeof(bool).Equals(propertyType))
			{
			   returnValue = propertyValue.ToString();
			}
			else if (typeof(SpcfUniqueId).Equals(propertyType))
			{
			   returnValue = propertyValue.ToString();
			}
			else if (typeof(SpcfCalendar).Equals(propertyType))
			{
			   // A calendar is stored as its millisecond count, which ConvertValueFromString turns
			   // back into a calendar through SpcfCalendar.CreateInstance.
			   returnValue = Convert.ToString(((SpcfCalendar) propertyValue).TimeInMilliseconds);
			}
			else if (typeof(SpcfDecimal).Equals(propertyType))
			{
			   returnValue = ((SpcfDecimal) propertyValue).ToString();
			}
			else if (typeof(SpcfItem).Equals(propertyType))
			{
			   SpcfItem item = (SpcfItem) propertyValue;

			   returnValue = item.Amount.ToString() + Delimiter + item.Description;
			}
			else if (typeof(SpcfItemizableDecimal).Equals(propertyType))
			{
			   // Only OriginalValue is kept; reading back builds a new SpcfItemizableDecimal from
			   // that single decimal.
			   returnValue = ((SpcfItemizableDecimal) propertyValue).OriginalValue.ToString();
			}
			else if (typeof(SpcfMoney).Equals(propertyType))
			{
			   returnValue = ((SpcfMoney) propertyValue).ToString();
			}
			else
			{
			   isSupportedType = false;
			}
		 }
		 catch (System.Exception e)
		 {
			throw new SpcfDynamicEntityDataException(string.Concat("Could not convert '", propertyValue.ToString(), "' to string representation of value of type '", propertyType, "':"), e);
		 }

		 // Thrown outside the try, so this error is not rewrapped as a conversion failure.
		 if (!isSupportedType)
		 {
			throw new SpcfDynamicEntityDataException(string.Concat("Unsupported Property type '", propertyType, "' for string representation of value '", propertyValue.ToString(), "'"));
		 }

		 return returnValue;
		}

		public static object ConvertValueFromString(Type propertyType, string valueString)
		{
		 SpcfParamValidator.CheckIsNotNull(propertyType, "propertyType", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);

		 if (valueString == null)
		 {
			return null;
		 }

		 object returnValue = null;
		 bool isSupportedType = true;
		 try
		 {
			if (typeof(string).Equals(propertyType))
			{
			   returnValue = valueString;
			}
			else if (typeof(int).Equals(propertyType))
			{
			   returnValue = Convert.ToInt32(valueString);
			}
			else if (typeof(long).Equals(propertyType))
			{
			   returnValue = Convert.ToInt64(valueString);
			}
			else if (typeof(double).Equals(propertyType))
			{
			   returnValue = Convert.ToDouble(valueString);
			}
			else if (typeof(bool).Equals(propertyType))
			{
			   returnValue = Convert.ToBoolean(valueString);
			}
			else if (typeof(SpcfUniqueId).Equals(propertyType))
			{
			   returnValue = ConvertStringToUniqueId(valueString);
			}
			else if (typeof(SpcfCalendar).Equals(propertyType))
			{
			   returnValue = SpcfCalendar.CreateInstance(Convert.ToInt64(valueString));
			}
			else if (typeof(SpcfDecimal).Equals(propertyType))
			{
			   returnValue = SpcfDecimal.CreateInstance(valueString);
			}
			else if (typeof(SpcfItem).Equals(propertyType))
			{
			   // Without a delimiter, IndexOf returns -1 and Substring(0, -1) throws, which the
			   // catch below reports as a failed conversion.
			   int index = valueString.IndexOf(Delimiter);

			   returnValue = new SpcfItem(valueString.Substring(index + 1), SpcfDecimal.CreateInstance(valueString.Substring(0, index)));
			}
			else if (typeof(SpcfItemizableDecimal).Equals(propertyType))
			{
			   returnValue = new SpcfItemizableDecimal(SpcfDecimal.CreateInstance(valueString));
			}
			else if (typeof(SpcfMoney).Equals(propertyType))
			{
			   returnValue = new SpcfMoney(SpcfDecimal.CreateInstance(valueString));
			}
			else
			{
			   isSupportedType = false;
			}
		 }
		 catch (System.Exception e)
		 {
			throw new SpcfDynamicEntityDataException(string.Concat("Could not convert value string '", valueString, "' to value of type '", propertyType, "': "), e);
		 }

		 if (!isSupportedType)
		 {
			throw new SpcfDynamicEntityDataException(string.Concat("Unsupported Property type '", propertyType, "' for value string '", valueString, "'"));
		 }

		 return returnValue;
		}

		public static string GetNonQueryPropertyName(int dynamicPosition)
		{

			return DynamicValuesPrefix + Convert.ToString(dynamicPosition);
		}

		/// <summary>
		/// Decimal and itemizable decimal qualify only up to precision 18; int, long, double, bool,
		/// calendar and money qualify at any precision; every other type, such as string,
		/// SpcfUniqueId or SpcfItem, never does.
		/// </summary>
		public static bool WillConvertToLongForQueries(Type propertyType, int precision)
		{
		 SpcfParamValidator.CheckIsNotNull(propertyType, "propertyType", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);

		 if (typeof(SpcfDecimal).Equals(propertyType) || typeof(SpcfItemizableDecimal).Equals(propertyType))
		 {
			return precision <= MaxPrecisionForConvertingToQueryLong;
		 }

		 return typeof(int).Equals(propertyType) || typeof(long).Equals(propertyType) || typeof(double).Equals(propertyType) || typeof(bool).Equals(propertyType) || typeof(SpcfCalendar).Equals(propertyType) || typeof(SpcfMoney).Equals(propertyType);

		}

		/// <summary>
		/// For example, an int at position 2 with the alias gives "DynamicValues.QueryValue2", a
		/// string at position 2 without it gives "Value2", and an SpcfDecimal of precision 20 also
		/// gets a ValueN name.
		/// </summary>
		public static string GetPropertyNameForQuery(Type propertyType, int dynamicPosition, int precision, bool includeAlias)
		{
		 SpcfParamValidator.CheckIsNotNull(propertyType, "propertyType", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);

		 if (WillConvertToLongForQueries(propertyType, precision))
		 {
			if (includeAlias)
			{
			   return DynamicValuesAlias + "." + DynamicValuesQueryPrefix + Convert.ToString(dynamicPosition);
			}
			return DynamicValuesQueryPrefix + Convert.ToString(dynamicPosition);
		 }

		 if (includeAlias)
		 {
			return DynamicValuesAlias + "." + DynamicValuesPrefix + Convert.ToString(dynamicPosition);
		 }
		 return DynamicValuesPrefix + Convert.ToString(dynamicPosition);
		}

		/// <summary>
		/// Precision 0 is passed so every decimal type passes this check; decimals that are too
		/// long are rejected by the digit limit further down.
		/// </summary>
		public static long ConvertNonNullValueToQueryLong(Type propertyType, object propertyValue, int scale)
		{
		 SpcfParamValidator.CheckIsNotNull(propertyType, "propertyType", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
		 SpcfParamValidator.CheckIsNotNull(propertyValue, "propertyValue", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);

		 if (!WillConvertToLongForQueries(propertyType, 0))
		 {
			throw new SpcfDynamicEntityDataException(string.Concat("Unsupported Property type '", propertyType, "' to convert to long for value '", propertyValue.ToString(), "'"));
		 }

		 long result = 0;
		 try
		 {
			if (typeof(int).Equals(propertyType))
			{
			   result = Convert.ToInt64(Convert.ToString(propertyValue));
			}
			else if (typeof(long).Equals(propertyType))
			{
			   result = (long) propertyValue;
			}
			else if (typeof(double).Equals(propertyType))
			{
			   // Non-negative values use the bits from SpcfMath.DoubleToLongBits as they are;
			   // negative values become long.MinValue minus those bits, and negative infinity is
			   // set to long.MinValue.
			   long longBits = SpcfMath.DoubleToLongBits((double) propertyValue);
			   if ((double) propertyValue == double.NegativeInfinity)
			   {
				  result = long.MinValue;
			   }
			   else if ((double) propertyValue < 0)
			   {
				  result = long.MinValue - longBits;
			   }
			   else
			   {
				  result = longBits;
			   }
			}
			else if (typeof(bool).Equals(propertyType))
			{
			   if ((bool) propertyValue)
			   {
				  result = 1;
			   }
			   else
			   {
				  result = 0;
			   }
			}
			else if (typeof(SpcfCalendar).Equals(propertyType))
			{
			   result = Convert.ToInt64(((SpcfCalendar) propertyValue).TimeInMilliseconds);
			}
			else if (typeof(SpcfDecimal).Equals(propertyType) || typeof(SpcfItemizableDecimal).Equals(propertyType) || typeof(SpcfMoney).Equals(propertyType))
			{
			   SpcfDecimal dec = null;

			   if (typeof(SpcfDecimal).Equals(propertyType))
			   {
				  dec = (SpcfDecimal) propertyValue;
			   }
			   else if (typeof(SpcfItemizableDecimal).Equals(propertyType))
			   {
				  dec = ((SpcfItemizableDecimal) propertyValue).OriginalValue;
			   }
			   else if (typeof(SpcfMoney).Equals(propertyType))
			   {
				  dec = (SpcfMoney) propertyValue;
			   }

			   if (dec != null)
			   {
					// The string form drives the conversion; with no '.' (or one at index 0),
					// "-Infinity", "Infinity" and "NAN" map to long.MinValue, long.MaxValue - 1
					// and long.MaxValue. Any other whole number gets ".0" appended when scale is
					// above 0, so it is scaled below; otherwise it is parsed directly.
					string cNumber = dec.ToString();
					int decimalPlace = cNumber.IndexOf(".");
					bool performWhole = true;
					if (decimalPlace <= 0)
					{
					  performWhole = false;
					  if (cNumber.Equals("-Infinity"))
					  {
						 result = long.MinValue;
					  }
					  else if (cNumber.Equals("Infinity"))
					  {
						 result = long.MaxValue - 1;
					  }
					  else if (cNumber.Equals("NAN"))
					  {
						 result = long.MaxValue;
					  }
					  else
					  {
						if (scale > 0)
						{
						  performWhole = true;
						  cNumber += ".0";
						  decimalPlace = cNumber.IndexOf(".");
						}
						else
						{
						 // Simple long
						 result = Convert.ToInt64(cNumber);
						}
					  }
					}
					// Moves the decimal point right by scale places and drops further fraction
					// digits: "123.45" with scale 3 gives "123" + "450" = 123450, "-1.5" with
					// scale 2 gives -150, and "1.239" with scale 2 gives 123.
					if (performWhole)
					{
					  // Do max before we do +1 for negative.
					  int maxResult = MaxPrecisionForConvertingToQueryLong;

					  // Account for a negative sign
					  if (dec.Sign == -1)
					  {
						 maxResult = maxResult + 1;
					  }

					  // Account for a decimal space
					  if (cNumber.Length > maxResult + 1)
					  {
						 // The limit allows 18 digits plus the '.', and one more character for a
						 // '-': a positive value with 19 digits is 20 characters and is rejected
						 // here. This exception is caught below and rewrapped with the general
						 // message.
						 throw new SpcfDynamicEntityDataException(string.Concat("Cannot convert value of type '", propertyType, "' to long for query because decimal value '", cNumber, "' exceeds ", maxResult, " digits"));
					  }

					  string wholeNumber = cNumber.Substring(0, decimalPlace);
					  string decimalNumber = cNumber.Substring(decimalPlace + 1);

					  // Eight zeros pad short fractions, so scales up to 8 always work; "1.5" with
					  // scale 10 has only 9 fraction characters, so Substring throws and is
					  // reported below.
					  decimalNumber = decimalNumber + "00000000";

					  cNumber = wholeNumber + decimalNumber.Substring(0, scale);

					  // Scaling can push the string past the limit again, for example 17 whole
					  // digits with scale 2; only the first 18 characters (19 if negative) are
					  // kept.
					  if (cNumber.Length > maxResult)
					  {
						 result = Convert.ToInt64(cNumber.Substring(0, maxResult));
					  }
					  else
					  {
						 result = Convert.ToInt64(cNumber);
					  }
					}
			   }
			}
		 }
		 catch (System.Exception e)
		 {
			throw new SpcfDynamicEntityDataException("Could not convert type: " + propertyType + " to Long for query", e);
		 }

		 return result;
		}

		/// <summary>
		/// A null value returns null without propertyType being checked; with a non-null value,
		/// WillConvertToLongForQueries rejects a null type, and scale is used only on the long
		/// path.
		/// </summary>
		public static object ConvertComparisonValueToActualPersistedType(Type propertyType, object propertyValue, int precision, int scale)
		{
		   if (propertyValue == null)
		   {
				return null;
		   }

		   object result;

		   if (WillConvertToLongForQueries(propertyType, precision))
		   {
			   result = ConvertNonNullValueToQueryLong(propertyType, propertyValue, scale);
		   }
		   else
		   {
				result = ConvertValueToString(propertyType, propertyValue);
		   }

		   return result;
		}

		private SpcfDynamicEntityDataConversionUtilities()
		{
		}
	}

}
