using System;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
	/// <summary>
	/// This interface represents simple lists, lists that only know objects.
	/// It should be used when your code doesn't respect type information
	/// (eg it only adds non-nulls). Otherwise, use the typed counterparts of
	/// this interface.
	/// </summary>
	public interface ISpcfNonGenericDataList : ISpcfDataCollection
	{
		/// <summary>Interates through the contents of the list.</summary>
		ISpcfIterator<object> ObjectIterator { get; }

		/// <summary>
		/// Returns the item at the given index.
		/// </summary>
		object ItemGet(int index);

        /// <summary>
        /// See the ISpcfDataCollection interface for when and how to use this.
        /// </summary>
        [Obsolete("Use SpcfPortType.Equals(that) instead.")]
		System.Type TypeOfT { get; }
	}
}
