/*
 * Codes the kinds of integration task, from UserSynchronization 0 to RespondentsMaintenance 8.
 * Every member after the first is implicit, so inserting one mid-list renumbers all later members.
 */
#region using
#endregion

namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// An enumeration of possible integration task types.
    /// </summary>
    public enum IntegrationTaskType
    {
        UserSynchronization = 0,
        SurveyAction,
        UpdateSurveyQuestionnaire,
        SurveySynchronization,
        UploadRespondents,
        QuotasSynchronization,
        RespondentsSynchronization,
        PanelistReward,
        RespondentsMaintenance
    }
}
