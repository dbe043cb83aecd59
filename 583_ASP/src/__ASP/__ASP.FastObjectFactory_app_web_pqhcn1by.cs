/*
 * Holds a static factory that returns a new view-start page object; the private constructor stops
 * the holding class from being instantiated.
 */
namespace __ASP
{
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using ASP;
    
    
    internal class FastObjectFactory_app_web_pqhcn1by
    {
        
        private FastObjectFactory_app_web_pqhcn1by()
        {
        }
        private static object Create_ASP__Page_Views__ViewStart_cshtml()
        {
            // Each call builds a fresh instance; nothing is cached or shared between calls.
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
