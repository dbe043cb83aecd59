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
    /// An enumeration of sample assignment modes.
    /// </summary>
    public enum SampleAssignmentModeType
    {
        /// <summary>
        /// Numbering starts at 1, so 0 is not a valid mode.
        /// </summary>
        Group = 1,
        Role = 2
    }
}
