/*
 * Models normal-syntax skip logic as a list of conditions joined by And, by Or, or by a stored
 * syntax string of condition numbers, which is parsed through NormalSkipLogicParser. The
 * constructor only records the id and rejects non-normal syntax, so InitializeSimpleSkipLogic must
 * run before GetSyntax, evaluation or ToString. Conditions render themselves as readable text
 * using the resource strings for operators and disposition codes.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Torrira.SurveyEngine.Parser;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic
{
	public class SimpleSkipLogic
	{
		#region Fields

		private string syntax;
		protected ConditionType conditionOperator;
		protected List<SimpleSkipLogicCondition> conditions = new List<SimpleSkipLogicCondition>();

		#endregion Fields

		#region Constructors

		public SimpleSkipLogic(ISkipLogic skipLogic)
		{
			this.Id = skipLogic.Id;

			if (skipLogic.SkipLogicSyntaxType != SkipLogicSyntaxType.Normal)
			{
				throw new InvalidOperationException();
			}
		}

		#endregion Constructors

		#region Properties

		public int Id
		{
			get;
			private set;
		}

		#endregion Properties

		#region Methods

		protected virtual void InitializeSimpleSkipLogic(ISkipLogic skipLogic)
		{
			syntax = skipLogic.Syntax;
			conditionOperator = skipLogic.ConditionOperator;

			for (int i = 0; i < skipLogic.SkipLogicConditions.Count(); i++)
			{
				ISkipLogicCondition condition = skipLogic.SkipLogicConditions.ElementAt(i);
				// Positions follow list order starting at 1. A condition without a stored id takes
				// its position as its id, so the second condition with id 0 gets id 2 and position
				// 2.
				int condition_id = condition.Id == 0 ? i + 1 : condition.Id;
				conditions.Add(new SimpleSkipLogicCondition() { Id = condition_id, Position = i + 1, VariableName = GetVariableName(condition), Operator = condition.Operator, Value = condition.Value });
			}
		}

		protected virtual string GetVariableName(ISkipLogicCondition condition)
		{
			return condition.VariableName;
		}

		protected virtual string GetSyntax()
		{
			// And or Or joins all positions, so three conditions give "1 and 2 and 3". Otherwise
			// the stored syntax is used, except that an empty syntax with exactly one condition
			// yields that condition's id.
			if (this.conditionOperator == ConditionType.And)
			{
				return string.Join(" and ", conditions.Select(_condition => _condition.Position).ToArray());
			}

			if (this.conditionOperator == ConditionType.Or)
			{
				return string.Join(" or ", conditions.Select(_condition => _condition.Position).ToArray());
			}

			if (string.IsNullOrEmpty(syntax) && conditions != null && conditions.Count() == 1)
			{
				return conditions.First().Id.ToString();
			}

			return syntax;
		}

		public override string ToString()
		{
			return ToString(null);
		}

		public string ToString(CultureInfo cultureInfo)
		{
			string result = "SimpleSkipLogic object is not parsable";

			try
			{
				Regex regex = new Regex(@"\b\d+\b");

				// Each standalone number in the parsed expression's text is replaced by the
				// readable text of the condition with that id. Any failure, such as a number with
				// no matching id, leaves the default message.
				result = regex.Replace(NormalSkipLogicParser.Parse(GetSyntax(), (_position) => GetSkipLogicConditionForString(_position)).ToString(), match => conditions.First(condition => condition.Id == int.Parse(match.Value)).ToString(cultureInfo));
			}
			catch (Exception)
			{
			}

			return result;
		}

		protected virtual IEvaluatableSkipLogicExpression GetSkipLogicCondition(int position)
		{
			// A position with no condition gives an empty EvaluatableSkipLogicCondition rather
			// than an error. Recalls in the value are transformed before evaluation, unlike in the
			// string version below.
			SimpleSkipLogicCondition condition = conditions.FirstOrDefault(c => c.Position == position);

			if (condition == null)
			{
				return new EvaluatableSkipLogicCondition();
			}

			else
			{
				return new EvaluatableSkipLogicCondition(condition.Id, condition.VariableName, condition.Operator, new RecallEvaluator().TransformRecalls(condition.Value, RecallMode.None), VariableDataType.Text);
			}
		}

		private IEvaluatableSkipLogicExpression GetSkipLogicConditionForString(int position)
		{
			SimpleSkipLogicCondition condition = conditions.FirstOrDefault(c => c.Position == position);

			if (condition == null)
			{
				return new EvaluatableSkipLogicCondition();
			}
			return new EvaluatableSkipLogicCondition(condition.Id, condition.VariableName, condition.Operator, condition.Value, VariableDataType.Text);
		}

		#endregion
	}

	public class SimpleSkipLogicCondition
	{
		#region Constructors

		public SimpleSkipLogicCondition()
		{
		}

		#endregion

		#region Properties

		public int Id { get; set; }

		public int Position { get; set; }

		public string VariableName { get; set; }

		public OperatorType Operator { get; set; }

		public string Value { get; set; }

		#endregion

		#region Methods

		public override string ToString()
		{
			return ToString(null);
		}

		public string ToString(CultureInfo cultureInfo)
		{
			// Empty and NotEmpty take no value, so only the variable and the operator's resource
			// label are shown.
			if (Operator == OperatorType.Empty || Operator == OperatorType.NotEmpty)
			{
				return string.Format("{0} {1}", VariableName, global::Resources.Types.ResourceManager.GetString("Expression" + Operator.ToString(), cultureInfo));
			}
			else
			{
				string value = Value;

				// Display the disposition code's label instead of its numeric value

				int dispositionCode = 0;

				// The value is cast to a byte before being mapped to a DispositionCode name, whose
				// resource label replaces the number.
				if (VariableName == "$DISPOSITION" && int.TryParse(Value, out dispositionCode))
				{
					value = global::Resources.Types.ResourceManager.GetString("DispositionCode" + ((DispositionCode)(byte)dispositionCode).ToString(), cultureInfo);
				}
				return string.Format("{0} {1} {2}", VariableName, global::Resources.Types.ResourceManager.GetString("Expression" + Operator.ToString(), cultureInfo), value);
			}
		}

		#endregion
	}
}
