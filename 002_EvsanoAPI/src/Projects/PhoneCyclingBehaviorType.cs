namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// Describes how to handle PhoneCyclingBehavior.
    /// </summary>
    /// <remarks>
    /// Maps to DL030.PhoneCyclingBehavior
    /// </remarks>
    public enum PhoneCyclingBehaviorType
    {
        /// <summary>
        /// FollowPattern is 0, the default.
        /// </summary>
        FollowPattern = 0,
        ForceCycle,
        BlockCycle
    }
}
