using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
	public interface ISpcfUnmodifiableTaggedValueDataSet<T> : ISpcfNonGenericDataSet
	{
		//if two items have same tag, you'll only get one back
		T GetValue(string tag);

		//given a tag, true if a value is tagged with it
		bool IsTagUsed(string tag);

		//returns the actual value, tag pair in the collection
		//do not modify it unless you know what you're doing

		ISpcfIterator<ISpcfTaggedValue<T>> TaggedValueIterator { get; }

		/// <summary>
		/// Unlike the list form there is no GetAllValues, so a tag shared by several values yields
		/// only one.
		/// </summary>
		ISpcfUnmodifiableTaggedValueDataSet<T> UnmodifiableTaggedValueDataSet { get; }
	}

}
