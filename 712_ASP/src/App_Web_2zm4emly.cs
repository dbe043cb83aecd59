/*
 * Renders the survey reports index page from a ReportsModel. A "scripts" section emits a script
 * bundle, two JavaScript objects of localized texts (general labels and delete-confirmation
 * texts), and enum details for three report types. The body writes a header partial, a "New"
 * drop-down whose report entries depend on the model's access flags, two empty panel containers,
 * and hidden inputs for the root folder id and the permissions flag. A second class exposes static
 * creators, each returning a new instance of one Survey reporting view page.
 */
namespace ASP
{
    using System;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.WebPages;
    using A4Survey.Models;
    using A4Survey.Areas.Reporting.Models;
    using A4Survey.Helpers;
    
    #line 5 "/Areas/Reporting/Views/Survey/Index.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    using Evsano.API.Enums;

    /// <summary>
    /// Because the base is WebViewPage&lt;ReportsModel&gt;, Model below is typed as ReportsModel,
    /// so its flags and ids are read without casts.
    /// </summary>
    public class _Page_Areas_Reporting_Views_Survey_Index_cshtml : System.Web.Mvc.WebViewPage<ReportsModel>  
    {
        public _Page_Areas_Reporting_Views_Survey_Index_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application instance to global_asax; the cast throws
        /// InvalidCastException if the running application object is of another type. Execute never
        /// reads this property.
        /// </summary>
        protected global_asax ApplicationInstance
        {
    		get
    		{ 
    			return ((global_asax)(Context.ApplicationInstance)); 
            }
        }
        /// <summary>
        /// Writes the page strictly in sequence, so the order of the Write and WriteLiteral calls
        /// is the order of the HTML; moving a call moves its output.
        /// </summary>
        public override void Execute()
        {

WriteLiteral("\r\n");

// The lambda is only registered here. Its body runs when the layout renders the "scripts" section,
// so its output does not appear at this point in the body.
DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 10 "/Areas/Reporting/Views/Survey/Index.cshtml"
// Scripts.Render emits script tags for the bundle: one combined tag or one per file, depending on
// the bundle optimization settings.
Write(Scripts.Render("~/bundles/reporting/survey"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// Opens a JavaScript object literal of label texts under fixed keys; the surrounding literals
// supply each value's opening and closing double quotes.
WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

            
            #line 13 "/Areas/Reporting/Views/Survey/Index.cshtml"
               // Html.Raw writes the label text without HTML encoding, so characters such as & or
               // < reach the script string unchanged.
               Write(Html.Raw(Resources.Labels.Id));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Name\": \"");

            
            #line 14 "/Areas/Reporting/Views/Survey/Index.cshtml"
                 Write(Html.Raw(Resources.Labels.Name));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Description\": \"");

            
            #line 15 "/Areas/Reporting/Views/Survey/Index.cshtml"
                        Write(Html.Raw(Resources.Labels.Description));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Folder\": \"");

            
            #line 16 "/Areas/Reporting/Views/Survey/Index.cshtml"
                   Write(Html.Raw(Resources.Labels.Folder));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Type\": \"");

            
            #line 17 "/Areas/Reporting/Views/Survey/Index.cshtml"
                 Write(Html.Raw(Resources.Labels.Type));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CreatedOn\": \"");

            
            #line 18 "/Areas/Reporting/Views/Survey/Index.cshtml"
                      Write(Html.Raw(Resources.Labels.CreatedOn));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ModifiedOn\": \"");

            
            #line 19 "/Areas/Reporting/Views/Survey/Index.cshtml"
                       Write(Html.Raw(Resources.Labels.ModifiedOn));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ModifiedBy\": \"");

            
            #line 20 "/Areas/Reporting/Views/Survey/Index.cshtml"
                       Write(Html.Raw(Resources.Labels.ModifiedBy));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ViewEdit\": \"");

            
            #line 21 "/Areas/Reporting/Views/Survey/Index.cshtml"
                     Write(Html.Raw(Resources.Labels.ViewEdit));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Delete\": \"");

            
            #line 22 "/Areas/Reporting/Views/Survey/Index.cshtml"
                  Write(Html.Raw(Resources.Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Properties\": \"");

            
            #line 23 "/Areas/Reporting/Views/Survey/Index.cshtml"
                       Write(Html.Raw(Resources.Labels.Properties));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"EditPermissions\": \"");

            
            #line 24 "/Areas/Reporting/Views/Survey/Index.cshtml"
                             Write(Html.Raw(Resources.Labels.EditPermissions));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Quotas\": \"");

            
            #line 25 "/Areas/Reporting/Views/Survey/Index.cshtml"
                   // These three keys take their text from Resources.Types rather than
                   // Resources.Labels, matching the three report types offered in the New menu
                   // below.
                   Write(Html.Raw(Resources.Types.A4SReportTypeQuotas));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CrossTab\": \"");

            
            #line 26 "/Areas/Reporting/Views/Survey/Index.cshtml"
                    Write(Html.Raw(Resources.Types.A4SReportTypeCrossTab));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"OpenEnd\": \"");

            
            #line 27 "/Areas/Reporting/Views/Survey/Index.cshtml"
                   Write(Html.Raw(Resources.Types.A4SReportTypeOpenEnd));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"AllSurveyReports\": \"");

            
            #line 28 "/Areas/Reporting/Views/Survey/Index.cshtml"
                             Write(Html.Raw(Resources.Labels.AllSurveyReports));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchSurveyReports\": \"");

            
            #line 29 "/Areas/Reporting/Views/Survey/Index.cshtml"
                               Write(Html.Raw(Resources.Labels.SearchSurveyReports));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchSurveyReportFolders\": \"");

            
            #line 30 "/Areas/Reporting/Views/Survey/Index.cshtml"
                                     Write(Html.Raw(Resources.Labels.SearchSurveyReportFolders));

            
            #line default
            #line hidden
// The literal is split across two source lines but still writes the key "Title".
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteItemResources = {\r\n            \"Tit" +
"le\": \"");

            
            #line 34 "/Areas/Reporting/Views/Survey/Index.cshtml"
               // Unlike the labels object, these values go through Write without Html.Raw, so they
               // are HTML-encoded; an ampersand, for example, is written as an entity inside the
               // JavaScript string.
               Write(Resources.Titles.DeleteItems);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 35 "/Areas/Reporting/Views/Survey/Index.cshtml"
                 Write(Resources.BlockTexts.DeleteItems);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 36 "/Areas/Reporting/Views/Survey/Index.cshtml"
                          // Uses the same Delete label text as the "Delete" key in the labels
                          // object.
                          Write(Resources.Labels.Delete);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 37 "/Areas/Reporting/Views/Survey/Index.cshtml"
                         Write(Resources.InlineTexts.DeleteItemsConfirmation);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n    </script>\r\n\r\n");

WriteLiteral("    ");

            
            #line 42 "/Areas/Reporting/Views/Survey/Index.cshtml"
// Passes the same three report types (Quotas, CrossTab, OpenEnd) used in the resources object and
// the New menu; the helper's result is written as returned.
Write(EnumHelpers.RenderJavascriptEnumDetails(Html, new []{A4SReportType.Quotas, A4SReportType.CrossTab, A4SReportType.OpenEnd}, true)
);

            
            #line default
            #line hidden
WriteLiteral("\r\n");

});

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-reports\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 47 "/Areas/Reporting/Views/Survey/Index.cshtml"
   // Html.Partial renders the _MainHeader view inline at this point, sharing this page's view
   // data.
   Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 50 "/Areas/Reporting/Views/Survey/Index.cshtml"
       // Each report-type entry pairs its display text with the model's access flag for that type
       // and an anonymous attribute object whose h-newReport class and A4SReportType value carry
       // the type name. The folder entry takes no access flag. Model.CanCreateReports is passed to
       // the helper as the final argument.
       Write(InputHelpers.RenderButtonDropDown(Html, new[]{
                new ButtonDropDownOptionModel(Resources.Types.A4SReportTypeQuotas, Model.HasAccessToQuotas,
                    new {@class = "h-newReport", A4SReportType = "Quotas"}),
                new ButtonDropDownOptionModel(Resources.Types.A4SReportTypeCrossTab, Model.HasAccessToCrossTab,
                new {@class = "h-newReport", A4SReportType = "CrossTab"}),
                new ButtonDropDownOptionModel(Resources.Types.A4SReportTypeOpenEnd, Model.HasAccessToOpenEnd,
                    new {@class = "h-newReport", A4SReportType = "OpenEnd"}),
                new ButtonDropDownOptionModel(true, true),
                new ButtonDropDownOptionModel(Resources.Labels.Folder, new {@class = "h-newFolder"})}, 
            Resources.Labels.New, "h-newReportMenu button-group-new", "important", Model.CanCreateReports));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content full-width clear-fix\"");

WriteLiteral(">\r\n        <div");

// Both panels are written empty; their classes are their only content.
WriteLiteral(" class=\"left-panel h-reportFolders\"");

WriteLiteral("></div>\r\n        <div");

WriteLiteral(" class=\"right-panel\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"h-reportsTable\"");

WriteLiteral("></div>\r\n        </div>\r\n    </div>\r\n");

WriteLiteral("    ");

            
            #line 67 "/Areas/Reporting/Views/Survey/Index.cshtml"
// HiddenFor writes an input of type hidden, named after the property, that holds RootFolderId as
// text.
Write(Html.HiddenFor(x => x.RootFolderId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 68 "/Areas/Reporting/Views/Survey/Index.cshtml"
// Same for CanManagePermissions; the bool is written in its string form.
Write(Html.HiddenFor(x => x.CanManagePermissions));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>");

        }
    }
}
namespace __ASP
{
    using System;
    
    /// <summary>
    /// DebuggerNonUserCode makes the debugger treat these members as non-user code and step over
    /// them.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_2zm4emly
    {
        /// <summary>
        /// The private constructor prevents instances of the factory from being created outside the
        /// class.
        /// </summary>
        private FastObjectFactory_app_web_2zm4emly()
        {
        }
        /// <summary>
        /// Each creator builds a new page object on every call and returns it typed as object;
        /// nothing is cached.
        /// </summary>
        private static object Create_ASP__Page_Areas_Reporting_Views_Survey_EditFolder_cshtml()
        {
            return new ASP._Page_Areas_Reporting_Views_Survey_EditFolder_cshtml();
        }
        private static object Create_ASP__Page_Areas_Reporting_Views_Survey_Publish_cshtml()
        {
            return new ASP._Page_Areas_Reporting_Views_Survey_Publish_cshtml();
        }
        private static object Create_ASP__Page_Areas_Reporting_Views_Survey_PublishItem_cshtml()
        {
            return new ASP._Page_Areas_Reporting_Views_Survey_PublishItem_cshtml();
        }
        private static object Create_ASP__Page_Areas_Reporting_Views_Survey_Index_cshtml()
        {
            // Creates the index page class defined above.
            return new ASP._Page_Areas_Reporting_Views_Survey_Index_cshtml();
        }
    }
}
