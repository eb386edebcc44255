using System;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
	/// <summary>
	/// Untyped set view; items come back as object, and typed iteration is on
	/// ISpcfUnmodifiableDataSet.
	/// </summary>
	public interface ISpcfNonGenericDataSet : ISpcfDataCollection
	{
		// 
		// iterator that returns non-generic items of data contained in the set

		ISpcfIterator<object> ObjectIterator { get;  }

        /// <summary>
        /// See the ISpcfDataCollection interface for when and how to use this.
        /// </summary>
        [Obsolete("Use SpcfPortType.Equals(that) instead.")]
        System.Type TypeOfT { get; }
	}
}
