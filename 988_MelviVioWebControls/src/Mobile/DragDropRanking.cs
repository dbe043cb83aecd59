/*
 * Renders a ranking question as a stack of select elements, one per rank, each offering the
 * choices of the variable's choice list, and reads the ranks back as ordered mentions.
 * RenderContent sizes the stack from MaxAllowedAnswers. RenderDropDownListHeader and RenderChoice
 * build each select, and ShouldRenderChoiceValue withholds an invisible soft prompt choice when an
 * answer is required. On post, the comma-separated form value is split and recognised choice
 * values are added as mentions in the order posted.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace MelviVio.Web.Controls.Mobile
{
	/// <summary>
	/// The drag and drop ranking.
	/// </summary>
	/// <seealso cref="MelviVio.Web.Controls.Mobile.DropDown" />
	[ToolboxData("<{0}:DragDropRanking AccessibleHeaderText=\"\" Alignment=\"Left\" BackImageUrl=\"\" Runat=\"server\"></{0}:DragDropRanking>")]
	public class DragDropRanking : DropDown
	{
		public override void RenderContent(HtmlTextWriter htmlWriter)
		{
			IVariable variable = this.GetFirstVariable();
			Answer currentAnswer = this.GetAnswerForRender(variable);

			htmlWriter.AddAttribute("data-role", "fieldcontain");

			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

			htmlWriter.AddAttribute("data-role", "controlgroup");

			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Fieldset);

			this.RenderLegend(htmlWriter);

			if (variable.ChoiceList != null)
			{
				List<IChoice> choices = Provider.GetChoices(variable.ChoiceList.Id).ToList();
				int? maxAllowedAnswers = Provider.GetSetting<int?>("MaxAllowedAnswers");
				// The number of rank selects is MaxAllowedAnswers capped at the choice count: 5
				// choices with a setting of 3 give 3 selects, and no setting gives 5.
				var maxCount = maxAllowedAnswers != null
					? Math.Min(maxAllowedAnswers.Value, choices.Count)
					: choices.Count;

				// Soft prompt marking applies only when every choice gets its own rank and at
				// least one choice is the soft prompt for this variable.
				var isSoftPrompt = maxCount == choices.Count &&
					choices.Any(choice => Provider.IsSoftPromptChoice(variable: variable, choiceValue: choice.Value));

				for (var i = 1; i <= maxCount; ++i)
				{
					//Marks the last select element with 'softPromptChoice' when the choice list holds a soft prompt choice.
					if (isSoftPrompt && i == maxCount)
					{
						htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "softPromptChoice");
					}
					// Rank i pre-selects mention i of the current answer; with no current answer
					// the mention is null and no choice is marked selected.
					var mention = currentAnswer?.GetMention(i);
					this.RenderDropDownListHeader(htmlWriter, variable: variable, rank: i);
					choices.ForEach(choice => RenderChoice(htmlWriter: htmlWriter, variable: variable, choice: choice, mention: mention));
					this.RenderDropDownListFooter(htmlWriter: htmlWriter, variable: variable);
				}
			}

			htmlWriter.RenderEndTag();
			htmlWriter.RenderEndTag();
		}

		/// <summary>
		/// Writes the variable label, the select with its attributes and a leading empty option
		/// labelled with the rank; rank 2 gives "#2: " followed by the theme's empty-answer text.
		/// </summary>
		protected void RenderDropDownListHeader(HtmlTextWriter htmlWriter, IVariable variable, int rank)
		{
			this.RenderVariableLabel(htmlWriter, variable);
			this.RenderAttributes(htmlWriter, variable);
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Select);

			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetChoiceId(variable, null));
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, string.Empty);
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
			htmlWriter.Write($"#{rank}: {GetThemeText("DropdownEmptyAnswer")}");
			htmlWriter.RenderEndTag();
		}

		protected void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Mention mention)
		{
			// Choices with an empty value, and those rejected by ShouldRenderChoiceValue, produce
			// no option.
			if (!String.IsNullOrEmpty(choice.Value) && this.ShouldRenderChoiceValue(variable, choice))
			{
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetChoiceId(variable, choice));
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, choice.Value);

				// Selection compares the stored mention and the choice value ignoring case.
				if (mention != null && mention.Value.Equals(choice.Value, StringComparison.InvariantCultureIgnoreCase))
				{
					htmlWriter.AddAttribute(HtmlTextWriterAttribute.Selected, "true");
				}

				if (!choice.Visible)
				{
					htmlWriter.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
				}
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, AddChoiceLogicCss(htmlWriter, variable, choice));
				htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);

				htmlWriter.Write(Evsano.Utilities.Html.StripHtmlTags(Provider.GetChoiceText(choice), false, false));
				htmlWriter.RenderEndTag();
			}
		}

		protected override Answer GetAnswerFromForm(IVariable variable)
		{
			Answer answer = new Answer(variable.Id, variable.Name, Provider.CurrentMatrix);

			var valueFromForm = this.GetFormValue(GetValidControlName(variable));
			if (valueFromForm != null)
			{
				// Empty entries are removed and each value must equal a choice value exactly, case
				// included, to be kept: "B,,X,A" with choices A and B yields mentions B then A. A
				// repeated value is added each time it appears.
				var mentionValues = valueFromForm.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
				for (var i = 0; i < mentionValues.Length; i++)
				{
					if (variable.ChoiceList != null)
					{
						var choice = variable.ChoiceList.Choices.FirstOrDefault(c => c.Value == mentionValues[i]);
						if (choice != null)
						{
							answer.AddMention(choice.Value);
						}
					}
				}
			}

			return answer;
		}

		public override IEnumerable<string> GetJavascriptPrerequisites()
		{
			yield return $"{this.ScriptsBaseDirectory}DragDropRanking.js";
		}

		/// <summary>
		/// An invisible choice is withheld only when AnswerRequired is Yes or HardWithWarning and
		/// its value equals the SoftPromptChoiceCode setting, ignoring case; other non-null choices
		/// render, invisible ones as disabled options.
		/// </summary>
		protected override bool ShouldRenderChoiceValue(IVariable variable, IChoice choice)
		{
			// null check
			if (choice == null)
				return false;

			// check if its the soft prompt
			if (!choice.Visible)
			{
				if (Provider.AnswerRequired == AnswerRequired.Yes || Provider.AnswerRequired == AnswerRequired.HardWithWarning)
				{
					var softPrompt = Provider.GetSetting<string>("SoftPromptChoiceCode");
					if (softPrompt != null && softPrompt.Equals(choice.Value, StringComparison.InvariantCultureIgnoreCase))
					{
						return false;
					}
				}
			}
			return true;
		}
	}
}
