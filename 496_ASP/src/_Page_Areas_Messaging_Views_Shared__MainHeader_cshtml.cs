/*
 * Renders the shared page header for the Messaging area. Execute writes the markup that the
 * RenderPageHeader helper builds from the current session, then a line break. A separate factory
 * class has a static method that constructs this view directly.
 */
namespace ASP {
    using A4Survey;
    using A4Survey.StateManagement;
    using A4Survey.Options;
    using A4Survey.Printing;
    using A4Survey.ReportEngine;
    using A4Survey.DocumentEngine;
    using A4Survey.Explorer;
    using A4Survey.Security;
    using A4Survey.Sessions;
    using A4Survey.Isolation;
    using System.Collections.Concurrent;
    using A4Survey.Responses;
    using A4Survey.Core;
    using A4Survey.Authorization;
    using A4Survey.Analytics;
    using A4Survey.Configuration;
    using A4Survey.GUI;
    using A4Survey.Messaging;
    using A4Survey.Models;
    using System.Drawing.Imaging;
    using System.IO.Compression;
    using System.Net.Http;
    using System.Web;
    using System.Web.Management;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
        }
        
        /// <summary>
        /// Casts the current request's application object to global_asax; the cast throws if the
        /// application is of another type. Execute does not use it.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 2 "..\..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
// Write HTML-encodes its argument unless it is an IHtmlString, so the helper's return type decides
// whether the header markup is emitted raw or escaped.
Write(Html.RenderPageHeader(StateManagement.Context.Current.Session));

#line default
#line hidden
// Written unencoded after the header, so the next markup starts on a new line.
WriteLiteral("\r\n");
        }
    }
}
namespace __ASP {
    using System;
    
    
    /// <summary>
    ///FastObjectFactory_app_web_dljtfgjl class.
    ///</summary>
    /// <remarks>
    ///This class provides methods to create objects inside of the <see
    ///cref="HttpContext.Cache">System.Web.Cache</see>.
    ///<para>
    ///This class is used in precompiled applications to avoid calling <see
    ///cref="Activator.CreateInstance(System.Type)">Activator.CreateInstance(System.Type)</see>, which
    ///is slow.
    ///</para>
    ///</remarks>
    internal class FastObjectFactory_app_web_dljtfgjl {
        
        /// <summary>
        /// The private constructor means the class is never instantiated; only its static member is
        /// meant to be used.
        /// </summary>
        private FastObjectFactory_app_web_dljtfgjl() {
        }
        
        /// <summary>
        /// Builds the view with a direct constructor call instead of reflection.
        /// </summary>
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
