/*
 * CLR pops NbArguments questions, blanks their answers and pushes 1 as its result.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class FunctionCLR : Function
    {
        protected bool UseCode { get; set; }
        public FunctionCLR() : base()
        {
            Value = "CLR";
            MinNbArguments = 1;
            MaxNbArguments = Maximum_Arguments;
            UseCode = false;
        }

        public override void Execute(ParserStack parserStack)
        {
            for (int i = 1; i <= NbArguments; i++)
            {
                IQuestionnaireVariable theQuestion = parserStack.GetQuestionOperand();
                String questionName = theQuestion.GetName();
                String result = "";
                // null is passed where NBL passes itself; only lines up to this count are cleared,
                // each from answer slot 1 through GetMaxAnswerCount.
                int maxLoop = parserStack.GetNbLinesWithAnswer(null, questionName);
                for (int j = 1; j <= maxLoop; j++)
                {
                    for (int k = 1; k <= theQuestion.GetMaxAnswerCount(); k++)
                    {
                        parserStack.Respondent.SetAnswer(questionName, j, k, result);
                    }
                }
            }
            parserStack.SetDoubleOperand(1);
        }
    }
}
