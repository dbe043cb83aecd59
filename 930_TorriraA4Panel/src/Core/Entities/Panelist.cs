using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
    /// <summary>
    /// Represents a panelist for a respondent survey.
    /// </summary>
    public class Panelist
    {

        #region Attributes specific to this entity

        /// <summary>
        /// Panelist identifier.
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// Gender.
        /// </summary>
        [Required]
        public byte Gender { get; set; }

        /// <summary>
        /// Date of birth.
        /// </summary>
        [DataType(DataType.DateTime)]
        public DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// Language.
        /// </summary>
        [MaxLength(10)]
        [StringLength(10)]
        public string Language { get; set; }

        /// <summary>
        /// User identity anonymized.
        /// </summary>
        [Required]
        public bool IsAnonymized { get; set; }

        /// <summary>
        /// Status.
        /// </summary>
        [Required]
        public byte Status { get; set; }

        /// <summary>
        /// Panelist import resolution status. Determines if the panelist was created/updated/ignored in last panel import.
        /// </summary>
        [Required]
        public byte Resolution { get; set; }

        /// <summary>
        /// Import identifier.
        /// </summary>
        public int? PanelistImportId { get; set; }

        /// <summary>
        /// Import error.
        /// </summary>
        public int? ImportError { get; set; }

        /// <summary>
        /// Panel identifier.
        /// </summary>
        [Required]
        public int PanelId { get; set; }

        /// <summary>
        /// Activation code sent per email.
        /// </summary>
        public String ActivationCode { get; set; }

        /// <summary>
        /// Determines if the panelist's password has expired.
        /// </summary>
        [Required]
        public bool HasExpiredPassword { get; set; }

        /// <summary>
        /// Current balance of points the panelist has.
        /// </summary>
        [Required]
        public int Points { get; set; }

        /// <summary>
        /// Time zone identifier as text, with no length limit, unlike the other contact fields.
        /// </summary>
        public string TimeZone { get; set; }

        /// <summary>
        /// Date (UTC) when the panelist entity has been sent for the last time to SQL Server for storage.
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime ModifiedOn { get; set; }

        /// <summary>
        /// Date (UTC).
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// Date when the panelist confirmed his email address.
        /// </summary>
        [DataType(DataType.DateTime)]
        public DateTime? ConfirmedOn { get; set; }

        /// <summary>
        /// User who last modified the panelist.
        /// </summary>
        [Required]
        public int ModifiedBy { get; set; }

        /// <summary>
        /// Phone.
        /// </summary>
        [MaxLength(32)]
        [StringLength(32)]
        public string Phone { get; set; }

        /// <summary>
        /// Email.
        /// </summary>
        [MaxLength(128)]
        [StringLength(128)]
        public string Email { get; set; }

        /// <summary>
        /// User name.
        /// </summary>
        [MaxLength(128)]
        [StringLength(128)]
        public string UserName { get; set; }

        /// <summary>
        /// First name.
        /// </summary>
        [MaxLength(128)]
        [StringLength(128)]
        public string FirstName { get; set; }

        /// <summary>
        /// Last name.
        /// </summary>
        [MaxLength(128)]
        [StringLength(128)]
        public string LastName { get; set; }

        /// <summary>
        /// Password salt.
        /// </summary>
        [MaxLength(64)]
        public byte[] Salt { get; set; }

        /// <summary>
        /// Password hash.
        /// </summary>
        [MaxLength(64)]
        public byte[] PasswordHash { get; set; }

        /// <summary>
        /// Navigation properties.
        /// </summary>
        public virtual ICollection<ActivityHistory> ActivityHistories { get; set; }
        /// <summary>
        /// Current custom field values; past and future values live in PanelistVersions.
        /// </summary>
        public virtual ICollection<PanelistAttribute> PanelistAttributes { get; set; }
        public virtual ICollection<PanelistRespondent> PanelistRespondents { get; set; }
        /// <summary>
        /// Survey responses linked to this panelist.
        /// </summary>
        public virtual ICollection<PanelistSurveyRespons> PanelistSurveyRespons { get; set; }
        public virtual ICollection<PanelistVersion> PanelistVersions { get; set; }
        /// <summary>
        /// Point changes; Points holds the current balance.
        /// </summary>
        public virtual ICollection<PointsTransaction> PointsTransactions { get; set; }
        /// <summary>
        /// Owning panel, matched through PanelId.
        /// </summary>
        public virtual Panel Panel { get; set; }
        /// <summary>
        /// Last import that touched this panelist; null when PanelistImportId is null.
        /// </summary>
        public virtual PanelistImport PanelistImport { get; set; }


        #endregion

        #region Ids

        /// <summary>
        /// Groups.
        /// </summary>
        public virtual ICollection<Group> Groups { get; set; }
        /// <summary>
        /// Samples.
        /// </summary>
        public virtual ICollection<Sample> Samples { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of <see cref="Panelist"/>.
        /// </summary>
        public Panelist()
        {
            // A new panelist starts with a valid password and a zero point balance.
            this.HasExpiredPassword = false;
            this.Points = 0;
            // All collections start empty so related rows can be added before saving.
            this.ActivityHistories = new List<ActivityHistory>();
            this.PanelistAttributes = new List<PanelistAttribute>();
            this.PanelistRespondents = new List<PanelistRespondent>();
            this.PanelistSurveyRespons = new List<PanelistSurveyRespons>();
            this.PanelistVersions = new List<PanelistVersion>();
            this.PointsTransactions = new List<PointsTransaction>();
            this.Groups = new List<Group>();
            this.Samples = new List<Sample>();
        }
    }
}
