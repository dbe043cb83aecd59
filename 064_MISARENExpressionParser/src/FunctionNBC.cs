/*
 * NBC pops one question and pushes how many choices it defines.
 */
namespace MISAREN.ExpressionParser
{
    public class FunctionNBC : Function
    {

        public FunctionNBC() : base()
        {
            Value = "NBC";
            MinNbArguments = 1;
            MaxNbArguments = 1;
        }

        public override void Execute(ParserStack parserStack)
        {
            int iNbChoices = parserStack.GetQuestionOperand().GetChoiceCount();
            parserStack.SetDoubleOperand(iNbChoices);
        }
    }
}
