/*
 * Request to recode open-end answers. It nests an OpenEndParams selection, the recode and search
 * types, and the old and new codes. It also names the answers to change: either all filtered ones,
 * or a chosen set given both as a Hashtable and as a list of case and mention pairs. Two read-only
 * properties turn the flag and the enum into text.
 */
using System.Runtime.Serialization;

using CommandCenter.API.Enums;

using System.Collections;
using System.Collections.Generic;

namespace CommandCenter.API.Definition.OpenEnd
{
    [DataContract]
    public class OpenEndRecode
    {
        [DataMember]
        public OpenEndParams OpenEndParams { get; set; }
        [DataMember]
        public RecodeType RecodeType { get; set; }
        [DataMember]
        public SearchInType SearchInType { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string NewCode { get; set; }
        [DataMember]
        public bool ApplyToAllFilteredAnswers { get; set; }
        [DataMember]
        public Hashtable SelectedRespondentAndMentions { get; set; }

        /// <summary>
        /// This comes from ApplyToAllFilteredAnswers, where true gives "All" and false gives
        /// "Selection". It has no DataMember, so data-contract serialization leaves it out.
        /// </summary>
        public string ApplyToType
        {
            get
            {
                if (ApplyToAllFilteredAnswers)
                    return "All";
                return "Selection";
            }
        }

        /// <summary>
        /// Only SearchInType.OpenEnd maps to "OpenEnd", and every other enum value falls through to
        /// "Mention". This is also not a DataMember.
        /// </summary>
        public string SearchIn 
        {
            get
            {
                if (this.SearchInType == SearchInType.OpenEnd)
                    return "OpenEnd";
                else
                    return "Mention";
            }
            
        }
        /// <summary>
        /// To DataMember: https://social.msdn.microsoft.com/Forums/en-US/af06bd28-8d87-466f-ad16-f9605ffcb87f/deserialize-to-a-hashtable-using-datacontractjsondeserializer?forum=netfxbcl
        /// </summary>
        [DataMember]
        public List<RespondentCaseDTO> RespondentAndMentions { get; set; }
    }

    /// <summary>
    /// One selected answer, pairing the respondent case id with its mention number.
    /// </summary>
    [DataContract]
    public class RespondentCaseDTO
    {
        [DataMember]
        public string CaseId { get; set; }
        [DataMember]
        public int Mention { get; set; }
    }
}
