/*
 * Data contracts for a recorded session on a project, naming its interviewer and supervisor, with
 * its status, start and end times, and attached comments and notes, each tagged with an alias.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class RecordedSessionDTO
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public int InterviewerId { get; set; }

        [DataMember]
        public string InterviewerName { get; set; }

        [DataMember]
        public int SupervisorId { get; set; }

        [DataMember]
        public string SupervisorName { get; set; }

        [DataMember]
        public DateTime StartDateTime { get; set; }

        [DataMember]
        public DateTime EndDateTime { get; set; }

        [DataMember]
        public int Status { get; set; }

        /// <summary>
        /// Derived from Status alone, with no setter: Status 1 gives true, and any other value,
        /// such as 0 or 2, gives false.
        /// </summary>
        [DataMember]
        public bool GoalsCompleted
        {
            get
            {
                return this.Status == 1;
            }
        }

        /// <summary>
        /// HasComment and HasQANotes are set independently; they are not computed from the Comments
        /// and Notes collections below.
        /// </summary>
        [DataMember]
        public bool HasComment { get; set; }

        [DataMember]
        public bool HasQANotes { get; set; }

        /// <summary>
        /// Not initialised here, so it is null unless assigned.
        /// </summary>
        [DataMember]
        public IEnumerable<SessionCommentDTO> Comments { get; set; }

        [DataMember]
        public IEnumerable<SessionNoteDTO> Notes { get; set; }
    }

    [DataContract]
    public class SessionCommentDTO
    {
        [DataMember]
        public string Alias { get; set; }

        [DataMember]
        public string Text { get; set; }
    }

    [DataContract]
    public class SessionNoteDTO
    {
        [DataMember]
        public string Alias { get; set; }

        [DataMember]
        public string MessageId { get; set; }

        [DataMember]
        public string Text { get; set; }
    }
}
