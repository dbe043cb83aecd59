using System;

namespace Torrira.DTS.Adaptor
{
    /// <summary>
    /// Exception That can be throws by functions of adaptor class for dts task services
    /// </summary>
    [Serializable]
    public class DTSTaskException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the System.Exception class.
        /// </summary>
        public DTSTaskException() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the System.Exception class with a specified
        /// error message and a reference to the inner exception that is the cause of
        /// this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">
        /// The exception that is the cause of the current exception. If the innerException
        /// parameter is not null, the current exception is raised in a catch block that
        /// handles the inner exception.
        /// </param>
        public DTSTaskException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
