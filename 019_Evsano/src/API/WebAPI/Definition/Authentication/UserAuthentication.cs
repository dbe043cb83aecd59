using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition.Authentication
{
    /// <summary>
    /// User authentication
    /// </summary>
    [DataContract()]
    public class UserAuthentication
    {
        /// <summary>
        /// Username
        /// </summary>
        [DataMember(IsRequired = true)]
        [Description("Username")]
        [Required]
        public string Username { get; set; }

        /// <summary>
        /// Password
        /// </summary>
        [DataMember(IsRequired = true)]
        [Description("Password")]
        [Required]
        public string Password { get; set; }

        /// <summary>
        /// New Password
        /// </summary>
        [Description("New password")]
        public string NewPassword { get; set; }
    }
}
