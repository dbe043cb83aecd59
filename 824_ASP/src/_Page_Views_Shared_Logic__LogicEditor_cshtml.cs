/*
 * Renders the skip-logic editor for an ISkipLogic model as one HTML block that holds both a basic
 * editor and an advanced text editor. Both are always emitted, and the model's SkipLogicSyntaxType
 * decides which one is visible and which one carries the "inEdit" class. The basic editor has an
 * And/Or/Custom selector, a custom-expression box, a table of condition rows and an Add link. Each
 * row comes from the "Logic/_LogicRow" partial fed a SkipLogicRowModel. Hidden inputs record the
 * starting operator, syntax type and syntax text so they are present in the page next to the
 * editable fields.
 */
namespace ASP {
    #line 1 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.IO;
    using System.Linq;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Helpers;
    
    #line 2 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    using System.Web.Security;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    
    #line 3 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
    using Evsano.API.Entities;
    
    #line default
    #line hidden
    
    #line 2 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
    using Evsano.API.Enums;
    
    #line default
    #line hidden
    using Evsano.API.Enums.Client;
    
    #line 4 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
    using Torrira.SAT.DAL.Entities;
    
    #line default
    #line hidden
    
    /// <summary>
    /// Strongly typed view page: every Model access below is an ISkipLogic, and Execute reads it
    /// without a null check, so a null model fails on the first property access.
    /// </summary>
    public class _Page_Views_Shared_Logic__LogicEditor_cshtml : System.Web.Mvc.WebViewPage<Evsano.API.Entities.ISkipLogic> {
        public _Page_Views_Shared_Logic__LogicEditor_cshtml() {
        }
        /// <summary>
        /// Casts the current HttpApplication to global_asax; if the running application object is
        /// another type the cast throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the whole editor in document order; the markup, the conditions and the ViewBag
        /// flag are all read within this one call.
        /// </summary>
        public override void Execute() {
WriteLiteral("\r\n");

            
            #line 6 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
   
    // Computed once and reused for the "inEdit" class choice and for which of the two fields
    // receives Model.Syntax, so those choices cannot disagree within one render.
    bool showBasic = Model.SkipLogicSyntaxType == SkipLogicSyntaxType.Basic;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"logic-editor conditionControl v-logicEditor\"");

WriteLiteral(">\r\n    <div");

// The literal parts (flag true) are written as they are, while the computed part (flag false) is
// treated as a value; with showBasic true the attribute comes out as class="basic-editor
// v-editorType inEdit".
WriteAttribute("class", Tuple.Create(" class=\"", 225), Tuple.Create("\"", 300)
, Tuple.Create(Tuple.Create("", 233), Tuple.Create("basic-editor", 233), true)
, Tuple.Create(Tuple.Create(" ", 245), Tuple.Create("v-editorType", 246), true)
            
            #line 8 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create(" ", 258), Tuple.Create<System.Object, System.Int32>((showBasic ? "inEdit" : string.Empty)
            
            #line default
            #line hidden
, 259), false)
);

// Same test as showBasic written out again: Basic gives display: block, any other syntax type
// gives display: none, so the basic editor is hidden in advanced mode.
WriteAttribute("style", Tuple.Create(" style=\"", 301), Tuple.Create("\"", 395)
, Tuple.Create(Tuple.Create("", 309), Tuple.Create("display:", 309), true)
            
            #line 8 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create(" ", 317), Tuple.Create<System.Object, System.Int32>((Model.SkipLogicSyntaxType == SkipLogicSyntaxType.Basic ? "block" : "none")
            
            #line default
            #line hidden
, 318), false)
);

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"ui-control-container v-filterType\"");

// The And/Or/Custom selector is shown only when there are at least two conditions; a null list or
// a single condition gives display: none, since combining needs two operands. Count() walks the
// whole sequence to get its length.
WriteAttribute("style", Tuple.Create(" style=\"", 453), Tuple.Create("\"", 567)
, Tuple.Create(Tuple.Create("", 461), Tuple.Create("display:", 461), true)
            
            #line 10 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create(" ", 469), Tuple.Create<System.Object, System.Int32>(((Model.SkipLogicConditions != null && Model.SkipLogicConditions.Count() > 1) ? "block" : "none")
            
            #line default
            #line hidden
, 470), false)
, Tuple.Create(Tuple.Create(" ", 566), Tuple.Create("", 566), true)
);

WriteLiteral(">\r\n            <select");

WriteLiteral(" class=\"v-logicCondition\"");

// Each option compares Model.ConditionOperator with its own ConditionType member, so at most one
// option gets the selected text.
WriteLiteral(">\r\n                <option");

WriteLiteral(" value=\"And\"");

WriteLiteral(" ");

            
            #line 12 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                   Write(Model.ConditionOperator == ConditionType.And ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 13 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
               // Option captions come from the resource strings, while the value attributes stay
               // the fixed names And, Or and Custom.
               Write(Resources.Types.ConditionTypeAnd);

            
            #line default
            #line hidden
WriteLiteral("\r\n                </option>\r\n                <option");

WriteLiteral(" value=\"Or\"");

WriteLiteral(" ");

            
            #line 15 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                  Write(Model.ConditionOperator == ConditionType.Or ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 16 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
               Write(Resources.Types.ConditionTypeOr);

            
            #line default
            #line hidden
WriteLiteral("\r\n                </option>\r\n                <option");

WriteLiteral(" value=\"Custom\"");

WriteLiteral(" ");

            
            #line 18 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                       Write(Model.ConditionOperator == ConditionType.Custom ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 19 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
               Write(Resources.Types.ConditionTypeCustom);

            
            #line default
            #line hidden
WriteLiteral("\r\n                </option>\r\n            </select>\r\n\r\n            <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-startLogicCondition\"");

// Writes the operator the model arrived with; the enum is turned into text through ToString, so
// ConditionType.Or becomes "Or", the same spelling as the option values above.
WriteAttribute("value", Tuple.Create(" value=\"", 1338), Tuple.Create("\"", 1381)
            
            #line 23 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1346), Tuple.Create<System.Object, System.Int32>(Model.ConditionOperator
            
            #line default
            #line hidden
, 1346), false)
);

WriteLiteral(" />\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container v-customFilterBlock\"");

// The custom-expression block needs all four conditions: basic mode, operator Custom, a non-null
// list and more than one condition. For example, Custom with three conditions in basic mode shows
// it, and the same data in advanced mode hides it.
WriteAttribute("style", Tuple.Create(" style=\"", 1466), Tuple.Create("\"", 1652)
, Tuple.Create(Tuple.Create("", 1474), Tuple.Create("display:", 1474), true)
            
            #line 27 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create(" ", 1482), Tuple.Create<System.Object, System.Int32>((showBasic && Model.ConditionOperator == ConditionType.Custom && Model.SkipLogicConditions != null && Model.SkipLogicConditions.Count() > 1 ? "block" : "none")
            
            #line default
            #line hidden
, 1483), false)
);

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"editor-comments\"");

WriteLiteral(">");

            
            #line 28 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                             Write(Resources.InlineTexts.CustomCondition);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <input");

WriteLiteral(" id=\"CustomConditionText\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"v-customValueSequence\"");

// Model.Syntax goes into this box only in basic mode; in advanced mode the box is empty and the
// syntax appears in the textarea instead.
WriteAttribute("value", Tuple.Create(" value=\"", 1830), Tuple.Create("\"", 1883)
            
            #line 29 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1838), Tuple.Create<System.Object, System.Int32>((showBasic ? Model.Syntax : string.Empty)
            
            #line default
            #line hidden
, 1838), false)
);

WriteLiteral(" />\r\n        </div>\r\n\r\n");

            
            #line 32 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
   
    // ViewBag is dynamic, and the if below needs a bool. A missing flag is null, so it is replaced
    // with false first; an existing value, true or false, is kept as it is.
    ViewBag.HasMultipleHeaders = ViewBag.HasMultipleHeaders != null ? ViewBag.HasMultipleHeaders : false;

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 34 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
         // Chooses between two table layouts; both render the same condition rows and differ only
         // in the header cells and the ShowMultipleHeaders flag on each row.
         if (ViewBag.HasMultipleHeaders) {

            
            #line default
            #line hidden
WriteLiteral("            <table");

WriteLiteral(" class=\"logic-table v-logicTable\"");

// With multiple headers the shared header row is a set of empty cells, so any column captions are
// left to the rows themselves.
WriteLiteral(">\r\n                <thead>\r\n                    <tr>\r\n                        <td>" +
        " </td>\r\n                        <td> </td>\r\n                        <td> </" +
        "td>\r\n                        <td> </td>\r\n                        <td>" +
        "&nbsp;</td>\r\n                    </tr>\r\n                </thead>\r\n     " +
        "           <tbody");

WriteLiteral(" class=\"v-logicBody\"");

WriteLiteral(">\r\n");

            
            #line 45 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                      
                        // Row numbers start at 1; the template row further down uses 0, which
                        // keeps it apart from every real row.
                        int i = 1;

                        if (Model.SkipLogicConditions != null) {
                            foreach(var sliceperfomanceowCondition in Model.SkipLogicConditions) {
                                // The post-increment passes the current number and then advances
                                // it, so three conditions become rows 1, 2 and 3 in list order.
                                var rowModel = new SkipLogicRowModel(sliceperfomanceowCondition, i++, Model.HasExtendedOperators);
                                // Set after construction, which is the only difference from the
                                // rows built in the other branch.
                                rowModel.ShowMultipleHeaders = true;

            
            #line default
            #line hidden
            
            #line 50 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                           // Each row is rendered by the shared partial into the tbody, in the
                           // same order as SkipLogicConditions.
                           Write(Html.Partial("Logic/_LogicRow", rowModel));

            
            #line default
            #line hidden
            
            #line 50 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                          
                            }
                        }

            
            #line default
            #line hidden
WriteLiteral("                </tbody>\r\n            </table>\r\n");

            
            #line 54 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
        } else {

            
            #line default
            #line hidden
WriteLiteral("            <table");

WriteLiteral(" class=\"logic-table v-logicTable\"");

// The single-header layout puts localized Variable, Operator and Value captions over the row
// columns; the first and last header cells stay empty.
WriteLiteral(">\r\n                <thead>\r\n                    <tr>\r\n                        <td>" +
        " </td>\r\n                        <td>");

            
            #line 58 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                       Write(Resources.Labels.Variable);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                        <td>");

            
            #line 59 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                       Write(Resources.Labels.Operator);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                        <td>");

            
            #line 60 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                       Write(Resources.Labels.Value);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                        <td>&nbsp;</td>\r\n                    </tr" +
        ">\r\n                </thead>\r\n                <tbody");

WriteLiteral(" class=\"v-logicBody\"");

WriteLiteral(">\r\n");

            
            #line 65 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
            
            
            #line default
            #line hidden
            
            #line 66 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                           // Same numbering as the other branch: first row 1, and a null list
                           // renders an empty tbody.
                           int i = 1;

                        if (Model.SkipLogicConditions != null) {
                            foreach (var sliceperfomanceowCondition in Model.SkipLogicConditions) {

            
            #line default
            #line hidden
            
            #line 70 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                               // The row model is built inline here with no ShowMultipleHeaders
                               // assignment, so it keeps whatever the SkipLogicRowModel
                               // constructor sets.
                               Write(Html.Partial("Logic/_LogicRow", new SkipLogicRowModel(sliceperfomanceowCondition, i++, Model.HasExtendedOperators)));

            
            #line default
            #line hidden
            
            #line 70 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                                                                                                  
                            }
                        }

            
            #line default
            #line hidden
WriteLiteral("                </tbody>\r\n            </table>\r\n");

            
            #line 74 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

// The no-print class is on the whole Add panel, including the Advanced link when it is shown.
WriteLiteral(" class=\"add-item-panel v-addLogicPanel no-print\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"ui-img-link-container ui-unset-vertical-align\"");

WriteLiteral(">\r\n                <a");

WriteLiteral(" class=\"h-addLogicRow button-add\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 79 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
               // The plus icon comes from the shared icon helper in solid style, with empty
               // strings for the other two arguments.
               Write(IconsHelpers.RenderIcon(Html, "plus", "", "", IconStyle.Solid));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

            
            #line 80 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                  Write(Resources.Labels.Add);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                </a>\r\n\r\n");

            
            #line 83 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                
            
            #line default
            #line hidden
            
            #line 83 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                 // The link to the advanced editor exists only when the Reliability feature is on;
                 // without it the basic editor has no control here for switching modes, although
                 // the advanced block below is still rendered.
                 if (ViewHelpers.HasFeature(FeatureType.Reliability)) {

            
            #line default
            #line hidden
WriteLiteral("                    <a");

// Carries the same h-editorSyntaxType class as the Basic link in the advanced block, so both
// switching links share one class name.
WriteLiteral(" class=\"v-advanceLink h-editorSyntaxType\"");

WriteAttribute("title", Tuple.Create(" title=\"", 4528), Tuple.Create("\"", 4562)
            
            #line 85 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create("", 4536), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Advanced
            
            #line default
            #line hidden
, 4536), false)
);

WriteLiteral(">\r\n                        <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

            
            #line 86 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                  Write(Resources.Labels.Advanced);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                    </a>\r\n");

            
            #line 88 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("            </div>\r\n        </div>\r\n\r\n        <div");

// A blank row rendered inside a container with the "hidden" class, separate from the visible table
// body.
WriteLiteral(" class=\"hidden v-newLogicRow\"");

WriteLiteral(">\r\n            <table>\r\n                <tbody>\r\n");

            
            #line 95 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 96 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                     if (ViewBag.HasMultipleHeaders) {
                        // The blank row gets an empty SkipLogicCondition and index 0, and in this
                        // layout it is built with an extra true argument to the constructor.
                        var newRowmodel = new SkipLogicRowModel(new SkipLogicCondition(), 0, Model.HasExtendedOperators, true);

            
            #line default
            #line hidden
            
            #line 98 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                   // Rendered through the same partial as the real rows, so it has the same markup
                   // structure.
                   Write(Html.Partial("Logic/_LogicRow", newRowmodel));

            
            #line default
            #line hidden
            
            #line 99 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                    } else {

            
            #line default
            #line hidden
            
            #line 100 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                   // In the single-header layout the blank row uses the three-argument
                   // constructor, matching how the real rows in that layout are built.
                   Write(Html.Partial("Logic/_LogicRow", new SkipLogicRowModel(new SkipLogicCondition(), 0, Model.HasExtendedOperators)));

            
            #line default
            #line hidden
            
            #line 101 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"

                    }
                
            
            #line default
            #line hidden
WriteLiteral("                </tbody>\r\n            </table>\r\n        </div>\r\n    </d" +
        "iv>\r\n\r\n    <div");

// The mirror of the basic editor's class: "inEdit" goes here exactly when showBasic is false, so
// only one of the two editor blocks carries it.
WriteAttribute("class", Tuple.Create(" class=\"", 5496), Tuple.Create("\"", 5576)
, Tuple.Create(Tuple.Create("", 5504), Tuple.Create("v-advancedEditor", 5504), true)
, Tuple.Create(Tuple.Create(" ", 5520), Tuple.Create("v-editorType", 5521), true)
            
            #line 106 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
 , Tuple.Create(Tuple.Create(" ", 5533), Tuple.Create<System.Object, System.Int32>((showBasic ? string.Empty : "inEdit")
            
            #line default
            #line hidden
, 5534), false)
);

// Visibility checks for Advanced explicitly rather than using !showBasic. A syntax type other than
// Basic or Advanced would therefore hide both blocks, while this one still carries "inEdit".
WriteAttribute("style", Tuple.Create(" style=\"", 5577), Tuple.Create("\"", 5673)
, Tuple.Create(Tuple.Create("", 5585), Tuple.Create("display:", 5585), true)
            
            #line 106 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create(" ", 5593), Tuple.Create<System.Object, System.Int32>((Model.SkipLogicSyntaxType == SkipLogicSyntaxType.Advanced ? "block" : "none")
            
            #line default
            #line hidden
, 5594), false)
);

WriteLiteral(">\r\n        <textarea");

WriteLiteral(" id=\"AdvancedCondition\"");

WriteLiteral(" rows=\"4\"");

WriteLiteral(" cols=\"60\"");

WriteLiteral(" class=\"v-advanceCondition\"");

WriteLiteral(">");

            
            #line 107 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                                                                                                                                      // The textarea is filled with Model.Syntax only in
                                                                                                                                      // advanced mode, the reverse of the
                                                                                                                                      // custom-expression box, so the syntax appears in at
                                                                                                                                      // most one editable field.
                                                                                                                                      Write(!showBasic ? Model.Syntax : string.Empty);

            
            #line default
            #line hidden
WriteLiteral("</textarea>\r\n\r\n        <a");

WriteLiteral(" class=\"h-editorSyntaxType ui-img-link-container\"");

// The link back to the basic editor is always rendered in the advanced block, with no feature
// check like the one on the Advanced link.
WriteAttribute("title", Tuple.Create(" title=\"", 5884), Tuple.Create("\"", 5915)
            
            #line 109 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create("", 5892), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Basic
            
            #line default
            #line hidden
, 5892), false)
);

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

            
            #line 110 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
                          Write(Resources.Labels.Basic);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        </a>\r\n    </div>\r\n\r\n    <input");

WriteLiteral(" id=\"HiddenSyntaxTypeStart\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-syntaxTypeStartValue\"");

// Records the syntax type the page was rendered with, written through the enum's ToString, for
// example "Basic" or "Advanced".
WriteAttribute("value", Tuple.Create(" value=\"", 6092), Tuple.Create("\"", 6137)
            
            #line 113 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create("", 6100), Tuple.Create<System.Object, System.Int32>(Model.SkipLogicSyntaxType
            
            #line default
            #line hidden
, 6100), false)
);

WriteLiteral(" />\r\n    <!-- Used for custom filter and advanced edition -->\r\n    <input");

WriteLiteral(" id=\"HiddenConditionStartValue\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-syntaxConditionStartValue\"");

// Unlike the two editable fields, this hidden input always gets Model.Syntax whatever the mode, so
// the starting syntax is in the page in both modes.
WriteAttribute("value", Tuple.Create(" value=\"", 6292), Tuple.Create("\"", 6313)
            
            #line 115 "..\..\..\Views\Shared\Logic\_LogicEditor.cshtml"
, Tuple.Create(Tuple.Create("", 6300), Tuple.Create<System.Object, System.Int32>(Model.Syntax
            
            #line default
            #line hidden
, 6300), false)
);

WriteLiteral(" />\r\n</div>\r\n\r\n");

        }
    }
}
