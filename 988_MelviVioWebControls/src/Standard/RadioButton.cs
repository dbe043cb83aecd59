namespace MelviVio.Web.Controls.Standard
{
    using System.Collections.Generic;
    using System.Web.UI;

    using Evsano.API;
    using Evsano.API.Entities;

    using Evsano.API.SurveySimulator;

    /// <summary>
    /// Renders a single mention of a choicelist. This control acts a lot
    /// checkboxes but only allows one selection. After a selection has been
    /// made, it is simply impossible to revert to no selected choice.
    /// </summary>
    public class RadioButton : BaseChoiceControl
    {
        /// <summary>
        /// See super class.
        /// </summary>
        /// <param name="htmlWriter">See super class.</param>
        /// <param name="variable">See super class.</param>
        /// <param name="choice">See super class.</param>
        /// <param name="currentAnswer">See super class.</param>
        /// <param name="cssClass">See super class.</param>
        public override void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer currentAnswer, string cssClass)
        {
            // The alternating row classes apply only to standalone radio button questions;
            // choice.Position parity picks the class, so even positions get the alternate style.
            if (variable.Question.Type.Name == "RadioButton") cssClass = ConcatCssClasses(cssClass, choice.Position % 2 == 0 ? "radioCheckboxAlternateRow" : "radioCheckboxRow");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses(cssClass, "radioButton"));
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            // The outer div carries the classes, so an empty class is passed for the inner input.
            base.RenderChoice(htmlWriter, variable, choice, currentAnswer,  string.Empty, "radio");
            this.RenderClearDiv(htmlWriter);
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// See super class.
        /// </summary>
        /// <returns>See super class.</returns>
        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            yield return string.Format("{0}RadioButton.js", this.ScriptsBaseDirectory);
        }
    }
}
