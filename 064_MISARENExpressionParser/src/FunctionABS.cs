/*
 * ABS pops one number and pushes its absolute value; MISSING_VALUE is pushed back unchanged
 * instead of becoming a large positive number.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class FunctionABS : Function
    {
        public FunctionABS() : base()
        {
            Value = "ABS";
            MinNbArguments = 1;
            MaxNbArguments = 1;
        }

        public override void Execute(ParserStack parserStack)
        {
            double operand = parserStack.GetDoubleOperand();
            if (operand == Constants.MISSING_VALUE)
            {
                parserStack.SetDoubleOperand(Constants.MISSING_VALUE);
                return;
            }

            parserStack.SetDoubleOperand(Math.Abs(operand));
        }
    }
}
