using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
	/// <summary>This class supports duplicates by tag names - it's one object,
	/// which includes all duplicates - any more readonly functions are left
	/// to the interface</summary>

	public interface ISpcfTaggedValueDataList<T> : ISpcfUnmodifiableTaggedValueDataList<T> {
		/// <summary>
		/// AddTag returns void while RemoveTag returns bool, so callers can only check the outcome
		/// of removal.
		/// </summary>
		void AddTag(T val, string tag);

		//removes the tag from the value
		bool RemoveTag(T val, string tag);

		//default values are considered "untagged" objects, ie they have the
		//untagged tag - they also work slightly different re: insert/remove

		T Default { get; set; }
	}

}
