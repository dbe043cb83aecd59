/*
 * DAY pops a day count since 31 December 1979 and pushes the day of the month, through
 * YearMonthDay choice 3.
 */
namespace MISAREN.ExpressionParser
{
    public class FunctionDAY : Function
    {
        public FunctionDAY() : base()
        {
            Value = "DAY";
            MinNbArguments = 1;
            MaxNbArguments = 1;
        }

        public override void Execute(ParserStack parserStack)
        {
            YearMonthDay(parserStack, 3);
        }
    }
}
