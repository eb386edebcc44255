using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
	/// <summary>
	/// This interface represents an object in a collection of tagged objects
	/// (ie objects tagged with strings, not to be confused with tagged pointers).
	/// </summary>
	/// <typeparam name="T">The type of the object being tagged.</typeparam>
	public interface ISpcfTaggedValue<T>
	{
		//if it is this is the value for the ""default""
		//tag, and we'll write it out without the tag for
		//backwards compatibility
		bool IsDefaultValue();
		/// <returns>The tagged object.</returns>
		T Value { get; }
		/// <returns>The tags applied to this object.</returns>
		ISpcfUnmodifiableDataSet<string> Tags { get; }
	}
}
