/*
 * Exposes a single read-only value of type T as Data.
 */
namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
	public interface ISpcfDataWrapper<T>
	{
		T Data { get; }
	}
}
