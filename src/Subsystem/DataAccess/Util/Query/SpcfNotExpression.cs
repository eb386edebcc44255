/*
 * Negates a single non-null sub-expression with the type fixed to Not; the operand is named Rhs,
 * as in SpcfLogicalExpression.
 */
namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Query
{

	using Intuit.Spc.Foundations.Portability;

	public sealed class SpcfNotExpression : SpcfExpression
	{
		private ISpcfExpression mRhs;
		internal SpcfNotExpression(ISpcfExpression rhs) : base(SpcfExpressionType.Not)
		{
			SpcfParamValidator.CheckIsNotNull(rhs, "rhs", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			mRhs = rhs;
		}

		public ISpcfExpression Rhs
		{
			get
			{
				return mRhs;
			}
		}
	}

}
