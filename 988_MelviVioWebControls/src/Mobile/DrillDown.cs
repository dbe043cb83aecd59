/*
 * Renders a chain of dependent drop-down lists, one per variable, where options in each later list
 * show only if their parent value was selected in the list before. RenderContent walks the
 * variables in order and, after each list, moves the values RenderChoice marked as selected into
 * parentSelectedChoices, which the next list filters on. The three fields carry this state from
 * one list to the next within the instance.
 */
using Evsano.API.Entities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace MelviVio.Web.Controls.Mobile
{
	/// <summary>
	/// The drill down MobileControl.
	/// </summary>
	/// <seealso cref="MelviVio.Web.Controls.Mobile.DropDown" />
	[ToolboxData("<{0}:DrillDown AccessibleHeaderText=\"\" Alignment=\"Left\" BackImageUrl=\"\" Runat=\"server\"></{0}:DrillDown>")]
	public class DrillDown : DropDown
	{
		/// <summary>
		/// Starts true and is set false after the first variable, so only the first list this
		/// instance renders skips parent filtering.
		/// </summary>
		private bool firstVariable = true;
		private List<string> currentSelectedChoices = new List<string>();
		private IList<string> parentSelectedChoices = new List<string>();

		public override void RenderContent(HtmlTextWriter htmlWriter)
		{
			// Horizontal display order groups the lists side by side; any other value leaves a
			// plain fieldset.
			if (Provider.GetSetting<string>("DisplayOrder").Equals("horizontal", StringComparison.InvariantCultureIgnoreCase))
			{
				htmlWriter.AddAttribute("data-role", "controlgroup");
				htmlWriter.AddAttribute("data-type", "horizontal");
			}

			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Fieldset);
			this.RenderLegend(htmlWriter);

			var variables = Provider.GetVariables().ToArray();

			foreach (var v in variables)
			{
				RenderChoiceList(htmlWriter, v);
				this.parentSelectedChoices.Clear();
				// The previous list's selections become the parent set for the next variable, and
				// the current set is emptied to collect that list's selections.
				this.parentSelectedChoices = new List<string>(this.currentSelectedChoices);
				this.currentSelectedChoices.Clear();
				this.firstVariable = false;
			}

			htmlWriter.RenderEndTag();
		}

		protected override void RenderQuestionLabel(HtmlTextWriter htmlWriter, string questionText)
		{
			htmlWriter.Write(questionText);
		}

		protected override void RenderVariableLabel(HtmlTextWriter htmlWriter, IVariable variable)
		{
			var text = Provider.GetVariableTranslatableSetting(variable, "Text");
			RenderLabel(htmlWriter, text, GetValidControlName(variable));
		}

		protected override void RenderAttributes(HtmlTextWriter htmlWriter, IVariable variable)
		{
			base.RenderAttributes(htmlWriter, variable);

			// Without a MaxAllowedAnswers setting the list is single-select; above 1 it becomes a
			// multiple select with a non-native menu.
			var maxAllowedAnswers = variable.GetSetting<int?>("MaxAllowedAnswers") ?? 1;
			if (maxAllowedAnswers > 1)
			{
				htmlWriter.AddAttribute("multiple", "multiple");
				htmlWriter.AddAttribute("data-native-menu", "false");
			}
		}

		protected override void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Evsano.API.Answer currentAnswer, string choiceType)
		{
			if (!String.IsNullOrEmpty(choice.Value))
			{
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetChoiceId(variable, choice));
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, choice.Value);
				htmlWriter.AddAttribute("data-parent", choice.ParentValue ?? String.Empty);
				if (IsChoiceSelected(choice, currentAnswer))
				{
					htmlWriter.AddAttribute(HtmlTextWriterAttribute.Selected, "true");
					this.currentSelectedChoices.Add(choice.Value);
				}
				if (!choice.Visible)
				{
					htmlWriter.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
				}

				// In later lists an option is hidden when nothing was selected above, or when it
				// names a parent that was not selected: with parents {"EU"}, a choice with
				// ParentValue "US" is hidden, while one with no ParentValue stays visible.
				if (!this.firstVariable)
				{
					if (this.parentSelectedChoices.Count() == 0 || (!String.IsNullOrEmpty(choice.ParentValue) && !this.parentSelectedChoices.Contains(choice.ParentValue)))
					{
						htmlWriter.AddStyleAttribute("display", "none");
					}
				}

				// Hide-if logic supplies the initial class; display-if logic is appended with a
				// displayif marker only when it is scripted or has conditions.
				string cssClass = MelviVio.Web.Controls.Logic.ClientLogicRenderer.RenderHideIfLogic(htmlWriter, Provider, choice.SkipLogic);

				if (choice.DisplayLogic != null)
				{
					if (choice.DisplayLogic.SkipLogicSyntaxType == Evsano.API.Enums.SkipLogicSyntaxType.Scripting ||
						choice.DisplayLogic.SkipLogicConditions.Count() > 0)
					{
						cssClass = ConcatCssClasses(cssClass, "displayif", MelviVio.Web.Controls.Logic.ClientLogicRenderer.RenderDisplayIfLogic(htmlWriter, Provider, choice.DisplayLogic));
					}
				}
				if (!String.IsNullOrEmpty(cssClass))
				{
					htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
				}
				htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);

				htmlWriter.Write(Evsano.Utilities.Html.StripHtmlTags(Provider.GetChoiceText(choice), false, false));
				htmlWriter.RenderEndTag();
			}
		}

		public override IEnumerable<string> GetJavascriptPrerequisites()
		{
			yield return $"{this.ScriptsBaseDirectory}DropDown.js";
		}
	}
}
