/*
 * RLM pops a method flag, a reference question, a comparison question and a multiple question, and
 * pushes the comparison line linked to the current answers, or 0. Only lines before the comparison
 * question's current row are scanned.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class FunctionRLM : Function
    {
        public FunctionRLM() : base()
        {
            Value = "RLM";
            MinNbArguments = 3;
            MaxNbArguments = Maximum_Arguments;
        }

        public override void Execute(ParserStack parserStack)
        {
            double dblMethod = parserStack.GetDoubleOperand();
            String questionRef = parserStack.GetQuestionOperand().GetName();
            String questionComp = parserStack.GetQuestionOperand().GetName();
            IQuestionnaireVariable questionVarile = parserStack.GetQuestionOperand();
            String questionName = questionVarile.GetName();
            IRespondent respondent = parserStack.Respondent;

            double currentLinkedLine = 0.0;

            int currentSequenceLine = respondent.GetCurrentRow(questionComp);
            int currentMultipleLine = respondent.GetCurrentRow(questionName);

            for (int i = 1; i < currentSequenceLine; i++)
            {
                for(int j = 1; j <= questionVarile.GetMaxAnswerCount(); j++)
                {
                    var multipleAnswer = respondent.GetAnswer(questionName, currentMultipleLine, j);
                    var ref2 = respondent.GetAnswer(questionRef, i);
                    var comp2 = respondent.GetAnswer(questionComp, i, j);

                    // A line matches when its reference answer is empty and, for some slot j, the
                    // multiple question's slot j on its current row equals the comparison answer
                    // in slot j on that line.
                    if (ref2 == "" && multipleAnswer == comp2)
                    {
                        currentLinkedLine = i;
                        break;
                    }
                }
                if (currentLinkedLine > 0.0 && dblMethod == 0.0)
                {
                    break;
                }
            }
            parserStack.SetDoubleOperand(currentLinkedLine);
        }
    }
}
