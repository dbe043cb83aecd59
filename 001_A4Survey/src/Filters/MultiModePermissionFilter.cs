using Evsano.API.Exceptions;
using Evsano.API.MultiMode;
using Evsano.Data;
using System;
using System.Web.Mvc;

namespace A4Survey.Filters
{
    /// <summary>
    /// Needs the Command Center permission on the object whose id the request carries under the given name; without
    /// a name, on the root of the object type. Written from its callers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
    public class MultiModePermissionFilter : FilterAttribute, IAuthorizationFilter
    {
        public MultiModePermissionFilter(ObjectType type, ObjectPermission permission, string idParameter = null)
        {
            Type = type;
            Permission = permission;
            IdParameter = idParameter;
        }

        public ObjectType Type { get; private set; }
        public ObjectPermission Permission { get; private set; }
        public string IdParameter { get; private set; }

        public void OnAuthorization(AuthorizationContext filterContext)
        {
            var security = MultiModeContext.Current.Security;
            bool allowed = IdParameter == null
                ? security.HasPermission(Type, Permission)
                : security.HasPermission((int?)filterContext.Controller.ValueProvider.GetValue(IdParameter)?.ConvertTo(typeof(int)) ?? 0, Type, Permission);
            if (!allowed)
            {
                throw new PermissionDeniedException();
            }
        }
    }
}
