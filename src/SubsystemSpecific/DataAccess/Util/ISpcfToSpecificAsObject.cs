namespace Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util 
{
    /// <summary>
    /// Only implemented in .NET until a need arises to implement and unit test the
    /// feature in Java/J2ME environments.
    /// </summary>
    public interface ISpcfToSpecificAsObject 
    {
        /// <summary>Hook to boxed specifics.</summary>
        object ToSpecificAsObject();
    }
}
