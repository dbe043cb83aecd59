/*
 * Maps an A4S survey module between its ModuleDTO and an editable model, and checks the
 * survey-link choice before saving. The DTO constructor copies the module and A4SProperties fields
 * and works out the read-only flag, the link mode and whether the interviewer project has
 * respondents. Convert builds a DTO from the editable subset of fields. Validate yields errors for
 * a survey already linked to another project or for a missing survey choice or name.
 */
using System;
using System.Collections.Generic;
using A4Survey.Areas.Projects.Models;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.Data;

namespace A4Survey.Areas.Project.Models
{
    public class A4sModel:ModuleModel, System.ComponentModel.DataAnnotations.IValidatableObject
    {
        public A4sModel(ModuleDTO moduleDto)
        {
            QuestionnaireId = moduleDto.QuestionnaireId;
            QuestionnaireName = moduleDto.QuestionnaireName;
            ProjectQuestionnaireId = moduleDto.ProjectQuestionnaireId;
            ProjectQuestionnaireName = moduleDto.ProjectQuestionnaireName;
            Id = moduleDto.Id;
            Name = moduleDto.Name;
            Type = ModuleType.A4S;
            // Read-only only for a saved module (Id > 0) whose status is anything but NotOnline,
            // so a new module (Id 0) stays editable whatever its status.
            IsReadOnly = Id > 0 && moduleDto.StatusEnum != Evsano.API.Enums.SurveyStatus.NotOnline;
            ExistingSurveyId = moduleDto.A4SProperties.SurveyId;
            SynchronizeQuotas = moduleDto.A4SProperties.SynchronizeQuotas;
            QuotasSynchronizationTaskId = moduleDto.A4SProperties.QuotasSynchronizationTaskId;
            RemoveCompletedCases = moduleDto.A4SProperties.RemoveCompletedCases;
            QuestionnaireExtractResult = moduleDto.A4SProperties.QuestionnaireExtractResult;
            QuestionnaireImportResult = moduleDto.A4SProperties.QuestionnaireImportResult;
            LastSynchronization = moduleDto.A4SProperties.LastSynchronization;
            InterviewerProjectId = moduleDto.A4SProperties.InterviewerProjectId;
            SyncCaseIds = moduleDto.A4SProperties.SyncCaseIds;
            SyncHistoryJSON = moduleDto.A4SProperties.SyncHistoryJSON;
            // A null or zero survey id selects New, and any positive id selects Existing.
            CreateNewOrLinkToASurvey = ExistingSurveyId > 0 ? A4SurveyLinkType.Existing : A4SurveyLinkType.New;
            // True when the interviewer project's respondent count is at least one.
            ProjectHasRespondent = MultiModeContext.Current.Project.GetRespondentCount(InterviewerProjectId) > 0;
        }

        /// <summary>
        /// Only Type is set, and every other property keeps its default until assigned.
        /// </summary>
        public A4sModel()
        {
            Type = ModuleType.A4S;
        }

        /// <summary>
        /// The sync results, history, task id and interviewer project id are not copied back. The
        /// nested A4SProperties initializer sets members on the object the new DTO already holds
        /// rather than creating one. A null ExistingSurveyId becomes SurveyId 0.
        /// </summary>
        public ModuleDTO Convert()
        {
            return new ModuleDTO
            {
                Id = Id,
                Name = Name,
                Type = (int)ModuleType.A4S,
                QuestionnaireId = QuestionnaireId.GetValueOrDefault(),
                A4SProperties =
                {
                    SurveyId = ExistingSurveyId.GetValueOrDefault(),
                    SurveyName = ExistingSurveyId > 0 ? ExistingSurveyName : NewSurveyName,
                    SynchronizeQuotas = SynchronizeQuotas,
                    RemoveCompletedCases = RemoveCompletedCases,
                    SyncCaseIds = SyncCaseIds
                }
            };
        }

        public int? ExistingSurveyId { get; set; }
        public string ExistingSurveyName { get; set; }
        public string NewSurveyName { get; set; }
        public bool SynchronizeQuotas { get; set; }
        public int QuotasSynchronizationTaskId { get; set; }
        public bool RemoveCompletedCases { get; set; }
        public string QuestionnaireExtractResult { get; set; }
        public string QuestionnaireImportResult { get; set; }
        public DateTime? LastSynchronization { get; set; }
        public int InterviewerProjectId { get; set; }
        public bool SyncCaseIds { get; set; }
        public string SyncHistoryJSON { get; set; }
        public bool ProjectHasRespondent { get; set; }
        public A4SurveyLinkType CreateNewOrLinkToASurvey { get; set; }

        /// <summary>
        /// Errors are yielded lazily, and each one is attached to the form field that caused it.
        /// </summary>
        public IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate(System.ComponentModel.DataAnnotations.ValidationContext validationContext)
        {
            // Any value counts here, zero included, so the link check runs instead of the
            // required-field checks.
            if (ExistingSurveyId.HasValue)
            {
                // Passes this module's Id and the chosen survey, and a positive result is the id
                // of the project the survey is linked to.
                var linkedProjectId = MultiModeContext.Current.Module[ProjectId].GetSurveyLinkedProjectId(Id, ExistingSurveyId.Value);
                if (linkedProjectId > 0)
                {
                    var linkedProject = MultiModeContext.Current.Project.GetProject(linkedProjectId);
                    yield return new System.ComponentModel.DataAnnotations.ValidationResult(string.Format(Resources.ErrorMessages.SurveyIsAlreadyLinked, linkedProject.Name), new[] { "ExistingSurveyName" });
                }
            }
            else
            {
                // With no survey id, Existing mode needs a survey to be picked, and New mode needs
                // a non-blank NewSurveyName.
                if (CreateNewOrLinkToASurvey == A4SurveyLinkType.Existing)
                    yield return new System.ComponentModel.DataAnnotations.ValidationResult(Resources.ErrorMessages.MustSelectSurvey, new[] { "ExistingSurveyName" });
                else if(string.IsNullOrWhiteSpace(NewSurveyName))
                    yield return new System.ComponentModel.DataAnnotations.ValidationResult(Resources.ErrorMessages.RequiredField, new[] { "NewSurveyName" });
            }
        }
    }
}
