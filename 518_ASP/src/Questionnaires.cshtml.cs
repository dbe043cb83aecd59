/*
 * Renders the questionnaires page of the project area for a QuestionnairesModel, writing markup
 * straight to the response from Execute. It first registers a "scripts" section holding a script
 * bundle, an inline script of global JavaScript objects filled with localized labels and
 * confirmation dialog texts, and the details of the QuestionnaireStateType enum. The body then
 * writes the main header partial, a toolbar whose "New" dropdown is enabled from the model's
 * create permissions, and a content area with an empty folders panel and an empty table container.
 * Model.DisplayFoldersTree alone decides whether the folders panel is visible and which layout
 * classes the content and table wrappers get.
 */
namespace ASP {
    using System;
    using System.Resources;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    #line 1 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
    using A4Survey
    
    #line default
    #line hidden
    ;
    
    #line 2 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
    using A4Survey.Areas.Project.Models
    
    #line default
    #line hidden
    ;
    
    #line 3 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
    using A4Survey.Controllers
    
    #line default
    #line hidden
    ;
    
    #line 4 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
    using A4Survey.Helpers
    
    #line default
    #line hidden
    ;
    
    #line 5 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
    using A4Survey.Models
    
    #line default
    #line hidden
    ;
    
    /// <summary>
    /// Page class bound to QuestionnairesModel, so Model inside Execute is typed and its permission
    /// and layout flags can be read directly.
    /// </summary>
    public class _Page_Areas_Project_Views_Home_Questionnaires_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.QuestionnairesModel> {


        #line hidden

        public _Page_Areas_Project_Views_Home_Questionnaires_cshtml() {
        }

        /// <summary>
        /// Gives the page the application object as the global_asax type; the cast throws
        /// InvalidCastException if the running application instance is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Writes the whole page in order; the section lambda registered first is not run here but
        /// later, when the layout renders the "scripts" section.
        /// </summary>
        public override void Execute() {
            WriteLiteral("\r\n");

            // Only registers the callback under the name "scripts"; its output appears where the
            // layout asks for that section, so the inline variables end up wherever the layout
            // places them, not next to the body markup.
            DefineSection("scripts", () => {
                WriteLiteral("\r\n");

WriteLiteral("    ");

#line 8 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
// Emits the script tags for the questionnaires bundle; whether it yields one combined tag or one
// tag per file depends on the bundling settings of System.Web.Optimization.
Write(Scripts.Render("~/bundles/project/questionnaires"));

#line default
#line hidden
// The inline script comes after the bundle tags, so top-level code in the bundle runs before these
// globals exist and can only read them from code that runs later.
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

// Opens the global resources object whose keys are the names client code reads; each value is a
// label inserted with Html.Raw inside a double-quoted JavaScript string, so a label must not
// contain a double quote, backslash or line break or the string literal breaks.
WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

#line 11 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
             Write(Html.Raw(Resources.Labels.Id));

#line default
#line hidden
// Each key follows the same pattern: the literal closes the previous value with a quote and comma,
// then opens the next key and its opening quote.
WriteLiteral("\",\r\n            \"Name\": \"");

#line 12 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
               Write(Html.Raw(Resources.Labels.Name));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Folder\": \"");

#line 13 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                 Write(Html.Raw(Resources.Labels.Folder));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Status\": \"");

#line 14 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                 Write(Html.Raw(Resources.Labels.Status));

#line default
#line hidden
WriteLiteral("\",\r\n            \"State\": \"");

#line 15 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                Write(Html.Raw(Resources.Labels.State));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Filename\": \"");

#line 16 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                  Write(Html.Raw(Resources.Labels.Filename));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Locked\": \"");

#line 17 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                 Write(Html.Raw(Resources.Labels.Locked));

#line default
#line hidden
WriteLiteral("\",\r\n            \"LastAccessed\": \"");

#line 18 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                       Write(Html.Raw(Resources.Labels.LastAccessed));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Rename\": \"");

#line 19 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                 Write(Html.Raw(Resources.Labels.Rename));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Delete\": \"");

#line 20 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                 Write(Html.Raw(Resources.Labels.Delete));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Update\": \"");

#line 21 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                 Write(Html.Raw(Resources.Labels.Update));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Download\": \"");

#line 22 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                   Write(Html.Raw(Resources.Labels.Download));

#line default
#line hidden
WriteLiteral("\",\r\n            \"IncludeFiles\": \"");

#line 23 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                     Write(Html.Raw(Resources.Labels.IncludeFiles));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Lock\": \"");

#line 24 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                 Write(Html.Raw(Resources.Labels.Lock));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Unlock\": \"");

#line 25 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                   Write(Html.Raw(Resources.Labels.Unlock));

#line default
#line hidden
WriteLiteral("\",\r\n            \"TranslateMessages\": \"");

#line 26 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                           Write(Html.Raw(Resources.Labels.TranslateMessages));

#line default
#line hidden
WriteLiteral("\",\r\n            \"TranslateQuestions\": \"");

#line 27 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                            Write(Html.Raw(Resources.Labels.TranslateQuestions));

#line default
#line hidden
WriteLiteral("\",\r\n            \"TranslateScreens\": \"");

#line 28 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                         Write(Html.Raw(Resources.Labels.TranslateScreens));

#line default
#line hidden
WriteLiteral("\",\r\n            \"QuestionnaireChanges\": \"");

#line 29 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                           Write(Html.Raw(Resources.Labels.QuestionnaireChanges));

#line default
#line hidden
WriteLiteral("\",\r\n            \"AssociatedProjects\": \"");

#line 30 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                          // The client key "AssociatedProjects" is filled from the
                          // ViewAssociatedProjects label, so the key and the resource name differ
                          // here.
                          Write(Html.Raw(Resources.Labels.ViewAssociatedProjects));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Stop\": \"");

#line 31 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                Write(Html.Raw(Resources.Labels.Stop));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Activate\": \"");

#line 32 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                     Write(Html.Raw(Resources.Labels.Activate));

#line default
#line hidden
WriteLiteral("\",\r\n            \"SearchQuestionnaires\": \"");

#line 33 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                          Write(Html.Raw(Resources.Labels.SearchQuestionnaires));

#line default
#line hidden
WriteLiteral("\",\r\n            \"SearchFolders\": \"");

#line 34 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                  Write(Html.Raw(Resources.Labels.SearchFolders));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Properties\": \"");

#line 35 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                   Write(Html.Raw(Resources.Labels.Properties));

#line default
#line hidden
// Closes resources with no trailing comma after "Properties", then opens the first of four
// confirmation objects, each with Title, Message and ConfirmButton taken from Titles, BlockTexts
// and Labels respectively.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmActivateQuestionnaireResources = {\r\n    " +
"        \"Title\": \"");

#line 39 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                 Write(Html.Raw(Resources.Titles.ActivateQuestionnaire));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

#line 40 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                   Write(Html.Raw(Resources.BlockTexts.ActivateQuestionnaire));

#line default
#line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

#line 41 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                        // The activate and stop confirmations for questionnaires and folders all
                        // reuse the same Labels.Confirm text for their button.
                        Write(Html.Raw(Resources.Labels.Confirm));

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmStopQuestionnaireResources = {\r\n        " +
"    \"Title\": \"");

#line 45 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                 Write(Html.Raw(Resources.Titles.StopQuestionnaire));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

#line 46 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                   Write(Html.Raw(Resources.BlockTexts.StopQuestionnaire));

#line default
#line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

#line 47 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                        Write(Html.Raw(Resources.Labels.Confirm));

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmActivateFolderResources = {\r\n            \"Tit" +
"le\": \"");

#line 51 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                 Write(Html.Raw(Resources.Titles.ActivateFolder));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

#line 52 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                   Write(Html.Raw(Resources.BlockTexts.ActivateFolder));

#line default
#line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

#line 53 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                        Write(Html.Raw(Resources.Labels.Confirm));

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmStopFolderResources = {\r\n            \"T" +
"itle\": \"");

#line 57 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                 Write(Html.Raw(Resources.Titles.StopFolder));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

#line 58 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                   Write(Html.Raw(Resources.BlockTexts.StopFolder));

#line default
#line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

#line 59 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                        Write(Html.Raw(Resources.Labels.Confirm));

#line default
#line hidden
// Unlike the other dialog objects, the questionnaire delete object carries only a singular name,
// the Questionnaire label.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteQuestionnaires = {\r\n            " +
"\"SingularName\": \"");

#line 63 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                          Write(Html.Raw(Resources.Labels.Questionnaire));

#line default
#line hidden
// Folder deletion gets the full Title, Message and ConfirmButton set, like the activate and stop
// dialogs.
WriteLiteral("\"\r\n        };\r\n\r\n        var deleteFoldersResources = {\r\n         " +
"   \"Title\": \"");

#line 67 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                 Write(Html.Raw(Resources.Titles.DeleteQuestionnaireFolder));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

#line 68 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                   Write(Html.Raw(Resources.BlockTexts.DeleteQuestionnaireFolder));

#line default
#line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

#line 69 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
                        Write(Html.Raw(Resources.Labels.Confirm));

#line default
#line hidden
// Ends the last object and the script element; everything after this in the section is outside the
// inline script.
WriteLiteral("\"\r\n        };\r\n</script>\r\n\r\n");

WriteLiteral("    ");

#line 72 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
// Writes the helper's output for QuestionnaireStateType into the section after the inline script;
// Write HTML-encodes the result unless the helper returns an IHtmlString.
Write(EnumHelpers.RenderJavascriptEnumDetails<Evsano.API.MultiMode.QuestionnaireStateType>(Html));

#line default
#line hidden
// Last output of the section callback; the writes below belong to the page body.
WriteLiteral("\r\n");
            
            });

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-questionnaires\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

#line 75 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
   // Html.Partial with only a name passes this page's model to _MainHeader.
   Write(Html.Partial("_MainHeader"));

#line default
#line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

#line 77 "..\..\Areas\Project\Views\Home\Questionnaires.cshtml"
       // Each dropdown option gets a label, an enabled flag from the model and a CSS class; the
       // main button is enabled when at least one option is, so with both CanCreateChild and
       // CanCreateFolder false, for example, the whole control is disabled.
       Write(Html.RenderButtonDropDown(new ButtonDropDownOptionModel[] { 
                                           new ButtonDropDownOptionModel(Resources.Labels.Questionnaire, Model.CanCreateChild, new { @class = "h-new-questionnaire" }), 
                                           new ButtonDropDownOptionModel(Resources.Labels.QuestionnaireFolder, Model.CanCreateFolder, new { @class = "h-new-questionnaire-folder" }) 
                                       }, 
                                       Resources.Labels.New, 
                                       "h-new-questionnaire-menu button-group-new", 
                                       "important", 
                                       enableMainButton: Model.CanCreateChild || Model.CanCreateFolder));

#line default
#line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <div");

// The content wrapper always has "main-content" and adds "full-width" only when DisplayFoldersTree
// is true; when false the conditional part evaluates to an empty string.
WriteAttribute("class", Tuple.Create(" class=\"", 4260), Tuple.Create("\"", 4328)
, Tuple.Create(Tuple.Create("", 4268), Tuple.Create("main-content", 4268), true)
, Tuple.Create(Tuple.Create(" ", 4280), Tuple.Create<System.Object, System.Int32>((Model.DisplayFoldersTree ? "full-width" : "")
, 4281), false)
);

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"left-panel h-questionnaireFolders\"");

// The folders panel is written in both cases and only hidden with display:none when
// DisplayFoldersTree is false, so markup and hook class stay in the page either way.
WriteAttribute("style", Tuple.Create(" style=\"", 4386), Tuple.Create("\"", 4456)
, Tuple.Create(Tuple.Create("", 4394), Tuple.Create<System.Object, System.Int32>((Model.DisplayFoldersTree ? "display:block" : "display:none")
, 4394), false)
);

WriteLiteral("></div>\r\n        <div");

// The table container always has "v-tableContainer" and becomes "right-panel" only alongside a
// visible folders tree.
WriteAttribute("class", Tuple.Create(" class=\"", 4478), Tuple.Create("\"", 4551)
, Tuple.Create(Tuple.Create("", 4486), Tuple.Create("v-tableContainer", 4486), true)
, Tuple.Create(Tuple.Create(" ", 4502), Tuple.Create<System.Object, System.Int32>((Model.DisplayFoldersTree ? "right-panel" : "")
, 4503), false)
);

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"h-questionnairesTable\"");

// The table element is written empty and closes the content area and the page wrapper; no table
// rows come from the server side here.
WriteLiteral("></div>\r\n        </div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
