/*
 * TRC pushes the popped number truncated toward zero, so 2.7 gives 2 and -2.7 gives -2.
 * MISSING_VALUE passes through, and the catch also turns any failure to read the operand into
 * MISSING_VALUE instead of letting it reach Equation.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class FunctionTRC : Function
    {
        public FunctionTRC() : base()
        {
            Value = "TRC";
            MinNbArguments = 1;
            MaxNbArguments = 1;
        }

        public override void Execute(ParserStack parserStack)
        {
            double dbl;
            try
            {
                double operand = parserStack.GetDoubleOperand();
                if (operand == Constants.MISSING_VALUE)
                {
                    dbl = Constants.MISSING_VALUE;
                }
                else
                {
                    dbl = Math.Truncate(operand);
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
