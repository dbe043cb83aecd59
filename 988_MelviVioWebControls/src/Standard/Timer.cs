/*
 * Renders a timer as a display block, whose label, time slot and custom message depend on
 * settings, followed by a timerDefinition div. That div holds the timer settings in data-
 * attributes and four hidden inputs for first click, last click, click count and total time. Each
 * input's name comes from a setting naming a survey variable: GetTimerControlVariableName turns it
 * into that variable's control name when such a variable exists, and the input's value is whatever
 * GetFormValue returns for that name. Timer.js is the only script requested, and a simulated
 * answer is always "0".
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SurveyControls.ControlParameters;
using static Evsano.API.SurveyControls.WebControlSettings;
using Evsano.API.SurveySimulator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace MelviVio.Web.Controls.Standard
{
    public class Timer : BaseSimpleControl
    {
        public override string Render()
        {
            return base.Render();
        }
        public override void RenderContent(HtmlTextWriter writer)
        {
            // One Show setting drives both the visible label and time slots and the data-show
            // flag, written lowercase as "true" or "false".
            bool showTimer = Provider.GetSetting<bool>(ControlSettingsKey.Show);
            this.RenderTimerDisplay(writer, showTimer);

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "timerDefinition");
            writer.AddAttribute("data-show", showTimer.ToString().ToLower());
            // Enum settings are written through ToLowerString and SecondToAction as an integer
            // string, so a setting of 30 gives data-secondToAction="30".
            writer.AddAttribute("data-type", Provider.GetSetting<TimerType>(ControlSettingsKey.Type).ToLowerString());
            writer.AddAttribute("data-timeFormat", Provider.GetSetting<string>(ControlSettingsKey.TimeFormat));
            writer.AddAttribute("data-action", Provider.GetSetting<TimerAction>(ControlSettingsKey.Action).ToLowerString());
            writer.AddAttribute("data-secondToAction", Provider.GetSetting<int>(ControlSettingsKey.SecondToAction).ToString());
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // The four inputs follow one pattern: the class repeats the setting key's name, and
            // the value is GetFormValue under the same resolved name. All four sit inside the
            // timerDefinition div, which the final RenderEndTag closes.
            var firstClickVariableName = GetTimerControlVariableName(ControlSettingsKey.FirstClickVariableName);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, firstClickVariableName);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "FirstClickVariableName");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, GetFormValue(firstClickVariableName));
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();

            var lastClickVariableName = GetTimerControlVariableName(ControlSettingsKey.LastClickVariableName);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, lastClickVariableName);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "LastClickVariableName");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, GetFormValue(lastClickVariableName));
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();

            var clickCountVariableName = GetTimerControlVariableName(ControlSettingsKey.ClickCountVariableName);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, clickCountVariableName);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "ClickCountVariableName");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, GetFormValue(clickCountVariableName));
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();

            var totalTimeVariableName = GetTimerControlVariableName(ControlSettingsKey.TotalTimeVariableName);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, totalTimeVariableName);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "TotalTimeVariableName");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, GetFormValue(totalTimeVariableName));
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();

            writer.RenderEndTag();
        }

        /// <summary>
        /// Compares the setting's variable name case-insensitively with the names from
        /// GetVariables(false). A match returns that variable's valid control name; otherwise the
        /// raw setting text is returned, e.g. "TT" with no variable named tt gives name="TT".
        /// </summary>
        private string GetTimerControlVariableName(string settingName)
        {
            string variableName = Provider.GetSetting<string>(settingName);

            IVariable variable = Provider.GetVariables(false).FirstOrDefault(v => v.Name.Equals(variableName, System.StringComparison.InvariantCultureIgnoreCase));
            if(variable == null)
            {
                return variableName;
            }

            return this.GetValidControlName(variable);
        }


        /// <summary>
        /// The display div is always rendered so that its text-align follows Location. The label
        /// and the empty timerTime div appear only when showTimer is true, and the timerMessage
        /// div, holding the translatable ActionMessage setting, only for the FollowCustomMessage
        /// action.
        /// </summary>
        private void RenderTimerDisplay(HtmlTextWriter writer, bool showTimer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "timerDisplay");
            writer.AddAttribute(HtmlTextWriterAttribute.Style, string.Format("text-align:{0}", GetTimerAlignment()));
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            if (showTimer == true)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "timerLabel");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.Write(Provider.GetTranslatableSetting<string>(ControlSettingsKey.Label));
                writer.RenderEndTag();

                writer.AddAttribute(HtmlTextWriterAttribute.Class, "timerTime");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.RenderEndTag();
            }

            if (Provider.GetSetting<TimerAction>(ControlSettingsKey.Action) == TimerAction.FollowCustomMessage)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "timerMessage");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.Write(Provider.GetTranslatableSetting<string>("ActionMessage"));
                writer.RenderEndTag();
            }

            writer.RenderEndTag();
        }

        private string GetTimerAlignment()
        {
            string alignment = "center";

            // Left and Right map to their CSS keywords; any other location keeps the "center"
            // default.
            switch (Provider.GetSetting<TimerLocation>(ControlSettingsKey.Location))
            {
                case TimerLocation.Left:
                    alignment = "left";
                    break;
                case TimerLocation.Right:
                    alignment = "right";
                    break;
                default:
                    break;
            }

            return alignment;
        }

        /// <summary>
        /// The choice probabilities are ignored, and every variable gets "0".
        /// </summary>
        public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<ChoiceProbability> choiceProbabilities)
        {
            return CreateSimulatedAnswer(variable, "0");
        }

        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            yield return $"{ScriptsBaseDirectory}Timer.js";
        }

        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            return base.GetAnswerFromForm(variable);
        }
    }
}
