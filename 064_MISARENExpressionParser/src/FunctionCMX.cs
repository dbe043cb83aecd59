/*
 * Matrix hooks for CMX: the maximum over the rows, starting from -9.999998E+6, the negative of
 * INITIAL_VALUE; MISSING_VALUE lies below that start, so a missing answer never raises the result.
 * Answers 4, 2, 7 give 7.
 */
namespace MISAREN.ExpressionParser
{
    public class FunctionCMX : MatrixFunction
    {
         public FunctionCMX(): base()
        {
            Value = "CMX";
            MinNbArguments = 1;
            MaxNbArguments = 1;
            SkipMissingValueInCalculation = true;
        }

        public override void Execute(ParserStack parserStack)
        {
            parserStack.MatrixCalculation(this);
        }

        public override void Calculate(ref double calculation, ref double answer, int row)
        {
            if (answer > calculation)
            {
                calculation = answer;
            }
        }

        public override void InitializeCalculation(ref double calculation)
        {
            calculation = -9.999998E+6;
        }
    }
}
