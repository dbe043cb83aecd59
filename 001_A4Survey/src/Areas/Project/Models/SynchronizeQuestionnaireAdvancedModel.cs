/*
 * Form model for synchronizing a questionnaire into a project module with a chosen mode.
 * QuestionIds becomes required only when Mode is UpdateSelected or UpdateUnselected.
 * SynchronizationModeSelectList offers the four modes as options whose values are the enum's
 * integer values.
 */
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using Evsano.API.Projects;
using A4Survey.ValidationAttributes;

namespace A4Survey.Areas.Project.Models
{
  public class SynchronizeQuestionnaireAdvancedModel
  {
    public int ProjectId { get; set; }

    public int ModuleId { get; set; }

    public int QuestionnaireId { get; set; }

  public SynchronizationMode Mode { get; set; }

    public string QuestionIdsDescription { get; set; }

    /// <summary>
    /// For AppendNew or Update the attribute does not demand a value, so the field may stay empty
    /// in those modes.
    /// </summary>
    [RequiredWhen("Mode", SynchronizationMode.UpdateSelected, SynchronizationMode.UpdateUnselected)]
    public string QuestionIds { get; set; }

    /// <summary>
    /// Builds a new list on each read, with labels from the current resource culture and no item
    /// preselected.
    /// </summary>
    public SelectList SynchronizationModeSelectList
    {
      get
      {
        return new SelectList(
          new[]
                    {
												new { Value = (int)SynchronizationMode.AppendNew,  Label = Resources.Labels.SynchronizeNewQuestions },
                                               new { Value = (int)SynchronizationMode.Update, Label = Resources.Labels.UpdateExistingQuestions },
                        new { Value = (int)SynchronizationMode.UpdateSelected, Label = Resources.Labels.UpdateSelectedQuestions },
                        new { Value = (int)SynchronizationMode.UpdateUnselected, Label = Resources.Labels.UpdateUnselectedQuestions },
                    }, "Value", "Label"
        );
      }
    }
  }
}
