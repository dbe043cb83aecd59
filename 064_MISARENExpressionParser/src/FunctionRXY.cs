/*
 * RXY reads its two operands twice: a stack copy yields the column, then the real operands are
 * popped with ReadCurrentLine off and MatrixLine set to that column, and the first of them is
 * pushed as the result.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class FunctionRXY : MatrixFunction
    {
        public FunctionRXY() : base()
        {
            Value = "RXY";
            MinNbArguments = 2;
            MaxNbArguments = 2;
        }

        public override void Execute(ParserStack parserStack)
        {
            ParserStack aStack = new ParserStack();

            parserStack.FillImage(ref aStack);

            double row;
            row = aStack.GetDoubleOperand();
            int column = (int)Math.Truncate(aStack.GetDoubleOperand());

            parserStack.ReadCurrentLine = false;
            parserStack.MatrixLine = column;

            row = parserStack.GetDoubleOperand();
            column = (int)Math.Truncate(parserStack.GetDoubleOperand());

            parserStack.SetDoubleOperand(row);

            // Restores line reading for later operands; MatrixLine keeps the column.
            parserStack.ReadCurrentLine = true;
        }
    }
}
