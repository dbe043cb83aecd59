/*
 * Maps a partner's user link from JSON: the user, ownership, partner and external id and name.
 */
using System.Runtime.Serialization;

namespace Evsano.API.DTO
{
    [DataContract]
    public class PartnerUserAssociation
    {
        /// <summary>
        /// UserId is bound to the JSON field "user".
        /// </summary>
        [DataMember(Name = "user")]
        public string UserId { get; set; }

        [DataMember(Name = "owned")]
        public bool Owned { get; set; }

        [DataMember(Name = "object")]
        public string ObjectType { get; set; }

        [DataMember(Name = "partner")]
        public string Partner { get; set; }

        /// <summary>
        /// The property names ExernalId and ExernalName are spelled this way in code, but they bind
        /// to "externalId" and "externalName".
        /// </summary>
        [DataMember(Name = "externalId")]
        public string ExernalId { get; set; }

        [DataMember(Name = "externalName")]
        public string ExernalName { get; set; }
    }
}
