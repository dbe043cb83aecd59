/*
 * YEA pops a day count since 31 December 1979 and pushes its four-digit year, through YearMonthDay
 * choice 1.
 */
namespace MISAREN.ExpressionParser
{
    public class FunctionYEA : Function
    {
        public FunctionYEA() : base()
        {
            Value = "YEA";
            MinNbArguments = 1;
            MaxNbArguments = 1;
        }

        public override void Execute(ParserStack parserStack)
        {
            YearMonthDay(parserStack, 1);
        }
    }
}
