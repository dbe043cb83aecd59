using Evsano.API.Enums;
using System;
using System.Collections.Generic;

namespace Evsano.API.Panel
{
    /// <summary>
    /// Panel version data information
    /// </summary>
    public class PanelistVersionDatasDTO
    {
        ///<summary>
        /// Id of the panelistversion record
        ///</summary>
        public int Id { get; set; }
        ///<summary>
        /// Version number
        ///</summary>
        public int Version { get; set; }
        ///<summary>
        /// Email of the panelist
        ///</summary>
        public string Email { get; set; }
        ///<summary>
        /// Phone of the panelist
        ///</summary>
        public string Phone { get; set; }
        ///<summary>
        /// First name of the panelist
        ///</summary>
        public string FirstName { get; set; }
        ///<summary>
        /// Last Name of the panelist
        ///</summary>
        public string LastName { get; set; }
        ///<summary>
        /// Username or UUID of the panelist
        ///</summary>
        public string UserName { get; set; }
        ///<summary>
        /// Is the panelist anonymized?
        ///</summary>
        public Boolean IsAnonymized { get; set; }
        ///<summary>
        /// Groups the panelist belongs to.
        ///</summary>
        public string Groups { get; set; }
        ///<summary>
        /// Is the panelist active
        ///</summary>
        public Boolean IsActive { get; set; }
        ///<summary>
        /// Status of the registration
        ///</summary>
        public PanelistVersionChange Status { get; set; }
        ///<summary>
        /// Plain text password
        ///</summary>
        public string Password { get; set; }
        ///<summary>
        /// Hash of the password, if the plain text was not provided
        ///</summary>
        public byte[] PasswordHash { get; set; }
        ///<summary>
        /// Gender of the panelist
        ///</summary>
        public Gender Gender { get; set; }
        ///<summary>
        /// Date of birth of the panelist
        ///</summary>
        public DateTime? DateOfBirth { get; set; }
        ///<summary>
        /// Language the panelist speaks
        ///</summary>
        public string Language { get; set; }
        ///<summary>
        /// Which time zone does the panelist live in.
        ///</summary>
        public string TimeZone { get; set; }
        ///<summary>
        /// Custom attributes of the panelist
        ///</summary>
        public IEnumerable<PanelistAttributeDTO> Attributes { get; set; }
    }
}
