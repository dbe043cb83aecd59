using System;

namespace MISAREN.ExpressionParser
{
    public class FunctionMQM : Function
    {
        public FunctionMQM() : base()
        {
            Value = "MQM";
            MinNbArguments = 3;
            MaxNbArguments = 3;
        }

        /// <summary>
        /// Copies the source answer at its current row to the given destination row; returns 1 only
        /// if the copied text is not empty.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            int iLineDest = (int)Math.Truncate(parserStack.GetDoubleOperand());
            String questionDestName = parserStack.GetQuestionOperand().GetName();
            String questionSrcName = parserStack.GetQuestionOperand().GetName();

            int iLineSrc = parserStack.Respondent.GetCurrentRow(questionSrcName);

            string result = parserStack.Respondent.GetAnswer(questionSrcName, iLineSrc);

            parserStack.Respondent.SetAnswer(questionDestName, iLineDest, result);

            if (result.Length > 0)
            {
                parserStack.SetDoubleOperand(1);
            }
            else
            {
                parserStack.SetDoubleOperand(0);
            }
        }
    }
}
