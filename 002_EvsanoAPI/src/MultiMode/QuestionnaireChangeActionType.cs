/*
 * Codes each kind of questionnaire text change. NotSet is 0 and the others run from 1 to 7, ending
 * with AddNewCode at 7.
 */
#region using

#endregion
namespace Evsano.API.MultiMode
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// An enumeration of questionnaire change action types.
    /// </summary>
    public enum QuestionnaireChangeActionType
    {
        NotSet = 0,
        ChangeCodeLabel = 1,
        ChangeShortLabel,
        ChangeLongLabel,
        ChangeMessage,
        ChangeScreenText,
        ChangeErrorMessageText,
        AddNewCode
    }
}
