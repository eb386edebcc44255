namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
	/// <summary>
	/// Set form of the tagged list; its read side has no GetAllValues.
	/// </summary>
	public interface ISpcfTaggedValueDataSet<T> : ISpcfUnmodifiableTaggedValueDataSet<T>
	{
		void AddTag(T val, string tag);

		//removes the tag from the value
		bool RemoveTag(T val, string tag);

		//default values are considered "untagged" objects, ie they have the
		//untagged tag - they also work slightly different re: insert/remove

		T Default { get; set; }
	}

}
