using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CommandCenter.API.Attributes;

namespace CommandCenter.API.Definition.Statistics
{
    /// <summary>
    /// Summary information on a recorded session
    /// </summary>
    [DataContract]
    public class RecordedSession
    {
        /// <summary>
        /// Gets or sets the recorded session Id
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the project Id
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public int ProjectId { get; set; }

        /// <summary>
        /// Gets or sets the interviewer Id
        /// </summary>
        [DataMember]
        public int InterviewerId { get; set; }

        /// <summary>
        /// Gets or sets the interviewer name
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public string InterviewerName { get; set; }

        /// <summary>
        /// Gets or sets the supervisor Id
        /// </summary>
        [DataMember]
        public int SupervisorId { get; set; }

        /// <summary>
        /// Gets or sets the supervisor name
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public string SupervisorName { get; set; }

        /// <summary>
        /// Gets or sets the start DateTime
        /// </summary>
        [DataMember]
        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// Gets or sets the end DateTime
        /// </summary>
        [DataMember]
        public DateTime EndDateTime { get; set; }

        /// <summary>
        /// Gets or sets the session status
        /// </summary>
        [DataMember]
        public int Status { get; set; }

        /// <summary>
        /// Gets or sets a Boolean indicating if session includes a comment
        /// </summary>
        [DataMember]
        public bool HasComment { get; set; }

        /// <summary>
        /// Gets or sets a Boolean indicating if session includes QA notes
        /// </summary>
        [DataMember]
        public bool HasQANotes { get; set; }

        /// <summary>
        /// Gets or sets the session comments
        /// </summary>
        [DataMember]
        public IEnumerable<SessionComment> Comments { get; set; }

        /// <summary>
        /// Gets or sets the session notes
        /// </summary>
        [DataMember]
        public IEnumerable<SessionNote> Notes { get; set; }
    }

    /// <summary>
    /// Detailed information for a comment attached to a recorded session
    /// </summary>
    [DataContract]
    public class SessionComment
    {
        /// <summary>
        /// Gets or sets the owner's name of the comment
        /// </summary>
        [DataMember]
        public string Alias { get; set; }

        /// <summary>
        /// Gets or sets the text of the comment
        /// </summary>
        [DataMember]
        public string Text { get; set; }
    }

    /// <summary>
    /// Detailed information for a note attached to a recorded session
    /// </summary>
    [DataContract]
    public class SessionNote
    {
        /// <summary>
        /// Gets or sets the owner's name of the comment
        /// </summary>
        [DataMember]
        public string Alias { get; set; }

        /// <summary>
        /// Gets or sets the message Id of the note
        /// </summary>
        [DataMember]
        public string MessageId { get; set; }

        /// <summary>
        /// Gets or sets the text of the note
        /// </summary>
        [DataMember]
        public string Text { get; set; }
    }
}
