/*
 * Backs the live and recorded monitoring screens. Each data action forwards its arguments to
 * MultiModeContext.Current.Diagnostics and wraps the reply as JSON, so the controller itself holds
 * no monitoring state between requests. LiveSessions and SupervisorLogin first resolve a
 * workstation id through getWorkStationId, which keeps a positive numeric argument and otherwise
 * falls back to a cookie. The remaining actions list sessions and log messages, and sign on,
 * start, stop, sign off and log off monitoring.
 */
using A4Survey.Areas.Project.Models;
using A4Survey.Filters;
using A4Survey.Results;
using Evsano.API.DTO;
using Evsano.API.MultiMode;
using Evsano.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.SessionState;

namespace A4Survey.Controllers.Project.Monitoring
{
    [Authorize]
    [CommandCenterFilter]
    [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_MONITORING)]
    [SessionState(SessionStateBehavior.ReadOnly)]
    public class MonitoringController : Controller
    {
        #region Monitoring Tool

        /// <summary>
        /// Returns the argument unchanged only when it parses as an integer greater than 0;
        /// otherwise it falls back to the workstation cookie. For example, "12" returns "12". Both
        /// "0" and "abc" return the cookie value when the cookie exists, and the original argument
        /// when it does not.
        /// </summary>
        private string getWorkStationId(string workstationId)
        {
            int workstationIdValue = 0;
            bool parseResult = int.TryParse(workstationId, out workstationIdValue);
            // TryParse leaves the value at 0 when parsing fails, so unparsable input also fails
            // this test.
            if (workstationIdValue > 0)
            {
                if (parseResult)
                {
                    return workstationId;
                }
            }

            var workstationIdCookieName = "MelviVioPlatform_WorkStationId";
            // Value of the WorkStationId cookie
            var cookieValue = Request.Cookies[workstationIdCookieName];
            // Without the cookie, the caller's value is kept, so the default "0" can reach the
            // diagnostics layer.
            if (cookieValue != null)
            {
                workstationId = cookieValue.Value;
            }

            return workstationId;
        }

        public ActionResult LiveSessions(string workstationId = "0")
        {
            workstationId = getWorkStationId(workstationId);
            MonitoringModel model = new MonitoringModel(new ProjectsModel() { DisplayFoldersTree = true }, workstationId);
            return View(model);
        }

        public JsonNetActionResult GetProjectFolders()
        {
            // Returns a JsonNetGridActionResult under the JsonNetActionResult declared type. The
            // CATI project list is fully materialized with ToList before MonitoringModel shapes
            // it.
            return new JsonNetGridActionResult(MonitoringModel.GetMonitoringProjects(MultiModeContext.Current.Project.GetCATIProjects(true).ToList()), true, "g");
        }

        public ActionResult RecordedSessions()
        {
            return View();
        }

        public ActionResult SessionDetail(int sessionId)
        {
            // The recorded session is passed to the view as returned, with no check on whether
            // sessionId matched anything.
            var session = Evsano.Data.MultiModeContext.Current.Diagnostics.GetRecordedSession(sessionId);
            return View(session);
        }

        public JsonNetActionResult CompleteMonitoringSignon(string prontoId, string timeout)
        {
            return new JsonNetActionResult(Evsano.Data.MultiModeContext.Current.Diagnostics.CompleteMonitoringSignon(prontoId, timeout));
        }

        public JsonNetActionResult CreateMonitoringSession(string workstationId)
        {
            return new JsonNetActionResult(Evsano.Data.MultiModeContext.Current.Diagnostics.CreateMonitoringSession(workstationId));
        }

        public JsonNetActionResult ErrorMonitoring(string data)
        {
            return new JsonNetActionResult(Evsano.Data.MultiModeContext.Current.Diagnostics.ErrorMonitoring(data));
        }

        public JsonNetGridActionResult GetRecordedSessions(DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(Evsano.Data.MultiModeContext.Current.Diagnostics.GetRecordedSessions(tableParams), false, "g");
        }

        public JsonNetGridActionResult GetSessions(DataTableParamsDTO tableParams, string projectIds)
        {
            return new JsonNetGridActionResult(Evsano.Data.MultiModeContext.Current.Diagnostics.GetLiveSessions(tableParams, projectIds), true, "g");
        }

        /// <summary>
        /// The workstation id is resolved as in LiveSessions. The arguments are then reordered for
        /// the diagnostics call, with workstationId first and prontoId third.
        /// </summary>
        public JsonNetActionResult SupervisorLogin(string prontoId, string mode, int timeout, string context = "torrira", string workstationId = "0")
        {
            workstationId = getWorkStationId(workstationId);
            return new JsonNetActionResult(Evsano.Data.MultiModeContext.Current.Diagnostics.SupervisorLogin(workstationId, mode, prontoId, context, timeout));
        }

        public JsonNetActionResult SignoffMonitoring()
        {
            return new JsonNetActionResult(Evsano.Data.MultiModeContext.Current.Diagnostics.SignoffMonitoring());
        }

        public JsonNetActionResult LogoffMonitoring()
        {
            return new JsonNetActionResult(Evsano.Data.MultiModeContext.Current.Diagnostics.LogoffMonitoring());
        }

        public JsonNetActionResult StartMonitoring(string agentId, string mode)
        {
            return new JsonNetActionResult(Evsano.Data.MultiModeContext.Current.Diagnostics.StartMonitoring(agentId, mode));
        }

        public JsonNetActionResult StopMonitoring()
        {
            return new JsonNetActionResult(Evsano.Data.MultiModeContext.Current.Diagnostics.StopMonitoring());
        }

        public JsonNetActionResult DebugMonitoring(string data)
        {
            return new JsonNetActionResult(Evsano.Data.MultiModeContext.Current.Diagnostics.DebugMonitoring(data));
        }

        public JsonNetActionResult WarningMonitoring(string data)
        {
            return new JsonNetActionResult(Evsano.Data.MultiModeContext.Current.Diagnostics.WarningMonitoring(data));
        }

        #endregion
    }
}
