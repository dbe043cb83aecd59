/*
 * Serves a project's data-extraction screens and the JSON endpoints behind them: listing,
 * starting, stopping, deleting and copying extraction tasks, editing a task in a wizard, feeding
 * the question-selection grids, and downloading exported files. Nearly every action forwards to
 * the per-project service at MultiModeContext.Current.Extraction[projectId], or to FileManager and
 * CaseFilter, and wraps the result in a view or a JSON result. The wizard has a GET/POST pair: the
 * GET builds a TaskModel for a new, existing or copied task, and the POST creates the task when Id
 * is Guid.Empty and updates it otherwise. The download actions write straight to Response, copying
 * file streams in MaxFileBufferSize chunks and ending the response themselves.
 */
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using System;
using A4Survey.Areas.Project.Models;
using A4Survey.Areas.Projects.Models;
using A4Survey.Filters;
using A4Survey.Results;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.MultiMode;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.Data;
using Evsano.Framework.Utilities;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Web.Mvc;
using A4Survey.Helpers;

namespace A4Survey.Controllers.Project.Extraction
{
    /// <summary>
    /// Applied at class level, so every action needs an authenticated user, passes
    /// CommandCenterFilter and is checked for the USM_CC_USE_EXTRACT permission on the project.
    /// </summary>
    [Authorize]
    [CommandCenterFilter]
    [ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_EXTRACT)]
    public class ExtractionController : Controller
    {
        /// <summary>
        /// Chunk size in bytes (32 KiB) used by both download actions, so each read holds at most
        /// this much of a file in memory whatever the file's size.
        /// </summary>
        private const int MaxFileBufferSize = 32768;
        
        public ActionResult Index(int projectId)
        {
            return View(new TaskModel() { ReadOnly = false, ProjectId = projectId });
        }

        /// <summary>
        /// The filter arrives as a JSON string and is kept in both forms: parsed into
        /// CaseFilterModel and left raw in CaseFilter; a blank string leaves the model as its
        /// constructor built it.
        /// </summary>
        public ActionResult ExtractionCaseFilter(int projectId, string caseFilterModel)
        {
            var model = new ExtractionCaseFilterModel(projectId);

            if (!string.IsNullOrWhiteSpace(caseFilterModel))
            {
                model.CaseFilterModel = JsonConvert.DeserializeObject<CaseFilterModel>(caseFilterModel);
                model.CaseFilter = caseFilterModel;
            }

            return View(model);
        }

        /// <summary>
        /// The client can tell the two outcomes apart by the body: the offline partial view when
        /// GetTaskStatus returns false, an empty string otherwise.
        /// </summary>
        public ActionResult VerifyServiceServerStatus(int projectId)
        {
            if (MultiModeContext.Current.Tasks[projectId].GetTaskStatus() == false)
                return PartialView("_ServiceOffline", Resources.InlineTexts.TaskServiceStopped);

            return Content(string.Empty);
        }

        public JsonNetGridActionResult GetTasks(int projectId, DataTableParamsDTO tableParams)
        {
            var data = MultiModeContext.Current.Extraction[projectId].GetTasks(tableParams);
            return new JsonNetGridActionResult(data, false, "g");
        }

        public JsonNetActionResult StartExtraction(int projectId, string taskId)
        {
            MultiModeContext.Current.Extraction[projectId].StartExtraction(taskId);
            return new JsonNetActionResult(new { success = true }, true);
        }

        public JsonNetActionResult StopExtraction(int projectId, string taskId)
        {
            MultiModeContext.Current.Extraction[projectId].StopExtraction(taskId);
            return new JsonNetActionResult(new { success = true }, true);
        }

        public JsonNetActionResult DeleteTasks(int projectId, string[] taskIds)
        {
            // Each id is deleted by its own call, in array order; if one call throws, the later
            // ids are not processed and no success result is returned.
            foreach (string id in taskIds)
            {
                MultiModeContext.Current.Extraction[projectId].DeleteTask(id);
            }
            return new JsonNetActionResult(new { success = true }, true);
        }

        public ActionResult ExtractionWizard(int projectId, DtsTypes format, string taskId = "", bool copyTask = false, bool readOnly = false)
        {
            // With no taskId a new task is built for the requested format, with its task class
            // name and the service's file server path preset; otherwise the stored task is loaded
            // and wrapped.
            var exportModel = string.IsNullOrEmpty(taskId) ? new TaskModel(format) { TaskClassName = "dtsremoteexporttask", ExtractTaskConfiguration = { FileServerPath = MultiModeContext.Current.Extraction[projectId].GetFilesServerPath() } } : new TaskModel(MultiModeContext.Current.Extraction[projectId].GetTask(taskId));

            ViewData["DtsType"] = exportModel.DtsType;

            // A copy clears its destination file, source file name and Id and prefixes the title;
            // Guid.Empty is what makes the POST overload call CreateTask rather than UpdateTask.
            if (copyTask)
            {
                exportModel.Title = string.Format(Resources.Labels.CopyOf, exportModel.Title);
                exportModel.ExtractTaskConfiguration.DestinationFile = string.Empty;
                exportModel.SourceFileName = string.Empty;
                exportModel.Id = Guid.Empty;
            }

            // A stored filter is validated against the project, its summary is rebuilt with the
            // current case count, and the subset type is set to Filter so the wizard opens on that
            // choice.
            if (exportModel.ExtractTaskConfiguration.SourceFilterDefinition != null)
            {
                MultiModeContext.Current.CaseFilter[projectId].ValidateCaseFilter(exportModel.ExtractTaskConfiguration.SourceFilterDefinition.Convert());
                exportModel.ExtractTaskConfiguration.SourceFilterDefinition.Summary = CaseFilterHelper.GetCaseFilterSummary(exportModel.ExtractTaskConfiguration.SourceFilterDefinition, CaseFilterHelper.GetCaseCount(projectId, exportModel.ExtractTaskConfiguration.SourceFilterDefinition));
                exportModel.ExtractTaskConfiguration.ResponsesSubsetType = ResponsesSubsetType.Filter;
            }

            // Languages come from the format argument here, while the POST overload uses the
            // posted Adaptor.
            exportModel.ExtractTaskConfiguration.QuestionnaireLanguages = GetQuestionnaireLanguagesDropDownList(projectId, format);
            exportModel.ReadOnly = readOnly;
            exportModel.ProjectId = projectId;
            return View(exportModel);
        }

        [HttpPost]
        public ActionResult ExtractionWizard(TaskModel exportModel)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // A new task gets the Id returned by CreateTask; otherwise the posted Id
                    // selects the task for UpdateTask.
                    if (exportModel.Id == Guid.Empty)
                        exportModel.Id = MultiModeContext.Current.Extraction[exportModel.ProjectId].CreateTask(exportModel.Convert());
                    else
                        MultiModeContext.Current.Extraction[exportModel.ProjectId].UpdateTask(exportModel.Convert());

                    return RedirectToAction("Index", new { projectId = exportModel.ProjectId });
                }
                catch (Exception ex)
                {
                    // Service errors are told apart only by exact message text: the two known
                    // markers attach to Title or SourceFileName, and any other message becomes a
                    // generic error on Title; the view is then shown again.
                    if (ex.Message == "##Extraction_TaskNameExists##")
                        ModelState.AddModelError("Title", Resources.ErrorMessages.NameAlreadyExists);
                    else if (ex.Message == "##Extraction_FileNameExists##")
                        ModelState.AddModelError("SourceFileName", Resources.ErrorMessages.FileNameAlreadyExists);
                    else
                        ModelState.AddModelError("Title", Resources.ErrorMessages.UnexpectedError);
                }
            }

            // Only reached when saving failed or the model was invalid; the configuration is
            // created if binding left it null, so the steps below can dereference it.
            if (exportModel.ExtractTaskConfiguration == null) exportModel.ExtractTaskConfiguration = new ExtractTaskConfigurationModel();

            // The posted form carries the filter as a JSON string, so it is parsed back into
            // SourceFilterDefinition, its project id set and its summary recounted, so the
            // redisplayed view shows it as the GET did.
            if (!string.IsNullOrEmpty(exportModel.ExtractTaskConfiguration.CaseFilter))
                exportModel.ExtractTaskConfiguration.SourceFilterDefinition = JsonConvert.DeserializeObject<CaseFilterModel>(exportModel.ExtractTaskConfiguration.CaseFilter);

            if (exportModel.ExtractTaskConfiguration.SourceFilterDefinition != null)
            {
                exportModel.ExtractTaskConfiguration.SourceFilterDefinition.ProjectId = exportModel.ProjectId;
                exportModel.ExtractTaskConfiguration.SourceFilterDefinition.Summary = CaseFilterHelper.GetCaseFilterSummary(exportModel.ExtractTaskConfiguration.SourceFilterDefinition, CaseFilterHelper.GetCaseCount(exportModel.ProjectId, exportModel.ExtractTaskConfiguration.SourceFilterDefinition));
            }

            exportModel.ExtractTaskConfiguration.QuestionnaireLanguages = GetQuestionnaireLanguagesDropDownList(exportModel.ProjectId, exportModel.ExtractTaskConfiguration.Adaptor);

            return View(exportModel);
        }

        IEnumerable<SelectListItem> GetQuestionnaireLanguagesDropDownList(int projectId, DtsTypes adaptor)
        {
            // Returns an empty sequence unless the adaptor is Sav or Txt and the project has
            // languages; Select is deferred, so labels are looked up only when the view enumerates
            // the list.
            IEnumerable<SelectListItem> languages = Enumerable.Empty<SelectListItem>();

            // Only the labelled formats take a questionnaire language: SPSS (Sav) and the text adaptor, which
            // writes the Triple-S and Quantum layouts; for every other adaptor the list stays empty.
            if (adaptor == DtsTypes.Sav || adaptor == DtsTypes.Txt)
            {
                var projectLanguages = QuestionnaireHelpers.GetQuestionnaireLanguages(projectId);
                if (projectLanguages != null)
                {
                    languages = projectLanguages.Select(x => new SelectListItem
                    {
                        Text = LanguageHelpers.GetLanguageLabel(x),
                        Value = x
                    });
                }
            }

            return languages;
        }

        /// <summary>
        /// ValidateInput(false) keeps ASP.NET request validation from rejecting variableData when
        /// question names contain markup-like characters.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        public JsonNetGridActionResult GetSelectedQuestions(DataTableParamsDTO tableParams, string variableData)
        {
            // Paging runs in memory over the posted list; a JSON "null" yields an empty list
            // rather than a failure.
            var selectedQuestions = JsonConvert.DeserializeObject<IEnumerable<SelectedQuestionModel>>(variableData) ?? Enumerable.Empty<SelectedQuestionModel>();
            var totalRecords = selectedQuestions.Count();

            // Search is case-insensitive and matches anywhere in Name.
            if (!string.IsNullOrWhiteSpace(tableParams.Search))
                selectedQuestions = selectedQuestions.Where(x => x.Name.IndexOf(tableParams.Search, StringComparison.OrdinalIgnoreCase) != -1 || (x.Name != null && x.Name.IndexOf(tableParams.Search, StringComparison.OrdinalIgnoreCase) != -1));

            // Totals are taken before and after the search and then paged: 50 posted items, 12
            // matching, PageStart 10 and PageLength 10 return 2 rows with TotalRecords 50 and
            // TotalDisplayedRecords 12.
            var displayedRecords = selectedQuestions.Count();

            selectedQuestions = selectedQuestions.Skip(tableParams.PageStart).Take(tableParams.PageLength);

            return new JsonNetGridActionResult(new DataTableResultDTO { Echo = tableParams.Echo, Data = selectedQuestions.ToArray(), TotalRecords = totalRecords, TotalDisplayedRecords = displayedRecords });
        }

        public ActionResult QuestionsSelector(int projectId, string questions = null, bool showSystemVariables = false, bool showFilters = false, OpenEndQuestionIncludeType openEndsIncludedType = default(OpenEndQuestionIncludeType))
        {
            return View(new QuestionsSelectorModel { ProjectId = projectId, Questions = questions, ShowSystemVariables = showSystemVariables, ShowFilters = showFilters, OpenEndsIncludedType = openEndsIncludedType });
        }

        public JsonNetActionResult GetQuestions(int projectId, DataTableParamsDTO tableParams, DtsTypes dtsType, bool includeSystemVariables = false, bool onlySystem = false, OpenEndQuestionIncludeType openEndsIncludedType = default(OpenEndQuestionIncludeType))
        {
            // Only the Only setting restricts the list to arbitrary-text questions; every other
            // value passes false.
            bool onlyWithArbitraryText = openEndsIncludedType == OpenEndQuestionIncludeType.Only;
            var data = MultiModeContext.Current.Extraction[projectId].GetQuestions(tableParams, dtsType, includeSystemVariables, onlySystem, onlyWithArbitraryText, 0);
            return new JsonNetGridActionResult(data, true, "g");
        }

        public JsonNetActionResult GetQuestionsNames(int projectId, DtsTypes dtsType, bool includeSystemVariables = false)
        {
            // No search or paging is set, only the session time zone; the names are taken by
            // casting each row to QuestionsSelectionDTO, so rows of another type would throw.
            var tableParams = new DataTableParamsDTO { UserTimeZone = Session.TimeZone };
            var data = MultiModeContext.Current.Extraction[projectId].GetQuestions(tableParams, dtsType, includeSystemVariables, false, false, 0);

            return new JsonNetActionResult(data.Data.Cast<QuestionsSelectionDTO>().Select(x => x.Name), true);
        }

        public JsonNetActionResult GetQuestionsEditorData(int projectId, DtsTypes dtsType, IEnumerable<SelectedQuestionModel> selectedQuestions, IEnumerable<SelectedQuestionModel> currentData, bool includeOpenEnds = false, int openEndLength = 0)
        {
            // Open-end length is forced to 0 unless open ends are included.
            openEndLength = includeOpenEnds ? openEndLength : 0;
            var tableParams = new DataTableParamsDTO { UserTimeZone = Session.TimeZone };
            List<QuestionsSelectionDTO> selectionData = MultiModeContext.Current.Extraction[projectId].GetQuestions(tableParams, dtsType, true, false, false, openEndLength).Data.Cast<QuestionsSelectionDTO>().ToList();
            var items = new List<SelectedQuestionModel>();

            // Ids are numbered 0, 1, 2 in the order of selectedQuestions and only for selections
            // that still exist in the service's list; missing ones are skipped and use up no id.
            var idCounter = 0;
            if (selectedQuestions != null)
            {
                foreach (var selection in selectedQuestions)
                {
                    // A selection matches by case-insensitive name and the same system-variable
                    // flag.
                    var selected = selectionData.FirstOrDefault(x => x.Name.Equals(selection.Name, StringComparison.OrdinalIgnoreCase) && x.IsSystemVariable == selection.IsSystemVariable);
                    if (selected != null)
                    {
                        var selectedQuestion = new SelectedQuestionModel
                                                   {
                                                       IsOpenEnd = selected.IsOpenEnd,
                                                       IsSystemVariable = selected.IsSystemVariable,
                                                       Name = selected.Name,
                                                       DisplayName = selected.DisplayName,
                                                       Rank = selected.Rank,
                                                       RecordPos = selected.Records,
                                                       FieldLength = selected.FieldLength,
                                                       Id = idCounter++
                                                   };

                        // Saved positions carry over only when name (case-sensitive here), Id and
                        // system flag all match; if the first selection has vanished, the second
                        // gets Id 0 and no longer matches its saved entry with Id 1.
                        var savedVariable = currentData?.FirstOrDefault(x => x.Name.Equals(selectedQuestion.Name) && x.Id.Equals(selectedQuestion.Id) && x.IsSystemVariable == selectedQuestion.IsSystemVariable);
                        if (savedVariable != null)
                        {
                            selectedQuestion.RecordPosition = savedVariable.RecordPosition;
                            selectedQuestion.ColumnPosition = savedVariable.ColumnPosition;
                        }

                        items.Add(selectedQuestion);
                    }
                }
            }

            // Results are sorted by Rank; OrderBy is stable, so equal ranks keep the selection
            // order.
            return new JsonNetActionResult(items.OrderBy(x => x.Rank), true);
        }

        public ActionResult DeleteFileData(int projectId, string fileName)
        {
            try
            {
                // Any failure is swallowed and reported to the client as success = false.
                MultiModeContext.Current.FileManager[projectId].DeleteFile(fileName, FileTypes.Exported);
                return new JsonNetActionResult(new { success = true }, true);
            }
            catch (Exception)
            {
                return new JsonNetActionResult(new { success = false }, true);
            }
        }

        public ActionResult CopyExtractionFrom(int projectId)
        {
            return View(new CopyExtractionFromModel { ProjectId = projectId });
        }

        [HttpPost]
        public ActionResult CopyExtractionFrom(CopyExtractionFromModel model)
        {
            // ExtractionIds is a comma-separated list; entries that are not valid Guids are
            // skipped, and the dialog is flagged to close even if none parsed.
            if (ModelState.IsValid && !string.IsNullOrWhiteSpace(model.ExtractionIds))
            {
                Guid taskId = Guid.Empty;
                var ids = model.ExtractionIds.Split(',');

                foreach (var id in ids)
                {
                    if (Guid.TryParse(id, out taskId))
                    {
                        MultiModeContext.Current.Extraction[model.ProjectId].CopyExtractionFrom(taskId);
                    }
                }

                ViewBag.CloseDialog = true;
            }

            return View(model);
        }

        public JsonNetGridActionResult GetExtractionsForCopy(int projectId, DataTableParamsDTO tableParams)
        {
            // Returns the same task list as GetTasks, for whichever project id the client passes
            // as the copy source.
            var data = MultiModeContext.Current.Extraction[projectId].GetTasks(tableParams);
            return new JsonNetGridActionResult(data, false, "g");
        }

        public JsonNetActionResult GetProjectsForAutocomplete(int projectId)
        {
            return new JsonNetActionResult(MultiModeContext.Current.Extraction[projectId].GetProjectsForAutocomplete(projectId).OrderBy(p => p.Name), true); ;
        }

        public JsonNetActionResult GetExtractionFile(int projectId, string taskId)
        {
            var task = new TaskModel(MultiModeContext.Current.Extraction[projectId].GetTask(taskId));
            var destinationFilePath = string.Empty;
            var destinationFileName = string.Empty;
            if (task != null && task.ExtractTaskConfiguration != null)
            {
                // Name is DestinationFile plus "." plus the format, and the path joins it to
                // FileServerPath with a backslash: "wave1" and "sav" under "D:\exports" give
                // "D:\exports\wave1.sav"; without a configuration both stay empty.
                destinationFileName = task.ExtractTaskConfiguration.DestinationFile + "." + task.ExtractTaskConfiguration.DestinationFileFormat;
                destinationFilePath = task.ExtractTaskConfiguration.FileServerPath + "\\" + destinationFileName;
            }

            return new JsonNetActionResult(new { file = destinationFilePath, fileName = destinationFileName, fileFormat = task.ExtractTaskConfiguration.DestinationFileFormat }, true);
        }

        public ActionResult ExportedFilesBrowser(int projectId, Guid taskId, string taskTitle)
        {
            return View(new ExportedFilesBrowserModel { ProjectId = projectId, TaskId = taskId, TaskTitle = taskTitle });
        }

        public JsonNetGridActionResult GetExportedFiles(int projectId, string taskId, DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(MultiModeContext.Current.Extraction[projectId].GetExportedFiles(taskId, tableParams));
        }

        /// <summary>
        /// Writes the zip straight to Response; CR and LF are removed from the name so it cannot
        /// break the header, and the name is quoted in Content-Disposition.
        /// </summary>
        public void GetFilesDataArchive(int projectId, string fileNamesJson, string taskTitle, string taskId)
        {
            var fileNames = JsonConvert.DeserializeObject<string[]>(fileNamesJson);

            ProjectDTO project = MultiModeContext.Current.Project.GetProject(projectId);
            var zipName = InputSanitizer.RemoveCRLFSequences(String.Format("{0}_{1}_{2}.zip", project.Name, taskTitle, FileTypes.Exported));

            Response.ContentType = "application/x-zip-compressed";
            Response.AppendHeader("Content-Disposition", String.Format("attachment; filename={0}", "\"" + zipName + "\""));

            using (ZipOutputStream zipOutputStream = new ZipOutputStream(Response.OutputStream))
            {
                foreach (var fileName in fileNames)
                {
                    // Each requested file becomes one entry named exactly as given.
                    ZipEntry entry = new ZipEntry(fileName);
                    zipOutputStream.PutNextEntry(entry);

                    using (Stream fs = GetFileStream(projectId, fileName, taskId))
                    {

                        byte[] buffer = new byte[MaxFileBufferSize];
                        int bytesRead;
                        // The response is flushed after each chunk so data reaches the client
                        // while the zip is built; the last pass reads 0 bytes and writes nothing.
                        do
                        {
                            bytesRead = fs.Read(buffer, 0, MaxFileBufferSize);
                            zipOutputStream.Write(buffer, 0, bytesRead);
                            Response.Flush();
                        } while (bytesRead > 0);
                    }
                }
            }

            // Comes after the using block, because disposing the zip stream writes the archive's
            // closing directory, which must go out before the response ends.
            Response.End();
        }

        public void GetFileData(int projectId, string fileName, string taskId)
        {
            // The sanitized name is used both in the header and for the file lookup.
            fileName = InputSanitizer.RemoveCRLFSequences(fileName);

            Response.AppendHeader("Content-Disposition", String.Format("attachment; filename={0}", fileName));
            Response.ContentType = "application/octet-stream";

            Stream stream = GetFileStream(projectId, fileName, taskId);

            // Get and write the data to the response stream
            byte[] buffer = new byte[MaxFileBufferSize];
            int bytesRead;
            // Copies in MaxFileBufferSize chunks, flushing after each, until Read returns 0.
            while ((bytesRead = stream.Read(buffer, 0, MaxFileBufferSize)) > 0)
            {
                Response.OutputStream.Write(buffer, 0, bytesRead);
                Response.Flush();
            }
            Response.End();
        }

        private Stream GetFileStream(int projectId, string fileName, string taskId = "")
        {
            // Both download actions fetch files through this method, always as FileTypes.Exported
            // and scoped by taskId.
            return MultiModeContext.Current.FileManager[projectId].GetFileData(fileName, FileTypes.Exported, taskId);
        }
    }
}
