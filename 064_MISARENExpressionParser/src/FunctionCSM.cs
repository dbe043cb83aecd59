/*
 * Matrix hooks for CSM: a running total from 0 with each row's answer added, e.g. answers 2, 3 and
 * 5 give 10.
 */
namespace MISAREN.ExpressionParser
{
    public class FunctionCSM : MatrixFunction
    {
        public FunctionCSM() : base()
        {
            Value = "CSM";
            MinNbArguments = 1;
            MaxNbArguments = 1;
        }

        public override void Execute(ParserStack parserStack)
        {
            parserStack.MatrixCalculation(this);
        }

        public override void Calculate(ref double calculation, ref double answer, int row)
        {
            calculation = calculation + answer;
        }

        public override void InitializeCalculation(ref double calculation)
        {
            calculation = 0;
        }
    }
}
