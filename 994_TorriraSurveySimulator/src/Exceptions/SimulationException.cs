using System;

namespace Torrira.SurveySimulator.Exceptions
{
    /// <summary>
    /// Represents a custom exception for simulation-related errors.
    /// </summary>
    public class SimulationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimulationException"/> class.
        /// </summary>
        public SimulationException() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SimulationException"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
        public SimulationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
