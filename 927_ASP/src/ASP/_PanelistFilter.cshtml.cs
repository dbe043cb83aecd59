/*
 * Renders the panelist filter panel as HTML from a PanelistsFilterModel. Execute first emits a
 * script that sets a page variable from FilterIsMaximized. When the model is not a popup editor,
 * it then writes a header with a title and icons, and at the end a footer with Clear and Apply
 * buttons. The filter body is always written between them. The body holds a summary filled by the
 * _PanelistFilterChooser partial and a container tagged with the panel and filter ids. Four child
 * actions render their filter sections into that container in a fixed order, and all of them
 * receive the same filter definition and popup flag.
 */
namespace ASP
{
    using global::Resources;
    using System;
    using System.Dynamic;
    using System.IO.Compression;
    using System.Security;
    using System.Web;
    using System.Web.Mvc.Html;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Instrumentation;
    using A4Survey;
    using A4Survey.Areas.Panel.Models;


    #line 5 "..\..\Views\Panelists\Controls\_PanelistFilter.cshtml"

    #line default
    #line hidden

    public class _Page_Areas_Panel_Views_Panelists_Controls__PanelistFilter_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Panel.Models.PanelistsFilterModel>
    {
        public _Page_Areas_Panel_Views_Panelists_Controls__PanelistFilter_cshtml()
        {
        }
        protected global_asax ApplicationInstance
            => ((global_asax)(Context.ApplicationInstance));

        public override void Execute()
        {
            WriteLiteral("<script");
            WriteLiteral(" type=\"text/javascript\"");
            WriteLiteral(">\r\n    var filterIsMaximized = ");
            // Json.Encode turns the boolean into the JSON literal true or false. A plain Write of
            // a bool would emit True or False, which is not a valid JavaScript value.
            Write(Json.Encode(Model.FilterIsMaximized));
            WriteLiteral(";\r\n</script>\r\n\r\n");


#line 7 "..\..\Views\Panelists\Controls\_PanelistFilter.cshtml"
 
    // In a popup editor the header is left out, so only the script and the filter body are
    // rendered.
    if (!Model.IsPopupEditor)
    {

#line default
#line hidden
            WriteLiteral("    <div");
            WriteLiteral(" class=\"panelistfilter-header\"");
            WriteLiteral(">\r\n        <span>");


#line 10 "..\..\Views\Panelists\Controls\_PanelistFilter.cshtml"
             // Write HTML-encodes the localized label before it goes into the span.
             Write(Labels.PanelistsFilter);

#line default
#line hidden
            WriteLiteral("</span>\r\n        <div");
            WriteLiteral(" class=\"panelistfilter-header-icons\"");
            WriteLiteral(">\r\n            <span");
            WriteLiteral(" class=\"panelist-filter-expanded-view floatRight enterFullScreen\"");
            WriteLiteral("></span>\r\n            <span");
            WriteLiteral(" class=\"fa fa-angle-double-left toggle-respondent-filter\"");
            WriteLiteral("></span>\r\n        </div>\r\n    </div>\r\n");


#line 15 "..\..\Views\Panelists\Controls\_PanelistFilter.cshtml"
    }

#line default
#line hidden
            WriteLiteral("<div");
            WriteLiteral(" class=\"panelistfilter-body\"");
            WriteLiteral(">\r\n    <div");
            WriteLiteral(" class=\"section-always-visible\"");
            WriteLiteral(">\r\n        <div");
            WriteLiteral(" class=\"title v-respondentFilterSummary\"");
            WriteLiteral(">\r\n");
            WriteLiteral("            ");


#line 21 "..\..\Views\Panelists\Controls\_PanelistFilter.cshtml"
       // The chooser partial receives this same model, and its markup is placed inside the summary
       // title div.
       Write(Html.Partial("Controls/_PanelistFilterChooser", Model));

#line default
#line hidden
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <div");
            WriteLiteral(" class=\"section-content\"");
            WriteLiteral(">\r\n        <div");
            WriteLiteral(" class=\"sectionsContainer filterMainSection\"");
            WriteLiteral(" data-panelid=\"");


#line 25 "..\..\Views\Panelists\Controls\_PanelistFilter.cshtml"
                                                                                                // The panel id is HTML-encoded into the data-panelid
                                                                                                // attribute of the main section container.
                                                                                                Write(Model.PanelId);

#line default
#line hidden
            WriteLiteral("\"");
            WriteLiteral(" data-filterid=\"");


#line 25 "..\..\Views\Panelists\Controls\_PanelistFilter.cshtml"
                                                                                                                   // The filter id goes into data-filterid in the same
                                                                                                                   // way, right after the panel id.
                                                                                                                   Write(Model.FilterId);

#line default
#line hidden
            WriteLiteral("\"");
            // This attribute is a fixed literal and is not taken from IsPopupEditor. The popup
            // flag reaches the sections only through the route values passed to the child actions
            // below.
            WriteLiteral(" data-displayineditor=\"False\"");
            WriteLiteral(">\r\n            <div");
            WriteLiteral(" class=\"filterContent\"");
            WriteLiteral(">\r\n");


#line 27 "..\..\Views\Panelists\Controls\_PanelistFilter.cshtml"
                
#line default
#line hidden
            WriteLiteral("                ");
#line 27 "..\..\Views\Panelists\Controls\_PanelistFilter.cshtml"
           // Html.Action runs the BasicFilter action of the Panelists controller as a child
           // request and inserts its output here. FilterDefinition and IsPopupEditor are passed as
           // route values. The order of the four calls sets the order of the sections on the page.
           Write(Html.Action("BasicFilter", "Panelists", new { panelistFilterDefinition = Model.FilterDefinition, isInPopupEditor = Model.IsPopupEditor }));

#line default
#line hidden
            WriteLiteral("\r\n");


#line 28 "..\..\Views\Panelists\Controls\_PanelistFilter.cshtml"
                
#line default
#line hidden
            WriteLiteral("                ");
#line 28 "..\..\Views\Panelists\Controls\_PanelistFilter.cshtml"
           // No controller name is given here, so ActivityHistoryFilter resolves against the
           // controller of the current request.
           Write(Html.Action("ActivityHistoryFilter", new { panelistFilterDefinition = Model.FilterDefinition, isInPopupEditor = Model.IsPopupEditor }));

#line default
#line hidden
            WriteLiteral("\r\n");


#line 29 "..\..\Views\Panelists\Controls\_PanelistFilter.cshtml"
                
#line default
#line hidden
            WriteLiteral("                ");
#line 29 "..\..\Views\Panelists\Controls\_PanelistFilter.cshtml"
           // The data filter section gets the same definition and popup flag as the other
           // sections.
           Write(Html.Action("DataFilter", "Panelists", new { panelistFilterDefinition = Model.FilterDefinition, isInPopupEditor = Model.IsPopupEditor }));

#line default
#line hidden
            WriteLiteral("\r\n");


#line 30 "..\..\Views\Panelists\Controls\_PanelistFilter.cshtml"
                
#line default
#line hidden
            WriteLiteral("                ");
#line 30 "..\..\Views\Panelists\Controls\_PanelistFilter.cshtml"
           // The survey assignment section is the last of the four sections inside filterContent.
           Write(Html.Action("SurveyAssignmentFilter", "Panelists", new { panelistFilterDefinition = Model.FilterDefinition, isInPopupEditor = Model.IsPopupEditor }));

#line default
#line hidden
            WriteLiteral("\r\n                <div");
            // These clear divs end the floated content, once inside filterContent and once inside
            // the main section container.
            WriteLiteral(" class=\"clear\"");
            WriteLiteral("></div>\r\n            </div>\r\n            <div");
            WriteLiteral(" class=\"clear\"");
            WriteLiteral("></div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");


#line 37 "..\..\Views\Panelists\Controls\_PanelistFilter.cshtml"
 
    // The footer uses the same condition as the header, so a popup editor shows neither.
    if (!Model.IsPopupEditor)
    {

#line default
#line hidden
            WriteLiteral("    <div");
            WriteLiteral(" class=\"panelistfilter-footer\"");
            WriteLiteral(">\r\n        <div");
            WriteLiteral(" class=\"section-footer clearfix\"");
            WriteLiteral(">\r\n            <div");
            WriteLiteral(" class=\"buttons\"");
            WriteLiteral(">\r\n                <div");
            WriteLiteral(" class=\"link-button clearFilter\"");
            WriteLiteral(">");


#line 42 "..\..\Views\Panelists\Controls\_PanelistFilter.cshtml"
                                                       // The Clear link is a div with no inline handler,
                                                       // and only its clearFilter class identifies it.
                                                       Write(Labels.ClearFilter);

#line default
#line hidden
            WriteLiteral("</div>\r\n                <div");
            WriteLiteral(" class=\"button primary h-applyFilter\"");
            WriteLiteral(">");


#line 43 "..\..\Views\Panelists\Controls\_PanelistFilter.cshtml"
                                                              // The Apply button is likewise a plain div, marked
                                                              // by the h-applyFilter class, with an HTML-encoded
                                                              // label.
                                                              Write(Labels.ApplyFilter);

#line default
#line hidden
            WriteLiteral("</div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n");


#line 47 "..\..\Views\Panelists\Controls\_PanelistFilter.cshtml"
    }

#line default
#line hidden
        }
    }
}
#pragma warning restore 1591
