/*
 * Base for the functions handed to MatrixCalculation: InitializeCalculation seeds a running value
 * and Calculate folds in one row's answer; both default to 0.
 */
namespace MISAREN.ExpressionParser
{
    public class MatrixFunction : Function
    {
        public virtual void Calculate(ref double calculation, ref double answer, int row)
        {
            calculation = 0;
        }

        public virtual void InitializeCalculation(ref double calculation)
        {
            calculation = 0;
        }
    }
}
