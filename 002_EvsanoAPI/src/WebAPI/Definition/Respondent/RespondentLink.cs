/*
 * Links a respondent's internal id to the id it carries in an external source, serialized as a
 * data contract.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition.Respondent
{
    [DataContract]
    public class RespondentLink
    {
        [DataMember]
        [Description("Unique identifier of the respondent")]
        public int Id { get; set; }

        [DataMember]
        [Description("Id of the respondent coming from an external source")]
        public string ExternalId { get; set; }
    }
}
