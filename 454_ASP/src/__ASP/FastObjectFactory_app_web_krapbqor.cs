/*
 * Declares a class that cannot be instantiated, with a static method that returns a new instance
 * of the view start page class.
 */
namespace __ASP
{
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.Hosting;
    using System.Web.Routing;
    using System.Web.UI.WebControls;
    
    
    internal class FastObjectFactory_app_web_krapbqor
    {
        
        /// <summary>
        /// The private constructor keeps the class from being created.
        /// </summary>
        private FastObjectFactory_app_web_krapbqor()
        {
        }
        
        private static object Create_ASP__Page_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
