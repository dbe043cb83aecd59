/*
 * Holds one questionnaire's details, its folder, languages, lock flag and permissions. Status and
 * State are kept as integers and exposed as enums through read-only casts, which accept any
 * integer, including values no enum member defines.
 */
using System;
using System.Collections.Generic;
using Evsano.API.DTO;
using Evsano.API.Enums;

namespace Evsano.API.MultiMode.DTO
{
  public class MultiModeQuestionnaireDTO
  {
    public int Id { get; set; }
    public string Name { get; set; }
    public int Status { get; set; }
    public SurveyStatus StatusEnum { get => (SurveyStatus)Status; }
    public int State { get; set; }
    public QuestionnaireStateType StateEnum { get => (QuestionnaireStateType)State; }
    public int FolderId { get; set; }
    public string FolderName { get; set; }
    public string QUEName { get; set; }
    public bool IsLocked { get; set; }
    public string DefaultLanguage { get; set; }
    public IEnumerable<string> Languages { get; set; }
    /// <summary>
    /// LastAccessed is nullable, so a questionnaire with no recorded access has null here rather
    /// than a default date.
    /// </summary>
    public DateTime? LastAccessed { get; set; }
    public MultiModeObjectPermissionsDTO Permissions { get; set; }
  }
}
