/*
 * Renders the body of a modal dialog for translating the variables of one questionnaire, typed on
 * QuestionnaireVariablesTranslateModel. It picks the dialog layout, fills the "styles" and
 * "scripts" sections, then writes a header titled with Model.Name and a hidden QuestionnaireId.
 * When Model.Variables has entries, it writes a navigation table and embeds the editor through the
 * _TranslateVariableEditor child action. The navigation table holds previous/next buttons, a
 * variable dropdown and translate and reference language dropdowns. The editor gets the same four
 * values those dropdowns start on. The footer offers save buttons and cancel in that case, and
 * only a close button otherwise; "v-" classes and data-type attributes are the hooks the bundled
 * scripts bind to.
 */
namespace ASP {
    #line 1 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    using System;
    using System.IO;
    using System.Linq;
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
    
    
    /// <summary>
    /// The view reads Name, QuestionnaireId, Variable, Variables, TranslateLanguageCode,
    /// ReferenceLanguageCode and SupportedLanguages from its model; Variables and
    /// SupportedLanguages are passed straight to DropDownListFor as option lists.
    /// </summary>
    public class _Page_Areas_Project_Views_Home_TranslateVariables_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.QuestionnaireVariablesTranslateModel> {
        
        public _Page_Areas_Project_Views_Home_TranslateVariables_cshtml() {
        }
        
        /// <summary>
        /// Casts the running application object to global_asax, so reading this property throws
        /// InvalidCastException if the application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Writes the page in document order, so the markup below comes out exactly in the sequence
        /// of these calls; the two section lambdas are only stored here and run when the layout
        /// renders them.
        /// </summary>
        public override void Execute() {
            
            #line 2 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
  
    // The dialog layout must be set before the page finishes executing, because the layout then
    // wraps this output and renders the sections defined below.
    Layout = "~/Areas/Project/Views/Shared/_LayoutDialog.cshtml";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");






            
            #line 4 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
 
    // Registers the lambda under "styles"; the two bundles inside are emitted wherever the layout
    // renders that section, not at this point in the body.
    DefineSection("styles", () => {

            
            #line default
            #line hidden
WriteLiteral("\r\n");


WriteLiteral("    ");


            
            #line 6 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
Write(Styles.Render("~/Content/Style/Fancybox/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


WriteLiteral("    ");


            
            #line 7 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
Write(Styles.Render("~/Content/Style/Survey/Translate/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 8 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
    });

            
            #line default
            #line hidden
WriteLiteral("\r\n");



            
            #line 10 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
 
    // Defines the "scripts" section: the variables bundle followed by an inline script that
    // publishes a global resources object for those scripts to read.
    DefineSection("scripts", () => {

            
            #line default
            #line hidden
WriteLiteral("\r\n");


WriteLiteral("    ");


            
            #line 12 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
Write(Scripts.Render("~/bundles/project/questionnaires/variables"));

            
            #line default
            #line hidden
WriteLiteral(@"

    <script type=""text/javascript"">
        var resources = {
            ""SuccessMessage"": """);


            
            #line 16 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
                           // Html.Raw writes the localized success text unencoded, straight
                           // between the double quotes of the SuccessMessage JavaScript string.
                           Write(Html.Raw(Resources.InlineTexts.SavedChangeSuccess));

            
            #line default
            #line hidden
WriteLiteral(@"""
        };
    </script>
");

            
            #line 19 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
    });

            
            #line default
            #line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"modernEditor compact v-translateVariables\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");


                      // The localized title is a format string whose {0} placeholder receives
                      // Model.Name, the name of the questionnaire being translated.
                      Write(string.Format(Resources.Titles.TranslateQuestions, Model.Name));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"translate\"");

WriteLiteral(" class=\"content \"");

WriteLiteral(">\r\n");


WriteLiteral("        ");


            
            #line 26 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
   // Puts QuestionnaireId into a hidden input so client scripts can send it with later requests
   // without it being visible.
   Write(Html.HiddenFor(m => m.QuestionnaireId));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" id=\"questionTranslationEditor\"");

WriteLiteral(">\r\n");


            
            #line 28 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
            // Count() > 0 decides between the full editor and an empty body; with zero variables
            // neither the navigation table nor the embedded editor is written, and the footer
            // shows only Close. The same test is repeated for the footer below.
            if (Model.Variables.Count() > 0) {

            
            #line default
            #line hidden
WriteLiteral("                <table");

WriteLiteral(" id=\"header\"");

WriteLiteral(">\r\n                    <thead>\r\n                        <tr>\r\n                            <th");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(" class=\"index question-chooser\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" id=\"questionNavigation\"");

WriteLiteral(" class=\"no-print\"");

WriteLiteral(" style=\"white-space: nowrap;\"");

WriteLiteral(">\r\n                                    <span");

// Both arrow buttons share the v-switchQuestion class; only their data-type value, "previous" here
// and "next" below, tells the script which way to move.
WriteLiteral(" class=\"previous button primary v-switchQuestion\"");

WriteLiteral(" data-type=\"previous\"");

WriteLiteral("><span");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");


                                                                                                                                                   Write(Resources.Labels.Previous);

            
            #line default
            #line hidden
WriteLiteral("</span><span");

WriteLiteral(" class=\"fa fa-chevron-left\"");

// Writes a title attribute holding the localized "Previous" label, so the chevron icon has a
// tooltip.
WriteAttribute("title", Tuple.Create(" title=\"", 1431), Tuple.Create("\"", 1465)
            
            #line 32 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
, Tuple.Create(Tuple.Create("", 1439), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Previous
            
            #line default
            #line hidden
, 1439), false)
);

WriteLiteral("></span></span>\r\n");


WriteLiteral("                                    ");


                               // The dropdown's options come from Model.Variables, and the option
                               // matching Model.Variable starts selected; the script finds it
                               // through v-questionSelector.
                               Write(Html.DropDownListFor(model => model.Variable, Model.Variables, new { @class = "v-questionSelector" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                    <span");

WriteLiteral(" class=\"next button primary v-switchQuestion\"");

WriteLiteral(" data-type=\"next\"");

WriteLiteral("><span");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");


                                                                                                                                      Write(Resources.Labels.Next);

            
            #line default
            #line hidden
WriteLiteral("</span><span");

WriteLiteral(" class=\"fa fa-chevron-right\"");

WriteAttribute("title", Tuple.Create(" title=\"", 1809), Tuple.Create("\"", 1839)
            
            #line 34 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
, Tuple.Create(Tuple.Create("", 1817), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Next
            
            #line default
            #line hidden
, 1817), false)
);

WriteLiteral("></span></span>\r\n                                </div>\r\n                            </t" +
"h>\r\n                            <th");

WriteLiteral(" class=\"translate\"");

WriteLiteral(">\r\n                                <span>");


                                 Write(Resources.Labels.Translate);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");


WriteLiteral("                                ");


                           // Target language picker; it shares SupportedLanguages with the
                           // reference picker below, so both offer the same choices but start on
                           // different codes.
                           Write(Html.DropDownListFor(model => model.TranslateLanguageCode, Model.SupportedLanguages, new { @class = "v-translateLanguage" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </th>\r\n                            <th");

WriteLiteral(" class=\"reference\"");

WriteLiteral(">\r\n                                <span>");


                                 Write(Resources.Labels.Reference);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");


WriteLiteral("                                ");


                           // Reference language picker, starting on ReferenceLanguageCode; the
                           // editor shows this language beside the one being translated.
                           Write(Html.DropDownListFor(model => model.ReferenceLanguageCode, Model.SupportedLanguages, new { @class = "v-referenceLanguage" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </th>\r\n                        </tr>\r\n                   " +
" </thead>\r\n                </table>\r\n");


WriteLiteral("                <div");

WriteLiteral(" class=\"v-translatorContainer\"");

WriteLiteral(">\r\n");


            
            #line 42 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
               // Runs the _TranslateVariableEditor action of HomeController inline and writes its
               // output into this container. The anonymous object passes the four current
               // selections as route values, so the editor first opens on the same variable and
               // language pair the dropdowns show.
               Html.RenderAction("_TranslateVariableEditor", "Home",
                    new {
                        QuestionnaireId = Model.QuestionnaireId,
                        Variable = Model.Variable,
                        ReferenceLanguageCode = Model.ReferenceLanguageCode,
                        TranslateLanguageCode = Model.TranslateLanguageCode
                    });

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n");


            
            #line 48 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"footer\"");

WriteLiteral(">\r\n");


            
            #line 51 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
 // Same check as above, so the save buttons appear only when an editor was rendered.
 if (Model.Variables.Count() > 0) {

            
            #line default
            #line hidden
WriteLiteral("            <div");

// Both save buttons carry data-type="next"; the script tells them apart by class,
// v-saveQuestionAndNext versus v-saveQuestion.
WriteLiteral(" class=\"next button primary no-print v-saveQuestionAndNext\"");

WriteLiteral(" data-type=\"next\"");

WriteLiteral(">");


                                                                                    Write(Resources.Labels.SaveAndNext);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");


WriteLiteral("            <div");

WriteLiteral(" class=\"next button primary no-print v-saveQuestion button-save\"");

WriteLiteral(" data-type=\"next\"");

WriteLiteral(">");


                                                                                                                     Write(Resources.Labels.Save);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");


WriteLiteral("            <span");

WriteLiteral(" class=\"link-button button-cancel\"");

// Closing goes through the global modalDialog object, and its return value is returned from the
// handler.
WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");


                                                                                     Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");


            
            #line 56 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
        }
        else {

            
            #line default
            #line hidden
// Reached only with no variables: there is nothing to save, so Close replaces the Save,
// Save-and-next and Cancel controls.
WriteLiteral("            <span");

WriteLiteral(" class=\"link-button button-close\"");

WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");


                                                                                     Write(Resources.Labels.Close);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");


            
            #line 60 "..\..\Areas\Project\Views\Home\TranslateVariables.cshtml"
        }

            
            #line default
            #line hidden
// Closes the footer and the outer modernEditor container opened at the start of the body.
WriteLiteral("    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
