/*
 * Fills in export variables from a survey's questionnaire and yields one result for each input
 * variable, in input order. A name that matches a built-in system information variable, ignoring
 * case, yields that system variable carrying the input's positions. A name found in the
 * questionnaire updates the input object in place with its texts, sizes, types and choice counts.
 * Any other name yields the input unchanged. Because the method is an iterator, the context and
 * caches are built only when enumeration starts, and again on each new enumeration.
 */
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.Resources;
using Evsano.Utilities;
using Torrira.Business.DataProcessing.Adaptor;
using Torrira.SAT.BLL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torrira.Business.DataProcessing
{
	public static class VariablesHelper
	{
		public static IEnumerable<DTSExportVariable> GetVariablesData(int clientId, int surveyId, int userId, IEnumerable<DTSExportVariable> variables, string language)
		{
			IQuestionnaireContext questionnaireContext = ContextProvider.GetQuestionnaireContext(clientId, surveyId, userId);
			DTSExportVariables dtsExportVariables = new DTSExportVariables();
			dtsExportVariables.AddAllSystemInformationVariables();
			IEnumerable<DTSExportVariable> systemVariables = dtsExportVariables.AsEnumerable();
			VariablesCache variablesCache = new VariablesCache(clientId, surveyId, userId, null, questionnaireContext);
			string defaultLanguage = questionnaireContext.QuestionnaireVersion.SurveyOption.DefaultLanguage;
			foreach (DTSExportVariable variable in variables)
			{
				// The yielded object is the system variable, not the input, so a system name
				// repeated in the input yields the same object again, now carrying the later
				// positions.
				if (systemVariables.FirstOrDefault(x => x.Name.Equals(variable.Name, StringComparison.OrdinalIgnoreCase)) is var item && item != null)
				{
					item.DisplayName = global::Resources.Types.ResourceManager.GetString($"DTSSystemVariable_{item.Name.ToUpper()}");
					item.ShortName = string.Empty;
					item.PositionColumn = variable.PositionColumn;
					item.PositionRecord = variable.PositionRecord;
					item.MaxMention = 1;
					yield return item;
					continue;
				}
				Evsano.API.Entities.IVariable questionnaireVariable = questionnaireContext.Variables.GetByName(variable.Name);
				if (questionnaireVariable != null)
				{
					// The question text uses the survey's default language, while the label uses
					// the requested language.
					string questionText = questionnaireVariable.Question.GetText(defaultLanguage);
					string variableLabel = DataContext.Current.Analyze.GetVariableAdditionalLabel(questionnaireVariable, language);
					string htmlStrippedQuestionText = null;
					if (!string.IsNullOrEmpty(questionText))
					{
						// htmlStrippedQuestionText keeps the full stripped text for QuestionText,
						// and only ShortName gets the 100-character cut: a 250-character text
						// gives a 100-character ShortName and a 250-character QuestionText.
						questionText = htmlStrippedQuestionText = Html.StripHtmlTags(questionText);
						questionText = questionText.Substring(0, Math.Min(questionText.Length, 100));
					}
					if (!string.IsNullOrEmpty(variableLabel))
					{
						variableLabel = Html.StripHtmlTags(variableLabel);
						variableLabel = variableLabel.Substring(0, Math.Min(variableLabel.Length, 100));
					}
					int numericChoicesCount = 0;
					int choicesCount = ((questionnaireVariable.ChoiceList != null) ? questionnaireVariable.ChoiceList.Choices.Count() : 0);
					// Only variables with more than one mention and at least one choice qualify,
					// and the DragDropRanking, OpenEndAnswer and NumericRanking question types are
					// excluded.
					bool isDichotomizable = questionnaireVariable.MaxMention > 1 && questionnaireVariable.ChoiceList != null && questionnaireVariable.ChoiceList.Choices.Any() && questionnaireVariable.Question.Type.Name != "DragDropRanking" && questionnaireVariable.Question.Type.Name != "OpenEndAnswer" && questionnaireVariable.Question.Type.Name != "NumericRanking";
					if (choicesCount > 0 && IsAllNumericChoices(questionnaireVariable))
					{
						IEnumerable<int> choices = from c in questionnaireVariable.ChoiceList.Choices
												   where !string.IsNullOrWhiteSpace(c.Value)
												   select int.Parse(c.Value);
						// Counts the whole span of codes, not the number of choices: the values 1,
						// 2 and 5 give 5 - 1 + 1 = 5.
						numericChoicesCount = choices.Max() - choices.Min() + 1;
					}
					variable.Name = questionnaireVariable.Name;
					variable.DisplayName = questionnaireVariable.Name;
					variable.ShortName = questionText;
					variable.FieldLength = questionnaireContext.Variables.GetVariableCodeWidthForExtraction(questionnaireVariable, language, 255);
					variable.OpenEndsLength = questionnaireContext.Variables.GetVariableOpenEndsLength(questionnaireVariable, language, 255);
					variable.VariableType = questionnaireVariable.VariableTypeEnum;
					variable.VariableDataType = questionnaireVariable.DataTypeEnum;
					// The loop size is the block's maximum only when looping is enabled and that
					// maximum is positive; otherwise it is 1.
					variable.MaxLoopSize = ((questionnaireVariable.Question.Block.EnableLooping && questionnaireVariable.Question.Block.MaxLoopSize > 0) ? questionnaireVariable.Question.Block.MaxLoopSize : 1);
					variable.MaxMention = variablesCache.GetMaxMention(questionnaireVariable);
					variable.ChoicesCount = choicesCount;
					variable.NumericChoicesCount = numericChoicesCount;
					variable.IsDichotomizable = isDichotomizable;
					variable.BlockId = questionnaireVariable.Question.BlockId ?? 0;
					variable.QuestionText = htmlStrippedQuestionText;
					variable.VariableLabel = variableLabel;
				}
				yield return variable;
			}
		}

		/// <summary>
		/// Returns true only when the list is non-null and non-empty and every non-blank value
		/// parses as an int. Blank values are skipped, so "1", "" and "3" count as numeric.
		/// </summary>
		private static bool IsAllNumericChoices(Evsano.API.Entities.IVariable variable)
		{
			if (variable.ChoiceList != null && variable.ChoiceList.Choices != null && variable.ChoiceList.Choices.Any())
			{
				foreach (Evsano.API.Entities.IChoice c in variable.ChoiceList.Choices.Where((Evsano.API.Entities.IChoice c) => !string.IsNullOrWhiteSpace(c.Value)))
				{
					if (!int.TryParse(c.Value, out var _))
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}
	}
}
