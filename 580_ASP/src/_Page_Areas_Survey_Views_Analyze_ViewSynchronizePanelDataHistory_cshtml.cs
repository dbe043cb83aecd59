/*
 * Renders the synchronize-panel-data history dialog inside the shared dialog layout. It defines a
 * styles section for the Fancybox CSS and a scripts section that loads the responses bundle and
 * localized column labels. It then writes a form holding a title, an empty history container and a
 * Close link. No model data is read; the server writes only labels, and the
 * h-synchronizePanelDataHistory div stays empty.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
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

    public class _Page_Areas_Survey_Views_Analyze_ViewSynchronizePanelDataHistory_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
    protected global_asax ApplicationInstance
    {
        get
        {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }

        public override void Execute()
        {

   // The styles and scripts sections defined below are written by this dialog layout, not by this
   // view.
   Layout = "~/Areas/Survey/Views/Shared/_LayoutDialog.cshtml";

WriteLiteral("\r\n\r\n");


DefineSection("styles", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

Write(Styles.Render("~/Content/Style/Fancybox/css"));

WriteLiteral("\r\n");

});

WriteLiteral("\r\n");

DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

Write(Scripts.Render("~/bundles/survey/responses"));

WriteLiteral("\r\n\r\n    ");

// Some keys don't match their resources: UserId shows Labels.User and ViewDetails shows
// Labels.MoreDetails, so script reading those keys gets those labels.
WriteLiteral(@"<script type=""text/javascript"">
        var resources = {
            ""Status"": """);

                   Write(Html.Raw(Labels.Status));

WriteLiteral("\",\r\n            \"UserId\": \"");

                    Write(Html.Raw(Labels.User));

WriteLiteral("\",\r\n            \"DateTime\": \"");

                      Write(Html.Raw(Labels.DateTime));

WriteLiteral("\",\r\n            \"Completed\": \"");

                      Write(Html.Raw(Labels.Completed));

WriteLiteral("\",\r\n            \"ViewDetails\": \"");

                       Write(Html.Raw(Labels.MoreDetails));

WriteLiteral(@"""
        };
    </script>
");

});

WriteLiteral("\r\n");

// BeginForm writes the opening form tag here and the closing tag when the using block disposes it,
// so the whole dialog sits inside one form that posts to the current URL.
using (Html.BeginForm())
{

WriteLiteral(@"    <div class=""modernEditor compact"">
        <div class=""header"">
            <div class=""title"">");

                         Write(Titles.SynchronizePanelDataHistory);

// The Close link calls modalDialog.close() and returns its result from onclick, so modalDialog
// must exist on the page when the link is clicked.
WriteLiteral("</div>\r\n        </div>\r\n        <div class=\"content v-synchronizePanelDataHi" +
"story\">\r\n            <div class=\"h-synchronizePanelDataHistory\"></div>\r\n        " +
"</div>\r\n        <div class=\"footer\">\r\n            <span class=\"link-button button-cl" +
"ose\" onclick=\"return modalDialog.close()\">");

                                                                              Write(Labels.Close);

WriteLiteral("</span>\r\n        </div>\r\n    </div>\r\n");

}

        }
    }
}
#pragma warning restore 1591
