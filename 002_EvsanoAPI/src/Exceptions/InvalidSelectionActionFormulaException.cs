using System;

namespace Evsano.API.Exceptions
{
    /// <summary>
    /// A selection action's inclusion or score formula does not parse: which formula, its text and the
    /// parser's error.
    /// </summary>
    public class InvalidSelectionActionFormulaException : ApplicationException
    {
        public enum FormulaType
        {
            InclusionFormula,
            ScoreFormula
        }

        public FormulaType Formula { get; set; }
        public string Expression { get; set; }
        public string ErrorMessage { get; set; }

        public InvalidSelectionActionFormulaException(FormulaType _formula, string _expression, string _errorMessage)
        {
            Formula = _formula;
            Expression = _expression;
            ErrorMessage = _errorMessage;
        }

        public override string Message
        {
            get
            {
                return string.Format(Resources.Exceptions.InvalidActionPropertyFormula, Formula, Expression, ErrorMessage);
            }
        }
    }
}
