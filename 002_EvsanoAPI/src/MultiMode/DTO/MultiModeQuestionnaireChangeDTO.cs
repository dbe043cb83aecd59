/*
 * Carries one questionnaire change record with its list of typed parameters. Action, status and
 * parameter type are stored as raw integers and read back as enums through read-only casts.
 * ParametersLabel turns the parameters into display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.API.MultiMode.DTO
{
  public class MultiModeQuestionnaireChangeDTO
  {
    public int Id { get; set; }
    public string Alias { get; set; }
    public int Action { get; set; }
    public QuestionnaireChangeActionType ActionEnum { get => (QuestionnaireChangeActionType)Action; }
    public int Status { get; set; }
    public QuestionnaireChangeStatusType StatusEnum { get => (QuestionnaireChangeStatusType)Status; }
    public DateTime ChangeDate { get; set; }
    public int UserId { get; set; }
    public string UserName { get; set; }
    public IEnumerable<MultiModeQuestionnaireChangeParameterDTO> Parameters { get; set; }
    /// <summary>
    /// Builds one line per parameter in the form "label: value" and joins the lines with newline
    /// characters. For example, two parameters give "LabelA: x\nLabelB: y", where each label is
    /// whatever EnumHelper.GetEnumLabel returns for that parameter's TypeEnum. An empty list gives
    /// an empty string, and a null Parameters makes Select throw.
    /// </summary>
    public string ParametersLabel => string.Join("\n", Parameters.Select(p => $"{EnumHelper.GetEnumLabel<QuestionnaireChangeParameterType>(p.TypeEnum)}: {p.Value}"));
  }

  public class MultiModeQuestionnaireChangeParameterDTO
  {
    public int Id { get; set; }
    public int Type { get; set; }
    public QuestionnaireChangeParameterType TypeEnum { get => (QuestionnaireChangeParameterType)Type; }
    public string Value { get; set; }
  }
}
