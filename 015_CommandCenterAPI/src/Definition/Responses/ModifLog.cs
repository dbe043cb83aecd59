/*
 * Records one change to a response: the question, matrix and mention, the new and old content and
 * open-end text, the source and comment, the user id and time, and the call it belongs to.
 */
using System;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Responses
{
    /// <summary>
    /// This class has the same name as Respondents.ModifLog, so any code that imports both
    /// namespaces must qualify it. Here ModifiedBy is an int user id, whereas the Respondents class
    /// uses a string.
    /// </summary>
    [DataContract]
    public class ModifLog
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string RespondentId { get; set; }

        [DataMember]
        public string Question { get; set; }

        [DataMember]
        public long Matrix { get; set; }

        [DataMember]
        public int Mention { get; set; }

        [DataMember]
        public string Content { get; set; }

        [DataMember]
        public string OldContent { get; set; }

        [DataMember]
        public string OpenEnd { get; set; }

        [DataMember]
        public string OldOpenEnd { get; set; }

        [DataMember]
        public string Source { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public int ModifiedBy { get; set; }

        [DataMember]
        public DateTime Modified { get; set; }

        [DataMember]
        public int CallId { get; set; }
    }
}
