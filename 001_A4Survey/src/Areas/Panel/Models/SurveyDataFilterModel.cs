/*
 * Prepares the survey-data part of a filter editor, built the same way as the attribute filter
 * model: localized operator items, every condition type with one selected, and the survey data
 * filter being edited. The building constructor also writes each condition's SurveyName in place,
 * looked up from its survey id.
 */
using Evsano.API.Enums;
using Evsano.API.Panel;
using Evsano.Data;
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace A4Survey.Areas.Panel.Models
{
    public class SurveyDataFilterModel
    {
        /// <summary>
        /// IsPopupEditor is not set here, so it stays false.
        /// </summary>
        public SurveyDataFilterModel(List<SelectListItem> operatorsItems, List<SelectListItem> conditionTypes, PanelistFilterDefinition.SurveyDataFilter surveyDataFilter = null)
        {
            OperatorsItems = operatorsItems;
            ConditionTypes = conditionTypes;
            SurveyDataFilter = surveyDataFilter;
        }

        public SurveyDataFilterModel(PanelistFilterDefinition filterDefinition, List<OperatorType> operatorTypes, bool isPopupEditor)
        {
            var operatorsItems = new List<SelectListItem>();
            var conditionTypes = new List<SelectListItem>();
            IsPopupEditor = isPopupEditor;
            foreach (var item in operatorTypes)
            {
                // The operator text comes from the resource "Expression" plus the operator name;
                // the items keep the order they were given in.
                operatorsItems.Add(new SelectListItem { Text = Resources.Types.ResourceManager.GetString(string.Format("Expression{0}", item.ToString())), Value = item.ToString() });
            }

            // And is the default when the definition has no survey data filter.
            var selectedCondition = ConditionType.And;
            if (filterDefinition != null && filterDefinition.SurveyData != null)
            {
                selectedCondition = filterDefinition.SurveyData.ConditionType;
            }
            foreach (ConditionType item in Enum.GetValues(typeof(ConditionType)))
            {
                conditionTypes.Add(new SelectListItem { Text = Resources.Types.ResourceManager.GetString(string.Format("ConditionType{0}", item.ToString())), Value = item.ToString(), Selected = selectedCondition.Equals(item) });
            }
            if (filterDefinition != null && filterDefinition.SurveyData != null)
            {
                if (filterDefinition.SurveyData.Conditions != null)
                {
                    // Each condition triggers its own survey name lookup through the data layer,
                    // so n conditions cost n lookups, and the names are written onto the
                    // definition's own condition objects.
                    foreach (var condition in filterDefinition.SurveyData.Conditions)
                    {
                        var surveyId = condition.SurveyId;
                        var surveyName = DataContext.Current.Survey.GetSurveyName(surveyId);
                        condition.SurveyName = surveyName;
                    }
                }
                // Stays null when there is no definition or no survey data.
                SurveyDataFilter = filterDefinition.SurveyData;
            }

            OperatorsItems = operatorsItems;
            ConditionTypes = conditionTypes;
        }

        public List<SelectListItem> OperatorsItems { get; set; }

        public List<SelectListItem> ConditionTypes { get; set; }

        public PanelistFilterDefinition.SurveyDataFilter SurveyDataFilter { get; set; }

        public bool IsPopupEditor { get; set; }
    }
}
