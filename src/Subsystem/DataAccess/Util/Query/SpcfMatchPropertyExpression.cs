/*
 * Compares one property with another property rather than with a constant, as in PropertyEqual or
 * PropertyLessThan; the second property is kept in mOtherPropertyId.
 */
namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Query
{

	using Intuit.Spc.Foundations.Portability;
	using SpcfBasicPropertyId = Intuit.Spc.Foundations.Subsystem.DataAccess.Util.SpcfBasicPropertyId;

	public sealed class SpcfMatchPropertyExpression : SpcfPropertyExpression
	{
		private SpcfBasicPropertyId mOtherPropertyId;

		internal SpcfMatchPropertyExpression(SpcfExpressionType type, SpcfBasicPropertyId propertyId, SpcfBasicPropertyId otherPropertyId) : base(type, propertyId)
		{
			SpcfParamValidator.CheckIsNotNull(otherPropertyId, "otherPropertyId", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);

			mOtherPropertyId = otherPropertyId;
		}

		public SpcfBasicPropertyId OtherPropertyId
		{
			get
			{
				return mOtherPropertyId;
			}
		}

		/// <summary>
		/// A dynamic property id supplies its query column name through PropertyNameForQuery; any
		/// other id falls back to PropertyIdName, so this is the name to place in the query.
		/// </summary>
		public string OtherPropertyName
		{
		   get
		   {
			   if (mOtherPropertyId is ISpcfBasicDynamicPropertyId)
			   {
				  return ((ISpcfBasicDynamicPropertyId) mOtherPropertyId).PropertyNameForQuery;
			   }
			   return mOtherPropertyId.PropertyIdName;
		   }
		}
	}

}
