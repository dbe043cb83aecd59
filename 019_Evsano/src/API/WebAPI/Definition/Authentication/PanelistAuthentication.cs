using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition.Authentication
{
    /// <summary>
    /// Panelist authentication
    /// </summary>
    [DataContract()]
    public class PanelistAuthentication
    {
        /// <summary>
        /// Panelist username
        /// </summary>
        [DataMember(IsRequired = true)]
        [Description("Panelist Username")]
        [Required]
        public string Username { get; set; }

        /// <summary>
        /// Panelist password
        /// </summary>
        [DataMember()]
        [Description("Panelist password")]
        public string Password { get; set; }

        /// <summary>
        /// Client ID
        /// </summary>
        [DataMember(IsRequired = true)]
        [Description("Client of the panelist")]
        [Required]
        [Range(1, int.MaxValue)]
        public int ClientId { get; set; }

        /// <summary>
        /// Panel ID
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Range(1, int.MaxValue)]
        [Description("Panel of the panelist")]
        public int PanelId { get; set; }
    }
}
