/*
 * Prepares the panelist-attribute part of a filter editor: localized operator and condition-type
 * dropdown items, plus the attribute filter being edited. One constructor takes ready-made lists.
 * The other builds them from a filter definition and fills each condition's LocalizedAttribute in
 * place, which changes the definition's own condition objects.
 */
using Evsano.API.Enums;
using Evsano.API.Panel;
using Evsano.Data;
using A4Survey.Areas.Panel.Helpers;
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace A4Survey.Areas.Panel.Models
{
    public class PanelistsAttributeFilterModel
    {
        /// <summary>
        /// Stores the given lists as they are; the filter and the popup flag default to null and
        /// false.
        /// </summary>
        public PanelistsAttributeFilterModel(List<SelectListItem> operatorsItems, List<SelectListItem> conditionTypes, PanelistFilterDefinition.PanelistAttributeFilter panelistAttributeFilter = null, bool isPopupEditor = false)
        {
            OperatorsItems = operatorsItems;
            ConditionTypes = conditionTypes;
            PanelistAttributeFilter = panelistAttributeFilter;
            IsPopupEditor = isPopupEditor;
        }

       
        public PanelistsAttributeFilterModel(PanelistFilterDefinition filterDefinition, IEnumerable<OperatorType> filteredOperatorTypes, bool isPopupEditor)
        {
            var operatorsItems = new List<SelectListItem>();
            var conditionTypes = new List<SelectListItem>();

            foreach (var item in filteredOperatorTypes)
            {
                // The text is the Types resource named "Expression" plus the operator name, so an
                // operator X reads resource "ExpressionX"; ResourceManager.GetString returns null
                // when no such resource exists.
                operatorsItems.Add(new SelectListItem { Text = Resources.Types.ResourceManager.GetString(string.Format("Expression{0}", item.ToString())), Value = item.ToString() });
            }

            // And is selected unless the definition has an attribute filter, whose condition type
            // then wins.
            var selectedCondition = ConditionType.And;
            if (filterDefinition != null && filterDefinition.PanelistAttributes != null)
            {
                selectedCondition = filterDefinition.PanelistAttributes.ConditionType;
            }
            // Every ConditionType value is listed, with only the selected one marked.
            foreach (ConditionType item in Enum.GetValues(typeof(ConditionType)))
            {
                conditionTypes.Add(new SelectListItem { Text = Resources.Types.ResourceManager.GetString(string.Format("ConditionType{0}", item.ToString())), Value = item.ToString(), Selected = selectedCondition.Equals(item) });
            }
            if (filterDefinition != null && filterDefinition.PanelistAttributes != null)
            {
                if (filterDefinition.PanelistAttributes.Conditions != null)
                {
                    SetLocalizedAttributes(filterDefinition.PanelistAttributes.Conditions);
                }
                // Stays null when the definition or its attribute filter is null.
                PanelistAttributeFilter = filterDefinition.PanelistAttributes;
            }

            OperatorsItems = operatorsItems;
            ConditionTypes = conditionTypes;
            IsPopupEditor = isPopupEditor;
        }

        /// <summary>
        /// The order of checks matters: a key found in AttributeLocalization wins before any
        /// numeric parse, so a numeric string that is also a key uses the localized text. Other
        /// numeric ids such as "27" are named through the data layer as attribute 27, and anything
        /// else gets an empty string.
        /// </summary>
        private void SetLocalizedAttributes(IEnumerable<PanelistFilterDefinition.PanelistAttributeFilterCondition> conditions)
        {
            foreach (var condition in conditions)
            {
                var attributeId = 0;
                if (string.IsNullOrEmpty(condition.Attribute))
                {
                    condition.LocalizedAttribute = string.Empty;
                }
                else if (PanelAttributeHelper.AttributeLocalization.ContainsKey(condition.Attribute))
                {
                    condition.LocalizedAttribute = PanelAttributeHelper.AttributeLocalization[condition.Attribute];
                }
                else if (int.TryParse(condition.Attribute, out attributeId))
                {
                    condition.LocalizedAttribute = DataContext.Current.Panel.GetPanelistAttributeName(attributeId);
                }
                else
                {
                    condition.LocalizedAttribute = string.Empty;
                }
            }
        }

        public List<SelectListItem> OperatorsItems { get; set; }

        public List<SelectListItem> ConditionTypes { get; set; }

        public PanelistFilterDefinition.PanelistAttributeFilter PanelistAttributeFilter { get; set; }


        public bool IsPopupEditor { get; set; }
    }
}
