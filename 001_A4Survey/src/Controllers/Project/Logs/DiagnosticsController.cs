/*
 * Exposes project diagnostics screens and their grid data: server statistics, CAWI connection
 * logs, error logs and CAPI synchronisation histories. Each is read through
 * MultiModeContext.Current.Diagnostics and returned as a JsonNetGridActionResult. The CAWI and
 * CAPI pages redirect to Home when the project has that mode turned off. Sync histories can be
 * deleted per project or per interviewer, or exported. An export writes a CSV to the temp folder
 * under a new GUID name and returns that name, which GetSynchHistoriesFile accepts to stream the
 * file back as a download.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using Evsano.API.DTO;
using Evsano.API.MultiMode;
using Evsano.API.Projects.DTO;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Framework.Utilities;

namespace A4Survey.Controllers.Project.Logs
{
    [Authorize]
    [CommandCenterFilter]
    public class DiagnosticsController : Controller
    {

        #region Server

        /// <summary>
        /// Every action in the Server, CAWI and Errors regions carries this project log permission
        /// filter, on top of the class-level Authorize and CommandCenterFilter.
        /// </summary>
        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_INTWEBPROJECTLOGS)]
        public ActionResult Index(int projectId)
        {
            return View();
        }

        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_INTWEBPROJECTLOGS)]
        public JsonNetGridActionResult GetServerStatistics(int projectId, DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(MultiModeContext.Current.Diagnostics.GetServerStatistics(tableParams, projectId, 0), true, "g");
        }

        #endregion

        #region CAWI

        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_INTWEBPROJECTLOGS)]
        public ActionResult CAWIConnectionsLogs(int projectId)
        {
            // The view is shown only when the project's EnableCAWI flag is set; otherwise the
            // request is redirected to the Home controller's Index.
            if (!MultiModeContext.Current.Project.GetProject(projectId).EnableCAWI)
                return RedirectToAction("Index", "Home");
            return View();
        }

        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_INTWEBPROJECTLOGS)]
        public JsonNetGridActionResult GetCAWIConnections(int projectId, DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(MultiModeContext.Current.Diagnostics.GetCawiConnections(tableParams, projectId, 0), true, "g");
        }

        #endregion

        #region Errors

        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_INTWEBPROJECTLOGS)]
        public ActionResult ErrorsLogs(int projectId)
        {
            return View();
        }

        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_INTWEBPROJECTLOGS)]
        public JsonNetGridActionResult GetErrorLogs(int projectId, DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(MultiModeContext.Current.Diagnostics.GetErrors(tableParams, projectId, 0), false, "g");
        }
        #endregion

        #region CAPISynch

        public ActionResult CAPISyncHistory(int projectId)
        {
            // CAPI history pages follow the same rule on EnableCAPI that the CAWI page applies to
            // EnableCAWI.
            if (!MultiModeContext.Current.Project.GetProject(projectId).EnableCAPI)
                return RedirectToAction("Index", "Home");
            return View();
        }
        public JsonNetGridActionResult GetProjectCAPISyncHistories(int projectId, DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(MultiModeContext.Current.Diagnostics.GetProjectCAPISyncHistories(tableParams, projectId), false, "g");
        }

        public JsonNetGridActionResult GetModuleCAPISyncHistories(int projectId, string moduleId, DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(MultiModeContext.Current.Diagnostics.GetModuleCAPISyncHistories(tableParams, projectId, moduleId), false, "g");
        }

        public JsonNetGridActionResult GetCAPIInterviewerSyncHistories(int interviewerId, DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(MultiModeContext.Current.Diagnostics.GetCAPIInterviewerSyncHistories(tableParams, interviewerId), false, "g");
        }

        public JsonNetActionResult DeleteCAPISyncHistories(int projectId)
        {
            MultiModeContext.Current.Diagnostics.DeleteCAPISyncHistories(projectId);
            return new JsonNetSuccessActionResult("");
        }

        public JsonNetActionResult DeleteCAPIInterviewerSyncHistories(int interviewerId)
        {
            MultiModeContext.Current.Diagnostics.DeleteCAPIInterviewerSyncHistories(interviewerId);
            return new JsonNetSuccessActionResult("");
        }

        public JsonNetActionResult ExportSynchHistories(int projectId)
        {
            // The output folder comes from the TempFolder setting, with the second argument as the
            // default path.
            var folder = ConfigManager.ApplicationConfig.GetString("TempFolder", @"C:\Windows\Temp\Torrira");
            // The GUID makes each export a distinct file. This bare name, not the full path, is
            // the key returned to the caller and later passed to GetSynchHistoriesFile.
            var key = Guid.NewGuid() + ".xml";

            var filename = folder + "\\" + key;
            var history = MultiModeContext.Current.Diagnostics.GetCAPISyncHistories(projectId);
            // The StreamWriter overwrites rather than appends (false) and writes UTF-8. The using
            // block flushes and closes the file before the key is returned.
            using (TextWriter writer = new StreamWriter(filename, false, System.Text.Encoding.UTF8))
            {
                // The project export passes Translate = true to CsvHelper, while
                // ExportInterviewerSynchHistories passes no options.
                CsvHelper.GenerateCSV<CAPISyncHistory>(history, writer, new CsvHelperExportOptions() { Translate = true });
            }
            return new JsonNetActionResult(key);
        }

        public JsonNetActionResult ExportInterviewerSynchHistories(int interviewerId)
        {
            var folder = ConfigManager.ApplicationConfig.GetString("TempFolder", @"C:\Windows\Temp\Torrira");
            var key = Guid.NewGuid() + ".xml";

            var filename = folder + "\\" + key;
            var history = MultiModeContext.Current.Diagnostics.GetCAPIInterviewerSyncHistories(interviewerId);
            using (TextWriter writer = new StreamWriter(filename, false, System.Text.Encoding.UTF8))
            {
                CsvHelper.GenerateCSV<CAPISyncHistory>(history, writer);
            }
            return new JsonNetActionResult(key);
        }

        public void GetSynchHistoriesFile(string fileName)
        {
            // Only a bare file name passes IsPlainFileName; anything else gets a 404 before any
            // response header is written.
            if (!IsPlainFileName(fileName))
                throw new HttpException(404, "File not found");
            // Whatever its name on disk, the browser receives the file as
            // InterviewerSynchHistory.csv with an Excel content type, for project and interviewer
            // exports alike.
            Response.ContentType = ("application/vnd.ms-excel");
            Response.AppendHeader("Content-Disposition", "attachment; filename=InterviewerSynchHistory.csv");
            ExportHelper.GetFile(fileName, Response);
        }

        /// <summary>
        /// Accepts a name only if it is non-empty, is not "." or "..", and contains none of
        /// Path.GetInvalidFileNameChars(). On Windows that set includes both slash characters, so
        /// "x\abc.xml" and "../abc.xml" are rejected while "abc.xml" passes.
        /// </summary>
        private static bool IsPlainFileName(string fileName)
        {
            return !string.IsNullOrEmpty(fileName)
                && fileName != "." && fileName != ".."
                && fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }
        #endregion
    }
}
