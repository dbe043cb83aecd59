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
    /// Selects a Pronto Module Type (which will be used to create the appropriate DialerSettings object).
    /// </summary>
    public enum ProntoModuleType
    {
        /// <summary>
        /// Unspecified project type.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Selects PredictiveDialerSettings.
        /// </summary>
        Predictive = 1,

        /// <summary>
        /// Selects NonPredictiveDialerSettings.
        /// </summary>
        NonPredictive = 2,

        /// <summary>
        /// Selects PreviewDialerSettings.
        /// </summary>
        Preview = 3,

        /// <summary>
        /// Denotes IVR auto, possibly with submode so caller can contact live operator. VoiceServer.Vbc.dll
        /// </summary>
        IVR = 6,

        /// <summary>
        /// Denotes IVR manual outbound. VoiceServer.Vbc.dll
        /// </summary>
        IVRMMOutbound = 11,

        /// <summary>
        /// Denotes IVR inbound. VoiceServer.Vbc.dll
        /// </summary>
        IVRMMInbound = 12,

        /// <summary>
        /// Hybrid mode that combines both dialer and IVR mode. NOT SUPPORTED AT THIS TIME (use instead of type = IVR with a submode.
        /// </summary>
        Hybrid = 14,

        /// <summary>
        /// ACD cases.
        /// </summary>
        ACD = 99,

        /// <summary>
        /// Only Manual and List Cleanings are applicable/possible in this mode
        /// </summary>
        ListCleaning = 16,

        /// <summary>
        /// Values are explicit and out of order; keep each number fixed, since stored ints map by
        /// value.
        /// </summary>
        Blend = 7,
        Expert = 4,

        /// <summary>
        /// Monitoring module.
        /// </summary>
        Monitoring = 8,

        /// <summary>
        /// RemoteAgent is 5 and RemoteAgentOutbound is 13.
        /// </summary>
        RemoteAgent = 5,
        RemoteAgentOutbound = 13,

        /// <summary>
        /// Manual mode such as in CATI Manual project or Pronto Manual project.
        /// </summary>
        Manual = 15,

    }
}
