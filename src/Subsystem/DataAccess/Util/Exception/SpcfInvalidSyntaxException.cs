using Intuit.Spc.Foundations.Portability;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Exception
{
    /// <summary>
    /// Thrown when a name does not match the syntax it must have.
    /// </summary>
    public class SpcfInvalidSyntaxException : SpcfException
    {
        /// <summary>
        /// Carries no cause. Always reports the InvalidSyntax id under the DataAccess module.
        /// </summary>
        public SpcfInvalidSyntaxException(string message)
            : base(message, null, SpcfDataAccessErrorEnum.InvalidSyntax.Id, 0, SpcfArchitectureModuleEnum.DataAccess.Id)
        {
        }
    }
}
