
/*
 * Renders the importation page of a project as HTML for a view whose model is a TaskModel, writing
 * markup in a fixed order straight to the response. Execute first registers a "scripts" section,
 * which writes a script bundle and an inline script holding two JavaScript objects of localized
 * strings; the section's content is written where the layout renders that section, not where it is
 * defined. It then writes the page body: a hidden ProjectId field, a header with an Actions menu
 * and a New menu, a child action that reports service status, and two empty containers.
 * Model.ProjectId is read twice, by the hidden field and by the child action.
 */
namespace ASP
{
    #line 1 "..\..\Areas\Project\Views\Importation\Index.cshtml"
    
    #line default
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Security;
    using System.Web.Mvc.Html;
    using System.Net.Http.Headers;
    using TelvoTia;
    using Evsano.API.Projects;
    using Evsano.API;
    using System.Web.Optimization;
    using A4Survey.Areas.Project.Models;
    using System.Web.Script.Serialization;
    using Evsano;

#line default
#line hidden

    #line 2 "..\..\Areas\Project\Views\Importation\Index.cshtml"

#line default
#line hidden

    #line 3 "..\..\Areas\Project\Views\Importation\Index.cshtml"

#line default
#line hidden

    #line 4 "..\..\Areas\Project\Views\Importation\Index.cshtml"

#line default
#line hidden

    #line 5 "..\..\Areas\Project\Views\Importation\Index.cshtml"

#line default
#line hidden

    #line 2 "..\..\Areas\Project\Views\Importation\Index.cshtml"
    using Resources;

#line default
#line hidden

    #line 3 "..\..\Areas\Project\Views\Importation\Index.cshtml"
    using System.Web.UI.HtmlControls;

#line default
#line hidden

    /// <summary>
    ///Razor_Areas_Project_Views_Importation_Index_cshtml
    ///</summary>
    public class _Page_Areas_Project_Views_Importation_Index_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
    {
        /// <summary>
        /// Takes no arguments and sets no state, so the framework can create the page without
        /// parameters and then supply the context, model and layout before calling Execute.
        /// </summary>
        public _Page_Areas_Project_Views_Importation_Index_cshtml()
        {
        }
        /// <summary>
        /// Gives the page the running application object as its concrete global_asax type rather
        /// than the base HttpApplication, so members of that type can be reached without a cast at
        /// each use.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                // A direct cast, not an "as" cast, so it throws InvalidCastException if the
                // context's application instance is of any other type, instead of returning null.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the whole page in one pass; each WriteLiteral call emits its text as is, while
        /// each Write call HTML-encodes a plain string but passes an IHtmlString such as the result
        /// of Html.Raw through unchanged.
        /// </summary>
        public override void Execute()
        {
            // Registers a delegate rather than writing output at once; the delegate runs when the
            // layout asks for the "scripts" section, so this block ends up wherever the layout
            // places it. If the layout never renders a section that was defined, MVC throws when
            // the page is rendered.
            this.DefineSection("scripts", new System.Web.WebPages.SectionWriter(delegate () {
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 48 "..\..\Areas\Project\Views\Importation\Index.cshtml"
// Emits script tags for the "~/bundles/project/importation" bundle; with bundle optimization off
// it writes one tag per file, and with it on a single tag pointing at the combined bundle URL.
Write(Scripts.Render("~/bundles/project/importation"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// Opens an inline script whose "resources" object maps fixed keys to localized text, so
// client-side script can read labels in the page's language; each value below is written between
// double quotes that the literals supply.
WriteLiteral(">\r\n\r\n        var resources = {\r\n            \"Id\": \"");

            
            #line 52 "..\..\Areas\Project\Views\Importation\Index.cshtml"
              // Html.Raw makes Write emit the resource text without HTML encoding, so characters
              // such as an ampersand or an apostrophe reach the JavaScript string exactly as
              // stored in the resource.
              Write(Html.Raw(Labels.Id));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Name\": \"");

            
            #line 53 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                Write(Html.Raw(Labels.Name));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Status\": \"");

            
            #line 54 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                  Write(Html.Raw(Labels.Status));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Progression\": \"");

            
            #line 55 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                        Write(Html.Raw(Labels.Progression));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DataSourceType\": \"");

            
            #line 56 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                          Write(Html.Raw(Labels.DataSourceType));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"FileName\": \"");

            
            #line 57 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                     Write(Html.Raw(Labels.Filename));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LastRun\": \"");

            
            #line 58 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                    // The key names on the left do not always match the resource names: "FileName"
                    // takes Labels.Filename, "CreationDate" takes Labels.CreatedOn and "Execute"
                    // takes Labels.ExecuteNow, so a rename on either side must keep this pairing.
                    Write(Html.Raw(Labels.LastRun));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CreationDate\": \"");

            
            #line 59 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                         Write(Html.Raw(Labels.CreatedOn));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ModifiedOn\": \"");

            
            #line 60 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                       Write(Html.Raw(Labels.ModifiedOn));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Stop\": \"");

            
            #line 61 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                  Write(Html.Raw(Labels.Stop));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Execute\": \"");

            
            #line 62 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                    Write(Html.Raw(Labels.ExecuteNow));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Delete\": \"");

            
            #line 63 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                    Write(Html.Raw(Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Copy\": \"");

            
            #line 64 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                  Write(Html.Raw(Labels.Copy));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Edit\": \"");

            
            #line 65 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                  Write(Html.Raw(Labels.Edit));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Completed\": \"");

            
            #line 66 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                      // From here the status entries come from Types rather than Labels, giving
                      // the localized display names for the task states Completed, Failed,
                      // Pending, Running and Stopped.
                      Write(Html.Raw(Types.TaskStatusCompleted));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Failed\": \"");

            
            #line 67 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                    Write(Html.Raw(Types.TaskStatusFailed));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Pending\": \"");

            
            #line 68 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                     Write(Html.Raw(Types.TaskStatusPending));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Running\": \"");

            
            #line 69 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                     Write(Html.Raw(Types.TaskStatusRunning));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Stopped\": \"");

            
            #line 70 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                     Write(Html.Raw(Types.TaskStatusStopped));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ExecuteNow\": \"");

            
            #line 71 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                       // Both "Execute" above and "ExecuteNow" here are written, from
                       // Labels.ExecuteNow and Types.ScheduleType_ExecuteNow respectively, so the
                       // object carries two separate texts for these two keys.
                       Write(Html.Raw(Types.ScheduleType_ExecuteNow));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Title\": \"");

            
            #line 72 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                 Write(Html.Raw(Labels.Title));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"UserName\": \"");

            
            #line 73 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                    Write(Html.Raw(Labels.UserName));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"NotAvailable\": \"");

            
            #line 74 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                        Write(Html.Raw(Labels.NotAvailable));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DownloadFile\": \"");

            
            #line 75 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                        Write(Html.Raw(Labels.DownloadFile));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SortSample\": \"");

            
            #line 76 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                       Write(Html.Raw(Labels.SortSample));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ImportHistory\": \"");

            
            #line 77 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                         Write(Html.Raw(Labels.ImportHistory));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"wrongFileExtension\": \"");

            
            #line 78 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                              // The one entry taken from ErrorMessages; it holds the text for a
                              // file with the wrong extension.
                              Write(Html.Raw(ErrorMessages.WrongFileExtension));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"PreviewImportation\": \"");

            
            #line 79 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                              Write(Html.Raw(Labels.PreviewImportation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"View\": \"");

            
            #line 80 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                 Write(Html.Raw(Labels.View));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ViewTaskHistory\": \"");

            
            #line 81 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                            Write(Html.Raw(Labels.ViewTaskHistory));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Properties\": \"");

            
            #line 82 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                        Write(Html.Raw(Labels.Properties));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DeleteTaskWarning\": \"");

            
            #line 83 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                             // Taken from BlockTexts; like every other value it is placed raw
                             // inside a double-quoted JavaScript string.
                             Write(Html.Raw(BlockTexts.DeleteTaskWarning));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchImportation\": \"");

            
            #line 84 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                              Write(Html.Raw(Labels.SearchImportation));

            
            #line default
            #line hidden
// Closes "resources" with no trailing comma after its last entry and opens a second object,
// confirmDeleteImportationsResources, which holds only the singular display name of an
// importation.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteImportationsResources = {\r\n         " +
"   \"SingularName\": \"");

            
            #line 88 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                          Write(Html.Raw(Labels.Importation));

            
            #line default
            #line hidden
// Closes the second object and the script tag; this is the last output of the section delegate,
// and everything after the closing delegate runs immediately as part of the page body.
WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

}));
WriteLiteral("\r\n");

// The outer wrapper div for the page body; every element written after it is nested inside until
// the closing tags in the final literal.
WriteLiteral("<div");

WriteLiteral(" class=\"import-sample v-importation\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

            
            #line 91 "..\..\Areas\Project\Views\Importation\Index.cshtml"
// Renders a hidden input whose name and id are "ProjectId" and whose value is taken from the
// model, so the project id is present in the page markup.
Write(Html.HiddenFor(x => x.ProjectId));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 94 "..\..\Areas\Project\Views\Importation\Index.cshtml"
   // Renders the "_MainHeader" partial view into the header before the toolbar; the partial
   // receives this page's model and view data unless it declares otherwise.
   Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"button-group dropdown-container h-optionsMenu button-group-actions\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"button dropdown-toggle\"");

WriteLiteral(">");

            
            #line 97 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                                                                                  // Write without Html.Raw, so this label is
                                                                                  // HTML-encoded, unlike the values inside the script
                                                                                  // section.
                                                                                  Write(Labels.Actions);

            
            #line default
            #line hidden
WriteLiteral("<span");

WriteLiteral(" class=\"icon-right fa fa-caret-down\"");

WriteLiteral("></span></div>\r\n                <ul");

WriteLiteral(" class=\"dropdown-menu\"");

WriteLiteral(">\r\n                    <li");

// The first of three Actions menu entries, each an anchor with href "#" so that following the link
// stays on the page; the entries are told apart only by their h- classes, with divider items
// between them.
WriteLiteral(" class=\"h-copyImportationFrom button-copyfrom\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 99 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                                                                                 Write(Labels.CopyImportationFrom);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                    <li");

WriteLiteral(" class=\"divider\"");

WriteLiteral("></li>\r\n                    <li");

WriteLiteral(" class=\"h-importHistory\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 101 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                                                  Write(Labels.ImportHistory);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                    <li");

WriteLiteral(" class=\"divider\"");

WriteLiteral("></li>\r\n                    <li");

WriteLiteral(" class=\"h-sortSample\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 103 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                                                Write(Labels.SortSample);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                </ul>\r\n            </div>            \r\n            ");

WriteLiteral("<div");

WriteLiteral(" class=\"button-group dropdown-container h-newImportationMenu button-group-new\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"button important dropdown-toggle\"");

WriteLiteral(">");

            
            #line 106 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                                                                                      // Opens the New menu, a second dropdown styled with
                                                                                      // the "important" class; it lists one entry per data
                                                                                      // source kind.
                                                                                      Write(Labels.New);

            
            #line default
            #line hidden
WriteLiteral("<span");

WriteLiteral(" class=\"icon-right fa fa-caret-down\"");

WriteLiteral("></span></div>\r\n                <ul");

WriteLiteral(" class=\"dropdown-menu\"");

WriteLiteral(">\r\n                    <li");

WriteLiteral(" class=\"h-newImportation\"");

// Each New entry carries a data-type attribute written in two parts: the literal opens the
// attribute and the next Write supplies its value, then a separate literal closes the quote.
WriteLiteral(" data-type=\"");

            
            #line 108 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                                                   // The cast to int writes the enum's numeric value
                                                   // rather than its name, so data-type holds a number
                                                   // while the visible link text comes from the
                                                   // matching Types resource.
                                                   Write((int)DtsTypes.Access);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 108 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                                                                                        // Encoded display name for the Access kind; the same
                                                                                        // three-step pattern repeats for CaseGenerator,
                                                                                        // CommandCenter, Csv, Txt and Xml, in that order.
                                                                                        Write(Types.DtsTypesAccess);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                    <li");

WriteLiteral(" class=\"h-newImportation\"");

WriteLiteral(" data-type=\"");

            
            #line 109 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                                                   Write((int)DtsTypes.CaseGenerator);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 109 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                                                                                                  Write(Types.DtsTypesCaseGenerator);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                    <li");

WriteLiteral(" class=\"h-newImportation\"");

WriteLiteral(" data-type=\"");

            
            #line 110 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                                                   Write((int)DtsTypes.CommandCenter);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 110 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                                                                                             Write(Types.DtsTypesCommandCenter);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                    <li");

WriteLiteral(" class=\"h-newImportation\"");

WriteLiteral(" data-type=\"");

            
            #line 111 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                                                   Write((int)DtsTypes.Csv);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 111 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                                                                                    Write(Types.DtsTypesCsv);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                    <li");

WriteLiteral(" class=\"h-newImportation\"");

WriteLiteral(" data-type=\"");

            
            #line 112 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                                                   Write((int)DtsTypes.Txt);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 112 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                                                                                     Write(Types.DtsTypesTxt);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                    <li");

WriteLiteral(" class=\"h-newImportation\"");

WriteLiteral(" data-type=\"");

            
            #line 113 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                                                   Write((int)DtsTypes.Xml);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 113 "..\..\Areas\Project\Views\Importation\Index.cshtml"
                                                                                    Write(Types.DtsTypesXml);

            
            #line default
            #line hidden
// Closes the New menu, its container and the toolbar, then opens the header-info area that follows
// the toolbar inside the header.
WriteLiteral("</a></li>\r\n                </ul>\r\n            </div>\r\n        </div>\r\n      " +
"  ");

WriteLiteral("<div");

WriteLiteral(" class=\"header-info\"");

WriteLiteral(">\r\n");

            
            #line 117 "..\..\Areas\Project\Views\Importation\Index.cshtml"
// Runs the VerifyServiceServerStatus child action with a route value ProjectId and writes its
// result straight to the output at this point, rather than returning a string; Model.ProjectId is
// read directly here, so a null model throws a NullReferenceException.
Html.RenderAction("VerifyServiceServerStatus", new { ProjectId = Model.ProjectId });

            
            #line default
            #line hidden
// Closes header-info and the main header, then opens the main content area below them.
WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

// Left empty by this page; nothing in Execute writes rows into this container.
WriteLiteral(" class=\"h-importationTable\"");

WriteLiteral("></div>\r\n        <div");

// Also written empty, as a container for status messages.
WriteLiteral(" class=\"status-message v-statusMessage\"");

// Closes the main content and the outer wrapper div; this is the last output written by Execute.
WriteLiteral("></div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
