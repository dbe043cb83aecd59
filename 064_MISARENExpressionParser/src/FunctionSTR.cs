/*
 * STR pops a quota cell number and pushes 1 when the respondent belongs to that cell, 0 when not.
 * As with QTA, no Quota attached gives 0, and a missing or below-1 cell gives MISSING_VALUE; 2.9
 * checks cell 2.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class FunctionSTR : Function
    {
         public FunctionSTR() : base()
        {
            this.Value = "STR";
            this.MinNbArguments = 1;
            this.MaxNbArguments = 1;
        }

        public override void Execute(ParserStack parserStack)
        {
            double dblResult = 0;
            double dblCell = parserStack.GetDoubleOperand();

            if (parserStack.Quota != null)
            {
                if (dblCell == Constants.MISSING_VALUE || dblCell < 1)
                {
                    dblResult = Constants.MISSING_VALUE;
                }
                else
                {
                    int iCell = (int)Math.Truncate(dblCell);

                    if (parserStack.Respondent.BelongToQuotaCell(iCell))
                    {
                        dblResult = 1;
                    }
                }
            }

            parserStack.SetDoubleOperand(dblResult);
        }
    }
}
