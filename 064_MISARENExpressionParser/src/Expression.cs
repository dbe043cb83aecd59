/*
 * Wraps one Equation and exposes its evaluation as a number or a boolean; the constructor rejects
 * a null equation, so every call can rely on it.
 */
using System;
using System.Collections.Generic;

namespace MISAREN.ExpressionParser
{
    public class Expression
    {
        private Equation _equation;

        public bool IsValid { get; set; }
        public Int32 ErrorId { get; set; }
        public String ErrorMessage { get; set; }

        public Expression(Equation equation)
        {
            if (equation == null)
                throw new Exception("Equation parameter cannot be null");

            _equation = equation;
            ErrorId = 0;
            ErrorMessage = "";
            IsValid = false;
        }

        // Thread Safe
        public bool GetBooleanResultThreadSafe(IRespondent respondent, IQuotas quotas)
        {
            // True only for an exact result of 1, so 2, 0.999 or MISSING_VALUE all give false.
            return (GetNumericResultThreadSafe(respondent, quotas) == 1);
        }
        // Thread Safe
        public String GetExpression()
        {
            return _equation.Text;
        }
        // Thread Safe
        public double GetNumericResultThreadSafe(IRespondent respondent, IQuotas quotas)
        {
            double res = _equation.CalculateThreadSafe(respondent, quotas);
            // An empty stack forces 0 whatever evaluation returned.
            if (_equation.Stack.Size == 0)
            {
                res = 0;
            }
            return res;
        }
    }


}
