/*
 * Same clearing behavior as CLR, registered under the name CLC with UseCode set to true.
 */
namespace MISAREN.ExpressionParser
{
    public class FunctionCLC : FunctionCLR
    {
        public FunctionCLC()
            : base()
        {
            Value = "CLC";
            MinNbArguments = 1;
            MaxNbArguments = Maximum_Arguments;
            UseCode = true;
        }
    }
}
