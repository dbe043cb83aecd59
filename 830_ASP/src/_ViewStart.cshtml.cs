/*
 * Sets the shared layout for views in the Project area, and holds a private static method that
 * builds a new instance of that start page.
 */
namespace ASP
{
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Project_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // The explicit cast throws InvalidCastException if the running application
                // instance is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {

            // The leading tilde makes the path relative to the application root, so it resolves
            // the same from any view folder.
            this.Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";

        }
    }
}

namespace __ASP
{
    using System.Diagnostics.CodeAnalysis;

    // Fast object factory for _Page_Areas_Project_Views__ViewStart_cshtml
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    internal class FastObjectFactory_app_web_zd514l2o
    {
        private FastObjectFactory_app_web_zd514l2o()
        {
        }

        /// <summary>
        /// Returns a fresh instance on each call; nothing is cached or shared.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Project_Views__ViewStart_cshtml();
        }
    }
}
