/*
 * Drives a project's simulation from the command center: per-question code distributions,
 * simulation properties, starting, aborting and polling, and export and import of the simulation
 * as XML. Most actions resolve MultiModeContext.Current.Simulation[projectId] and delegate to it,
 * returning JSON for grid and button calls and views for dialogs. Export has two steps:
 * SaveSimulationAs writes the XML to a temp file and returns only its bare name, and
 * GetSimulationFile accepts such a name to stream a file. Edits to distributions are checked
 * against a 100 percent total across all codes of a question.
 */
using A4Survey.Areas.Project.Models;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using Evsano.API.DTO;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects.DTO;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Framework.Utilities;
using Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Torrira.Diagnostic;

namespace A4Survey.Controllers.Project.Simulation
{
    [Authorize]
    [CommandCenterFilter]
    [ProjectAuthorizationFilter(ObjectPermission.View)]
    public class SimulationController : Controller
    {
        public ActionResult Index(int projectId)
        {
            var model = new SimulationStatusModel(MultiModeContext.Current.Simulation[projectId].GetSimulationStatus());
            return View(model);

        }

        public JsonNetActionResult GetQuestionnaireQuestions(int projectId)
        {
            return new JsonNetActionResult(MultiModeContext.Current.Project.GetQuestionnaireQuestions(projectId).ToList());
        }

        /// <summary>
        /// A null or empty question name yields an empty grid of QuestionCodesDTO without calling
        /// the simulation.
        /// </summary>
        public JsonNetGridActionResult GetQuestionCodes(DataTableParamsDTO tableParams, int projectId, string questionName)
        {
            DataTableResultDTO data;
            if (string.IsNullOrEmpty(questionName))
            {
                data = new DataTableResultDTO { Data = new List<QuestionCodesDTO>() };
            }
            else
            {
                data = MultiModeContext.Current.Simulation[projectId].GetQuestionCodes(tableParams, questionName);
            }
            return new JsonNetGridActionResult(data);
        }

        [HttpPost]
        public JsonNetActionResult EditQuestionCodes(int projectId, string questionName, IEnumerable<QuestionCodesDTO> questionCodes)
        {
            // Sums the stored distributions of this question's codes that are not among the
            // submitted ones, so the check covers the whole question: stored A=30, B=40, C=20 with
            // submitted B=50, C=30 leaves 30 untouched, and 80 + 30 = 110 exceeds 100 and throws
            // before anything is saved.
            var oldPercentage = MultiModeContext.Current.Simulation[projectId].GetQuestionCodes(questionName).Where(q => questionCodes.All(q2 => q2.Code != q.Code)).Sum(oldQuestionCode => oldQuestionCode.Distribution);
            if (questionCodes.Sum(questionCode => questionCode.Distribution) + oldPercentage > 100)
            {
                throw new ApplicationException(ErrorMessages.ExceedHundredPercent);
            }

            // Each code is updated in its own call; if one throws, the codes before it stay
            // updated.
            foreach (var questionCode in questionCodes)
            {
                MultiModeContext.Current.Simulation[projectId].UpdateQuestionCode(questionName, questionCode);
            }
            return new JsonNetSuccessActionResult(String.Empty);
        }

        public JsonNetActionResult ResetQuestionCodesDistribution(int projectId, string questionName)
        {
            MultiModeContext.Current.Simulation[projectId].ResetQuestionCodesDistribution(questionName);
            return new JsonNetSuccessActionResult(String.Empty);
        }
        public JsonNetActionResult AdjustQuestionCodesDistribution(int projectId, string questionName)
        {
            MultiModeContext.Current.Simulation[projectId].AdjustQuestionCodesDistribution(questionName);
            return new JsonNetSuccessActionResult(String.Empty);
        }
        public JsonNetActionResult ClearQuestionCodesDistribution(int projectId, string questionName)
        {
            MultiModeContext.Current.Simulation[projectId].ClearQuestionCodesDistribution(questionName);
            return new JsonNetSuccessActionResult(String.Empty);
        }
        public JsonNetActionResult ResetAllDistribution(int projectId)
        {
            MultiModeContext.Current.Simulation[projectId].ResetAllDistribution();
            return new JsonNetSuccessActionResult(String.Empty);
        }
        public JsonNetActionResult StartSimulation(int projectId)
        {
            return new JsonNetActionResult(MultiModeContext.Current.Simulation[projectId].StartSimulation());
        }

        public JsonNetActionResult GetSimulationStatus(int projectId)
        {
            return new JsonNetActionResult(MultiModeContext.Current.Simulation[projectId].GetSimulationStatus());
        }

        public JsonNetActionResult AbortSimulation(int projectId)
        {
            MultiModeContext.Current.Simulation[projectId].AbortSimulation();
            return new JsonNetSuccessActionResult(String.Empty);
        }

        public ActionResult EditSimulation(int projectId)
        {
            var model = new SimulationModel(MultiModeContext.Current.Simulation[projectId].GetSimulationProperties()) { ProjectId = projectId };
            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        public ActionResult EditSimulation(SimulationModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // Properties are saved before the optional start, so a start that throws still
                    // leaves the new properties saved; an exception from either call is shown on
                    // the StartSimulationNow field, logged, and the dialog view is returned.
                    MultiModeContext.Current.Simulation[model.ProjectId].SaveSimulationProperties(model.Convert());
                    if (model.StartSimulationNow)
                    {
                        MultiModeContext.Current.Simulation[model.ProjectId].StartSimulation();
                    }
                }
                catch (Exception ex)
                {
                    ModelState.AddModelError("StartSimulationNow", ex.Message);
                    Logger.Error(ex);
                }
            }
            return View(model);
        }

        public JsonNetActionResult GetSimulationAgentsForAutoComplete(int projectId)
        {
            return new JsonNetActionResult(MultiModeContext.Current.Simulation[projectId].GetSimulationAgents());
        }

        public ActionResult SaveSimulationAs(int projectId)
        {
            // Uses the TempFolder setting, or the given default path when it is absent; the file
            // gets a new GUID name ending in .xml, and only that bare name goes back to the
            // client, which passes the name checks in GetSimulationFile.
            string temDirectory = ConfigManager.ApplicationConfig.GetString("TempFolder", @"C:\Windows\Temp\Torrira");

            string fileName = string.Concat(Guid.NewGuid().ToString(), ".xml");

            //create xml file to save in
            using (TextWriter writer = new StreamWriter(System.IO.File.Create(temDirectory + @"\" + fileName)))
            {
                writer.Write(MultiModeContext.Current.Simulation[projectId].SaveSimulationAs());
            }
            return new JsonNetActionResult(fileName);
        }

        public void GetSimulationFile(int projectId, string fileName)
        {
            // Accepts only a bare file name: empty names, invalid file-name characters, any
            // directory part (where Path.GetFileName would change the name) and "." or ".." are
            // rejected with HTTP 400 before any header is written.
            if (string.IsNullOrEmpty(fileName)
                || fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0
                || Path.GetFileName(fileName) != fileName
                || fileName == "." || fileName == "..")
            {
                throw new HttpException(400, "Invalid file name.");
            }

            Response.ContentType = "text/xml";
            // The download name comes from the project id, e.g. Project_12_Simulation.xml, not
            // from the stored temp name.
            Response.AppendHeader("Content-Disposition", string.Format("attachment; filename=Project_{0}_Simulation.xml", projectId));
            ExportHelper.GetFile(fileName, Response);
        }

        public ActionResult ImportSimulation(int projectId)
        {
            return View();
        }

        [HttpPost]
        [CloseDialogFilter]
        public ActionResult ImportSimulation(HttpPostedFileBase file)
        {
            try
            {
                int projectId = 0;
                // The project id is read from route data rather than a parameter; if it is missing
                // or not an integer, nothing is imported and the view returns with no error.
                if (RouteData.Values["ProjectId"] != null && int.TryParse(Convert.ToString(RouteData.Values["ProjectId"]), out projectId))
                {
                    if (file == null)
                    {
                        ModelState.AddModelError("", ErrorMessages.FileRequired);
                    }
                    else if (!ImportHelper.ValidateContentType(file, "xml"))
                    {
                        ModelState.AddModelError("", ErrorMessages.XMLWrongFileExtension);
                    }
                    else
                    {
                        // The whole upload is read into one string, decoded by the StreamReader,
                        // and sent as FileContent.
                        using (var sr = new StreamReader(file.InputStream))
                        {
                            var simImport = new SimulationImportDTO()
                            {
                                FileName = file.FileName,
                                FileContent = sr.ReadToEnd()
                            };
                            MultiModeContext.Current.Simulation[projectId].ImportSimulation(simImport);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, whether from reading the upload or from the import itself, is
                // shown as an invalid file format.
                ModelState.AddModelError("", ErrorMessages.InvalidFileFormat);
            }
            return View();
        }
    }
}
