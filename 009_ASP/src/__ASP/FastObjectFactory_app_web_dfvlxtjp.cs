/*
 * Holds a factory that builds the Home index view page through a direct constructor call. Both its
 * constructor and its one creation method are private, so nothing outside the class can create the
 * factory or call the method by ordinary code.
 */
namespace __ASP
{
    using System;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using LongTablesEx;
    
    #line 1 "..\..\Views\Home\Index.cshtml"
    using LongTablesEx.Helpers;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Home\Index.cshtml"
    using LongTablesEx.Models;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Home\Index.cshtml"
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\Home\Index.cshtml"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    internal class FastObjectFactory_app_web_dfvlxtjp
    {
        private FastObjectFactory_app_web_dfvlxtjp()
        {
        }
        /// <summary>
        /// Returns a new page instance each time it is called, with no caching.
        /// </summary>
        private static object Create_ASP__Page_Views_Home_Index_cshtml()
        {
            return new ASP._Page_Views_Home_Index_cshtml();
        }
    }
    
    #pragma warning restore 1591
}
