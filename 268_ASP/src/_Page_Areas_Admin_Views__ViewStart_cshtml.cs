/*
 * Sets the layout for views under the Admin area. This start page runs before each view in that
 * folder and assigns the Admin shared layout path, so those views render inside that layout unless
 * they set their own.
 */
namespace ASP
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.IO;
    using global::System.Text;
    using global::System.Net;
    using global::System.Web;
    using global::System.Web.Mvc;
    using global::System.Web.Mvc.Ajax;
    using global::System.Web.Mvc.Html;
    using global::System.Web.Routing;
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Admin/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {

#line hidden
        public _Page_Areas_Admin_Views__ViewStart_cshtml()
        {
        }

#line hidden

        /// <summary>
        /// Casts the current request's application object to global_asax; the cast throws if the
        /// application is any other type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(((global::System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {

#line 2 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
// The leading ~ makes the path app-relative, so it resolves the same for every Admin view.
Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";


#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
