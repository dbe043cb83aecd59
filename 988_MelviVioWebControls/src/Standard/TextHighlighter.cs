/*
 * Renders a highlighting question: a block of text built from the first variable's choices,
 * followed by one category box per variable showing its text and colour. RenderContent() returns
 * as a string what the HtmlTextWriter overload writes into a StringWriter. The text block comes
 * from the HighlightFormat setting, with each Choice_ token swapped for that choice's text. When
 * that setting is empty, it is instead one button per choice with non-blank text, styled by
 * whether its Highlightable setting is "true". Simulated answers are read through
 * GetAnswerFromForm rather than generated.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SurveyControls.ControlParameters;
using static Evsano.API.SurveyControls.WebControlSettings;
using Evsano.API.SurveySimulator;
using Evsano.Resources;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI;

namespace MelviVio.Web.Controls.Standard
{
    public class TextHighlighter : BaseSimpleControl
    {
        public override bool SupportQuestionCss
        {
            get { return true; }
        }

        /// <summary>
        /// A fresh StringWriter backs the writer, so everything the overload writes ends up in the
        /// returned string.
        /// </summary>
        public override string RenderContent()
        {
            var sw = new StringWriter();
            var htmlWriter = new HtmlTextWriter(sw);
            RenderContent(htmlWriter);
            return sw.ToString();
        }

        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            var _variables = Provider.GetVariables();

            // Choices always come from the first variable's ChoiceList; the remaining variables
            // only supply category text and colour.
            var choices = _variables.FirstOrDefault().ChoiceList.Choices;

            var highlightContentFormat = Provider.GetSetting<string>(ControlSettingsKey.HighlightFormat);

            // These pending attributes are consumed by the first tag begun after them, which is
            // the div RenderHighlightContent opens, so no other tag may be started in between.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "highlighterContainer");
            htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.MarginBottom, "5px");

            RenderHighlightContent(htmlWriter, highlightContentFormat, choices);

            // Category boxes for all variables, in provider order, sit inside one inline container
            // div.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "highlightedCategoryContainer");
            htmlWriter.AddStyleAttribute("display", "inline");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            foreach (var _variable in _variables)
            {
                var text = _variable.GetTranslatableSetting("Text", Provider.Language);
                var color = _variable.GetSetting<string>("Color");

                RenderCategories(htmlWriter, text, color);
            }
            htmlWriter.RenderEndTag();
        }
        private void RenderHighlightContent(HtmlTextWriter htmlWriter, string highlightContentFormat, IEnumerable<IChoice> choices)
        {
            // Texts and codes are built in the same choice order, so an index found in choiceCodes
            // points at the matching entry in choiceText.
            List<string> choiceText = choices.ToList().Select(x => x.GetText(Provider.Language)).ToList();
            List<string> choiceCodes = choices.ToList().Select(x => x.Value).ToList();

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            if (!string.IsNullOrEmpty(highlightContentFormat))
            {
                // A token is Choice_ followed by any run of letters, digits, whitespace, hyphens,
                // underscores and dots, and the prefix is stripped to get the code. Because spaces
                // and dots are in the set, a token ends only at some other character: with codes
                // ["1","2"] and texts ["Red","Blue"], "(Choice_2)" becomes "(Blue)".
                Regex rx = new Regex("Choice_[\\d\\w\\s\\-_.]+");
                highlightContentFormat = rx.Replace(highlightContentFormat, (match) =>
                {
                    string text = match.Value.Replace("Choice_", "");
                    int index = choiceCodes.IndexOf(text);

                    return choiceText[index].ToString();
                });
                // The substituted format goes through Write, not WriteEncodedText, so any markup
                // in the setting or choice texts is emitted as markup.
                htmlWriter.Write(highlightContentFormat);
            }
            else
            {
                foreach (IChoice choice in choices)
                {
                    var text = choice.GetText(Provider.Language);
                    // Only the exact string "true" marks a choice as highlightable; it then gets a
                    // white, bordered button, and any other value gives a borderless button with
                    // no background. Choices whose text is blank or whitespace are skipped.
                    var isHighlightableCategory = choice.GetSetting<string>("Highlightable");
                    if (!string.IsNullOrWhiteSpace(text))
                    {
                        htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Color, "#4D4E52");
                        if (isHighlightableCategory == "true")
                        {
                            htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Margin, "2px");
                            htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, "white");
                            htmlWriter.AddStyleAttribute("border", "1px solid #767676");
                            htmlWriter.AddStyleAttribute("border-radius", "2px");
                        }
                        else
                        {
                            htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.BorderStyle, "none");
                            htmlWriter.AddStyleAttribute("Background", "none");
                        }
                        htmlWriter.RenderBeginTag(HtmlTextWriterTag.Button);
                        htmlWriter.Write(text);
                        htmlWriter.RenderEndTag();
                    }
                }
            }

            htmlWriter.RenderEndTag();
        }
        /// <summary>
        /// Each category is a left-floated div wrapping a fieldset whose legend is the shared
        /// Labels.Category text, followed by a square icon styled with the given colour, the
        /// category name and a caret icon. Colour and name are concatenated or written into the
        /// markup without encoding.
        /// </summary>
        private void RenderCategories(HtmlTextWriter htmlWriter, string categoryName, string color)
        {
            htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Width, "auto");
            htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Margin, "3px");
            htmlWriter.AddStyleAttribute("float", "left");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "previewCategory");
            htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Margin, "3px");
            htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Color, "#4D4E52");
            htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Cursor, "default");
            htmlWriter.AddStyleAttribute("border", "1px #818181 solid");
            htmlWriter.AddStyleAttribute("border-radius", "2px");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Fieldset);

            htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Color, "black");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Legend);
            htmlWriter.Write(Labels.Category);
            htmlWriter.RenderEndTag();

            htmlWriter.Write("<i class=\"fa fa-square\" style='color:" + color + "; margin:5px; cursor: default;'></i>");
            htmlWriter.Write(categoryName);
            htmlWriter.Write("<i class=\"fa fa-caret-down\" style=\"float:right; color:#4D4E52; margin:5px; cursor: default;\"></i>");

            htmlWriter.RenderEndTag();
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// The choice probabilities are ignored and the form-reading path supplies the answer.
        /// </summary>
        public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<ChoiceProbability> choiceProbabilities)
        {
            return GetAnswerFromForm(variable);
        }
    }
}
