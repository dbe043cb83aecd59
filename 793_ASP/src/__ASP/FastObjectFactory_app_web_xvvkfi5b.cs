/*
 * Builds the Survey view-start page through a static method that calls its constructor directly.
 */
namespace __ASP {
    using System.Web.Mvc;
    using System.Web.Routing;


    internal class FastObjectFactory_app_web_xvvkfi5b
    {
        /// <summary>
        /// A private constructor blocks outside instantiation.
        /// </summary>
        private FastObjectFactory_app_web_xvvkfi5b() { }
        private static object Create_ASP__Page_Areas_Survey_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Survey_Views__ViewStart_cshtml();
        }
    }
}
