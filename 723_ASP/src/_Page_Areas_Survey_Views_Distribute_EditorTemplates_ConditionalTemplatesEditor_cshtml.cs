/*
 * Renders the HTML editor for the ConditionalTemplates list of an
 * EmailDistributionAdvancedOptionsDTO. The output has an add button, a table with one editable row
 * per existing template, a hidden blank row in the table footer, and a block of validation
 * messages for each row's condition. The Disabled flag on the model is read at several points: it
 * adds a disabled CSS class to the button and the table and is passed to each text box helper.
 * Every row reads the model by index, so the list must support both Count() and an integer
 * indexer. The page keeps no state of its own between calls.
 */
namespace ASP {
    using A4Survey.Helpers;
    using Evsano.API.Survey;
    using System;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Resources;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    
    /// <summary>
    ///Areas_Survey_Views_Distribute_EditorTemplates_ConditionalTemplatesEditor_cshtml
    ///</summary>
    public class _Page_Areas_Survey_Views_Distribute_EditorTemplates_ConditionalTemplatesEditor_cshtml : System.Web.Mvc.WebViewPage<Evsano.API.Survey.EmailDistributionAdvancedOptionsDTO> {
        
        /// <summary>
        /// Typed access to the running application object, cast from the request context; the cast
        /// throws InvalidCastException if the application instance is not a global_asax. Execute
        /// does not read it.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                // Context must be set before this getter runs, which is the case only while the
                // page is serving a request.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Writes the whole editor in one pass, in document order: the add button, the table
        /// header, one body row per list entry, the hidden footer row, and then the validation
        /// block. Each Write call HTML-encodes its value, while WriteLiteral emits its text
        /// unchanged.
        /// </summary>
        public override void Execute() {
            
            #line 1 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
            
            #line default
            #line hidden
            // The outer wrapper carries the conditional-templates-editor class, so all the
            // editor's parts sit under one element.
            this.WriteLiteral("<div");
            
            #line 2 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
            this.WriteLiteral(" class=\"conditional-templates-editor\"");
            
            #line default
            #line hidden
            this.WriteLiteral(">\r\n    <div");
            
            #line 3 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
            // Builds the add button's class from two fixed names plus a conditional one; when
            // Model.Disabled is true the class list ends with disabled. The false flag on the last
            // part means that value is encoded rather than written literally.
            WriteAttribute("class", Tuple.Create(" class=\"", 117), Tuple.Create("\"", 192)
            , Tuple.Create(Tuple.Create("", 125), Tuple.Create("button", 125), true)
            , Tuple.Create(Tuple.Create(" ", 131), Tuple.Create("h-addConditionalTemplate", 132), true)
            
            #line 3 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
            , Tuple.Create(Tuple.Create(" ", 156), Tuple.Create<System.Object, System.Int32>((Model.Disabled ? "disabled" : ""), 157), false)
            );
            
            #line default
            #line hidden
            this.WriteLiteral(">");
            
            #line 4 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
    // The button's visible caption comes from the resource label AddTemplate, so its text follows
    // the current resource culture.
    Write(Resources.Labels.AddTemplate);
            
            #line default
            #line hidden
            this.WriteLiteral("</div>\r\n    <table");
            
            #line 5 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
            // The table's class gets the same disabled toggle as the add button, so both reflect
            // Model.Disabled in the same way.
            WriteAttribute("class", Tuple.Create(" class=\"", 241), Tuple.Create("\"", 325)
            , Tuple.Create(Tuple.Create("", 249), Tuple.Create("dataTable", 249), true)
            , Tuple.Create(Tuple.Create(" ", 258), Tuple.Create("compact", 259), true)
            , Tuple.Create(Tuple.Create(" ", 266), Tuple.Create("v-conditionalTemplates", 267), true)
            
            #line 5 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
            , Tuple.Create(Tuple.Create(" ", 289), Tuple.Create<System.Object, System.Int32>((Model.Disabled ? "disabled" : ""), 290), false)
            );
            
            #line default
            #line hidden
            // The data-name attribute carries the dotted path AdvancedOptions.ConditionalTemplates
            // as plain markup; nothing on the server reads it back from this page.
            this.WriteLiteral(" data-name=\"AdvancedOptions.ConditionalTemplates\"");
            this.WriteLiteral(">\r\n        <thead");
            
            #line 6 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
           WriteLiteral(" class=\"center\"");
            
            #line default
            #line hidden
            this.WriteLiteral(">\r\n            <tr>\r\n                <th></th>\r\n                <th>");
            
            #line 9 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
               Write(Resources.Labels.Template);
            
            #line default
            #line hidden
            this.WriteLiteral("</th>\r\n                <th>");
            
            #line 10 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
               Write(Resources.Labels.Condition);
            
            #line default
            #line hidden
            this.WriteLiteral("</th>\r\n                <th></th>\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n");
            
            #line 15 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
             // Count() is evaluated again on each pass, and entry i is then read through the
             // indexer. An empty list writes a header and an empty tbody, and the footer row still
             // follows.
             for (var i = 0; i < Model.ConditionalTemplates.Count(); i++) {
            
            #line default
            #line hidden
            this.WriteLiteral("                <tr");
            
            #line 16 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
               WriteLiteral(" class=\"v-templateConditionRow\"");
            
            #line default
            #line hidden
            this.WriteLiteral(">\r\n                    <td");
            
            #line 17 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                   WriteLiteral(" class=\"v-index\"");
            
            #line default
            #line hidden
            this.WriteLiteral(">");
            
            #line 17 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                                              // The index cell shows the stored Position plus one,
                                              // not the loop counter, so a template with Position
                                              // 0 is shown as 1. If positions are not contiguous,
                                              // the numbers shown follow them, even when that
                                              // skips or repeats numbers.
                                              Write(Model.ConditionalTemplates[i].Position + 1);
            
            #line default
            #line hidden
            this.WriteLiteral("</td>\r\n                    <td>\r\n                        ");
            
            #line 19 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                   // The lambda indexes the list with the loop variable, so the MVC helpers put
                   // the current index into the field name, for example
                   // ConditionalTemplates[2].TemplateName. Model binding can then rebuild the list
                   // in order on post. Model.Disabled decides whether the box is rendered
                   // disabled.
                   Write(Html.TextBoxDisableableFor(x => x.ConditionalTemplates[i].TemplateName, Model.Disabled, new {
                    @class = "h-templateName"
                    }));
            
            #line default
            #line hidden
            this.WriteLiteral("\r\n                    </td>\r\n                    <td>\r\n                        " +
            "");
            
            #line 23 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                   // The condition text box uses the same indexed naming as the name box. Its
                   // class v-templateCondition also appears on the matching footer input, so one
                   // selector finds the field in both kinds of row.
                   Write(Html.TextBoxDisableableFor(x => x.ConditionalTemplates[i].Condition, Model.Disabled, new {
                    @class = "v-templateCondition"
                    }));
            
            #line default
            #line hidden
            this.WriteLiteral("\r\n                    </td>\r\n                    <td>\r\n                      " +
            "  ");
            
            #line 26 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                   // TemplateId travels as a hidden field, so a posted row keeps the identity of
                   // the template it edits even though the user never sees it.
                   Write(Html.HiddenFor(x => x.ConditionalTemplates[i].TemplateId, new {
                        @class = "v-templateId"
                    }));
            
            #line default
            #line hidden
            this.WriteLiteral("\r\n                        ");
            
            #line 28 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                   // Position is also posted as a hidden field. This is the value the index cell
                   // displays plus one, so the row's order is sent back together with its
                   // contents.
                   Write(Html.HiddenFor(x => x.ConditionalTemplates[i].Position, new {
                        @class = "v-templatePosition"
                    }));
            
            #line default
            #line hidden
            this.WriteLiteral("\r\n                        <span");
            
            #line 30 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                       WriteLiteral(" class=\"fa fa-caret-up h-moveRowUp\"");
            
            #line default
            #line hidden
            
            #line 30 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                                                                    // Each icon's tooltip comes from a resource label.
                                                                    // As with the other values passed with false, the
                                                                    // label is encoded before it is written into the
                                                                    // title attribute.
                                                                    WriteAttribute("title", Tuple.Create(" title=\"", 1612), Tuple.Create("\"", 1644)
                            
            #line 30 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                            , Tuple.Create(Tuple.Create("", 1620), Tuple.Create<System.Object, System.Int32>(Resources.Labels.MoveUp, 1620), false)
            );
            
            #line default
            #line hidden
            this.WriteLiteral("></span>\r\n                        <span");
            
            #line 31 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                       WriteLiteral(" class=\"fa fa-caret-down h-moveRowDown\"");
            
            #line default
            #line hidden
            
            #line 31 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                                                                        WriteAttribute("title", Tuple.Create(" title=\"", 1723), Tuple.Create("\"", 1757)
                            
            #line 31 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                            , Tuple.Create(Tuple.Create("", 1731), Tuple.Create<System.Object, System.Int32>(Resources.Labels.MoveDown, 1731), false)
            );
            
            #line default
            #line hidden
            // The delete icon ends the per-row controls; the move-up and move-down icons come
            // before it in the same cell.
            this.WriteLiteral("></span>\r\n                        <span");
            
            #line 32 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                       WriteLiteral(" class=\"fa fa-times h-deleteRow\"");
            
            #line default
            #line hidden
            
            #line 32 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                                                                       WriteAttribute("title", Tuple.Create(" title=\"", 1829), Tuple.Create("\"", 1861)
                            
            #line 32 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                            , Tuple.Create(Tuple.Create("", 1837), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Delete, 1837), false)
            );
            
            #line default
            #line hidden
            this.WriteLiteral("></span>\r\n                    </td>\r\n                </tr>\r\n");
            
            #line 35 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
            }
            
            #line default
            #line hidden
            // After the loop closes the body, the footer holds one more row that repeats the body
            // row's layout and classes but carries no data.
            this.WriteLiteral("        </tbody>\r\n        <tfoot");
            
            #line 37 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
           // The footer is hidden with an inline style, so the blank row never shows while it
           // stays in the footer.
           WriteLiteral(" style=\"display: none;\"");
            
            #line default
            #line hidden
            this.WriteLiteral(">\r\n            <tr");
            
            #line 38 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
           WriteLiteral(" class=\"v-templateConditionRow\"");
            
            #line default
            #line hidden
            this.WriteLiteral(">\r\n                <td");
            
            #line 39 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
               WriteLiteral(" class=\"v-index\"");
            
            #line default
            #line hidden
            this.WriteLiteral("></td>\r\n                <td>\r\n                    <input");
            
            #line 41 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                   WriteLiteral(" type=\"text\"");
            
            #line default
            #line hidden
            this.WriteLiteral(" class=\"h-templateName\"");
            
            #line 41 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                                                   // The footer inputs have a data-name holding only
                                                   // the property name and no name attribute. Browsers
                                                   // submit only named inputs, so this blank row adds
                                                   // nothing to a form post as written.
                                                   WriteLiteral(" data-name=\"TemplateName\"");
            
            #line default
            #line hidden
            this.WriteLiteral(" />\r\n                </td>\r\n                <td>\r\n                    <inp" +
            "ut");
            
            #line 44 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                   WriteLiteral(" type=\"text\"");
            
            #line default
            #line hidden
            this.WriteLiteral(" class=\"v-templateCondition\"");
            
            #line 44 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                                                      WriteLiteral(" data-name=\"Condition\"");
            
            #line default
            #line hidden
            this.WriteLiteral(" />\r\n                </td>\r\n                <td>\r\n                    <input" +
            "");
            
            #line 47 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                   // The hidden TemplateId and Position inputs in the blank row have no value. A
                   // row copied from here starts with no id and no position until something sets
                   // them.
                   WriteLiteral(" type=\"hidden\"");
            
            #line default
            #line hidden
            this.WriteLiteral(" class=\"v-templateId\"");
            
            #line 47 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                                                 WriteLiteral(" data-name=\"TemplateId\"");
            
            #line default
            #line hidden
            this.WriteLiteral(" />\r\n                    <input");
            
            #line 48 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                   WriteLiteral(" type=\"hidden\"");
            
            #line default
            #line hidden
            this.WriteLiteral(" class=\"v-templatePosition\"");
            
            #line 48 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                                                   WriteLiteral(" data-name=\"Position\"");
            
            #line default
            #line hidden
            this.WriteLiteral(" />\r\n                    <span");
            
            #line 49 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                   WriteLiteral(" class=\"fa fa-caret-up h-moveRowUp\"");
            
            #line default
            #line hidden
            
            #line 49 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                                                            WriteAttribute("title", Tuple.Create(" title=\"", 2625), Tuple.Create("\"", 2657)
                    
            #line 49 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                    , Tuple.Create(Tuple.Create("", 2633), Tuple.Create<System.Object, System.Int32>(Resources.Labels.MoveUp, 2633), false)
            );
            
            #line default
            #line hidden
            this.WriteLiteral("></span>\r\n                    <span");
            
            #line 50 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                   WriteLiteral(" class=\"fa fa-caret-down h-moveRowDown\"");
            
            #line default
            #line hidden
            
            #line 50 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                                                                WriteAttribute("title", Tuple.Create(" title=\"", 2732), Tuple.Create("\"", 2766)
                    
            #line 50 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                    , Tuple.Create(Tuple.Create("", 2740), Tuple.Create<System.Object, System.Int32>(Resources.Labels.MoveDown, 2740), false)
            );
            
            #line default
            #line hidden
            this.WriteLiteral("></span>\r\n                    <span");
            
            #line 51 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                   WriteLiteral(" class=\"fa fa-times h-deleteRow\"");
            
            #line default
            #line hidden
            
            #line 51 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                                                               WriteAttribute("title", Tuple.Create(" title=\"", 2834), Tuple.Create("\"", 2866)
                    
            #line 51 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
                    , Tuple.Create(Tuple.Create("", 2842), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Delete, 2842), false)
            );
            
            #line default
            #line hidden
            // The summary block sits after the table and holds one entry for each list item.
            this.WriteLiteral("></span>\r\n                </td>\r\n            </tr>\r\n        </tfoot>\r\n    <" +
            "/table>\r\n    <div");
            
            #line 56 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
           WriteLiteral(" class=\"template-conditions-summary\"");
            
            #line default
            #line hidden
            this.WriteLiteral(">\r\n");
            
            #line 57 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
            // This loop runs over the same index range as the body rows, so message i belongs to
            // row i. An empty list writes an empty summary div.
            for (var i = 0; i < Model.ConditionalTemplates.Count(); i++) {
            
            #line default
            #line hidden
            this.WriteLiteral("            <div>\r\n                ");
            
            #line 59 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
           // Only errors recorded for each row's Condition are shown here; errors on TemplateName
           // or TemplateId get no message from this page. The helper uses the same indexed field
           // name as the text box in that row.
           Write(Html.ValidationMessageFor(x => x.ConditionalTemplates[i].Condition));
            
            #line default
            #line hidden
            this.WriteLiteral("\r\n            </div>\r\n");
            
            #line 61 "..\..\Areas\Survey\Views\Distribute\EditorTemplates\ConditionalTemplatesEditor.cshtml"
            }
            
            #line default
            #line hidden
            // Closes the summary block and then the outer wrapper, so the editor's markup is
            // balanced whatever the list length.
            this.WriteLiteral("    </div>\r\n</div>\r\n");
        }
    }
}

namespace __ASP {
    using A4Survey.Helpers;
    using Evsano.API.Survey;
    using System;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Resources;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    
    /// <summary>
    ///FastObjectFactory_app_web_q5ghtsjn
    ///</summary>
    internal class FastObjectFactory_app_web_q5ghtsjn {
        
        /// <summary>
        /// The private constructor stops instances of this holder class from being made; its only
        /// member is a static method.
        /// </summary>
        private FastObjectFactory_app_web_q5ghtsjn() {
        }
        
        /// <summary>
        ///Create Method
        ///</summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Distribute_EditorTemplates_ConditionalTemplatesEditor_cshtml() {
            // Each call returns a new page instance typed as object. The caller must cast it back
            // to the page type, and no instance is cached or shared between calls.
            return new ASP._Page_Areas_Survey_Views_Distribute_EditorTemplates_ConditionalTemplatesEditor_cshtml();
        }
    }
}
