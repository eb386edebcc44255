namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Query
{
	/// <summary>
	/// This is the public base interface for all SpcfExpressions. Please
	/// follow the conventions established by the other expressions
	/// (eg SpcfEqualsExpression) when you build your own expressions.
	/// </summary>
	public interface ISpcfExpression
	{
        /// <summary>No setter, please.</summary>
		SpcfExpressionType ExpressionType { get;  }
	}
}
