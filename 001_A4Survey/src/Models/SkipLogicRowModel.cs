/*
 * Wraps one skip-logic condition and its row index for rendering an editable row, deriving the
 * strings the view needs. Every derived property reads LogicCondition, so it must not be null.
 */
using Evsano.API.Entities;
using Evsano.Data;
using Evsano.API.Enums;

namespace A4Survey.Models
{
	public class SkipLogicRowModel
	{
		public SkipLogicRowModel(ISkipLogicCondition logicCondition, int rowIndex, bool showExtendedOperators, bool showMultipleHeaders = false)
		{
			LogicCondition = logicCondition;
			RowIndex = rowIndex;
			ShowExtendedOperators = showExtendedOperators;
			ShowMultipleHeaders = showMultipleHeaders; 
		}

		public ISkipLogicCondition LogicCondition { get; set; }

		public int RowIndex { get; set; }

		public string LogicVariableName
		{
			get { return LogicCondition.VariableToEvaluate == null ? string.Empty : LogicCondition.VariableToEvaluate.Name; }
		}

		/// <summary>
		/// 0 means no variable, and ChoiceListId skips the lookup in that case.
		/// </summary>
		public int LogicVariableId
		{
			get { return LogicCondition.VariableToEvaluate == null ? 0 : LogicCondition.VariableToEvaluate.Id; }
		}

		public string LogicValue
		{
			// Double quotes become &quot; so the value can sit inside a double-quoted HTML
			// attribute.
			get { return LogicCondition.Value == null ? string.Empty : LogicCondition.Value.Replace("\"", "&quot;"); }
		}

		public int ChoiceListId
		{
			get
			{
				// The variable is looked up in the current questionnaire; 0 is returned when it is
				// absent or has no choice list.
				var variable = LogicVariableId > 0 ? DataContext.Current.Questionnaire[0, 0].GetVariableById(LogicVariableId) : null;

				return variable != null && variable.ChoiceListId.HasValue ? variable.ChoiceListId.Value : 0;
			}
		}

		public string ValueDisplay
		{
			// Empty and NotEmpty take no comparison value, so the value input is hidden for them.
			get { return LogicCondition.Operator == OperatorType.Empty || LogicCondition.Operator == OperatorType.NotEmpty ? "display: none;" : "display: inline"; }
		}

		/// <summary>
		/// ShowExtendedOperators and ShowMultipleHeaders only pass the constructor flags to the
		/// view; ShowMultipleHeaders defaults to false.
		/// </summary>
		public bool ShowExtendedOperators { get; set; }

		public bool ShowMultipleHeaders { get; set; }
	}
}
