/*
 * ROW pops one question and pushes the respondent's current row for it.
 */
namespace MISAREN.ExpressionParser
{
    public class FunctionROW : MatrixFunction
    {
        public FunctionROW() : base()
        {
           Value = "ROW";
            MinNbArguments = 1;
            MaxNbArguments = 1;
        }

        public override void Execute(ParserStack parserStack)
        {
            IQuestionnaireVariable questionVariable = parserStack.GetQuestionOperand();
            int iLine = parserStack.Respondent.GetCurrentRow(questionVariable.GetName());
            parserStack.SetDoubleOperand(iLine);
        }
    }
}
