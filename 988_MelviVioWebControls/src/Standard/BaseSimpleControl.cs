/*
 * Builds the HTML for a simple question control as one string, with the header, errors, content
 * and footer steps nested inside an outer div. Render writes everything through one HtmlTextWriter
 * over a StringWriter, and each helper adds attributes that attach to the next tag it begins. Tags
 * are balanced across methods: RenderHeader leaves its questionContainer div open, RenderFooter
 * closes the fieldset, and Render closes the container and outer div. Overrides must keep this
 * split of open and close calls, or the markup will be misnested.
 */
using System.IO;
using System.Web.UI;

namespace MelviVio.Web.Controls.Standard
{

    public abstract class BaseSimpleControl : BaseControl
    {
        #region Rendering methods


        public override string Render()
        {
            StringWriter stringWriter = new StringWriter();
            HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);

            // Client logic is written before the outer div, so it sits beside the question markup
            // rather than inside it.
            this.RenderClientLogic(htmlWriter);
            // First, disable enhancement of the form to avoid jQuery Mobile behaviors
            htmlWriter.AddAttribute("data-enhance", "false");
            // Both attributes queue on the writer and attach to the div begun on the next line.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, this.GetQuestionHeaderDivId());
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            this.RenderHeader(htmlWriter);

            this.RenderErrors(htmlWriter);

            // The fieldset stays open across RenderContent and is closed by RenderFooter, not
            // here.
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Fieldset);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "questionContent");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);


            this.RenderContent(htmlWriter);

            this.RenderClearDiv(htmlWriter);
            // Closes the questionContent div opened at the start of the content section.
            htmlWriter.RenderEndTag();
            this.RenderFooter(htmlWriter);

            // Closes the questionContainer div that RenderHeader opened and left open.
            htmlWriter.RenderEndTag();

            // Closes the outer div that carries the header div id.
            htmlWriter.RenderEndTag();

            return stringWriter.ToString();
        }

        /// <summary>
        /// Writes the question name as a span inside a legend, and closes both tags before
        /// returning.
        /// </summary>
        protected virtual void RenderQuestionName(HtmlTextWriter htmlWriter)
        {
            var questionName = this.Provider.GetQuestionName();

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "questionNameContainer");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Legend);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "questionName");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);
            htmlWriter.Write(questionName);
            htmlWriter.RenderEndTag();
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Opens the questionContainer div and leaves it open so that Render can close it last. The
        /// uncapitalized type name becomes one of its CSS classes.
        /// </summary>
        protected override void RenderHeader(HtmlTextWriter htmlWriter)
        {

            var type = this.Provider.GetQuestionType().Name;

            // Uncapitalize is applied only to a non-empty name. An empty or null name goes to
            // ConcatCssClasses as it is.
            if (!string.IsNullOrEmpty(type))
            {
                type = BaseControl.Uncapitalize(type);
            }

            if (this.Provider.IsQuestionNameRendered)
            {
                this.RenderQuestionName(htmlWriter);
            }

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, BaseControl.ConcatCssClasses("questionContainer", type, "standard"));
            htmlWriter.AddAttribute("data-questiontype", this.GetQuestionTypeAttribute());
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);



            var questionText = this.Provider.GetText();

            // The text block is skipped when label rendering is off or the text is only
            // whitespace. In both cases no label is opened, so no matching close is needed.
            if (this.Provider.IsQuestionLabelRendered && !string.IsNullOrWhiteSpace(questionText))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "questionTextContainer");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                // These class and id attributes land on the label tag that
                // RenderQuestionLabelControl begins, not on a div.
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, BaseControl.ConcatCssClasses("questionText", "allQuestion"));
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, "questionText" + this.Provider.GetQuestionId().ToString());
                this.RenderQuestionLabelControl(htmlWriter);
                htmlWriter.Write(questionText);
                // Closes the label opened by RenderQuestionLabelControl, and then the
                // questionTextContainer div.
                htmlWriter.RenderEndTag();
                htmlWriter.RenderEndTag();
            }

            this.RenderQuestionShortLabel(htmlWriter);

        }

        /// <summary>
        /// Closes exactly one tag, the fieldset opened in Render. An override must still close it.
        /// </summary>
        protected override void RenderFooter(HtmlTextWriter htmlWriter)
        {
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Writes a span inside a container div only when the short text has visible characters.
        /// Otherwise it writes nothing.
        /// </summary>
        protected virtual void RenderQuestionShortLabel(HtmlTextWriter htmlWriter)
        {
            var shortLabel = this.Provider.GetShortText();

            if (!string.IsNullOrWhiteSpace(shortLabel))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "questionLabelContainer");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, BaseControl.ConcatCssClasses("questionText", "simpleQuestion"));
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);

                htmlWriter.Write(shortLabel);

                htmlWriter.RenderEndTag();
                htmlWriter.RenderEndTag();
            }
        }

        /// <summary>
        /// Begins a label and leaves it open for the caller to fill and close. The for attribute is
        /// added only when a first variable exists, and it uses that variable's control name.
        /// </summary>
        protected virtual void RenderQuestionLabelControl(HtmlTextWriter htmlWriter)
        {

            var variable = this.GetFirstVariable();

            if (variable != null)
            {
                var name = this.GetValidControlName(variable);

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.For, name);
            }

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Label);
        }


        public virtual void RenderLeftControls(HtmlTextWriter htmlWriter)
        {
            // The cast requires Provider to implement ISettingProvider; if it does not, an
            // InvalidCastException is thrown. A blank setting produces no markup.
            var leftLabel = ((Evsano.API.ISettingProvider)this.Provider).GetTranslatableSetting<string>("LeftLabel");

            if (!string.IsNullOrWhiteSpace(leftLabel))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "leftLabel");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);
                htmlWriter.Write(leftLabel);

                htmlWriter.RenderEndTag();
            }
        }

        public virtual void RenderRightControls(HtmlTextWriter htmlWriter)
        {
            // Mirrors RenderLeftControls with the RightLabel setting and the rightLabel class.
            var rightLabel = ((Evsano.API.ISettingProvider)this.Provider).GetTranslatableSetting<string>("RightLabel");

            if (!string.IsNullOrWhiteSpace(rightLabel))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "rightLabel");

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);
                htmlWriter.Write(rightLabel);

                htmlWriter.RenderEndTag();
            }
        }



        /// <summary>
        /// Wraps the six-argument RenderChoice overload in a radioButton div, passing an empty
        /// string and "radio", and adds a clear div before closing the wrapper.
        /// </summary>
        public virtual void RenderChoice(HtmlTextWriter htmlWriter, Evsano.API.Entities.IVariable variable, Evsano.API.Entities.IChoice choice, Evsano.API.Answer currentAnswer, string cssClass = "")
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, BaseControl.ConcatCssClasses("radioButton", cssClass));
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            this.RenderChoice(htmlWriter, variable, choice, currentAnswer, string.Empty, "radio");

            this.RenderClearDiv(htmlWriter);
            htmlWriter.RenderEndTag();
        }

        #endregion

    }

}
