/*
 * Renders the editor markup for a selection definition as HTML: a Variables section listing the
 * model's variables and a Selections section listing its selections. Each existing row is produced
 * by a shared row partial, and that same partial also renders one blank row into a hidden
 * container for each list. All visible and hidden text comes from localized resource labels,
 * except one fixed instruction string. The output is built purely by appending strings in call
 * order, so the sequence of the calls in Execute is the structure of the resulting HTML.
 */
namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Mvc.Routing;
    using System.Web.Optimization;
    using System.Web.Security;
    using System.Web.UI;
    
    using Evsano.API;
    using Evsano.API.SurveyEngine;
    
    #line 1 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    using Evsano.Model;
    using Newtonsoft.Json;
    using System.Web.SessionState;
    using Evsano.Framework;
    using System.Web.Security.AntiXss;
    
    /// <summary>
    /// View page whose model is a SelectionDefinition; only its Variables and Selections
    /// collections are read, and neither is changed.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_Logic__SelectionActionEdition_cshtml : System.Web.Mvc.WebViewPage<Evsano.API.SurveyEngine.SelectionDefinition>
    {
        /// <summary>
        /// Typed access to the running application object: the cast throws InvalidCastException if
        /// Context.ApplicationInstance is not a global_asax. Execute does not use it.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Writes the whole page into the response buffer in one pass; nothing is returned, and
        /// every call below appends directly after the previous one.
        /// </summary>
        public override void Execute()
        {
// Tags are split across several WriteLiteral calls, with an attribute in one call and the closing
// bracket in the next, so changing one call's text without its neighbours can leave a tag
// unclosed.
WriteLiteral("<div>     \r\n    <div");

WriteLiteral(" class=\"variables-content\"");

WriteLiteral(">\r\n        <h3>");

            
            #line 3 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
       // Write HTML-encodes the label, so characters such as < or & in a translation show as text
       // instead of becoming markup.
       Write(Resources.Labels.Variables);

            
            #line default
            #line hidden
WriteLiteral("</h3>\r\n        <div");

WriteLiteral(" id=\"variableSelectionEditor\"");

WriteLiteral(">\r\n                    \r\n            <div");

WriteLiteral(" class=\"add-variable-panel addVariablePanel\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"select-variable-panel selectVariablePanel\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"text\"");

// The input carries only a data-name attribute and no name or value, so it renders empty and a
// plain form post would not include it.
WriteLiteral(" data-name=\"VariableId\"");

WriteLiteral(" class=\"v-actionProperty v-questionVariable\"");

WriteLiteral(" />    \r\n\r\n                    <div");

// The add link sits inside this div, which carries lockOnReadOnly just as the icon spans below do.
WriteLiteral(" class=\"lockOnReadOnly add-item-panel v-addVariableRow\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"ui-img-link-container\"");

WriteLiteral(">\r\n                            <a");

// Emits the title attribute with the Add label as its value; the false flag marks the value as
// non-literal, so it is HTML-encoded like the Write calls.
WriteAttribute("title", Tuple.Create(" title=\"", 641), Tuple.Create("\"", 670), 
            Tuple.Create(Tuple.Create("", 649), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Add
            
            #line default
            #line hidden
, 649), false));

WriteLiteral(">\r\n                                <span");

WriteLiteral(" class=\"fa fa-plus lockOnReadOnly\"");

WriteLiteral("></span>\r\n                                <span>");

            
            #line 31 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                                 Write(Resources.Labels.Add);

            
            #line default
            #line hidden
// A single literal closes the add link, both nested panels and the add-variable panel before the
// variables table opens; its nesting must stay in step with the opening tags written above.
WriteLiteral("</span>\r\n                            </a>\r\n                        </div>\r\n            " +
"        </div>\r\n                </div>\r\n            </div>\r\n\r\n            <table");

WriteLiteral(" class=\"variable-list v-variableListTable\"");

WriteLiteral(">\r\n                <thead>\r\n                    <tr>\r\n                        <th");

WriteLiteral(" class=\"variableNameColumn\"");

WriteLiteral(">");

            
            #line 38 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                                              Write(Resources.Labels.Variable);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                        <th");

WriteLiteral(" class=\"variableMentionColumn\"");

WriteLiteral(">");

            
            #line 39 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                                                Write(Resources.Labels.Mention);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                        <th");

WriteLiteral(" class=\"variableEditionColumn\"");

// The third header cell holds only a non-breaking space, so the column has a header cell but no
// visible title.
WriteLiteral(">&nbsp;</th>\r\n                    </tr>\r\n                </thead>\r\n                <tb" +
"ody");

WriteLiteral(" class=\"v-variableListTableBody\"");

WriteLiteral(">\r\n");

            
            #line 42 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                     // Reads Model.Variables directly, so a null collection throws here and stops
                     // rendering partway through the page; an empty collection leaves the table
                     // body with no rows.
                     foreach (SelectionDefinition.Variable variable in Model.Variables) {
                        
            
            #line default
            #line hidden
            
            #line 43 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                   // Each variable is rendered by the row partial. Because Html.Partial returns an
                   // HTML string, Write outputs it without encoding it a second time.
                   Write(Html.Partial("Logic/_SelectionActionVariableRow", variable));

            
            #line default
            #line hidden
            
            #line 43 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                                                                           
                    }

            
            #line default
            #line hidden
WriteLiteral("                </tbody>\r\n            </table>\r\n\r\n            <div");

// The hidden class keeps the template row out of view while it stays in the page markup, separate
// from the visible variables table.
WriteLiteral(" class=\"hidden v-newVariable\"");

WriteLiteral(">\r\n                <table>\r\n                    <tbody");

WriteLiteral(" class=\"newVariableBody\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 50 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                   // The blank variable row is rendered by the same partial as the existing rows,
                   // so it has the same markup structure; it is built with an empty name and
                   // Mention set to 1.
                   Write(Html.Partial("Logic/_SelectionActionVariableRow", new SelectionDefinition.Variable() {VariableName = string.Empty, Mention = 1}));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </tbody>\r\n                </table>\r\n            </div" +
">\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n    </div>\r\n\r\n    <div>\r\n        <h3");

WriteLiteral(" style=\"margin-bottom: 5px;\"");

WriteLiteral(">");

            
            #line 57 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                                       // From here on, the page writes the second section, for
                                       // selections, which follows the same pattern as the
                                       // variables section: header cells, existing rows, add
                                       // links, then a hidden blank row.
                                       Write(Resources.Labels.Selections);

            
            #line default
            #line hidden
WriteLiteral("</h3>\r\n        <div");

// This container holds the selections table, its four add links, the hidden blank row and the
// hidden text spans.
WriteLiteral(" id=\"selectionEditor\"");

WriteLiteral(">\r\n            <table");

WriteLiteral(" class=\"v-selectionListTable\"");

WriteLiteral(">\r\n                <thead>\r\n                    <tr>\r\n                        <th");

WriteLiteral(" class=\"selectionValueColumn\"");

WriteLiteral(">");

            
            #line 61 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                                                     Write(Resources.Labels.Value);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                        <th");

WriteLiteral(" class=\"selectionInclusionFormulaColumn\"");

WriteLiteral(">");

            
            #line 62 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                                                                  Write(Resources.Labels.InclusionFormula);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                        <th");

WriteLiteral(" class=\"selectionPriorityColumn\"");

WriteLiteral(">");

            
            #line 63 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                                                           Write(Resources.Labels.Priority);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                        <th");

WriteLiteral(" class=\"selectionScoreFormulaColumn\"");

WriteLiteral(">");

            
            #line 64 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                                                               Write(Resources.Labels.ScoreFormula);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                        <th");

WriteLiteral(" class=\"selectionEditionColumn\"");

// As in the variables table, the final header cell is left blank with a non-breaking space.
WriteLiteral(">&nbsp;</th>\r\n                    </tr>\r\n                </thead>\r\n                <tb" +
"ody");

WriteLiteral(" class=\"v-selectionListTableBody\"");

WriteLiteral(">\r\n");

            
            #line 67 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                     // Model.Selections must not be null, for the same reason as Model.Variables
                     // above; its items are written in collection order, one row each.
                     foreach (SelectionDefinition.Selection selection in Model.Selections) {
                        
            
            #line default
            #line hidden
            
            #line 68 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                   // Existing selections and the blank template row both come from this same
                   // selection row partial.
                   Write(Html.Partial("Logic/_SelectionActionSelectionRow", selection));

            
            #line default
            #line hidden
            
            #line 68 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                                                                                  
                    }

            
            #line default
            #line hidden
WriteLiteral("                </tbody>\r\n            </table>\r\n\r\n            <div");

WriteLiteral(" class=\"add-item-panel\"");

WriteLiteral(">\r\n                <div");

// Four add links follow in a single panel. Each follows the same pattern: a container div with its
// own class, an encoded title attribute, a plus icon and a label. Only the container class and the
// resource label differ.
WriteLiteral(" class=\"ui-img-link-container v-addSelectionRow\"");

WriteLiteral(">\r\n                    <a");

WriteAttribute("title", Tuple.Create(" title=\"", 3310), Tuple.Create("\"", 3339), 
            Tuple.Create(Tuple.Create("", 3318), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Add
            
            #line default
            #line hidden
, 3318), false));

WriteLiteral(">\r\n                        <span");

WriteLiteral(" class=\"fa fa-plus lockOnReadOnly\"");

WriteLiteral("></span>\r\n                        <span>");

            
            #line 74 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                             Write(Resources.Labels.Add);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                    </a>\r\n                </div>\r\n                <div");

// Second add link; its title and visible text both use the AddEditMultiple label.
WriteLiteral(" class=\"ui-img-link-container v-addMultipleSelectionRow\"");

WriteLiteral(">\r\n                    <a");

WriteAttribute("title", Tuple.Create(" title=\"", 3627), Tuple.Create("\"", 3668), 
            Tuple.Create(Tuple.Create("", 3635), Tuple.Create<System.Object, System.Int32>(Resources.Labels.AddEditMultiple
            
            #line default
            #line hidden
, 3635), false));

WriteLiteral(">\r\n                        <span");

WriteLiteral(" class=\"fa fa-plus lockOnReadOnly\"");

WriteLiteral("></span>\r\n                        <span>");

            
            #line 79 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                             Write(Resources.Labels.AddEditMultiple);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                    </a>\r\n                </div>\r\n                <div");

// Third add link, labelled with AddFromOtherSelection.
WriteLiteral(" class=\"ui-img-link-container v-addFromOtherSelectionRow\"");

WriteLiteral(">\r\n                    <a");

WriteAttribute("title", Tuple.Create(" title=\"", 3969), Tuple.Create("\"", 4016), 
            Tuple.Create(Tuple.Create("", 3977), Tuple.Create<System.Object, System.Int32>(Resources.Labels.AddFromOtherSelection
            
            #line default
            #line hidden
, 3977), false));

WriteLiteral(">\r\n                        <span");

WriteLiteral(" class=\"fa fa-plus lockOnReadOnly\"");

WriteLiteral("></span>\r\n                        <span>");

            
            #line 84 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                             Write(Resources.Labels.AddFromOtherSelection);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                    </a>\r\n                </div>\r\n                <div");

// Fourth add link, labelled with AddFromVariableChoices; it closes the add panel afterwards.
WriteLiteral(" class=\"ui-img-link-container v-addFromVariableSelectionRow\"");

WriteLiteral(">\r\n                    <a");

WriteAttribute("title", Tuple.Create(" title=\"", 4326), Tuple.Create("\"", 4374), 
            Tuple.Create(Tuple.Create("", 4334), Tuple.Create<System.Object, System.Int32>(Resources.Labels.AddFromVariableChoices
            
            #line default
            #line hidden
, 4334), false));

WriteLiteral(">\r\n                        <span");

WriteLiteral(" class=\"fa fa-plus lockOnReadOnly\"");

WriteLiteral("></span>\r\n                        <span>");

            
            #line 89 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                             Write(Resources.Labels.AddFromVariableChoices);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                    </a>\r\n                </div>\r\n            </div>\r\n\r\n            <div");

// A second hidden container, separate from the variables one, holds the blank selection row.
WriteLiteral(" class=\"hidden v-newSelection\"");

WriteLiteral(">\r\n                <table>\r\n                    <tbody");

WriteLiteral(" class=\"v-newSelectionBody\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 97 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                   // The selection template row starts from a default-constructed Selection, with
                   // no properties set here, unlike the variable template, which sets a name and
                   // Mention.
                   Write(Html.Partial("Logic/_SelectionActionSelectionRow", new SelectionDefinition.Selection()));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </tbody>\r\n                </table>\r\n            </div" +
">\r\n\r\n            <span");

WriteLiteral(" class=\"addMutipleAnswerInstruction\"");

WriteLiteral(" style=\"display: none\"");

// This span's text is written as a fixed string rather than looked up in Resources, and it is
// hidden by an inline display:none style instead of the hidden class.
WriteLiteral(">##Message_AddMultipleValueInstruction##</span>\r\n            <span");

// This span and the four after it put localized labels into the markup while the hidden class
// keeps them from showing.
WriteLiteral(" class=\"hidden v-selectVariableText\"");

WriteLiteral(">");

            
            #line 101 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                                             Write(Resources.Labels.SelectVariable);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <span");

WriteLiteral(" class=\"hidden v-selectQuestionText\"");

WriteLiteral(">");

            
            #line 102 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                                               Write(Resources.Labels.SelectQuestion);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <span");

WriteLiteral(" class=\"hidden v-assignedVariablesText\"");

WriteLiteral(">");

            
            #line 103 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                                                        Write(Resources.Labels.AssignedVariables);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <span");

WriteLiteral(" class=\"hidden v-selectionsText\"");

WriteLiteral(">");

            
            #line 104 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                                             Write(Resources.Labels.Selections);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <span");

WriteLiteral(" class=\"hidden v-selectActionText\"");

WriteLiteral(">");

            
            #line 105 "/Areas/Survey/Views/Questionnaire/Logic/_SelectionActionEdition.cshtml"
                                             Write(Resources.Labels.SelectAction);

            
            #line default
            #line hidden
WriteLiteral("</span>         \r\n        </div>\r\n        <div");

WriteLiteral(" class=\"clear\"");

// Closes the selections section and the outer div opened by the first WriteLiteral, which ends the
// page output.
WriteLiteral("></div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
