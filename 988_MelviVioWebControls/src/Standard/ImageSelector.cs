/*
 * Renders each choice as an image tile whose hidden checkbox carries the answer, with optional
 * text above or below the image. The outer div gets the CSS for the choice logic, and an inner
 * choice div holds the text and the image. When the choice has a value, the image is wrapped in a
 * focusable div that also holds an overlay and the checkbox. Each tile is followed by the choice's
 * open end and a clearing div. Client behaviour comes from ImageSelector.js.
 */
using Evsano.API.Entities;
using System;
using System.Collections.Generic;
using System.Web.UI;

namespace MelviVio.Web.Controls.Standard
{
	public class ImageSelector : BaseChoiceControl
	{
		/// <summary>
		/// Renders an a image choice
		/// </summary>
		/// <param name="htmlWriter"></param>
		/// <param name="variable"></param>
		/// <param name="choice"></param>
		/// <param name="currentAnswer"></param>
		/// <param name="cssClass"></param>
		public override void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Evsano.API.Answer currentAnswer, string cssClass)
		{
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("imageChoice", cssClass, AddChoiceLogicCss(htmlWriter, variable, choice)));
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

			// The returned flag decides both the inline-block fallback below and whether the image
			// is stretched to 100% width.
			var hasImageWidth = RenderDimensionAttribute(htmlWriter, "ImageWidth", "max-width");
			var hasImageHeight = false;
			// ImageHeight is applied only when NumberOfColumns is unset or 0.
			if (((Provider as Evsano.API.ISettingProvider)?.GetSetting<int?>("NumberOfColumns")).GetValueOrDefault() == 0)
			{
				hasImageHeight = RenderDimensionAttribute(htmlWriter, "ImageHeight", HtmlTextWriterStyle.Height, "");
			}

			var choiceText = Provider.GetChoiceText(choice);
			var showChoiceText = (Provider as Evsano.API.ISettingProvider)?.GetSetting<string>("ShowChoiceText");
			var choiceTitle = Provider.GetChoiceTitle(choice, null);

			var choiceSelected = IsChoiceSelected(choice, currentAnswer);
			htmlWriter.AddAttribute("data-zoom", (Provider as Evsano.API.ISettingProvider)?.GetSetting<string>("OnHoverZoom") ?? string.Empty);

			if (!hasImageWidth)
			{
				// Without an image width, the choice div shrinks to its content; the starred
				// display and zoom pair serve older browsers.
				htmlWriter.AddStyleAttribute("display", "inline-block");
				htmlWriter.AddStyleAttribute("*display", "inline");
				htmlWriter.AddStyleAttribute("zoom", "1");
			}
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "choice");
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, choiceTitle);
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

			if (showChoiceText == "Top")
			{
				RenderChoiceText(htmlWriter, choiceText);
			}

			// A choice without a value gets no focusable wrapper and no checkbox, so its image
			// cannot be selected.
			if (!string.IsNullOrEmpty(choice.Value))
			{
				var choiceImageCss = ConcatCssClasses("choiceImage", choiceSelected ? "selectedImageChoice" : string.Empty);
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, choiceImageCss);
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Tabindex, "0");
				htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "choiceImageOverlay");
				htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
				htmlWriter.RenderEndTag();

				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetChoiceId(variable, choice));
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, GetValidControlName(variable));
				// The checkbox is hidden; the selectedImageChoice class on the wrapper shows the
				// selection state.
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, choice.Value);
				RenderHasOpenEndAttribute(htmlWriter, choice);
				if (choiceSelected)
				{
					htmlWriter.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
				}
				if (choice.Exclusive)
				{
					htmlWriter.AddAttribute("data-exclusive", "true");
				}

				htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
				htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
				htmlWriter.RenderEndTag();
			}

			var imageUrl = Provider.GetTranslatableChoiceSetting(choice, "ImageUrl");
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, imageUrl ?? string.Empty);
			if (!string.IsNullOrWhiteSpace(choiceText))
			{
				// With choice text present, a URL starting with "[" or "$" is used as the alt text
				// and any other URL gets the title. Without choice text, the alt is empty.
				if (!string.IsNullOrWhiteSpace(imageUrl) && (imageUrl.StartsWith("[") || imageUrl.StartsWith("$")))
				{
					htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, imageUrl);
				}
				else
				{
					htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, choiceTitle);
				}
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, choiceTitle);
			}
			else
			{
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, string.Empty);
			}

			// When a dimension was set on the tile, the image fills it in that direction.
			if (hasImageWidth)
			{
				htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
			}
			if (hasImageHeight)
			{
				htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%");
			}

			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
			htmlWriter.RenderEndTag();

			// Closes the choiceImage div; this must keep the same condition as the one that opened
			// it.
			if (!string.IsNullOrEmpty(choice.Value))
			{
				htmlWriter.RenderEndTag();
			}

			if (showChoiceText == "Bottom")
			{
				RenderChoiceText(htmlWriter, choiceText);
			}

			// Closes the choice div; the last end tag below closes the outer imageChoice div.
			htmlWriter.RenderEndTag();

			RenderOpenEnd(htmlWriter, variable, choice, currentAnswer);
			RenderClearDiv(htmlWriter);

			htmlWriter.RenderEndTag();
		}

		protected void RenderChoiceText(HtmlTextWriter htmlWriter, string choiceText)
		{
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "choiceText");
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
			// Null text is written as empty, and other text is trimmed.
			htmlWriter.Write(choiceText?.Trim() ?? string.Empty);
			htmlWriter.RenderEndTag();
		}

		public override IEnumerable<string> GetJavascriptPrerequisites()
		{
			yield return $"{ScriptsBaseDirectory}ImageSelector.js";
		}
	}
}
