/*
 * QTF pops a quota cell number and pushes GetFrequency for it, truncated so 1.5 asks for cell 1.
 * MISSING_VALUE or a value below 1 gives MISSING_VALUE, and a stack with no Quota pushes 0 for any
 * cell.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class FunctionQTF : Function
    {
         public FunctionQTF() : base()
        {
            Value = "QTF";
            MinNbArguments = 1;
            MaxNbArguments = 1;
        }

        public override void Execute(ParserStack parserStack)
        {
            double res = 0;
            double dblCell = parserStack.GetDoubleOperand();

            if (parserStack.Quota != null)
            {
                if (dblCell == Constants.MISSING_VALUE || dblCell < 1)
                {
                    res = Constants.MISSING_VALUE;
                }
                else
                {
                    int iCell = (int)Math.Truncate(dblCell);
                    res = parserStack.Quota.GetFrequency(iCell);
                }
            }
            parserStack.SetDoubleOperand(res);
        }
    }
}
