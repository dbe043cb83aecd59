/*
 * Entity for one version record: a version string of up to 100 characters, an optional upgrade
 * date and an optional comment of up to 255 characters, checked through data-annotation
 * attributes.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Torrira.Notifications.Data.Entities
{
    /// <summary>
    /// Version Info
    /// </summary>
    public class TorriraDbVersion
    {
        public TorriraDbVersion()
        {
        }

        [Required]
        public int VersionId { get; set; } // versionid (Primary key)

        [Required(AllowEmptyStrings = true)]
        [MaxLength(100)]
        [StringLength(100)]
        public string Version { get; set; } // version (length: 100)

        /// <summary>
        /// Nullable, so a version row can be stored before any upgrade date is known.
        /// </summary>
        [DataType(DataType.DateTime)]
        public DateTime? UpgradeDate { get; set; } // upgradedate

        [MaxLength(255)]
        [StringLength(255)]
        public string Comment { get; set; } // comment (length: 255)
    }

}
