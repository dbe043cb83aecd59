/*
 * Carries a request to copy the extractions listed in ExtractionIds from SourceProjectId into
 * ProjectId.
 */
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Project.Models
{
    public class CopyExtractionFromModel
    {
        public CopyExtractionFromModel()
        {
        }

        public int ProjectId { get; set; }

        public int SourceProjectId { get; set; }

        /// <summary>
        /// DataAnnotations validation rejects a null or empty ExtractionIds.
        /// </summary>
        [Required]
        public string ExtractionIds { get; set; }
    }
}
