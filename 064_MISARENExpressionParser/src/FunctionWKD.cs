/*
 * WKD pushes the weekday of a day count since 31 December 1979, Sunday as 1 through Saturday as 7,
 * through YearMonthDay choice 4.
 */
namespace MISAREN.ExpressionParser
{
    public class FunctionWKD : Function
    {
        public FunctionWKD() : base()
        {
            Value = "WKD";
            MinNbArguments = 1;
            MaxNbArguments = 1;
        }

        public override void Execute(ParserStack parserStack)
        {
            YearMonthDay(parserStack, 4);
        }
    }
}
