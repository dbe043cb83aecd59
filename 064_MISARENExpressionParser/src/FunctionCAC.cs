/*
 * CAC pops one question and pushes 1 when the choices answered on its current row form one
 * unbroken run of choice positions, otherwise 0. Answers are mapped to 1-based positions and
 * collected in a SortedSet, which orders them and drops duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MISAREN.ExpressionParser
{
    public class FunctionCAC : Function
    {
        public FunctionCAC() : base()
        {
            Value = "CAC";
            MinNbArguments = 1;
            MaxNbArguments = Maximum_Arguments;
        }

        public override void Execute(ParserStack parserStack)
        {
            IQuestionnaireVariable theQuestion = parserStack.GetQuestionOperand();
            String questionName = theQuestion.GetName();
            IRespondent respondent = parserStack.Respondent;
            int row = respondent.GetCurrentRow(questionName);

            SortedSet<int> set = new SortedSet<int>();
            var value = "";
            int indexChoice;
            // Answer slots start at 1; an answer matching no choice code maps to -1 and is
            // ignored.
            for (int i = 1; i < theQuestion.GetMaxAnswerCount(); i++)
            {
                value = respondent.GetAnswer(questionName, row, i);
                indexChoice = this.GetChoiceIndexOfMention(theQuestion, value);
                if (indexChoice >= 0)
                {
                    set.Add(indexChoice);
                }
            }

            double result = 1;
            int prev = 0;
            for (int i = 0; i < set.Count; i++)
            {
                int currentEntry = (int)set.ElementAt(i);
                // prev is 0 only before the first entry, so the first position is never compared.
                // Positions {2,3,4} keep 1, {1,3} gives 0, and no matched answers leaves 1.
                if (prev > 0 && (Math.Abs(currentEntry - prev) > 1))
                {
                    result = 0;
                    break;
                }
                prev = currentEntry;
            }

            parserStack.SetDoubleOperand(result);
        }

        /// <summary>
        /// Returns the 1-based position of the first choice whose code equals mention exactly, or
        /// -1.
        /// </summary>
        private int GetChoiceIndexOfMention(IQuestionnaireVariable question, String mention)
        {
            int i = -1;
            for (int index = 0; index < question.GetChoiceCount(); index++)
            {
                if (question.GetChoiceCode(index) == mention)
                {
                    i = index + 1;
                    break;
                }
            }
            return i;
        }
    }
}
