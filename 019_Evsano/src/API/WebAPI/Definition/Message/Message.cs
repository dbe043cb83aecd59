using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition.Message
{
    /// <summary>
    /// Message
    /// </summary>
    [DataContract()]
    public class Message
    {
        /// <summary>
        /// Ids of the recipients
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Ids of the recipients")]
        public IEnumerable<int> RecipientIds { get; set; }

        /// <summary>
        /// Body of the message
        /// </summary>
        [DataMember(IsRequired = true)]
        [Description("Body of the message")]
        public string Body { get; set; }
    }
}
