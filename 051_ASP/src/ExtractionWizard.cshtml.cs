/*
 * Renders the page that creates or edits one extraction task and posts it back through a single
 * form. Execute first registers a "scripts" section and a "styles" section; their lambdas run
 * later, when the layout renders them, not at the point where they are defined. The scripts
 * section loads the client scripts and writes a script block that passes the task id, its format
 * number and two tables of translated texts to that code. The body writes two enum renderings,
 * then the form: a header with cancel link, save button and server status, hidden fields that
 * carry model values through the post, the name and file inputs, the case filter, and an editor
 * partial chosen by the task's DtsType.
 */
using System;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.Optimization;
using A4Survey;
using A4Survey.Areas.Project;
using A4Survey.Areas.Project.Models;
using A4Survey.Models;
using A4Survey.Helpers;
using Evsano.API;
using Evsano.API.Projects;
namespace ASP
{
    #line hidden
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.Versioning;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using A4Survey;
    using A4Survey.Areas.Project;
    using A4Survey.Areas.Project.Models;
    using A4Survey.Helpers;
    using A4Survey.Models;
    using Evsano.API;
    using Evsano.API.Projects;
    
    

    #line 1 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
    using Evsano.API.Projects;
    
    #line default
    #line hidden
    #line 2 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
    
    #line default
    #line hidden
    #line 3 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
    
    #line default
    #line hidden
    #line 4 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
    
    #line default
    #line hidden
    
    /// <summary>
    /// View page strongly typed to TaskModel, so Model and every lambda passed to HiddenFor or
    /// SectionTextBoxFor read that type; the path attribute ties the class to the view's virtual
    /// path.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/Extraction/ExtractionWizard.cshtml")]
    public class _Page_Areas_Project_Views_Extraction_ExtractionWizard_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionWizard_cshtml()
        {
        }
        /// <summary>
        /// Casts the running application object to global_asax; the explicit cast throws
        /// InvalidCastException if that object is of another type, so the property only works while
        /// that class is the application type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Output is written in the order the calls appear, so the markup below follows the order
        /// of these statements; only the two section lambdas are deferred.
        /// </summary>
        public override void Execute()
        {
            // The lambda captures the page, so Model is read when the layout renders the section,
            // and the section's output lands wherever the layout asks for "scripts".
            DefineSection("scripts", () => {
                
            #line 210 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                  
                    WriteLiteral("\r\n");
                    WriteLiteral("    ");
                    // Scripts.Render writes script tags for the path or bundle, one tag for the
                    // bundle when optimizations are on and one per file otherwise; browsers run
                    // these before the inline block below, so code in them that reads extractionId
                    // or resources at load time finds them not yet declared.
                    Write(System.Web.Optimization.Scripts.Render("~/Scripts/Components/a4.autocomplete.js"));
                    WriteLiteral("\r\n");
                    WriteLiteral("    ");
                    Write(System.Web.Optimization.Scripts.Render("~/bundles/project/extraction"));
                    WriteLiteral("\r\n");
                    WriteLiteral("    ");
                    Write(System.Web.Optimization.Scripts.Render("~/Scripts/Survey/editorCommon.js"));
                    
                
                #line default
                #line hidden
                // The inline block declares page-level variables that the client scripts read;
                // every value sits between double quotes, so each one reaches the script as a
                // string.
                WriteLiteral("\r\n\r\n    <script>\r\n        var extractionId = \"");
                
            #line 219 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                                      // Model.Id is written through Write, so the script receives
                                      // the id's text form, and on a new task it is whatever Id
                                      // holds before the first save.
                                      Write(Model.Id);
                
                #line default
                #line hidden
                WriteLiteral("\";\r\n        var extractionFormat = \"");
                
            #line 220 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                                           // The cast writes the enum's numeric value rather than
                                           // its name, so a DtsType whose underlying value is 3
                                           // gives extractionFormat the string "3"; script code
                                           // comparing it against the rendered enum has to allow
                                           // for the string form.
                                           Write((int) Model.DtsType);
                
                #line default
                #line hidden
                // Keys in this object are the names the client code looks texts up by, so renaming
                // a key here means changing every script that reads it; the values come from the
                // resource classes for the current culture.
                WriteLiteral("\";\r\n\r\n        var resources = {\r\n            \"Add\": \"");
                
            #line 223 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                               // These first entries go through Write without Html.Raw, so they
                               // are HTML-encoded. An apostrophe or ampersand in a translation
                               // reaches the script as an entity such as &#39; rather than the
                               // character, and shows up that way wherever the script puts the
                               // text in as plain text.
                               Write(Resources.Labels.Add);
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"AddMultiple\": \"");
                
            #line 224 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                                       Write(Resources.Labels.AddMultiple);
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"CopyFrom\": \"");
                
            #line 225 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                                   Write(Resources.Labels.CopyFrom);
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Load\": \"");
                
            #line 226 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                           Write(Resources.Labels.Load);
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"AddVariables\": \"");
                
            #line 227 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                                  Write(Resources.Labels.AddVariables);
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Variable\": \"");
                
            #line 228 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                               Write(Resources.Labels.Variable);
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Question\": \"");
                
            #line 229 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                              Write(Resources.Labels.Question);
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Position\": \"");
                
            #line 230 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                              Write(Resources.Labels.Position);
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Delete\": \"");
                
            #line 231 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                             Write(Resources.Labels.Delete);
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Field\": \"");
                
            #line 232 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                            Write(Resources.Labels.Field);
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Length\": \"");
                
            #line 233 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                             Write(Resources.Labels.Length);
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"RequiredError\": \"");
                
            #line 234 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                                   // The message for a required value is taken from ErrorMessages
                                   // rather than Labels, though it sits in the same table as the
                                   // button captions.
                                   Write(Resources.ErrorMessages.RequiredField);
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Id\": \"");
                
            #line 235 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                          // From this entry on, values go through Html.Raw and are written exactly
                          // as stored, with no encoding; each such text must stay free of double
                          // quotes, backslashes and line breaks, because any of these would end or
                          // break the surrounding script string literal.
                          Write(Html.Raw(Resources.Labels.Id));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Name\": \"");
                
            #line 236 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                            Write(Html.Raw(Resources.Labels.Name));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Text\": \"");
                
            #line 237 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                            Write(Html.Raw(Resources.Labels.Text));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Type\": \"");
                
            #line 238 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                            Write(Html.Raw(Resources.Labels.Type));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Record\": \"");
                
            #line 239 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                              Write(Html.Raw(Resources.Labels.Record));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Column\": \"");
                
            #line 240 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                              Write(Html.Raw(Resources.Labels.Column));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"CalculateAllPositions\": \"");
                
            #line 241 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                                       // The two calculation captions are stored under keys that
                                       // differ from their resource names, CalculateAll and
                                       // CalculateSelected, so the script looks them up as
                                       // CalculateAllPositions and CalculatePositions.
                                       Write(Html.Raw(Resources.Labels.CalculateAll));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"CalculatePositions\": \"");
                
            #line 242 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                                    Write(Html.Raw(Resources.Labels.CalculateSelected));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"EditPositions\": \"");
                
            #line 243 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                                  Write(Html.Raw(Resources.Labels.EditPositions));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"ResetPositions\": \"");
                
            #line 244 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                                  // ResetPositions takes its text from the ClearPositions label,
                                  // another case where the key and the resource name differ.
                                  Write(Html.Raw(Resources.Labels.ClearPositions));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Delete\": \"");
                
            #line 245 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                             Write(Html.Raw(Resources.Labels.Delete));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"MoveUp\": \"");
                
            #line 246 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                              Write(Html.Raw(Resources.Labels.MoveUp));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"MoveDown\": \"");
                
            #line 247 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                                Write(Html.Raw(Resources.Labels.MoveDown));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"MoveTo\": \"");
                
            #line 248 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                              Write(Html.Raw(Resources.Labels.MoveTo));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"SelectQuestions\": \"");
                
            #line 249 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                                   Write(Html.Raw(Resources.Labels.SelectQuestions));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"SelectQuestion\": \"");
                
            #line 250 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                                  // The key SelectQuestion holds the text of
                                  // ErrorMessages.VariableNameIsRequired; the script reads it
                                  // under the key, whatever the resource is called.
                                  Write(Html.Raw(Resources.ErrorMessages.VariableNameIsRequired));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"CalculationRequired\": \"");
                
            #line 251 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                                      // Like the previous entry, this key pulls from
                                      // ErrorMessages, so the script gets an error text rather
                                      // than a caption under a Labels-style key name.
                                      Write(Html.Raw(Resources.ErrorMessages.TXTPositionCalculationRequired));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"FieldRequired\" : \"");
                
            #line 252 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                                Write(Html.Raw(Resources.ErrorMessages.FieldIsRequired));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"IsNotAInt\": \"");
                
            #line 253 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                               Write(Html.Raw(Resources.ErrorMessages.LegacyParserErrorCode9));
                
                #line default
                #line hidden
                // Closes the resources table and starts a second table with the texts for a delete
                // confirmation dialog: title, message, both button captions and a checkbox text.
                WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteQuestionResources = {\r\n            \"Title\": \"");
                
            #line 257 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                             Write(Html.Raw(Resources.Titles.DeleteItems));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Message\": \"");
                
            #line 258 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                              Write(Html.Raw(Resources.BlockTexts.DeleteItems));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"ConfirmButton\": \"");
                
            #line 259 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                                 Write(Html.Raw(Resources.Labels.Confirm));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"CancelButton\": \"");
                
            #line 260 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                                Write(Html.Raw(Resources.Labels.Cancel));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"CheckBoxText\": \"");
                
            #line 261 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                                Write(Html.Raw(Resources.InlineTexts.DeleteItemsConfirmation));
                
                #line default
                #line hidden
                // Closes the script element; the lambda ends here, so nothing after this line
                // belongs to the scripts section.
                WriteLiteral("\"\r\n        };\r\n    </script>\r\n");
                
            #line 263 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
}
);

            WriteLiteral("\r\n");

            // Same deferred scheme as the scripts section: the stylesheet links appear where the
            // layout renders "styles", not at this point in the body.
            DefineSection("styles", () => {
                
            #line 266 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
                  
                   WriteLiteral("\r\n");
                   WriteLiteral("    ");
                   // Styles.Render writes link tags for the stylesheet bundle, one tag when
                   // optimizations are on and one per file otherwise.
                   Write(Styles.Render("~/Content/Style/Project/extraction/css"));
                   WriteLiteral("\r\n");
                   WriteLiteral("    ");
                   Write(Styles.Render("~/Content/Style/Fancybox/css"));
                   
                
                #line default
                #line hidden
                WriteLiteral("\r\n");

});

            WriteLiteral("\r\n");
            
            #line 272 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
// Read from route values rather than the model, and used only for the cancel link;
// RouteValueDictionary returns null for a missing key, in which case the link is built without a
// ProjectId value. The status call further down uses Model.ProjectId instead.
object projectId = ViewContext.RouteData.Values["ProjectId"];

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 275 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
// Written into the body, not the scripts section, so this output comes before the form in the page
// rather than wherever the layout places the scripts.
Write(Html.RenderJavascriptEnum<QuestionSelectorType>(false));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 276 "..\..\Areas\Project\Views\Extraction\ExtractionWizard.cshtml"
// Second enum rendering, for DtsTypes, made with the same false argument as the one above.
Write(Html.RenderJavascriptEnum<DtsTypes>(false));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            // BeginForm with no arguments posts back to the URL that rendered the page; leaving
            // the using block disposes the form and writes the closing form tag, so all inputs
            // below must stay inside this block to be posted.
            using (Html.BeginForm())
            {
                WriteLiteral("    <div");
                WriteLiteral(" id=\"extractionWizard\"");
                WriteLiteral(">\r\n        <div");
                WriteLiteral(" id=\"main-header\"");
                WriteLiteral(">\r\n");
                WriteLiteral("            ");
                Write(Html.Partial("_MainHeader"));
                WriteLiteral("\r\n            <div");
                WriteLiteral(" class=\"toolbar\"");
                WriteLiteral(">\r\n");
                WriteLiteral("                ");
                // A plain link to the Extraction controller's Index action, carrying projectId as
                // a route value, so cancelling navigates away without posting the form.
                Write(Html.ActionLink(Resources.Labels.Cancel, "Index", "Extraction", new { ProjectId = projectId }, new { @class = "link-button button-cancel" }));
                WriteLiteral("\r\n                <input");
                WriteLiteral(" type=\"submit\"");
                WriteLiteral(" id=\"submit1\"");
                WriteLiteral(" class=\"button primary v-submit-button button-save\"");
                // WriteAttribute emits value="..." around the Save label; the final false means
                // the label is written encoded rather than as a literal.
                WriteAttribute("value", Tuple.Create(" value=\"", 3726), Tuple.Create("\"", 3756),
                    Tuple.Create(Tuple.Create("", 3734), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Save, 3734), false));
                WriteLiteral(" />\r\n            </div>\r\n            <div");
                WriteLiteral(" class=\"header-info\"");
                WriteLiteral(">\r\n");
                // RenderAction runs the child action and writes its output straight into the
                // response at this spot, so the status markup ends up inside header-info.
                Html.RenderAction("VerifyServiceServerStatus", new { projectId = Model.ProjectId });
                WriteLiteral("\r\n            </div>\r\n        </div>\r\n        <div");
                WriteLiteral(" class=\"main-content\"");
                WriteLiteral(">\r\n            <div");
                WriteLiteral(" class=\"editorPage\"");
                WriteLiteral(">\r\n");
                WriteLiteral("                ");
                // Sits at the top of the editor area, above all fields, so messages from a failed
                // post show before the inputs.
                Write(Html.ValidationSummaryForXSS(true, string.Empty));
                WriteLiteral("\r\n\r\n                <div");
                WriteLiteral(" class=\"v-extractionWizard-content flex-container\"");
                WriteLiteral(">\r\n");
                WriteLiteral("                    ");
                // Hidden inputs round-trip values the page shows no control for, so model binding
                // on the post rebuilds them; HiddenFor names each input after its lambda path,
                // such as ExtractTaskConfiguration.Adaptor, which lets the nested configuration
                // bind. On a re-render after a failed post, HiddenFor takes the posted value from
                // ModelState before the model value.
                Write(Html.HiddenFor(x => x.ProjectId));
                WriteLiteral("\r\n");
                WriteLiteral("                    ");
                Write(Html.HiddenFor(x => x.Id));
                WriteLiteral("\r\n");
                WriteLiteral("                    ");
                Write(Html.HiddenFor(x => x.TaskClassName));
                WriteLiteral("\r\n");
                WriteLiteral("                    ");
                // DtsType is posted back from here, so the type the page was built for, which also
                // picks the editor partial below, survives the round trip.
                Write(Html.HiddenFor(x => x.DtsType));
                WriteLiteral("\r\n");
                WriteLiteral("                    ");
                Write(Html.HiddenFor(x => x.ExtractTaskConfiguration.Adaptor));
                WriteLiteral("\r\n");
                WriteLiteral("                    ");
                Write(Html.HiddenFor(x => x.AdaptorName));
                WriteLiteral("\r\n");
                WriteLiteral("                    ");
                Write(Html.HiddenFor(x => x.SourceFileLabel));
                WriteLiteral("\r\n");
                WriteLiteral("                    ");
                Write(Html.HiddenFor(x => x.ExtractTaskConfiguration.DestinationFile));
                WriteLiteral("\r\n");
                WriteLiteral("                    ");
                Write(Html.HiddenFor(x => x.ExtractTaskConfiguration.FileServerPath));
                WriteLiteral("\r\n");
                WriteLiteral("                    ");
                // Has no visible control on this page, so its posted value is whatever the input
                // holds at submit, either the rendered value or one set by script.
                Write(Html.HiddenFor(x => x.ExtractTaskConfiguration.JsonSelectedQuestions));
                WriteLiteral("\r\n");
                WriteLiteral("                    ");
                // The v-casefilter class gives client code a hook to find this hidden input, which
                // holds the case filter value posted with the form.
                Write(Html.HiddenFor(x => x.ExtractTaskConfiguration.CaseFilter, new { @class = "v-casefilter" }));
                WriteLiteral("\r\n\r\n                    <div");
                WriteLiteral(" class=\"flex-section\"");
                WriteLiteral(">\r\n                        <div");
                WriteLiteral(" class=\"sectionTitle\"");
                WriteLiteral(">\r\n");
                WriteLiteral("                            ");
                // A non-empty Id picks the edit heading, otherwise the new-extraction heading;
                // string.Format then fills the chosen template's placeholder with the translated
                // name of Model.DtsType, and a template with no {0} leaves the type name out.
                Write(string.Format(Model.Id != Guid.Empty ? Resources.InlineTexts.EditExtractionFor : Resources.InlineTexts.NewExtractionFor, Resources.TypeTranslator.Translate<DtsTypes>(Model.DtsType)));
                WriteLiteral("\r\n                        </div>\r\n\r\n                        <div");
                WriteLiteral(" class=\"content\"");
                WriteLiteral(">\r\n");
                WriteLiteral("                            ");
                // Title is captioned with the Name label and SourceFileName with the
                // DestinationFileName label; both inputs pass Model.ReadOnly to GetHtmlAttributes,
                // so the attributes they get depend on that flag.
                Write(Html.SectionTextBoxFor(x => x.Title, Resources.Labels.Name, Html.GetHtmlAttributes("input-name", Model.ReadOnly, false, null)));
                WriteLiteral("\r\n");
                WriteLiteral("                            ");
                Write(Html.SectionTextBoxFor(x => x.SourceFileName, Resources.Labels.DestinationFileName, Html.GetHtmlAttributes(Model.ReadOnly)));
                WriteLiteral("\r\n                        </div>\r\n\r\n                        <div");
                WriteLiteral(" class=\"sectionTitle\"");
                WriteLiteral(">");
                Write(Resources.Labels.CaseFilter);
                WriteLiteral("</div>\r\n                        <div");
                WriteLiteral(" class=\"content\"");
                WriteLiteral(">\r\n");
                // RenderPartial writes directly into the response and passes the whole model, so
                // the case filter control reads the same TaskModel as this page.
                Html.RenderPartial("ExtractionEditors/Controls/_CaseFilterControl", Model);
                WriteLiteral("\r\n                        </div>\r\n                    </div>\r\n");
                // The partial's name is built from the enum's name, so a DtsType value named X
                // loads ExtractionEditors/_XTypeEditor; each value needs a matching partial, or
                // view lookup fails with an InvalidOperationException, and a number with no enum
                // name yields a digit name such as _5TypeEditor.
                Html.RenderPartial("ExtractionEditors/_" + Model.DtsType.ToString() + "TypeEditor", Model);
                // Closes every div opened inside the form; the closing form tag follows when the
                // using block ends.
                WriteLiteral("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n");
            }
        }
    }
}
