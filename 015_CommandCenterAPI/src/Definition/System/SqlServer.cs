using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.System
{
    /// <summary>
    /// Contains a dataserver.
    /// </summary>
    [DataContract]
    public class SqlServer : Server
    {
        /// <summary>
        /// Gets or sets the system database name
        /// </summary>
        [DataMember]
        public string SystemDatabaseName { get; set; }

        /// <summary>
        /// Gets or sets the named instance
        /// </summary>
        [DataMember]
        public string NamedInstance { get; set; }

        /// <summary>
        /// Gets or sets the server host name
        /// </summary>
        [DataMember]
        public string ServerHostName { get; set; }

        /// <summary>
        /// Gets or sets the server port number
        /// </summary>
        [DataMember]
        public string PortNumber { get; set; }

        /// <summary>
        /// Gets or sets the user name
        /// </summary>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the password
        /// </summary>
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets a Boolean indicating if windows authentication is enabled
        /// </summary>
        [DataMember]
        public bool IsWindowsAuthentication { get; set; }

        /// <summary>
        /// Gets or sets the number of associated projects
        /// </summary>
        [DataMember]
        public int? AssociatedProjectCount { get; set; }
    }
}
