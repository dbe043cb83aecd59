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
    /// Message type
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// Received message
        /// </summary>
        Received = 0,

        /// <summary>
        /// Sent message
        /// </summary>
        Sent = 1,
    }
}
