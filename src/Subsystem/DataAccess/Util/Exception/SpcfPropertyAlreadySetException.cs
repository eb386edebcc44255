using Intuit.Spc.Foundations.Portability;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Exception
{
    /// <summary>
    /// Thrown when a property that can only be set once is set again to another value.
    /// </summary>
    public class SpcfPropertyAlreadySetException : SpcfException
    {
        /// <summary>
        /// The message is the name plus " already set", for example "Type Parameters already set".
        /// </summary>
        public SpcfPropertyAlreadySetException(string propertyName)
            : base(propertyName + " already set", null, SpcfDataAccessErrorEnum.PropertyAlreadySet.Id, 0, SpcfArchitectureModuleEnum.DataAccess.Id)
        {
        }
    }
}
