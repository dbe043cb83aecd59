/*
 * Supplies shared survey-editor endpoints: variable and choice lists in several shapes, the
 * respondent filter views and their validation, the main header, publishing and the preview. Most
 * actions build a questionnaire context from the session's client and user plus the survey id, ask
 * it for data and wrap the result in JsonNetActionResult. Several actions remove
 * personal-information variables when the current user may not read PII, and two of them drop the
 * AppointmentDate and OfflineUser names depending on the survey's offline check.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using A4Survey.Areas.Survey.Models;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Models;
using A4Survey.Results;
using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.API.Responses;
using Evsano.API.MultiMode.DTO;
using Evsano.Data;
using Evsano.Data.Converters;
using Evsano.Data.Helpers;
using Resources;
using Newtonsoft.Json;
using Torrira.Business.DataProcessing.Adaptor;
using Torrira.Diagnostic;
using Torrira.SAT.BLL;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using System.Text.RegularExpressions;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace A4Survey.Controllers.Survey.Shared
{
    [EvsanoSurveyFilter]
    [SurveyVersionFilter]
    public class SharedController : Controller
    {
        /// <summary>
        /// Lazily matches from "&lt;" to the nearest "&gt;", with "\n" included, so
        /// "&lt;b&gt;Yes&lt;/b&gt;" becomes "Yes" when matches are replaced by an empty string.
        /// </summary>
        protected static Regex htmlTagsPattern = new Regex(@"<(.|\n)*?>");

        #region Shared Views
        public ActionResult VariableSelector(int surveyId, string variables = null, bool showEditableSystemVariables = false, bool showSystemVariables = false, int limitRowCount = 10, bool showFilters = false, bool onlyOpenEnds = false, bool alwaysAllowPIISelection = false)
        {
            // CanReadPII is true when alwaysAllowPIISelection is set; otherwise it comes from the
            // user's security check.
            return View(new VariableSelectorModel { SurveyId = surveyId, Variables = variables, ShowSystemVariables = showSystemVariables, ShowEditableSystemVariables = showEditableSystemVariables,  LimitCount = limitRowCount,  ShowFilters = showFilters, OnlyOpenEnds = onlyOpenEnds, CanReadPII = alwaysAllowPIISelection || DataContext.Current.Security.CanReadPII(Session.User.Id) });
        }
        #endregion

        #region Methods
        public JsonNetActionResult GetVariables(int surveyId, DataTableParamsDTO tableParams, bool includeSystemVariables = false, bool includeEditableSystemVariables = false, bool onlySystem = false, bool onlyOpenEnds = false)
        {
            var questionnaireContext = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id);
            // Only "en" and "fr" pass through; any other session language, such as "de", falls
            // back to "en".
            var language = Session.Language != "en" && Session.Language != "fr" ? "en" : Session.Language;
            // Selected is a comma-separated list; null yields an empty list, which later joins
            // back to an empty string.
            var selected = tableParams.Selected != null ? tableParams.Selected.Split(',').ToList() : new List<string>();

            // The flag holds the negation of IsOfflineSurvey, so it is true when that check
            // returns false, and it is passed on as such to GetVariablesForTable.
            var isOfflineSurvey = !DataContext.Current.Survey.IsOfflineSurvey(surveyId);
            // With ExcludeSelected set, the fixed names below, written in single quotes like the
            // entries in Selected, are excluded along with anything the caller had already
            // selected, while includeSystemVariables is forced on so the remaining system
            // variables are listed.
            if (includeEditableSystemVariables && !includeSystemVariables)
            {
                selected.AddRange(new[] {
                    "'SurveyName'", "'LastConnectionDate'", "'LastConnectionWeek'", "'LastConnectionStartTime'", "'TotalDurationSec'",
                    "'ConnectionDurationInSeconds'", "'ConnectionDurationInMinutes'", "'LastQuestionFilled'", "'NumberOfConnections'",
                    "'resDisposition'", "'Device'", "'DeviceOS'", "'DeviceVersion'", "'DeviceBrowser'", "'DeviceBrowserVersion'", "'Geolocation'", "'SurveyLink'"
                }
                );
                tableParams.ExcludeSelected = true;
                includeSystemVariables = true;
            }
            if(isOfflineSurvey)
            {
                // Removes the two offline names from the selection whenever the negated flag above
                // is true.
                selected = selected.Except(new[] { "'AppointmentDate'", "'OfflineUser'" }).ToList();
            }
            // Writes the adjusted list back, because GetVariablesForTable reads the selection from
            // tableParams rather than from the local list.
            tableParams.Selected = string.Join(",", selected);
            return new JsonNetActionResult(questionnaireContext.Variables.GetVariablesForTable(tableParams, language, includeSystemVariables, onlySystem, onlyOpenEnds, isOfflineSurvey));
        }

        public JsonNetActionResult GetVariablesNames(int surveyId, bool includeSystemVariables = false, bool includeEditableSystemVariables = false, bool excludePIIs = false)
        {
            var questionnaireContext = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id);

            // The system names added below are put in front of the survey's own names.
            var variables = questionnaireContext.Variables.GetVariableNamesByQuestionnnaireId(surveyId);
            // includeSystemVariables wins over includeEditableSystemVariables; the editable set is
            // added only when the full set was not asked for.
            if (includeSystemVariables)
            {
                var systemVariables = new DTSExportVariables();
                systemVariables.AddAllSystemInformationVariables();
                variables = systemVariables.AsEnumerable().Select(x => x.Name).Concat(variables);
            }
            else if (includeEditableSystemVariables)
            {
                var systemVariables = new DTSExportVariables();
                systemVariables.AddAllEditableSystemInformationVariables();
                variables = systemVariables.AsEnumerable().Select(x => x.Name).Concat(variables);
            }

            // As in GetVariables, this is true when IsOfflineSurvey returns false, and the two
            // offline names are then removed.
            var isOfflineSurvey = !DataContext.Current.Survey.IsOfflineSurvey(surveyId);
            if (isOfflineSurvey)
            {
                var offlineVariables = new[] { "AppointmentDate", "OfflineUser" };
                // Except also returns distinct names, so any duplicates in the list are collapsed
                // here.
                variables = variables.Except(offlineVariables);
            }

            // PII names are removed only when the caller asks for it and the user lacks the PII
            // read right.
            if (excludePIIs && !DataContext.Current.Security.CanReadPII(Session.User.Id))
            {
                var surveyPiiVariable = questionnaireContext.QuestionnaireVersion.SurveyOption.GetPersonalInformationVariables();
                var systemPiiVariables = DataContext.System.GetSystemPersonalInformationVariables();
                // Survey-defined and system PII names are unioned and removed with the default
                // case-sensitive comparison.
                variables = variables.Except(surveyPiiVariable.Union(systemPiiVariables));
            }

            return new JsonNetActionResult(variables);
        }

        public JsonNetActionResult GetVariablesForAutoComplete(int surveyId, bool onlyWithChoices = false, IEnumerable<string> systemVariables = null, bool filterPIIs = false)
        {
            var questionnaireContext = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id);

            return new JsonNetActionResult(questionnaireContext.Variables.GetVariablesForDropDownWithoutDetails(onlyWithChoices, filterPIIs));
        }

        public JsonNetActionResult GetVariablesForPipingEditor(int surveyId, bool includeSurvey = true, bool includeSystem = false,
            bool includeDistribution = false, bool smsDistribution = false)
        {
            var questionnaireContext = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id);
            return new JsonNetActionResult(questionnaireContext.Variables.GetVariablesForPipingEditor(includeSurvey, includeSystem, includeDistribution, smsDistribution));
        }

        public JsonNetActionResult GetQuestionsForPipingEditor(int surveyId)
        {
            var questionnaireContext = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id);
            return new JsonNetActionResult(questionnaireContext.Questions.GetQuestionsForPipingEditor());
        }

        public JsonNetActionResult GetVariableChoices(int surveyId, string variableName)
        {
            var questionnaireContext = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id);
            return new JsonNetActionResult(questionnaireContext.Variables.GetChoicesForDropDown(variableName));
        }

        public JsonNetActionResult GetVariablesList(int surveyId, bool onlyActiveVariables = false)
        {
            using (var questionnaireContext = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Session.User.Id))
            {
                // In portal mode PII access is decided for the portal user through HasPIIAccess;
                // otherwise CanReadPII is checked for the session user.
                if ((!Session.Portal.PortalMode && !DataContext.Current.Security.CanReadPII(Session.User.Id)) ||
                    (Session.Portal.PortalMode && !DataContext.Current.Portal.HasPIIAccess(Session.Portal.UserId)))
                {
                    var piiVariables = DataContext.Current.Questionnaire[surveyId,0].GetPersonalVariables();
                    // Variables whose names are in the PII list are dropped using a
                    // case-insensitive comparison; ToArray runs the query before the using block
                    // disposes the context.
                    return new JsonNetActionResult(questionnaireContext.Variables.GetAllVariables(onlyActiveVariables: onlyActiveVariables)
                        .Where(variable => !piiVariables.Contains(variable.Name, StringComparer.OrdinalIgnoreCase)).Select(variable => new { Name = variable.Name, Id = variable.Id, ChoiceListId = variable.ChoiceListId, QuestionId = variable.QuestionId }).ToArray());
                }
                else
                {
                    return new JsonNetActionResult(questionnaireContext.Variables.GetAllVariables(onlyActiveVariables: onlyActiveVariables).Select(variable => new { Name = variable.Name, Id = variable.Id, ChoiceListId = variable.ChoiceListId, QuestionId = variable.QuestionId }).ToArray());
                }
            }
        }

        public JsonNetActionResult GetVariableChoicesList(int surveyId, int choiceListId)
        {
            using (var questionnaireContext = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Session.User.Id))
            {
                // Choices with an empty value are skipped, and each label is built as value, dash,
                // label without tags, so value "1" with label "<i>Yes</i>" becomes "1 - Yes".
                return new JsonNetActionResult(questionnaireContext.ChoiceLists.GetChoicesForList(choiceListId).Where(x => !string.IsNullOrEmpty(x.Value))
                    .Select(choiceDTO => new { value = choiceDTO.Value, label = $"{choiceDTO.Value} - {htmlTagsPattern.Replace(choiceDTO.Label, string.Empty)}" }));
            }
        }
        #endregion

        #region Partial views
        public PartialViewResult _RespondentFilter(int surveyId, bool forDistributions = false, string respondentFilter = null)
        {
            var model = new RespondentFilterContentModel(forDistributions)
            {
                ClientId = Session.ClientId,
                SurveyId = surveyId,
                IsOfflineSurvey = DataContext.Current.Survey.IsOfflineSurvey(surveyId)
            };
            var questionnaireLanguages = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id).QuestionnaireVersion.Languages;
            // Each language's display name is read from the resource key "Name_" followed by the
            // code, for example "Name_fr".
            model.AvailableLanguages = questionnaireLanguages.Select(l => new LanguageDTO { Code = l.Language, Name = Languages.ResourceManager.GetString("Name_" + l.Language) }).ToArray();

            // Panel samples are loaded and shown only when the license has the Panel feature.
            if (DataContext.Current.License.HasFeature(FeatureType.Panel))
            {
                model.AvailableSamples = DataContext.Current.Panel.GetSurveySamples(surveyId);
                model.DisplayPanelSamples = true;
            }
            if (!String.IsNullOrWhiteSpace(respondentFilter))
            {
                // Posted JSON replaces the model's filter; the session values assigned next then
                // overwrite whatever client, survey or time zone the JSON carried.
                model.RespondentFilter = JsonConvert.DeserializeObject<RespondentFilterDTO>(respondentFilter);
            }
            model.RespondentFilter.ClientId = Session.ClientId;
            model.RespondentFilter.SurveyId = surveyId;
            model.RespondentFilter.TimeZone = Session.TimeZone;
            if (DataContext.Current.License.HasFeature(FeatureType.SMS))
            {
                model.HasSMSFeature = true;
            }

            return PartialView(model);
        }

        #endregion

        #region RespondentFilter
        public ActionResult RespondentFilter(int surveyId, bool forDistributions = false, string respondentFilter = null, bool excludeEmptyEmails = false, bool excludeEmptyPhones = false)
        {
            return View(new RespondentFilterModel(respondentFilter, forDistributions, excludeEmptyEmails, excludeEmptyPhones){ SurveyId = surveyId });
        }

        public JsonNetActionResult ValidateRespondentFilter(int surveyId, string filter, bool countRespondents = false, bool excludeEmptyEmails = false, bool excludeEmptyPhones = false)
        {
            int? respondentsCount = null;
            string indicator = String.Empty;
            bool isValid = true;
            try
            {
                // An empty filter string gives a fresh DTO; the session values are set after
                // sanitizing so the sanitized result cannot replace them.
                var filterDto = string.IsNullOrWhiteSpace(filter) ? new RespondentFilterDTO() : JsonConvert.DeserializeObject<RespondentFilterDTO>(filter);
                filterDto = DataContext.Current.Respondent[surveyId].SanitizeRespondentFilterDTO(filterDto);
                filterDto.ClientId = Session.ClientId;
                filterDto.SurveyId = surveyId;
                filterDto.TimeZone = Session.TimeZone;
                // When both exclude flags are set, the email exclusion takes precedence; with
                // neither, the exclusion type is All.
                if(excludeEmptyEmails)
                {
                    filterDto.ExclusionList.DataType = ExclusionListDataType.Email;
                }
                else if(excludeEmptyPhones)
                {
                    filterDto.ExclusionList.DataType = ExclusionListDataType.Phone;
                }
                else
                {
                    filterDto.ExclusionList.DataType = ExclusionListDataType.All;
                }
                // Either counting or conversion runs the filter, and either can raise
                // InvalidFilterExpressionException, which marks the filter invalid below.
                if (countRespondents)
                { 
                    respondentsCount = DataContext.Current.Respondent[surveyId].GetRespondentsCount(filterDto, excludeEmptyEmails, excludeEmptyPhones); 
                }
                else { RespondentFilterConverter.Convert(filterDto); }
                DataContext.Current.Survey.IsOfflineSurvey(surveyId);
                // respondentsCount stays null here unless counting was requested.
                indicator = RespondentFilterHelper.GetRespondentFilterSummary(filterDto, respondentsCount);
            }
            catch (InvalidFilterExpressionException fbe)
            {
                // Only InvalidFilterExpressionException is caught; any other exception leaves the
                // action.
                isValid = false;
                indicator = $"{ErrorMessages.InvalidExpression}: {fbe.InnerException.Message}";
            }
            return new JsonNetActionResult(new { isValid = isValid, respondentsCount = respondentsCount, indicator = indicator });
        }
        #endregion

        #region Surveys Headers
        public JsonNetActionResult GetMainHeader(string currentController, string currentAction, int surveyId)
        {
            // View permission is checked against the data context for the session's client before
            // anything is rendered.
            if (!DataContext.Get(Session.ClientId).Security.HasPermission(Permissions.View, surveyId, Session.User.Id))
            {
                throw new PermissionDeniedException();
            };
            // The header partial is rendered to a string on the server and returned inside the
            // JSON response.
            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "_MainHeaderAjax", new A4Survey.Areas.Survey.Models.MainHeaderModel(currentController, currentAction, surveyId)));
        }
        #endregion

        #region Publish

        /// <summary>
        /// The filter requires the DeploySurvey permission before this action runs.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.DeploySurvey)]
        public JsonNetActionResult DeploySurvey(int surveyId)
        {
            SurveyHelper.DeploySurvey(Session.ClientId, Session.User.Id, surveyId, Session.TimeZone);
            return new JsonNetActionResult(new { success = true });
        }

        [SurveyAuthorizationFilter(Permissions.DeploySurvey)]
        public JsonNetActionResult StartAndDeploySurvey(int surveyId)
        {
            try
            {
                // The survey is started before it is deployed; if starting throws, deployment does
                // not run.
                DataContext.Current.Survey.StartSurvey(Session.User.Id, surveyId);
                SurveyHelper.DeploySurvey(Session.ClientId, Session.User.Id, surveyId, Session.TimeZone);
            }
            catch (OutOfLicenseException oole)
            {
                // An out-of-license error is only logged as a warning, and the response still
                // reports success true.
                Logger.Warning("Client is out of license and could not publish questionnaire {0}", oole.ToString());
            }
            return new JsonNetActionResult(new { success = true });
        }

        public void PublishInMarketSight(int surveyId)
        {
            SurveyHelper.UploadMarketSightMetadata(Session.ClientId, Session.User.Id, surveyId);
            // After the metadata upload the browser is sent back to the page that made the
            // request.
            Response.Redirect(Request.UrlReferrer.ToString());
        }
        #endregion

        #region Preview
        /// <summary>
        /// Writes the compiled survey as JSON for the preview
        /// </summary>
        public void GetPreviewSurveyJson(int surveyId)
        {
            var compiler = new SurveyCompiler();
            Response.ContentType = "application/json";
            // The compiled survey is written straight to the response writer rather than built
            // into a string first.
            compiler.Compile(Response.Output, Session.ClientId, surveyId, 0, Session.User.Id);
            Response.Flush();
            // Flushing first sends the written JSON; End then stops the request so nothing more is
            // appended.
            Response.End();
        }

        #endregion
    }
}
