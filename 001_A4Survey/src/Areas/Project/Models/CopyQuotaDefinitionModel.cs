/*
 * Form data for copying a quota definition from a source identified by id and name.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Project.Models
{
    public class CopyQuotaDefinitionModel
    {
        public int ProjectId { get; set; }

        [Required]
        public int SourceId { get; set; }

        [Required]
        public string SourceName { get; set; }
    }
}
