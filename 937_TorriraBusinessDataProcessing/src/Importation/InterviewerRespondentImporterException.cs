/*
 * Declares an Exception subtype whose three constructors hand the base class nothing, a message,
 * or a message plus the causing exception.
 */
using System;

namespace Torrira.Business.DataProcessing.Importation {
    /// <summary>
    /// Exception class for the interviewer respondent importer
    /// </summary>
    public class InterviewerRespondentImporterException : Exception {
        public InterviewerRespondentImporterException() {
        }

        public InterviewerRespondentImporterException(string _message) : base(_message) {
        }

        /// <summary>
        /// Passing the cause through keeps it in InnerException, so the original failure stays
        /// visible when this exception is rethrown.
        /// </summary>
        public InterviewerRespondentImporterException(string _message, Exception _innerException) : base(_message, _innerException) {
        }
    
    }
}
