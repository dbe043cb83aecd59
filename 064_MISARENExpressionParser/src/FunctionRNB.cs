/*
 * RNB takes a row value followed by one or more questions, makes that row the current row of every
 * question, and pushes the row. The row sits below the questions, so a stack copy is popped to
 * read it before the real questions are consumed.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class FunctionRNB : MatrixFunction
    {
        public FunctionRNB() : base()
        {
            Value = "RNB";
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

            // Get the row
            int row = (int)Math.Truncate(workingStack.GetDoubleOperand());

            // Move the line of all the questions. Will be pop in the reverse order
            for (int i = 1; i < NbArguments; i++)
            {
                IQuestionnaireVariable theQuestion = parserStack.GetQuestionOperand();
                // A row of 0 or below leaves current rows untouched but is still pushed, e.g. 3.7
                // sets row 3 and -1 changes nothing.
                if ((row > 0) && (row != Constants.MISSING_VALUE))
                {
                    parserStack.Respondent.SetCurrentRow(theQuestion.GetName(), row);
                }
            }

            parserStack.GetDoubleOperand();
            parserStack.SetDoubleOperand(row);
        }
    }
}
