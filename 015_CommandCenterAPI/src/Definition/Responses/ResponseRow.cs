/*
 * Holds one row of a respondent's answer to a question, with the row as a string, the content and
 * the open-end text.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Responses
{
    [DataContract]
    public class ResponseRow
    {
        [DataMember]
        public string RespondentId { get; set; }

        [DataMember]
        public string Question { get; set; }

        [DataMember]
        public string Row { get; set; }

        /// <summary>
        /// Mention is nullable, so a row can leave it unset instead of defaulting to zero.
        /// </summary>
        [DataMember]
        public int? Mention { get; set; }

        [DataMember]
        public string Content { get; set; }

        [DataMember]
        public string OpenEnd { get; set; }
    }
}
