using System;
using Evsano.API.Enums;

namespace Evsano.API.Survey
{
    /// <summary>
    /// A rule that assigns cases of a survey to an offline interviewer, by priority.
    /// </summary>
    public class CaseAssignmentRuleDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Rule { get; set; }
        public bool Active { get; set; }
        public CaseAssignmentRuleStatus Status { get; set; }
        public int? OfflineUserId { get; set; }
        /// <summary>The name of the offline user, filled after the query.</summary>
        public string User { get; set; }
        public int Priority { get; set; }
        public int? CreatedById { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedOn { get; set; }
        public int? ModifiedById { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime? ModifiedOn { get; set; }
    }
}
