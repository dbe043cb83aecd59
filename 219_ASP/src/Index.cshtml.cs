/*
 * Renders the simulation overview page for a project, typed on SimulationStatusModel. A "scripts"
 * section emits a script bundle plus inline JavaScript objects whose values are localized label
 * and title strings, and the body writes a header, an actions drop-down, the model's message and
 * two empty panel containers. A separate factory class offers one static method per simulation
 * page type, each building a new instance of that page.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using System.Web.Routing;
using A4Survey.Models;
using A4Survey.Helpers;

namespace ASP
{
    public class _Page_Areas_Project_Views_Simulation_Index_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.SimulationStatusModel>
    {
        public _Page_Areas_Project_Views_Simulation_Index_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application object to global_asax; the cast throws
        /// InvalidCastException if the running application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the page in one pass: the section is registered first, then the body markup is
        /// written in document order.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("\r\n");


  
// The lambda does not run here; it runs only when the layout renders the "scripts" section, so its
// output lands wherever the layout places that section.
DefineSection("scripts", new System.Web.WebPages.SectionWriter(() => {


WriteLiteral("\r\n");


WriteLiteral("    ");


// Scripts.Render emits script tags for the "~/bundles/project/simulation" bundle, either one
// combined reference or one per file depending on the optimization settings.
Write(Scripts.Render("~/bundles/project/simulation"));

WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// Each value is written with Html.Raw between literal double quotes, so the resource text goes
// into the JavaScript string without HTML encoding.
WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

Write(Html.Raw(Resources.Labels.Id));

WriteLiteral("\",\r\n            \"Name\": \"");

Write(Html.Raw(Resources.Labels.Name));

WriteLiteral("\",\r\n            \"Folder\": \"");

Write(Html.Raw(Resources.Labels.Folder));

WriteLiteral("\",\r\n            \"Status\": \"");

Write(Html.Raw(Resources.Labels.Status));

WriteLiteral("\",\r\n            \"OnlineConnections\": \"");

Write(Html.Raw(Resources.Titles.OnlineConnections));

WriteLiteral("\",\r\n            \"Type\": \"");

Write(Html.Raw(Resources.Labels.Type));

WriteLiteral("\",\r\n            \"Appearance\": \"");

Write(Html.Raw(Resources.Titles.Appearance));

WriteLiteral("\",\r\n            \"TestQuestionnaire\": \"");

Write(Html.Raw(Resources.Titles.TestQuestionnaire));

WriteLiteral("\",\r\n            \"ExecuteSampleMode\": \"");

Write(Html.Raw(Resources.Titles.ExecuteSampleMode));

WriteLiteral("\",\r\n            \"Properties\": \"");

Write(Html.Raw(Resources.Labels.Properties));

WriteLiteral("\",\r\n            \"Reset\": \"");

Write(Html.Raw(Resources.Labels.Reset));

WriteLiteral("\",\r\n            \"Adjust\": \"");

Write(Html.Raw(Resources.Labels.Adjust));

WriteLiteral("\",\r\n            \"Clear\": \"");

Write(Html.Raw(Resources.Labels.Clear));

WriteLiteral("\",\r\n            \"Stop\": \"");

Write(Html.Raw(Resources.Labels.Stop));

WriteLiteral("\",\r\n            \"Users\": \"");

Write(Html.Raw(Resources.Labels.Users));

WriteLiteral("\",\r\n            \"Advanced\": \"");

Write(Html.Raw(Resources.Labels.Advanced));

WriteLiteral("\",\r\n            \"Interviewers\": \"");

Write(Html.Raw(Resources.Labels.Interviewers));

WriteLiteral("\",\r\n            \"Questions\": \"");

Write(Html.Raw(Resources.Labels.Questions));

WriteLiteral("\",\r\n            \"Code\": \"");

Write(Html.Raw(Resources.Labels.Code));

WriteLiteral("\",\r\n            \"Label\": \"");

Write(Html.Raw(Resources.Labels.Label));

WriteLiteral("\",\r\n            \"Distribution\": \"");

Write(Html.Raw(Resources.Labels.Distribution));

WriteLiteral("\",\r\n            \"SearchQuestions\": \"");

Write(Html.Raw(Resources.Labels.SearchQuestions));

WriteLiteral("\",\r\n            \"SearchCodes\": \"");

Write(Html.Raw(Resources.Labels.SearchCodes));

// Two reset dialogs share the same confirm label (Labels.Reset) but take their title and message
// from separate resources, one for a single question and one for all distributions.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmResetQuestionDistributionResources = {\r\n            " +
"\"Title\": \"");

Write(Html.Raw(Resources.Titles.ResetQuestionDistribution));

WriteLiteral("\",\r\n            \"Message\": \"");

Write(Html.Raw(Resources.BlockTexts.ResetQuestionDistribution));

WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

Write(Html.Raw(Resources.Labels.Reset));

WriteLiteral("\"\r\n        };\r\n\r\n        var confirmResetAllDistributionResources = {\r\n  " +
"          \"Title\": \"");

Write(Html.Raw(Resources.Titles.ResetAllDistribution));

WriteLiteral("\",\r\n            \"Message\": \"");

Write(Html.Raw(Resources.BlockTexts.ResetAllDistribution));

WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

Write(Html.Raw(Resources.Labels.Reset));

// The abort dialog confirms with Labels.Confirm rather than a reset label.
WriteLiteral("\"\r\n        };\r\n\r\n        confirmAbortSimulationResources = {\r\n            \"T" +
"itle\": \"");

Write(Html.Raw(Resources.Titles.ConfirmAbortSimulation));

WriteLiteral("\",\r\n            \"Message\": \"");

Write(Html.Raw(Resources.BlockTexts.ConfirmAbortSimulation));

WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

Write(Html.Raw(Resources.Labels.Confirm));

WriteLiteral("\"\r\n        };\r\n\r\n        var canManagePermissions = true;\r\n    </script>\r\n");


}
));

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-simulations\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");


// The shared header partial is rendered into the "main-header" div, ahead of the toolbar.
Write(Html.Partial("_MainHeader"));

WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");


// Entries run in this order: abort, start, a (true, true) entry, import, export, another (true,
// true) entry, then reset-all. Abort and start carry the "hidden" class, so they start out
// invisible. Each entry's h- class gives it a distinct hook name.
Write(Html.RenderButtonDropDown(
                    new [] {
                            new ButtonDropDownOptionModel(Resources.Labels.AbortSimulation, new {@class="h-abortsimulation hidden"}), 
                            new ButtonDropDownOptionModel(Resources.Labels.StartSimulation, new {@class="h-startsimulation hidden"}), 
                            new ButtonDropDownOptionModel(true, true), 
                            new ButtonDropDownOptionModel(Resources.Labels.Import, new {@class="h-import button-import"}), 
                            new ButtonDropDownOptionModel(Resources.Labels.Export, new {@class="h-export button-export"}), 
                            new ButtonDropDownOptionModel(true, true), 
                            new ButtonDropDownOptionModel(Resources.Labels.ResetAllDistribution, new { @class="h-resetalldistribution" })
                            }, 
                        Resources.Labels.Actions, "h-simulationmenu button-group-actions", htmlEncodeText: true
                    ));

WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"header-info\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"survey-count v-surveyCount\"");

WriteLiteral("><span>");

// The message is written with Html.Raw, so any markup it contains is output as-is inside the
// nested span.
Write(Html.Raw(Model.Message));

WriteLiteral("</span></span>\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content full-width\"");

WriteLiteral(">\r\n        <div");

// The left panel is written empty with an inline display: block; only its h-questionsList class
// identifies it.
WriteLiteral(" class=\"left-panel h-questionsList\"");

WriteLiteral(" style=\"display: block\"");

WriteLiteral("></div>\r\n        <div");

// The right panel holds an empty h-answersTable div, so the page ships with no answer rows in the
// markup.
WriteLiteral(" class=\"v-tableContainer right-panel\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"h-answersTable\"");

WriteLiteral("></div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
namespace __ASP {
    
    /// <summary>
    /// Each static method takes no arguments and returns a fresh page instance typed as object. The
    /// private constructor means no factory instance can be created from outside the class.
    /// </summary>
    internal class FastObjectFactory_app_web_4ezorlvh
    {
        private FastObjectFactory_app_web_4ezorlvh() { }
        private static object Create_ASP__Page_Areas_Project_Views_Simulation_EditSimulation_cshtml() {
            return new ASP._Page_Areas_Project_Views_Simulation_EditSimulation_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Simulation_ImportSimulation_cshtml() {
            return new ASP._Page_Areas_Project_Views_Simulation_ImportSimulation_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Simulation_Index_cshtml() {
            return new ASP._Page_Areas_Project_Views_Simulation_Index_cshtml();
        }
    }
}
