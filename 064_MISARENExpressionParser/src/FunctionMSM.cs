/*
 * MSM copies one answer between questions at given lines: it pops destination line, destination
 * question, source line and source question, writes the source answer to the destination, and
 * always pushes 1.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class FunctionMSM : Function
    {
        public FunctionMSM() : base()
        {
            Value = "MSM";
            MinNbArguments = 4;
            MaxNbArguments = 4;
        }

        public override void Execute(ParserStack parserStack)
        {
            int iLineDest = (int)Math.Truncate(parserStack.GetDoubleOperand());
            String questionDestName = parserStack.GetQuestionOperand().GetName();
            int iLineSrc = (int)Math.Truncate(parserStack.GetDoubleOperand());
            String questionSrcName = parserStack.GetQuestionOperand().GetName();

            if (iLineDest <= 0)
            {
                iLineDest = parserStack.Respondent.GetCurrentRow(questionDestName);
            }
            if (iLineSrc <= 0)
            {
                iLineSrc = parserStack.Respondent.GetCurrentRow(questionSrcName);
            }

            string result = parserStack.Respondent.GetAnswer(questionSrcName, iLineSrc);
            parserStack.Respondent.SetAnswer(questionDestName, iLineDest, result);

            parserStack.SetDoubleOperand(1);
        }
    }
}
