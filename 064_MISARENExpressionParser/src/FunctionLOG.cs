/*
 * LOG pushes the base-10 logarithm of the popped number, e.g. 1000 gives 3; a negative operand,
 * MISSING_VALUE included, throws OperandException number 15, and 0 is pushed as 0 instead of
 * -Infinity.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class FunctionLOG : Function
    {
        public FunctionLOG() : base()
        {
            Value = "LOG";
            MinNbArguments = 1;
            MaxNbArguments = 1;
        }

        public override void Execute(ParserStack parserStack)
        {
            double operand = parserStack.GetDoubleOperand();
            if (operand < 0)
            {
                throw new OperandException("\"" + operand.ToString() + "\"") { ErrorNo = 15 };
            }
            double operand2 = Math.Log(operand, 10);

            parserStack.SetDoubleOperand((Double.IsInfinity(operand2) ? 0 : operand2));
        }
    }
}
