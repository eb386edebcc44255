namespace Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util
{
	/// <summary>
	/// This namespace contains data access utility classes that are commonly used across modules
	/// </summary>
    class NamespaceDoc
    {
    }
}
