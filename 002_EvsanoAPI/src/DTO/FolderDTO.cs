/*
 * Carries a folder record with its name, status, type, audit fields, permissions and four access
 * flags. Status and FolderType are stored as ints, and two read-only properties cast them to the
 * SurveyStatus and FolderTypes enums.
 */
using System.ComponentModel.DataAnnotations;
using Evsano.API.Enums;
using Evsano.Resources;
using System;

namespace Evsano.API.DTO
{
    public class FolderDTO
    {
        public int Id { get; set; }
        public int ParentId { get; set; }

        /// <summary>
        /// The name must be one or more letters, digits, whitespace, dots or underscores, so "Q1_2
        /// data" passes and "a-b" fails.
        /// </summary>
        [RegularExpression(@"^[A-Za-z\d\s\._]+$", ErrorMessageResourceName = "InvalidName", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Required]
        public string Name { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// The cast goes through byte first, so in the default unchecked context a Status of 256
        /// turns into 0.
        /// </summary>
        public SurveyStatus StatusEnum => (SurveyStatus)(byte)Status;
        public string CreatedBy { get; set; }
        public DateTime? CreatedOn { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime? ModifiedOn { get; set; }
        public int FolderType { get; set; }
        public FolderTypes FolderTypeEnum => (FolderTypes)FolderType;
        public MultiModeObjectPermissionsDTO Permissions { get; set; }
        public bool CanBeRead { get; set; }
        public bool CanBeCreated { get; set; }
        public bool CanBeModified { get; set; }
        public bool CanBeDeleted { get; set; }
    }
}
