/*
 * Turns survey skip logic into HTML data attributes and CSS classes, so the browser can show or
 * hide questions and their parts. RenderQuestionClientLogic queues display-if and hide-if
 * attributes for a whole question on the writer. The three public Render*Logic wrappers each send
 * one skip-logic object through RenderLogic and return a class string for the caller to place.
 * Every path reads compiled client-side logic from the provider's Logic, and
 * GetClientSideCondition decides whether recalls are expanded in the condition text. Call these
 * before the caller begins the element the attributes belong to.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.API;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Evsano.API.SurveyEngine;

namespace MelviVio.Web.Controls.Logic
{
    /// <summary>
    /// ClientLogicRenderer deals with rendering the html and options back to client
    /// </summary>
    public static class ClientLogicRenderer
    {
        public static void RenderQuestionClientLogic(HtmlTextWriter htmlWriter, IControlDataProvider controlProvider,
            string cssClasses)
        {
            // Collects the variable names that both conditions depend on. Duplicates are kept, so
            // display variables Q1 and hide variables Q1,Q2 give requiredqids "Q1,Q1,Q2".
            var logicVariables = new List<string>();

            if (controlProvider.Logic != null)
            {
                // When question-level display-if logic exists, its syntax type and condition text
                // are written and the displayif class is appended, so client script can find the
                // element.
                CompiledClientSideLogic displayIfLogic = controlProvider.Logic.GetDisplayIfLogic(controlProvider.GetQuestionId());
                if (displayIfLogic != null)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterDataAttribute.Data_DisplayIfSyntaxType, (int)displayIfLogic.SyntaxType, true);
                    htmlWriter.AddAttribute(HtmlTextWriterDataAttribute.Data_DisplayIf, GetClientSideCondition(controlProvider, displayIfLogic), false);
                    cssClasses += " displayif";
                    logicVariables.AddRange(displayIfLogic.Variables);
                }

                // Hide-if works the same way as display-if. A question can carry both, and each
                // adds its own class.
                CompiledClientSideLogic hideIfLogic = controlProvider.Logic.GetHideIfLogic(controlProvider.GetQuestionId());
                if (hideIfLogic != null)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterDataAttribute.Data_HideIfSyntaxType, (int)hideIfLogic.SyntaxType, true);
                    htmlWriter.AddAttribute(HtmlTextWriterDataAttribute.Data_HideIf, GetClientSideCondition(controlProvider, hideIfLogic), false);
                    cssClasses += " hideif";
                    logicVariables.AddRange(hideIfLogic.Variables);
                }

                // qid and requiredqids are written whenever Logic exists, even if neither
                // condition was found. In that case requiredqids is an empty string.
                htmlWriter.AddAttribute(HtmlTextWriterDataAttribute.Data_qid, controlProvider.GetQuestionId(), true);
                htmlWriter.AddAttribute(HtmlTextWriterDataAttribute.Data_requiredqids, string.Join(",", logicVariables), true);

                // A question the server already skipped keeps its logic attributes but starts
                // hidden through an inline style.
                if (controlProvider.IsServerSideSkipped)
                {
                    htmlWriter.AddAttribute("style", "display:none");
                }
            }

            // The class attribute is added even when the provider has no Logic. Standard
            // HtmlTextWriter behaviour puts it on the next tag begun on this writer.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, cssClasses);
        }

        public static string RenderDisplayIfLogic(HtmlTextWriter htmlWriter, IControlDataProvider controlProvider,
            ISkipLogic logic)
        {
            return RenderLogic(htmlWriter, controlProvider, logic, HideIfLogicType.DisplayIf);
        }

        public static string RenderHideIfLogic(HtmlTextWriter htmlWriter, IControlDataProvider controlProvider,
            ISkipLogic logic)
        {
            return RenderLogic(htmlWriter, controlProvider, logic, HideIfLogicType.HideIf);
        }

        public static string RenderVariableIfLogic(HtmlTextWriter htmlWriter, IControlDataProvider controlProvider,
            ISkipLogic logic, int? variableIfColumn = null)
        {
            return RenderLogic(htmlWriter, controlProvider, logic, HideIfLogicType.VariableIf, variableIfColumn);
        }

        /// <summary>
        /// The member name feeds the attribute key and the CSS class, so renaming a member changes
        /// the markup the client reads.
        /// </summary>
        private enum HideIfLogicType
        {
            HideIf,
            VariableIf,
            DisplayIf
        }

        /// <summary>
        /// Returns an empty string when logic is null. Returns the bare key when the provider has
        /// no Logic. Attributes are written only when both are present.
        /// </summary>
        private static string RenderLogic(HtmlTextWriter htmlWriter, IControlDataProvider controlProvider, ISkipLogic logic, 
            HideIfLogicType logicType, int? variableIfColumn = null)
        {
            string cssClass = string.Empty;

            if (logic != null)
            {
                // The key is the ToLowerString text of the logic type, followed by the column
                // number when one is given, so per-column variable-if logic gets its own
                // attributes and class.
                string htmlWriterpAttributeKey = $"{logicType.ToLowerString()}{(variableIfColumn.HasValue ? variableIfColumn.Value.ToString() : string.Empty)}";
                cssClass = htmlWriterpAttributeKey;

                if (controlProvider.Logic != null)
                {
                    CompiledClientSideLogic compiledLogic = controlProvider.Logic.GetCompiledLogic(logic);

                    htmlWriter.AddAttribute(HtmlTextWriterDataAttribute.Data_SyntaxType, (int)compiledLogic.SyntaxType, htmlWriterpAttributeKey);
                    htmlWriter.AddAttribute(HtmlTextWriterDataAttribute.Data_Condition, GetClientSideCondition(controlProvider, compiledLogic), htmlWriterpAttributeKey, false);

                    // qid and requiredqids are keyed per column only when a column is given.
                    // Otherwise they use an empty key.
                    string dependencyHtmlWriterpAttributeKey = variableIfColumn.HasValue ? htmlWriterpAttributeKey : string.Empty;
                    htmlWriter.AddAttribute(HtmlTextWriterDataAttribute.Data_qid, controlProvider.GetQuestionId(), dependencyHtmlWriterpAttributeKey, false);
                    htmlWriter.AddAttribute(HtmlTextWriterDataAttribute.Data_requiredqids, string.Join(",", compiledLogic.Variables), dependencyHtmlWriterpAttributeKey, false);

                    // Only .NET-syntax logic is evaluated on the server. Hide-if and variable-if
                    // count as skipped when ExecuteLogic returns true, and display-if counts as
                    // skipped when it returns false.
                    if (compiledLogic.SyntaxType == SkipLogicSyntaxType.DotNet)
                    {
                        //First Case - server side variable if and hide if and the controlProvider has server side code enabled
                        //Second Case - if logic conditions are not met
                        if (((logicType == HideIfLogicType.HideIf || logicType == HideIfLogicType.VariableIf) &&
                             controlProvider.ExecuteLogic(logic)) ||
                            (logicType == HideIfLogicType.DisplayIf &&
                             !controlProvider.ExecuteLogic(logic)))
                        {
                            // The class string carries the generic serverSideSkipped marker, the
                            // key itself, and serverSideSkipped joined directly to the key, so
                            // styles can target either the general or the key-specific marker.
                            cssClass = $"{"serverSideSkipped"} {htmlWriterpAttributeKey} {"serverSideSkipped"}{htmlWriterpAttributeKey}";
                        }
                    }
                }
            }

            return cssClass;
        }

        /// <summary>
        /// Filter-syntax conditions have recalls expanded in Variable mode before they are emitted.
        /// Every other syntax type is emitted as compiled.
        /// </summary>
        private static string GetClientSideCondition(IControlDataProvider provider, CompiledClientSideLogic compiledLogic)
        {
            if (compiledLogic.SyntaxType != SkipLogicSyntaxType.Filter)
            {
                return compiledLogic.Conditions;
            }
            else
            {
                return provider.ApplyRecalls(compiledLogic.Conditions, RecallMode.Variable);
            }
        }
    }



}
