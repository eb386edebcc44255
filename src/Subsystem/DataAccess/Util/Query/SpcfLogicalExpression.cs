/*
 * A binary tree node that joins two sub-expressions under a caller-supplied expression type; query
 * builders walk it through Lhs and Rhs.
 */
namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Query
{

	using Intuit.Spc.Foundations.Portability;

	public sealed class SpcfLogicalExpression : SpcfExpression
	{
		private ISpcfExpression mLhs;
		private ISpcfExpression mRhs;

		/// <summary>
		/// Both operands must be non-null; being internal, it can only be called within this
		/// assembly.
		/// </summary>
		internal SpcfLogicalExpression(SpcfExpressionType type, ISpcfExpression lhs, ISpcfExpression rhs) : base(type)
		{
			SpcfParamValidator.CheckIsNotNull(lhs, "lhs", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			SpcfParamValidator.CheckIsNotNull(rhs, "rhs", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);

			mLhs = lhs;
			mRhs = rhs;
		}

		public ISpcfExpression Lhs
		{
			get
			{
				return mLhs;
			}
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
