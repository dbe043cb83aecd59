using Evsano.API.Exceptions;
using Evsano.API.MultiMode;
using Evsano.Data;
using System;
using System.Web.Mvc;

namespace A4Survey.Filters
{
    /// <summary>
    /// Needs the Command Center permission on the project the request names (its projectId value). Written from its
    /// callers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
    public class ProjectAuthorizationFilter : FilterAttribute, IAuthorizationFilter
    {
        public ProjectAuthorizationFilter(ObjectPermission permission)
        {
            Permission = permission;
        }

        public ObjectPermission Permission { get; private set; }

        public void OnAuthorization(AuthorizationContext filterContext)
        {
            int projectId = (int?)filterContext.Controller.ValueProvider.GetValue("projectId")?.ConvertTo(typeof(int)) ?? 0;
            if (!MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, Permission))
            {
                throw new PermissionDeniedException();
            }
        }
    }
}
