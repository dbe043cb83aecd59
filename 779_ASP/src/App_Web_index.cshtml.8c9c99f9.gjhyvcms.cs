/*
 * Renders the reporting project index page for a ReportsModel. It first sets up a scripts section
 * that loads the reporting project bundle and defines client-side JavaScript objects of localized
 * labels, report-type names and delete-confirmation texts. The page body follows, with a header
 * partial, a New drop-down toolbar and two empty panels. Execute writes the body in order, but
 * only registers the scripts section; that delegate runs when the layout renders the section. The
 * model supplies the per-report-type access flags for the drop-down and the two values written as
 * hidden inputs, RootFolderId and CanManagePermissions.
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

#line 4 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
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
    /// _Page_Areas_Reporting_Views_Project_Index_cshtml
    /// </summary>
    public class _Page_Areas_Reporting_Views_Project_Index_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Reporting.Models.ReportsModel>
    {

        public _Page_Areas_Reporting_Views_Project_Index_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's HttpApplication to global_asax on every get; the explicit cast
        /// throws InvalidCastException if the running application instance is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        #line hidden
        /// <summary>
        /// Writes the page top to bottom into the response output. Each WriteLiteral call emits its
        /// text unencoded. Write HTML-encodes its argument unless the value is already an
        /// IHtmlString, such as the result of Html.Raw or Html.Partial.
        /// </summary>
        public override void Execute()
        {
            WriteLiteral("\r\n");

            // Registers the "scripts" section instead of writing it now. The delegate runs only
            // when the layout calls RenderSection for that name, so its output lands wherever the
            // layout places it, not before the div written below.
            DefineSection("scripts", delegate
            {
                WriteLiteral("\r\n");

                WriteLiteral("    ");

                
                #line 7 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
      // Emits script tags for the "~/bundles/reporting/project" bundle ahead of the inline script,
      // so bundle code that runs immediately on load cannot yet see the resources or
      // confirmDeleteItemResources objects.
      Write(Scripts.Render("~/bundles/reporting/project"));

#line default
#line hidden
                // Opens an inline script whose resources object maps fixed keys to localized
                // strings; only the values vary with the current culture's resources.
                WriteLiteral("\r\n\r\n    <script type=\"text/javascript\">\r\n        var resources = {\r\n            \"Id\": \"");

#line 12 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
              // Html.Raw wraps the label so Write does not HTML-encode it, and the text goes into
              // the JavaScript string exactly as stored in the resource.
              Write(Html.Raw(Labels.Id));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"Name\": \"");

#line 13 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                Write(Html.Raw(Labels.Name));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"Description\": \"");

#line 14 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                       Write(Html.Raw(Labels.Description));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"Folder\": \"");

#line 15 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                   Write(Html.Raw(Labels.Folder));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"Type\": \"");

#line 16 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                 Write(Html.Raw(Labels.Type));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"CreatedOn\": \"");

#line 17 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                      Write(Html.Raw(Labels.CreatedOn));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"ModifiedOn\": \"");

#line 18 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                       Write(Html.Raw(Labels.ModifiedOn));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"ModifiedBy\": \"");

#line 19 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                       Write(Html.Raw(Labels.ModifiedBy));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"View\": \"");

#line 20 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                Write(Html.Raw(Labels.View));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"Edit\": \"");

#line 21 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                Write(Html.Raw(Labels.Edit));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"Delete\": \"");

#line 22 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                Write(Html.Raw(Labels.Delete));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"Properties\": \"");

#line 23 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                   Write(Html.Raw(Labels.Properties));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"EditPermissions\": \"");

#line 24 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                         Write(Html.Raw(Labels.EditPermissions));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"CallResult\": \"");

#line 25 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                    // From here the values come from the Types resources rather than Labels. The
                    // keys CallResult through CallInbound are the same ten strings used as
                    // ReportType in the New drop-down below.
                    Write(Html.Raw(Types.CommandCenterReportTypeCallResult));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"CapiTracking\": \"");

#line 26 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                       Write(Html.Raw(Types.CommandCenterReportTypeCapiTracking));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"CrossTab\": \"");

#line 27 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                    Write(Html.Raw(Types.CommandCenterReportTypeCrossTab));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"Monitoring\": \"");

#line 28 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                       Write(Html.Raw(Types.CommandCenterReportTypeMonitoring));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"OpenEnd\": \"");

#line 29 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                    Write(Html.Raw(Types.CommandCenterReportTypeOpenEnd));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"PauseTime\": \"");

#line 30 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                      Write(Html.Raw(Types.CommandCenterReportTypePauseTime));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"Productivity\": \"");

#line 31 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                         Write(Html.Raw(Types.CommandCenterReportTypeProductivity));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"Questionnaire\": \"");

#line 32 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                        Write(Html.Raw(Types.CommandCenterReportTypeQuestionnaire));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"Quotas\": \"");

#line 33 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                  Write(Html.Raw(Types.CommandCenterReportTypeQuotas));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"CallInbound\": \"");

#line 34 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                       Write(Html.Raw(Types.CommandCenterReportTypeCallInbound));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"AllProjectReports\": \"");

#line 35 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                              // Back to Labels for the all-reports and search captions;
                              // SearchProjectReportFolders is the last entry, so its closing quote
                              // is followed by no comma.
                              Write(Html.Raw(Labels.AllProjectReports));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"SearchProjectReports\": \"");

#line 36 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                                 Write(Html.Raw(Labels.SearchProjectReports));

#line default
#line hidden
                WriteLiteral("\",\r\n            \"SearchProjectReportFolders\": \"");

#line 37 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                                       Write(Html.Raw(Labels.SearchProjectReportFolders));

#line default
#line hidden
                // Closes resources and starts a second object holding the title, message, button
                // and check box texts for the delete confirmation.
                WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteItemResources = {\r\n            \"Title\": \"");

#line 40 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                  // Unlike the resources values, these four go through plain Write and are
                  // therefore HTML-encoded, so characters such as & or < appear as entities inside
                  // the JavaScript string.
                  Write(Titles.DeleteItems);

#line default
#line hidden
                WriteLiteral("\",\r\n            \"Message\": \"");

#line 41 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                    Write(BlockTexts.DeleteItems);

#line default
#line hidden
                WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

#line 42 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                           Write(Labels.Delete);

#line default
#line hidden
                WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

#line 43 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
                         Write(InlineTexts.DeleteItemsConfirmation);

#line default
#line hidden
                WriteLiteral("\"\r\n        };\r\n    </script>\r\n\r\n");

                WriteLiteral("    ");

#line 46 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
     
                   // Writes the helper's output for the CommandCenterReportType enum inside the
                   // scripts section; this page passes true as the last argument, where the
                   // publish page passes false.
                   Write(EnumHelpers.RenderJavascriptEnumDetails<CommandCenterReportType>(Html, null, true));

#line default
#line hidden
                WriteLiteral("\r\n");

#line 47 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
     
            });

#line default
#line hidden
            // Page body, written in place: a v-reports wrapper containing the header area and the
            // main content.
            WriteLiteral("\r\n<div");

            WriteLiteral(" class=\"v-reports\"");

            WriteLiteral(">\r\n    <div");

            WriteLiteral(" id=\"main-header\"");

            WriteLiteral(">\r\n");

            WriteLiteral("        ");

#line 51 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
   // Renders the shared _MainHeader partial with this view's model and view data; Html.Partial
   // returns an MvcHtmlString, so Write emits it unencoded.
   Write(Html.Partial("_MainHeader"));

#line default
#line hidden
            WriteLiteral("\r\n\r\n        <div");

            WriteLiteral(" class=\"toolbar\"");

            WriteLiteral(">            \r\n");

            WriteLiteral("            ");

#line 54 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
       // Builds the New drop-down from twelve options in this order. First come ten report types,
       // each paired with its HasAccessTo flag from the model and an attribute object whose
       // ReportType text matches a key in resources. Then comes an option built from (true, true),
       // and last a Folder option with class h-newFolder and no access flag. The trailing
       // arguments pass the New caption, the menu's CSS classes, "important" and
       // Model.CanCreateReports.
       Write(InputHelpers.RenderButtonDropDown(Html,new ButtonDropDownOptionModel[]{
                                new ButtonDropDownOptionModel(Resources.Types.CommandCenterReportTypeCallResult, Model.HasAccessToCallResult, new {cssClass = "h-newReport", ReportType = "CallResult"}),
                                new ButtonDropDownOptionModel(Resources.Types.CommandCenterReportTypeCapiTracking, Model.HasAccessToCapiTracking, new {cssClass = "h-newReport", ReportType = "CapiTracking"}),
                                new ButtonDropDownOptionModel(Resources.Types.CommandCenterReportTypeCrossTab, Model.HasAccessToCrossTab, new {cssClass = "h-newReport", ReportType = "CrossTab"}),
                                new ButtonDropDownOptionModel(Resources.Types.CommandCenterReportTypeMonitoring, Model.HasAccessToMonitoring, new {cssClass = "h-newReport", ReportType = "Monitoring"}),
                                new ButtonDropDownOptionModel(Resources.Types.CommandCenterReportTypeOpenEnd, Model.HasAccessToOpenEnd, new {cssClass = "h-newReport", ReportType = "OpenEnd"}),
                                new ButtonDropDownOptionModel(Resources.Types.CommandCenterReportTypePauseTime, Model.HasAccessToPauseTime, new {cssClass = "h-newReport", ReportType = "PauseTime"}),
                                new ButtonDropDownOptionModel(Resources.Types.CommandCenterReportTypeProductivity, Model.HasAccessToProductivity, new {cssClass = "h-newReport", ReportType = "Productivity"}),
                                new ButtonDropDownOptionModel(Resources.Types.CommandCenterReportTypeQuestionnaire, Model.HasAccessToQuestionnaire, new {cssClass = "h-newReport", ReportType = "Questionnaire"}),
                                new ButtonDropDownOptionModel(Resources.Types.CommandCenterReportTypeQuotas, Model.HasAccessToQuotas, new {cssClass = "h-newReport", ReportType = "Quotas"}),
                                new ButtonDropDownOptionModel(Resources.Types.CommandCenterReportTypeCallInbound, Model.HasAccessToCallInbound, new {cssClass = "h-newReport", ReportType = "CallInbound"}),
                                new ButtonDropDownOptionModel(true, true),
                                new ButtonDropDownOptionModel(Resources.Labels.Folder, new {cssClass = "h-newFolder"})}, Resources.Labels.New, "h-newReportMenu button-group-new", "important", Model.CanCreateReports));

#line default
#line hidden
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <div");

            WriteLiteral(" class=\"main-content full-width clear-fix\"");

            WriteLiteral(">\r\n        <div");

            // Both panels are written empty; the server puts no folder tree or report table into
            // them.
            WriteLiteral(" class=\"left-panel h-reportFolders\"");

            WriteLiteral("></div>\r\n        <div");

            WriteLiteral(" class=\"right-panel\"");

            WriteLiteral(">\r\n            <div");

            WriteLiteral(" class=\"h-reportsTable\"");

            WriteLiteral("></div>\r\n        </div>\r\n    </div>\r\n");

            WriteLiteral("    ");

#line 68 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
// Writes RootFolderId as a hidden input whose name and id come from the property, carrying the
// model's current value.
Write(Html.HiddenFor(x => x.RootFolderId));

#line default
#line hidden
            WriteLiteral("\r\n");

            WriteLiteral("    ");

#line 69 "..\..\Areas\Reporting\Views\Project\Index.cshtml"
// Same for CanManagePermissions; as a bool it renders its value as the text True or False.
Write(Html.HiddenFor(x => x.CanManagePermissions));

#line default
#line hidden
            WriteLiteral("\r\n</div>");
        }
    }
}
