namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
	/// <summary>
	/// This interface allows an object to be notified when a collection it
	/// owns has been changed.
	/// </summary>
	public interface ISpcfCollectionChangedNotifier
	{
		/// <summary>
		/// This method will be called whenever a data collection assigend this
		/// object as its changed notifier is modified.
		/// </summary>
		void OnCollectionChanged();
	}
}
