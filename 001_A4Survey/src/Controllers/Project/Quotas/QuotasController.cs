/*
 * Serves the quota pages of a project: strata (a criterion, a label and an objective), their bulk
 * generation, CSV import and export, quota settings, per-interviewer quotas, quota schedules and
 * roles. Nearly every action passes its project id to the indexers on MultiModeContext.Current
 * (Quotas, ProjectSettings, Project, Questionnaire) and only shapes the result into a view model
 * or JSON. Form posts save and then return the same view with the posted model. Exports run in two
 * requests: one action writes a file into the configured temp folder and returns only its name,
 * and a second action streams that name back once IsBareFileName has accepted it.
 */
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.BLL.Reporting;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Framework.Utilities;
using Evsano.Resources;
using Aspose.Cells;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using A4Survey.Areas.Project.Models;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using Types = Evsano.Resources.Types;
using Evsano.API.DTO;
using Newtonsoft.Json;
using Evsano.Data.DataGrid;
namespace A4Survey.Controllers.Project.Quotas
{
    /// <summary>
    /// Every action needs an authenticated user, the command center filter and Read permission on
    /// the project. Actions that change strata or schedules add ActiveInterviewersFilter or a
    /// stricter ProjectAuthorizationFilter on top.
    /// </summary>
    [Authorize]
    [CommandCenterFilter]
    [ProjectAuthorizationFilter(ObjectPermission.Read)]
    public class QuotasController : Controller
    {
        /// <summary>
        /// Builds the main quota page. Each option list becomes a JavaScript enum literal through
        /// RenderJavascriptEnumList, and the stored quota settings are copied into QuotasModel.
        /// </summary>
        public ActionResult Index(int projectId)
        {
            // DistinctBy keeps only the first schedule for each label, and the label serves as
            // name, value and label. Two schedules both labelled "Morning" therefore give a single
            // "Morning" option.
            var schedules = MultiModeContext.Current.Quotas[projectId].GetSchedules().DistinctBy(x => x.Label).Select(s => new NameValueLabelDTO<object> { Name = s.Label, Value = s.Label, Label = s.Label });
            // Role options show the role name but carry the role id as their value, unlike the
            // schedule and question lists.
            var roles = MultiModeContext.Current.Quotas[projectId].GetRoles().Select(r => new NameValueLabelDTO<object> { Name = r.Name, Value = r.Id, Label = r.Name });

            var project = MultiModeContext.Current.Project.GetProject(projectId);

            // Only numeric variables of the project's default questionnaire are offered, each with
            // its name as name, value and label.
            var questions = from v in MultiModeContext.Current.Questionnaire.GetVariableNames(project.DefaultQuestionnaireId) where v.IsNumeric
                            select new NameValueLabelDTO<object>
                            {
                                Name = v.Name,
                                Value = v.Name,
                                Label = v.Name
                            };

            // The four breakdown intervals use fixed numeric values 0 to 3, and their display
            // texts come from the Types resources.
            var breakdownTimeInterval = new[]
            {
                new NameValueLabelDTO<object> { Name = Types.BreakdownTimeIntervalTypesEmpty, Value = 0, Label = Types.BreakdownTimeIntervalTypesEmpty},
                new NameValueLabelDTO<object> { Name = Types.BreakdownTimeIntervalTypesMonth, Value = 1, Label = Types.BreakdownTimeIntervalTypesMonth},
                new NameValueLabelDTO<object> { Name = Types.BreakdownTimeIntervalTypesFortnight, Value = 2, Label = Types.BreakdownTimeIntervalTypesFortnight},
                new NameValueLabelDTO<object> { Name = Types.BreakdownTimeIntervalTypesWeek, Value = 3, Label = Types.BreakdownTimeIntervalTypesWeek}
            };

            var scheduleOptions = EnumHelpers.RenderJavascriptEnumList("Schedule", schedules).ToString();
            var roleOptions = EnumHelpers.RenderJavascriptEnumList("Roles", roles).ToString();
            var questionOptions = EnumHelpers.RenderJavascriptEnumList("Question", questions).ToString();
            var breakdownTimeIntervalOptions = EnumHelpers.RenderJavascriptEnumList("BreakdownTimeInterval", breakdownTimeInterval).ToString();

            var systemSettings = MultiModeContext.System.GetSystemSettings();
            var user = MultiModeContext.Current.User.GetUser(Session.CommandCenterUser.Id);
            var settings = MultiModeContext.Current.ProjectSettings[projectId].GetQuotaSettings();
            // The report link is built from the system VICUrl, the current user's reporting token
            // and the project id. VICUrl is placed directly in front of the page name, so its
            // value must end with a separator.
            var reportUrl = string.Format("{0}ReportingRedirect.aspx?&vxapp={1}&showloading=true&reportType=Quotas&projectId={2}", systemSettings.VICUrl, user.ReportingToken, projectId);

            var model = new QuotasModel
            {
                ProjectId = projectId,
                Active = settings.Active,
                InPercent = settings.IsPercentage,
                IsRoles = settings.SampleAssignmentMode == SampleAssignmentModeType.Role,
                RoleOptions = roleOptions,
                ScheduleOptions = scheduleOptions,
                IncQuestionOptions = questionOptions,
                Synchronize = true,
                OutdatedStrata = settings.QuotaRecalculationRequired ? 1 : 0,
                QuotasReportUrl = reportUrl,
                SurveyObjective = settings.GlobalQuotas,
                ToDo = settings.GlobalQuotas > 0 && settings.ToDo > 0 ? settings.ToDo : 0,
                Frequency = settings.Frequency,
                Percentage = settings.GlobalQuotas > 0 ? settings.Percentage : 0,
                IsInterviewerActive = settings.IsInterviewerActive,
                Smooth = settings.Smooth,
                IsTrackingEnabled = settings.IsTrackingByPeriodEnabled,
                IsTrackingEnabledGlobal = systemSettings.GlobalQuotaTrackingByPeriodEnabled,
                DefaultStartingSurveyMonth = settings.DefaultStartingSurveyMonth,
                DefaultSampleLoadDay = settings.DefaultSampleLoadDay,
                BreakdownTimeIntervalOptions = breakdownTimeIntervalOptions
            };
            return View(model);
        }

        /// <summary>
        /// Updates each stratum with its own call, in the order given. A failure partway leaves the
        /// earlier strata already changed.
        /// </summary>
        public JsonNetActionResult UpdateStrataStatus(int projectId, IEnumerable<int> strataIds, QuotaStatus status)
        {
            foreach (var strataId in strataIds)
            {
                MultiModeContext.Current.Quotas[projectId].UpdateStratumStatus(strataId, status);
            }
            return new JsonNetSuccessActionResult("");
        }

        /// <summary>
        /// With id 0 or below, or an id that matches no stratum, the view gets an empty model that
        /// carries only ProjectId and InPercent.
        /// </summary>
        public ActionResult Edit(int projectId, int id)
        {
            var settings = MultiModeContext.Current.ProjectSettings[projectId].GetQuotaSettings();
            var model = new StratumModel { ProjectId = projectId, InPercent = settings.IsPercentage };
            if (id > 0)
            {
                var stratum = MultiModeContext.Current.Quotas[projectId].GetStratum(id);
                if (stratum != null)
                {
                    // The modifier's display name is used when that user can be found. Otherwise
                    // the field is an empty string.
                    var user = MultiModeContext.Current.User.GetUser(stratum.ModifiedBy);
                    model.Id = stratum.Id;
                    model.Label = stratum.Label;
                    model.Criterion = stratum.Criterion;
                    model.Position = stratum.Position;
                    model.Status = stratum.Status;
                    model.Objective = stratum.Quota;
                    model.ModifiedBy = user != null ? user.DisplayName : string.Empty;
                    // The stored modification date is read as UTC and shown in the session's time
                    // zone.
                    model.ModifiedOn = TimeZoneInfo.ConvertTimeFromUtc(stratum.ModifiedDate, Session.TimeZone);
                    model.RoleId = stratum.RoleId;
                }
            }
            return View(model);
        }

        /// <summary>
        /// Maps the posted model to a StratumDTO and asks the quota service to validate its
        /// criterion before anything is saved. The callers catch any ApplicationException from this
        /// step or from the save and show it against the Criterion field.
        /// </summary>
        private StratumDTO ConvertStratum(StratumModel model)
        {
            var stratum = new StratumDTO
            {
                Id = model.Id,
                ProjectId = model.ProjectId,
                Label = model.Label,
                Criterion = model.Criterion,
                Status = model.Status,
                Quota = model.Objective,
                Position = model.Position,
                RoleId = model.RoleId,
                Percentage = model.Percentage
            };
            MultiModeContext.Current.Quotas[model.ProjectId].ValidateCriterion(stratum);
            return stratum;
        }

        [HttpPost]
        [CloseDialogFilter]
        public ActionResult Edit(int projectId, StratumModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    var settings = MultiModeContext.Current.ProjectSettings[projectId].GetQuotaSettings();
                    var stratum = ConvertStratum(model);
                    // The percentage is the stratum's share of the global objective. With Quota
                    // 250 and GlobalQuotas 1000 it is 250 * 100 / 1000 = 25. If either value is 0
                    // the percentage is 0, which also avoids dividing by zero.
                    stratum.Percentage = settings.GlobalQuotas != 0 && stratum.Quota != 0 ? stratum.Quota * 100 / settings.GlobalQuotas : 0;
                    // Id 0 means a new stratum. Any other id reloads the stored stratum and
                    // changes it in place.
                    if (model.Id == 0)
                    {
                        MultiModeContext.Current.Quotas[model.ProjectId].CreateStratum(stratum);
                    }
                    else
                    {
                        var origStratum = MultiModeContext.Current.Quotas[model.ProjectId].GetStratum(stratum.Id);
                        // The criterion of an existing stratum may not change while the project
                        // has active interviewers. The raised exception ends up as a model error
                        // on Criterion.
                        if (origStratum.Criterion != stratum.Criterion)
                        {
                            var projRec = MultiModeContext.Current.Project.GetProject(projectId);
                            if (projRec != null && projRec.IsInterviewerActive)
                                throw new ApplicationException(ErrorMessages.ActiveInterviewers);
                        }
                        // Only status, label, quota and criterion are copied onto the stored
                        // stratum, so its other stored values stay as they were when it is
                        // updated.
                        origStratum.Status = stratum.Status;
                        origStratum.Label = stratum.Label;
                        origStratum.Quota = stratum.Quota;
                        origStratum.Criterion = stratum.Criterion;
                        MultiModeContext.Current.Quotas[model.ProjectId].UpdateStratum(origStratum, true);
                    }
                }
                catch (ApplicationException ex)
                {
                    ModelState.AddModelError("Criterion", ex.Message);
                }
            }
            return View(model);
        }

        /// <summary>
        /// Opens the add dialog at the requested position. The optional title is passed through to
        /// the view unchanged.
        /// </summary>
        [ActiveInterviewersFilter]
        public ActionResult AddStratum(int projectId, int position = 0, string addStrataTitle = "")
        {
            var model = new StratumModel
            {
                ProjectId = projectId,
                Position = position,
                AddStrataTitle = addStrataTitle
            };
            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        [ActiveInterviewersFilter]
        public ActionResult AddStratum(int projectId, StratumModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    var settings = MultiModeContext.Current.ProjectSettings[projectId].GetQuotaSettings();
                    var stratum = ConvertStratum(model);
                    // Uses the same share calculation as Edit: Quota 50 against GlobalQuotas 200
                    // gives 25, and a zero on either side gives 0.
                    stratum.Percentage = settings.GlobalQuotas != 0 && stratum.Quota != 0 ? stratum.Quota * 100 / settings.GlobalQuotas : 0;

                    MultiModeContext.Current.Quotas[model.ProjectId].CreateStratum(stratum);
                }
                catch (ApplicationException ex)
                {
                    ModelState.AddModelError("Criterion", ex.Message);
                }
            }
            return View(model);
        }

        [HttpPost]
        public JsonNetActionResult UpdateStrata(int projectId, IEnumerable<StratumDTO> strata)
        {
            // The counter lets the second argument of UpdateStratum be true only for the last
            // stratum. With three strata the calls pass false, false, true. Count() runs on each
            // pass, so the sequence is enumerated again every time.
            var i = 0;
            foreach (var stratum in strata)
            {
                i++;
                MultiModeContext.Current.Quotas[projectId].UpdateStratum(stratum, i == strata.Count());
            }

            return new JsonNetSuccessActionResult("");
        }

        [ActiveInterviewersFilter]
        public JsonNetActionResult DeleteStrata(int projectId, IEnumerable<int> strataIds)
        {
            // Removes all given ids in one call to the quota service.
            MultiModeContext.Current.Quotas[projectId].DeleteStrata(strataIds);
            return new JsonNetSuccessActionResult("");
        }

        [ActiveInterviewersFilter]
        public ActionResult AddMultipleStrata(int projectId)
        {
            var model = new CriterionExpressionCCModel { ProjectId = projectId, VariablesOnly = true };
            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        [ActiveInterviewersFilter]
        public JsonNetActionResult InsertMultipleStrata(int projectId, string serializedStrata)
        {
            // Each posted criterion and label becomes a new open stratum with no objective. The
            // Select is deferred, so the JSON is parsed here but the DTOs are only built when
            // CreateStrata enumerates them.
            var strata = JsonConvert.DeserializeObject<IEnumerable<StratumCriterionDTO>>(serializedStrata).Select(s => new StratumDTO { Criterion = s.Criterion, Label = s.Label, ProjectId = projectId, Status = QuotaStatus.Open });
            try
            {
                MultiModeContext.Current.Quotas[projectId].CreateStrata(strata);
            }
            catch (ApplicationException ex)
            {
                ModelState.AddModelError("Criterion", ex.Message);
            }

            return new JsonNetSuccessActionResult("");
        }

        [ActiveInterviewersFilter]
        public JsonNetActionResult CopyStrata(int projectId, int sourceProjectId)
        {
            // Copies quotas from the source project into this one through the quota service of the
            // target project.
            MultiModeContext.Current.Quotas[projectId].CopyQuotas(sourceProjectId);
            return new JsonNetSuccessActionResult("");
        }

        [ActiveInterviewersFilter]
        public ActionResult ImportFromCSV(int projectId, int globalQuotas)
        {
            var systemSettings = MultiModeContext.System.GetSystemSettings();
            var settings = MultiModeContext.Current.ProjectSettings[projectId].GetQuotaSettings();
            // Tracking columns are offered only when period tracking is enabled both system-wide
            // and in this project's quota settings.
            var model = new ImportCSVModel { ProjectId = projectId, GlobalQuotas = globalQuotas, FileType = "csv", IsTrackingEnabled = systemSettings.GlobalQuotaTrackingByPeriodEnabled && settings.IsTrackingByPeriodEnabled };
            return View(model);
        }
        [HttpPost]
        [ActiveInterviewersFilter]
        public ActionResult ImportFromCSV(int projectId, ImportCSVModel model)
        {
            if (ModelState.IsValid)
            {
                // Reads the whole upload as text in the system default encoding and closes the
                // reader before the import runs. The import service receives the content as a
                // string, never the stream.
                StreamReader reader = new StreamReader(model.File.InputStream, Encoding.Default);
                ImportStratumParamsDTO param = new ImportStratumParamsDTO { ProjectId = model.ProjectId, FileName = model.File.FileName, FileContent = (reader.ReadToEnd()), GlobalQuotas = model.GlobalQuotas };
                reader.Close();
                // Whatever text the import returns is shown in the view as its message.
                model.Message = MultiModeContext.Current.Quotas[model.ProjectId].ImportCSV(param);
            }

            return View(model);
        }

        public JsonNetActionResult ExportQuotas(int projectId, string tableParams, string columns, int status, bool toCSV, bool exportCSVExtratColumns)
        {
            // The temp folder comes from the TempFolder application setting, with a fixed Windows
            // path as fallback. A GUID in the file name keeps parallel exports apart.
            var tempFolder = ConfigManager.ApplicationConfig.GetString("TempFolder", "C:\\Windows\\Temp\\Torrira");
            var fileName = "Quota_" + Guid.NewGuid() + "_.xlsx";
            var path = tempFolder + "\\" + fileName;
            // Columns arrive as one comma-separated string. A null string leaves cols null, thanks
            // to the null-conditional call.
            var cols = columns?.Split(',');
            var param = JsonConvert.DeserializeObject<DataTableParamsDTO>(tableParams);
            // Paging from the grid is replaced by -1 for both start and length before the strata
            // are queried. Filters and sorting from the grid stay in place.
            param.UserTimeZone = Session.TimeZone;
            param.PageStart = -1;
            param.PageLength = -1;
            var config = new ExcelExportConfig
            {
                ProjectId = projectId,
                Columns = cols,
                SheetName = "Quota",
                IsCSV = toCSV,
                ExportExtraColumns = exportCSVExtratColumns,
                TimeZone = Session.TimeZone
            };
            var result = MultiModeContext.Current.Quotas[projectId].GetStrata(param, status);

            // export to excel using a4 platform service
            var reportService = new ReportDataService();
            // The report service turns the strata into a workbook using the configured columns and
            // time zone. The file is saved as UTF-8 CSV or as XLSX depending on toCSV.
            Workbook workbook = reportService.ExportExcel<StatisticsQuotaDTO>(result, config);
            Aspose.Cells.License license = new Aspose.Cells.License();
            // The Aspose license file is loaded before the workbook is saved.
            license.SetLicense("Aspose.Cells.lic");
            SaveOptions saveOptions;
            if (toCSV)
                saveOptions = new TxtSaveOptions(SaveFormat.CSV) { Encoding = Encoding.UTF8 };
            else
                saveOptions = new OoxmlSaveOptions(SaveFormat.Xlsx);
            workbook.Save(path, saveOptions);

            // Only the bare file name goes back to the client. It is later sent to GetQuotasFile,
            // which accepts nothing that contains a folder part.
            return new JsonNetActionResult(fileName);
        }

        /// <summary>
        /// Returns 404 for any name that is not a plain file name. Otherwise ExportHelper writes
        /// the file for the project to the response under the given download name.
        /// </summary>
        public void GetQuotasFile(int projectId, string filePath, string fileName)
        {
            if (!IsBareFileName(filePath))
            {
                Response.StatusCode = 404;
                return;
            }
            ExportHelper.GetProjectExcelFile(filePath, Response, fileName, projectId);
        }

        /// <summary>
        /// Accepts a name only if it is non-empty, has no characters invalid in file names, is not
        /// "." or "..", and is unchanged by Path.GetFileName. For example, "Quota_x_.xlsx" passes,
        /// while "..\\a.xlsx" and "sub/a.xlsx" fail.
        /// </summary>
        private static bool IsBareFileName(string name)
        {
            return !string.IsNullOrEmpty(name)
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                && name != "." && name != ".."
                && Path.GetFileName(name) == name;
        }

        public ActionResult Settings(int projectId)
        {
            // The sample assignment mode may change only if the user has Settings_Modules
            // permission and the project has no active CATI and no active Manual modules. Because
            // && short-circuits, the module counts are only read when the permission check passes.
            var model = new QuotaSettingsModel(MultiModeContext.Current.ProjectSettings[projectId].GetQuotaSettings())
            {
                CanChangeSampleAssignmentMode = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.Settings_Modules)
                    && MultiModeContext.Current.Module[projectId].GetActiveModulesCount(ModuleType.CATI) == 0
                    && MultiModeContext.Current.Module[projectId].GetActiveModulesCount(ModuleType.Manual) == 0
            };

            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        public ActionResult Settings(QuotaSettingsModel model)
        {
            // The posted settings are converted and saved without a ModelState check. The dialog
            // view is then returned with the same model.
            var settings = model.Convert();
            MultiModeContext.Current.ProjectSettings[model.ProjectId].UpdateQuotaSettings(settings);
            return View(model);
        }

        public JsonNetActionResult Reindex(int projectId)
        {
            MultiModeContext.Current.Quotas[projectId].ReindexQuotas();
            return new JsonNetSuccessActionResult(InlineTexts.ReindexUpdated);
        }

        [ActiveInterviewersFilter]
        public JsonNetActionResult Calculate(int projectId)
        {
            MultiModeContext.Current.Quotas[projectId].CalculateQuotas();
            return new JsonNetSuccessActionResult(InlineTexts.CalculateUpdated);
        }

        public JsonNetActionResult GetCalculateStatus(int projectId)
        {
            var calculationStatus = MultiModeContext.Current.Quotas[projectId].CalculateQuotaStatus();
            // The status text comes from a resource key built from the status value, such as
            // "QuotaCalculationStatus" followed by the status name. Progress is rounded to two
            // decimals, so 45.678 is shown as 45.68.
            var statusText = Types.ResourceManager.GetString($"QuotaCalculationStatus{calculationStatus.Status}");
            calculationStatus.Message = string.Format(InlineTexts.QuotasStatusCompleted, statusText, Math.Round(calculationStatus.Progress, 2));
            return new JsonNetActionResult(calculationStatus);
        }

        public JsonNetActionResult RecomputeCounters(int projectId)
        {
            MultiModeContext.Current.Quotas[projectId].RecomputeCounters();
            return new JsonNetSuccessActionResult(InlineTexts.RecomputeCounters);
        }

        public JsonNetActionResult GenerateMultipleStrata(int projectId, CriterionExpressionCC basicExpression, string advancedExpression)
        {
            // Returns null in place of a list when neither a basic nor an advanced expression
            // gives a criterion.
            IEnumerable<StratumCriterionDTO> strata = null;
            var project = MultiModeContext.Current.Project.GetProject(projectId);
            var variables = MultiModeContext.Current.Questionnaire.GetVariables(project.DefaultQuestionnaireId, Session.Language).ToList();
            string criterion = null;

            if (basicExpression != null && basicExpression.Conditions != null)
            {
                // The basic expression is refused before it is converted if it would generate more
                // strata than the configured limit allows.
                if (!ValidateCriterionExpression(basicExpression, variables))
                    throw new ApplicationException(ErrorMessages.TooManyStrataGenerated);

                criterion = MultiModeContext.Current.Quotas[projectId].GenerateQuotaExpression(basicExpression);
            }
            else if (!string.IsNullOrWhiteSpace(advancedExpression))
            {
                // The advanced text is upper-cased, and the localized And label surrounded by
                // spaces becomes " X ". The localized Or label surrounded by spaces becomes " OR
                // ". Both replacements need the spaces, so a label inside a longer word is not
                // touched.
                criterion = advancedExpression.ToUpper().Replace($" {Resources.Labels.And.ToUpper()} ", " X ").Replace($" {Resources.Labels.Or.ToUpper()} ", " OR ");
            }

            if (!string.IsNullOrWhiteSpace(criterion))
            {
                strata = MultiModeContext.Current.Quotas[projectId].GenerateMultipleStrata(criterion, variables, Session.Language);
            }

            return new JsonNetActionResult(strata);
        }

        /// <summary>
        /// Estimates how many strata a basic expression yields by multiplying the choice counts of
        /// its variables. With variables of 4, 5 and 10 choices that gives 200, well inside the
        /// default limit of 10000 read from MaxMultipleStrataGenerated.
        /// </summary>
        private bool ValidateCriterionExpression(CriterionExpressionCC expression, IEnumerable<MultiModeVariableDTO> variables)
        {
            if (expression.Conditions.Count() > 0)
            {
                // Variable names are compared without regard to case. Conditions with a blank
                // name, or with a name that matches no variable or a variable without choices,
                // drop out of the product. A variable named in two conditions counts twice.
                var choicesCount = expression.Conditions.Where(c => !string.IsNullOrWhiteSpace(c.VariableName)).Select(c => variables.FirstOrDefault(v => v.Name.ToUpper() == c.VariableName.ToUpper())).Where(v => v != null && v.Choices != null).Select(v => v.Choices.Count());
                if (choicesCount.Count() > 0)
                {
                    var totalStrata = choicesCount.Aggregate((x, y) => x * y);
                    var limit = DataContext.Config.GetApplicationSetting<int>("MaxMultipleStrataGenerated", 10000);
                    return totalStrata <= limit;
                }

            }

            // Returns true when nothing remains to multiply, so such expressions are never refused
            // here.
            return true;
        }



        #region Interviewer Quotas


        public ActionResult InterviewerQuotas(int projectId)
        {
            var project = MultiModeContext.Current.Project.GetProject(projectId);
            // Only projects with CAPI enabled can open interviewer quotas. Other projects are sent
            // to the home page.
            if (!project.EnableCAPI)
            {
                return RedirectToAction("Index", "Home");
            }

            var model = new StratumModel { PageModuleEnabled = ModuleEnabled.CAPI };

            return View(model);
        }

        public JsonNetActionResult GetUserGroupsAndUsers(int projectId)
        {
            // Distinct on the anonymous Id/Name pairs uses value equality, so an interviewer who
            // appears in several quotas is listed once.
            var userQutas = MultiModeContext.Current.Quotas[projectId].GetQuotasInterviewers().Select(s => new { s.Id, s.Name }).Distinct().ToArray();
            return new JsonNetActionResult(userQutas);
        }

        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_QUOTAS_PER_AGENT)]
        public JsonNetGridActionResult GetInterviewersQuotas(int projectId, DataTableParamsDTO tableParams, int userOrGroupId = 0, string userOrGroup = null)
        {
            var result = MultiModeContext.Current.Quotas[projectId].GetInterviewersQuotas(tableParams, userOrGroup, userOrGroupId);
            return new JsonNetGridActionResult(result);
        }

        /// <summary>
        /// Uses the same distinct interviewer list as GetUserGroupsAndUsers. It can leave one
        /// interviewer out, for example the source of a copy, and then it is shaped into a grid
        /// page by DataTableHelper.
        /// </summary>
        public JsonNetGridActionResult GetInterviewers(int projectId, DataTableParamsDTO tableParams, int? excludeInterviewerId = null)
        {
            var userQutas = MultiModeContext.Current.Quotas[projectId].GetQuotasInterviewers().Select(s => new { s.Id, s.Name }).Distinct().ToList();
            if (excludeInterviewerId.HasValue)
            {
                userQutas = userQutas.Where(x => x.Id != excludeInterviewerId.Value).ToList();
            }
            return new JsonNetGridActionResult(DataTableHelper.GetDataTableResult(tableParams, userQutas.AsQueryable(), false, "Id", true));
        }

        public ActionResult EditInterviewerQuota(int projectId, int interviewerId, int quotaId)
        {
            var details = MultiModeContext.Current.Quotas[projectId].GetInterviewerQuota(interviewerId, quotaId);
            var model = new InterviewerQuotaModel(details);
            model.ProjectId = projectId;
            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        public ActionResult EditInterviewerQuota(InterviewerQuotaModel model)
        {
            if (ModelState.IsValid)
            {
                // The posted model is converted back to the service DTO and saved only when
                // validation passes.
                MultiModeContext.Current.Quotas[model.ProjectId].UpdateInterviewerQuota(model.Convert());
            }
            return View(model);
        }

        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_QUOTAS_PER_AGENT)]
        public JsonNetActionResult UpdateInterviewerQuota(int projectId, IEnumerable<InterviewerQuotaDTO> interviewerQuota)
        {
            MultiModeContext.Current.Quotas[projectId].UpdateInterviewerQuotas(interviewerQuota);
            return new JsonNetSuccessActionResult("");
        }

        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_QUOTAS_PER_AGENT)]
        public JsonNetActionResult UpdateInterviewerQuotaStatus(int projectId, int interviewerId, int quotaId, int status)
        {
            // Loads the current record, replaces only its status with the given number and writes
            // the whole record back.
            var iqToUpdate = MultiModeContext.Current.Quotas[projectId].GetInterviewerQuota(interviewerId, quotaId);
            iqToUpdate.Status = status;
            MultiModeContext.Current.Quotas[projectId].UpdateInterviewerQuota(iqToUpdate);
            return new JsonNetSuccessActionResult("");
        }

        public JsonNetActionResult ExportInterviewerQuotas(int projectId, string columns, DataTableParamsDTO tableParams, int userOrGroupId = 0, string userOrGroup = null, int? status = null, bool toCSV = true, bool exportCSVExtratColumns = true)
        {
            // Follows the same steps as ExportQuotas: a GUID-named file in the temp folder, paging
            // replaced by -1, a report-service workbook, and then a save as CSV or XLSX.
            var tempFolder = ConfigManager.ApplicationConfig.GetString("TempFolder", "C:\\Windows\\Temp\\Torrira");
            var fileName = "InterviewerQuotas_" + Guid.NewGuid() + "_.xlsx";
            string path = tempFolder + "\\" + fileName;

            var cols = columns.Split(',');

            tableParams.UserTimeZone = Session.TimeZone;
            tableParams.PageStart = -1;
            tableParams.PageLength = -1;
            ExcelExportConfig config = new ExcelExportConfig
            {
                ProjectId = projectId,
                Columns = cols,
                SheetName = "InterviewerQuota",
                IsCSV = toCSV,
                ExportExtraColumns = exportCSVExtratColumns,
                TimeZone = Session.TimeZone
            };
            // A CSV export passes 0 as the user or group id, the same value the grid action gets
            // when no id is given. Only the XLSX export keeps the caller's selection.
            if (toCSV)
            {
                userOrGroupId = 0;
            }
            var result = MultiModeContext.Current.Quotas[projectId].GetInterviewersQuotas(tableParams, userOrGroup, userOrGroupId);
            // export to excel using a4 platform service
            var reportService = new ReportDataService();
            Workbook workbook = reportService.ExportExcel<InterviewerQuotaDTO>(result, config);

            Aspose.Cells.License license = new Aspose.Cells.License();
            license.SetLicense("Aspose.Cells.lic");

            SaveOptions saveOptions;
            if (toCSV)
                saveOptions = new TxtSaveOptions(SaveFormat.CSV) { Encoding = Encoding.UTF8 };
            else
                saveOptions = new OoxmlSaveOptions(SaveFormat.Xlsx) { ExportCellName = false };
            workbook.Save(path, saveOptions);

            return new JsonNetActionResult(fileName);
        }

        /// <summary>
        /// Applies the same bare-name check as GetQuotasFile before the file is streamed.
        /// </summary>
        public void GetInterviewerQuotasFile(int projectId, string filePath, string fileName)
        {
            if (!IsBareFileName(filePath))
            {
                Response.StatusCode = 404;
                return;
            }
            ExportHelper.GetProjectExcelFile(filePath, Response, fileName, projectId);
        }

        public ActionResult ImportInterviewersQuotasFromCSV(int projectId)
        {
            var model = new ImportCSVModel { ProjectId = projectId, FileType = "csv" };
            return View(model);
        }

        [HttpPost]
        public ActionResult ImportInterviewersQuotasFromCSV(ImportCSVModel model)
        {
            if (ModelState.IsValid)
            {
                StreamReader reader = new StreamReader(model.File.InputStream, Encoding.Default);
                ImportInterviewerQuotaParamsDTO param = new ImportInterviewerQuotaParamsDTO { ProjectId = model.ProjectId, FileName = model.File.FileName, FileContent = (reader.ReadToEnd()) };
                reader.Close();
                string res = MultiModeContext.Current.Quotas[model.ProjectId].ImportInterviewersQuotasFromCSV(param);
                ViewBag.ShowMessage = true;
                // Line breaks in the import report are turned into <br/> tags so the view can show
                // it on several lines. An empty or blank result becomes an empty message.
                model.Message = !string.IsNullOrWhiteSpace(res) ? res.Replace("\r\n", "<br/>") : "";
            }
            return View(model);
        }



        #endregion

        #region Modify Objectives

        public ActionResult ModifyObjectives(int projectId)
        {
            // The dialog starts with a zero objective, set to apply to the selected rows with the
            // Equal action.
            var model = new ModifyObjectivesModel() { ProjectId = projectId, QuotaObjective = 0, QuotaApplyStatus = QuotaApplyStatus.SelectedRows, QuotaActionStatus = QuotaActionStatus.Equal };
            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        public ActionResult ModifyObjectives(ModifyObjectivesModel model)
        {
            if (ModelState.IsValid)
            {
                // AllRows takes the ids from Stratas; any other choice takes them from
                // StratasSelected. Split always returns at least one element, so the length check
                // never skips. An empty or non-numeric entry makes Convert.ToInt32 throw when
                // UpdateStrataValues enumerates the ids.
                var stratasVals = model.QuotaApplyStatus == QuotaApplyStatus.AllRows ? model.Stratas.Split(',') : model.StratasSelected.Split(',');
                if (stratasVals.Length > 0)
                {
                    var stratas = stratasVals.Select(s => Convert.ToInt32(s));
                    MultiModeContext.Current.Quotas[model.ProjectId].UpdateStrataValues(stratas, model.QuotaObjective, model.QuotaActionStatus);
                }
            }
            return View(model);
        }

        #endregion

        #region Copy Interviewer Quotas

        /// <summary>
        /// Opens the copy dialog for one source interviewer. The id and the name are both taken
        /// from the query.
        /// </summary>
        public ActionResult CopyInterviewerQuotas(int projectId, int interviewerId, string interviewerName)
        {
            var model = new CopyInterviewerQuotasModel
            {
                ProjectId = projectId,
                SourceInterviewerId = interviewerId,
                SourceInterviewerName = interviewerName,
            };
            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        public ActionResult CopyInterviewerQuotas(CopyInterviewerQuotasModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // Target ids come as one comma-separated string, and entries that are not
                    // integers are skipped. For example "12,abc,15" copies to 12 and then to 15.
                    if (!string.IsNullOrWhiteSpace(model.InterviewerIds))
                    {
                        var interviewerIds = model.InterviewerIds.Split(',');
                        if (interviewerIds != null && interviewerIds.Length > 0)
                        {
                            foreach (var interviewerId in interviewerIds)
                            {
                                int id = 0;
                                if (int.TryParse(interviewerId, out id))
                                {
                                    // Each target is copied in its own call. An
                                    // ApplicationException ends the loop, and copies already made
                                    // stay in place.
                                    MultiModeContext.Current.Quotas[model.ProjectId].CopyInterviewerQuotas(model.SourceInterviewerId, id);
                                }
                            }
                        }
                    }
                }
                catch (ApplicationException ex)
                {
                    ModelState.AddModelError("", ex.Message);
                }
            }
            return View(model);
        }

        #endregion

        [ActiveInterviewersFilter]
        public ActionResult StrataDefinitionWizard(int projectId)
        {
            var model = new StrataDefinitionWizardModel
            {
                ProjectId = projectId,
                ProjectName = MultiModeContext.Current.Project.GetProject(projectId).Name,
                StrataGenerationLimit = ConfigManager.ApplicationConfig.GetInt("QuotasDefinitionWizardGenerationLimit", 5000)
            };
            return View(model);
        }

        public JsonNetActionResult GetQuestionCodes(int projectId, int questionId, string questionName)
        {
            var project = MultiModeContext.Current.Project.GetProject(projectId);
            var choiceCodes = Enumerable.Empty<object>();

            if (project != null && !string.IsNullOrWhiteSpace(questionName))
            {
                var choices = MultiModeContext.Current.Questionnaire.GetVariableChoices(project.DefaultQuestionnaireId, questionName);
                if (choices.Any())
                {
                    // Choice entries are numbered from 0 in QuestionId and carry the parent
                    // question id. Each title joins code and label, so code 1 with label Yes gives
                    // "1 - Yes".
                    choiceCodes = choices.Select((x, i) => new
                    {
                        QuestionId = i,
                        Name = x.Code,
                        label = x.Code,
                        title = x.Code + " - " + x.Label,
                        ParentQuestionId = questionId,
                        Unanswered = true,
                        selected = false
                    });
                }
            }
            return new JsonNetActionResult(choiceCodes);
        }

        #region AddSchedules

        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_QUOTA_SCH)]
        public ActionResult Schedules(int projectId)
        {
            // The page's edit switch repeats the USM_CC_USE_QUOTA_SCH check that the filter
            // already made on this action.
            var model = new ScheduleQuotasModel
            {
                CanModifyScheduleQuotas = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_USE_QUOTA_SCH)
            };
            return View(model);
        }

        public ActionResult AddSchedule(int projectId, int scheduleId = 0)
        {
            // A positive id loads the stored schedule for editing. Otherwise the model is new and
            // carries only the project id.
            var model = scheduleId > 0
                ? new ScheduleModel(MultiModeContext.Current.Quotas[projectId].GetSchedule(scheduleId))
                : new ScheduleModel { ProjectId = projectId };

            return View(model);
        }

        [ValidateInput(false)]
        [HttpPost]
        [CloseDialogFilter]
        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_QUOTA_SCH)]
        public ActionResult AddSchedule(ScheduleModel model)
        {
            // At least one of the seven day flags must be set. The error is attached to Day1.
            if (!model.Day1 && !model.Day2 && !model.Day3 && !model.Day4 && !model.Day5 && !model.Day6 && !model.Day7)
            {
                ModelState.AddModelError(nameof(ScheduleModel.Day1), ErrorMessages.SelectOneDay);
            }

            // The time text must parse as a DateTime here, so the DateTime.Parse call in
            // ConvertScheduleModelToDTO does not fail on this path.
            if (string.IsNullOrEmpty(model.TimeFormatted) || !DateTime.TryParse(model.TimeFormatted, out _))
            {
                ModelState.AddModelError(nameof(ScheduleModel.TimeFormatted), ErrorMessages.InvalidTime);
            }

            if (ModelState.IsValid)
            {
                try
                {
                    var schedule = ConvertScheduleModelToDTO(model);
                    if (model.Id == 0)
                    {
                        // A new schedule's id is written back into the model, so the returned view
                        // holds the id of the created record.
                        model.Id = MultiModeContext.Current.Quotas[model.ProjectId].CreateSchedule(schedule);
                    }
                    else
                    {
                        MultiModeContext.Current.Quotas[model.ProjectId].UpdateSchedule(schedule);
                    }
                }
                catch (PermissionDeniedException)
                {
                }
            }
            return View(model);
        }

        /// <summary>
        /// Copies the form fields into a ScheduleDTO and parses TimeFormatted with DateTime.Parse,
        /// which throws if the text is not a valid time.
        /// </summary>
        public ScheduleDTO ConvertScheduleModelToDTO(ScheduleModel model)
        {
            var stratum = new ScheduleDTO
            {
                Id = model.Id,
                Day1 = model.Day1,
                Day2 = model.Day2,
                Day3 = model.Day3,
                Day4 = model.Day4,
                Day5 = model.Day5,
                Day6 = model.Day6,
                Day7 = model.Day7,
                Time = DateTime.Parse(model.TimeFormatted),
                ProjectId = model.ProjectId,
                ModifiedBy = model.ModifiedBy,
                ModifiedDate = model.ModifiedDate,
                Label = model.Label,
                Action = model.Action,
            };
            return stratum;
        }

        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_QUOTA_SCH)]
        public JsonNetActionResult UpdateSchedule(int projectId, List<ScheduleModel> schedule)
        {
            // A null or empty list does nothing. Each entry is converted and saved on its own, and
            // no checks like those in AddSchedule are made first, so every TimeFormatted must
            // parse.
            if (schedule != null && schedule.Any())
            {
                foreach (var s in schedule)
                {
                    MultiModeContext.Current.Quotas[projectId].UpdateSchedule(ConvertScheduleModelToDTO(s));
                }
            }

            return new JsonNetSuccessActionResult("");
        }

        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_QUOTA_SCH)]
        public JsonNetActionResult CopySchedule(int projectId, int sourceProjectId)
        {
            MultiModeContext.Current.Quotas[projectId].CopySchedules(sourceProjectId);
            return new JsonNetSuccessActionResult("");
        }

        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_QUOTA_SCH)]
        public JsonNetActionResult DeleteSchedules(int projectId, int[] scheduleIds)
        {
            foreach (var scheduleId in scheduleIds)
            {
                MultiModeContext.Current.Quotas[projectId].DeleteSchedule(scheduleId);
            }
            return new JsonNetSuccessActionResult("");
        }
        #endregion

        #region Data Table Methods
        /// <summary>
        /// A status of -1 is the default when the grid sends no status filter.
        /// </summary>
        public JsonNetGridActionResult GetStratas(int projectId, DataTableParamsDTO tableParams, int status = -1)
        {
            var result = MultiModeContext.Current.Quotas[projectId].GetStrata(tableParams, status);
            return new JsonNetGridActionResult(result);
        }

        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_QUOTA_SCH)]
        public JsonNetGridActionResult GetSchedules(int projectId, DataTableParamsDTO tableParams)
        {
            var result = MultiModeContext.Current.Quotas[projectId].GetSchedules(tableParams);
            return new JsonNetGridActionResult(result);
        }

        [ActiveInterviewersFilter]
        public JsonNetActionResult DeleteAll(int projectId)
        {
            // Removes every stratum of the project through a single call to the quota service.
            MultiModeContext.Current.Quotas[projectId].DeleteAllStrata();

            var settings = MultiModeContext.Current.ProjectSettings[projectId].GetQuotaSettings();

            return new JsonNetSuccessActionResult(InlineTexts.DeleteStrataCompledted);
        }

        #endregion

        #region Validation

        [ProjectAuthorizationFilter(ObjectPermission.Read)]
        public JsonNetActionResult ValidateCriterion(int projectId, string criterion)
        {
            // Wraps the criterion in a bare StratumDTO only so the quota service can validate it.
            // A success result means validation did not throw.
            var stratum = new StratumDTO { Criterion = criterion };
            MultiModeContext.Current.Quotas[projectId].ValidateCriterion(stratum);
            return new JsonNetSuccessActionResult("");
        }
        #endregion
        public JsonNetActionResult GetQuestionsChoices(int projectId, string questionsName)
        {
            List<dynamic> questionsResult = new List<dynamic>();
            if (!string.IsNullOrWhiteSpace(questionsName))
            {
                var project = MultiModeContext.Current.Project.GetProject(projectId);
                // Each comma-separated question name gets one tree node whose children are its
                // choices, looked up in the session language.
                var questionsWithChoice = questionsName.Split(',');
                foreach (var questionName in questionsWithChoice)
                {
                    var choices = MultiModeContext.Current.Questionnaire.GetVariableChoices(project.DefaultQuestionnaireId, questionName, Context.Session.Language);
                    questionsResult.Add(new
                    {
                        ParentName = questionName,
                        Name = questionName,
                        expanded = true,
                        Choices = choices.Where(x => x.Code != "$$").Select((c, index) => new
                        {
                            QuestionId = index + 1,
                            Name = $"{questionName}{index + 1}",
                            ChoiceCode = c.Code,
                            label = c.Label,
                            title = c.Code + " - " + c.Label,
                            code = $"{questionName}(#{index + 1})",
                            ParentQuestion = questionName,
                            linkType = "choice",
                            selected = false
                        }),
                    });
                }
            }
            return new JsonNetActionResult(questionsResult);
        }

        [HttpPost]
        public JsonNetActionResult GenerateMultipleStrataForExpressions(int projectId, List<string> expressions)
        {
            var strata = new List<StratumCriterionDTO>();
            if (expressions != null && expressions.Count > 0)
            {
                var project = MultiModeContext.Current.Project.GetProject(projectId);
                var variables = MultiModeContext.Current.Questionnaire.GetVariables(project.DefaultQuestionnaireId, Context.Session.Language).ToList();
                // Each expression gets the same And/Or replacement used for the advanced
                // expression in GenerateMultipleStrata. Blank results are skipped.
                var criteria = expressions.Select(x => x.ToUpper().Replace($" {Resources.Labels.And.ToUpper()} ", " X ").Replace($" {Resources.Labels.Or.ToUpper()} ", " OR ")).ToList();
                foreach (var criterion in criteria)
                {
                    if (!string.IsNullOrWhiteSpace(criterion))
                    {
                        strata.AddRange(MultiModeContext.Current.Quotas[projectId].GenerateMultipleStrata(criterion, variables, Context.Session.Language));
                    }
                }
            }

            // Ids run from 1 across the strata of all expressions together, and every generated
            // stratum starts with Quota 0.
            return new JsonNetActionResult(strata.Select((x, index) => new
            {
                Id = index + 1,
                x.Criterion,
                x.Label,
                Quota = 0
            }));
        }

        [HttpPost]
        [CloseDialogFilter]
        public JsonNetActionResult InsertMultipleStrataFromWizard(int projectId, string serializedStrata)
        {
            // A null quota from the wizard becomes 0. Every stratum is created open for this
            // project.
            var strata = JsonConvert.DeserializeObject<IEnumerable<StratumWizardCriterionDTO>>(serializedStrata).Select(s => new StratumDTO { Criterion = s.Criterion, Label = s.Label, ProjectId = projectId, Status = QuotaStatus.Open, Quota = s.Quota ?? 0 });
            try
            {
                MultiModeContext.Current.Quotas[projectId].CreateStrata(strata);
            }
            catch (ApplicationException ex)
            {
                ModelState.AddModelError("Criterion", ex.Message);
            }

            return new JsonNetSuccessActionResult("");
        }

        #region Roles Methods
        public ActionResult Roles(int projectId)
        {
            var model = MultiModeContext.Current.Project.GetProject(projectId);
            // The roles page is only for projects that assign samples by role. Other projects are
            // redirected home.
            if (model.SampleAssignmentMode != SampleAssignmentModeType.Role)
            {
                return RedirectToAction("Index", "Home");
            }
            return View();
        }

        public JsonNetGridActionResult GetRoles(int projectId, DataTableParamsDTO tableParams)
        {
            var result = MultiModeContext.Current.Quotas[projectId].GetRoles(tableParams);
            return new JsonNetGridActionResult(result);
        }

        public JsonNetActionResult DeleteRoles(int projectId, int[] roleIds)
        {
            // Checks every requested id before any is deleted. If one role is still used by a
            // stratum, none are deleted. Role ids of 0 or below on strata are ignored in this
            // check.
            if (MultiModeContext.Current.Quotas[projectId].GetStrataRoleIds().Where(x => x > 0).Any(x => roleIds.Contains(x)))
            {
                throw new ApplicationException(ErrorMessages.DeleteErrorRoleHasQuotas);
            }

            foreach (var roleId in roleIds)
            {
                MultiModeContext.Current.Quotas[projectId].DeleteRole(roleId);
            }
            return new JsonNetSuccessActionResult("");
        }

        public ActionResult EditRole(int projectId, int roleId = 0)
        {
            // A positive id loads an existing role. Otherwise an empty RoleModel is used for a new
            // one.
            var model = roleId > 0 ? new RoleModel(MultiModeContext.Current.Quotas[projectId].GetRole(roleId)) : new RoleModel();
            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        public ActionResult EditRole(RoleModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    var role = new Evsano.API.Projects.DTO.RoleDTO
                    {
                        Id = model.Id,
                        Name = model.Name,
                        Category = model.Category,
                        UsersOrGroups = model.UsersOrGroups == null ? null : model.UsersOrGroups.Split(',').Select(int.Parse),
                    };
                    if (model.Id == 0)
                    {
                        model.Id = MultiModeContext.Current.Quotas[model.ProjectId].CreateRole(role);
                    }
                    else
                    {
                        MultiModeContext.Current.Quotas[model.ProjectId].UpdateRole(role);
                    }
                }
                catch (ItemAlreadyExistsException ex)
                {
                    ModelState.AddModelError(nameof(model.Name), ex.Message);
                }
                catch (PermissionDeniedException)
                {
                }
            }
            return View(model);
        }

        public ActionResult ExportRolesToCsv(int projectId)
        {
            var tempFolder = ConfigManager.ApplicationConfig.GetString("TempFolder", "C:\\Windows\\Temp\\Torrira");
            var fileName = "Roles.csv";
            string path = tempFolder + "\\" + fileName;
            // Writes all exportable roles as UTF-8 CSV to a fixed file name, replacing any earlier
            // Roles.csv in the temp folder.
            using (TextWriter tr = new StreamWriter(path, false, Encoding.UTF8))
            {
                CsvHelper.GenerateCSV(MultiModeContext.Current.Quotas[projectId].GetRolesForExport(), tr);
            }
            return new JsonNetActionResult(fileName);
        }
        public ActionResult ExportRoles(int projectId, string table, string columns)
        {
            var tempFolder = ConfigManager.ApplicationConfig.GetString("TempFolder", "C:\\Windows\\Temp\\Torrira");
            var fileName = "Roles.xlsx";
            string path = tempFolder + "\\" + fileName;
            var cols = columns.Split(',');
            var param = JsonConvert.DeserializeObject<DataTableParamsDTO>(table);
            param.UserTimeZone = Session.TimeZone;
            // Paging is replaced by -1 as in the other exports before the roles are read. The
            // workbook is always saved as XLSX with cell names included.
            param.PageStart = -1;
            param.PageLength = -1;
            var result = MultiModeContext.Current.Quotas[projectId].GetRoles(param);

            // export to excel using a4 platform service
            var reportService = new ReportDataService();
            ExcelExportConfig config = new ExcelExportConfig
            {
                ProjectId = projectId,
                Columns = cols,
                SheetName = "Role",
                IsCSV = false,
                ExportExtraColumns = false,
                TimeZone = Session.TimeZone
            };
            Workbook workbook = reportService.ExportExcel<Evsano.API.Projects.DTO.RoleDTO>(result, config);

            Aspose.Cells.License license = new Aspose.Cells.License();
            license.SetLicense("Aspose.Cells.lic");
            OoxmlSaveOptions saveOptions = new OoxmlSaveOptions(SaveFormat.Xlsx) { ExportCellName = true };

            workbook.Save(path, saveOptions);

            return new JsonNetActionResult(fileName);
        }

        /// <summary>
        /// The checked name serves both as the stored file and as the download name.
        /// </summary>
        public void GetRolesFile(int projectId, string fileName)
        {
            if (!IsBareFileName(fileName))
            {
                Response.StatusCode = 404;
                return;
            }
            ExportHelper.GetProjectExcelFile(fileName, Response, fileName, projectId);
        }

        public JsonNetActionResult CopyRoles(int projectId, int sourceProjectId)
        {
            // Roles are copied from the source project into this one, with both ids passed in one
            // CopyRoleDTO.
            MultiModeContext.Current.Quotas[projectId].CopyRolesFromAnotherProject(new CopyRoleDTO() { ProjectId = projectId, SourceId = sourceProjectId });
            return new JsonNetSuccessActionResult("");
        }
        #endregion
    }
}
