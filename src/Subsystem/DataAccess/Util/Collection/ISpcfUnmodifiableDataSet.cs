using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
	public interface ISpcfUnmodifiableDataSet<T> : ISpcfNonGenericDataSet
	{

		//true if item being checked exists in the set
		//known gotcha -> if it does not exist, and it's of a descendant type, 
		//false is returned, not an exception (dynamic cast failed)
		bool Contains( object obj);

		//this returns a typed iterator

		ISpcfIterator<T> Iterator { get;  }

		/// <summary>
		/// Declared type has no Add or Remove; Clear is still inherited from ISpcfDataCollection.
		/// </summary>
		ISpcfUnmodifiableDataSet<T> UnmodifiableDataSet { get; }
	}

}
