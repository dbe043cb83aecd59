/*
 * Holds whether the user may change schedule quotas.
 */
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Project.Models
{
    public class ScheduleQuotasModel
    {
        public bool CanModifyScheduleQuotas { get; set; }
    }
}
