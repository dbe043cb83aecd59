/*
 * Settings for a question selector tied to one project.
 */
using Evsano.API.Projects;

namespace A4Survey.Areas.Projects.Models
{
  public class QuestionsSelectorModel
  {
    public int ProjectId { get; set; }

    public string Questions { get; set; }

    public bool ShowSystemVariables { get; set; }

    public int LimitCount { get; set; }

    public bool ShowFilters { get; set; }

    public bool IgnorePiiSelectionRestriction { get; set; }

    public QuestionSelectorType QuestionSelectorType { get; set; }

    public OpenEndQuestionIncludeType OpenEndsIncludedType { get; set; }

    /// <summary>
    /// Defaults: filters hidden, LimitCount of 10, open-ended questions set to No, and selector
    /// type All; callers override these after construction.
    /// </summary>
    public QuestionsSelectorModel ()
    {
      ShowFilters = false;
      LimitCount = 10;
      OpenEndsIncludedType = OpenEndQuestionIncludeType.No;
      QuestionSelectorType = QuestionSelectorType.All;
    }
  }
}
