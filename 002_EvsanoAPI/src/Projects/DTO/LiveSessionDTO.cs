/*
 * Data contract for one live session of a user on a project module: ids for the project, module,
 * user and servers involved, monitoring connection details, and the current interview's state and
 * progress. Every member is a plain auto-property with no derived values or validation.
 */
using System;
using System.Runtime.Serialization;


namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class LiveSessionDTO
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string ServiceId { get; set; }

        [DataMember]
        public int ModuleId { get; set; }

        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public string ProjectName { get; set; }

        [DataMember]
        public int UserId { get; set; }

        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Type is a raw int with no enum projection in this class.
        /// </summary>
        [DataMember]
        public int Type { get; set; }


        #region Monitoring Info

        [DataMember]
        public string MonitoringUrl { get; set; }

        [DataMember]
        public string MonitoringIp { get; set; }

        /// <summary>
        /// The port is held as a string, like the address fields beside it, so no numeric range is
        /// enforced here.
        /// </summary>
        [DataMember]
        public string MonitoringPort { get; set; }

        [DataMember]
        public string InterviewerName { get; set; }

        #endregion


        [DataMember]
        public int ProntoProjectId { get; set; }

        [DataMember]
        public DateTime CreatedOn { get; set; }

        [DataMember]
        public bool InInterview { get; set; }

        /// <summary>
        /// Nullable so a session can carry no start time; nothing in this class links it to
        /// InInterview, so callers set both.
        /// </summary>
        [DataMember]
        public DateTime? InterviewStartedOn { get; set; }

        [DataMember]
        public int InterviewProgress { get; set; }

        [DataMember]
        public int CurrentQuestion { get; set; }

        [DataMember]
        public string CurrentQuestionName { get; set; }

        [DataMember]
        public string CurrentRecord { get; set; }

        [DataMember]
        public int GroupId { get; set; }

        [DataMember]
        public int MSIStation { get; set; }

        [DataMember]
        public int IntWebServerId { get; set; }

        [DataMember]
        public int ProntoServerId { get; set; }

        [DataMember]
        public int WorkstationId { get; set; }

        [DataMember]
        public bool MonitoringActive { get; set; }

        [DataMember]
        public string SessionInfo { get; set; }

        [DataMember]
        public bool NavigatorUrlActive { get; set; }

        [DataMember]
        public string TelephonyProviderType { get; set; }

    }
}
