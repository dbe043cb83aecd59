/*
 * Links a respondent to a stratum of one quota, together with an increment value.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Respondents
{
    [DataContract]
    public class Stratum
    {
        [DataMember]
        public string RespondentId { get; set; }

        [DataMember]
        public int RespondentStratum { get; set; }

        [DataMember]
        public int QuotaId { get; set; }

        [DataMember]
        public int IncrementValue { get; set; }
    }
}
