/*
 * Draws an image, and over it one absolutely positioned area div per variable. Each area carries
 * its position and size as data attributes and holds a hidden select of that variable's choices.
 * Render returns an empty string when no variable is bound, and RenderContent writes nothing when
 * ImageUrl is blank. Otherwise RenderContent writes the wrapper and image, RenderArea adds each
 * area, RenderChoiceList adds its select, and RenderChoice adds each option with an optional
 * color. ImageAreaEvaluator.js drives the client side, and simulation picks one choice weighted by
 * the given probabilities.
 */
using Evsano.API.Entities;
using Evsano.API.SurveySimulator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace MelviVio.Web.Controls.Standard
{
	public class ImageAreaEvaluator : BaseSimpleControl
	{
		public override string Render()
		{
			//Only render when control is bound, meaning there is a variable
			return (GetFirstVariable() != null) ? base.Render() : "";
		}

		public override string RenderContent()
		{
			// The string overload renders into a StringWriter and returns the markup as text.
			System.IO.StringWriter stringWriter = new System.IO.StringWriter();
			HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
			RenderContent(htmlWriter);
			return stringWriter.ToString();
		}

		public override void RenderContent(HtmlTextWriter htmlWriter)
		{
			var imageUrl = (Provider as Evsano.API.ISettingProvider)?.GetTranslatableSetting<string>("ImageUrl");
			if (!string.IsNullOrWhiteSpace(imageUrl))
			{
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "imageMap");
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetValidHTMLAttribute(Provider.GetQuestionName()));
				// The wrapper is positioned relative so the areas' absolute positions are measured
				// from it.
				htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Position, "relative");

				var colorHighlight = (Provider as Evsano.API.ISettingProvider)?.GetSetting<string>("HighlightColor");
				if (!string.IsNullOrWhiteSpace(colorHighlight))
				{
					htmlWriter.AddAttribute("data-highlightcolor", colorHighlight);
				}

				htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
				// These are queued after the wrapper div has opened, so the width and height land
				// on the img tag.
				RenderWidthAttribute(htmlWriter, "");
				RenderHeightAttribute(htmlWriter, "");
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, imageUrl);
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "imageMapImage");
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, string.Empty);
				htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
				htmlWriter.RenderEndTag();

				// Variables are copied to an array first, and null entries are skipped.
				foreach (var variable in Provider.GetVariables().ToArray())
				{
					if (variable != null)
					{
						RenderArea(htmlWriter, variable);
					}
				}
				htmlWriter.RenderEndTag();
			}
		}

		protected void RenderArea(HtmlTextWriter htmlWriter, IVariable variable)
		{
			// Queued before the area div opens, so the opacity style lands on that div.
			RenderOpacityStyleAttribute(htmlWriter, "HighlightOpacity", 50);
			// The raw Top, Left, Width and Height settings are passed as data for the script, not
			// as CSS.
			htmlWriter.AddAttribute("data-top", variable.GetSetting<string>("Top"));
			htmlWriter.AddAttribute("data-left", variable.GetSetting<string>("Left"));
			htmlWriter.AddAttribute("data-width", variable.GetSetting<string>("Width"));
			htmlWriter.AddAttribute("data-height", variable.GetSetting<string>("Height"));
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "area");
			htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
			// The non-breaking space keeps the area div from being empty even when no choice list
			// follows.
			htmlWriter.Write("&nbsp;");
			RenderChoiceList(htmlWriter, variable);
			htmlWriter.RenderEndTag();
		}

		protected void RenderChoiceList(HtmlTextWriter htmlWriter, IVariable variable)
		{
			// Without a choice list, or with no choices, the area div holds only the space.
			if (variable.ChoiceList != null)
			{
				var choices = Provider.GetChoices(variable.ChoiceList.Id);

				if (choices.Count() > 0)
				{
					var currentAnswer = GetAnswerForRender(variable);

					// The choice list div is hidden, so on the page only the area itself is
					// visible.
					htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");

					htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "choiceList");
					htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

					var controlName = GetValidControlName(variable);
					htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, controlName);
					htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, controlName);
					htmlWriter.RenderBeginTag(HtmlTextWriterTag.Select);
					var variableText = (Provider as Evsano.API.ISettingProvider)?.GetVariableTranslatableSetting(variable, "Text");

					// The first, empty-valued option shows the variable's Text and falls back to
					// its Name setting.
					if (string.IsNullOrWhiteSpace(variableText))
					{
						variableText = variable.GetSetting<string>("Name");
					}

					htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, string.Empty);
					htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
					htmlWriter.Write(variableText);
					htmlWriter.RenderEndTag();

					foreach (var choice in choices)
					{
						RenderChoice(htmlWriter, variable, choice, currentAnswer, string.Empty);
					}
					htmlWriter.RenderEndTag();

					htmlWriter.RenderEndTag();
				}
			}
		}

		/// <summary>
		/// Renders an option element with class options.
		/// </summary>
		/// <param name="htmlWriter"></param>
		/// <param name="variable"></param>
		/// <param name="choice"></param>
		/// <param name="currentAnswer"></param>
		/// <param name="cssClass"></param>
		public override void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Evsano.API.Answer currentAnswer, string cssClass)
		{
			// Choices with an empty value are left out entirely rather than rendered disabled.
			if (!string.IsNullOrEmpty(choice.Value))
			{
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetChoiceId(variable, choice));
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, choice.Value);
				if (IsChoiceSelected(choice, currentAnswer))
				{
					htmlWriter.AddAttribute(HtmlTextWriterAttribute.Selected, "true");
				}

				if (!choice.Visible)
				{
					htmlWriter.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
				}

				var color = choice.GetSetting<string>("Color");
				if (!string.IsNullOrWhiteSpace(color))
				{
					// The per-choice Color setting is only written when it is set.
					htmlWriter.AddAttribute("data-color", color);
				}

				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, AddChoiceLogicCss(htmlWriter, variable, choice));
				htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
				htmlWriter.Write(Evsano.Utilities.Html.StripHtmlTags(Provider.GetChoiceText(choice), true, false));
				htmlWriter.RenderEndTag();
			}
		}

		public override IEnumerable<string> GetJavascriptPrerequisites()
		{
			yield return $"{ScriptsBaseDirectory}ImageAreaEvaluator.js";
		}

		public override Evsano.API.Answer GetSimulatedAnswer(IVariable variable, IEnumerable<ChoiceProbability> choiceProbabilities)
		{
			// One mention, picked by RandomChoiceSelector from choiceProbabilities, is added to a
			// new answer for the current matrix.
			var answer = new Evsano.API.Answer(variable.Id, variable.Name, Provider.CurrentMatrix, false);
			var choice = new RandomChoiceSelector(Provider, variable, choiceProbabilities)
							.GetRandomChoiceByProbabilities();

			answer.AddSimulatedMention(choice);

			return answer;
		}
	}
}
