// Stand-in for the Spc Foundations Portability layer, which is not part of this repository.
namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>Base of the framework's exceptions: a message with its error code. This stand-in keeps no sub-code or module.</summary>
    public abstract class SpcfException : System.Exception
    {
        protected SpcfException(string message, System.Exception cause, int errorCode, int errorSubCode, int moduleId)
            : base(message, cause)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }

    public class SpcfInvalidOperationException : SpcfException
    {
        public SpcfInvalidOperationException(string message, int errorCode, int errorSubCode, int moduleId)
            : base(message, null, errorCode, errorSubCode, moduleId) { }

        public SpcfInvalidOperationException(string message, int moduleId) : this(message, 0, 0, moduleId) { }
    }

    public class SpcfIllegalArgumentException : SpcfException
    {
        public SpcfIllegalArgumentException(string message, int errorCode, int errorSubCode, int moduleId)
            : base(message, null, errorCode, errorSubCode, moduleId) { }

        public SpcfIllegalArgumentException(string message, int moduleId) : this(message, 0, 0, moduleId) { }
    }

    public class SpcfArgumentNullException : SpcfException
    {
        public SpcfArgumentNullException(string message, int errorCode, int errorSubCode, int moduleId)
            : base(message, null, errorCode, errorSubCode, moduleId) { }

        public SpcfArgumentNullException(string message, int moduleId) : this(message, 0, 0, moduleId) { }
    }

    public class SpcfUnsupportedOperationException : SpcfException
    {
        public SpcfUnsupportedOperationException(string message, int errorCode, int errorSubCode, int moduleId)
            : base(message, null, errorCode, errorSubCode, moduleId) { }

        public SpcfUnsupportedOperationException(string message, int moduleId) : this(message, 0, 0, moduleId) { }
    }

    public class SpcfIndexOutOfBoundsException : SpcfException
    {
        public SpcfIndexOutOfBoundsException(System.Exception cause) : base(cause.Message, cause, 0, 0, 0) { }
    }

    public class SpcfNoSuchElementException : SpcfException
    {
        public SpcfNoSuchElementException(string message) : base(message, null, 0, 0, 0) { }
    }

    public class SpcfConcurrentModificationException : SpcfException
    {
        public SpcfConcurrentModificationException(System.Exception cause) : base(cause.Message, cause, 0, 0, 0) { }
    }
}
