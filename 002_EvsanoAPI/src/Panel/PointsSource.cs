#region using
#endregion

namespace Evsano.API.Panel
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// Byte-backed sources numbered from 0; API is 4.
    /// </summary>
    public enum PointsSource : byte
    {
        SurveyCompletion,
        RewardAction,
        CommandCenterProject,
        UserEdit,
        /// <summary>
        /// Credits or debits done from API
        /// </summary>
        API
    }
}
