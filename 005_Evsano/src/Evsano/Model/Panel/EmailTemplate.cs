using System;
using System.ComponentModel.DataAnnotations;

namespace Evsano.Model.Panel
{
    /// <summary>
    /// Represents an email template in different languages that can be used by email invitations.
    /// </summary>
    public class EmailTemplate
    {

        #region Attributes specific to this entity

        /// <summary>
        /// Email template identifier.
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// Panel identifier.
        /// </summary>
        [Required]
        public int PanelId { get; set; }

        /// <summary>
        /// Template Id of the email template.
        /// </summary>
        [Required]
        public int TemplateId { get; set; }

        /// <summary>
        /// Is default template (can't be deleted).
        /// </summary>
        [Required]
        public bool Default { get; set; }

        /// <summary>
        /// Template type.
        /// </summary>
        [Required]
        public byte Type { get; set; }

        /// <summary>
        /// Language.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string Language { get; set; }

        /// <summary>
        /// Date when the email template was created (UTC).
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// User who created.
        /// </summary>
        [Required]
        public int CreatedBy { get; set; }

        /// <summary>
        /// Date when the email template was last modified (UTC).
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime ModifiedOn { get; set; }

        /// <summary>
        /// User who last modified the email template.
        /// </summary>
        [Required]
        public int ModifiedBy { get; set; }

        /// <summary>
        /// Email from address.
        /// </summary>
        [MaxLength(255)]
        [StringLength(255)]
        public string FromEmail { get; set; }

        /// <summary>
        /// Email from display name.
        /// </summary>
        [MaxLength(255)]
        [StringLength(255)]
        public string FromDisplayName { get; set; }

        /// <summary>
        /// Navigation properties.
        /// </summary>
        public virtual Panel Panel { get; set; }


        #endregion

        /// <summary>
        /// Initializes a new instance of <see cref="EmailTemplate"/>.
        /// </summary>
        public EmailTemplate()
        {
            // New templates are deletable unless marked default explicitly.
            this.Default = false;
        }
    }
}
