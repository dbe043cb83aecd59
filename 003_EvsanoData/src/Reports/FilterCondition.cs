/*
 * Holds one numbered response condition: a variable name, a comparison operator and a value. It
 * can be built from a stored ResponseFilterCondition record or from an API FilterConditionDTO,
 * whose Index becomes Position.
 */
#region Using Statements

using Lorvelin.Model.ClientReportingDatabase;
using Evsano.API.Analyze.DTO;
using Evsano.API.Enums;

#endregion

namespace Evsano.Data.Reports
{
    /// <summary>
    /// Filter condition
    /// </summary>
    public class FilterCondition
    {
        #region ctors
        public FilterCondition()
        {

        }

        public FilterCondition(ResponseFilterCondition condition)
        {
            Position = condition.Position;
            VariableName = condition.VariableName;
            // The stored operator is a number cast to OperatorType by value, so the two numberings
            // must match.
            Operator = (OperatorType)condition.Operator;
            Value = condition.Value;
        }

        public FilterCondition(FilterConditionDTO dto)
        {
                Position = dto.Index;
                VariableName = dto.VariableToEvaluateName;
                Operator = dto.Operator;
                Value = dto.Value;
        }
        #endregion

        #region Properties
        public int Position { get; set; }
        public string VariableName { get; set; }

        public OperatorType Operator { get; set; }

        public string Value { get; set; }
        #endregion
    }
}
