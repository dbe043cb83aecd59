/*
 * Carries an uploaded file with its import settings and adds a file type check on top of the
 * Required attribute on File.
 */
using A4Survey.Helpers;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace A4Survey.Models
{
    public class ImportFileModel : IValidatableObject
    {
        public ImportFileModel()
        {
        }

        public ImportFileModel(string fileType)
        {
            FileType = fileType;
        }

        public ImportFileModel(string fileType, string groupIds)
        {
            FileType = fileType;
            GroupIds = groupIds;
        }

        public int ProjectId { get; set; }

        public string FileType { get; set; }

        public string GroupIds { get; set; }

        public string ImportSummary { get; set; }

        [Required()]
        public HttpPostedFileBase File { get; set; }

        /// <summary>
        /// Yields a WrongFileExtension error on File only when FileType is set and ImportHelper
        /// rejects the upload; with no FileType nothing is checked here.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            if (!string.IsNullOrWhiteSpace(this.FileType))
            {
                if (!ImportHelper.ValidateContentType(this.File, FileType))
                    yield return new ValidationResult(Resources.ErrorMessages.WrongFileExtension, new string[] { "File" });
            }
        }
    }
}
