/*
 * Implements the parse-text-variable action. It reads the first-mention value of an input
 * variable, extracts text from it with an XPath or JsonPath expression, and writes the result into
 * a target variable.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.Logging;
using System;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.Parser;
using Torrira.SurveyEngine.BLL.SessionManagement;
using Torrira.SurveyEngine.Parser;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action.ParseTextVariable;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action
{
	public class ActionParseTextVariable : QuestionAnswerModifierAction
	{

		#region Fields
		/// <summary>
		/// XPath is the default; the constructor replaces it only when the ExpressionType property
		/// parses to JsonPath.
		/// </summary>
		private Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action.ParseTextVariable.ITextVariableParser parser = new XpathTextVariableParser();
		#endregion

		#region Constre/Dest
		public ActionParseTextVariable(IQuestionAction action)
			: base(action, typeof(ParseTextVariableProperties))
		{
			QuestionActionExpressionType type;
			if (Enum.TryParse(TryGetProperty(ParseTextVariableProperties.ExpressionType), out type) && type.Equals(QuestionActionExpressionType.JsonPath))
			{
				parser = new JsonPathTextVariableParser();
			}
		}
		#endregion


		public override void Execute(ActionExecutionSource source)
		{
			bool isValid = false;
			int dependedVar_id;
			isValid = Int32.TryParse(TryGetProperty(ParseTextVariableProperties.InputVariableId), out dependedVar_id);

			int targetVar_id;
			// Both ids are parsed on every run; if either fails the action does nothing.
			isValid &= Int32.TryParse(TryGetProperty(ParseTextVariableProperties.TargetVariableId), out targetVar_id);

			if (!isValid)
				return;

			try
			{
				string variableExpression = TryGetProperty(ParseTextVariableProperties.SearchExpression);

				string dependedVar_value = GetVariableFirstMentionValue(source, dependedVar_id);

				string textValue = parser.ParseTextValue(variableExpression, dependedVar_value);

				SetVariable(source, targetVar_id, textValue);
			}
			catch (Exception ex)
			{
				Torrira.Diagnostic.Logger.Error(ex);
				string textValue = "Error while parsing text variable: " + ex.Message;
				SetVariable(source, targetVar_id, textValue);
			}
		}

		public override QuestionActionType GetActionType()
		{
			return QuestionActionType.ParseTextVariable;
		}
	}
}
