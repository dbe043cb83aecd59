using Evsano.API.Enums.Security;
using Evsano.Data;
using System;
using System.Web.Mvc;
using A4Survey.StateManagement;

namespace A4Survey.Filters
{
    /// <summary>
    /// Needs the panel permission on the session's panel (the one the panel pages work on; none: the panel rights
    /// in general). Written from its callers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
    public class PanelAuthorizationFilter : AuthorizationFilter
    {
        public PanelAuthorizationFilter(PanelPermissions permissions)
        {
            Permissions = permissions;
        }

        public PanelPermissions Permissions { get; private set; }

        protected override ObjectTypes ObjectType => ObjectTypes.Panel;

        protected override bool HasPermissions(AuthorizationContext filterContext)
        {
            var session = Context.Current.Session;
            return DataContext.Current.Security.HasPermission(Permissions, session.PanelId, session.User.Id);
        }
    }
}
