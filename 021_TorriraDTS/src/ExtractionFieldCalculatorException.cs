using System;

namespace Torrira.DTS
{
    /// <summary>
    /// Represents an Exception class for the extraction field calculator class
    /// </summary>
    public class ExtractionFieldCalculatorException : Exception
    {
        /// <summary>
        /// Lets the caller tell a fatal error apart from a warning that can be confirmed, such as
        /// positions that would be overwritten.
        /// </summary>
        private CalculatorExceptionType exceptionType;

        /// <summary>
        /// Constructor that allows the exception type to be defined
        /// </summary>
        /// <param name="message">The error message reflected by this exception</param>
        /// <param name="_exceptionType">The exception type</param>
        public ExtractionFieldCalculatorException(string message, CalculatorExceptionType _exceptionType) : base(message)
        {
            exceptionType = _exceptionType;
        }
        /// <summary>
        /// Constructorthat allows the exception type to be defined and the sub-exception
        /// that may affect the flow of the current exception
        /// </summary>
        /// <param name="message">The error message reflected by this exception</param>
        /// <param name="_exceptionType">The exception type</param>
        /// <param name="innerException">the inner exception reflected by this exception</param>
        public ExtractionFieldCalculatorException(string message, CalculatorExceptionType _exceptionType, Exception innerException) : base(message, innerException)
        {
            exceptionType = _exceptionType;
        }

        /// <summary>
        /// Constructor that allows the exception type to be defined
        /// </summary>
        /// <param name="message">The error message reflected by this exception</param>
        public ExtractionFieldCalculatorException(string message) : base(message)
        {
            exceptionType = CalculatorExceptionType.FatalError;
        }
        /// <summary>
        /// Constructorthat allows the exception type to be defined and the sub-exception
        /// that may affect the flow of the current exception
        /// </summary>
        /// <param name="message">The error message reflected by this exception</param>
        /// <param name="innerException">the inner exception reflected by this exception</param>
        public ExtractionFieldCalculatorException(string message, Exception innerException) : base(message, innerException)
        {
            exceptionType = CalculatorExceptionType.FatalError;
        }

        /// <summary>
        /// Gets the the exception type reflected by this exception
        /// </summary>
        public CalculatorExceptionType ExceptionType
        {
            get { return exceptionType; }
            set { exceptionType = value; }
        }


    }
}
