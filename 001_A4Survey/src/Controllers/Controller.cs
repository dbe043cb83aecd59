using System;
using System.Globalization;
using System.Threading;
using System.Web;

namespace A4Survey.Controllers
{
    /// <summary>
    /// The base of the portal's controllers: their Context and Session are the signed-in user's
    /// portal state (A4Survey.StateManagement), not the raw HTTP session.
    /// </summary>
    public class Controller : System.Web.Mvc.Controller
    {
        /// <summary>The cookie in which the Command Center keeps the workstation's id (read by the monitoring pages).</summary>
        private const string WorkstationIdCookieName = "MelviVioPlatform_WorkStationId";

        public StateManagement.Context Context => StateManagement.Context.Current;

        public new StateManagement.Session Session => Context.Session;

        /// <summary>The action's data as the portal's JSON answer (JsonNetActionResult).</summary>
        protected Results.JsonNetActionResult JsonNetResult(object data)
        {
            return new Results.JsonNetActionResult(data);
        }

        /// <summary>A grid's page of rows, with its date conversion and format, as the grids read it (JsonNetGridActionResult).</summary>
        protected Results.JsonNetGridActionResult JsonNetResult(object data, bool convertFromUtc, string dateTimeFormat)
        {
            return new Results.JsonNetGridActionResult(data, convertFromUtc, dateTimeFormat);
        }

        /// <summary>The answer of an action that went through (JsonNetSuccessActionResult).</summary>
        protected Results.JsonNetSuccessActionResult JsonNetSuccessResult(string displayMessage = "")
        {
            return new Results.JsonNetSuccessActionResult(displayMessage);
        }

        /// <summary>A login page opened with a workstationId keeps it in the workstation cookie.</summary>
        protected void CreateWorkstationCookieFromQueryString()
        {
            string workstationId = Request.QueryString["workstationId"];
            if (!string.IsNullOrEmpty(workstationId))
            {
                Response.Cookies.Add(new HttpCookie(WorkstationIdCookieName, workstationId) { HttpOnly = true });
            }
        }

        /// <summary>
        /// The page's language: the one given (a user's, or the calling page's), else the lang value of the query
        /// string. A known culture becomes the session's language and the thread's culture; none or an unknown one
        /// changes nothing.
        /// </summary>
        protected void InitializeLanguageFromQueryString(string language = null)
        {
            if (string.IsNullOrEmpty(language))
            {
                language = Request.QueryString["lang"];
            }
            if (string.IsNullOrEmpty(language))
            {
                return;
            }
            try
            {
                var culture = new CultureInfo(language);
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
                Session.Language = language;
            }
            catch (CultureNotFoundException)
            {
            }
        }
    }
}
