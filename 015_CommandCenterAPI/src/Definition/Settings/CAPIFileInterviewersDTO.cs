using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Settings
{
    /// <summary>
    /// Contains information to send a CAPI file to interviewers
    /// </summary>
    [DataContract]
    public class CAPIFileInterviewersDTO
    {
        /// <summary>
        /// Gets or sets the file id
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets list of interviewer Ids
        /// </summary>
        [DataMember]
        public IEnumerable<int> InterviewerIds { get; set; }
    }
}
