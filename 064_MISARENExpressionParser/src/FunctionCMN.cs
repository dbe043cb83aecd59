/*
 * Matrix hooks for CMN: the minimum over the rows, starting at INITIAL_VALUE with each smaller
 * answer replacing it, e.g. answers 4, 2, 7 give 2. SkipMissingValueInCalculation is set, and a
 * MISSING_VALUE answer that did reach Calculate would become the minimum.
 */
namespace MISAREN.ExpressionParser
{
    public class FunctionCMN : MatrixFunction
    {
        public FunctionCMN() : base()
        {
            Value = "CMN";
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
            if (answer < calculation)
            {
                calculation = answer;
            }
        }

        public override void InitializeCalculation(ref double calculation)
        {
            calculation = Constants.INITIAL_VALUE;
        }
    }
}
