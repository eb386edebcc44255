/*
 * Compares a property with a stored constant, converting the constant to its persisted form when
 * the property is dynamic.
 */
namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Query
{

	using Intuit.Spc.Foundations.Portability;
	using SpcfBasicPropertyId = Intuit.Spc.Foundations.Subsystem.DataAccess.Util.SpcfBasicPropertyId;

	public sealed class SpcfMatchValueExpression : SpcfPropertyExpression
	{
		private object mPropertyValue;

		internal SpcfMatchValueExpression(SpcfExpressionType type, SpcfBasicPropertyId propertyId, object propertyValue) : base(type, propertyId)
		{
			mPropertyValue = propertyValue;
		}

		/// <summary>
		/// Value-only form with no property id passed; unless PropertyId is a dynamic id,
		/// PropertyValue returns mPropertyValue unconverted.
		/// </summary>
		internal SpcfMatchValueExpression(SpcfExpressionType type, object propertyValue) : base(type)
		{
			mPropertyValue = propertyValue;
		}

		public object PropertyValue
		{
			get
			{

				// The conversion runs again on every read; the result is not cached.
				if (PropertyId is ISpcfBasicDynamicPropertyId)
				{
						return ((ISpcfBasicDynamicPropertyId) PropertyId).ConvertComparisonValueToActualPersistedType(mPropertyValue);
				}
				return mPropertyValue;
			}
		}
	}

}
