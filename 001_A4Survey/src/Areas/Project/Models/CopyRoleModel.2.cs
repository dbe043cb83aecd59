/*
 * Carries the target project and the chosen source project for copying roles; SourceId and
 * SourceName are both required.
 */
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Project.Models
{
    public class CopyRoleModel
    {
        public int ProjectId { get; set; }

        [Required]
        public int? SourceId { get; set; }

        [Required]
        public string SourceName { get; set; }

        public CopyRoleModel()
        {
        }
    }
}
