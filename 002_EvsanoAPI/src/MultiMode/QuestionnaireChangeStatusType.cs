/*
 * Codes a questionnaire change's state as Pending 0, Done 1, Rejected 2 or Error 3.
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
    /// An enumeration of QuestionnaireChange Status.
    /// </summary>
    public enum QuestionnaireChangeStatusType
    {
        /// <summary>
        /// Being 0, Pending is what an unset value reads as.
        /// </summary>
        Pending = 0,
        Done,
        Rejected,
        Error
    }
}
