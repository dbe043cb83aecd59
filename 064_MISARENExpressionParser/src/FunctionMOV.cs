/*
 * MOV takes a value followed by one or more questions, writes the value as text to each question's
 * current row, and pushes the value as the result. The value sits below the questions, so a stack
 * copy is popped first to read it before the real questions are consumed.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class FunctionMOV : Function
    {
         public FunctionMOV() : base()
        {
            Value = "MOV";
            MinNbArguments = 2;
            MaxNbArguments = Maximum_Arguments;
        }

        public override void Execute(ParserStack parserStack)
        {
            ParserStack workingStack = new ParserStack();

            parserStack.FillImage(ref workingStack);

            // Pop all the questions
            for (int i = 1; i < NbArguments; i++)
            {
                IQuestionnaireVariable theQuestion = workingStack.GetQuestionOperand();
            }

            // Get the value
            double value = workingStack.GetDoubleOperand();

            // Move the value for all the questions. Will be pop in the reverse order
            for (int i = 1; i < NbArguments; i++)
            {
                var questionName = parserStack.GetQuestionOperand().GetName();
                var iLine = parserStack.Respondent.GetCurrentRow(questionName);
                // Convert.ToString uses the current culture, so 2.5 may be stored as "2,5".
                parserStack.Respondent.SetAnswer(questionName, iLine, Convert.ToString(value));
            }

            parserStack.GetDoubleOperand();
            parserStack.SetDoubleOperand(value);
        }
    }
}
