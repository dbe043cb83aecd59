using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.MultiMode;
using Evsano.Data;
using Evsano.Framework;
using System.Web.Mvc;
using A4Survey.StateManagement;

namespace A4Survey.Filters
{
    /// <summary>
    /// The users and groups pages: in a Command Center session the Command Center permission on the object type,
    /// otherwise the portal feature (as ApplicationFeatureFilter splits them). Written from its caller.
    /// </summary>
    public class UsersAndGroupsPermissionFilter : FilterAttribute, IAuthorizationFilter
    {
        public UsersAndGroupsPermissionFilter(ObjectType type, ObjectPermission permission, Features feature)
        {
            Type = type;
            Permission = permission;
            Feature = feature;
        }

        public ObjectType Type { get; private set; }
        public ObjectPermission Permission { get; private set; }
        public Features Feature { get; private set; }

        public void OnAuthorization(AuthorizationContext filterContext)
        {
            bool allowed = Context.Current.Session.HasFlag(ApplicationMode.CommandCenterActive)
                ? MultiModeContext.Current.Security.HasPermission(Type, Permission)
                : DataContext.Current.Security.HasPermission(Feature, Context.Current.Session.User.Id);
            if (!allowed)
            {
                throw new PermissionDeniedException();
            }
        }
    }
}
