/*
 * Renders a choice variable as an HTML select inside a choiceList div. RenderChoiceList fetches
 * the variable's choices from Provider. RenderChoiceListHeader opens the select and writes a blank
 * first option, RenderChoice writes one option per choice, and RenderChoiceListFooter closes the
 * select. Open-end fields for choices that have one are written after the select is closed. The
 * select's name and id and the question label's for attribute all come from GetValidControlName,
 * so they refer to the same element.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.Utilities;

namespace MelviVio.Web.Controls.Standard
{
    public class DropDown : BaseChoiceControl
    {
        #region Render Methods

        /// <summary>
        /// Ignores the variable and queues only a width attribute; the header calls it first, so
        /// the width lands on the select it opens.
        /// </summary>
        protected override void RenderAttributes(HtmlTextWriter htmlWriter, IVariable variable)
        {
            RenderWidthAttribute(htmlWriter, string.Empty);
        }

        protected override void RenderQuestionLabelControl(HtmlTextWriter htmlWriter)
        {
            IVariable variable = GetFirstVariable();

            // Without a variable the label is rendered with no for attribute.
            if (variable != null)
            {
                //For Step 2, provide the name of the select in the JQuery form.validate
                //so that AddErrorToContainer looks it up successfully (versus
                //Name, which is saved to the Db with DataName, which leads to conflicts)
                var name = GetValidControlName(variable);

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.For, name);
            }

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Label);
        }

        protected override void RenderChoiceList(HtmlTextWriter htmlWriter, IVariable variable)
        {
            if (variable.ChoiceList != null)
            {
                var choices = Provider.GetChoices(variable.ChoiceList.Id);

                // When the list is missing or empty, nothing is written, not even the wrapper div
                // or the blank option.
                if (choices.Count() > 0)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "choiceList");
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                    var openEndChoices = new List<IChoice>();
                    RenderChoiceListHeader(htmlWriter, variable);

                    // The current answer is looked up once and reused for every option and every
                    // open-end field.
                    var currentAnswer = GetAnswerForRender(variable);

                    foreach (IChoice choice in choices)
                    {
                        RenderChoice(htmlWriter, variable, choice, currentAnswer, "choice");

                        // A select may only contain options, so open-end fields are collected here
                        // and rendered after the footer closes the select.
                        if (choice.OpenEnd != OpenEndType.None) openEndChoices.Add(choice);
                    }

                    RenderChoiceListFooter(htmlWriter, variable);

                    foreach (var openEndChoice in openEndChoices)
                    {
                        // The flag is set on each collected choice just before RenderOpenEnd is
                        // called for it.
                        openEndChoice.OpenEndDisplayWhenSelected = true;
                        RenderOpenEnd(htmlWriter, variable, openEndChoice, currentAnswer);
                    }

                    RenderClearDiv(htmlWriter);
                    htmlWriter.RenderEndTag();
                }
            }
        }

        public virtual void RenderChoiceListHeader(HtmlTextWriter htmlWriter, IVariable variable)
        {
            // HtmlTextWriter applies queued attributes to the next begin tag, so the width, class,
            // name, id and title queued here all go on the select. The empty option then becomes
            // its first child.
            RenderAttributes(htmlWriter, variable);
            RenderClassAttribute(htmlWriter, "dropDown");

            string name = GetValidControlName(variable);

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, name);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, name);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, Provider.GetTitle());

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Select);

            RenderEmptyChoice(htmlWriter, variable);
        }

        public virtual void RenderChoiceListFooter(HtmlTextWriter htmlWriter, IVariable variable)
        {
            htmlWriter.RenderEndTag();
        }

        public void RenderEmptyChoice(HtmlTextWriter htmlWriter, IVariable variable)
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetChoiceId(variable, null));

            //Acuity-298 assign "" instead of null.
            //When global missing is active and set a non numeric value like -1 or blank
            //while select option value of "---" remains blank, causing value 
            //(variable.Mentions[0].Value) to be procesed as answered in flows when it is not.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, string.Empty);

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
            htmlWriter.Write(GetThemeText("DropdownEmptyAnswer"));

            htmlWriter.RenderEndTag();
        }

        public override void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer currentAnswer, string cssClass)
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetChoiceId(variable, choice));
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, choice.Value);

            RenderHasOpenEndAttribute(htmlWriter, choice);

            // Selection is decided per choice against the answer looked up once in
            // RenderChoiceList.
            if (IsChoiceSelected(choice, currentAnswer))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Selected, "true");
            }

            // Hidden choices and choices with an empty value are still listed but disabled. A
            // selected hidden choice carries both selected and disabled.
            if (!choice.Visible || string.IsNullOrEmpty(choice.Value))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            }

            // The class is the passed-in name ("choice" from RenderChoiceList) joined with the
            // result of AddChoiceLogicCss. A null result becomes an empty class attribute.
            cssClass = ConcatCssClasses(cssClass, AddChoiceLogicCss(htmlWriter, variable, choice));
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, cssClass ?? string.Empty);

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
            htmlWriter.Write(Html.StripHtmlTags(Provider.GetChoiceText(choice), false, false));

            htmlWriter.RenderEndTag();
        }

        #endregion Render Methods

        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            // A single script path is yielded, built by prefixing ScriptsBaseDirectory.
            yield return $"{ScriptsBaseDirectory}DropDown.js";
            yield break;
        }
    }
}
