/*
 * NBL pops one question and pushes GetNbLinesWithAnswer for it, passing itself where CLR passes
 * null.
 */
namespace MISAREN.ExpressionParser
{
    public class FunctionNBL : MatrixFunction
    {
        public FunctionNBL() : base()
        {
            Value = "NBL";
            MinNbArguments = 1;
            MaxNbArguments = 1;
        }

        public override void Execute(ParserStack parserStack)
        {
            IQuestionnaireVariable theQuestion = parserStack.GetQuestionOperand();
            parserStack.SetDoubleOperand(parserStack.GetNbLinesWithAnswer(this, theQuestion.GetName()));
        }
    }
}
