/*
 * SQR pushes the square root of the popped number, e.g. 9 gives 3; a negative operand,
 * MISSING_VALUE included, gives MISSING_VALUE instead of NaN.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class FunctionSQR : Function
    {
        public FunctionSQR() : base()
        {
            Value = "SQR";
            MinNbArguments = 1;
            MaxNbArguments = 1;
        }

        public override void Execute(ParserStack parserStack)
        {
            double operand = parserStack.GetDoubleOperand();
            if (operand == Constants.MISSING_VALUE || operand < 0)
            {
                parserStack.SetDoubleOperand(Constants.MISSING_VALUE);
                return;
            }

            parserStack.SetDoubleOperand(Math.Sqrt(operand));
        }
    }
}
