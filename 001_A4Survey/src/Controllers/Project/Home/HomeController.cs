/*
 * Serves the command-center pages and JSON endpoints for projects, project folders, questionnaires
 * and their folders, include files, translations, questionnaire changes, quotas, strata,
 * interviewer custom columns and sample charts. Most actions read or write through
 * MultiModeContext.Current or DataContext.Current and wrap the result in a view, a partial view or
 * one of the JsonNet result types. Dialog edits use a GET/POST pair: the GET builds a model, where
 * id 0 means "new", and the POST either creates or updates, then returns the same model with any
 * error attached to a field. Excel and CSV exports are a two-step flow: the export action writes a
 * GUID-named file into the configured temp folder and returns only its name. The GetProjectFile
 * and GetQuotasFile actions later stream a file back, but only after IsInTempFolder confirms that
 * the resolved path lies inside that folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using A4Survey.Areas.Project.Models;
using A4Survey.Filters;
using A4Survey.Helpers;
using Evsano.API.DTO;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.Charting;
using Evsano.API.MultiMode;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.Data;
using Evsano.Data.Facades.MultiMode;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Framework.Utilities;
using Evsano.Resources;
using A4Survey.Models.MultiMode;
using A4Survey.StateManagement;
using A4Survey.Results;
using Torrira.Diagnostic;
namespace A4Survey.Controllers.Project.Home
{
    /// <summary>
    /// Every action needs an authenticated user, and CommandCenterFilter runs on each request.
    /// Actions below add their own permission or feature filters where needed.
    /// </summary>
    [Authorize]
    [CommandCenterFilter]
    public class HomeController : Controller
    {
        #region Index
        /// <summary>
        /// Builds the landing-page model from the current user's permissions, the MarketSight
        /// session values and the license-expiry helper.
        /// </summary>
        public ActionResult Index()
        {
            MultiModeContext.Current.Security.HasPermission(ObjectType.USM_CC_FEATURES, ObjectPermission.Read);

            // MarketSight access depends on the session's user id, while MarketSight being enabled
            // depends only on the account id. A user can therefore be on an enabled account
            // without having access.
            ProjectsModel model = new ProjectsModel
            {
                CanCreateProjects = MultiModeContext.Current.Security.HasPermission(ObjectType.Project,
                    ObjectPermission.Create),

                HasPIIReadPermission = MultiModeContext.Current.Security.HasFeature(FeaturePermission.USM_CC_ReadPIIPerm),
                CanAccessMarketSight = !string.IsNullOrWhiteSpace(Session.MarketSight.UserId),
                MarketSightEnabled = !string.IsNullOrWhiteSpace(Session.MarketSight.AccountId),
                ExpiringLicenseMessage = LicenseHelper.GetExpiringLicenseMessage()
            };
            // Derived from the message rather than stored separately, so the flag and the text
            // cannot disagree. A null message means no notification.
            model.HasExpirationNotification = model.ExpiringLicenseMessage != null;

            return View(model);
        }
        #endregion

        #region Project

        /// <summary>
        /// Dialog GET. An id of 0 opens an empty project pre-placed in folderId; any other id loads
        /// the existing project.
        /// </summary>
        public ViewResult EditProject(int id = 0, int folderId = 0)
        {
            // Read once and reused below to decide which module types the form may offer.
            SystemSettingsDTO systemSettings = MultiModeContext.System.GetSystemSettings();
            ProjectModel model;
            // Zero is the "new project" sentinel, and the POST action uses the same convention on
            // model.Id.
            if (id == 0)
            {
                model = new ProjectModel
                {
                    FolderId = folderId
                };
            }
            else
            {
                model = new ProjectModel(MultiModeContext.Current.Project.GetProject(id));
            }

            // The A4S option comes from the session's application mode flag, not from the system
            // settings used for the other module types.
            model.CanCreateA4SModule = A4Survey.StateManagement.Context.Current.Session.HasFlag(ApplicationMode.A4S);
            model.CanCreateCAPIModule = systemSettings.CAPIEnabled;
            model.CanCreateProntoModule = systemSettings.ProntoEnabled;
            model.CanCreateManualModule = systemSettings.ManualEnabled;
            model.CanPublishInMarketSight = !string.IsNullOrWhiteSpace(Session.MarketSight.AccountId);


            return View(model);
        }

        /// <summary>
        /// Dialog POST. The project is created when model.Id is 0 and updated otherwise. The same
        /// view comes back in every case, so validation and service errors show inside the dialog.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        public ActionResult EditProject(ProjectModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // Copies every editable field into the DTO. Update receives the full set, so a
                    // field left out here would be sent with its default value.
                    ProjectDTO project = new ProjectDTO
                    {
                        Id = model.Id,
                        FolderId = model.FolderId,
                        Name = model.Name,
                        Description = model.Description,
                        DefaultQuestionnaireId = model.DefaultQuestionnaireId,
                        SqlServerId = model.SqlServerId,
                        EnableCAPI = model.EnableCAPI,
                        EnableCATI = model.EnableCATI,
                        EnableCAWI = model.EnableCAWI,
                        EnableA4S = model.EnableA4S,
                        EnablePronto = model.EnablePronto,
                        EnableManual = model.EnableManual,
                        PublishInMarketSight = model.PublishInMarketSight,
                        MarketSightDatasetId = model.MarketSightDatasetId
                    };

                    if (model.Id == 0)
                    {
                        // The id returned by CreateProject is written back into the model, so the
                        // returned view holds the new project's id instead of 0.
                        model.Id = MultiModeContext.Current.Project.CreateProject(project); 
                        // Lets the view tell a fresh creation apart from an edit, because after
                        // the line above model.Id is no longer 0.
                        model.IsNewProject = true;
                    }
                    else
                    {
                        MultiModeContext.Current.Project.UpdateProject(model.Id, project); 
                    }
                }
                catch (ItemAlreadyExistsException ex)
                {
                    // A name clash is reported against the Name field so the form shows it next to
                    // the input.
                    ModelState.AddModelError("Name", ex.Message);
                }
                catch (PermissionDeniedException)
                {
                }
            }

            return View(model);
        }

        /// <summary>
        /// Opens the copy dialog with the source project's id and name. The folder node key the
        /// caller passed is kept so the dialog knows where it was opened from.
        /// </summary>
        public ViewResult CopyProject(int projectId, string name, string folderNodeKey)
        {
            CopyProjectModel model = new CopyProjectModel
            {
                SourceId = projectId,
                SourceName = name,
                FolderNodeKey = folderNodeKey
            };

            return View(model);
        }

        /// <summary>
        /// Copies the source project into the chosen folder under a new name. The new id is put on
        /// the model, and a name clash becomes a Name field error.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        public ActionResult CopyProject(CopyProjectModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // FolderId is nullable, so .Value throws InvalidOperationException if the form
                    // posted no folder. The copy needs a destination folder to run.
                    ProjectDTO newProject = new ProjectDTO
                    {
                        FolderId = model.FolderId.Value,
                        Name = model.Name
                    };

                    model.Id = MultiModeContext.Current.Project.CopyProject(model.SourceId, newProject);
                }
                catch (ItemAlreadyExistsException ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
            }

            return View(model);
        }

        /// <summary>
        /// Exports the project statistics grid for one folder, optionally filtered by status, to an
        /// .xlsx file in the temp folder. It returns only the generated file name.
        /// </summary>
        public JsonNetActionResult ExportProject(int folderId, string columns, int? status = null)
        {
            // The temp folder comes from application config, with a fixed fallback path when the
            // key is absent. IsInTempFolder reads the same key, so the two must stay in step.
            string tempPath =
                ConfigManager.ApplicationConfig.GetString("TempFolder", @"C:\Windows\Temp\Torrira");

            // A fresh GUID in the name keeps exports running at the same time from overwriting
            // each other, for example Project_<guid>_.xlsx.
            string fileName = string.Format("Project_{0}_.xlsx", System.Guid.NewGuid());
            string filePath = tempPath + @"\" + fileName;

            // A comma-separated list such as "Name,Status" becomes {"Name","Status"}, which
            // selects and orders the exported columns.
            string[] columnsList = columns.Split(',');

            // New table params are built here instead of taking the grid's. Both paging values are
            // set to -1 rather than to a page window, and the user's time zone is applied.
            DataTableParamsDTO tableParams = new DataTableParamsDTO();
            tableParams.UserTimeZone = Session.TimeZone;
            tableParams.PageStart = -1;
            tableParams.PageLength = -1;

            ExcelExportConfig exportConfig = new ExcelExportConfig
            {
                ProjectId = 0,
                Columns = columnsList,
                IsCSV = false,
                ExportExtraColumns = false,
                TimeZone = Session.TimeZone,
                SheetName = "Project"
            };

            // Uses the same statistics query as GetProjectStatistics. The root-folder renaming and
            // per-row flags that action adds are not applied to the export.
            DataTableResultDTO tableResult = MultiModeContext.Current.Statistics.GetProjects(tableParams, folderId, status);

            Aspose.Cells.Workbook excelFile = new Evsano.BLL.Reporting.ReportDataService().ExportExcel<StatisticsProjectDTO>(tableResult, exportConfig);
            Aspose.Cells.License l = new Aspose.Cells.License();

            // The Aspose license is applied before Save is called on the workbook built above.
            l.SetLicense("Aspose.Cells.lic");
            Aspose.Cells.OoxmlSaveOptions saveoptions = new Aspose.Cells.OoxmlSaveOptions(Aspose.Cells.SaveFormat.Xlsx);
            // Writes cell names into the saved file. ExportQuotas does not set this option.
            saveoptions.ExportCellName = true;
            excelFile.Save(filePath, saveoptions);

            // The file stays on disk. The caller gets just the name, to pass back later when
            // downloading the file.
            return new JsonNetActionResult(fileName);
        }

        /// <summary>
        /// Streams a previously exported project file. The path is checked against the temp folder
        /// first, so files elsewhere on disk are refused with an ArgumentException.
        /// </summary>
        public void GetProjectFile(string filePath, string fileName)
        {
            if (!IsInTempFolder(filePath))
            {
                throw new ArgumentException("Invalid file path.", "filePath");
            }

            ExportHelper.GetProjectExcelFile(filePath, Response, fileName);
        }

        /// <summary>
        /// Resolves filePath relative to the configured temp folder and accepts it only if the full
        /// path still starts with that folder. Null or empty input is rejected at once.
        /// </summary>
        private static bool IsInTempFolder(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            // Same config key and fallback as the export actions, so files they write resolve
            // under the base path here.
            string tempPath = ConfigManager.ApplicationConfig.GetString("TempFolder", @"C:\Windows\Temp\Torrira");
            // An empty configured path falls back to the current directory. Any trailing
            // separators are trimmed and exactly one is added, so a sibling such as C:\TempOther
            // does not match a base of C:\Temp\.
            string basePath = System.IO.Path.GetFullPath(string.IsNullOrEmpty(tempPath) ? "." : tempPath)
                .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
                + System.IO.Path.DirectorySeparatorChar;
            // Path.Combine returns filePath unchanged when it is absolute, and GetFullPath
            // collapses ".." segments. With base C:\Temp\, "a.xlsx" becomes C:\Temp\a.xlsx
            // (accepted), while "..\x.xlsx" becomes C:\x.xlsx (rejected).
            string fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, filePath));

            // The comparison ignores case, matching how Windows treats path names.
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        public ActionResult Quotas()
        {
            return View();
        }

        /// <summary>
        /// Returns one page of the quotas grid for the given table parameters.
        /// </summary>
        public JsonNetGridActionResult GetStatisticsQuotas(DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(MultiModeContext.Current.Statistics.GetQuotas(tableParams), true);
        }

        /// <summary>
        /// Writes every exportable quota as UTF-8 CSV into a GUID-named file in the temp folder and
        /// returns that name.
        /// </summary>
        public ActionResult ExportQuotasToCsv()
        {
            string tempPath = ConfigManager.ApplicationConfig.GetString("TempFolder", @"C:\Windows\Temp\Torrira");
            string fileName = System.Guid.NewGuid().ToString() + ".csv";
            // Passing false opens the file for overwrite rather than append. The using block
            // disposes the writer, flushing the CSV before the name is returned.
            using (System.IO.TextWriter textWriter = new System.IO.StreamWriter(tempPath + @"\" + fileName, false, System.Text.Encoding.UTF8))
            {

                // With Translate set, CsvHelper is asked to translate values while writing.
                CsvHelper.GenerateCSV(MultiModeContext.Current.Statistics.GetQuotasForExport(), textWriter,
                                      new CsvHelperExportOptions { Translate = true });
            }
            return new JsonNetActionResult(fileName);
        }

        /// <summary>
        /// Exports the quotas grid to Excel. The grid's own state arrives as a JSON string, so its
        /// filters and sorting carry into the export.
        /// </summary>
        public ActionResult ExportQuotas(string tableParams, string columns)
        {
            string tempPath =
                ConfigManager.ApplicationConfig.GetString("TempFolder", @"C:\Windows\Temp\Torrira");

            // The name gets an .xml extension, while the workbook below is saved with the Xlsx
            // save format.
            string fileName = System.Guid.NewGuid().ToString() + ".xml";
            string filePath = tempPath + @"\" + fileName;

            string[] columnsList = columns.Split(',');

            // The client's table state is deserialized, then its time zone and paging are
            // overwritten, the same way ExportProject builds its params.
            DataTableParamsDTO tableParamsInput = Newtonsoft.Json.JsonConvert.DeserializeObject<DataTableParamsDTO>(tableParams);
            tableParamsInput.UserTimeZone = Session.TimeZone;
            tableParamsInput.PageStart = -1;
            tableParamsInput.PageLength = -1;

            ExcelExportConfig exportConfig = new ExcelExportConfig
            {
                ProjectId = 0,
                Columns = columnsList,
                IsCSV = false,
                ExportExtraColumns = false,
                TimeZone = Session.TimeZone,
                SheetName = "Quota"
            };

            DataTableResultDTO<StatisticsQuotaDTO> tableResult = MultiModeContext.Current.Statistics.GetQuotas(tableParamsInput);


            Aspose.Cells.Workbook excelFile = new Evsano.BLL.Reporting.ReportDataService().ExportExcel<StatisticsQuotaDTO>(tableResult, exportConfig);
            Aspose.Cells.License l = new Aspose.Cells.License();

            l.SetLicense("Aspose.Cells.lic");
            Aspose.Cells.OoxmlSaveOptions saveoptions = new Aspose.Cells.OoxmlSaveOptions(Aspose.Cells.SaveFormat.Xlsx);

            excelFile.Save(filePath, saveoptions);

            return new JsonNetActionResult(fileName);
        }

        /// <summary>
        /// Streams an exported quotas file as a download, after the same temp-folder check that
        /// GetProjectFile uses.
        /// </summary>
        public void GetQuotasFile(string filePath, string fileName)
        {
            if (!IsInTempFolder(filePath))
            {
                throw new ArgumentException("Invalid file path.", "filePath");
            }

            // Headers are set before ExportHelper writes the body, because they cannot change once
            // output has started.
            Response.ContentType = "application/vnd.ms-excel";

            // Removing CR/LF from the caller-supplied name stops it from ending the
            // Content-Disposition header early or adding new header lines.
            fileName = InputSanitizer.RemoveCRLFSequences(fileName);
            Response.AppendHeader("Content-Disposition", string.Format("attachment; filename={0}", fileName));

            ExportHelper.GetFile(filePath, Response);
        }

        public ActionResult SelectStrata()
        {
            return View();
        }

        /// <summary>
        /// Saves the strata choice from a JSON array of ProjectQuotaDTO. Blank input or a JSON
        /// "null" saves nothing, yet success is still returned.
        /// </summary>
        public JsonNetActionResult SaveProjectStrata(string projectStratas)
        {
            if (!string.IsNullOrWhiteSpace(projectStratas))
            {
                List<ProjectQuotaDTO> projectStrataList =
                    Newtonsoft.Json.JsonConvert.DeserializeObject<List<ProjectQuotaDTO>>(projectStratas);

                if (projectStrataList != null)
                {
                    MultiModeContext.Current.Statistics.SaveProjectStrata(projectStrataList);
                }
            }

            return new JsonNetSuccessActionResult(string.Empty);
        }

        /// <summary>
        /// Returns a project's strata grid and marks each row that appears in the selectedRows JSON
        /// array of positions.
        /// </summary>
        public JsonNetGridActionResult GetProjectStrata(int projectId, string selectedRows, DataTableParamsDTO tableParams)
        {
            DataTableResultDTO tableResult = null;

            try
            {
                tableResult = MultiModeContext.Current.Statistics.GetProjectStrata(projectId, tableParams);
            }
            catch (ItemNotFoundException ex)
            {
                // A missing item from the strata lookup is reported as a failure to reach the
                // project database. The original exception is kept as the inner exception.
                throw new ApplicationException(ErrorMessages.UnableToConnectToProjectDatabase, ex);
            }

            List<StatisticsQuotaDTO> updatedRows = new List<StatisticsQuotaDTO>();

            // selectedRows is a JSON int array such as "[1,3]". A JSON "null" yields null, and
            // then the rows are returned unmarked.
            int[] rows = Newtonsoft.Json.JsonConvert.DeserializeObject<int[]>(selectedRows);
            if (rows != null && tableResult.Data != null)
            {
                foreach (StatisticsQuotaDTO row in tableResult.Data)
                {
                    // With selectedRows "[1,3]", rows at positions 1 and 3 get IsOnDashboard =
                    // true and every other row gets false.
                    row.IsOnDashboard = rows.Contains(row.Position);
                    updatedRows.Add(row);
                }
                // The rebuilt list replaces Data, so the grid result carries the updated flags.
                tableResult.Data = updatedRows;
            }

            return new JsonNetGridActionResult(tableResult, true);
        }

        /// <summary>
        /// Returns the projects available for strata selection. The query takes no paging or filter
        /// values, so tableParams plays no part in the result.
        /// </summary>
        public JsonNetGridActionResult GetStrataProjects(DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(MultiModeContext.Current.Statistics.GetStrataProjects(), true);
        }


        [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_CAPIDASHBOARD)]
        public ActionResult CAPI()
        {
            return View();
        }

        public ActionResult CATI()
        {
            return View();
        }

        /// <summary>
        /// Redirects to the external telephony dashboard, carrying a token built from the
        /// command-center user and the current language.
        /// </summary>
        [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_TELEPHONYDASHBOARD)]
        public ActionResult Telephony()
        {
            // The token combines the command-center user id, the session user name and the
            // command-center context.
            string parameter =
                System.Web.Mvc.Html.SecurityHelper.CreateTelephonyDashboardToken(Session.CommandCenterUser.Id,
                    Session.User.Name, Session.CommandCenterUser.Context);

            // Base URL comes from client settings. If it is unset it is empty, and the redirect
            // below becomes relative to the current page.
            string redirect =
                DataContext.Current.Configuration.GetClientSetting("TelephonyDashboard_BaseUrl", string.Empty);

            string currentLanguage = Context.Session.Language;

            // The token is URL-encoded because it is placed in a query string, for example
            // base?lang=en&token=<encoded>.
            return Redirect(redirect + "?lang=" + currentLanguage + "&token=" + Server.UrlEncode(parameter));
        }

        #endregion

        #region Modules

        /// <summary>
        /// Both ids are optional, so the same page can open scoped to a module, to an interviewer,
        /// or unscoped.
        /// </summary>
        public ActionResult ModulesInterviewers(int? moduleId = null, int? interviewerId = null)
        {
            ModulesInterviewersModel model = new ModulesInterviewersModel()
            {
                ModuleId = moduleId,
                InterviewerId = interviewerId
            };

            return View(model);
        }

        #endregion

        #region Interviewers

        /// <summary>
        /// The same view serves both directions of assignment. Passing an interviewer id switches
        /// the title to the projects-assignment wording.
        /// </summary>
        public ActionResult InterviewersAssignment(int? moduleId = null, int? interviewerId = null)
        {

            ViewBag.Title = Resources.Titles.interviewersAssignment;

            if (interviewerId.HasValue)
            {
                ViewBag.Title = Resources.Titles.ProjectsAssignment;
            }

            return View();
        }

        /// <summary>
        /// The module id is a string here, unlike the integer module ids in ModulesInterviewers.
        /// </summary>
        public ActionResult ViewModuleSynchLogs(int projectId, string moduleId)
        {
            SynchHistoryModel model = new SynchHistoryModel
            {
                ProjectId = projectId,
                ModuleId = moduleId
            };

            return View(model);
        }

        public ActionResult ViewInterviewerSynchLogs(int interviewerId)
        {
            SynchHistoryModel model = new SynchHistoryModel
            {
                InterviewerId = interviewerId
            };

            return View(model);
        }

        /// <summary>
        /// Loads the interviewer custom columns and marks as editable only those owned by the
        /// current user.
        /// </summary>
        public ActionResult InterviewersCustomColumns()
        {
            InterviewersCustomColumnsModel model =
                new InterviewersCustomColumnsModel()
                {
                    CustomColumns =
                        MultiModeContext.Current.Statistics.GetInterviewersCustomColumns()
                };


            // Ownership is matched on user name ignoring case, so owner "Alice" matches session
            // user "alice".
            foreach (var item in model.CustomColumns)
                item.CanModify = item.Owner.Equals(Context.Session.User.Name, StringComparison.OrdinalIgnoreCase);

            return View(model);
        }

        public JsonNetActionResult GetInterviewersCustomColumns()
        {
            return new JsonNetActionResult(MultiModeContext.Current.Statistics.GetInterviewersCustomColumns());
        }

        /// <summary>
        /// Saves the full set of interviewer custom columns. A JSON success result is always
        /// returned, and a non-empty message in it signals that the save was refused.
        /// </summary>
        [HttpPost]
        public JsonNetActionResult UpdateInterviewersCustomColumns(List<StatisticsInterviewerCustomColumnDTO> customColumns)
        {
            string validationMessage = string.Empty;

            // A post with no rows is treated as an empty list, so an update with no columns still
            // happens.
            if (customColumns == null)
            {
                customColumns = new List<StatisticsInterviewerCustomColumnDTO>();
            }

            // Names are grouped with the default case-sensitive comparer, so "Age" and "age" are
            // not treated as duplicates. The check runs before blank rows are dropped, so two rows
            // with the same blank name also count.
            var duplicates = customColumns.GroupBy(x => x.Name).Where(group => group.Count() > 1).Select(group => group.Key);

            // On duplicates nothing is saved, and the message is returned in place of the empty
            // string.
            if (duplicates != null && duplicates.Count() > 0)
            {
                validationMessage = Resources.ErrorMessages.DuplicateItem;
            }
            else
            {
                // Remove empty rows
                for (int i = customColumns.Count - 1; i >= 0; i--)
                {
                    // A row is dropped only when both its name and value are blank. Walking
                    // backward keeps the remaining indices valid while RemoveAt shifts later
                    // items.
                    if (string.IsNullOrWhiteSpace(customColumns[i].Name) && string.IsNullOrWhiteSpace(customColumns[i].Value))
                    {
                        customColumns.RemoveAt(i);
                    }
                }

                MultiModeContext.Current.Statistics.UpdateInterviewersCustomColumns(customColumns);
            }

            return new JsonNetSuccessActionResult(validationMessage);
        }
        #endregion
        #region Questionnaires

        /// <summary>
        /// Requires read permission on questionnaire folders. The page decides which tree and
        /// create buttons to show.
        /// </summary>
        [MultiModePermissionFilter(ObjectType.QUESTIONNAIRE_FOLDER, ObjectPermission.Read)]
        public ActionResult Questionnaires()
        {
            var folders = MultiModeContext.Current.Questionnaire.GetQuestionnaireFolders();

            QuestionnairesModel model = new QuestionnairesModel
            {
                Folders = folders,
                DisplayFoldersTree = folders.Count() > 1,
                CanCreateChild = MultiModeContext.Current.Security.HasPermission(ObjectType.QUESTIONNAIRE, ObjectPermission.Create),
                CanCreateFolder = MultiModeContext.Current.Security.HasPermission(ObjectType.QUESTIONNAIRE_FOLDER, ObjectPermission.Create)
            };

            return View(model);
        }

        /// <summary>
        /// Dialog GET. A questionnaire id of 0 means create a new questionnaire in folderId;
        /// otherwise the existing one is loaded for renaming.
        /// </summary>
        public ActionResult EditQuestionnaire(int questionnaireId = 0, int folderId = 0)
        {
            EditQuestionnaireModel model;
            if (questionnaireId != 0)
            {
                model = new EditQuestionnaireModel(MultiModeContext.Current.Questionnaire.GetQuestionnaire(questionnaireId));
            }
            else
            {
                model = new EditQuestionnaireModel();
                model.FolderId = folderId;
            }

            return View(model);
        }

        /// <summary>
        /// Dialog POST. Id 0 creates a questionnaire through the questionnaire manager; otherwise
        /// only its name changes. Name clashes and permission denials both appear as Name field
        /// errors.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        public ActionResult EditQuestionnaire(EditQuestionnaireModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    if (model.Id == 0)
                    {
                        DataContext.Current.QuestionnaireManager.CreateQuestionnaire(model.Name, model.FolderId); 
                    }
                    else
                    {
                        DataContext.Current.QuestionnaireManager.RenameQuestionnaire(model.Id, model.Name); 
                    }
                }
                catch (ItemAlreadyExistsException ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
                catch (PermissionDeniedException ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
            }

            return View(model);
        }

        /// <summary>
        /// Opens the upload dialog for replacing a questionnaire's definition. Only users with
        /// modify permission on that questionnaire reach it.
        /// </summary>
        [MultiModePermissionFilter(ObjectType.QUESTIONNAIRE, ObjectPermission.Modify, "questionnaireId")]
        public ActionResult UpdateQuestionnaire(int questionnaireId)
        {
            UpdateQuestionnaireModel model = new UpdateQuestionnaireModel
            {
                QuestionnaireId = questionnaireId
            };

            return View(model);
        }

        /// <summary>
        /// Replaces a questionnaire from an uploaded .que file. Each expected failure (bad format,
        /// locked, publish failure, permission) becomes a QueFile field error, and the dialog stays
        /// open.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        public ActionResult UpdateQuestionnaire(UpdateQuestionnaireModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // The extension test ignores case, so "Survey.QUE" passes. Any other extension
                    // is raised here and handled by the InvalidFileFormatException handler below.
                    if (!model.QueFile.FileName.EndsWith(".que", StringComparison.OrdinalIgnoreCase))
                    {
                        throw new InvalidFileFormatException();
                    }

                    DataContext.Current.QuestionnaireManager.UpdateQuestionnaire(model.QuestionnaireId, model.QueFile.InputStream, model.QueFile.FileName);

                }
                catch (InvalidFileFormatException ex)
                {
                    ModelState.AddModelError("QueFile", ex.Message);
                }
                catch (QuestionnaireLockedException ex)
                {
                    ModelState.AddModelError("QueFile", ex.Message);
                }
                catch (QuestionnairePublishFailedException ex)
                {
                    ModelState.AddModelError("QueFile", ex.Message);
                }
                catch (PermissionDeniedException ex)
                {
                    ModelState.AddModelError("QueFile", ex.Message);
                }
            }

            return View(model);
        }

        /// <summary>
        /// Dialog GET for questionnaire folders. Id 0 creates a folder under parentId; otherwise
        /// the existing folder is loaded through the rename-specific lookup.
        /// </summary>
        public ActionResult EditQuestionnaireFolder(int id = 0, int parentId = 0)
        {
            EditQuestionnaireFolderModel model;
            if (id != 0)
            {
                model = new EditQuestionnaireFolderModel(MultiModeContext.Current.Questionnaire.GetQuestionnaireFolderForRename(id));
            }
            else
            {
                model = new EditQuestionnaireFolderModel();
                model.ParentId = parentId;
            }

            return View(model);
        }

        /// <summary>
        /// Dialog POST for questionnaire folders, following the same create-or-rename split and
        /// Name error handling as EditQuestionnaire.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        public ActionResult EditQuestionnaireFolder(EditQuestionnaireFolderModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    if (model.Id == 0)
                    {
                        DataContext.Current.QuestionnaireManager.CreateQuestionnaireFolder(model.Name, model.ParentId);
                    }
                    else
                    {
                        DataContext.Current.QuestionnaireManager.RenameQuestionnaireFolder(model.Id, model.Name); 
                    }
                }
                catch (ItemAlreadyExistsException ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
                catch (PermissionDeniedException ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
            }

            return View(model);
        }

        /// <summary>
        /// Returns a (deleted, message) pair instead of throwing, so the caller can show why a
        /// delete did not happen.
        /// </summary>
        public JsonNetActionResult DeleteQuestionnaireFolder(int id)
        {
            bool deleted = false;
            String message = String.Empty;

            try
            {
                deleted = DataContext.Current.QuestionnaireManager.DeleteQuestionnaireFolder(id);
            }
            catch (QuestionnaireFolderNotEmptyException ex)
            {
                // A non-empty folder returns that exception's own message, with deleted left
                // false.
                message = ex.Message;
            }
            catch (Exception e)
            {
                // Any other failure is logged and replaced by a generic message, so exception
                // details are not returned to the caller.
                Logger.Error(e);
                message = ErrorMessages.UnexpectedError;
            }

            return new JsonNetActionResult(new Tuple<bool, string>(deleted, message));

        }

        /// <summary>
        /// The include-files page works out upload permission for this specific questionnaire
        /// rather than for questionnaires in general.
        /// </summary>
        public ActionResult IncludeFiles(int questionnaireId, string questionnaireName)
        {
            IncludeFilesModel model = new IncludeFilesModel
            {
                QuestionnaireId = questionnaireId,
                QuestionnaireName = questionnaireName,
                CanUpload = MultiModeContext.Current.Security.HasPermission(questionnaireId, ObjectType.QUESTIONNAIRE, ObjectPermission.Modify)
            };

            return View(model);
        }

        [MultiModePermissionFilter(ObjectType.QUESTIONNAIRE, ObjectPermission.Modify, "questionnaireId")]
        public ActionResult UploadIncludeFiles(int questionnaireId)
        {
            UploadIncludeFilesModel model = new UploadIncludeFilesModel
            {
                QuestionnaireId = questionnaireId
            };

            return View(model);
        }

        /// <summary>
        /// Uploads each posted include file in turn. Null entries, such as empty file inputs, are
        /// skipped. The first failure stops the loop, leaving files already uploaded in place, and
        /// shows on the IncludeFiles field.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        public ActionResult UploadIncludeFiles(UploadIncludeFilesModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    foreach (var file in model.IncludeFiles)
                    {
                        if (file != null)
                        {
                            DataContext.Current.QuestionnaireManager.UploadIncludeFile(model.QuestionnaireId, file.InputStream, file.FileName);
                        }
                    }
                }
                catch (InvalidFileFormatException ex)
                {
                    ModelState.AddModelError("IncludeFiles", ex.Message);
                }
                catch (PermissionDeniedException ex)
                {
                    ModelState.AddModelError("IncludeFiles", ex.Message);
                }
            }

            return View(model);
        }

        public ActionResult AssociatedProjects(int questionnaireId, string questionnaireName)
        {
            AssociatedProjectsModel model = new AssociatedProjectsModel()
            {
                QuestionnaireId = questionnaireId,
                QuestionnaireName = questionnaireName
            };

            return View(model);
        }

        #region Translate
        /// <summary>
        /// Opens the message translation page with the questionnaire's default language as
        /// reference and another of its languages as the translation target.
        /// </summary>
        [MultiModePermissionFilter(ObjectType.QUESTIONNAIRE, ObjectPermission.USM_CC_USE_TRANSLATION, "questionnaireId")]
        public ActionResult TranslateMessages(int questionnaireId)
        {
            MultiModeQuestionnaireDTO questionnaire = MultiModeContext.Current.Questionnaire.GetQuestionnaire(questionnaireId);
            string referenceLanguage = questionnaire.DefaultLanguage;
            // The first language different from the default becomes the target. For Languages {en,
            // fr} with default en that is fr. With only en, the target falls back to en itself.
            string translationLanguage = questionnaire.Languages.FirstOrDefault(l => l != referenceLanguage) ?? referenceLanguage;

            // Every questionnaire language is offered in the pickers, labelled through
            // LanguageHelpers and valued by its code.
            var supportedLanguages = questionnaire.Languages.Select(l => new SelectListItem() { Text = LanguageHelpers.GetLanguageLabel(l), Value = l });

            QuestionnaireMessagesTranslateModel model = new QuestionnaireMessagesTranslateModel(questionnaireId, referenceLanguage, translationLanguage, supportedLanguages, questionnaire.Name);

            return View(model);
        }

        /// <summary>
        /// Pairs each reference-language message with the translation-language message of the same
        /// id. Shared by the partial view action and its JSON-rendering twin further down.
        /// </summary>
        private IEnumerable<TranslatableMessageModel> GetTranslateMessagesEditorModel(int questionnaireId, string referenceLanguage, string translationLanguage)
        {
            var references = MultiModeContext.Current.Questionnaire.GetMessages(questionnaireId, referenceLanguage);
            var translations = MultiModeContext.Current.Questionnaire.GetMessages(questionnaireId, translationLanguage);

            // An inner join, so a message id present in only one language is left out. Reference
            // ids {1,2,3} and translation ids {1,3} produce rows for 1 and 3.
            var messages = references.Join(translations,
                reference => reference.Id,
                translation => translation.Id,
                (reference, translation) => new TranslatableMessageModel()
                {
                    Id = reference.Id,
                    Reference = reference.Text,
                    Translation = translation.Text
                });

            return messages;
        }

        /// <summary>
        /// Renders the message editor as a partial view. GetTranslateMessagesEditor returns the
        /// same markup as a JSON string.
        /// </summary>
        public ActionResult _TranslateMessagesEditor(int questionnaireId, string referenceLanguage, string translationLanguage)
        {
            var messages = GetTranslateMessagesEditorModel(questionnaireId, referenceLanguage, translationLanguage);

            return PartialView(messages);
        }

        /// <summary>
        /// Opens the variable translation page, choosing reference and target languages the same
        /// way as TranslateMessages.
        /// </summary>
        [MultiModePermissionFilter(ObjectType.QUESTIONNAIRE, ObjectPermission.USM_CC_USE_TRANSLATION, "questionnaireId")]
        public ActionResult TranslateVariables(int questionnaireId)
        {
            MultiModeQuestionnaireDTO questionnaire = MultiModeContext.Current.Questionnaire.GetQuestionnaire(questionnaireId);
            string referenceLanguage = questionnaire.DefaultLanguage;
            string translationLanguage = questionnaire.Languages.FirstOrDefault(l => l != referenceLanguage) ?? referenceLanguage;

            // Gets the questionnaire's variable list, without system variables, for the picker.
            var variables = MultiModeContext.Current.Questionnaire.GetVariableNames(questionnaireId,
                false,
                OpenEndQuestionIncludeType.Yes,
                QuestionSelectorType.All,
                false,
                false,
                0,
                false,
                DtsTypes.None);

            var supportedLanguages = questionnaire.Languages.Select(l => new SelectListItem() { Text = LanguageHelpers.GetLanguageLabel(l), Value = l });

            // The first variable's Name is pre-selected, or an empty string when there are none,
            // while the picker below shows Alias for both text and value.
            string firstVariable = variables.Count() > 0 ? variables.First().Name : string.Empty;

            var model = new QuestionnaireVariablesTranslateModel(
                questionnaireId,
                firstVariable,
                referenceLanguage,
                translationLanguage,
                variables.Select(v => new SelectListItem() { Text = v.Alias, Value = v.Alias }),
                supportedLanguages,
                questionnaire.Name);

            return View(model);
        }

        /// <summary>
        /// Loads one variable in both languages and pairs its message, short label, long label and
        /// choice labels side by side.
        /// </summary>
        private TranslatableVariableModel GetTranslateVariableEditorModel(int questionnaireId, string variable, string referenceLanguage, string translationLanguage)
        {
            var reference = MultiModeContext.Current.Questionnaire.GetVariable(questionnaireId, variable, referenceLanguage);
            var translation = MultiModeContext.Current.Questionnaire.GetVariable(questionnaireId, variable, translationLanguage);

            TranslatableVariableModel model = new TranslatableVariableModel()
                {
                    ReferenceMessage = reference.Message,
                    TranslationMessage = translation.Message,
                    ReferenceShortLabel = reference.ShortLabel,
                    TranslationShortLabel = translation.ShortLabel,
                    ReferenceLongLabel = reference.LongLabel,
                    TranslationLongLabel = translation.LongLabel,
                };


            // Choices are paired only when the reference variable has any. Otherwise model.Choices
            // keeps its default.
            if (reference.Choices != null)
            {
                // Choices are inner-joined on Code, so a code missing from either language is
                // omitted, just as messages are joined by id.
                model.Choices = reference.Choices
                    .Join(translation.Choices,
                        refChoice => refChoice.Code,
                        transChoice => transChoice.Code,
                        (refChoice, transChoice) => new TranslatableChoiceModel()
                        {
                            Code = refChoice.Code,
                            Reference = refChoice.Label,
                            Translation = transChoice.Label
                        });
            }

            return model;
        }

        public ActionResult _TranslateVariableEditor(int questionnaireId, string variable, string referenceLanguage, string translationLanguage)
        {
            TranslatableVariableModel model = GetTranslateVariableEditorModel(questionnaireId, variable, referenceLanguage, translationLanguage);
            return PartialView(model);
        }

        /// <summary>
        /// Opens the screen translation page with the first screen pre-selected, or an empty screen
        /// list when the questionnaire has none.
        /// </summary>
        [MultiModePermissionFilter(ObjectType.QUESTIONNAIRE, ObjectPermission.USM_CC_USE_TRANSLATION, "questionnaireId")]
        public ActionResult TranslateScreens(int questionnaireId)
        {
            MultiModeQuestionnaireDTO questionnaire = MultiModeContext.Current.Questionnaire.GetQuestionnaire(questionnaireId);
            string referenceLanguage = questionnaire.DefaultLanguage;
            string translationLanguage = questionnaire.Languages.FirstOrDefault(l => l != referenceLanguage) ?? referenceLanguage;
            var supportedLanguages = questionnaire.Languages.Select(l => new SelectListItem() { Text = LanguageHelpers.GetLanguageLabel(l), Value = l });
            var model = new QuestionnaireScreensTranslateModel()
                {
                    QuestionnaireId = questionnaireId,
                    ReferenceLanguageCode = referenceLanguage,
                    TranslateLanguageCode = translationLanguage,
                    SupportedLanguages = supportedLanguages,
                    Name = questionnaire.Name
                };

            var screens = MultiModeContext.Current.Questionnaire.GetScreens(questionnaireId);

            // The Count check guards First(), which would throw on an empty sequence.
            if (screens.Count() > 0)
            {
                model.ScreenId = screens.First().Id;
                model.Screens = screens.Select(v => new SelectListItem() { Text = v.Name, Value = v.Id.ToString() });
            }
            else
            {
                model.Screens = Enumerable.Empty<SelectListItem>();
            }

            return View(model);
        }

        /// <summary>
        /// Loads one screen in both languages for side-by-side editing.
        /// </summary>
        private TranslatableScreenModel GetTranslateScreenEditorModel(int questionnaireId, int screenId, string referenceLanguage, string translationLanguage)
        {
            var reference = MultiModeContext.Current.Questionnaire.GetScreen(questionnaireId, screenId, referenceLanguage);
            var translation = MultiModeContext.Current.Questionnaire.GetScreen(questionnaireId, screenId, translationLanguage);

            var model = new TranslatableScreenModel()
            {
                ReferenceText = reference.Text?.Replace(System.Environment.NewLine, "<br/>"),
                TranslationText = translation.Text
            };

            return model;
        }

        public ActionResult _TranslateScreenEditor(int questionnaireId, int screenId, string referenceLanguage, string translationLanguage)
        {
            var model = GetTranslateScreenEditorModel(questionnaireId, screenId, referenceLanguage, translationLanguage);

            return PartialView(model);
        }
        #endregion

        #region Changes

        /// <summary>
        /// Opens the change list for a questionnaire. Requires the transaction-manager permission
        /// on that questionnaire.
        /// </summary>
        [MultiModePermissionFilter(ObjectType.QUESTIONNAIRE, ObjectPermission.USM_CC_USE_TRANSACTIONMANAGER, "questionnaireId")]
        public ActionResult QuestionnaireChanges(int questionnaireId, string questionnaireName)
        {
            QuestionnaireChangesModel model = new QuestionnaireChangesModel()
            {
                QuestionnaireId = questionnaireId,
                QuestionnaireName = questionnaireName
            };

            return View(model);
        }

        #endregion
        #endregion        

        #region Sessions

        public ActionResult Sessions()
        {
            return View();
        }

        public ActionResult RecordedSessions()
        {
            return View();
        }
        #endregion

        #region Sample Management
        /// <summary>
        /// Builds the sample information page. Both chart counters are set to the same respondent
        /// count, and the chart data itself is loaded by the two chart actions below.
        /// </summary>
        public ActionResult SampleInformation(int projectId)
        {
            var sampleDistribution = MultiModeContext.Current.Project.GetSampleInformation(projectId, SampleInformationChartType.SampleDistribution);
            var sampleAvailability = MultiModeContext.Current.Project.GetSampleInformation(projectId, SampleInformationChartType.SampleAvailability);
            var projectCount = MultiModeContext.Current.Project.GetRespondentCount(projectId);

            SampleInformationModel model = new SampleInformationModel
            {
                ProjectId = projectId,
                CountSampleDistribution = projectCount,
                CountSampleAvailability = projectCount
            };

            return View(model);
        }

        /// <summary>
        /// Returns a single column series with the sample distribution shares as percentages.
        /// </summary>
        public JsonNetChartActionResult GetSampleInformationDistributionChartData(int projectId)
        {
            var statisticsSampleInformationDTOs =
                MultiModeContext.Current.Project.GetSampleInformation(projectId,
                    SampleInformationChartType.SampleDistribution);

            var chartSeriesData = GetGraphicalResults(statisticsSampleInformationDTOs);
            ChartData model = new ChartData
            {
                Type = ChartType.Column,
                Series = new ChartSerie[]
                {
                    new ChartSerie
                    {
                        Type = ChartType.Column,
                        Name = Resources.Titles.SampleDistribution,
                        Data = chartSeriesData
                    }
                }
            };

            return new JsonNetChartActionResult(model);
        }

        /// <summary>
        /// Same as the distribution chart, but uses the availability figures and title.
        /// </summary>
        public JsonNetChartActionResult GetSampleInformationAvailabilityChartData(int projectId)
        {
            var statisticsSampleInformationDTOs =
                MultiModeContext.Current.Project.GetSampleInformation(projectId, SampleInformationChartType.SampleAvailability);

            var chartSeriesData = GetGraphicalResults(statisticsSampleInformationDTOs);
            ChartData model = new ChartData
            {
                Type = ChartType.Column,
                Series = new ChartSerie[]
                {
                    new ChartSerie
                    {
                        Type = ChartType.Column,
                        Name = Resources.Titles.SampleAvailability,
                        Data = chartSeriesData
                    }
                }
            };

            return new JsonNetChartActionResult(model);
        }

        /// <summary>
        /// Turns raw counts into percentage shares rounded to two decimals, and puts the raw count
        /// in each label.
        /// </summary>
        public IEnumerable<ChartSerieData> GetGraphicalResults(IEnumerable<StatisticsSampleInformationDTO> sampleInformation)
        {
            double total = sampleInformation.Sum(x => x.Value);

            // An all-zero sample would divide by zero. Using 1 instead makes every share 0 rather
            // than NaN.
            if (total == 0)
                total = 1;

            // Values 30 and 10 give a total of 40, producing "A: 30" at 75 and "B: 10" at 25.
            // Values 1, 1 and 1 give 33.33 each.
            return sampleInformation.Select(x => new ChartSerieData
            {
                Name = x.Label + ": " + x.Value,
                Value = Math.Round(x.Value * 100d / total, 2)
            });
        }

        #endregion

        #region Folders

        public ActionResult CreateFolder(int parentId)
        {
            FolderModel model = new FolderModel
            {
                ParentId = parentId
            };

            return View(model);
        }

        /// <summary>
        /// Dialog POST for a new project folder under ParentId. Name clashes and permission denials
        /// become Name field errors.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        public ActionResult CreateFolder(FolderModel folder)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    MultiModeContext.Current.Project.CreateFolder(folder.Name, folder.ParentId);
                }
                catch (ItemAlreadyExistsException ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
                catch (PermissionDeniedException ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
            }

            return View(folder);
        }

        /// <summary>
        /// Loads an existing project folder into the properties dialog.
        /// </summary>
        public ViewResult FolderProperties(int id)
        {

            FolderModel model = new FolderModel(MultiModeContext.Current.Project.GetFolder(id));


            return View(model);
        }

        /// <summary>
        /// Saves a folder's name and parent. Any ApplicationException from the update is shown as a
        /// name-already-exists error on Name.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        public ActionResult FolderProperties(FolderModel folder)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    MultiModeContext.Current.Project.UpdateFolder(folder.Id, folder.Name, folder.ParentId);
                }
                catch (PermissionDeniedException)
                {
                }
                catch (ApplicationException)
                {
                    ModelState.AddModelError("Name", ErrorMessages.NameAlreadyExists);
                }
            }

            return View(folder);
        }

        /// <summary>
        /// Returns all project folders for the tree, with the root shown under the localized
        /// Projects title.
        /// </summary>
        public JsonNetActionResult GetProjectFolders()
        {
            var folders = MultiModeContext.Current.Project.GetFolders();

            // The root is the folder with parent 0 and folder type 0. Only the first such folder
            // is renamed.
            var rootFolder = folders.Where(x => x.ParentId == 0 && x.FolderType == 0).FirstOrDefault();

            if (rootFolder != null)
            {
                rootFolder.Name = Resources.Titles.Projects;
            }

            return new JsonNetGridActionResult(folders, true);
        }

        /// <summary>
        /// Starts a folder. The flag is passed through to the start call as given.
        /// </summary>
        public JsonNetActionResult StartFolder(int folderId, bool applyProjectInsideFolder)
        {
            MultiModeContext.Current.Project.StartFolder(folderId, applyProjectInsideFolder);

            return new JsonNetSuccessActionResult(string.Empty);
        }

        public JsonNetActionResult StopFolder(int folderId)
        {
            MultiModeContext.Current.Project.StopFolder(folderId);

            return new JsonNetSuccessActionResult(string.Empty);
        }

        /// <summary>
        /// Deletes folders one at a time. If one delete throws, the error propagates and the
        /// earlier deletions stay done.
        /// </summary>
        public JsonNetActionResult DeleteFolders(IEnumerable<int> folderIds)
        {
            foreach (int folderId in folderIds)
            {
                MultiModeContext.Current.Project.DeleteFolder(folderId);
            }

            return new JsonNetSuccessActionResult(string.Empty);
        }

        /// <summary>
        /// Returns a pair of counts for the projects listed under the folder: Item1 is how many
        /// rows GetProjects returns, and Item2 is the sum of their ModulesCount.
        /// </summary>
        public JsonNetActionResult GetFolderModulesCount(int folderId)
        {
            var folders = MultiModeContext.Current.Statistics.GetProjects(folderId);

            // Rows with ModulesCount 2 and 3 give (2, 5).
            return new JsonNetActionResult(
                new Tuple<int, int>(
                    folders.Count(),             // folder count
                    folders.Sum(p => p.ModulesCount)   // modules count
                ));
        }

        #endregion

        #region Projects

        /// <summary>
        /// Returns the project statistics grid for a folder, with display fixes and a per-row A4S
        /// questionnaire access flag added.
        /// </summary>
        public JsonNetGridActionResult GetProjectStatistics(DataTableParamsDTO tableParams, int parentFolderId, int? status = null)
        {
            DataTableResultDTO tableResult = MultiModeContext.Current.Statistics.GetProjects(tableParams,
                parentFolderId, status);

            foreach (StatisticsProjectDTO item in tableResult.Data)
            {
                // Set Root folder name
                if (item.FolderId == item.RootFolderId)
                {
                    item.FolderName = Resources.Labels.Projects;
                }

                // The && chain evaluates left to right and stops at the first false, so survey
                // existence, status and permission are queried only for A4S-enabled rows with a
                // positive survey id. Each such row can cost up to three extra data calls.
                item.CanViewA4SQuestionnaire =
                    item.EnableA4S &&
                    item.WebSurveyId > 0 &&
                    DataContext.Current.Survey.SurveyExists(item.WebSurveyId) &&
                    DataContext.Current.Survey.GetSurveyStatus(item.WebSurveyId) != SurveyStatus.Deleted &&
                        DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaire, item.WebSurveyId, Session.User.Id);
            }

            return new JsonNetGridActionResult(tableResult, true);
        }

        public JsonNetActionResult StartProject(int projectId)
        {
            MultiModeContext.Current.Project.StartProject(projectId);

            return new JsonNetSuccessActionResult(string.Empty);
        }

        /// <summary>
        /// Starts the listed projects in one call, rather than one call per id as DeleteProjects
        /// does.
        /// </summary>
        public JsonNetActionResult StartProjects(int[] projectIds)
        {
            MultiModeContext.Current.Project.StartProjects(projectIds);

            return new JsonNetSuccessActionResult(string.Empty);
        }

        public JsonNetActionResult StopProject(int projectId)
        {
            MultiModeContext.Current.Project.StopProject(projectId);

            return new JsonNetSuccessActionResult(string.Empty);
        }

        public JsonNetActionResult StopProjects(int[] projectIds)
        {
            MultiModeContext.Current.Project.StopProjects(projectIds);

            return new JsonNetSuccessActionResult(string.Empty);
        }

        /// <summary>
        /// Deletes projects one by one. A failure partway leaves the earlier projects deleted and
        /// sends the exception to the caller.
        /// </summary>
        public JsonNetActionResult DeleteProjects(int[] projectIds)
        {
            foreach (int projectId in projectIds)
            {
                MultiModeContext.Current.Project.DeleteProject(projectId);
            }

            return new JsonNetSuccessActionResult(string.Empty);
        }

        /// <summary>
        /// Returns the CAPI module list without table parameters, for an autocomplete field rather
        /// than a paged grid.
        /// </summary>
        public JsonNetActionResult GetStatisticsCAPIModulesForAutocomplete()
        {
            return new JsonNetActionResult(MultiModeContext.Current.Statistics.GetCAPIModules());
        }

        public JsonNetGridActionResult GetStatisticsCAPIModules(DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(MultiModeContext.Current.Statistics.GetCAPIModules(tableParams));
        }

        public JsonNetGridActionResult GetStatisticsCAPIInterviewers(DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(MultiModeContext.Current.Statistics.GetCAPIInterviewers(tableParams));
        }

        /// <summary>
        /// A status of 0 is what gets passed when the caller sends none.
        /// </summary>
        public JsonNetGridActionResult GetStatisticsCATIModules(DataTableParamsDTO tableParams, int status = 0)
        {
            return new JsonNetGridActionResult(MultiModeContext.Current.Statistics.GetCATIModules(tableParams, status));
        }

        public JsonNetGridActionResult GetStatisticsCATIInterviewers(DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(MultiModeContext.Current.Statistics.GetCATIInterviewers(tableParams));
        }

        public JsonNetGridActionResult GetModuleByInterviewer(DataTableParamsDTO tableParams, int interviewerId)
        {
            return new JsonNetGridActionResult(MultiModeContext.Current.Statistics.GetInterviewerModules(tableParams, interviewerId), true);
        }
        #endregion

        #region Questionnaires

        /// <summary>
        /// Returns every questionnaire folder for the tree, unlike GetProjectFolders, which renames
        /// the root.
        /// </summary>
        public JsonNetActionResult GetQuestionnaireFolders()
        {
            var folders = MultiModeContext.Current.Questionnaire.GetQuestionnaireFolders();
            return new JsonNetGridActionResult(folders, true);
        }

        public JsonNetActionResult StartQuestionnaireFolder(int folderId)
        {
            MultiModeContext.Current.Questionnaire.StartQuestionnaireFolder(folderId);

            return new JsonNetSuccessActionResult(string.Empty);
        }

        public JsonNetActionResult StopQuestionnaireFolder(int folderId)
        {
            MultiModeContext.Current.Questionnaire.StopQuestionnaireFolder(folderId);

            return new JsonNetSuccessActionResult(string.Empty);
        }

        public JsonNetGridActionResult GetQuestionnaires(DataTableParamsDTO tableParams, int folderId)
        {
            return new JsonNetGridActionResult(MultiModeContext.Current.Questionnaire.GetQuestionnaires(tableParams, folderId));
        }

        public JsonNetActionResult StartQuestionnaire(int questionnaireId)
        {
            MultiModeContext.Current.Questionnaire.StartQuestionnaire(questionnaireId);

            return new JsonNetSuccessActionResult(string.Empty);
        }

        public JsonNetActionResult StopQuestionnaire(int questionnaireId)
        {
            MultiModeContext.Current.Questionnaire.StopQuestionnaire(questionnaireId);

            return new JsonNetSuccessActionResult(string.Empty);
        }

        /// <summary>
        /// Locks a questionnaire through the questionnaire manager. A locked questionnaire makes
        /// UpdateQuestionnaire report a QuestionnaireLockedException.
        /// </summary>
        public JsonNetActionResult LockQuestionnaire(int questionnaireId)
        {
            DataContext.Current.QuestionnaireManager.LockQuestionnaire(questionnaireId);

            return new JsonNetSuccessActionResult(string.Empty);
        }

        public JsonNetActionResult UnlockQuestionnaire(int questionnaireId)
        {
            DataContext.Current.QuestionnaireManager.UnlockQuestionnaire(questionnaireId);


            return new JsonNetSuccessActionResult(string.Empty);
        }

        /// <summary>
        /// Deletes questionnaires sequentially. The first failure stops the loop and leaves earlier
        /// deletions in place.
        /// </summary>
        public JsonNetActionResult DeleteQuestionnaires(IEnumerable<int> questionnaireIds)
        {
            foreach (int questionnaireId in questionnaireIds)
            {
                DataContext.Current.QuestionnaireManager.DeleteQuestionnaire(questionnaireId);
            }

            return new JsonNetSuccessActionResult(string.Empty);
        }

        /// <summary>
        /// Streams the stored .que definition back, using the questionnaire's QUEName as the
        /// download file name.
        /// </summary>
        public ActionResult DownloadQuestionnaire(int questionnaireId)
        {
            MultiModeQuestionnaireDTO questionnaire = MultiModeContext.Current.Questionnaire.GetQuestionnaire(questionnaireId);

            System.IO.Stream queStream = DataContext.Current.QuestionnaireManager.DownloadQuestionnaire(questionnaireId);
            return File(queStream, "application/octet-stream", questionnaire.QUEName);
        }

        public JsonNetActionResult GetIncludeFiles(DataTableParamsDTO tableParams, int questionnaireId)
        {
            return new JsonNetActionResult(DataContext.Current.QuestionnaireManager.GetIncludeFiles(questionnaireId, tableParams));
        }

        public ActionResult DownloadIncludeFile(int questionnaireId, string filename)
        {
            System.IO.Stream stream = DataContext.Current.QuestionnaireManager.DownloadIncludeFile(questionnaireId, filename);
            return File(stream, "application/octet-stream", filename);
        }

        /// <summary>
        /// Zips the chosen include files straight into the response under the name
        /// "&lt;questionnaireId&gt;.zip", without a temporary file.
        /// </summary>
        public void DownloadIncludeFiles(int questionnaireId, IEnumerable<string> filenames)
        {
            string zipName = string.Format("{0}.zip", questionnaireId);

            // Headers must be set before the first byte of the zip reaches Response.OutputStream.
            Response.ContentType = "application/zip";
            Response.AppendHeader("Content-Disposition", string.Format("attachment; filename=\"{0}\"", zipName));

            using (var zipStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(Response.OutputStream))
            {
                foreach (string filename in filenames)
                {
                    // Each file becomes an entry named after it. PutNextEntry must come before its
                    // bytes are copied in.
                    ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(filename);
                    zipStream.PutNextEntry(entry);

                    // Each source stream is disposed as soon as its bytes are copied, so only one
                    // include file is open at a time.
                    using (System.IO.Stream stream = DataContext.Current.QuestionnaireManager.DownloadIncludeFile(questionnaireId, filename))
                    {
                        stream.CopyTo(zipStream);
                    }
                }
            }
            // Runs after the using block, once disposing the zip stream has written the archive's
            // closing data. Ending the response stops anything else from being appended to the
            // zip.
            Response.End();
        }

        /// <summary>
        /// Deletes include files by name, one call each. A failure stops at that file.
        /// </summary>
        public JsonNetActionResult DeleteIncludeFiles(int questionnaireId, IEnumerable<string> filenames)
        {
            foreach (string filename in filenames)
            {
                DataContext.Current.QuestionnaireManager.DeleteIncludeFile(questionnaireId, filename);
            }

            return new JsonNetSuccessActionResult(string.Empty);
        }

        public JsonNetActionResult GetAssosicatedProjects(DataTableParamsDTO tableParams, int questionnaireId)
        {
            return new JsonNetActionResult(DataContext.Current.QuestionnaireManager.GetAssociatedProjects(questionnaireId, tableParams));
        }

        #region Translate

        /// <summary>
        /// Renders the message editor partial to a string and wraps it in JSON, reusing the builder
        /// behind _TranslateMessagesEditor.
        /// </summary>
        public ActionResult GetTranslateMessagesEditor(int questionnaireId, string referenceLanguage, string translationLanguage)
        {
            var messages = GetTranslateMessagesEditorModel(questionnaireId, referenceLanguage, translationLanguage);

            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(ControllerContext, "_TranslateMessagesEditor", messages));
        }

        /// <summary>
        /// Saves translated messages for one language. The posted dictionary maps message id
        /// strings to text.
        /// </summary>
        [MultiModePermissionFilter(ObjectType.QUESTIONNAIRE, ObjectPermission.USM_CC_USE_TRANSLATION, "questionnaireId")]
        public ActionResult UpdateMessages(int questionnaireId, IDictionary<string, string> messages, string language)
        {
            try
            {
                if (messages != null && messages.Count > 0)
                {
                    // Keys must be integer strings. "12" becomes Id 12, while a non-numeric key
                    // throws FormatException, which the catch below turns into an
                    // ApplicationException.
                    var messageDtos = messages.Select(m => new MultiModeMessageDTO() { Id = int.Parse(m.Key), Text = m.Value });

                    MultiModeContext.Current.Questionnaire.UpdateMessages(questionnaireId, language, messageDtos);
                }
            }
            catch (Exception ex)
            {
                // Only the message is carried over. The original exception is not attached as the
                // inner exception.
                throw new ApplicationException(ex.Message);
            }

            return new JsonNetActionResult(new { Success = true });
        }

        /// <summary>
        /// Returns the variable editor markup as a JSON string, built by the same helper as the
        /// _TranslateVariableEditor partial.
        /// </summary>
        public ActionResult GetTranslateVariableEditor(int questionnaireId, string variable, string referenceLanguage, string translationLanguage)
        {
            TranslatableVariableModel model = GetTranslateVariableEditorModel(questionnaireId, variable, referenceLanguage, translationLanguage);

            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(ControllerContext, "_TranslateVariableEditor", model));
        }

        /// <summary>
        /// Saves one variable's translated text in the given language, keyed by the posted
        /// variable's Name. A null variable is skipped and success is still returned.
        /// </summary>
        public ActionResult UpdateVariable(int questionnaireId, MultiModeVariableDTO variable, string language)
        {
            try
            {
                if (variable != null)
                {
                    MultiModeContext.Current.Questionnaire.UpdateVariable(questionnaireId, variable.Name, language, variable);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }

            return new JsonNetActionResult(new { Success = true });
        }

        /// <summary>
        /// Returns the screen editor markup as a JSON string, built by the same helper as the
        /// _TranslateScreenEditor partial.
        /// </summary>
        public ActionResult GetTranslateScreenEditor(int questionnaireId, int screenId, string referenceLanguage, string translationLanguage)
        {
            TranslatableScreenModel model = GetTranslateScreenEditorModel(questionnaireId, screenId, referenceLanguage, translationLanguage);

            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(ControllerContext, "_TranslateScreenEditor", model));
        }

        /// <summary>
        /// Saves one screen's translation, keyed by the posted screen's Id. A null screen is
        /// skipped, and any failure is rethrown as an ApplicationException carrying only the
        /// message.
        /// </summary>
        public JsonNetActionResult UpdateScreen(int questionnaireId, MultiModeScreenDTO screen, string language)
        {
            try
            {
                if (screen != null)
                {
                    MultiModeContext.Current.Questionnaire.UpdateScreen(questionnaireId, screen.Id, language, screen);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }

            return new JsonNetSuccessActionResult(string.Empty);
        }
        #endregion
        #region Changes
        /// <summary>
        /// Returns the change grid. The optional status integer is cast to the nullable status
        /// enum, so a missing status stays null and lists every change.
        /// </summary>
        [MultiModePermissionFilter(ObjectType.QUESTIONNAIRE, ObjectPermission.USM_CC_USE_TRANSACTIONMANAGER, "questionnaireId")]
        public JsonNetGridActionResult GetQuestionnaireChanges(DataTableParamsDTO tableParams, int questionnaireId, int? status = null)
        {
            return new JsonNetGridActionResult(
                MultiModeContext.Current.Questionnaire.GetChanges(tableParams, questionnaireId,
                                                                  (QuestionnaireChangeStatusType?)status));
        }

        [MultiModePermissionFilter(ObjectType.QUESTIONNAIRE, ObjectPermission.USM_CC_USE_TRANSACTIONMANAGER, "questionnaireId")]
        public JsonNetActionResult CommitQuestionnaireChanges(int questionnaireId, int[] changeIds)
        {
            // A null or empty id list commits nothing but still returns success.
            if (changeIds != null && changeIds.Length != 0)
            {
                MultiModeContext.Current.Questionnaire.CommitChanges(questionnaireId, changeIds);
            }

            return new JsonNetSuccessActionResult(string.Empty);
        }

        /// <summary>
        /// Discards the given changes. An empty or null list is a no-op, and failures are rethrown
        /// as ApplicationException carrying only their message.
        /// </summary>
        public JsonNetActionResult DiscardQuestionnaireChanges(int questionnaireId, int[] changeIds)
        {
            try
            {
                if (changeIds != null && changeIds.Length != 0)
                {
                    MultiModeContext.Current.Questionnaire.DiscardChange(questionnaireId, changeIds);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }

            return new JsonNetSuccessActionResult(string.Empty);
        }

        /// <summary>
        /// Reverses earlier discards for the given change ids, with the same empty-list and error
        /// handling as the discard action.
        /// </summary>
        public JsonNetActionResult UndiscardQuestionnaireChanges(int questionnaireId, int[] changeIds)
        {
            try
            {
                if (changeIds != null && changeIds.Length != 0)
                {
                    MultiModeContext.Current.Questionnaire.UndiscardChange(questionnaireId, changeIds);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }

            return new JsonNetSuccessActionResult(string.Empty);
        }
        #endregion
        #endregion

        #region For Autocomplete Management
        /// <summary>
        /// Project list for pickers, sorted by folder name and then project name. showRoleOnly is
        /// passed as null, and the other filters are passed by name.
        /// </summary>
        public JsonNetActionResult GetProjects(int? ignoreProject = null, ModuleEnabled? moduleEnabled = null)
        {
            return new JsonNetActionResult(MultiModeContext.Current.Project.GetProjectList(showRoleOnly: null, ignoreProject: ignoreProject, moduleEnabled: moduleEnabled).OrderBy(p => p.FolderName).ThenBy(p => p.Name));
        }

        public JsonNetActionResult GetCAPIProjects()
        {
            return new JsonNetActionResult(MultiModeContext.Current.Project.GetCAPIProjects().OrderBy(p => p.Name));
        }

        /// <summary>
        /// Same sorting as GetProjects, but the two filters are passed by position instead of by
        /// name.
        /// </summary>
        public JsonNetActionResult GetProjectsForAutocomplete(int? ignoreProject = null, bool? showRoleOnly = null)
        {
            return new JsonNetActionResult(MultiModeContext.Current.Project.GetProjectList(ignoreProject, showRoleOnly).OrderBy(p => p.FolderName).ThenBy(p => p.Name));
        }

        /// <summary>
        /// Workflow projects for item pickers. The first system-module entry gets a localized label
        /// before sorting, so it sorts by that label.
        /// </summary>
        public JsonNetActionResult GetProjectsForItemAutocomplete()
        {
            var ownedProjects = MultiModeContext.Current.Project.GetWorkFlowProjects();

            var systemProject = ownedProjects.FirstOrDefault(r => r.IsSystemModule == true);
            if (systemProject != null)
            {
                systemProject.Name = Resources.Labels.SystemModules;
            }

            return new JsonNetActionResult(ownedProjects.OrderBy(p => p.FolderName).ThenBy(p => p.Name));
        }

        /// <summary>
        /// Returns a project's tasks of one type for a picker. When dtsType is given only matching
        /// tasks remain, and each title is suffixed with its task kind.
        /// </summary>
        public JsonNetActionResult GetProjectTasksForAutocomplete(int projectId, TaskTypesEnum type,
                                                                    DtsTypes dtsType = DtsTypes.None)
        {
            var tasks = MultiModeContext.Current.Project.GetTasks(projectId, type);
            if (dtsType != DtsTypes.None)
            {
                tasks = tasks.Where(x => x.DtsType == dtsType);
            }

            foreach (TaskDTO task in tasks)
            {
                // Only the exact class name DTSRemoteExportTask is labelled as an extract. Every
                // other class gets the import label, for example "Nightly (Import)".
                string taskType = task.TaskClassName.Equals("DTSRemoteExportTask") ? Resources.Labels.ExtractTask : Resources.Labels.ImportTask;
                task.Title = String.Format("{0} ({1})", task.Title, taskType);
            }

            return new JsonNetActionResult(tasks);
        }

        public JsonNetActionResult GetInterviewersForAutocomplete(int projectId)
        {
            return new JsonNetActionResult(MultiModeContext.Current.Project.GetInterviewers(projectId, false));
        }

        public JsonNetActionResult GetQuestionnairesForAutoComplete()
        {
            return new JsonNetActionResult(MultiModeContext.Current.Questionnaire.GetQuestionnaireList().OrderBy(q => q.FolderId).ThenBy(q => q.Name));
        }

        /// <summary>
        /// Returns variables for a picker from an explicit questionnaire, or else from the
        /// project's default questionnaire. System variables get localized aliases when they are
        /// requested.
        /// </summary>
        public JsonNetActionResult GetVariablesForAutoComplete(int questionnaireId = 0, bool includeSystemVariables = false, bool useDefaultQuestionnaire = false, int projectId = 0)
        {
            IEnumerable<MultiModeVariableDTO> variables = Enumerable.Empty<MultiModeVariableDTO>();

            // A positive id wins. With questionnaireId 0 the project branch runs and looks up
            // projectId, which itself defaults to 0. A negative id with useDefaultQuestionnaire
            // false leaves the list empty.
            if (questionnaireId > 0)
            {
                variables = MultiModeContext.Current.Questionnaire.GetVariableNames(questionnaireId, includeSystemVariables, OpenEndQuestionIncludeType.Yes, QuestionSelectorType.All, false, false, 0, false, DtsTypes.None);
            }
            else if (useDefaultQuestionnaire || questionnaireId == 0)
            {
                var project = MultiModeContext.Current.Project.GetProject(projectId);

                variables = MultiModeContext.Current.Questionnaire.GetVariableNames(project.DefaultQuestionnaireId, includeSystemVariables, OpenEndQuestionIncludeType.Yes, QuestionSelectorType.All, false, false, 0, false, DtsTypes.None);
            }

            // Only variables whose Alias differs from Name are relabelled. The alias "X" is looked
            // up as resource "SystemVariable_X", and ResourceManager returns null when that key is
            // absent.
            if (includeSystemVariables)
            {
                foreach (MultiModeVariableDTO variable in variables.Where(v => v.Alias != v.Name))
                {
                    variable.Alias = Resources.Types.ResourceManager.GetString("SystemVariable_" + variable.Alias);
                }
            }

            return new JsonNetActionResult(variables);
        }

        public JsonNetActionResult GetInterruptionCodesForAutoComplete(int questionnaireId)
        {
            return new JsonNetActionResult(MultiModeContext.Current.Questionnaire.GetInterruptionCodes(questionnaireId));
        }
        #endregion

        #region For Diagnostic

        /// <summary>
        /// The modules arrive as a single string and are passed through unchanged to the
        /// diagnostics query.
        /// </summary>
        public JsonNetGridActionResult GetInterviewerByModule(DataTableParamsDTO tableParams, string modules)
        {
            return new JsonNetGridActionResult(MultiModeContext.Current.Diagnostics.GetCAPIInterviewersByModule(tableParams, modules), true);
        }

        #endregion

        /// <summary>
        /// Returns system settings and the current command-center user's settings together as one
        /// JSON object with two properties.
        /// </summary>
        public JsonNetActionResult GetSystemSettings()
        {
            var systemSettings = MultiModeContext.System.GetSystemSettings();
            var userSettings = MultiModeContext.Current.User.GetUser(Session.CommandCenterUser.Id);
            return new JsonNetActionResult(new { systemSettings, userSettings });
        }
    }
}
