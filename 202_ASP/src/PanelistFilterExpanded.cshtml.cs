#pragma warning disable 1591

namespace ASP {
    using System;
    using System.IO;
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
    using A4Survey;
    using Evsano.API;
    using A4Survey.Helpers;
    using Resources;

using A4Survey.Areas.Panel.Models;

    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "3.5.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Panel/Views/Panelists/PanelistFilterExpanded.cshtml")]
    public class _Page_Areas_Panel_Views_Panelists_PanelistFilterExpanded_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Panel.Models.PanelistsFilterModel> {

#line hidden
        public _Page_Areas_Panel_Views_Panelists_PanelistFilterExpanded_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            
            #line 5 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
  
    Layout = "~/Views/Shared/_LayoutDialog.cshtml";


            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 9 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
 DefineSection("styles", () => {

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 11 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
Write(Styles.Render("~/Content/Style/Fancybox/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 12 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
Write(Styles.Render("~/Content/Style/Panel/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 13 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
});

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 15 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
DefineSection("scripts", () => {

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 17 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
Write(Scripts.Render("~/bundles/panel/ExpandedPanelistFilter"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

            
            #line 19 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
Write(SecurityHelper.WriteSecurityJS(true, true));

            
            #line default
            #line hidden
WriteLiteral("\r\n    var isSampleEditor = false;\r\n    var enablePanelistTraceability = true;\r\n    var localizableTexts = {\r\n        \"Variable\": \"");

            
            #line 22 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                Write(Html.Raw(Labels.Variable));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Value\": \"");

            
            #line 23 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
              Write(Html.Raw(Labels.Value));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Date\": \"");

            
            #line 24 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
             Write(Labels.Date);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"NumberOfDays\": \"");

            
            #line 25 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                     Write(Labels.NumberofDays);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n    }\r\n\r\n        var localizableTexts = {\r\n            \"Yes\": \"");

            
            #line 29 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
               Write(Labels.Yes);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"No\": \"");

            
            #line 30 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
              Write(Labels.No);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Yes\": \"");

            
            #line 31 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                Write(Labels.NotSpecified);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Male\": \"");

            
            #line 32 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                 Write(Labels.Male);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Female\": \"");

            
            #line 33 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                   Write(Labels.Female);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Name\": \"");

            
            #line 34 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                 Write(Labels.Name);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Save\": \"");

            
            #line 35 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                 Write(Labels.Save);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Cancel\": \"");

            
            #line 36 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                   Write(Labels.Cancel);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Collapse\": \"");

            
            #line 37 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                     Write(Labels.Collapse);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Expand\": \"");

            
            #line 38 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                   Write(Labels.Expand);

            
            #line default
            #line hidden
WriteLiteral(" \",\r\n            \"Variable\": \"");

            
            #line 39 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                     Write(Labels.Variable);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Value\": \"");

            
            #line 40 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                  Write(Labels.Value);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Date\": \"");

            
            #line 41 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                 Write(Labels.Date);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"NumberOfDays\": \"");

            
            #line 42 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                         Write(Labels.NumberofDays);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        }\r\n        var panelistsLocalizableTexts = {\r\n            \"Anonymize" +
"\": \"");

            
            #line 45 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                  Write(Labels.Anonymize);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Anonymized\": \"");

            
            #line 46 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                    Write(Labels.Anonymized);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Title\": \"");

            
            #line 47 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                  Write(Titles.AnonymizeAllPanelists);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 48 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                    Write(Html.Raw(BlockTexts.AnonymizeAllPanelists));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\":\"");

            
            #line 49 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                         Write(Html.Raw(Labels.AnonymizeAllPanelistsConfirmation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CancelButton\": \"");

            
            #line 50 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                       Write(Labels.Close);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 51 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                        Write(Html.Raw(InlineTexts.AnonymizeAllPanelistsConfirmation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"History\": \"");

            
            #line 52 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                   Write(Labels.History);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Points\": \"");

            
            #line 53 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                  Write(Labels.Points);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Edit\": \"");

            
            #line 54 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                 Write(Html.Raw(Labels.Edit));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Delete\": \"");

            
            #line 55 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                   Write(Html.Raw(Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Surveys\": \"");

            
            #line 56 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                    Write(Html.Raw(Labels.Surveys));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ApplyFilterError\": \"");

            
            #line 57 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                        Write(ErrorMessages.ApplyFilterError);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Email\": \"");

            
            #line 58 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                 Write(Labels.Email);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Phone\": \"");

            
            #line 59 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                 Write(Labels.Phone);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"FirstName\": \"");

            
            #line 60 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                      Write(Html.Raw(Labels.FirstName));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LastName\": \"");

            
            #line 61 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                     Write(Labels.LastName);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Groups\": \"");

            
            #line 62 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                  Write(Labels.Groups);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Deactivate\": \"");

            
            #line 63 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                      Write(Labels.Deactivate);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Activate\": \"");

            
            #line 64 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                    Write(Labels.Activate);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Status\": \"");

            
            #line 65 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                  Write(Labels.Status);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"UserName\": \"");

            
            #line 66 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                     Write(Labels.UserName);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Groups\": \"");

            
            #line 67 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                  Write(Labels.Groups);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchPanelists\": \"");

            
            #line 68 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                          Write(Html.Raw(Labels.SearchPanelists));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CreatedOn\": \"");

            
            #line 69 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                     Write(Html.Raw(Labels.CreatedOn));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmedOn\": \"");

            
            #line 70 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                       Write(Html.Raw(Labels.ConfirmedOn));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"FilteredActionText\": \"");

            
            #line 71 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                              Write(Labels.Filtered);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SelectedActionText\": \"");

            
            #line 72 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                              Write(Labels.Selected);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SendConfirmationLink\": \"");

            
            #line 73 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                              Write(Labels.SendConfirmationLink);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"PointTransactions\": \"");

            
            #line 74 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                              Write(Labels.PointTransactions);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n        var confirmDeletePanelistsResources = {\r\n            \"Title" +
"\": \"");

            
            #line 77 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                  Write(Titles.DeleteAllPanelists);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 78 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                    Write(BlockTexts.DeleteAllPanelists);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\":\"");

            
            #line 79 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                         Write(Html.Raw(Labels.DeleteAllPanelistsConfirmation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 80 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                        Write(Html.Raw(InlineTexts.DeleteAllPanelistsConfirmation));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n        var confirmDeleteFilterResources = {\r\n            \"Title" +
"\": \"");

            
            #line 83 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                  Write(Titles.DeleteItems);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 84 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                    Write(BlockTexts.DeleteFilter);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 85 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                         Write(Labels.Delete);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 86 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                        Write(Html.Raw(InlineTexts.DeleteItemsConfirmation));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n        var filterLocalizableTexts = {\r\n            \"SaveF" +
"ilterTitle\": \"");

            
            #line 89 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                       Write(Titles.SaveFilter);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n        var panelistErrorMessages = {\r\n            \"ActivityO" +
"ptionError\": \'");

            
            #line 92 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                      Write(ErrorMessages.ActionError);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n            \"FieldIsRequiredError\": \'");

            
            #line 93 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                          Write(ErrorMessages.RequiredField);

            
            #line default
            #line hidden
WriteLiteral("\'\r\n        };\r\n</script>\r\n");

            
            #line 96 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
});

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" id=\"ExpandedPanelistFilter\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"modernEditor compact\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 99 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                           Write(Labels.PanelistsFilter);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"panelistFilter v-panelistFilter modalPopupView\"");

WriteLiteral(">\r\n");

            
            #line 102 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 102 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
               Html.RenderPartial("Controls/_PanelistFilter", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"footer\"");

WriteLiteral(">\r\n                <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" id=\"submit1\"");

WriteLiteral(" class=\"button primary h-applyPanelistExpandedFilter\"");

WriteAttribute("value", Tuple.Create(" value=\"", 5157), Tuple.Create("\"", 5194)
            
            #line 106 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
, Tuple.Create(Tuple.Create("", 5165), Tuple.Create<System.Object, System.Int32>(Resources.Labels.ApplyFilter
            
            #line default
            #line hidden
, 5165), false)
);

WriteLiteral(" />\r\n                <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"button link-button clearFilter\"");

WriteAttribute("value", Tuple.Create(" value=\"", 5275), Tuple.Create("\"", 5312)
            
            #line 107 "..\..\Areas\Panel\Views\Panelists\PanelistFilterExpanded.cshtml"
, Tuple.Create(Tuple.Create("", 5283), Tuple.Create<System.Object, System.Int32>(Resources.Labels.ClearFilter
            
            #line default
            #line hidden
, 5283), false)
);

WriteLiteral(" />\r\n            </div>\r\n        </div>\r\n    </div>");

        }
    }
}
#pragma warning restore 1591
