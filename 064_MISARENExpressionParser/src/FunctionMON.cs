/*
 * MON pops a day count since 31 December 1979 and pushes its month, 1 to 12, through YearMonthDay
 * choice 2.
 */
namespace MISAREN.ExpressionParser
{
    public class FunctionMON : Function
    {
        public FunctionMON() : base()
        {
            Value = "MON";
            MinNbArguments = 1;
            MaxNbArguments = 1;
        }

        public override void Execute(ParserStack parserStack)
        {
            YearMonthDay(parserStack, 2);
        }
    }
}
