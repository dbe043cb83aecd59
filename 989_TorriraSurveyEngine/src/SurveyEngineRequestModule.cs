/*
 * Brackets each page request handled by a LocalizablePage. Before the handler runs, it builds a
 * SurveyToken from the st parameter and individual URL parameters, stores it in HttpContext.Items,
 * and opens a request log entry. At the end of the request it completes that entry, anonymising it
 * or filling in the respondent id as needed. It also sends POST requests rejected as too large to
 * the file upload error page.
 */
using System;
using System.Web;
using Evsano.API.SurveyEngine;
using Torrira.Diagnostic;
using Torrira.SAT.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.Factory;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine
{
    public class SurveyEngineRequestModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            context.PreRequestHandlerExecute += new EventHandler(context_PreRequestHandlerExecute);
            context.EndRequest += new EventHandler(context_EndRequest);
        }

        private void context_PreRequestHandlerExecute(object sender, EventArgs e)
        {
            var context = HttpContext.Current;

            // Only page requests handled by a LocalizablePage are tokenised and logged; static
            // files and other handlers pass through untouched.
            if (context != null && context.Handler != null && context.Handler is LocalizablePage)
            {
                // An access exception is ignored silently and any other error is only logged. In
                // both cases the request proceeds to its handler.
                try
                {
                    // The token must be stored before LogStartRequest runs, because that method
                    // reads it back from Items.
                    GetSurveyToken(context);
                    LogStartRequest(context);
                }
                catch (Evsano.API.Exceptions.SurveyEngine.InvalidSurveyAccessException)
                {
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }
        
        private void context_EndRequest(object sender, EventArgs e)
        {
            var context = HttpContext.Current;

            if (context != null && context.Handler != null && context.Handler is LocalizablePage)
            {
                try
                {
                    if (HttpContext.Current != null)
                    {
                        var queueItem = HttpContext.Current.Items["RequestStartLogItem"] as Torrira.Diagnostic.ILoggerQueueItem;
                        if (queueItem != null)
                        {
                            // When the client's DisableRespondentIpPersistence setting is on, the
                            // entry is anonymised before it is written.
                            if (IsRespondentIpPersistenceDisabled)
                                queueItem.Anonymize();

                            UpdateLogRespondentId(queueItem);
                            Logger.RequestEnd(queueItem);
                            // Cleared so that the same entry is not ended a second time.
                            HttpContext.Current.Items["RequestStartLogItem"] = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }

            // IIS request filtering answers an oversized request body with status 404.13. Such
            // POSTs are transferred to the page that reports an invalid file size.
            if (context.Request.HttpMethod == "POST" && context.Response.StatusCode == 404 && context.Response.SubStatusCode == 13)
            {
                context.Response.ClearHeaders();
                
                    context.Server.Transfer(String.Format("~/FileUploadError.aspx"));

            }
        }

        private void UpdateLogRespondentId(Torrira.Diagnostic.ILoggerQueueItem queueItem)
        {
            //if a respondent id is assigned to an anonymous session we can update the request log entry
            var request = queueItem as Torrira.Diagnostic.RequestLoggerQueueItem;
            if (request != null)
            {
                // A request that started anonymously may have gained a respondent during
                // processing. A non-zero id that was already logged is kept.
                if (request.UserId == 0)
                {
                    request.UserId = GetCurrentRespondentId();
                }
            }
        }

        #region IHttpModule Members

        public bool IsReusable
        {
            get { return true; }
        }

        public void Dispose()
        {
        }
        #endregion

        private void GetSurveyToken(HttpContext context)
        {
            var token = GetFromSurveyTokenParam(context);

            OverrideTokenFromURLParams(context, token);

            context.Items["SurveyToken"] = token;
        }

        private void OverrideTokenFromURLParams(HttpContext context, SurveyToken token)
        {
            // Each URL parameter gets the token's current value as its fallback, so a value read
            // from st survives when the parameter is absent.
            token.ClientId = context.Request.GetParam("cid", token.ClientId);
            token.SurveyId = context.Request.GetParam("sid", token.SurveyId);
            token.InvitationId = context.Request.GetParam("inv", token.InvitationId);
            token.DistributionId = context.Request.GetParam("did", token.DistributionId);
            token.RespondentId = context.Request.GetParam("rid", token.RespondentId);
            token.SocialMediaTitle = context.Request.GetParam("smt", token.SocialMediaTitle);

            // The p parameter is used only when the token carries no PIN.
            if (String.IsNullOrEmpty(token.Pin))
            {
                token.Pin = context.Request["p"];
            }
        }

        private SurveyToken GetFromSurveyTokenParam(HttpContext context)
        {
            SurveyToken result = null;

            if (!String.IsNullOrEmpty(context.Request["st"]))
            {
                result = FactoryManager.Current.SurveyTokenFactory.FromRequestParam(context.Request["st"]);
            }

            // Without st, or when the factory returns null, an empty token is used, so the
            // overrides always have an object to write to.
            return result ?? new SurveyToken();
        }

        private int GetCurrentRespondentId()
        {
            var respondentId = 0;
            if(this.IsSessionInitialized)
            {
                respondentId = RespondentContext.Current.Session.RespondentId;
            }

            return respondentId;
        }

        private Boolean IsRespondentIpPersistenceDisabled
        {
            get
            {
                // False when there is no respondent context or no project loaded.
                return RespondentContext.Current != null
                    && RespondentContext.Current.Project != null
                    && RespondentContext.Current.Project.Client.Settings.DisableRespondentIpPersistence;
            }
        }

        private void LogStartRequest(HttpContext context)
        {
            var token = (SurveyToken)context.Items["SurveyToken"];

            // Client and survey ids come from the token unless they are zero. In that case the
            // session's ids are used when a session exists: a token ClientId of 0 with a session
            // ClientId of 42 logs 42.
            context.Items["RequestStartLogItem"] = Logger.RequestStart(context.Request.Url.AbsoluteUri,
                GetCurrentRespondentId(),
                (token.ClientId == 0 && this.IsSessionInitialized ? RespondentContext.Current.Session.ClientId : token.ClientId),
                (token.SurveyId == 0 && this.IsSessionInitialized ? RespondentContext.Current.Session.SurveyId : token.SurveyId),
                context.Request.UserHostAddress,
                string.Format("{0} {1}", context.Request.Browser.Browser, context.Request.Browser.Version),
                context.Request.CurrentExecutionFilePath,
                context.Request.CurrentExecutionFilePathExtension,
                context.Request.HttpMethod);
        }

        private Boolean IsSessionInitialized
        {
            get
            {
                return RespondentContext.Current != null && RespondentContext.Current.Session != null;
            }
        }
    }
}
