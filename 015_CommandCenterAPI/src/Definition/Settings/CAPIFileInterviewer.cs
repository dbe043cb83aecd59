using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Settings
{
    /// <summary>
    /// Contains CAPI fie interviewers
    /// </summary>
    [DataContract]
    public class CAPIFileInterviewer
    {
        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the interviewer Id
        /// </summary>
        [DataMember]
        public int InterviewerId { get; set; }

        /// <summary>
        /// Gets or sets the date sent
        /// </summary>
        [DataMember]
        public string DateSent { get; set; }
    }
}
