/*
 * Lays out every variable as a card in a fieldset under a legend, each card holding its own choice
 * list and inheriting the drop-down behaviour. Cards get a colour from the variable's Color
 * setting and extra classes when the variable has skip logic. Variable labels may carry a 100 by
 * 100 image above the text.
 */
using Evsano.API;
using Evsano.API.Entities;
using System.Web.UI;
namespace MelviVio.Web.Controls.Mobile
{
	public class Carrousel : DropDown
	{
		public override void RenderContent(HtmlTextWriter htmlWriter)
		{
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Fieldset);
			this.RenderLegend(htmlWriter);
			foreach (IVariable variable in this.Provider.GetVariables(false, false))
			{
				// Colour and class are queued ahead of the div so that both end up on the card
				// element.
				this.RenderBackgroundColorAttribute(htmlWriter, "CardColor", this.Provider.GetVariableSetting<string>(variable, "Color"));
                string value = "card";
				// A variable with skip logic adds "variableif" and the logic renderer's class to
				// "card".
				if (variable.SkipLogic != null)
				{
					value = BaseControl.ConcatCssClasses(new string[]
					{
                        value,
						"variableif",
						Logic.ClientLogicRenderer.RenderVariableIfLogic(htmlWriter, this.Provider, variable.SkipLogic, null)
					});
				}
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, value);
				htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
				this.RenderChoiceList(htmlWriter, variable);
				htmlWriter.RenderEndTag();
			}
			htmlWriter.RenderEndTag();
		}
		protected override void RenderQuestionLabel(HtmlTextWriter htmlWriter, string questionText)
		{
			// The question text goes out unencoded.
			htmlWriter.Write(questionText);
		}
		protected override void RenderVariableLabel(HtmlTextWriter htmlWriter, IVariable variable)
		{
			string variableTranslatableSetting = this.Provider.GetVariableTranslatableSetting(variable, "ImageUrl");
			string variableTranslatableSetting2 = this.Provider.GetVariableTranslatableSetting(variable, "Text");
			// A non-blank ImageUrl puts the image and the label in a shared div; without it, only
			// the label is written, tied to the variable's control name.
			if (!string.IsNullOrWhiteSpace(variableTranslatableSetting))
			{
				htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
				this.RenderWidthAttribute(htmlWriter, "100px");
				this.RenderHeightAttribute(htmlWriter, "100px");
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, variableTranslatableSetting);
				htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
				htmlWriter.RenderEndTag();
				this.RenderLabel(htmlWriter, variableTranslatableSetting2, this.GetValidControlName(variable), new string[0]);
				htmlWriter.RenderEndTag();
				return;
			}
			this.RenderLabel(htmlWriter, variableTranslatableSetting2, this.GetValidControlName(variable), new string[0]);
		}
	}
}
