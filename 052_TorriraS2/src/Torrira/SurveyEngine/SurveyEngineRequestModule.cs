using Evsano.API;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.SurveyEngine;
using System;
using System.Web;
using Torrira.Diagnostic;
using Torrira.SurveyEngine;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.SessionManagement;
using Torrira.SurveyEngine.Web;
using Torrira.SurveyEngine.Web.SessionManagement;

namespace Torrira.SurveyEngine
{
    public class SurveyEngineRequestModule : IHttpModule
    {
        /// <summary>
        /// Initializes the module and attaches event handlers
        /// </summary>
        /// <param name="context">HttpApplication instance</param>
        public void Init(HttpApplication context)
        {
            context.PreRequestHandlerExecute += new EventHandler(context_PreRequestHandlerExecute);
            context.EndRequest += new EventHandler(context_EndRequest);
        }

        /// <summary>
        /// Pre-request logic executed before request is handled
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event data</param>
        private void context_PreRequestHandlerExecute(object sender, EventArgs e)
        {
            HttpContext current = HttpContext.Current;

            if (current != null && current.Handler != null)
            {
                if (!(current.Handler is LocalizablePage) && !(current.Handler is System.Web.Mvc.MvcHandler))
                {
                    return;
                }
                try
                {
                    GetSurveyToken(current);
                    LogStartRequest(current);
                }
                catch (InvalidSurveyAccessException)
                {
                }
                catch (Exception exception)
                {
                    Logger.Error(exception);
                }
            }
        }

        /// <summary>
        /// Request end
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event data</param>
        private void context_EndRequest(object sender, EventArgs e)
        {
            HttpContext current = HttpContext.Current;

            if (current != null && current.Handler is System.Web.Mvc.MvcHandler)
            {
                try
                {
                    if (current.Items["RequestStartLogItem"] is ILoggerQueueItem item)
                    {
                        if (IsRespondentIpPersistenceDisabled)
                        {
                            item.Anonymize();
                        }

                        UpdateLogRespondentId(item);

                        Logger.RequestEnd(item);

                        current.Items["RequestStartLogItem"] = null;
                    }
                }
                catch (Exception exception)
                {
                    Logger.Error(exception);
                }
            }

            if (current.Request.HttpMethod == "POST" && current.Response.StatusCode == 404
                && current.Response.SubStatusCode == 13)
            {
                // "request entity is too large" from FileUploadService.aspx
                current.Response.ClearHeaders();
                Logger.Warning("File upload was considering too large");
            }
        }

        /// <summary>
        /// Updates respondentId if queue item has no respondent id yet.
        /// </summary>
        /// <param name="queueItem">Queue item in question</param>
        void UpdateLogRespondentId(ILoggerQueueItem queueItem)
        {
            if (queueItem is RequestLoggerQueueItem { UserId: 0 } requestLoggerQueueItem)
                requestLoggerQueueItem.UserId = GetCurrentRespondentId();
        }

        /// <summary>
        /// Is the engine reusable
        /// </summary>
        public bool IsReusable => true;

        /// <summary>
        /// Dispose the module
        /// </summary>
        public void Dispose()
        {

        }

        /// <summary>
        /// Get the survey token from either the encrypted token string, the query string params, or the session context
        /// </summary>
        /// <param name="context">Current http context</param>
        /// <returns>True if a token with a client id was stored in the http context</returns>
        bool GetSurveyToken(HttpContext context)
        {
            SurveyToken surveyToken = GetFromSurveyTokenParam(context);

            OverrideTokenFromURLParams(context, surveyToken);

            GetSurveyTokenFromSessionContext(context, surveyToken);

            if (surveyToken.ClientId != 0)
            {
                context.Items["SurveyToken"] = surveyToken;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Overrides the passed token with url param override
        /// </summary>
        /// <param name="context">Current http context</param>
        /// <param name="token">Existing survey token</param>
        void OverrideTokenFromURLParams(HttpContext context, SurveyToken token)
        {
            token.ClientId = context.Request.GetParam("cid", token.ClientId);
            token.SurveyId = context.Request.GetParam("sid", token.SurveyId);

            token.InvitationId = context.Request.GetParam("inv", token.InvitationId);
            token.DistributionId = context.Request.GetParam("did", token.DistributionId);

            token.RespondentId = context.Request.GetParam("rid", token.RespondentId);

            token.SocialMediaTitle = context.Request.GetParam("smt", token.SocialMediaTitle);

            if (string.IsNullOrEmpty(token.Pin))
            {
                token.Pin = context.Request["p"]; // special case for support of links to external sites that don't accept reserved param name "pin"
            }
        }

        /// <summary>
        /// Retrieves the survey token from the request parameter.
        /// </summary>
        /// <param name="context">The HTTP context.</param>
        /// <returns>
        /// The retrieved survey token, or a new instance of <see cref="SurveyToken"/> if the
        /// parameter was missing or empty.
        /// </returns>
        SurveyToken GetFromSurveyTokenParam(HttpContext context)
        {
            string stParam = context.Request["st"];

            if (string.IsNullOrEmpty(stParam))
            {
                return new SurveyToken();
            }
            else
            {
                return BLL.Factory.FactoryManager.Current.SurveyTokenFactory.FromRequestParam(stParam);
            }
        }

        /// <summary>
        /// Get the survey token from the session context manager (support for preview links)
        /// </summary>
        /// <param name="context">Current http context</param>
        /// <param name="token">Existing survey token</param>
        void GetSurveyTokenFromSessionContext(HttpContext context, SurveyToken token)
        {
            if (token.ClientId == 0
                && context.Items.Contains("RespondentSession")
                && context.Request["noses"] != null)
            {
                RespondentSession rs = (RespondentSession)context.Items["RespondentSession"];

                token.ClientId = rs.ClientId;
                token.SurveyId = rs.SurveyId;
            }
        }

        int GetCurrentRespondentId()
        {
            if (!IsSessionInitialized)
            {
                return 0;
            }

            return RespondentContext.Current.Session.RespondentId;
        }

        bool IsRespondentIpPersistenceDisabled => RespondentContext.Current != null &&
            RespondentContext.Current.Project != null &&
            RespondentContext.Current.Project.Client.Settings.DisableRespondentIpPersistence;

        void LogStartRequest(HttpContext context)
        {
            SurveyToken token = (SurveyToken)context.Items["SurveyToken"];

            context.Items["RequestStartLogItem"] = Torrira.Diagnostic.Logger.RequestStart(context.Request.Url.AbsoluteUri,
                GetCurrentRespondentId(),
                (token == null || token.ClientId == 0) && IsSessionInitialized ? RespondentContext.Current.Session.ClientId : token?.ClientId ?? 0,
                (token == null || token.SurveyId == 0) && IsSessionInitialized ? RespondentContext.Current.Session.SurveyId : token?.SurveyId ?? 0,
                context.Request.UserHostAddress,
                string.Format("{0} {1}", context.Request.Browser.Browser, context.Request.Browser.Version),
                context.Request.CurrentExecutionFilePath, context.Request.CurrentExecutionFilePathExtension,
                context.Request.HttpMethod);
        }

        bool IsSessionInitialized => RespondentContext.Current != null && RespondentContext.Current.Session != null;
    }
}
