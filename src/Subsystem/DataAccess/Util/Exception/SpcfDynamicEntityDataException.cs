/*
 * Reports a failed conversion of a dynamic entity value under the DynamicEntityDataError code of
 * the data access module, with sub-code 0; the message-only constructor passes a null cause.
 */
using Intuit.Spc.Foundations.Portability;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Exception
{
    /// <summary>
    /// Thrown when a dynamic entity value cannot be converted.
    /// </summary>
    public class SpcfDynamicEntityDataException : SpcfException
    {
        public SpcfDynamicEntityDataException(string message)
            : this(message, null)
        {
        }

        public SpcfDynamicEntityDataException(string message, System.Exception cause)
            : base(message, cause, SpcfDataAccessErrorEnum.DynamicEntityDataError.Id, 0, SpcfArchitectureModuleEnum.DataAccess.Id)
        {
        }
    }
}
