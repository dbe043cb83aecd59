/*
 * Renders choice questions as checkboxes by passing the "checkbox" input type to the shared choice
 * rendering, and lists the checkbox script.
 */
using System;
using Evsano.API;
using Evsano.API.Entities;
using System.Collections.Generic;
using System.Web.UI;

namespace MelviVio.Web.Controls.Mobile
{
    public class CheckBox : BaseChoiceControl
    {
        public override void RenderChoice(HtmlTextWriter htmlWriter, Evsano.API.Entities.IVariable variable, Evsano.API.Entities.IChoice choice, Answer currentAnswer)
        {
            base.RenderChoice(htmlWriter, variable, choice, currentAnswer, "checkbox");
        }
        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            // This resolves to CheckBox.js under ScriptsBaseDirectory.
            yield return String.Format("{0}CheckBox.js", ScriptsBaseDirectory);
            yield break;
        }
    }
}
