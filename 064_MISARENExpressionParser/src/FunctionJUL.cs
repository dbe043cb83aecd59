/*
 * JUL pops day, month and year, in that order, and pushes the number of days from 31 December 1979
 * to that date, the inverse of YearMonthDay; day 1, month 1, year 80 gives 1.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class FunctionJUL : Function
    {
        public FunctionJUL() : base()
        {
            Value = "JUL";
            MinNbArguments = 3;
            MaxNbArguments = 3;
        }

        public override void Execute(ParserStack parserStack)
        {
            double operand = parserStack.GetDoubleOperand();
            double num2 = parserStack.GetDoubleOperand();
            double num3 = parserStack.GetDoubleOperand();
            double result;
            if ((operand == Constants.MISSING_VALUE) || (operand > 31.0) || (num2 == Constants.MISSING_VALUE) || (num2 > 12.0) || (num3 == Constants.MISSING_VALUE))
            {
                result = Constants.MISSING_VALUE;
            }
            else
            {
                // Short years: 0 to 4 become 2000 to 2004 and 5 to 99 become 1905 to 1999; after
                // the first step the value is at least 2000, so the second test cannot fire as
                // well.
                if (num3 < 5.0)
                {
                    num3 += 2000.0;
                }
                if (num3 < 100.0)
                {
                    num3 += 1900.0;
                }
                // Fractions are truncated; an impossible date such as day 30 of month 2, or a day
                // or month of 0 or below, makes the DateTime constructor throw and yields
                // MISSING_VALUE.
                try
                {
                    DateTime d = new DateTime((int)Math.Truncate(num3), (int)Math.Truncate(num2), (int)Math.Truncate(operand));
                    DateTime time2 = new DateTime(1979, 12, 0x1f);
                    result = d.ToOADate() - time2.ToOADate();
                }
                catch (Exception)
                {
                    result = Constants.MISSING_VALUE;
                }
            }
            parserStack.SetDoubleOperand(result);
        }
    }
}
