using System;

namespace Torrira.Business.Exceptions
{
    /// <summary>
    /// A business error named by a resource key (ErrorCode) with the arguments of its text;
    /// UnhandledExceptionFilter answers it as 400 with both.
    /// </summary>
    public class LocalizableException : Exception
    {
        public LocalizableException(string errorCode, params object[] arguments) : base(errorCode)
        {
            ErrorCode = errorCode;
            Arguments = arguments;
        }

        public string ErrorCode { get; private set; }

        public object[] Arguments { get; private set; }
    }
}
