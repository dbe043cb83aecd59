/*
 * Renders the dialog page for creating or editing one workflow, placed inside the shared dialog
 * layout. Execute runs top to bottom: it sets the layout, registers a styles section and a scripts
 * section, then writes the body markup. The scripts section adds a script bundle and two
 * JavaScript objects of localized labels, one of them for delete confirmation. The body holds a
 * header, the hidden Id, a name textbox, an empty table container and the footer buttons. Model.Id
 * picks the wording throughout: 0 reads as a new workflow, above 0 as an existing one.
 */
namespace ASP
{
    using A4Survey.Helpers;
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
    using A4Survey.Areas.Settings.Models;
    using Resources;
    
    /// <summary>
    /// Ties this class to the view's virtual path, so a request for that view path runs this page.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/MultiMode/EditWorkflow.cshtml")]
    public class _Page_Areas_Settings_Views_MultiMode_EditWorkflow_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Settings.Models.WorkflowModel>
    {
        public _Page_Areas_Settings_Views_MultiMode_EditWorkflow_cshtml()
        {
        }
        /// <summary>
        /// Casts the context's application instance to global_asax; if the running application is
        /// another type, the cast throws InvalidCastException.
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
WriteLiteral("\r\n");

  
    // Set before any section or body output, so the dialog layout wraps everything this page
    // writes.
    Layout = "~/Views/Shared/_LayoutDialog.cshtml";

WriteLiteral("\r\n\r\n");

// The delegate is only registered here; it runs when the layout renders the "styles" section, so
// its output lands where the layout puts it.
DefineSection("styles", delegate() {
WriteLiteral("\r\n");

WriteLiteral("    ");

Write(Styles.Render("~/Content/Style/Fancybox/css"));

WriteLiteral("\r\n");

            });

WriteLiteral("\r\n");

// Also deferred: the bundle and label objects are written wherever the layout renders the
// "scripts" section.
DefineSection("scripts", delegate() {
WriteLiteral("\r\n");

WriteLiteral("    ");

Write(Scripts.Render("~/bundles/settings/multimode/AgentAssignment"));

WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// Each label is written raw, without HTML encoding, between double quotes, so each key of
// resources holds the localized text as a JavaScript string.
WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

              Write(Html.Raw(Resources.Labels.Id));

WriteLiteral("\",\r\n            \"ModifyOn\": \"");

                     Write(Html.Raw(Resources.Labels.LastUpdate));

WriteLiteral("\",\r\n            \"WorkFlowName\": \"");

                        Write(Html.Raw(Resources.Labels.WorkflowName));

WriteLiteral("\",\r\n            \"CatiModuleName\": \"");

                          Write(Html.Raw(Resources.Labels.CATIModule));

WriteLiteral("\",\r\n            \"CatiId\": \"");

                    Write(Html.Raw(Resources.Labels.CatiId));

WriteLiteral("\",\r\n            \"ProntoModuleName\": \"");

                             Write(Html.Raw(Resources.Labels.TelephonyModule));

WriteLiteral("\",\r\n            \"ProntoModuleId\": \"");

                           Write(Html.Raw(Resources.Labels.TelephonyId));

WriteLiteral("\",\r\n            \"Group\": \"");

                  Write(Html.Raw(Resources.Labels.Group));

WriteLiteral("\",\r\n            \"Priority\": \"");

                     Write(Html.Raw(Resources.Labels.Priority));

WriteLiteral("\",\r\n            \"Properties\": \"");

                       Write(Html.Raw(Resources.Labels.Properties));

WriteLiteral("\",\r\n            \"Delete\": \"");

                   Write(Html.Raw(Resources.Labels.Delete));

WriteLiteral("\",\r\n            \"Assignment\": \"");

                       Write(Html.Raw(Resources.Labels.Assignments));

WriteLiteral("\",\r\n            \"Project\": \"");

                    Write(Html.Raw(Resources.Labels.Project));

WriteLiteral("\",\r\n            \"New\": \"");

                 Write(Html.Raw(Resources.Labels.NewItem));

WriteLiteral("\",\r\n            \"SearchItem\": \"");

                       Write(Html.Raw(Resources.Labels.SearchItem));

WriteLiteral("\",\r\n            \"ProntoModuleType\": \"");

                         Write(Html.Raw(Resources.Labels.ProntoModuleType));

// A separate object with the singular name, plural name and checkbox text for confirming deletion
// of workflow items.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteWorkflowItemResources = {\r\n            \"S" +
"ingularName\": \"");

                        Write(Html.Raw(Resources.Labels.WorkflowItem));

WriteLiteral("\",\r\n            \"PlurialName\": \"");

                       Write(Html.Raw(Resources.Labels.WorkflowItems));

WriteLiteral("\",\r\n            \"CheckBoxTextGeneric\": \"");

                              Write(Html.Raw(Resources.InlineTexts.DeleteWorkflowItemConfirmation));

WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

            });

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"EditWorkflowPage\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"modernEditor compact v-editWorkflow\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

                                  // Id above 0 gives the properties title and anything else the
                                  // new title; Id 0 shows NewWorkflow, Id 7 shows
                                  // WorkflowProperties.
                                  Write(Model.Id > 0 ? Resources.Titles.WorkflowProperties : Resources.Titles.NewWorkflow);

WriteLiteral("</div>\r\n");

WriteLiteral("            ");

       // The help key is passed only when Id is exactly 0; an existing workflow gets null. Id -1
       // would show the new title but pass null here.
       Write(SectionHelpers.SectionHelp(Html, Model.Id == 0 ? "CreateWorkflow" : null));

WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

       // Sends Id back with the form, so the submit carries whether it targets a new or an
       // existing workflow.
       Write(Html.HiddenFor(x => x.Id));

WriteLiteral("\r\n            ");

WriteLiteral("\r\n\r\n");

WriteLiteral("            ");

       Write(SectionHelpers.SectionTextBoxFor(Html, x => x.Name, Resources.Labels.WorkflowName));

WriteLiteral("\r\n\r\n            <div");

WriteLiteral(" class=\"sectionHeader\"");

WriteLiteral("></div>\r\n            <div>\r\n                <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"v-tableContainer\"");

WriteLiteral(">\r\n                        <div");

// Written with no rows; nothing in this page fills the workflow items table.
WriteLiteral(" class=\"h-EditWorkflowItemsTable\"");

WriteLiteral("></div>\r\n                    </div>\r\n                </div>\r\n            </div>" +
"\r\n\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"footer\"");

WriteLiteral(">\r\n            ");

WriteLiteral("\r\n");

WriteLiteral("                <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"CreateWorkflow\"");

WriteLiteral(" class=\"button primary h-createWorkflow button-save\"");

// The button label follows the same test as the help key: Id 0 shows Create, Id 5 shows Save.
WriteAttribute("value", Tuple.Create(" value=\"", 2927), Tuple.Create("\"", 2995)
, Tuple.Create(Tuple.Create("", 2935), Tuple.Create<System.Object, System.Int32>(Model.Id == 0 ? Resources.Labels.Create : Resources.Labels.Save
, 2935), false)
);

WriteLiteral(" />\r\n");

WriteLiteral("                <span");

WriteLiteral(" class=\"link-button button-cancel\"");

// Cancel is a span, not a button, so it never submits the form; it only calls modalDialog.close()
// on the client.
WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

                                                                           Write(Resources.Labels.Cancel);

WriteLiteral("</span>\r\n");

WriteLiteral("        </div>\r\n    </div>\r\n</div>");

        }
    }
}
