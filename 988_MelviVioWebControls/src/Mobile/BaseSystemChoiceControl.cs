/*
 * Reads and renders a system-choice question, either as radio buttons or as a drop-down list
 * depending on the ControlType setting, and lists the scripts for both.
 */
using System;
using System.Collections.Generic;
using Evsano.API;
using Evsano.API.Entities;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MelviVio.Web.Controls.Mobile
{
    public abstract class BaseSystemChoiceControl : BaseChoiceControl
    {
        /// <summary>
        /// A null variable gives null. Otherwise a SystemAnswer gets one mention from the form
        /// value, or none when that value is empty or missing.
        /// </summary>
        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            if (variable == null)
            {
                return null;
            }
            Answer answer = new Evsano.API.SystemAnswer(variable.Id, variable.Name, this.Provider.CurrentMatrix);
            string formValue = this.GetFormValue(GetValidControlName(variable));
            if (!string.IsNullOrEmpty(formValue))
            {
                answer.AddMention(formValue, null);
            }
            return answer;
        }
        protected override void RenderChoiceList(HtmlTextWriter htmlWriter, IVariable variable)
        {
            // Only the exact value "RadioButton" uses the base list; any other value, or no value
            // at all, renders a drop-down.
            if (Provider.GetSetting<string>("ControlType") == "RadioButton")
            {
                base.RenderChoiceList(htmlWriter, variable);
            }
            else
            {
                RenderDropDownList(htmlWriter, variable);
            }
        }
        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            // Both scripts are listed because either control type may be rendered.
            yield return String.Format("{0}RadioButton.js", ScriptsBaseDirectory);
            yield return String.Format("{0}DropDown.js", ScriptsBaseDirectory);
            yield break;
        }
    }
}
