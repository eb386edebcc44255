using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
	/// <summary>This class supports duplicates by tag names - it's one object,
	/// which includes all duplicates</summary>

	public interface ISpcfUnmodifiableTaggedValueDataList<T> : ISpcfNonGenericDataList
	{
		//if two items have same tag, you'll only get one back
		//use allValues to get all of the values with the tag
		T GetValue(string tag);

		//returns a list of values with the same tag
		SpcfList<T> GetAllValues(string tag);

		//given a tag, true if a value is tagged with it
		bool IsTagUsed(string tag);

		//returns the actual value, tag pair in the collection
		//do not modify it unless you know what you're doing

		ISpcfIterator<ISpcfTaggedValue<T>> TaggedValueIterator { get; }

		/// <summary>
		/// This view drops AddTag, RemoveTag and Default; Default cannot even be read through it.
		/// </summary>
		ISpcfUnmodifiableTaggedValueDataList<T> UnmodifiableTaggedValueDataList { get; }
	}

}
