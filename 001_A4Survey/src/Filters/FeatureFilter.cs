using Evsano.API.Enums.Security;
using Evsano.Data;
using System;
using System.Web.Mvc;
using A4Survey.StateManagement;

namespace A4Survey.Filters
{
    /// <summary>
    /// Needs every listed feature permission of the signed-in user, as the web API's filter of the same name does.
    /// Written from its callers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
    public class FeatureFilter : AuthorizationFilter
    {
        public FeatureFilter(params Features[] features)
        {
            Features = features;
        }

        public Features[] Features { get; private set; }

        protected override ObjectTypes ObjectType => ObjectTypes.Feature;

        protected override bool HasPermissions(AuthorizationContext filterContext)
        {
            int userId = Context.Current.Session.User.Id;
            return Array.TrueForAll(Features, feature => DataContext.Current.Security.HasPermission(feature, userId));
        }
    }
}
