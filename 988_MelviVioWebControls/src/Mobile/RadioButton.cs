/*
 * A single-choice control that renders each choice as a "radio" input through the base choice
 * rendering, followed by a reset button, and loads RadioButton.js.
 */
using Evsano.API;
using Evsano.API.Entities;
using System.Collections.Generic;
using System.Web.UI;

namespace MelviVio.Web.Controls.Mobile
{
    public class RadioButton : BaseChoiceControl
    {

        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            base.RenderContent(htmlWriter);

            // The reset button is written after the whole base choice list.
            RenderResetButton(htmlWriter);
        }

        public override void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer currentAnswer)
        {
            base.RenderChoice(htmlWriter, variable, choice, currentAnswer, "radio");
        }

        #region IJavascriptDependent Members

        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            yield return string.Format("{0}RadioButton.js", ScriptsBaseDirectory);
        }

        #endregion
    }
}
