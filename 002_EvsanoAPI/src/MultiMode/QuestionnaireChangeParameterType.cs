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
    /// An enumeration of questionnaire change parameter types.
    /// </summary>
    public enum QuestionnaireChangeParameterType
    {
        /// <summary>
        /// Parameters are numbered from 0 in order; reordering them changes the stored meaning.
        /// </summary>
        Id = 0,
        Label,
        Message,
        Language
    }
}
