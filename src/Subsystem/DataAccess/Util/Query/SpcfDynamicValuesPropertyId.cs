/*
 * Property id whose name is always the constant "__DynamicValues", returned by an override rather
 * than stored; the parameterless base constructor skips name validation, which that name would
 * fail because it starts with underscores.
 */
namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Query
{

	using SpcfBasicPropertyId = Intuit.Spc.Foundations.Subsystem.DataAccess.Util.SpcfBasicPropertyId;

	public sealed class SpcfDynamicValuesPropertyId : SpcfBasicPropertyId
	{
		public SpcfDynamicValuesPropertyId() : base()
		{
		}

		public override string PropertyIdName
		{
			get
			{
				return SpcfDynamicEntityDataConversionUtilities.DynamicValuesProperty;
			}
		}
	}

}
