/*
 * MOD pops the divisor, then the dividend, and pushes the remainder of their truncated values with
 * the dividend's sign: 3 and 10.7 give 1, 3 and -7 give -1. A missing operand or a divisor of
 * exactly 0 yields MISSING_VALUE, and the catch turns any failure to read the operands into
 * MISSING_VALUE too.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class FunctionMOD : Function
    {
        public FunctionMOD() : base()
        {
            Value = "MOD";
            MinNbArguments = 2;
            MaxNbArguments = 2;
        }

        public override void Execute(ParserStack parserStack)
        {
            double dbl;
            try
            {
                double operand1 = parserStack.GetDoubleOperand();
                double operand2 = parserStack.GetDoubleOperand();
                if ((operand2 == Constants.MISSING_VALUE) || (operand1 == Constants.MISSING_VALUE) || (operand1 == 0.0))
                {
                    dbl = Constants.MISSING_VALUE;
                }
                else
                {
                    double num2 = Math.Truncate(operand2);
                    double num = Math.Truncate(operand1);
                    dbl = num2 % num;
                }
            }
            catch (Exception)
            {
                dbl = Constants.MISSING_VALUE;
            }
            parserStack.SetDoubleOperand(dbl);
        }

    }
}
