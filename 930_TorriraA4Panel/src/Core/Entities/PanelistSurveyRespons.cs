/*
 * Holds one stored answer from a panelist to a survey variable, keyed by survey, respondent,
 * panelist and variable ids, with the answer text in Content.
 */
using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
  public class PanelistSurveyRespons
  {
    [Required]
    public int Id { get; set; }

    [Required]
    public int SurveyId { get; set; }

    [Required]
    public int RespondentId { get; set; }

    [Required]
    public int PanelistId { get; set; }

    [Required]
    public int VariableId { get; set; }

    /// <summary>
    /// Null fails validation but an empty name passes; both length attributes cap it at 255
    /// characters.
    /// </summary>
    [Required(AllowEmptyStrings = true)]
    [MaxLength(255)]
    [StringLength(255)]
    public string VariableName { get; set; }

    [Required]
    public int Matrix { get; set; }

    [Required]
    public int Mention { get; set; }

    public string Content { get; set; }

    public virtual Panelist Panelist { get; set; }
  }
}
