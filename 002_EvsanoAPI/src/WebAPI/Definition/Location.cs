/*
 * Geographic position of a respondent as nullable decimal longitude and latitude, serialized as a
 * data contract and used by Respondent.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition
{
    [DataContract]
    public class Location
    {
        [DataMember]
        [Description("The name to give to the importation.")]
        public decimal? Longitude { get; set; }

        [DataMember]
        [Description("The name to give to the importation.")]
        public decimal? Latitude { get; set; }
    }
}
