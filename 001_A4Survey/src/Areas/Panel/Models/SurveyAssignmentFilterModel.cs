/*
 * Prepares the survey-assignment part of a panelist filter for its editor. The model holds the
 * definition's conditions plus the popup flag. Three static helpers build the drop-down choices
 * the conditions are edited with. Each choice's Text is a localized label from Types, and its
 * Value is an enum member name from SurveyAssignmentFilterConditionTypes.
 */
using Evsano.API.Panel;
using Evsano.API.Panel.Enums;
using SurveyAssignmentFilterConditionTypes = Evsano.API.Panel.Enums.SurveyAssignmentFilterConditionTypes;
using Resources;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace A4Survey.Areas.Panel.Models
{
    public class SurveyAssignmentFilterModel
    {
        #region Constructors
        public SurveyAssignmentFilterModel(PanelistFilterDefinition filterDefinition, bool isPopupEditor)
        {
            // A null filterDefinition or a null SurveyAssignment section gives an empty sequence
            // instead of null, so the view can enumerate Conditions without a check.
            Conditions = (filterDefinition?.SurveyAssignment == null)
                ? Enumerable.Empty<PanelistFilterDefinition.SurveyAssignmentFilterCondition>()
                : filterDefinition.SurveyAssignment.Conditions;
            IsPopupEditor = isPopupEditor;
        }
        #endregion

        #region Properties

        public IEnumerable<PanelistFilterDefinition.SurveyAssignmentFilterCondition> Conditions { get; set; }

        public bool IsPopupEditor { get; set; } = true;

        #endregion

        #region Public Methods
        /// <summary>
        /// This returns the two choices Is and IsNot. Value holds the enum member name from
        /// ToString, for example "IsNot", not its number. A new array is built on every call.
        /// </summary>
        public static IEnumerable<SelectListItem> GetLinkedConditionsSelectListItems()
        {
            return new SelectListItem[]
            {
                new SelectListItem
                {
                    Text = Types.LinkedConditionIs, Value = SurveyAssignmentFilterConditionTypes.LinkedConditionType.Is.ToString()
                },
                new SelectListItem
                {
                    Text = Types.LinkedConditionIsNot, Value = SurveyAssignmentFilterConditionTypes.LinkedConditionType.IsNot.ToString()
                }
            };
        }
        /// <summary>
        /// The five choices come in a fixed order: Any, AtLeast, AtMost, AnySelected, AllSelected.
        /// Each Value is the member name of SurveyCondtionType. The array is new on each call, so
        /// callers may change items freely.
        /// </summary>
        public static IEnumerable<SelectListItem> GetSurveyConditionsSelectListItems()
        {
            return new SelectListItem[]
            {
                new SelectListItem
                {
                    Text = Types.SurveyConditionAny,
                    Value = SurveyAssignmentFilterConditionTypes.SurveyCondtionType.Any.ToString()
                },
                new SelectListItem
                {
                    Text = Types.SurveyConditionAtLeast,
                    Value = SurveyAssignmentFilterConditionTypes.SurveyCondtionType.AtLeast.ToString()
                },
                new SelectListItem
                {
                    Text = Types.SurveyConditionAtMost,
                    Value = SurveyAssignmentFilterConditionTypes.SurveyCondtionType.AtMost.ToString()
                },
                new SelectListItem
                {
                    Text = Types.SurveyConditionAnySelected,
                    Value = SurveyAssignmentFilterConditionTypes.SurveyCondtionType.AnySelected.ToString()
                },
                new SelectListItem()
                {
                    Text = Types.SurveyConditionAllSelected,
                    Value = SurveyAssignmentFilterConditionTypes.SurveyCondtionType.AllSelected.ToString()
                }
            };
        }
        public static IEnumerable<SelectListItem> GetPanelistSurveyStatusListItems()
        {
            return new SelectListItem[]
            {
                new SelectListItem
                {
                    // The first choice has empty text and the None value, so the list opens with a
                    // blank option ahead of the three survey statuses.
                    Text = string.Empty,
                    Value = SurveyAssignmentFilterConditionTypes.PanelistSurveyStatusType.None.ToString()
                },
                new SelectListItem
                {
                    Text = Types.PanelistSurveyStatusHasNotStarted,
                    Value = SurveyAssignmentFilterConditionTypes.PanelistSurveyStatusType.HasNotStarted.ToString()
                },
                new SelectListItem
                {
                    Text = Types.PanelistSurveyStatusHasStarted,
                    Value = SurveyAssignmentFilterConditionTypes.PanelistSurveyStatusType.HasStarted.ToString()
                },
                new SelectListItem
                {
                    Text = Types.PanelistSurveyStatusHasCompleted,
                    Value = SurveyAssignmentFilterConditionTypes.PanelistSurveyStatusType.HasCompleted.ToString()
                }
            };
        }
        #endregion
    }
}
