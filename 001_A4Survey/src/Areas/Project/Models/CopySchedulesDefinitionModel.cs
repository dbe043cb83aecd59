/*
 * Form data for copying schedule definitions from a source into a project. Both ids carry Required
 * with the RequiredField resource message.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Project.Models
{
    public class CopySchedulesDefinitionModel
    {
        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        public int ProjectId { get; set; }

        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        public int SourceId { get; set; }
    }
}
