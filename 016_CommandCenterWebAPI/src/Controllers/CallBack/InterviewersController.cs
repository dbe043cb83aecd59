/*
 * Returns everyone a callback can be assigned to for a project. Quota interviewer groups come
 * first unless sampleAssignmentModeIsRole is true, followed by the agents of the interviewer
 * project.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using CommandCenter.API.Definition.CallBack;
using Torrira.Data;
using Torrira.Data.BusinessProcess;
using CommandCenter.Data;
using Torrira.Business.Exceptions;
using CommandCenter.WebAPI.Converters;
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Filters;

namespace CommandCenter.WebAPI.Controllers.CallBack
{

    public class InterviewersController : BaseApiController
    {

        [HttpResponseContentType(typeof(IEnumerable<Interviewer>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId, bool sampleAssignmentModeIsRole = false)
        {
            List<Interviewer> lstInterviewer = new List<Interviewer>();
            uint ids = CurrentIdentity.DirectoryServerClient.GetInterviewerProjectId(projectId);
            // When sampleAssignmentModeIsRole is true, the quota group query is skipped and only
            // agents are returned.
            DataTable quotaInterviewerGroup= sampleAssignmentModeIsRole ? null : QuotasDefinition.GetQuotaInterviewerGroups((int)ids);
            if (quotaInterviewerGroup!=null)
                lstInterviewer.AddRange(quotaInterviewerGroup.AsEnumerable().Select(q => q[0].ToString()).Select(g => new Interviewer { Id = g, Name = g }));

            DataTable interviewers = Agents.GetAgentsList(ids);
            // Agents are converted from the agent table and appended after any groups.
            lstInterviewer.AddRange(DataTableConverter.Convert<Interviewer>(interviewers));
            return Request.CreateResponse(HttpStatusCode.OK, lstInterviewer);
        }

    }
}
