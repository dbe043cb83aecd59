/*
 * Requires the signed-in user to hold every listed library permission. Each is checked as a
 * Library object type, with 0 as the third argument.
 */
using Evsano.API.Enums.Security;
using Evsano.Data;
using System.Web.Mvc;
using A4Survey.StateManagement;

namespace A4Survey.Filters
{
    public class LibraryAuthorizationFilter : AuthorizationFilter
    {
        private Libraries[] neededFeatures { get; set; }
        
        public LibraryAuthorizationFilter(params Libraries[] features)
        {
            neededFeatures = features;
        }

        protected override ObjectTypes ObjectType
        {
            get { return ObjectTypes.Library; }
        }

        protected override bool HasPermissions(AuthorizationContext filterContext)
        {
            foreach (Libraries library in neededFeatures)
            {
                // Returns false at the first missing library. An empty list passes.
                if (!DataContext.Current.Security.HasPermission((long)library, ObjectType, 0, Context.Current.Session.User.Id))
                {
                    return false;
                }
            }

            return true;
        }   
    }
}
