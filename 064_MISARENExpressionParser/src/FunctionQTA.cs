/*
 * QTA pops a quota cell number and pushes GetQuota for it, truncating 2.9 to cell 2. A missing or
 * below-1 cell gives MISSING_VALUE, and with no Quota attached the result is 0 whatever the cell.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class FunctionQTA : Function
    {
        public FunctionQTA() : base()
        {
            Value = "QTA";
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
                    res = parserStack.Quota.GetQuota(iCell);
                }
            }
            parserStack.SetDoubleOperand(res);
        }
    }
}
