/*
 * MLB takes a cell value followed by one or more questions on the stack. It finds the choice of
 * the respondent's current question whose numeric code equals that value and writes the choice's
 * label, in the respondent's language, to each question's current row; the cell value is pushed
 * back as the result.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class FunctionMLB : Function
    {
        public FunctionMLB() : base()
        {
            Value = "MLB";
            MinNbArguments = 2;
            MaxNbArguments = Maximum_Arguments;
        }

        public override void Execute(ParserStack parserStack)
        {
            ParserStack workingStack = new ParserStack();
            // The value lies under the questions, so it is read from a copy first; the real stack
            // is popped only once the label is known.
            parserStack.FillImage(ref workingStack);

            // Pop all the questions
            for (int i = 1; i < NbArguments; i++)
            {
                IQuestionnaireVariable theQuestion = workingStack.GetQuestionOperand();
            }

            double cell = workingStack.GetDoubleOperand();

            // Get the answer correspond to the Cell Value.
            String surveyLanguageCode = parserStack.Respondent.GetLanguage();

            IQuestionnaireVariable actualVariable = parserStack.Questionnaire.GetVariable(parserStack.Respondent.GetCurrentQuestion());

            string result = "";
            if (actualVariable != null)
            {
                for (int i = 0; i < actualVariable.GetChoiceCount(); i++)
                {
                    try
                    {
                        // A code that does not convert to a number throws and is skipped; with no
                        // match, or no current question, an empty label is written.
                        if (Convert.ToDouble(actualVariable.GetChoiceCode(i)) == cell)
                        {
                            result = actualVariable.GetChoiceLabel(i, surveyLanguageCode);
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        result = "";
                    }
                }
            }

            // Move the result for all the questions. Will be pop in the reverse order
            for (int i = 1; i < NbArguments; i++)
            {
                var questionName = parserStack.GetQuestionOperand().GetName();
                var iLine = parserStack.Respondent.GetCurrentRow(questionName);
                parserStack.Respondent.SetAnswer(questionName, iLine, result);
            }

            // Drops the original value before pushing it back as the result.
            parserStack.GetDoubleOperand();
            parserStack.SetDoubleOperand(cell);
        }
    }
}
