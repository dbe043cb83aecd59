/*
 * Renders the CAWI connection logs page in two parts. First comes a "scripts" section, stored by
 * DefineSection and written later wherever the layout renders it, holding the diagnostics bundle
 * and one script object of localized column and date-range labels. Then comes the body, written in
 * place, with a hidden module marker, the shared main header and an empty table container. Labels
 * pass through Html.Raw, so they reach the script unencoded, while literal markup goes out as is
 * through WriteLiteral.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Evsano.API.MultiMode;
    
    /// <summary>
    /// Razor view page typed on dynamic. Execute never touches Model, so whatever the controller
    /// passes is ignored.
    /// </summary>
    public class _Page_Areas_Project_Views_Diagnostics_CAWIConnectionsLogs_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Areas_Project_Views_Diagnostics_CAWIConnectionsLogs_cshtml()
        {
        }
        /// <summary>
        /// Casts the running application object to global_asax. The cast throws
        /// InvalidCastException for any other HttpApplication type, and Execute does not use the
        /// property.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Emits the page in source order, except for the section lambda, which runs only when the
        /// layout asks for it.
        /// </summary>
        public override void Execute()
        {
            
            #line 7 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
  

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 14 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
  
    // The layout must render a section named "scripts". If it does not, ASP.NET MVC throws after
    // the page runs because a defined section was left unrendered.
    DefineSection("scripts", () => {

    
            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 16 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
// The bundle tags come before the inline object, so bundle code that runs as soon as it loads
// cannot see resources yet.
Write(Scripts.Render("~/bundles/project/diagnostics"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var resources = {\r\n            \"ServerName\": \"");

            
            #line 20 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
                       // Html.Raw stops Write from HTML-encoding each label, so text such as "IP &
                       // Port" lands inside the JavaScript string as typed. Each key is the name
                       // under which script reads the label, and a script that reads a key not
                       // written here gets undefined.
                       Write(Html.Raw(Resources.Labels.ServerName));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"IpAddress\": \"");

            
            #line 21 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
                       Write(Html.Raw(Resources.Labels.IpAddress));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"RecordNo\": \"");

            
            #line 22 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
                      Write(Html.Raw(Resources.Labels.RecordNo));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ResultCode\": \"");

            
            #line 23 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
                        Write(Html.Raw(Resources.Labels.ResultCode));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LastQuestion\": \"");

            
            #line 24 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
                         Write(Html.Raw(Resources.Labels.LastQuestion));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LoginTime\": \"");

            
            #line 25 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
                       Write(Html.Raw(Resources.Labels.LoginTime));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LogoutTime\": \"");

            
            #line 26 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
                        Write(Html.Raw(Resources.Labels.LogoutTime));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Today\": \"");

            
            #line 27 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
                   Write(Html.Raw(Resources.Labels.Today));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ThisWeek\": \"");

            
            #line 28 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
                     Write(Html.Raw(Resources.Labels.ThisWeek));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ThisMonth\": \"");

            
            #line 29 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
                      Write(Html.Raw(Resources.Labels.ThisMonth));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Custom\": \"");

            
            #line 30 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
                    Write(Html.Raw(Resources.Labels.Custom));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"From\": \"");

            
            #line 31 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
                  Write(Html.Raw(Resources.Labels.From));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"To\": \"");

            
            #line 32 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
                Write(Html.Raw(Resources.Labels.To));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"AllLogs\": \"");

            
            #line 33 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
                      Write(Html.Raw(Resources.Labels.AllLogs));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchLogs\": \"");

            
            #line 34 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
                       Write(Html.Raw(Resources.Labels.SearchLogs));

            
            #line default
            #line hidden
// Closes the resources object and the script tag. Unlike the sync history page, this page writes
// no confirmation object and no enum details.
WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

            
            #line 37 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
    });

#line default
#line hidden
// Body markup starts here and, unlike the section, is written in place.
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-cawiConnections\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

            
            #line 39 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
// Html.Hidden writes an input with name and id PageModuleEnabled, whose value is the enum member's
// string form. It marks the module whose diagnostics this page shows (CAWI, as the project's
// module pages mark theirs), and renaming the enum member changes that value.
Write(Html.Hidden("PageModuleEnabled", ModuleEnabled.CAWI));

            
            #line default
            #line hidden
WriteLiteral("\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 41 "..\..\Areas\Project\Views\Diagnostics\CAWIConnectionsLogs.cshtml"
   // The shared _MainHeader partial is the only content of the header. No toolbar follows, so this
   // page offers no Clear All or Export options.
   Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"v-tableContainer\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"h-cawiConnections-table\"");

// The table container is written empty, and this class puts no rows in it. These tags close the
// container, main-content and the v-cawiConnections wrapper.
WriteLiteral("></div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
