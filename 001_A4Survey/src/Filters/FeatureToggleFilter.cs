using Evsano.API.Enums.Security;
using Evsano.Data;
using System;
using System.Web.Mvc;

namespace A4Survey.Filters
{
    /// <summary>
    /// Filter allows controlling the visibility of features
    /// based on the client's setting.  
    /// Everything is default secure against cross client viewing and is off by default.  
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
    public class FeatureToggleFilter : AuthorizationFilter
    {
        private FeatureToggleKey ToggleKey { get; set; }

        public FeatureToggleFilter(FeatureToggleKey toggleKey)
        {
            this.ToggleKey = toggleKey;
        }

        protected override ObjectTypes ObjectType
        {
            get { return ObjectTypes.ClientSetting; }
        }

        /// <summary>
        /// Off by default. There is no access without a client, and an unset setting reads as
        /// false.
        /// </summary>
        protected override bool HasPermissions(AuthorizationContext filterContext)
        {
            var result = false;
            // A controller that is not a Controller is denied.
            A4Survey.Controllers.Controller myController = filterContext.Controller as A4Survey.Controllers.Controller;
            if (myController?.Session.ClientId > 0)
            {
                result = DataContext.Current.Configuration.GetClientSetting<bool>(ToggleKey.ToString(), false);
            }

            return result;
        }

    }
}
