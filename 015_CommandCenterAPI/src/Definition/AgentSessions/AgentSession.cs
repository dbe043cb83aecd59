using System;
using System.Runtime.Serialization;


namespace CommandCenter.API.Definition.AgentSessions
{
    /// <summary>
    /// Serialized record of one agent login to a project; a null LogoutDateTime marks a session
    /// that has not ended.
    /// </summary>
    [DataContract]
    public class AgentSession
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int UserId { get; set; }

        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public DateTime LoginDateTime { get; set; }

        /// <summary>
        /// Null until the agent logs out, so open sessions can be found by this being empty.
        /// </summary>
        [DataMember]
        public DateTime? LogoutDateTime { get; set; }

        [DataMember]
        public int ServerId { get; set; }

        /// <summary>
        /// Nullable because a session may have no telephony server attached.
        /// </summary>
        [DataMember]
        public int? TelephonyServerId { get; set; }

        [DataMember]
        public string AgentPhoneNumber { get; set; }

        [DataMember]
        public string ExtensionType { get; set; }

        /// <summary>
        /// This is not mapped with any field from AGENT_SESSIONS table
        /// a. Command center was using TestMode agent sessions to show which surveys the TestMode 
        ///     user is connected to, in the current user SessionPlot
        /// b. TestMode agent session was required before the station is launched in TestMode
        /// </summary>
        [DataMember]
        public bool? TestMode { get; set; }

    }
}
