/*
 * Holds the project id and case filter for the callback assignments page.
 */
using System.Web;

namespace A4Survey.Areas.Project.Models
{
    public class CallbackAssignmentsModel
    {
        public CallbackAssignmentsModel()
        {
        }

        public int ProjectId { get; set; }
        public CaseFilterModel CaseFilter { get; set; }
    }
}
