/*
 * Turns an invalid survey access reason into a termination result: either a message to show or a
 * URL to redirect to. Some reasons read localized error text from resources in the user's culture.
 * The reaccess and inactive-survey cases follow the current project's settings and messages, which
 * come from the shared SurveyHttpContext.
 */
using System;
using System.Globalization;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.Settings;
using Evsano.API.SurveyEngine;
using Torrira.SurveyEngine.Web.Resources;


namespace Torrira.SurveyEngine.Web.Handlers
{
    public static class InvalidAccessHandler
    {
        /// <summary>
        /// Value holds the message text, or the target URL when Action is RedirectToUrl.
        /// </summary>
        public class Result
        {
            public TerminationActions Action { get; set; }
            public string Value { get; set; }
        }
        public static Result Handle(InvalidSurveyAccessException.ExceptionReason reason,string userLanguage)
        {
            // Every path starts as DisplayMessage, and only the redirect branches change it.
            var result = new Result
                         {
                             Action = TerminationActions.DisplayMessage
                         };
            // The culture is built before any branch, so an unknown or null language name throws
            // even for reasons that never use it.
            CultureInfo userCulture = new CultureInfo(userLanguage);
            if (reason == InvalidSurveyAccessException.ExceptionReason.LinkIsNotActive
                || reason == InvalidSurveyAccessException.ExceptionReason.InvalidArguments
                || reason == InvalidSurveyAccessException.ExceptionReason.TestIsDisabled
                )
            {
                // The resource key comes from the enum member name, so LinkIsNotActive gives
                // InvalidSurveyAccess_LinkIsNotActive. A missing key leaves Value null.
                result.Value = ErrorMessages.ResourceManager.GetString($"InvalidSurveyAccess_{reason}", userCulture);
            }
            else if (reason == InvalidSurveyAccessException.ExceptionReason.SurveyUnreachable)          //Answered.
            {
                ISurveySettingsAndOptions surSettings = SurveyHttpContext.Current.Project.Settings;                
                if (surSettings.SurveyReaccessAction == SurveyReaccessActions.RedirectToUrl)
                {
                    result.Action = TerminationActions.RedirectToUrl;
                    // UriBuilder adds the http scheme when the configured URL has none.
                    result.Value = new UriBuilder(surSettings.SurveyReaccessUrl).ToString();
                }
                else
                {
                    result.Value = SurveyHttpContext.Current.Project.Messages.GetMessage(userLanguage, MessageCodeType.SurveyReaccessMessage);
                }
            }
            else if((int)reason == 702 || (int)reason == 700) // Max connections reached
            {
                result.Value = ErrorMessages.InvalidSurveyAccess_MaxAllowedConcurentConnectionsReached;
            }
            else
            {
                // With no current project nothing is set, so the caller gets DisplayMessage with a
                // null Value.
                if (SurveyHttpContext.Current.Project != null)
                {
                    ISurveySettingsAndOptions surSettings = SurveyHttpContext.Current.Project.Settings;
                    if (surSettings.InactiveSurveyAction == TerminationActions.RedirectToUrl)
                    {
                        result.Action = TerminationActions.RedirectToUrl;
                        result.Value = new UriBuilder(surSettings.InactiveSurveyUrl).ToString();
                    }
                    else
                    {
                        result.Value = SurveyHttpContext.Current.Project.Messages.GetMessage(userLanguage, MessageCodeType.InactiveSurveyMessage);
                    }
                }
            }
            return result;
        }
    }
}
