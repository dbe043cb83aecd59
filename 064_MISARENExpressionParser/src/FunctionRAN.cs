/*
 * RAN pops the upper then the lower bound and pushes a pseudo-random number between them,
 * advancing the seed kept on the stack; equal or reversed bounds give MISSING_VALUE.
 */
namespace MISAREN.ExpressionParser
{
    public class FunctionRAN : Function
    {
        public FunctionRAN() : base()
        {
            this.Value = "";
            this.MinNbArguments = 2;
            this.MaxNbArguments = 2;
        }

        public override void Execute(ParserStack parserStack)
        {
            double res;
            double dblHighRange = parserStack.GetDoubleOperand();
            double dblLowRange = parserStack.GetDoubleOperand();

            if (dblLowRange == Constants.MISSING_VALUE || dblHighRange == Constants.MISSING_VALUE || dblHighRange <= dblLowRange)
            {
                res = Constants.MISSING_VALUE;
            }
            else
            {
                // Seed 0 restarts at 17. With bounds 0 and 10: 17 * 3643 = 61931, below 333331, so
                // the result is 61931 / 333331 * 10, about 1.858, and 61931 becomes the next seed.
                // Once advanced, the seed stays below 333331, so the product fits in an int and
                // the result stays below the upper bound.
                int iSeed = parserStack.Seed;
                if (iSeed == 0)
                {
                    iSeed = 17;
                }
                iSeed *= 3643;
                iSeed %= 333331;
                parserStack.Seed = iSeed;
                double dblNumber = iSeed;
                res = dblLowRange + (dblNumber / 333331) * (dblHighRange - dblLowRange);
            }

            parserStack.SetDoubleOperand(res);   
        }
    }
}
