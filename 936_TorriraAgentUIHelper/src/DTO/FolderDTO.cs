/*
 * Carries one folder's parent link, name, status, audit stamps, edit and delete permissions, and
 * its type and module fields; Name is marked required for data-annotation validation.
 */
using System;
using Torrira.Agent.UIHelper.DTO;

namespace Torrira.Agent.UIHelper.DTO
{
    public class FolderDTO
    {
        public int Id { get; set; }
        public int? ParentId { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        public string Name { get; set; }
        /// <summary>
        /// The status of the folder: 1 = Normal ; 2 = Open
        /// </summary>
        public int Status { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedOn { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime? ModifiedOn { get; set; }
        public bool CanBeModified { get; set; }
        public bool CanBeDeleted { get; set; }

        public int FolderType { get; set; }
        /// <summary>
        /// Casts the stored integer to FolderTypes with no range check, so a number with no named
        /// member still yields an enum value.
        /// </summary>
        public FolderTypes FolderTypeEnum { get { return (FolderTypes)FolderType; } }

        public int ProntoModuleType { get; set; }
        public string ProntoDialerType { get; set; }
    }
}
