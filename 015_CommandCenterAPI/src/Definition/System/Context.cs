using System.Runtime.Serialization;
using CommandCenter.API.Attributes;

namespace CommandCenter.API.Definition.System
{
    /// <summary>
    /// Represents the context entity
    /// </summary>
	[DataContract]
    public class Context
    {
        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the minimum password length
        /// </summary>
        [DataMember]
        public int MinPasswordLength { get; set; }

        /// <summary>
        /// Gets or sets the password 'Include digits and letters' flag
        /// </summary>
        [DataMember]
        public bool PwdDigitsAndLetters { get; set; }

        /// <summary>
        /// Gets or sets the password 'Include upper and lower letters' flag
        /// </summary>
        [DataMember]
        public bool UpperAndLowerCase { get; set; }

        /// <summary>
        /// Gets or sets the 'Change pasword after creation' flag
        /// </summary>
        [DataMember]
        public bool ChangePwdAfterCreation { get; set; }

        /// <summary>
        /// Gets or sets the life length of a password
        /// </summary>
        [DataMember]
        public int PwdLifeLength { get; set; }

        /// <summary>
        /// Gets or sets the context domain name
        /// </summary>
        [DataMember]
        public string Domain { get; set; }

        /// <summary>
        /// Gets or sets the SAML enabled flag
        /// </summary>
        [DataMember]
        public bool SAMLEnabled { get; set; }

        /// <summary>
        /// Gets or sets the contexts maximum amount of invalid password attempts.
        /// </summary>
        [DataMember]
        public int? MaxLoginAttempts { get; set; }

        /// <summary>
        /// Gets or sets the contexts locked out period in minutes.
        /// </summary>
        [DataMember]
        public int? LockedOutPeriod { get; set; }
    }
}
