/*
 * SLT consumes one numeric operand, truncated to an integer, and pushes 0.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class FunctionSLT : Function
    {
        public FunctionSLT() : base()
        {
            this.Value = "SLT";
            this.MinNbArguments = 1;
            this.MaxNbArguments = 1;
        }

        public override void Execute(ParserStack parserStack)
        {
            double result = 0;
            int stratumNo = (int)Math.Truncate(parserStack.GetDoubleOperand());

            parserStack.SetDoubleOperand(result);
        }
    }
}
