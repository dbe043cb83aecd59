/*
 * Request shape naming several respondents by id together with one date and time used as a filter;
 * both are serialized as data members.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition.Respondent
{
    [DataContract]
    public class RespondentBatch
    {
        [DataMember]
        [Description("Unique identifiers of the respondents")]
        public int[] Ids { get; set; }

        [DataMember]
        [Description("Date and time to filter data")]
        public DateTime DateTime { get; set; }
    }
}
