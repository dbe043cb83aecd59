/*
 * Holds one row of callback assignment history for display: how many cases, the first and last
 * case, the filter and description used, and who made the change and when. The date and user are
 * kept as ready-made strings.
 */
using Evsano.API.Projects.DTO;
using System;
using System.Web;

namespace A4Survey.Areas.Project.Models
{
    public class CallbackAssignmentHistoryModel
    {
        public int ProjectId { get; set; }
        public int Id { get; set; }
        public int Count { get; set; }
        public string FirstCase { get; set; }
        public string LastCase { get; set; }
        public string CaseFilter { get; set; }
        public string Description { get; set; }
        public string DateTime { get; set; }
        public string User { get; set; }
    }
}
