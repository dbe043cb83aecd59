/*
 * Entity for one row of upgrade history: an integer upgrade number, the date it was applied and an
 * optional comment, each checked through data-annotation attributes.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Torrira.Notifications.Data.Entities
{
    /// <summary>
    /// Upgrade History
    /// </summary>
    public class TorriraDbUpgrade
    {
        public TorriraDbUpgrade()
        {
        }

        [Required]
        public int UpgradeId { get; set; } // upgradeid (Primary key)

        [Required]
        public int UpgradeNumber { get; set; } // upgradenumber

        [Required]
        [DataType(DataType.DateTime)]
        public DateTime UpgradeDate { get; set; } // upgradedate

        /// <summary>
        /// Has no Required attribute, so a null comment passes validation, while MaxLength and
        /// StringLength both cap a given comment at 255 characters.
        /// </summary>
        [MaxLength(255)]
        [StringLength(255)]
        public string UpgradeComment { get; set; } // upgradecomment (length: 255)
    }

}
