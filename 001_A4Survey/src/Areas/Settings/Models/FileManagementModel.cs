using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace A4Survey.Areas.Settings.Models
{
    /// <summary>
    /// File Management Model
    /// </summary>
    public class FileManagementUploadModel
    {
        /// <summary>
        /// Target Path
        /// </summary>
        [Required]
        public string TargetPath { get; set; }
        /// <summary>
        /// Location Display
        /// </summary>
        public string LocationDisplay { get; set; }
        /// <summary>
        /// Url
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// File Full Location
        /// </summary>
        public string FileFullLocation { get; set; }
        /// <summary>
        /// File Upload Model
        /// </summary>
        [Required]
        public HttpPostedFileBase FileBase { get; set; }
    }

    /// <summary>
    /// File Management Settings Model
    /// </summary>
    public class FileManagementSettingsModel
    {
        /// <summary>
        /// Delete File After Synch
        /// </summary>
        public bool DeleteFileAfterSynch { get; set; }
        /// <summary>
        /// Retrieve Files
        /// </summary>
        public string RetrieveFiles { get; set; }
        /// <summary>
        /// Before Synch
        /// </summary>
        public string BeforeSynch { get; set; }
        /// <summary>
        /// After Synch
        /// </summary>
        public string AfterSynch { get; set; }
    }

    /// <summary>
    /// File Management Interviewer Model
    /// </summary>
    public class FileManagementInterviewerModel
    {
        /// <summary>
        /// File Management Id
        /// </summary>
        public int FileManagementId { get; set; }
        /// <summary>
        /// Group Ids
        /// </summary>
        public string GroupIds { get; set; }
        /// <summary>
        /// User Ids
        /// </summary>
        public string UserIds { get; set; }
        /// <summary>
        /// Project Ids
        /// </summary>
        public string ProjectIds { get; set; }
        /// <summary>
        /// Module Ids
        /// </summary>
        public string ModuleIds { get; set; }
        /// <summary>
        /// DeletedIds
        /// </summary>
        public string DeletedIds { get; set; }
    }

    /// <summary>
    /// File Management Interviewer Assignment Model
    /// </summary>
    public class FileManagementInterviewerAssignmentModel
    {
        /// <summary>
        /// File Management Id
        /// </summary>
        public int FileManagementId { get; set; }
    }
}
