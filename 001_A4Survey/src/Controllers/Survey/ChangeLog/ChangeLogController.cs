/*
 * Serves a survey's change log: a page view, grid data, and a two-step CSV export in which
 * CreateExportFile writes every matching entry to a uniquely named file in a temp folder and
 * returns that bare name, and GetExportFile later streams a file by that name back as a download.
 * The class attributes gate every action on the ViewChangeLog feature.
 */
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Models;
using A4Survey.Results;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.Data;
using Resources;
using Torrira.Diagnostic;
using Evsano.Framework.Configuration;
using System;
using System.IO;
using System.Text;
using System.Web.Mvc;
using Evsano.API.Enums.Security;

namespace A4Survey.Controllers.Survey.ChangeLog
{
    [EvsanoSurveyFilter]
    [SurveyVersionFilter]
    [FeatureFilter(Features.ViewChangeLog)]
    public class ChangeLogController : Controller
    {
        #region Methods

        [UpdateLastSurveyFilter]
        public ActionResult Index(int surveyId)
        {
            return View();
        }

        public JsonNetActionResult CreateExportFile(int surveyId, DataTableParamsDTO tableParams)
        {
            // Both paging values are overwritten with -1 before the query, whatever the client
            // sent, and the same tableParams otherwise drives filtering.
            tableParams.PageStart = -1;
            tableParams.PageLength = -1;
            var changeLogs = DataContext.Current.Survey.GetChangeLogs(tableParams, surveyId);

            // The hard-coded path is used only when the "TempFolder" setting is absent.
            var directoryRoot = ConfigManager.ApplicationConfig.GetString("TempFolder", @"C:\Windows\Temp\Torrira");
              
            // A new GUID per call gives each export its own file, so two exports running together
            // never write to the same path.
            var fileName = Guid.NewGuid().ToString() + ".csv";
            var filePath = directoryRoot + "\\" + fileName;
            try
            {
                var stream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite);
                var sw = new StreamWriter(stream, Encoding.UTF8);
                // Labels.Id appears twice: the first column is the change log entry's Id and the
                // sixth is the changed object's ObjectId.
                sw.WriteLine($"{Labels.Id},{Labels.UserName},{Labels.Date},{Labels.Event},{Labels.Type},{Labels.Id},{Labels.Name},{Labels.Description}");
                foreach (var changeLog in changeLogs)
                {
                    sw.WriteLine($"{changeLog.Id},{changeLog.UserName},{changeLog.EventTime},{changeLog.EventType},{changeLog.ObjectType},{changeLog.ObjectId},{changeLog.ObjectName},{changeLog.Description}");
                }
                sw.Close();
            }
            catch (Exception exception)
            {
                // The exception is only logged, so the generated name is still returned to the
                // caller when the write fails.
                Logger.Error(exception);
            }

            return new JsonNetActionResult(fileName);
        }

        public void GetExportFile(string fileName)
        {
            // Path.GetFileName strips any directory part, so a name such as "..\x.csv" becomes
            // "x.csv", differs from the input and gets a 400; empty, "." and ".." are rejected
            // explicitly.
            if (string.IsNullOrEmpty(fileName) || fileName == "." || fileName == ".." || Path.GetFileName(fileName) != fileName)
            {
                Response.StatusCode = 400;
                return;
            }
            Response.ContentType = "text/csv";
            Response.AppendHeader("Content-Disposition", "attachment; filename=ChangeLogs.csv");
            ExportHelper.GetFile(fileName, Response);
        }

        #endregion

        #region Grid Actions
        public JsonNetGridActionResult GetChangeLogs(int surveyId, DataTableParamsDTO tableParams)
        {
            // Without the permission the action returns null instead of grid data.
            if (DataContext.Current.Security.HasPermission(Features.ViewChangeLog, Session.User.Id))
            {
                return new JsonNetGridActionResult(DataContext.Current.Survey.GetChangeLogsForDataTable(tableParams, surveyId));
            }
            return null;
        }
        #endregion
    }
}
