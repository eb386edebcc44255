using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
	public interface ISpcfUnmodifiableDataList<T> : ISpcfNonGenericDataList
	{

		//returns the actual item at the index in the list - it doesn't copy it
		//do not modify this object unless you know what you're doing

		T GetItem( int index);

		//contains - same as containsObject in PP

		bool Contains( object obj);

		ISpcfIterator<T> Iterator { get; }

		/// <summary>
		/// Typed without Add or Remove, though Clear still comes through ISpcfDataCollection.
		/// </summary>
		ISpcfUnmodifiableDataList<T> UnmodifiableDataList {get;}
	}
}
