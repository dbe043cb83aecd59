using System.ComponentModel;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Authentication
{
    /// <summary>
    /// Defines the user authentication
    /// </summary>
    [DataContract]
    public class UserAuthentication
    {
        /// <summary>
        /// Gets or sets the username which is authenticated
        /// </summary>
        [DataMember(IsRequired = true)]
        [Description("Username")]
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the password which is authenticated
        /// </summary>
        [DataMember(IsRequired = true)]
        [Description("password")]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the context
        /// </summary>
        [DataMember(IsRequired = true)]
        [Description("context")]
        public string Context { get; set; }

        /// <summary>
        /// Gets or sets the new password which the user wants to change to
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("new password")]
        public string NewPassword { get; set; }

        /// <summary>
        /// Gets or sets the session time out of our Authentication object
        /// </summary>
        [DataMember(IsRequired = false)]
        public int SessionTimeOut { get; set; }
    }
}
