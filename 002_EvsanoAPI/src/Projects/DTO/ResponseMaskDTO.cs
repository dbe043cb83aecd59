/*
 * Holds a response mask string together with lower and upper bounds, both kept as strings rather
 * than numbers.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ResponseMaskDTO
    {
        #region Properties

        [DataMember]
        public string Mask { get; set; }

        [DataMember]
        public string LowerBound { get; set; }

        [DataMember]
        public string UpperBound { get; set; }

        #endregion
    }
}
