/*
 * Renders each variable that has a choice list as a select box, so that each later box shows only
 * the options whose parent value was selected in the box before it. RenderContent walks the
 * variables in order, and RenderChoiceList writes the header, one option per choice, the footer
 * and then any open-end inputs. While it does so, RenderChoice records the selected values. After
 * each variable those values become the parent set for the next one, and firstVariable turns
 * filtering off for the first box only. Because of this shared state, the variables must be
 * rendered in sequence. Client behaviour comes from DropDown.js.
 */
using Evsano.API.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace MelviVio.Web.Controls.Standard
{
	public class DrillDown : BaseChoiceControl
	{
		/// <summary>
		/// CSS class taken from the DisplayOrder setting in lower case and added to every choice
		/// list div; it is empty when the setting is absent or the provider has no settings.
		/// </summary>
		private string choiceListDisplayClass;
		/// <summary>
		/// True only while the first variable renders; RenderContent clears it after each variable,
		/// so RenderChoice filters by parent from the second box on.
		/// </summary>
		private bool firstVariable = true;
		/// <summary>
		/// Values selected in the box being rendered, filled by RenderChoice.
		/// </summary>
		private List<string> currentSelectedChoices = new List<string>();
		/// <summary>
		/// Values that were selected in the previous box, used by RenderChoice to hide child
		/// options.
		/// </summary>
		private IList<string> parentSelectedChoices = new List<string>();

		protected override void RenderAttributes(HtmlTextWriter htmlWriter, IVariable variable)
		{
			RenderWidthAttribute(htmlWriter, "");
		}

		public override void RenderContent(HtmlTextWriter htmlWriter)
		{
			var listType = (Provider as Evsano.API.ISettingProvider)?.GetSetting<string>("DisplayOrder");
			choiceListDisplayClass = (listType ?? string.Empty).ToLowerInvariant();
			foreach (var variable in Provider.GetVariables())
			{
				RenderChoiceList(htmlWriter, variable);
				parentSelectedChoices.Clear();
				// A new list is built before currentSelectedChoices is cleared, so the parent set
				// keeps its values instead of sharing the list being emptied.
				parentSelectedChoices = new List<string>(currentSelectedChoices);
				currentSelectedChoices.Clear();
				firstVariable = false;
			}
		}

		protected override void RenderQuestionLabelControl(HtmlTextWriter htmlWriter)
		{
			// This local shadows the field and is only used to point the label at the first
			// variable's control.
			var firstVariable = GetFirstVariable();
			if (firstVariable != null)
			{
				var controlName = GetValidControlName(firstVariable);
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.For, controlName);
			}
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Label);
		}

		/// <summary>
		/// Renders a DrillDown list
		/// </summary>
		/// <param name="htmlWriter"></param>
		/// <param name="variable"></param>
		protected override void RenderChoiceList(HtmlTextWriter htmlWriter, IVariable variable)
		{
			// A variable without a choice list writes nothing and records no selection, so the
			// next box gets an empty parent set and all its options are hidden.
			if (variable.ChoiceList == null)
				return;

			var choices = Provider.GetChoices(variable);

			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("choiceList", choiceListDisplayClass));
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
			// Open-end choices are collected so their inputs are written after the select closes,
			// since a select element may only hold options.
			var choicesWithOpenEnd = new List<IChoice>();
			var currentAnswer = GetAnswerForRender(variable);
			RenderChoiceListHeader(htmlWriter, variable);
			foreach (var choice in choices)
			{
				RenderChoice(htmlWriter, variable, choice, currentAnswer, "choice");
				if (choice.OpenEnd != Evsano.API.Enums.OpenEndType.None)
				{
					choicesWithOpenEnd.Add(choice);
				}
			}
			RenderChoiceListFooter(htmlWriter, variable);
			foreach (var choice in choicesWithOpenEnd)
			{
				choice.OpenEndDisplayWhenSelected = true;
				RenderOpenEnd(htmlWriter, variable, choice, currentAnswer);
			}

			RenderClearDiv(htmlWriter);

			htmlWriter.RenderEndTag();
		}

		/// <summary>
		/// Renders the choice list header, independent from this control only a single choicelist question is rendered through this method.
		/// </summary>
		/// <param name="htmlWriter"></param>
		/// <param name="variable"></param>
		public virtual void RenderChoiceListHeader(HtmlTextWriter htmlWriter, IVariable variable)
		{
			// HtmlTextWriter puts queued attributes on the next tag it opens, so whatever
			// RenderAttributes queues lands on the span when Text is set, otherwise on the select.
			RenderAttributes(htmlWriter, variable);

			var text = (Provider as Evsano.API.ISettingProvider)?.GetVariableTranslatableSetting(variable, "Text");
			if (!string.IsNullOrEmpty(text))
			{
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "drilldownText");
				htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);
				var controlName = GetValidControlName(variable);
				// The label's for attribute matches the name and id given to the select below.
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.For, controlName);
				htmlWriter.RenderBeginTag(HtmlTextWriterTag.Label);
				htmlWriter.Write(text);
				htmlWriter.RenderEndTag();
				htmlWriter.RenderEndTag();
			}

			RenderClassAttribute(htmlWriter, "dropDown");

			var name = GetValidControlName(variable);
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, name);
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, name);
			// Width and Height are taken as pixel numbers, e.g. "200" becomes width:200px.
			var width = variable.GetSetting<string>("Width");
			if (!string.IsNullOrEmpty(width))
			{
				htmlWriter.AddStyleAttribute("width", width + "px");
			}
			var height = variable.GetSetting<string>("Height");
			if (!string.IsNullOrEmpty(height))
			{
				htmlWriter.AddStyleAttribute("height", height + "px");
			}
			// A missing MaxAllowedAnswers counts as 1; only values above 1 make the select
			// multiple, e.g. 3.
			var multiple = variable.GetSetting<int?>("MaxAllowedAnswers") ?? 1;
			if (multiple > 1)
			{
				htmlWriter.AddAttribute("multiple", "multiple");
			}
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Select);
			// A first option with an empty value stands for no answer.
			RenderEmptyChoice(htmlWriter, variable);
		}

		/// <summary>
		/// Renders the choice list footer, independent from this control only a single choicelist question is rendered through this method.
		/// </summary>
		/// <param name="htmlWriter"></param>
		/// <param name="variable"></param>
		public virtual void RenderChoiceListFooter(HtmlTextWriter htmlWriter, IVariable variable)
		{
			// Closes the select opened at the end of RenderChoiceListHeader.
			htmlWriter.RenderEndTag();
		}

		public void RenderEmptyChoice(HtmlTextWriter htmlWriter, IVariable variable)
		{
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetChoiceId(variable, null));
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, string.Empty);
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
			htmlWriter.Write(GetThemeText("DropdownEmptyAnswer"));
			htmlWriter.RenderEndTag();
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
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetChoiceId(variable, choice));
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, choice.Value);
			htmlWriter.AddAttribute("data-parent", choice.ParentValue ?? string.Empty);
			if (IsChoiceSelected(choice, currentAnswer))
			{
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Selected, "true");
				// The recorded value becomes part of the parent set for the next variable's box.
				currentSelectedChoices.Add(choice.Value);
			}

			// Hidden choices and choices without a value are shown but cannot be picked.
			if (!choice.Visible || string.IsNullOrEmpty(choice.Value))
			{
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
			}

			if (choice.SkipLogic != null)
			{
				// Client logic is emitted only for advanced syntax or when at least one condition
				// exists.
				if (choice.SkipLogic.SkipLogicSyntaxType == Evsano.API.Enums.SkipLogicSyntaxType.Advanced || choice.SkipLogic.SkipLogicConditions.Count() > 0)
				{
					cssClass = ConcatCssClasses(cssClass, "hideif", Logic.ClientLogicRenderer.RenderHideIfLogic(htmlWriter, Provider, choice.SkipLogic));
				}
			}

			if (choice.DisplayLogic != null)
			{
				if (choice.DisplayLogic.SkipLogicSyntaxType == Evsano.API.Enums.SkipLogicSyntaxType.Advanced || choice.DisplayLogic.SkipLogicConditions.Count() > 0)
				{
					cssClass = ConcatCssClasses(cssClass, "displayif", Logic.ClientLogicRenderer.RenderDisplayIfLogic(htmlWriter, Provider, choice.DisplayLogic));
				}
			}

			// Example: with parent set {"A"}, a choice whose parent is "B" is hidden, while
			// choices with parent "A" or with no parent stay shown. With an empty parent set,
			// every option is hidden.
			if (!firstVariable)
			{
				if (parentSelectedChoices.Count() == 0 || (!string.IsNullOrEmpty(choice.ParentValue) && !parentSelectedChoices.Contains(choice.ParentValue)))
				{
					htmlWriter.AddStyleAttribute("display", "none");
				}
			}

			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, cssClass ?? string.Empty);
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
			// The choice text has its HTML tags stripped because option content is plain text.
			htmlWriter.Write(Evsano.Utilities.Html.StripHtmlTags(Provider.GetChoiceText(choice), false, false));
			htmlWriter.RenderEndTag();
		}

		public override IEnumerable<string> GetJavascriptPrerequisites()
		{
			yield return $"{ScriptsBaseDirectory}DropDown.js";
		}
	}
}
