/*
 * Renders each choice as a checkbox inside its own div, leaving the input itself to the base
 * RenderChoice with type "checkbox", and loads CheckBox.js.
 */
namespace MelviVio.Web.Controls.Standard
{
    using System.Collections.Generic;
    using System.Web.UI;

    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.API.Enums;

    public class CheckBox : BaseChoiceControl
    {
        /// <summary>
        /// Render actual choice
        /// </summary>
        public override void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer currentAnswer, string cssClass)
        {
            // Row striping applies only when the question type is named "CheckBox". An even
            // Position, such as 2, gets radioCheckboxAlternateRow.
            if (variable.Question.Type.Name == "CheckBox")
            {
                cssClass = ConcatCssClasses(cssClass, (choice.Position % 2 == 0) ? "radioCheckboxAlternateRow" : "radioCheckboxRow");
            }

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses(cssClass, "checkBox"));

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div); // Begin <div> container
            // The caller's class goes on the wrapper div, so the base call receives an empty
            // class.
            base.RenderChoice(htmlWriter, variable, choice, currentAnswer, string.Empty, "checkbox");
            RenderClearDiv(htmlWriter);

            htmlWriter.RenderEndTag(); // Close <div class="checkBox">
        }

        #region BaseControl abstract implementation

        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            yield return $"{ScriptsBaseDirectory}CheckBox.js";
        }
        #endregion
    }
}
