/*
 * Holds the questionnaire settings form with editable lists of block randomizations and shortcuts
 * whose rows carry an ObjectState. Validate skips rows marked Deleted and reports at most one
 * error per rule for each list, keyed to the list name rather than to a row.
 * GetBlockRandomizationEmptyTemplate supplies the blank row.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;
using Evsano.API.Enums;
using Evsano.API.Settings;

namespace A4Survey.Areas.Survey.Models
{
    public class SettingsQuestionnaireModel : IValidatableObject
    {
        public int QuestionnaireId { get; set; }
        public bool IsReadonly { get; set; }

        public List<BlockRandomizationModel> BlockRandomizations { get; set; }
        public List<ShortcutModel> Shortcuts { get; set; }
        /// <summary>
        /// Returns a New row with zero ids and empty names, which Validate rejects until start and
        /// end blocks are chosen.
        /// </summary>
        public BlockRandomizationModel GetBlockRandomizationEmptyTemplate()
        {
            return new BlockRandomizationModel(null);
        }

        public bool QuitButtonIsExitSurvey { get; set; }
        public SurveyAutoAdvanceModes SurveyAutoAdvanceMode { get; set; }
        public QuestionModel ProgressionStartQuestion { get; set; }
        public QuestionModel ProgressionEndQuestion { get; set; }
        public QuestionModel QuitButtonBranchToQuestion { get; set; }
        public string PIIVariables { get; set; }
        public bool CanReadPII { get; set; }
        public string ViewResponsesExcludedVariables { get; set; }
        public static SelectList GetQuitButtonActionsSelectList()
        {
            return new SelectList(
                 new[]{
                    new{ Value = QuitButtonActions.ExitSurvey, Label = Resources.Types.QuitButtonActionsExitSurvey },
                    new{ Value = QuitButtonActions.BranchTo, Label = Resources.Types.QuitButtonActionsBranchTo }
                 },
                 "Value",
                 "Label");
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // When the quit button branches instead of exiting, the target question must be valid
            // and have an Id.
            if (!QuitButtonIsExitSurvey)
                if (!QuitButtonBranchToQuestion.IsValid || !QuitButtonBranchToQuestion.Id.HasValue)
                    yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "QuitButtonBranchToQuestion" });

            // A null or empty list adds no errors.
            if(BlockRandomizations != null && BlockRandomizations.Count > 0)
            {
                // Deleted rows are excluded, so a removed row that is still blank does not block
                // saving.
                var notDeletedBlockRandomizations = BlockRandomizations.Where(r => r.ObjectState != Evsano.API.Enums.ObjectState.Deleted).ToArray();
                if (notDeletedBlockRandomizations.Any(r => r.StartEntityId == 0 || r.EndEntityId == 0))
                    yield return new ValidationResult(Resources.ErrorMessages.StartOrEndBlockRequired, new[] { "BlockRandomizations" });
                // Example: a synchronized row whose SynchronizedWith is 0, as the blank template
                // sets it, fails just as a null one does.
                if (notDeletedBlockRandomizations.Any(r => r.Pattern == RandomizationPattern.Synchronized && (!r.SynchronizedWith.HasValue || r.SynchronizedWith == 0)))
                    yield return new ValidationResult(Resources.ErrorMessages.SelectSyncWithValue, new[] { "BlockRandomizations" });
            }

            if(Shortcuts != null && Shortcuts.Count > 0)
            {
                var notDeletedShortcuts = Shortcuts.Where(s => s.ObjectState != ObjectState.Deleted).ToArray();

                // A BlockId of 0 counts as no block chosen; a null or empty caption also fails,
                // and whitespace passes.
                if(notDeletedShortcuts.Any(s => s.BlockId == 0))
                    yield return new ValidationResult(Resources.ErrorMessages.ShortcutBlockRequired, new[] { "Shortcuts" });

                if (notDeletedShortcuts.Any(s => string.IsNullOrEmpty(s.Caption)))
                    yield return new ValidationResult(Resources.ErrorMessages.ShortcutCaptionRequired, new[] { "Shortcuts" });
            }
        }
    }
}
