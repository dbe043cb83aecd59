/*
 * Renders a text question as one input or textarea, with optional left and right labels and a
 * choice list below it. RenderContent lays out the labels around RenderControl, which fills the
 * field from the stored answer or from the DefaultValue setting. RenderAttributes adds length and
 * casing limits to that field. When the form is read back, the base answer is used first, and the
 * choice control is read only when that answer is empty.
 */
using Evsano.API;
using Evsano.API.Entities;
using static Evsano.API.SurveyControls.WebControlSettings;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MelviVio.Web.Controls.Mobile
{
    public abstract class BaseTextControl : BaseSimpleControl
    {
        protected override void RenderAttributes(HtmlTextWriter htmlWriter, IVariable variable)
        {
            base.RenderAttributes(htmlWriter, variable);
            // Maxlength is added only when MaxAnswerLength is set.
            int? setting = this.Provider.GetSetting<int?>("MaxAnswerLength");
            if (setting != null)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Maxlength, setting.ToString());
            }
            // CaseMode maps to CasingConstraint: AllCaps adds text-transform uppercase,
            // FirstLetterCaps adds capitalize, and any other value adds no style. These are
            // display styles only; nothing here changes the submitted text.
            byte? setting2 = this.Provider.GetSetting<byte?>("CaseMode");
            if (setting2 != null)
            {
                CasingConstraint value = (CasingConstraint)setting2.Value;
                if (value != CasingConstraint.AllCaps)
                {
                    if (value == CasingConstraint.FirstLetterCaps)
                    {
                        htmlWriter.AddStyleAttribute("text-transform", "capitalize");
                    }
                }
                else
                {
                    htmlWriter.AddStyleAttribute("text-transform", "uppercase");
                }
            }
        }
        protected override string GetQuestionTypeAttribute()
        {
            return "text";
        }
        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            IVariable firstVariable = this.GetFirstVariable();
            this.RenderVariableLabel(htmlWriter, firstVariable);
            string leftLabel = this.Provider.GetTranslatableSetting<string>("LeftLabel");
            string rightLabel = this.Provider.GetTranslatableSetting<string>("RightLabel");
            // The outer div becomes a full-width "table" only when a side label is not blank;
            // otherwise it gets no class or width.
            if (!string.IsNullOrWhiteSpace(leftLabel) || !string.IsNullOrWhiteSpace(rightLabel))
            {
                htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "table");
            }
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            // The left label, the input div and the right label are written in that order inside
            // the outer div.
            RenderText(htmlWriter, HtmlTextWriterTag.Div, leftLabel, new[] { "leftLabel" });
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "inputDiv");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            this.RenderControl(htmlWriter);
            htmlWriter.RenderEndTag();
            RenderText(htmlWriter, HtmlTextWriterTag.Div, rightLabel, new[] { "rightLabel" });
            htmlWriter.RenderEndTag();
            // The choice list follows the outer div, below the field.
            this.RenderChoiceList(htmlWriter, firstVariable);
        }
        public override void RenderControl(HtmlTextWriter htmlWriter)
        {
            IVariable firstVariable = this.GetFirstVariable();
            // Attributes must be queued before the tag opens so that they land on the field.
            this.RenderAttributes(htmlWriter, firstVariable);
            string firstMentionValue = this.GetFirstMentionValue(firstVariable);
            bool flag = false;
            // A stored value is shown only when ShouldRenderChoiceValue agrees, given its matching
            // choice; the choice is null when there is no choice list or no match.
            if (!string.IsNullOrEmpty(firstMentionValue))
            {
                Evsano.API.Entities.IChoice choice = null;
                if (firstVariable.ChoiceList != null)
                {
                    choice = firstVariable.ChoiceList.GetByValue(firstMentionValue);
                }
                flag = ShouldRenderChoiceValue(firstVariable, choice);
            }
            else
            {
                // With no stored value, DefaultValue fills the field and is repeated in
                // data-default-value; for example "5" gives value="5" and data-default-value="5".
                string setting = this.Provider.GetSetting<string>("DefaultValue");
                if (!string.IsNullOrEmpty(setting))
                {
                    flag = true;
                    firstMentionValue = setting;
                    htmlWriter.AddAttribute("data-default-value", firstMentionValue);
                }
            }
            // With MultiLine, the value is written as encoded textarea text; otherwise it goes
            // into the input's value attribute.
            if (this.Provider.GetSetting<bool>("MultiLine"))
            {
                this.RenderClassAttribute(htmlWriter, "textArea");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Textarea);
                if (flag)
                {
                    htmlWriter.WriteEncodedText(firstMentionValue);
                }
            }
            else
            {
                if (flag)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, firstMentionValue);
                }
                this.RenderClassAttribute(htmlWriter, "editBox");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
            }
            // Closes whichever tag was opened above.
            htmlWriter.RenderEndTag();
        }
        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            Answer answer = base.GetAnswerFromForm(variable);
            // When the base answer is empty, the choice control's value is added instead, so a
            // choice picked in place of typing still becomes the answer.
            if (answer.IsEmpty)
            {
                string formValue = this.GetFormValue(this.GetValidChoiceControlName(variable));
                this.AddMentionToAnswer(variable, answer, formValue);
            }
            return answer;
        }
        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            yield return string.Format("{0}Text.js", ScriptsBaseDirectory);
            yield break;
        }
    }
}
