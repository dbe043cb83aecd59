/*
 * Renders a dialog page listing error logs for one web space, whose integer id is the page model.
 * Execute sets the dialog layout and registers a scripts section with a script bundle and a
 * resources object of localized column and date-range labels. It then writes the body: a title, an
 * empty table container, a hidden WebSpaceId field carrying the model and a Close link.
 */
namespace ASP
{
    using System.Web.UI.WebControls;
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
    using Resources;
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/MultiMode/WebSpaceErrorLogs.cshtml")]
    public class _Page_Areas_Settings_Views_MultiMode_WebSpaceErrorLogs_cshtml : System.Web.Mvc.WebViewPage<int>
    {
        public _Page_Areas_Settings_Views_MultiMode_WebSpaceErrorLogs_cshtml()
        {
        }
        /// <summary>
        /// Same cast of the application instance as in other pages; it throws if the instance is
        /// not global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
  
    // Set first so the dialog layout wraps both the body and the scripts section.
    Layout = "~/Views/Shared/_LayoutDialog.cshtml";

WriteLiteral("\r\n\r\n");

// Runs only when the layout renders "scripts", not at this point in Execute.
DefineSection("scripts", delegate() {
WriteLiteral("\r\n");

WriteLiteral("    ");

Write(Scripts.Render("~/bundles/settings/multimode"));

WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// Labels are written unencoded between double quotes, giving each key its localized text as a
// JavaScript string.
WriteLiteral(">\r\n        var resources = {\r\n            \"ServerName\": \"");

                      Write(Html.Raw(Resources.Labels.ServerName));

WriteLiteral("\",\r\n            \"ModuleName\": \"");

                      Write(Html.Raw(Resources.Labels.ModuleName));

WriteLiteral("\",\r\n            \"ErrorCode\": \"");

                      Write(Html.Raw(Resources.Labels.ErrorCode));

WriteLiteral("\",\r\n            \"ErrorLabel\": \"");

                       Write(Html.Raw(Resources.Labels.ErrorLabel));

WriteLiteral("\",\r\n            \"Date\": \"");

                  Write(Html.Raw(Resources.Labels.Date));

WriteLiteral("\",\r\n            \"Description\": \"");

                        Write(Html.Raw(Resources.Labels.Description));

// Today, ThisWeek, ThisMonth and Custom label the period choices; From and To label the bounds of
// a custom range.
WriteLiteral("\",\r\n            \"Today\": \"");

                  Write(Html.Raw(Resources.Labels.Today));

WriteLiteral("\",\r\n            \"ThisWeek\": \"");

                   Write(Html.Raw(Resources.Labels.ThisWeek));

WriteLiteral("\",\r\n            \"ThisMonth\": \"");

                    Write(Html.Raw(Resources.Labels.ThisMonth));

WriteLiteral("\",\r\n            \"Custom\": \"");

                  Write(Html.Raw(Resources.Labels.Custom));

WriteLiteral("\",\r\n            \"From\": \"");

                 Write(Html.Raw(Resources.Labels.From));

WriteLiteral("\",\r\n            \"To\": \"");

               Write(Html.Raw(Resources.Labels.To));

WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

            });

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"modernEditor compact v-errorLogs\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

                                  Write(Resources.Pages.Project_Diagnostics_ErrorsLogs);

WriteLiteral("</div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"v-tableContainer\"");

WriteLiteral(">\r\n            <div");

// Emitted empty; this page writes no log rows itself.
WriteLiteral(" class=\"h-errorLogsTable\"");

WriteLiteral("></div>\r\n");

WriteLiteral("            ");

       // Writes a hidden input named WebSpaceId holding the model, so a model of 42 gives value
       // "42" in the markup.
       Write(Html.Hidden("WebSpaceId", Model));

WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"footer\"");

WriteLiteral(">\r\n        <span");

WriteLiteral(" class=\"link-button button-close\"");

// Closing happens on the client only, through modalDialog.close(), with no form submit.
WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

                                                                           Write(Resources.Labels.Close);

WriteLiteral("</span>\r\n    </div>\r\n</div>");

        }
    }
}
