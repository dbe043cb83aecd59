/*
 * Turns a failed MethodResult from the questionnaire manager web service into a specific
 * exception. HandleQuestionnairePublishMethodResult adds one publish-only check and then hands off
 * to HandleMethodResult. HandleMethodResult checks the error code first. It then removes the log
 * hint from the message with GetExceptionMessage and compares the shortened text with known
 * messages, a rename pattern and directory-server exception classes. Anything unmatched is logged
 * and thrown as a plain Exception, and a successful result passes through with no effect.
 */
using System;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using Evsano.Framework.Utilities;
using Evsano.API.Exceptions;
using Evsano.Resources;
using Torrira.Diagnostic;


namespace Evsano.Data.Services
{
    public class QuestionnaireManagerServiceResultHandler
    {
        /// <summary>
        /// GetExceptionMessage cuts the message at this text, so "Permission denied.   See
        /// WebService logs for more details about the error!" becomes "Permission denied" before
        /// matching.
        /// </summary>
        public const string ExceptionMessageSuffix = ".   See WebService logs for more details about the error!";

        private class ErrorCode
        {
            /// <summary>
            /// Matched before any message text, so a result with this code becomes a publish
            /// failure whatever its message says.
            /// </summary>
            public const int QuePublishFailed = 19999;
        }
        private class ExceptionClass
        {
            public const string FileNotFound = "System.IO.FileNotFoundException";
        }
        private class ExceptionMessage
        {
            /// <summary>
            /// These are matched with Equals, which is exact and case-sensitive, after the suffix
            /// is removed; any change in wording on the service side falls through to the generic
            /// Exception.
            /// </summary>
            public const string Unauthorized = "User not authenticated";
            public const string PermissionDenied = "Permission denied";
            public const string InvalidFileExt = "The file extension is not allowed!";
            public const string QueCurrentlyInUse = "This questionnaire is currently in use by 1 or more projects";
            public const string QueLocked = "Questionnaire is locked by another user.";
            public const string CannotDeleteQuestionnaireFolder = "Unable to delete the questionnaire folder. The folder is not empty.";
        }

        public void HandleQuestionnairePublishMethodResult(MethodResult result)
        {
            // Only publish calls treat a missing file as a lock conflict; the same result passed
            // straight to HandleMethodResult would end as a generic Exception.
            if (!result.Success && result.ExceptionClass == ExceptionClass.FileNotFound)
            {
                throw new QuestionnairePublishFailedLockedException();
            }

            HandleMethodResult(result);
        }

        public void HandleMethodResult(MethodResult result)
        {
            if (!result.Success)
            {
                if (result.ErrorCode == ErrorCode.QuePublishFailed)
                {
                    throw new QuestionnairePublishFailedException();
                }

                // The original message is kept for the log below, while this shortened form is
                // used for matching and for the thrown message.
                string exceptionMessage = GetExceptionMessage(result.ExceptionMessage);

                if (exceptionMessage.Equals(ExceptionMessage.Unauthorized))
                {
                    //User must be logged to access this function
                    throw new UserUnauthorizedException(false);

                }
                else if (exceptionMessage.Equals(ExceptionMessage.PermissionDenied))
                {
                    //User do not have access rights
                    throw new PermissionDeniedException();

                }
                else if (exceptionMessage.Equals(ExceptionMessage.InvalidFileExt))
                {
                    //File extension not allowed
                    throw new InvalidFileFormatException();

                }
                else if (exceptionMessage.Equals(ExceptionMessage.QueCurrentlyInUse))
                {
                    //Que used in projects cannot be deleted
                    throw new DeleteQuestionnaireConflictException();

                }
                else if (exceptionMessage.Equals(ExceptionMessage.QueLocked))
                {
                    //Que Locked by other user
                    throw new QuestionnaireLockedException();

                }
                else if (global::System.Text.RegularExpressions.Regex.IsMatch(exceptionMessage, "Cannot rename questionnaire group \\d+ to .+"))
                {
                    //Que already exists in the folder
                    throw new ItemAlreadyExistsException();

                }
                else if (exceptionMessage.Equals(ExceptionMessage.CannotDeleteQuestionnaireFolder))
                {
                    //delete folder
                    throw new QuestionnaireFolderNotEmptyException();
                }
                else if (result.ExceptionClass.StartsWith("Torrira.Errors.DirectoryServer"))
                {
                    // For unknown ids this returns without throwing, so control reaches the
                    // logging and generic throw below, and such errors are logged twice.
                    HandleDirectoryServerError(exceptionMessage);
                }

                // Reached for every failure no branch above converted into a specific exception.
                Logger.Error(null, "ErrorCode: {0}, ExceptionClass: {1}, ExceptionMessage: {2}", result.ErrorCode, result.ExceptionClass, result.ExceptionMessage);

                throw new Exception(exceptionMessage);
            }
        }

        protected string GetExceptionMessage(string originalExceptionMessage)
        {
            // Gives a readable message instead of letting IndexOf run on null.
            if (string.IsNullOrEmpty(originalExceptionMessage))
            {
                return Resources.ErrorMessages.UnexpectedError;
            }

            int suffixIndex = originalExceptionMessage.IndexOf(QuestionnaireManagerServiceResultHandler.ExceptionMessageSuffix);

            // Only the first match counts; everything after it is dropped.
            if (suffixIndex > -1)
            {
                return originalExceptionMessage.Substring(0, suffixIndex);
            }

            return originalExceptionMessage;
        }

        protected void HandleDirectoryServerError(string exceptionMessage)
        {
            uint errorId = DirectoryServerError.GetErrorId(exceptionMessage);

            // Each listed group throws its own exception type; any other id only logs.
            switch (errorId)
            {
                //permission denied error
                case 2:
                case 4:
                    throw new PermissionDeniedException();
                //can not add user as it already exists in the Active Directory
                case 8:
                case 0xC:
                case 0xe:
                    throw new ItemAlreadyExistsException();
                //user not found
                case 1001:
                case 1002:
                case 1003:
                    throw new ItemNotFoundException(null, "");
                //password expired error
                case 30:
                    throw new PasswordExpiredException(string.Empty, string.Empty);
                // No throw here; HandleMethodResult relies on this to go on to its generic
                // Exception.
                default:
                    Logger.Error(null, "Unhandled DirectoryServer error. ErrorID: {0}. ExceptionMessage: {1}", errorId, exceptionMessage); break;

            }
        }
    }
}
