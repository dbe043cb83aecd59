/*
 * Carries the form values for copying importations from a source project into ProjectId.
 * ImportationIds is required, and DtsType may be left null.
 */
using System.ComponentModel.DataAnnotations;
using Evsano.API.Projects;

namespace A4Survey.Areas.Project.Models
{
    public class CopyImportationFromModel
    {
        public CopyImportationFromModel()
        {
        }

        public int ProjectId { get; set; }

        public int SourceProjectId { get; set; }

        public string SourceProjectName { get; set; }

        public DtsTypes? DtsType { get; set; }

        [Required]
        public string ImportationIds { get; set; }
    }
}
