using Evsano.API.Enums.Security;
using Evsano.Data;
using System;
using System.Web.Mvc;
using A4Survey.StateManagement;

namespace A4Survey.Filters
{
    /// <summary>
    /// Needs the survey permission on the survey the request names (its surveyId value; without one, the user's
    /// survey rights in general). Written from its callers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
    public class SurveyAuthorizationFilter : AuthorizationFilter
    {
        public SurveyAuthorizationFilter(Permissions permissions)
        {
            Permissions = permissions;
        }

        public Permissions Permissions { get; private set; }

        protected override ObjectTypes ObjectType => ObjectTypes.Survey;

        protected override bool HasPermissions(AuthorizationContext filterContext)
        {
            int surveyId = (int?)filterContext.Controller.ValueProvider.GetValue("surveyId")?.ConvertTo(typeof(int)) ?? 0;
            return DataContext.Current.Security.HasPermission(Permissions, surveyId, Context.Current.Session.User.Id);
        }
    }
}
