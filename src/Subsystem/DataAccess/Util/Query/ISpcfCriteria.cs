/*
 * Collects the parts of a query against one class: filter expressions, sort orders, paths, and a
 * window of results given by a first result and a maximum count.
 */
using System;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Query
{
	public interface ISpcfCriteria
    {
		void AddExpression(ISpcfExpression expression);
		void AddExpressions(SpcfList<ISpcfExpression> expressions);
		void RemoveExpression(ISpcfExpression expression);

		void AddOrder(SpcfCriteriaOrder order);
		void AddOrders(SpcfList<SpcfCriteriaOrder> orders);
		void RemoveOrder(SpcfCriteriaOrder order);

		void AddPath(SpcfPath path);
		void AddPaths(SpcfList<SpcfPath> paths);
		void RemovePath(SpcfPath path);

		//default is beginning and everything
		void AddRange(int firstResult, int maxResults);
		void RemoveRange();

		Type CriteriaClass { get;  }

		SpcfList<ISpcfExpression> Expressions { get; }

		SpcfList<SpcfCriteriaOrder> Orders { get; }

		SpcfList<SpcfPath> Paths { get; }

		/// <summary>
		/// These can also be read or set directly, apart from AddRange and RemoveRange.
		/// </summary>
		int FirstResult{ get; set; }
		int MaxResults{ get; set; }
    }
}
