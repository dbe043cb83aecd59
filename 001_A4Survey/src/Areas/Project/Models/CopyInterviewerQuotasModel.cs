/*
 * Form data for copying one interviewer's quotas to other interviewers, whose ids are passed
 * together as one string.
 */
using Resources;
using System.Web;
using Evsano.Resources;

namespace A4Survey.Areas.Project.Models
{
    public class CopyInterviewerQuotasModel
    {
        public int ProjectId { get; set; }

        public int SourceInterviewerId { get; set; }
        public string InterviewerIds { get; set; }
        
        public string SourceInterviewerName { get; set; }
    }
}
