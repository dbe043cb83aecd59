/*
 * Serves the case filter editor: it renders the filter partial view, validates a filter against a
 * project to count matching respondents, loads, creates, updates and deletes saved filters, and
 * lists filters and callback time slots for client widgets. Every action reaches project-scoped
 * services through MultiModeContext.Current indexed by projectId, and filter models are turned
 * into service objects with Convert(). Replies are JSON via JsonNetActionResult, except
 * _CaseFilter, which returns the partial view that GetCaseFilter also renders to a string.
 */
using A4Survey.Areas.Project.Models;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.Data;
using Resources;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Torrira.Diagnostic;

namespace A4Survey.Controllers.Project.CaseFilters
{
    [Authorize]
    [CommandCenterFilter]
    public class CaseFiltersController : Controller
    {
        /// <summary>
        /// With caseFilter JSON, the model is built from it and useDateRangeSeparateTime,
        /// showKeywordFilter and equation are ignored; otherwise a new model is built from those
        /// parameters.
        /// </summary>
        public PartialViewResult _CaseFilter(int projectId, bool useDateRangeSeparateTime = false, bool showKeywordFilter = false, string equation = null, string caseFilter = null, CaseFilterTypeEnum caseFilterType = CaseFilterTypeEnum.Browse)
        {
            CaseFilterModel model = null;
            if (!string.IsNullOrWhiteSpace(caseFilter))
            {
                model = JsonConvert.DeserializeObject<CaseFilterModel>(caseFilter);
                // For callback filters, RespondentCase is forced to All whatever the JSON held.
                if (model.IsCallBack) model.RespondentCase = CaseEnumeration.All;
                // StrataEnum is recomputed rather than trusted from the JSON, e.g.
                // IsNotInClosedStrata true gives OpenOnly.
                model.StrataEnum = model.IsNotInClosedStrata ? StrataEnum.OpenOnly : StrataEnum.All;
                // Language data is read fresh from the project, replacing any values that came in
                // the JSON.
                var languages = MultiModeContext.Current.Project.GetAvailableLanguages(projectId);
                model.LangQuestionExists = languages.LangQuestionExists;
                model.AvailableLanguages = languages.AvailableLanguages;
                model.CaseFilterType = caseFilterType;
            }
            else
            {
                model = new CaseFilterModel(projectId, useDateRangeSeparateTime, showKeywordFilter, equation, caseFilterType);
            }
            return PartialView(model);
        }
        public JsonNetActionResult DeleteCaseFilter(int projectId, int caseFilterId, string title)
        {
            MultiModeContext.Current.CaseFilter[projectId].DeleteCaseFilter(caseFilterId);
            // The title only feeds the message; deletion goes by caseFilterId.
            string message = string.Format(InlineTexts.FilterDeleted, title);
            return new JsonNetActionResult(new { success = true, message = message });
        }
        public JsonNetActionResult ValidateCaseFilter(int projectId, CaseFilterModel caseFilter)
        {
            var result = MultiModeContext.Current.CaseFilter[projectId].ValidateCaseFilter(caseFilter.Convert());
            // ProjectId and MaxRecords are written onto the model after validation, so the summary
            // helper sees them.
            caseFilter.ProjectId = projectId;
            caseFilter.MaxRecords = result.MaxRecords;
            // A summary is built only for a valid filter; otherwise the service's own Summary is
            // returned unchanged.
            if (result.IsValid)
            {
                result.Summary = CaseFilterHelper.GetCaseFilterSummary(caseFilter, ((int)result.Count));
            }
            return new JsonNetActionResult(new { success = result.IsValid, numberOfRespondents = result.Count, summary = result.Summary });
        }
        public JsonNetActionResult GetCaseFilter(int projectId, int filterId, bool showKeywordFilter = false)
        {
            var filter = new CaseFilterModel(MultiModeContext.Current.CaseFilter[projectId].GetCaseFilter(filterId));
            // ShowKeywordFilter comes from the request, not from the stored filter.
            filter.ShowKeywordFilter = showKeywordFilter;
            try
            {
                // The same _CaseFilter view is rendered to a string, so the client gets HTML
                // inside the JSON.
                return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "_CaseFilter", filter));
            }
            catch (Exception ex)
            {
                // The full exception is logged, and the client gets only a generic localized
                // message.
                Logger.Error(ex, ex.ToString());
                throw new ApplicationException(Resources.ErrorMessages.UnexpectedError);
            }
        }
        [HttpPost]
        public JsonNetActionResult EditCaseFilter(int projectId, CaseFilterModel model)
        {
            try
            {
                string message = string.Empty;
                // An invalid model or empty title saves nothing; the reply then carries the
                // incoming FilterId and an empty message.
                if (ModelState.IsValid && !string.IsNullOrEmpty(model.FilterTitle))
                {
                    var caseFilter = model.Convert();
                    // FilterId 0 marks a new filter; the id returned by CreateCaseFilter is sent
                    // back to the client.
                    if (model.FilterId == 0)
                    {
                        model.FilterId = MultiModeContext.Current.CaseFilter[projectId].CreateCaseFilter(caseFilter);
                        message = string.Format(InlineTexts.FilterCreated, model.FilterTitle);
                    }
                    else
                    {
                        MultiModeContext.Current.CaseFilter[projectId].UpdateCaseFilter(caseFilter);
                        message = string.Format(InlineTexts.FilterUpdated, model.FilterTitle);
                    }
                }
                return new JsonNetActionResult(new { filterId = model.FilterId, updateMessage = message });
            }
            catch (Exception ex)
            {
                Logger.Error(ex, ex.ToString());
                throw new ApplicationException(Resources.ErrorMessages.UnexpectedError);
            }
            
        }
        public JsonNetActionResult GetCaseFiltersForAutoComplete(int projectId)
        {
            return new JsonNetActionResult(MultiModeContext.Current.CaseFilter[projectId].GetCaseFilters());
        }
        public JsonNetActionResult GetTimeSlots(int projectId)
        {
            // The "current" entry always comes first, even when the project has no time slots.
            var result = new List<TimeSlotFilterModel> { new TimeSlotFilterModel { Id = "current", Name = Resources.Labels.Current } };
            var timeSlots = MultiModeContext.Current.CallBack[projectId].GetTimeSlots();
            if (timeSlots.Any())
            {
                // Slots are sorted by Id, and the Id string serves as both Id and Name, e.g. slots
                // 3 and 1 give current, 1, 3.
                result = result.Concat(timeSlots.OrderBy(z => z.Id).Select(x => new TimeSlotFilterModel { Id = x.Id.ToString(), Name = x.Id.ToString(), Tooltip = CaseFilterHelper.GetTimeSlotTooltip(x) }).ToList()).ToList();
            }
            return new JsonNetActionResult(result);
        }
    }
}
