/*
 * LN pops one number and pushes its natural logarithm. A negative operand, MISSING_VALUE included,
 * throws OperandException number 15 for Equation to record; 0 gives -Infinity from Math.Log, which
 * is pushed as 0.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class FunctionLN : Function
    {
        public FunctionLN() : base()
        {
            Value = "LN";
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
            double operand2 = Math.Log(operand);

            parserStack.SetDoubleOperand((Double.IsInfinity(operand2) ? 0 : operand2));
        }
    }
}
