/*
 * Turns an unhandled request exception into a log entry and, where it applies, a move to an error
 * page. It first digs a survey engine exception out of any wrapping exceptions, then offers it to
 * the shared SurveyEngineErrorActions instance. If that takes no action, access errors go to
 * InvalidAccess.aspx and other engine errors go to ProjectError.aspx. Other exceptions are split
 * into invalid client ids, HTTP errors and everything else, which is only logged.
 * FormatRespondentInformation adds the current session, page and respondent details to the log
 * lines.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;

using Torrira.SurveyEngine.BLL.Context;
using Evsano.API.Exceptions.SurveyEngine;
using Torrira.Diagnostic;
using Evsano.API.SurveyEngine;
using System.Data.SqlClient;

namespace Torrira.SurveyEngine
{
    public static class SurveyEngineErrorHandler
    {
        /// <summary>
        /// Static, so the redirect URLs it memoises per access reason last as long as the
        /// application.
        /// </summary>
        public static SurveyEngineErrorActions customActions = new SurveyEngineErrorActions();

        public static void HandleError(HttpApplication application, Exception exception)
        {
            // Only wrapped exceptions are searched. An exception that is already a survey engine
            // exception, or that has no inner exception, is used as is.
            if (!(exception is SurveyEngineException) && exception.InnerException != null)
                exception = SearchInnerExceptionForSurveyEngine(exception);

            if (exception is SurveyEngineException)
            {
                if (customActions.HandleException(application, exception as SurveyEngineException) == false)
                {
                    if (exception is InvalidSurveyAccessException)
                    {
                        Logger.Warning("{0}; Reason={1} Redirecting to InvalidAccess.aspx; CallStack={2}", exception.Message, (exception as InvalidSurveyAccessException).Reason.ToString(), exception.ToString());

                        var invalidAccessException = (InvalidSurveyAccessException)exception;
                        // Server.Transfer runs the error page within the same request, so the
                        // browser keeps its URL. For reason 3 and a respondent whose language is
                        // fr, the target is ~/InvalidAccess.aspx?R=3&lang=fr. Without a
                        // respondent, the lang parameter is left out.
                        application.Server.Transfer($"~/InvalidAccess.aspx?R={(int)invalidAccessException.Reason}{(invalidAccessException.Respondent != null ? $"&lang={invalidAccessException.Respondent.Language}" : "")}");
                    }
                    else
                    {
                        Logger.Warning("{0}; Reason={1}; Info: {2}\r\n Redirecting to ProjectError.aspx;", exception.Message, (exception as SurveyEngineException).ErrorMessageCode.ToString(), FormatRespondentInformation());
                        // The error code is passed as its number. Only an expired-access exception
                        // with a non-empty language adds a lang parameter.
                        var destination = $"~/ProjectError.aspx?ErrorCode={(int)(exception as SurveyEngineException).ErrorMessageCode}";
                        if (exception is RespondentAccessExpiredException)
                        {
                            var respondentException = exception as RespondentAccessExpiredException;
                            if (!string.IsNullOrEmpty(respondentException.Language))
                            {
                                destination = $"{destination}&lang={respondentException.Language}";
                            }
                        }

                        application.Server.Transfer(destination);
                    }
                }
            }
            else
            {
                // An invalid client id is reported through the same access page, using the
                // InvalidClientId reason.
                if (exception is Evsano.API.Exceptions.InvalidClientIdException)
                    application.Response.Redirect($"~/InvalidAccess.aspx?R={(int)InvalidSurveyAccessException.ExceptionReason.InvalidClientId}");

                // An HttpException that wraps another exception is replaced by the inner one, so a
                // wrapped non-HTTP error is logged below with its own type and message.
                if (exception is HttpException && exception.InnerException != null)
                    exception = exception.InnerException;

                if (exception is HttpException)
                {
                    // Any HTTP status other than 404 is logged with its stack and sent to the
                    // access page with the HttpError reason. A 404 is only noted at info level,
                    // with no redirect.
                    if ((exception as HttpException).GetHttpCode() != 404)
                    {
                        Logger.Warning(exception.ToString());
                        application.Response.Redirect($"~/InvalidAccess.aspx?R={(int)InvalidSurveyAccessException.ExceptionReason.HttpError}");
                    }
                    else
                    {
                        Logger.Info("File not found :  Info: " + FormatRespondentInformation());
                    }
                }
                else
                {
                    string message = exception.Message;
                    // SQL errors get their ErrorCode appended to the logged message, giving text
                    // such as "message -- Error Code : n".
                    if (exception is SqlException)
                        message = $"{message} -- Error Code : {(exception as SqlException).ErrorCode}";
                    // These exceptions are logged at error level together with the request URL and
                    // respondent details, and no redirect is made here.
                    Logger.Error(exception, "{0};\r\n Url: {1};\r\n Info: {2}\r\n", message, application.Request.Url.ToString(), FormatRespondentInformation());
                }
            }
        }

        /// <summary>
        /// Walks the inner-exception chain and returns the first survey engine exception. For a
        /// wrapper around an HttpException around an InvalidSurveyAccessException, the result is
        /// the InvalidSurveyAccessException.
        /// </summary>
        private static Exception SearchInnerExceptionForSurveyEngine(Exception exception)
        {
            var originalException = exception;
            while (!(exception is SurveyEngineException) && exception.InnerException != null)
                exception = exception.InnerException;

            // When no survey engine exception exists anywhere in the chain, the outer exception
            // passed in is kept, not the innermost one.
            if (!(exception is SurveyEngineException))
                return originalException;
            return exception;
        }

        /// <summary>
        /// Builds a multi-line text from the current respondent context for use in log messages.
        /// Any exception thrown while reading the context is caught and returned as text, so
        /// callers always get a string.
        /// </summary>
        private static string FormatRespondentInformation()
        {
            try
            {
                if (RespondentContext.Current != null)
                {
                    if (RespondentContext.Current.Session != null)
                    {
                        var info = new StringBuilder();
                        info.AppendFormat("Session Information -> ClientId:{0}; RespondentId:{1}; SurveyId:{2}; InvitationId:{3}; Version:{4}; State:{5}\r\n",
                                            RespondentContext.Current.Session.ClientId,
                                            RespondentContext.Current.Session.RespondentId,
                                            RespondentContext.Current.Session.SurveyId,
                                            RespondentContext.Current.Session.InvitationId,
                                            RespondentContext.Current.Session.Version,
                                            RespondentContext.Current.Session.State.ToString());

                        if (RespondentContext.Current.CurrentPage != null)
                        {
                            info.AppendFormat("Current Page Information -> Block Id:{0}; Matrix:{1}; Questions Ids:{2}\r\n",
                                                RespondentContext.Current.CurrentPage.BlockId,
                                                RespondentContext.Current.CurrentPage.Matrix,
                                                string.Join(",", RespondentContext.Current.CurrentPage.QuestionIds));
                        }
                        else
                        {
                            info.AppendLine("No Current Page Information Retreived");
                        }

                        // Respondent details are added only when the session has a non-zero
                        // respondent id and a loaded respondent object.
                        if (RespondentContext.Current.Session.RespondentId != 0 && RespondentContext.Current.Session.Respondent != null)
                        {
                            // The PIN itself is never written: a set PIN shows as *** and a
                            // missing one as an empty field.
                            info.AppendFormat("Current Respondent Information -> Id:{0}; IsActive:{1}; IsBlocked:{2}, IsCompleted:{3}; IsNew:{4}; Language:{5}; LastCompletedQuestion:{6}; Pin:{7}; TimeZone:{8}; DispositionCode:{9}; AccessCount:{10}; IpAddress:{11}; UserAgent:{12}\r\n",
                                                RespondentContext.Current.Session.Respondent.Id,
                                                RespondentContext.Current.Session.Respondent.IsActive,
                                                RespondentContext.Current.Session.Respondent.IsBlocked,
                                                RespondentContext.Current.Session.Respondent.IsCompleted,
                                                RespondentContext.Current.Session.Respondent.IsNew,
                                                RespondentContext.Current.Session.Respondent.Language,
                                                RespondentContext.Current.Session.Respondent.LastCompletedQuestion,
                                                string.IsNullOrEmpty(RespondentContext.Current.Session.Respondent.Pin) ? string.Empty : "***",
                                                RespondentContext.Current.Session.Respondent.TimeZone,
                                                RespondentContext.Current.Session.Respondent.DispositionCode,
                                                RespondentContext.Current.Session.Respondent.AccessCount,
                                                RespondentContext.Current.Session.Respondent.IpAddress,
                                                RespondentContext.Current.Session.Respondent.UserAgent);

                            // Historic values are appended only when the object is present;
                            // otherwise a marker line records that it was null.
                            if (RespondentContext.Current.Session.Respondent.Historic != null)
                            {
                                info.AppendFormat("Current Respondent Historic Information -> StartQuestion:{0}; LastCompletedQuestion:{1}; DisplayedQuestionName:{2}; Log Count:{3}; DispositionCode:{4}; AccessDate:{5}; PreviousAccessDate:{6}\r\n",
                                                RespondentContext.Current.Session.Respondent.Historic.StartQuestion,
                                                RespondentContext.Current.Session.Respondent.Historic.LastCompletedQuestion,
                                                RespondentContext.Current.Session.Respondent.Historic.LastDisplayedQuestionName,
                                                RespondentContext.Current.Session.Respondent.Historic.LogCount,
                                                RespondentContext.Current.Session.Respondent.Historic.DispositionCode,
                                                RespondentContext.Current.Session.Respondent.Historic.AccessDate,
                                                RespondentContext.Current.Session.Respondent.Historic.PreviousAccessDate);
                            }
                            else
                            {
                                info.AppendLine("Respondent Historic Object is Null");
                            }
                        }
                        else
                        {
                            info.AppendLine("No Respondent Information Retreived");
                        }

                        return info.ToString();
                    }
                    else
                    {
                        // These fixed strings tell the log reader which part of the context was
                        // missing.
                        return "No Current Respondent Session";
                    }
                }
                else
                {
                    return "No Current Respondent Context";
                }
            }
            catch (Exception ex)
            {
                return "Error when attempting to retreive current respondent info. Exception:\"" + ex.ToString() + "\"";
            }
        }
    }
}
