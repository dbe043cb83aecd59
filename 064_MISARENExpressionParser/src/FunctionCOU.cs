/*
 * Matrix hooks for COU: the calculation starts at 0 and becomes 1 once any row's answer equals 1,
 * so it flags presence rather than counting; answers 1, 0, 1 give 1.
 */
namespace MISAREN.ExpressionParser
{
    public class FunctionCOU : MatrixFunction
    {
        public FunctionCOU() : base()
        {
            Value = "COU";
            MinNbArguments = 1;
            MaxNbArguments = 1;
        }

        public override void Execute(ParserStack parserStack)
        {
            parserStack.MatrixCalculation(this);
        }

        public override void Calculate(ref double calculation, ref double answer, int row)
        {
            if (answer == 1.0)
            {
                calculation = 1;
            }
        }
        public override void InitializeCalculation(ref double calculation)
        {
            calculation = 0;
        }
    }
}
