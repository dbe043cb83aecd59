/*
 * Builds view models for slider questions and their styles. SliderQuestionModel gathers the choice
 * list, the continuous range settings, the style content, the text and three translated labels for
 * one question, and picks the variable type the editor shows. SliderTypeStyleModel carries a
 * style's text, value, id and property map. SliderStyleEditorContentModel loads one question type
 * style by id, resolving audit user names and copying the cursor, bar and anchor properties.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;
using System;
using System.Collections.Generic;
using System.Linq;

namespace A4Survey.Areas.Survey.Models
{
	public class SliderQuestionModel : QuestionModelBase
	{
		public SliderQuestionModel(IQuestionnaireContext context, IQuestion question, IVariable variable, string language) : base(context, question, language)
		{
			// The choice list is built without the large-list override, so large-list display
			// follows only the configured row limit.
			ChoiceList = new ChoiceListModel(context, variable, question.Type, language);
			ContinuousVariable = new ContinuousVariableModel(context, question);
			SliderStyleContent = new SliderStyleContentModel(question);
			Text = question.GetText(language);
			LeftLabel = question.GetTranslatableSetting<string>(language, "LeftLabel");
			MiddleLabel = question.GetTranslatableSetting<string>(language, "MiddleLabel");
			RightLabel = question.GetTranslatableSetting<string>(language, "RightLabel");

			if (variable != null)
			{
				// Stored variable type 1 maps to Continuous; any other value is treated as
				// open-ended (OpenEnd). With no variable the slider defaults to Continuous.
				Type = variable.VariableType == 1 ? Evsano.API.Enums.VariableType.Continuous : Evsano.API.Enums.VariableType.OpenEnd;
			}
			else
			{
				Type = Evsano.API.Enums.VariableType.Continuous;
			}
		}

		public ChoiceListModel ChoiceList { get; set; }
		public ContinuousVariableModel ContinuousVariable { get; set; }
		public SliderStyleContentModel SliderStyleContent { get; set; }
		public string Text { get; set; }
		public Evsano.API.Enums.VariableType Type { get; set; }
		public string LeftLabel { get; set; }
		public string MiddleLabel { get; set; }
		public string RightLabel { get; set; }
	}

	public class SliderTypeStyleModel
	{
		public SliderTypeStyleModel()
		{
			// Starts with an empty map so callers can add properties without a null check.
			StylesProperties = new Dictionary<string, string>();
		}

		public Dictionary<string, string> StylesProperties { get; set; }
		public string Text { get; set; }
		public string Value { get; set; }
		public int Id { get; set; }
	}

	public class SliderStyleEditorContentModel
	{
		/// <summary>
		/// Leaves every property at its default value.
		/// </summary>
		public SliderStyleEditorContentModel()
		{

		}
		public SliderStyleEditorContentModel(IQuestion question, int styleId)
		{
			// The style is looked up by id among the question type's styles, and the reads below
			// assume it exists.
			var qTypeStyle = question.Type.QuestionTypeStyles.FirstOrDefault(s => s.Id == styleId);
			// Creator and modifier ids are turned into names through the current data context's
			// user, and a null id gives an empty string.
			var userContext = Evsano.Data.DataContext.Current.User;
			StyleName = qTypeStyle.Name;
			Id = qTypeStyle.Id;
			CreationDate = qTypeStyle.CreationDate;
			CreationBy = qTypeStyle.CreatedBy == null ? string.Empty : userContext.GetUserName((int)qTypeStyle.CreatedBy);
			LastModificationDate = qTypeStyle.LastModificationDate;
			LastModificationBy = qTypeStyle.LastModifiedBy == null ? string.Empty : userContext.GetUserName((int)qTypeStyle.LastModifiedBy);

			// Each style property is copied only when it is present and not blank, so a missing or
			// whitespace value leaves its field null.
			var property = qTypeStyle.QuestionTypeStyleProperties.FirstOrDefault(s => s.Name == "CursorColor");
			if (property != null && !string.IsNullOrWhiteSpace(property.Value))
			{ CursorColor = property.Value; }

			property = qTypeStyle.QuestionTypeStyleProperties.FirstOrDefault(s => s.Name == "CursorURL");
			if (property != null && !string.IsNullOrWhiteSpace(property.Value))
			{ CursorImage = property.Value; }

			property = qTypeStyle.QuestionTypeStyleProperties.FirstOrDefault(s => s.Name == "SliderBarColor");
			if (property != null && !string.IsNullOrWhiteSpace(property.Value))
			{ SliderBarColor = property.Value; }

			property = qTypeStyle.QuestionTypeStyleProperties.FirstOrDefault(s => s.Name == "SliderBarTrailingColor");
			if (property != null && !string.IsNullOrWhiteSpace(property.Value))
			{ SliderBarTrailingColor = property.Value; }

			property = qTypeStyle.QuestionTypeStyleProperties.FirstOrDefault(s => s.Name == "SliderBarURL");
			if (property != null && !string.IsNullOrWhiteSpace(property.Value))
			{ SliderBarImage = property.Value; }

			property = qTypeStyle.QuestionTypeStyleProperties.FirstOrDefault(s => s.Name == "LeftAnchorURL");
			if (property != null && !string.IsNullOrWhiteSpace(property.Value))
			{ LeftAnchorImage = property.Value; }

			property = qTypeStyle.QuestionTypeStyleProperties.FirstOrDefault(s => s.Name == "RightAnchorURL");
			if (property != null && !string.IsNullOrWhiteSpace(property.Value))
			{ RightAnchorImage = property.Value; }
		}

		public int Id { get; set; }
		public DateTime? CreationDate { get; set; }
		public string CreationBy { get; set; }
		public DateTime? LastModificationDate { get; set; }
		public string LastModificationBy { get; set; }
		public string StyleName { get; set; }
		public string CursorColor { get; set; }
		public string CursorImage { get; set; }
		public string SliderBarColor { get; set; }
		public string SliderBarTrailingColor { get; set; }
		public string SliderBarImage { get; set; }
		public string LeftAnchorImage { get; set; }
		public string RightAnchorImage { get; set; }
	}
}
