/*
 * Carries two display strings, filter details and a description, with no logic.
 */
using System.Web;

namespace A4Survey.Areas.Project.Models
{
    public class HistoryDetailModel
    {
        public string CaseFilterDetails { get; set; }
        public string Description { get; set; }
    }
}
