/*
 * Renders the sample-import page of the survey distribute area as a view typed to
 * SampleImportationModel, reading the model only for its CanModify flag. Execute first registers a
 * scripts section and a styles section, then writes the page body. The scripts section emits a
 * script bundle and an inline script that builds two JavaScript objects of localized labels,
 * followed by the SecurityHelper output for CanModify. The body holds a header with a shared
 * partial, a dropdown of import types and a child action's output, then two containers left empty.
 * Warning 1591, missing XML documentation on public members, is disabled here and restored after
 * the namespace.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using A4Survey;
    using A4Survey.Models;
    using Evsano.Resources;
    
    #line 1 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
    using A4Survey.Areas.Survey.Distribute.Models;
    
    #line default
    #line hidden
    
    #line 1 "\..\..\Areas\Survey\Views\Shared\Metadata.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 3 "\..\..\Areas\Survey\Views\Shared\Metadata.cshtml"
    
    #line default
    #line hidden
    
    /// <summary>
    /// Deriving from WebViewPage&lt;SampleImportationModel&gt; types the Model property, so
    /// Model.CanModify below is checked against that class when this code is built.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Survey_Views_Distribute_ImportSample_cshtml : System.Web.Mvc.WebViewPage<SampleImportationModel>
    {
        /// <summary>
        /// The constructor does nothing; all output comes from Execute.
        /// </summary>
        public _Page_Areas_Survey_Views_Distribute_ImportSample_cshtml()
        {
        }
        /// <summary>
        /// Gives typed access to the running HttpApplication, but nothing in Execute reads it.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                // A direct cast, so it throws InvalidCastException if the application instance is
                // not a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Output is produced in call order: the two DefineSection calls only store delegates, and
        /// then the body markup is written straight to the page's output.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("\r\n");

// The lambda is not run here; it runs when the layout renders the "scripts" section, so its output
// appears wherever the layout places that section.
DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 16 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
// Scripts.Render writes script tags for the bundle: one tag for the bundled file when
// optimizations are on, otherwise one tag per file. Because this comes before the inline script,
// bundle code that runs as soon as it loads executes before the resources objects below exist.
Write(Scripts.Render("~/bundles/survey/distribute/importSample"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// Opens a global resources object whose keys are fixed strings and whose values are localized
// labels. Html.Raw inserts each label without HTML encoding, so a label such as "A & B" lands in
// the JavaScript string exactly as written.
WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

            
            #line 19 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
              // Each value is written between the literal quotes emitted before and after it,
              // giving lines such as "Id": "<label>",.
              Write(Html.Raw(Resources.Labels.Id));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Name\": \"");

            
            #line 20 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                Write(Html.Raw(Resources.Labels.Name));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Status\": \"");

            
            #line 21 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                  Write(Html.Raw(Resources.Labels.Status));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Progression\": \"");

            
            #line 22 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                        Write(Html.Raw(Resources.Labels.Progression));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CaseCount\": \"");

            
            #line 23 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                     Write(Html.Raw(Resources.Labels.CaseCount));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Description\": \"");

            
            #line 24 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                        Write(Html.Raw(Resources.Labels.Description));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DataSourceType\": \"");

            
            #line 25 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                          Write(Html.Raw(Resources.Labels.DataSourceType));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"FileName\": \"");

            
            #line 26 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                    Write(Html.Raw(Resources.Labels.Filename));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SendDate\": \"");

            
            #line 27 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                     Write(Html.Raw(Resources.Labels.SendDate));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LastExecutionDate\": \"");

            
            #line 28 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                              Write(Html.Raw(Resources.Labels.LastRun));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LastExecutionResult\": \"");

            
            #line 29 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                                Write(Html.Raw(Resources.Labels.LastExecutionResult));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CreationDate\": \"");

            
            #line 30 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                         Write(Html.Raw(Resources.Labels.CreatedOn));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ScheduleType\": \"");

            
            #line 31 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                        Write(Html.Raw(Resources.Labels.ScheduleType));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Stop\": \"");

            
            #line 32 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                  Write(Html.Raw(Resources.Labels.Stop));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Execute\": \"");

            
            #line 33 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                    Write(Html.Raw(Resources.Labels.ExecuteNow));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Delete\": \"");

            
            #line 34 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                    Write(Html.Raw(Resources.Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DeleteAndRemoveCases\": \"");

            
            #line 35 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                              Write(Html.Raw(Resources.Labels.DeleteAndRemoveCases));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Copy\": \"");

            
            #line 36 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                  Write(Html.Raw(Resources.Labels.Copy));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"History\": \"");

            
            #line 37 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                    Write(Html.Raw(Resources.Labels.History));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"View\": \"");

            
            #line 38 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                  Write(Html.Raw(Resources.Labels.View));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DeleteAndRemoveCases\": \"");

            
            #line 39 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                              Write(Html.Raw(Resources.Labels.DeleteAndRemoveCases));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"NextRun\": \"");

            
            #line 40 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                    Write(Html.Raw(Resources.Labels.NextRun));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Edit\": \"");

            
            #line 41 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                  Write(Html.Raw(Resources.Labels.Edit));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DeleteAndRemoveCases\": \"");

            
            #line 42 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                              Write(Html.Raw(Resources.Labels.DeleteAndRemoveCases));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Completed\": \"");

            
            #line 43 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                       Write(Html.Raw(Resources.Types.TaskStatusCompleted));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Failed\": \"");

            
            #line 44 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                   Write(Html.Raw(Resources.Types.TaskStatusFailed));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Pending\": \"");

            
            #line 45 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                    Write(Html.Raw(Resources.Types.TaskStatusPending));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Running\": \"");

            
            #line 46 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                    Write(Html.Raw(Resources.Types.TaskStatusRunning));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Stopped\": \"");

            
            #line 47 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                    Write(Html.Raw(Resources.Types.TaskStatusStopped));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"NotScheduled\": \"");

            
            #line 48 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                         Write(Html.Raw(Resources.Types.ScheduleType_NotScheduled));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Scheduled\": \"");

            
            #line 49 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                       Write(Html.Raw(Resources.Types.ScheduleType_Scheduled));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ExecuteNow\": \"");

            
            #line 50 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                      Write(Html.Raw(Resources.Types.ScheduleType_ExecuteNow));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"EditSchedule\": \"");

            
            #line 51 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                         Write(Html.Raw(Resources.Labels.EditSchedule));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Properties\": \"");

            
            #line 52 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                        Write(Html.Raw(Resources.Labels.Properties));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchImportSamples\": \"");

            
            #line 53 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                              Write(Html.Raw(Resources.Labels.SearchImportSamples));

            
            #line default
            #line hidden
// The two joined literals close the resources object and open confirmDeleteImportationsResources,
// which holds the title, message, checkbox text and button text for a delete confirmation.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteImportationsResources = {\r\n          " +
"  \"Title\": \"");

            
            #line 58 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                Write(Html.Raw(Resources.Titles.DeleteItems));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 59 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                  Write(Html.Raw(Resources.BlockTexts.DeleteItems));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 60 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                        Write(Html.Raw(Resources.InlineTexts.DeleteItemsConfirmation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 61 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
                         // Unlike the other values, this one uses plain Write, which HTML-encodes
                         // the string, so an ampersand in the Delete label appears as &amp; in
                         // this value.
                         Write(Resources.Labels.Delete);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n\r\n");

WriteLiteral("        ");

            
            #line 64 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
   // Whatever SecurityHelper.WriteCanModify returns for Model.CanModify is written inside the
   // script element, just before it closes, so it lands in script context rather than in page
   // markup.
   Write(SecurityHelper.WriteCanModify(Model.CanModify));

            
            #line default
            #line hidden
// Closes the inline script; the scripts section ends with the lambda below.
WriteLiteral("\r\n    </script>\r\n");

});

WriteLiteral("\r\n");

// Like the scripts section, this delegate is only stored and runs when the layout renders
// "styles".
DefineSection("styles", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 68 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
// Styles.Render emits link tags for the stylesheet bundle, either one for the bundled file or one
// per file depending on whether optimizations are enabled.
Write(Styles.Render("~/Content/Style/Survey/Distribute/ImportSample/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

});

// Body markup begins here; the outer div carries both an id and the import-sample classes, and
// everything up to the end of Execute is nested inside it.
WriteLiteral("\r\n<div");

WriteLiteral(" id=\"importSampleContainer\"");

WriteLiteral(" class=\"import-sample v-importSample\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 73 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
   // Html.Partial renders the "_MainHeader" partial view and returns its HTML, which Write adds to
   // the header at this point.
   Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 75 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
       // Builds a "New" dropdown of import types. Every option carries the h-newImportation class
       // and a numeric data-method value; the values do not follow the menu order. Two options
       // also carry the hidden class, so they are in the markup but styled hidden. The remaining
       // string and boolean arguments go to RenderButtonDropDown as given.
       Write(Html.RenderButtonDropDown(new[] {
                                        new ButtonDropDownOptionModel(Resources.Types.CSV, new { @class = "h-newImportation", data_method = 4 }),
                                        new ButtonDropDownOptionModel(Resources.Types.Excel, new { @class = "h-newImportation", data_method = 7 }),
                                        new ButtonDropDownOptionModel(Resources.Types.CaseGenerator, new { @class = "h-newImportation", data_method = 2 }),
                                        new ButtonDropDownOptionModel(Resources.Types.TXT, new { @class = "h-newImportation", data_method = 5 }),
                                        new ButtonDropDownOptionModel(Resources.Types.Access, new { @class = "h-newImportation", data_method = 0 }),
                                        new ButtonDropDownOptionModel(Resources.Types.OpenEndForCoding, new { @class = "h-newImportation", data_method = 6 }),
                                        new ButtonDropDownOptionModel(Resources.Types.Archive, new { @class = "h-newImportation", data_method = 11 }),
                                        new ButtonDropDownOptionModel(Resources.Types.EvsanoSurvey, new { @class = "h-newImportation hidden", data_method = 1 }),
                                        new ButtonDropDownOptionModel(Resources.Types.CommandCenter, new { @class = "h-newImportation hidden", data_method = 3 })
                                    },
                                    Resources.Labels.New,
                                    "h-newSampleIMportationMenu button-group-new", "important", true));

            
            #line default
            #line hidden
// Closes the toolbar and opens the header-info block that holds the service status output.
WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"header-info\"");

WriteLiteral(">\r\n");

            
            #line 87 "\..\..\Areas\Survey\Views\Distribute\ImportSample.cshtml"
            // RenderAction runs the VerifyServiceServerStatus child action and writes its result
            // directly to the output at this spot, unlike Html.Action, which returns a string. A
            // fixed service type name is passed as the serviceType route value.
            Html.RenderAction("VerifyServiceServerStatus", new { serviceType = "Torrira Task Server" });

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

// The server writes nothing inside this table container; the page only provides the element and
// its h-importSampleTable class.
WriteLiteral(" class=\"h-importSampleTable\"");

WriteLiteral("></div>\r\n        <div");

// The status message area is likewise emitted empty, with the status-message and v-statusMessage
// classes.
WriteLiteral(" class=\"status-message v-statusMessage\"");

// Closes the main-content div and the outer container; nothing is written after this, so the body
// ends without a trailing newline.
WriteLiteral("></div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
