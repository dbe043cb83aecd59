/*
 * Helpers for dashboard response filters. They parse a JSON filter definition into a FilterDTO,
 * apply the remove actions posted with a filter, and bind each filter condition to its
 * questionnaire variable. HandleFilter writes deletions through the current DataContext.
 * UpdateVariableInformationForFilter instead opens its own questionnaire context for the given
 * client, survey and user.
 */
using Evsano.API.Analyze.DTO;
using Evsano.Data;
using Newtonsoft.Json;
using Torrira.SAT.BLL;
using Evsano.API.SAT;
using Evsano.API.Enums;
using Evsano.API.Logging;
using A4Survey.Filters;
using A4Survey.Models;
using Evsano.API.DTO.AdvancedAnalytics;
using System.Net.Http;
using Evsano.API.Entities;
using Evsano.API.DTO;

namespace A4Survey.Areas.Survey.Helpers
{
    public static class DashboardFilterHelper
    {
        public static FilterDTO ConvertJSONToResponseFilter(string jsonString)
        {
            var filter = new FilterDTO();
            // Null, empty or whitespace input returns a FilterDTO with no responses filter;
            // malformed JSON makes the deserializer throw.
            if (!string.IsNullOrWhiteSpace(jsonString))
            {
                var contentJsonObj = JsonConvert.DeserializeObject<FilterDefinitionDTO>(jsonString);
                filter.ResponsesFilter = contentJsonObj;
            }

            return filter;
        }

        /// <summary>
        /// Removing a saved configuration returns an empty FilterAnalytics, and the stored filters
        /// are deleted only when Id is positive. Removing a custom filter deletes it when its id is
        /// positive but returns the input unchanged. Any other action passes the input through
        /// untouched.
        /// </summary>
        public static FilterAnalytics HandleFilter(FilterAnalytics filterAnalytics)
        {
            if(filterAnalytics.FilterAction == "RemoveFilterConfiguration" && filterAnalytics.Id > 0)
            {
                DataContext.Current.AdvancedAnalytics.RemoveDashboardFilters(filterAnalytics.Id);
                return new FilterAnalytics();
            }
            else if(filterAnalytics.FilterAction == "RemoveFilterConfiguration")
            {
                return new FilterAnalytics();
            }
            else if(filterAnalytics.FilterAction == "RemoveCustomFilter" && filterAnalytics.CustomFilterId > 0)
            {
                DataContext.Current.AdvancedAnalytics.RemoveDashboardCustomFilter(filterAnalytics.CustomFilterId);
            }
            return filterAnalytics;
        }

        public static void UpdateVariableInformationForFilter(int surveyId, int clientId, int userId,  FilterDTO filter)
        {
            // Does nothing when the filter, its responses filter or its condition list is null.
            if (filter?.ResponsesFilter?.Conditions != null)
            {
                // One questionnaire context serves all lookups and is disposed after the loop.
                using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(clientId, surveyId, userId: userId))
                    foreach (var condition in filter.ResponsesFilter.Conditions)
                    {
                        // Overwrites VariableToEvaluate in place on the caller's condition
                        // objects, looking each variable up by its stored name.
                        condition.VariableToEvaluate = context.Variables.GetByName(condition.VariableToEvaluateName);
                    }
            }
           
        }
    }
}
