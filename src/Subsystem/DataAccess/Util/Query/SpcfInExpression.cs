/*
 * An In condition: one property and a set of candidate values. Nulls are rejected at construction,
 * and for dynamic properties each read of Values converts the values to their persisted form.
 */
namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Query
{

	using Intuit.Spc.Foundations.Portability;
	using SpcfBasicPropertyId = Intuit.Spc.Foundations.Subsystem.DataAccess.Util.SpcfBasicPropertyId;

	public sealed class SpcfInExpression : SpcfPropertyExpression
	{
		private object[] mValues;

		internal SpcfInExpression(SpcfBasicPropertyId propertyId, object[] values) : base(SpcfExpressionType.In, propertyId)
		{
			// A null array and any null element are rejected; an empty array is accepted.
			SpcfParamValidator.CheckIsNotNull(values, "values", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			foreach (object value in values)
			{
				SpcfParamValidator.CheckIsNotNull(value, "value", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			}
			mValues = values;
		}

		public object[] Values
		{
			get
			{
				// A dynamic property id gets a new array of converted values and mValues is left
				// unchanged; any other id gets the stored array itself, so callers who change it
				// change this expression.
				if (PropertyId is ISpcfBasicDynamicPropertyId)
				{
					 ISpcfBasicDynamicPropertyId propertyId = (ISpcfBasicDynamicPropertyId) PropertyId;
					 object[] result = new object[mValues.Length];
					 for (int count = 0; count < mValues.Length; count++)
					 {
						result[count] = propertyId.ConvertComparisonValueToActualPersistedType(mValues[count]);
					 }
					 return result;
				}
				return mValues;
			}
		}

	}

}
