using Evsano.Data;
using Resources;
using System;
using System.Web.Mvc;

namespace A4Survey.Filters
{
    /// <summary>
    /// Refuses the action while interviewers are active on the project the request names (its projectId value), with
    /// the ActiveInterviewers message, as the quota editor refuses a criterion change. Written from its callers (the
    /// project data and quotas actions that change the sample or the strata).
    /// </summary>
    public class ActiveInterviewersFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            int projectId = (int?)filterContext.Controller.ValueProvider.GetValue("projectId")?.ConvertTo(typeof(int)) ?? 0;
            var project = MultiModeContext.Current.Project.GetProject(projectId);
            if (project != null && project.IsInterviewerActive)
            {
                throw new ApplicationException(ErrorMessages.ActiveInterviewers);
            }
        }
    }
}
