namespace Torrira.Business.Acuity.DTO
{
    /// <summary>
    /// What a questionnaire synchronization brings over from the source survey: all of it, the
    /// selected questions, or only the project variables (the default of
    /// QuestionnaireSynchronizationParams).
    /// </summary>
    public enum ImportQuestionnaireOptions
    {
        Entire_Questionnaire = 0,
        Questions_Selected = 1,
        ProjectVariables = 2
    }
}
