/*
 * Gives views in the Home area a shared layout: Execute assigns the layout path, and a private
 * static method constructs the page.
 */
namespace ASP
{
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Home_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // This is an explicit cast, so it throws InvalidCastException if the application
                // instance is not global_asax.
                return (global_asax)(this.Context.ApplicationInstance);
            }
        }
        public override void Execute()
        {
            Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP
{
    internal class FastObjectFactory_app_web_x0c4zawp
    {
        private FastObjectFactory_app_web_x0c4zawp()
        {
        }
        /// <summary>
        /// Returns a new page on each call; nothing is cached.
        /// </summary>
        private static object Create_ASP__Page_Areas_Home_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Home_Views__ViewStart_cshtml();
        }
    }
}
