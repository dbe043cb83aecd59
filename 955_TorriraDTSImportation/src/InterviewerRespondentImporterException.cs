/*
 * Declares a custom exception deriving from System.Exception, whose constructors pass an optional
 * message and inner exception straight to the base class.
 */
namespace Torrira.DTS.Importation
{

    #region Namespaces

    using System;

    #endregion

    public class InterviewerRespondentImporterException : Exception
    {

        #region Public Methods and Operators

        public InterviewerRespondentImporterException()
        {
        }

        public InterviewerRespondentImporterException(String _message)
            : base(_message)
        {
        }

        /// <summary>
        /// The base stores the causing exception as InnerException, so a caught lower-level failure
        /// can be wrapped without losing it.
        /// </summary>
        public InterviewerRespondentImporterException(String _message, Exception _innerException)
            : base(_message, _innerException)
        {
        }

        #endregion
    }
}
