/*
 * Renders the report publishing page for a PublishModel. Its scripts section loads the reporting
 * project bundle and defines a resources object of column and search labels, delete-confirmation
 * texts and details for two publish enums. The body follows, with the header partial, a Publish
 * drop-down and one empty table container. Execute writes the body in order, while the scripts
 * section is only registered and its delegate runs when the layout renders it. The model feeds
 * only the two permission flags of the drop-down.
 */
namespace ASP
{
    using global::Evsano.API.Enums;
    using global::Resources;
    using global::A4Survey;
    using global::A4Survey.Areas.Reporting.Models;
    using global::A4Survey.Helpers;
    using global::A4Survey.Models;
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Linq;

#line 4 "..\..\Areas\Reporting\Views\Project\Publish.cshtml"
    using global::System.Linq.Expressions;

#line default
#line hidden
    using global::System.Net;
    using global::System.Text;
    using global::System.Web;
    using global::System.Web.Mvc;
    using global::System.Web.Mvc.Ajax;
    using global::System.Web.Mvc.Html;
    using global::System.Web.Optimization;
    using global::System.Web.Routing;

    #line default
    #line hidden

    /// <summary>
    /// _Page_Areas_Reporting_Views_Project_Publish_cshtml
    /// </summary>
    public class _Page_Areas_Reporting_Views_Project_Publish_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Reporting.Models.PublishModel>
    {

        public _Page_Areas_Reporting_Views_Project_Publish_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        #line hidden
        public override void Execute()
        {
            WriteLiteral("\r\n");

            // As on the index page, the delegate is stored under "scripts" and runs when the
            // layout renders that section.
            DefineSection("scripts", delegate
            {
                WriteLiteral("\r\n");

                WriteLiteral("    ");

                
                #line 9 "..\..\Areas\Reporting\Views\Project\Publish.cshtml"
      Write(Scripts.Render("~/bundles/reporting/project"));

#line default
#line hidden
                // Keys here mix bare identifiers with one quoted name; both forms give the same
                // kind of JavaScript property name.
                WriteLiteral("\r\n\r\n    <script type=\"text/javascript\">\r\n        var resources = {\r\n            PortalName: \"");

#line 14 "..\..\Areas\Reporting\Views\Project\Publish.cshtml"
                     // Html.Raw keeps Write from HTML-encoding the label inside the string
                     // literal.
                     Write(Html.Raw(Labels.PortalName));

#line default
#line hidden
                WriteLiteral("\",\r\n            ItemType: \"");

#line 15 "..\..\Areas\Reporting\Views\Project\Publish.cshtml"
                  Write(Html.Raw(Labels.ItemType));

#line default
#line hidden
                WriteLiteral("\",\r\n            ItemName: \"");

#line 16 "..\..\Areas\Reporting\Views\Project\Publish.cshtml"
                  Write(Html.Raw(Labels.ItemName));

#line default
#line hidden
                WriteLiteral("\",\r\n            SubscriberType: \"");

#line 17 "..\..\Areas\Reporting\Views\Project\Publish.cshtml"
                       Write(Html.Raw(Labels.SubscriberType));

#line default
#line hidden
                WriteLiteral("\",\r\n            SubscriberName: \"");

#line 18 "..\..\Areas\Reporting\Views\Project\Publish.cshtml"
                       Write(Html.Raw(Labels.SubscriberName));

#line default
#line hidden
                WriteLiteral("\",\r\n            Delete: \"");

#line 19 "..\..\Areas\Reporting\Views\Project\Publish.cshtml"
                Write(Html.Raw(Labels.Delete));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"SearchProjectPublish\": \"");

#line 20 "..\..\Areas\Reporting\Views\Project\Publish.cshtml"
                                Write(Html.Raw(Labels.SearchProjectPublish));

#line default
#line hidden
                WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteItemResources = {\r\n            \"Title\": \"");

#line 24 "..\..\Areas\Reporting\Views\Project\Publish.cshtml"
                  // These four values use plain Write and are HTML-encoded, like the index page's
                  // delete-confirmation object.
                  Write(Titles.DeleteItems);

#line default
#line hidden
                WriteLiteral("\",\r\n            \"Message\": \"");

#line 25 "..\..\Areas\Reporting\Views\Project\Publish.cshtml"
                    Write(BlockTexts.DeleteItems);

#line default
#line hidden
                WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

#line 26 "..\..\Areas\Reporting\Views\Project\Publish.cshtml"
                           Write(Labels.Delete);

#line default
#line hidden
                WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

#line 27 "..\..\Areas\Reporting\Views\Project\Publish.cshtml"
                         Write(InlineTexts.DeleteItemsConfirmation);

#line default
#line hidden
                WriteLiteral("\"\r\n        };\r\n    </script>\r\n\r\n");

                WriteLiteral("    ");

#line 30 "..\..\Areas\Reporting\Views\Project\Publish.cshtml"
     
                   // Emits details for ReportPublishItemType and then ReportPublishSubscriberType,
                   // both with false as the last argument.
                   Write(EnumHelpers.RenderJavascriptEnumDetails<ReportPublishItemType>(Html, null, false));

#line default
#line hidden
                WriteLiteral("\r\n");

                WriteLiteral("    ");

#line 31 "..\..\Areas\Reporting\Views\Project\Publish.cshtml"
           Write(EnumHelpers.RenderJavascriptEnumDetails<ReportPublishSubscriberType>(Html, null, false));

#line default
#line hidden
                WriteLiteral("\r\n");

#line 32 "..\..\Areas\Reporting\Views\Project\Publish.cshtml"
     
            });

#line default
#line hidden
            WriteLiteral("\r\n<div");

            WriteLiteral(" class=\"v-publish\"");

            WriteLiteral(">\r\n    <div");

            WriteLiteral(" id=\"main-header\"");

            WriteLiteral(">\r\n");

            WriteLiteral("        ");

#line 36 "..\..\Areas\Reporting\Views\Project\Publish.cshtml"
   // Same _MainHeader partial as the index page, written unencoded because Html.Partial returns an
   // MvcHtmlString.
   Write(Html.Partial("_MainHeader"));

#line default
#line hidden
            WriteLiteral("\r\n        <div");

            WriteLiteral(" class=\"toolbar\"");

            WriteLiteral(">\r\n");

            WriteLiteral("            ");

#line 38 "..\..\Areas\Reporting\Views\Project\Publish.cshtml"
       // Two publish options: Report gated by CanPublishReports and Project gated by
       // CanPublishSurveys. Each is tagged h-publish with an ItemType from the enum's ToString,
       // which gives the member name, for example "Report" or "Survey". Unlike the index page, the
       // final argument is the constant true rather than a model flag.
       Write(InputHelpers.RenderButtonDropDown(Html,new ButtonDropDownOptionModel[]{new ButtonDropDownOptionModel(Resources.Labels.Report, Model.CanPublishReports, new {cssClass = "h-publish", ItemType = ReportPublishItemType.Report.ToString()}),new ButtonDropDownOptionModel(Resources.Labels.Project, Model.CanPublishSurveys, new {cssClass = "h-publish", ItemType = ReportPublishItemType.Survey.ToString()})},Resources.Labels.Publish,"h-publishMenu","important", true));

#line default
#line hidden
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <div");

            WriteLiteral(" class=\"main-content clear-fix\"");

            WriteLiteral(">\r\n        <div");

            WriteLiteral(" class=\"v-tableContainer\"");

            WriteLiteral(">\r\n            <div");

            // The published-items table container is written empty; no rows come from the server.
            WriteLiteral(" class=\"h-publishedItemsTable\"");

            WriteLiteral("></div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");
        }
    }
}
