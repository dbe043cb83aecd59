using System;
using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
    /// <summary>
    /// Holds the last synchronized change tracking version; Reset forces a full re-synchronization
    /// instead of an incremental one.
    /// </summary>
    public class ChangeTrackingVersion
    {

        #region Attributes specific to this entity

        /// <summary>
        /// Version.
        /// </summary>
        [Required]
        public long Version { get; set; }

        /// <summary>
        /// If reset is true, it indicates that a re-synchronization is required.
        /// It can be set by the user or the system when some important data needs to be re-synched.
        /// </summary>
        [Required]
        public bool Reset { get; set; }

        /// <summary>
        /// Datetime.
        /// </summary>
        [DataType(DataType.DateTime)]
        public DateTime? Updated { get; set; }

        /// <summary>
        /// Error message that was thrown by the db operation.
        /// </summary>
        public string ErrorMessage { get; set; }  

        #endregion

        /// <summary>
        /// Initializes a new instance of <see cref="ChangeTrackingVersion"/>.
        /// </summary>
        public ChangeTrackingVersion()
        {
           // A new record starts without requesting re-synchronization.
           Reset = false;  
        }
    }
}
