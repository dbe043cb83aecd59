/*
 * EXP pops one number and pushes e raised to it; it applies no MISSING_VALUE test.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class FunctionEXP : Function
    {
        public FunctionEXP() : base()
        {
            Value = "EXP";
            MinNbArguments = 1;
            MaxNbArguments = 1;
        }

        public override void Execute(ParserStack parserStack)
        {
            double operand = parserStack.GetDoubleOperand();

            parserStack.SetDoubleOperand(Math.Exp(operand));
        }
    }
}
