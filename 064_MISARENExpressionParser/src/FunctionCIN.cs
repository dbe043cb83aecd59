/*
 * Matrix hooks for CIN: starting from 0, the first row whose answer is 1 records its row number,
 * and later rows leave it because calculation is no longer 0; answers 0, 1, 1 on rows 1 to 3 give
 * 2.
 */
namespace MISAREN.ExpressionParser
{
    public class FunctionCIN : MatrixFunction
    {
         public FunctionCIN(): base()
        {
            Value = "CIN";
            MinNbArguments = 1;
            MaxNbArguments = 1;
        }

        public override void Execute(ParserStack parserStack)
        {
            parserStack.MatrixCalculation(this);
        }

        public override void Calculate(ref double calculation, ref double answer, int row)
        {
            if (calculation == 0 && answer == 1.0)
            {
                calculation = row;
            }
        }

        public override void InitializeCalculation(ref double calculation)
        {
            calculation = 0;
        }
    }
}
