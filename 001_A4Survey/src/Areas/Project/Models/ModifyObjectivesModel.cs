/*
 * Form data for changing quota objectives: the new objective, how and to what it applies, and the
 * strata involved. Both strata fields are passed as strings.
 */
using System.ComponentModel.DataAnnotations;
using Evsano.API.Enums;

namespace A4Survey.Areas.Project.Models
{
    public class ModifyObjectivesModel
    {
        public int ProjectId { get; set; }

        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        public int QuotaObjective { get; set; }
        public QuotaApplyStatus QuotaApplyStatus { get; set; }
        public QuotaActionStatus QuotaActionStatus { get; set; }
        public string StratasSelected { get; set; }
        public string Stratas { get; set; }
    }
}
