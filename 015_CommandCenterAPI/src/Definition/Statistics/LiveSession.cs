using System;
using System.Runtime.Serialization;
using CommandCenter.API.Attributes;

namespace CommandCenter.API.Definition.Statistics
{
    /// <summary>
    /// Information on a live session
    /// </summary>
    [DataContract]
    public class LiveSession
    {
        /// <summary>
        /// Gets or sets the live session id 
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the service Id
        /// </summary>
        [DataMember]
        public string ServiceId { get; set; }

        /// <summary>
        /// Gets or sets the module Id
        /// </summary>
        [DataMember]
        public int ModuleId { get; set; }

        /// <summary>
        /// Gets or sets the project Id
        /// </summary>
        [DataMember]
        public int ProjectId { get; set; }

        /// <summary>
        /// Gets or sets the project name
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public string ProjectName { get; set; }

        /// <summary>
        /// Gets or sets the user Id
        /// </summary>
        [DataMember]
        public int UserId { get; set; }

        /// <summary>
        /// Gets or sets the user name
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the type of live session
        /// </summary>
        [DataMember]
        public int Type { get; set; }

        /// <summary>
        /// Gets or sets the monitoring URL
        /// </summary>
        [DataMember]
        public string MonitoringUrl { get; set; }

        /// <summary>
        /// Gets or sets the monitoring IP address
        /// </summary>
        [DataMember]
        public string MonitoringIp { get; set; }

        /// <summary>
        /// Gets or sets the monitoring port
        /// </summary>
        [DataMember]
        public string MonitoringPort { get; set; }

        /// <summary>
        /// Gets or sets the interviewer name
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public string InterviewerName { get; set; }

        /// <summary>
        /// Gets or sets the Pronto project Id
        /// </summary>
        [DataMember]
        public int ProntoProjectId { get; set; }

        /// <summary>
        /// Gets or sets the datetime this session was created
        /// </summary>
        [DataMember]
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// Gets or sets a Boolean indicating if interviewer is active
        /// </summary>
        [DataMember]
        public bool InInterview { get; set; }

        /// <summary>
        /// Gets or sets the datetime the interviewer started an interview
        /// </summary>
        [DataMember]
        public DateTime? InterviewStartedOn { get; set; }

        /// <summary>
        /// Gets or sets the value indicating interview progress
        /// </summary>
        [DataMember]
        public int InterviewProgress { get; set; }

        /// <summary>
        /// Gets or sets the interviewer question
        /// </summary>
        [DataMember]
        public int CurrentQuestion { get; set; }

        /// <summary>
        /// Gets or sets the interviewer question name
        /// </summary>
        [DataMember]
        public string CurrentQuestionName { get; set; }

        /// <summary>
        /// Gets or sets the interviewer record
        /// </summary>
        [DataMember]
        public string CurrentRecord { get; set; }

        /// <summary>
        /// Gets or sets the group id
        /// </summary>
        [DataMember]
        public int GroupId { get; set; }

        /// <summary>
        /// Gets or sets the MSI station
        /// </summary>
        [DataMember]
        public int MSIStation { get; set; }

        /// <summary>
        /// Gets or sets the interview web server Id
        /// </summary>
        [DataMember]
        public int IntWebServerId { get; set; }

        /// <summary>
        /// Gets or sets the pronto server Id
        /// </summary>
        [DataMember]
        public int ProntoServerId { get; set; }

        /// <summary>
        /// Gets or sets the workstation Id
        /// </summary>
        [DataMember]
        public int WorkstationId { get; set; }

        /// <summary>
        /// Gets or sets a Boolean indicating if monitoring is active
        /// </summary>
        [DataMember]
        public bool MonitoringActive { get; set; }

        /// <summary>
        /// Gets or sets additional session infos
        /// </summary>
        [DataMember]
        public string SessionInfo { get; set; }

        /// <summary>
        /// Gets or sets a Boolean indicating if the navigator URL is active
        /// </summary>
        [DataMember]
        public bool NavigatorUrlActive { get; set; }

        /// <summary>
        /// Gets or sets the telephony provider type
        /// </summary>
        [DataMember]
        public string TelephonyProviderType { get; set; }
    }
}
