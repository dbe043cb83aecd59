#region using
#endregion

namespace Evsano.API.Message
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// Recipient type
    /// </summary>
    public enum RecipientType
    {
        /// <summary>
        /// User recipient type
        /// </summary>
        User = 0,

        /// <summary>
        /// Group recipient type
        /// </summary>
        Group = 1,

        /// <summary>
        /// Project recipient type
        /// </summary>
        Project = 2,

        /// <summary>
        /// Module recipient type
        /// </summary>
        Module = 3,

        /// <summary>
        /// Interviewer recipient type: command center users named directly (new value, which the
        /// portal's CAPI messaging sends to)
        /// </summary>
        Interviewer = 4
    }
}
