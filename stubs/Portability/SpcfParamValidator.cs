// Stand-in for the Spc Foundations Portability layer, which is not part of this repository.
using System;

namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>Checks arguments and throws the framework's argument exceptions.</summary>
    public static class SpcfParamValidator
    {
        public static void CheckIsNotNull(object param, string paramName)
        {
            CheckIsNotNull(param, paramName, 0, 0, 0);
        }

        public static void CheckIsNotNull(object param, string paramName, int errorCode, int errorSubCode, int moduleId)
        {
            if (param == null)
            {
                throw new SpcfArgumentNullException(paramName + " must not be null", errorCode, errorSubCode, moduleId);
            }
        }

        public static void CheckIsNotNullOrEmptyArray(Array param, string paramName, int moduleId)
        {
            CheckIsNotNullOrEmptyArray(param, paramName, 0, 0, moduleId);
        }

        public static void CheckIsNotNullOrEmptyArray(Array param, string paramName, int errorCode, int errorSubCode, int moduleId)
        {
            CheckIsNotNull(param, paramName, errorCode, errorSubCode, moduleId);
            if (param.Length == 0)
            {
                throw new SpcfIllegalArgumentException(paramName + " must not be empty", errorCode, errorSubCode, moduleId);
            }
        }

        public static void CheckIsNotNullOrBlankString(string param, string paramName, int errorCode, int errorSubCode, int moduleId)
        {
            CheckIsNotNull(param, paramName, errorCode, errorSubCode, moduleId);
            if (param.Trim().Length == 0)
            {
                throw new SpcfIllegalArgumentException(paramName + " must not be blank", errorCode, errorSubCode, moduleId);
            }
        }
    }
}
