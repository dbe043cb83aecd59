/*
 * Serves the survey quota pages and their JSON endpoints by resolving a per-survey quota facade
 * through DataContext.Current.Quota[surveyId] and handing reads and writes to it, passing the
 * session user id to each write. Dialog actions follow one pattern: the GET builds a model, and
 * the POST sets ViewBag.CloseDialog on success or re-renders the same view with model errors.
 * Export takes two requests: ExportStrata writes a CSV under a generated name and returns that
 * name, which the client then passes to GetStrataFile to download. Bulk strata creation also takes
 * two calls: GenerateMultipleStrata returns criteria as JSON, and InsertMultipleStrata takes a
 * serialized list of them and inserts it.
 */
using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.API.Survey;
using Evsano.Data;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Models;
using A4Survey.Results;
using Torrira.Util;
using Newtonsoft.Json;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using A4Survey.Areas.Survey.Models;
using Torrira.SAT.BLL.DataServices;

namespace A4Survey.Controllers.Survey.Quotas
{
    [EvsanoSurveyFilter]
    [SurveyVersionFilter]
    public class QuotasController : Controller
    {
        [SurveyAuthorizationFilter(Permissions.ViewQuota)]
        [UpdateLastSurveyFilter]
        public ActionResult Index(int surveyId)
        {
            // Totals and settings are read once from the facade; the view only gets this snapshot.
            var facade = DataContext.Current.Quota[surveyId];
            var settings = facade.GetSettings();
            var globals = facade.GetGlobalQuota();

            var outdatedCount = facade.GetOutdatedStrataCount();

            // Both CanModify flags are false while Synchronize is on, even for a user who holds
            // the permission. Unset nullable settings count as false. The reporting base URL is
            // joined to the path with no separator added.
            var model = new QuotasModel
            {
                Active = settings.Active.GetValueOrDefault(),
                InPercent = settings.InPercent.GetValueOrDefault(),
                Synchronize = settings.Synchronize.GetValueOrDefault(),
                OutdatedStrata = outdatedCount,
                CanModifyQuotas = !settings.Synchronize.GetValueOrDefault() && DataContext.Current.Security.HasPermission(Permissions.ModifyQuota, surveyId, Session.User.Id),
                CanModifyQuotaDefinitions = !settings.Synchronize.GetValueOrDefault() && DataContext.Current.Security.HasPermission(Permissions.ModifyQuotaDefinition, surveyId, Session.User.Id),
                QuotasReportUrl = string.Format("{0}Portal/DisplayGenericReport.aspx?showloading=true&reportType=Quotas&projectId={1}", SitesInfo.Current.ReportingUrl, surveyId)
            };

            // With no global quota row, the four totals keep the model's default values.
            if (globals != null)
            {
                model.CompletedSurveys = globals.Completed.GetValueOrDefault();
                model.SurveyObjective = globals.Objective.GetValueOrDefault();
                model.UnusedSample = globals.Unused.GetValueOrDefault();
                model.ToDo = globals.ToDo.GetValueOrDefault();
            }

            return View(model);
        }

        [SurveyAuthorizationFilter(Permissions.ViewQuota)]
        public ActionResult Edit(int surveyId, int id = 0, int position = 0)
        {
            var facade = DataContext.Current.Quota[surveyId];
            var settings = facade.GetSettings();

            // UseCriterionExpression starts true, so a new stratum opens in the structured editor.
            // Position is only used when the POST inserts.
            var model = new StratumModel
            {
                SurveyId = surveyId,
                InPercent = settings.InPercent.GetValueOrDefault(),
                Position = position,
                UseCriterionExpression = true,
                CanModifyQuotas = !settings.Synchronize.GetValueOrDefault() && DataContext.Current.Security.HasPermission(Permissions.ModifyQuota, surveyId, Session.User.Id),
                CanModifyQuotaDefinitions = !settings.Synchronize.GetValueOrDefault() && DataContext.Current.Security.HasPermission(Permissions.ModifyQuotaDefinition, surveyId, Session.User.Id)
            };

            // An id of 0 means a new stratum.
            if (id > 0)
            {
                var stratum = facade.GetStratum(id);

                // If no stratum matches the id, the model keeps Id 0, so saving this form inserts
                // instead of updating.
                if (stratum != null)
                {
                    model.Id = stratum.Id;
                    model.Label = stratum.Label;
                    model.Criterion = stratum.Criterion;

                    // A stored JSON expression reopens the structured editor. Without one, the raw
                    // Criterion text is edited instead. This is the mirror of the POST, which
                    // stores expression JSON only in structured mode.
                    if (!String.IsNullOrWhiteSpace(stratum.CriterionExpression))
                    {
                        model.CriterionExpression.Expression = JsonConvert.DeserializeObject<CriterionExpression>(stratum.CriterionExpression);
                        model.UseCriterionExpression = true;
                    }
                    else
                    {
                        model.UseCriterionExpression = false;
                    }

                    model.Status = stratum.StatusEnum.GetValueOrDefault();
                    // The objective shown is the percentage or the absolute count, depending on
                    // the survey's InPercent setting.
                    model.Objective = (settings.InPercent.GetValueOrDefault() ? stratum.ObjectivePercentage : stratum.Objective).GetValueOrDefault();
                    model.CreatedBy = stratum.CreatedBy;
                    model.ModifiedBy = stratum.ModifiedBy;

                    // Audit times are stored in UTC and shown in the session's time zone.
                    if (stratum.CreatedOn.HasValue)
                        model.CreatedOn = TimeZoneInfo.ConvertTimeFromUtc(stratum.CreatedOn.Value, Session.TimeZone);
                    if (stratum.ModifiedOn.HasValue)
                        model.ModifiedOn = TimeZoneInfo.ConvertTimeFromUtc(stratum.ModifiedOn.Value, Session.TimeZone);
                }
            }

            return View(model);
        }

        [HttpPost]
        [SurveyAuthorizationFilter(Permissions.ModifyQuota)]
        public ActionResult Edit(StratumModel model)
        {
            // An invalid model is re-rendered with its errors and nothing is saved.
            if (ModelState.IsValid)
            {
                var facade = DataContext.Current.Quota[model.SurveyId];
                try
                {
                    string criterion = null;
                    string expression = null;

                    // In structured mode the criterion text is generated from the expression, and
                    // the expression is also kept as JSON. In text mode the expression stays null,
                    // so the next GET reopens the text editor.
                    if (model.UseCriterionExpression)
                    {
                        criterion = facade.GenerateQuotaExpression(model.CriterionExpression.Expression);
                        expression = JsonConvert.SerializeObject(model.CriterionExpression.Expression);
                    }
                    else
                    {
                        criterion = model.Criterion;
                    }

                    // Status is stored both as its int value and as the enum. The objective goes
                    // through CalculateStratumObjective, as in UpdateStrataObjectives, so single
                    // and bulk edits convert values the same way.
                    var stratum = new StratumDTO
                    {
                        Id = model.Id,
                        Label = model.Label,
                        Criterion = criterion,
                        CriterionExpression = expression,
                        Status = (int)model.Status,
                        StatusEnum = model.Status,
                        Objective = facade.CalculateStratumObjective(model.Objective, null)
                    };

                    // A positive Id updates the existing stratum. Otherwise the stratum is
                    // inserted at the Position the GET received.
                    if (model.Id > 0)
                        facade.UpdateStratum(Session.User.Id, stratum);
                    else
                        facade.InsertStratum(Session.User.Id, stratum, model.Position);

                    ViewBag.CloseDialog = true;
                }
                catch (InvalidCriterionException ex)
                {
                    // The error is attached to whichever field the user was editing, so it shows
                    // next to that input.
                    ModelState.AddModelError(model.UseCriterionExpression ? "CriterionExpression" : "Criterion", ex.Message);
                }
            }

            return View(model);
        }

        [SurveyAuthorizationFilter(Permissions.ModifyQuota)]
        public ActionResult ModifyObjectives(int surveyId)
        {
            var settings = DataContext.Current.Quota[surveyId].GetSettings();

            var model = new QuotasModel
            {
                SurveyId = surveyId,
                InPercent = settings.InPercent.GetValueOrDefault(),
                Active = settings.Active.GetValueOrDefault()
            };

            return View(model);
        }

        /// <summary>
        /// VariablesOnly is set for the bulk-strata expression editor, which starts with an empty
        /// expression.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuotaDefinition)]
        public ActionResult AddMultipleStrata(int surveyId)
        {
            var model = new CriterionExpressionModel
            {
                SurveyId = surveyId,
                VariablesOnly = true,
                Expression = new CriterionExpression()
            };

            return View(model);
        }

        [SurveyAuthorizationFilter(Permissions.ModifyQuota)]
        public ActionResult ImportStrata()
        {
            return View(new ImportFileModel("csv"));
        }

        [HttpPost]
        [SurveyAuthorizationFilter(Permissions.ModifyQuota)]
        public ActionResult ImportStrata(ImportFileModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // The survey id comes from route data rather than the model. If it is missing
                    // or not numeric, nothing is imported and the dialog stays open without an
                    // error.
                    int surveyId = 0;
                    if (RouteData.Values["SurveyId"] != null && int.TryParse(Convert.ToString(RouteData.Values["SurveyId"]), out surveyId))
                    {
                        // The reader gets an empty validator map and an empty string array, so no
                        // per-column validation is configured here.
                        var config = new System.Collections.Generic.Dictionary<string, CsvColumnValidator>();
                        var csvReader = new CsvReader(model.File.InputStream, ',', new string[] { }, config);
                        var data = csvReader.GetData(false);

                        var quotaService = new QuotaDataService();

                        quotaService.Import(data, Session.ClientId, surveyId, Session.User.Id, Session.Language);

                        ViewBag.CloseDialog = true;
                    }
                }
                catch (Exception)
                {
                    // Every failure, including one raised inside Import, is reported as an invalid
                    // file format on the File field.
                    ModelState.AddModelError("File", Resources.ErrorMessages.InvalidFileFormat);
                }
            }

            return View(model);
        }

        [SurveyAuthorizationFilter(Permissions.ViewQuota)]
        public void GetStrataFile(int surveyId, string fileName)
        {
            // The name must be a bare file name. Empty names, names with invalid characters and
            // names made only of dots are refused: for example, ".." trims to an empty string. A
            // name with a directory part is also refused because GetFileName would return
            // something different.
            if (string.IsNullOrWhiteSpace(fileName)
                || fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0
                || fileName.Trim('.').Length == 0
                || fileName != Path.GetFileName(fileName))
            {
                Response.StatusCode = 404;
                return;
            }

            var surveyName = DataContext.Current.Survey.GetSurveyName(surveyId);

            Response.ContentType = "application/vnd.ms-excel";

            // The download is named after the survey, not after the generated temp file name.
            Response.AppendHeader("Content-Disposition", string.Format("attachment; filename={0}_Quotas.csv", surveyName));

            ExportHelper.GetFile(fileName, Response);
        }

        [HttpPost]
        [SurveyAuthorizationFilter(Permissions.ViewQuota)]
        public JsonNetActionResult ExportStrata(int surveyId)
        {
            // The folder comes from the TempFolder setting, with a fixed fallback. A GUID file
            // name keeps concurrent exports from overwriting each other.
            var path = ((Evsano.Framework.Configuration.IConfiguration)Evsano.Framework.Configuration.ConfigManager.ApplicationConfig).GetString("TempFolder", "C:\\Windows\\Temp\\SurveyTool");
            var fileName = Guid.NewGuid() + ".csv";

            // The using block closes the writer before the name is returned, so the file is fully
            // written before GetStrataFile can read it.
            using (TextWriter tw = new StreamWriter(path + "\\" + fileName, false, System.Text.Encoding.UTF8))
            {
                Evsano.Framework.Utilities.CsvHelper.GenerateCSV(new QuotaDataService().Export(Session.ClientId, surveyId), tw, ",");
            }

            return new JsonNetActionResult(fileName, true);
        }

        [SurveyAuthorizationFilter(Permissions.ModifyQuota)]
        public ActionResult CopyStrata(int surveyId)
        {
            return View(new CopyStrataModel { SurveyId = surveyId });
        }

        [HttpPost]
        [SurveyAuthorizationFilter(Permissions.ModifyQuota)]
        public ActionResult CopyStrata(CopyStrataModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // SourceId is read with .Value. If it is null, the exception is caught below
                    // and its message is shown on SourceId, like any copy failure.
                    DataContext.Current.Quota[model.SurveyId].CopyStrataFromSurvey(model.SourceId.Value, Session.User.Id);
                    ViewBag.CloseDialog = true;
                }
                catch (Exception ex)
                {
                    ModelState.AddModelError("SourceId", ex.Message);
                }
            }

            return View(model);
        }

        [SurveyAuthorizationFilter(Permissions.ViewQuota)]
        public JsonNetGridActionResult GetStrata(int surveyId, DataTableParamsDTO tableParams)
        {
            // tableParams carries the grid's paging and sorting request straight through to the
            // facade.
            var result = DataContext.Current.Quota[surveyId].GetStrata(tableParams);

            return new JsonNetGridActionResult(result, true, "g");
        }

        /// <summary>
        /// The bulk endpoints below report Success only after the facade call returns. An exception
        /// is not caught here and propagates to the caller.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuota)]
        public JsonNetActionResult DeleteStrata(int surveyId, System.Collections.Generic.IEnumerable<int> strataIds)
        {
            DataContext.Current.Quota[surveyId].DeleteStrata(Session.User.Id, strataIds);

            return new JsonNetActionResult(new { Success = true }, true);
        }

        [SurveyAuthorizationFilter(Permissions.ModifyQuota)]
        public JsonNetActionResult DeleteAllStrata(int surveyId)
        {
            DataContext.Current.Quota[surveyId].DeleteAllStrata(Session.User.Id);

            return new JsonNetActionResult(new { Success = true }, true);
        }

        [SurveyAuthorizationFilter(Permissions.ModifyQuota)]
        public JsonNetActionResult UpdateStrata(int surveyId, System.Collections.Generic.IEnumerable<StratumDTO> strata)
        {
            DataContext.Current.Quota[surveyId].UpdateStrata(Session.User.Id, strata);

            return new JsonNetActionResult(new { Success = true }, true);
        }

        [SurveyAuthorizationFilter(Permissions.ModifyQuota)]
        public JsonNetActionResult UpdateStrataStatus(int surveyId, System.Collections.Generic.IEnumerable<int> strataIds, QuotaStatus status)
        {
            DataContext.Current.Quota[surveyId].UpdateStrataStatus(Session.User.Id, strataIds, status);

            return new JsonNetActionResult(new { Success = true }, true);
        }

        [SurveyAuthorizationFilter(Permissions.ModifyQuota)]
        public JsonNetActionResult UpdateStrataObjectives(int surveyId, System.Collections.Generic.IEnumerable<int> strataIds, int objective)
        {
            var facade = DataContext.Current.Quota[surveyId];
            // The raw objective is converted with CalculateStratumObjective before it is applied
            // to every listed stratum.
            facade.UpdateStrataObjectives(Session.User.Id, strataIds, facade.CalculateStratumObjective(objective, null));

            return new JsonNetActionResult(new { Success = true }, true);
        }

        [SurveyAuthorizationFilter(Permissions.ModifyQuota)]
        public JsonNetActionResult UpdateGlobalObjective(int surveyId, int objective)
        {
            // The global objective is stored on the survey itself, and then the survey is stamped
            // as modified.
            DataContext.Current.Survey.SetSurveyObjective(surveyId, Context.Session.User.Id, objective);
            UpdateLastModificationDate(surveyId);
            return new JsonNetActionResult(new { Success = true }, true);
        }

        /// <summary>
        /// Stamps the survey's options with the current UTC time and the session user, then saves.
        /// The context is disposed when the using block ends.
        /// </summary>
        private void UpdateLastModificationDate(int surveyId)
        {
            using (var context = Torrira.SAT.BLL.ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id))
            {
                ISurveyOptions surveyOption = context.QuestionnaireVersion.SurveyOption;
                surveyOption.LastModificationDate = DateTime.UtcNow;
                surveyOption.LastModifiedBy = Context.Session.User.Id;

                context.SaveChanges();
            }
        }

        [SurveyAuthorizationFilter(Permissions.ModifyQuota)]
        public JsonNetActionResult ActivateQuotas(int surveyId)
        {
            // Only Active is set on the settings DTO; the other settings are left unset.
            var settings = new QuotaSettingsDTO
            {
                Active = true
            };

            DataContext.Current.Quota[surveyId].UpdateSettings(Session.User.Id, settings);
            UpdateLastModificationDate(surveyId);

            return new JsonNetActionResult(new { Success = true }, true);
        }

        [SurveyAuthorizationFilter(Permissions.ModifyQuotaDefinition)]
        public JsonNetActionResult GenerateMultipleStrata(int surveyId, CriterionExpression basicExpression, string advancedExpression)
        {
            // Stays null when neither input yields an expression, so the response body is JSON
            // null.
            System.Collections.Generic.IEnumerable<StratumCriterionDTO> result = null;


            var context = Torrira.SAT.BLL.ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id);
            // All variables are loaded once and used both for the size check and for generation.
            var variables = context.Variables.GetAllVariables(false).ToList();

            var facade = DataContext.Current.Quota[surveyId];

            string expression = null;

            // A basic expression with conditions takes precedence, and the advanced text is then
            // ignored.
            if (basicExpression != null && basicExpression.Conditions != null)
            {
                // The estimated strata count is checked before anything is generated; going over
                // the limit throws instead of returning a result.
                if (!ValidateCriterionExpression(basicExpression, variables))
                    throw new ApplicationException(Resources.ErrorMessages.TooManyStrataGenerated);
                expression = facade.GenerateQuotaExpression(basicExpression);
            }
            else if (!String.IsNullOrWhiteSpace(advancedExpression))
            {
                // The text is uppercased, then the localized And label is replaced by X and the
                // localized Or label by OR. For example, if the And label is "and", "q1 and q2"
                // becomes "Q1 X Q2". Labels only match when surrounded by single spaces.
                expression = advancedExpression
                    .ToUpper()
                    .Replace(" " + Resources.Labels.And.ToUpper() + " ", " X ")
                    .Replace(" " + Resources.Labels.Or.ToUpper() + " ", " OR ");
            }

            if (!String.IsNullOrWhiteSpace(expression))
            {
                // Generation uses the questionnaire's default language.
                result = facade.GenerateMultipleStrata(expression, variables, context.QuestionnaireVersion.SurveyOption.DefaultLanguage);
            }

            return new JsonNetActionResult(result, true);
        }

        /// <summary>
        /// Estimates the strata count as the product of the choice counts of the variables the
        /// conditions name. Names are matched case-insensitively, and a variable counts only if its
        /// choice list has at least one visible choice, though hidden choices are still counted.
        /// For example, variables with 3 and 4 choices give 12, compared with
        /// MaxMultipleStrataGenerated, which defaults to 10000. A variable named in two conditions
        /// is multiplied twice. If no condition qualifies, the check passes.
        /// </summary>
        private bool ValidateCriterionExpression(CriterionExpression expression, System.Collections.Generic.IEnumerable<IVariable> variables)
        {
            if (expression.Conditions.Count() > 0)
            {
                var qty = (
                    from c in expression.Conditions
                    where !string.IsNullOrWhiteSpace(c.VariableName)
                    let v = variables.FirstOrDefault(variable => variable.Name.ToUpper() == c.VariableName.ToUpper())
                    where v != null
                    where v.ChoiceList != null && v.ChoiceList.Choices.Any(choice => choice.Visible)
                    select v.ChoiceList.Choices.Count()).ToList();


                if (qty.Count() > 0)
                    return qty.Aggregate((x, y) => x * y) <= Evsano.Data.DataContext.Config.GetApplicationSetting("MaxMultipleStrataGenerated", 10000);
            }

            return true;
        }

        [SurveyAuthorizationFilter(Permissions.ModifyQuotaDefinition)]
        public JsonNetActionResult InsertMultipleStrata(int surveyId, string serializedStrata)
        {
            // The strata arrive as a JSON string and are inserted without further checks in this
            // method.
            var strata = JsonConvert.DeserializeObject<System.Collections.Generic.IEnumerable<StratumCriterionDTO>>(serializedStrata);

            DataContext.Current.Quota[surveyId].InsertMultipleStrata(Session.User.Id, strata);

            return new JsonNetActionResult(new { Success = true }, true);
        }


        [SurveyAuthorizationFilter(Permissions.ModifyQuota)]
        public JsonNetActionResult CalculateQuotas(int surveyId)
        {
            // Only queues a calculation task; the response does not wait for the quota results.
            DataContext.Current.Quota[surveyId].CreateTaskForQuotaCalculation(Session.User.Id, new QuotasCalculationConfigDTO(true));
            return new JsonNetActionResult(new { Success = true }, true);
        }

        /// <summary>
        /// Returns the facade's count of outdated strata, the same value Index puts in
        /// OutdatedStrata.
        /// </summary>
        public int GetOutdatedStrataCount(int surveyId)
        {
            return DataContext.Current.Quota[surveyId].GetOutdatedStrataCount();
        }

        /// <summary>
        /// Returns the Completed total from the global quota, or 0 when that total is unset.
        /// </summary>
        public int GetCompletedSurveysCount(int surveyId)
        {
            return DataContext.Current.Quota[surveyId].GetGlobalQuota().Completed.GetValueOrDefault();
        }

    }
}
