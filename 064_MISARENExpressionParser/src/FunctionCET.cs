/*
 * Matrix hooks for CET: the calculation starts at 1 and drops to 0 as soon as a row's answer is
 * anything but 1, e.g. answers 1, 1, 0 give 0.
 */
namespace MISAREN.ExpressionParser
{
    public class FunctionCET : MatrixFunction
    {
        public FunctionCET() : base()
        {
            Value = "CET";
            MinNbArguments = 1;
            MaxNbArguments = 1;
        }

        public override void Execute(ParserStack parserStack)
        {
            parserStack.MatrixCalculation(this);
        }

        public override void Calculate(ref double calculation, ref double answer, int row)
        {
            if (answer != 1.0)
            {
                calculation = 0;
            }
        }

        public override void InitializeCalculation(ref double calculation)
        {
            calculation = 1;
        }
    }
}
