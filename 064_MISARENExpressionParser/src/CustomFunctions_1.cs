/*
 * Implements expression functions that each pop their arguments from a ParserStack and push one
 * numeric result back onto it. The code pops arguments last-first, so most Execute methods rebuild
 * argument order in an array or in variables named by position. Several functions read or write
 * respondent answers through parserStack.Respondent, choosing the row from the question's current
 * row or from parserStack.MatrixLine. Many numeric functions pass the value -9999999 through as a
 * marker that replaces the whole result. The STR functions share one answer-scanning loop and
 * differ only in the test applied to each answer.
 */
using System;
using System.Collections.Generic;

namespace MISAREN.ExpressionParser
{
    /// <summary>
    /// Merge question
    /// </summary>
    public class FunctionMST : Function
    {
        /// <summary>
        /// Registers the MST token; it needs at least one source question and one target question.
        /// </summary>
        public FunctionMST()
        {
            Value = "MST";
            MinNbArguments = 2;
            MaxNbArguments = Maximum_Arguments;
        }

        /// <summary>
        /// Takes the text answer of one question and writes it into every other question argument.
        /// It returns 1 when that text is non-empty and 0 otherwise.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            ParserStack tempStack = new ParserStack();
            IQuestionnaireVariable questionOperand = null;

            string tempText = "";

            // The source question is found through tempStack. The later pops of the targets then
            // come from parserStack itself.
            parserStack.FillImage(ref tempStack);

            // After NbArguments pops, questionOperand holds the deepest of the argument questions,
            // which is the one whose answer gets copied.
            for (int i = 1; i <= NbArguments; ++i)
            {
                questionOperand = tempStack.GetQuestionOperand();
            }

            //get value
            string variableName1 = questionOperand.GetName();
            int currentRow1 = parserStack.Respondent.GetCurrentRow(variableName1);

            // Questions with choices are read through GetAnswerForPiping at index 0. Others are
            // read with the plain GetAnswer overload.
            if (questionOperand.GetChoiceCount() > 0)
                tempText = parserStack.Respondent.GetAnswerForPiping(variableName1, 0, currentRow1);
            else
                tempText = parserStack.Respondent.GetAnswer(variableName1, currentRow1);

            // This loop runs NbArguments - 1 times and pops that many question operands. Each one
            // is written at its own current row.
            for (int i = 1; i < NbArguments; ++i)
            {
                string variableName2 = parserStack.GetQuestionOperand().GetName();
                int currentRow2 = parserStack.Respondent.GetCurrentRow(variableName2);
                parserStack.Respondent.SetAnswer(variableName2, currentRow2, tempText);
            }

            // Consumes one further operand from the stack without using its value.
            parserStack.GetDoubleOperand();

            //return
            if (tempText.Length > 0)
                parserStack.SetDoubleOperand(1);
            else
                parserStack.SetDoubleOperand(0);
        }
    }

    /// <summary>
    /// Merge question
    /// </summary>
    public class FunctionMVC : Function
    {
        /// <summary>
        /// Registers the MVC token; it takes a source question followed by one or more target
        /// questions.
        /// </summary>
        public FunctionMVC()
        {
            Value = "MVC";
            MinNbArguments = 2;
            MaxNbArguments = Maximum_Arguments;
        }

        /// <summary>
        /// Copies a multi-answer question slot by slot into each target question. The returned flag
        /// reflects only the last value read.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            ParserStack tempStack = new ParserStack();
            IQuestionnaireVariable questionOperand = null;

            string tempText = "";

            parserStack.FillImage(ref tempStack);

            // As in MST, the pops on tempStack leave the deepest argument question in
            // questionOperand, and that question is the source.
            for (int i = 1; i <= NbArguments; ++i)
            {
                questionOperand = tempStack.GetQuestionOperand();
            }

            //get value
            string variableName1 = questionOperand.GetName();
            int row1 = parserStack.Respondent.GetCurrentRow(variableName1);
            // The source's maximum answer count limits how many slots are copied, and each
            // target's own maximum can stop the copy earlier.
            int limAnswer = questionOperand.GetMaxAnswerCount();

            for (int i = 1; i < NbArguments; ++i)
            {
                IQuestionnaireVariable q = parserStack.GetQuestionOperand();
                string variableName2 = q.GetName();
                int row2 = parserStack.Respondent.GetCurrentRow(variableName2);

                // The value is read before the bound check, so the slot that breaks the loop still
                // sets tempText. Example: source max 3, target max 2. Slots 1 and 2 are written,
                // and slot 3 is read but not written.
                for (int j = 1; j <= limAnswer; ++j)
                {
                    tempText = parserStack.Respondent.GetAnswer(variableName1, row1, j);
                    if (j > q.GetMaxAnswerCount())
                        break;
                    parserStack.Respondent.SetAnswer(variableName2, row2, j, tempText);
                }
            }

            // Consumes one further operand from the stack before the flag is pushed.
            parserStack.GetDoubleOperand();

            //return
            if (tempText.Length > 0)
                parserStack.SetDoubleOperand(1);
            else
                parserStack.SetDoubleOperand(0);
        }
    }

    /// <summary>
    /// Ancestor class of STR* string search functions.
    /// </summary>
    public class FunctionSTR_Ancestor : Function
    {
        /// <summary>
        /// Sets no Value or argument counts; subclasses supply them and override ExecuteInternal.
        /// </summary>
        public FunctionSTR_Ancestor()
        {
        }

        /// <summary>
        /// Pops the search text (the last argument) and then the question. It pushes 1 as soon as
        /// any non-blank answer slot passes ExecuteInternal, and 0 otherwise.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            //get passed parameters.
            string text1 = parserStack.GetStringOperand();
            // The search text may arrive with its surrounding double quotes still on, so they are
            // removed before comparing.
            text1 = StripQuotes(text1);

            IQuestionnaireVariable q = parserStack.GetQuestionOperand();

            string text2 = q.GetName();
            IRespondent r = parserStack.Respondent;
            int row = r.GetCurrentRow(text2);
            // For categorical questions, each stored code is turned into its choice label in the
            // respondent's language before the test.
            bool isCategorical = q.GetChoiceCount() > 0;
            int maxAnswerCount = q.GetMaxAnswerCount();
            int result = 0;

            for (int i = 1; i <= maxAnswerCount; ++i)
            {
                string ans = r.GetAnswer(text2, row, i);

                // Blank or whitespace-only slots are skipped, so they can never match, not even an
                // empty search text.
                if (ans.Trim() == "") continue;

                if (isCategorical)
                {
                    int nChoice = q.GetChoiceCount(); //number of choices.
                    for (int j = 0; j < nChoice; ++j)
                    {
                        // If no choice code equals the answer, the raw answer is kept and still
                        // uppercased below.
                        if (q.GetChoiceCode(j) == ans)
                        {
                            ans = q.GetChoiceLabel(j, r.GetLanguage());
                            break;
                        }
                    }

                    // Only the answer side is uppercased. The search text keeps its case, so a
                    // categorical search must already be in upper case to match letters.
                    ans = ans.ToUpper();
                }

                if (ExecuteInternal(text1, ans))
                {
                    result = 1;
                    break;
                }
            }

            parserStack.SetDoubleOperand(result);
        }

        /// <summary>
        /// The base test always fails, so the base class alone always pushes 0.
        /// </summary>
        protected virtual bool ExecuteInternal(string text1, string text2)
        {
            return false;
        }

        /// <summary>
        /// Removes one leading and one trailing double quote, and only when both are present. For
        /// example, "abc" inside quotes becomes abc. A lone quote character (length 1) is returned
        /// unchanged.
        /// </summary>
        private string StripQuotes(string text)
        {
            string result = text;

            if (text.Length >= 2 && text[0] == '\"' && text[text.Length - 1] == '\"')
            {
                result = text.Substring(1, text.Length - 2);
            }

            return result;
        }
    }

    /// <summary>
    /// STRCTN
    /// </summary>
    public class FunctionSTRCTN : FunctionSTR_Ancestor
    {
        public FunctionSTRCTN()
        {
            Value = "STRCTN"; // Contains 

            MinNbArguments = 2;
            MaxNbArguments = 2;
        }

        /// <summary>
        /// Uses string.Contains, which is an ordinal, case-sensitive substring test. An empty
        /// search text therefore matches any non-blank answer.
        /// </summary>
        protected override bool ExecuteInternal(string text1, string text2)
        {
            return text2.Contains(text1);
        }
    }

    /// <summary>
    /// STREQ
    /// </summary>
    public class FunctionSTREQ : FunctionSTR_Ancestor
    {
        public FunctionSTREQ()
        {
            Value = "STREQ";

            MinNbArguments = 2;
            MaxNbArguments = 2;
        }
        protected override bool ExecuteInternal(string text1, string text2)
        {
            // Surrounding whitespace is ignored on both sides; the rest must match exactly,
            // including case.
            return text1.Trim() == text2.Trim();
        }
    }

    /// <summary>
    /// STRSW
    /// </summary>
    public class FunctionSTRSW : FunctionSTR_Ancestor
    {
        public FunctionSTRSW()
        {
            Value = "STRSW";

            MinNbArguments = 2;
            MaxNbArguments = 2;
        }

        /// <summary>
        /// string.StartsWith(string) without a comparison argument uses the current culture's
        /// rules.
        /// </summary>
        protected override bool ExecuteInternal(string text1, string text2)
        {
            return text2.StartsWith(text1);
        }
    }

    /// <summary>
    /// CMP
    /// </summary>
    public class FunctionCMP : Function
    {
        public FunctionCMP()
        {
            Value = "CMP";

            MinNbArguments = 5;
            MaxNbArguments = 5;
        }

        /// <summary>
        /// Compares the first two arguments and returns the third, fourth or fifth argument for
        /// less, equal or greater. Example: CMP(3, 5, a, b, c) gives a, because 3 &lt; 5.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            double result = 0;
            // Pops run in reverse, so the top of the stack is the fifth argument.
            double operand_5 = parserStack.GetDoubleOperand();
            double operand_4 = parserStack.GetDoubleOperand();
            double operand_3 = parserStack.GetDoubleOperand();
            double operand_2 = parserStack.GetDoubleOperand();
            double operand_1 = parserStack.GetDoubleOperand();

            // If either compared value is the -9999999 marker, the result is that marker and the
            // three branch values are ignored.
            if (operand_1 == -9999999d || operand_2 == -9999999d)
                result = -9999999d;
            else if (operand_1 > operand_2)
                result = operand_5;
            else if (operand_1 == operand_2)
                result = operand_4;
            else
                result = operand_3;

            parserStack.SetDoubleOperand(result);
        }
    }

    /// <summary>
    /// CMR
    /// </summary>
    public class FunctionCMR : Function
    {
        public FunctionCMR()
        {
            Value = "CMR";

            MinNbArguments = 2;
            MaxNbArguments = Maximum_Arguments;
        }

        /// <summary>
        /// Counts the codes held by the first question that are also part of the answer of every
        /// other question argument, all on parserStack.MatrixLine.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            int result = 0;
            // The finally block pushes result even when an exception escapes, so the stack still
            // gets a value (0 if the count was not reached) while the exception propagates.
            try
            {
                List<string> initialAnswers = new List<string>();
                IQuestionnaireVariable q = parserStack.GetQuestionOperand();
                string variableName = q.GetName();

                string singleAnswer;
                // For questions allowed to skip code validation, candidates come from the stored
                // answers. Otherwise every declared choice code is tried. Either way, a code is
                // kept only if TestCodeIsPartOfAnswer accepts it.
                if (q.CanSkipCodeValidation())
                {
                    int nResult = parserStack.Respondent.GetAnswerCount(variableName, parserStack.MatrixLine);
                    for (int i = 1; i <= nResult; i++)
                    {
                        singleAnswer = parserStack.Respondent.GetAnswer(variableName, parserStack.MatrixLine, i);
                        //we test it for all the valid conditions for this variable.
                        //to be sure that we don't test things such as "XX5" because of piping.
                        if (parserStack.Respondent.TestCodeIsPartOfAnswer(variableName, parserStack.MatrixLine, singleAnswer))
                            //we add it.
                            initialAnswers.Add(singleAnswer);
                    }
                }
                else
                {
                    int choiceCount = q.GetChoiceCount();
                    for (int i = 0; i < choiceCount; i++)
                    {
                        singleAnswer = q.GetChoiceCode(i);
                        //we test it for all the valid conditions for this variable.
                        if (parserStack.Respondent.TestCodeIsPartOfAnswer(variableName, parserStack.MatrixLine, singleAnswer))
                            //we add it.
                            initialAnswers.Add(singleAnswer);
                    }
                }

                //now, for each of the other questions to test against, 
                for (int i = 2; i <= NbArguments; i++)
                {
                    //for each of the remaining arguments, we will repeat the process.
                    q = parserStack.GetQuestionOperand();

                    // Removing an item shifts the rest left, so j is stepped back and the length
                    // shrunk to check the item now at j. Example: list [1,2,3] where 2 fails gives
                    // [1,3], and 3 is still tested.
                    int listLength = initialAnswers.Count;
                    for (int j = 0; j < listLength; j++)
                    {
                        string answer = initialAnswers[j];
                        if (!parserStack.Respondent.TestCodeIsPartOfAnswer(q.GetName(), parserStack.MatrixLine, answer))
                        {
                            initialAnswers.RemoveAt(j);
                            --j;
                            --listLength;
                        }
                    }
                }
                // Example: the first question holds 1,2,3, the second holds 2,3, and the third
                // holds 3. The result is 1.
                result = initialAnswers.Count;
            }
            finally
            {
                parserStack.SetDoubleOperand(result);
            }
        }
    }

    /// <summary>
    /// SI
    /// </summary>
    public class FunctionSI : Function
    {
        public FunctionSI()
        {
            Value = "SI";

            MinNbArguments = 2;
            MaxNbArguments = 3;
        }

        /// <summary>
        /// Returns the second argument when the first argument equals exactly 1. Otherwise it
        /// returns the third argument, or the -9999999 marker when only two arguments are given.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            double result = -9999999d;

            // With three arguments the top of the stack is the fallback value, so it must be
            // popped before the value returned on success.
            if (NbArguments == 3)
                result = parserStack.GetDoubleOperand();

            double test = parserStack.GetDoubleOperand();

            // This pops the condition, which is the first argument. Any value other than 1,
            // including 2 or 0.5, selects the fallback.
            if (parserStack.GetDoubleOperand() == 1)
                parserStack.SetDoubleOperand(test);
            else
                parserStack.SetDoubleOperand(result);
        }
    }

    /// <summary>
    /// MEQ
    /// </summary>
    public class FunctionMEQ : Function
    {
        public FunctionMEQ()
        {
            Value = "MEQ";

            MinNbArguments = 3;
            MaxNbArguments = 3;
        }

        /// <summary>
        /// Pushes 1 when the answer slot picked by the second argument holds exactly the string
        /// given as the third argument.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            string result = parserStack.GetStringOperand();
            double index = parserStack.GetDoubleOperand();
            string text1 = parserStack.GetQuestionOperand().GetName();
            int row = parserStack.Respondent.GetCurrentRow(text1);

            // The index is truncated toward zero, so 2.9 reads slot 2. The string is compared as
            // popped, without trimming or quote stripping.
            if (parserStack.Respondent.GetAnswer(text1, row, (int)Math.Truncate(index)) == result)
                parserStack.SetDoubleOperand(1);
            else
                parserStack.SetDoubleOperand(0);
        }
    }

    /// <summary>
    /// MNB
    /// </summary>
    public class FunctionMNB : Function
    {
        public FunctionMNB()
        {
            Value = "MNB";

            MinNbArguments = 2;
            MaxNbArguments = 3;
        }

        /// <summary>
        /// Pops a string and then a question. It returns the 1-based number of the first answer
        /// slot, at the current row, that equals the string, or 0 when none does.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            string result = parserStack.GetStringOperand();

            IQuestionnaireVariable q = parserStack.GetQuestionOperand();
            string text1 = q.GetName();
            int row = parserStack.Respondent.GetCurrentRow(text1);
            int index = 0;

            for (int i = 1; i <= q.GetMaxAnswerCount(); ++i)
            {
                if (parserStack.Respondent.GetAnswer(text1, row, i) == result)
                {
                    index = i;
                    break;
                }
            }

            parserStack.SetDoubleOperand(index);
        }
    }

    /// <summary>
    /// NBR
    /// </summary>
    public class FunctionNBR : Function
    {
        public FunctionNBR()
        {
            Value = "NBR";
            MinNbArguments = 1;
            MaxNbArguments = Maximum_Arguments;
        }

        /// <summary>
        /// Counts the distinct codes found across all question arguments. A code held by several
        /// questions is counted once.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            int result = 0;
            // j collects the codes already counted, and each new code is checked against it, so
            // result always equals j.Count.
            List<string> j = new List<string>();
            try
            {
                string variableName, singleAnswer;
                for (int i = 1; i <= NbArguments; i++)
                {
                    //got to all questions and add their count.
                    IQuestionnaireVariable q = parserStack.GetQuestionOperand();
                    variableName = q.GetName();

                    // Sets parserStack.MatrixLine before reading each question; the value stays
                    // set after this function returns. For looping questions it changes only when
                    // ReadCurrentLine is set and the current row is within the row count.
                    // Otherwise the previous MatrixLine is kept.
                    if (q.GetLoopingEnabled())
                    {
                        // The current row is looked up twice here, once for the bound check and
                        // once for the assignment.
                        if (parserStack.ReadCurrentLine && (parserStack.Respondent.GetCurrentRow(variableName) <= parserStack.Respondent.GetRowCount(variableName)))
                            //we use the specific matrix line.
                            parserStack.MatrixLine = parserStack.Respondent.GetCurrentRow(variableName);
                    }
                    else
                        //we just take the first one because there are no matrix lines.
                        parserStack.MatrixLine = 1;

                    // The same two sources of candidate codes as in CMR: stored answers when
                    // validation can be skipped, declared choices otherwise.
                    if (q.CanSkipCodeValidation())
                    {
                        //we don't test against the possible values for the question.
                        int nResult = parserStack.Respondent.GetAnswerCount(variableName, parserStack.MatrixLine);
                        for (int k = 1; k <= nResult; ++k)
                        {
                            singleAnswer = parserStack.Respondent.GetAnswer(variableName, parserStack.MatrixLine, k);
                            //we test it for all the valid conditions for this variable.
                            //to be sure that we don't test things such as "XX5" because of piping.
                            if (parserStack.Respondent.TestCodeIsPartOfAnswer(variableName, parserStack.MatrixLine, singleAnswer) && !j.Contains(singleAnswer))
                            {
                                //we add it.
                                j.Add(singleAnswer);
                                result++;
                            }
                        }
                    }
                    else
                    {
                        int choiceCount = q.GetChoiceCount();
                        for (int k = 0; k < choiceCount; ++k)
                        {
                            //go through all the choices for this variable.
                            singleAnswer = q.GetChoiceCode(k);
                            //test that it's part of the answer and add it to the count.
                            if (parserStack.Respondent.TestCodeIsPartOfAnswer(variableName, parserStack.MatrixLine, singleAnswer) && !j.Contains(singleAnswer))
                            {
                                j.Add(singleAnswer);
                                result++;
                            }
                        }
                    }
                }
            }
            finally
            {
                // Pushes the count even if an exception escapes the loop, leaving the partial
                // count on the stack.
                parserStack.SetDoubleOperand(result);
            }
        }
    }

    /// <summary>
    /// RNK
    /// </summary>
    public class FunctionRNK : Function
    {
        public FunctionRNK()
        {
            Value = "RNK";
            MinNbArguments = 2;
            MaxNbArguments = Maximum_Arguments;
        }

        /// <summary>
        /// Counts how many of the later arguments are less than or equal to the first. Example:
        /// RNK(5, 3, 5, 7) gives 2.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            double[] doubles = new double[5001];
            int result = 0;
            bool hasError = false;

            // Filling from index NbArguments down to 1 puts the first argument at index 1; index 0
            // is unused.
            for (int i = NbArguments; i >= 1; i--)
                doubles[i] = parserStack.GetDoubleOperand();

            double basequestion = doubles[1];
            if (basequestion == -9999999d)
                hasError = true;
            else
            {
                // Any later marker still lets the loop finish, but hasError then replaces the
                // count with the marker.
                for (int i = 2; i <= NbArguments; ++i)
                {
                    if (doubles[i] == -9999999d)
                        hasError = true;
                    else if (doubles[i] <= basequestion)
                        result++;
                }
            }

            if (hasError)
                parserStack.SetDoubleOperand(-9999999d);
            else
                parserStack.SetDoubleOperand(result);
        }
    }

    /// <summary>
    /// SGN
    /// </summary>
    public class FunctionSGN : Function
    {
        public FunctionSGN()
        {
            Value = "SGN";

            MinNbArguments = 1;
            MaxNbArguments = 1;
        }

        /// <summary>
        /// Returns -1, 0 or 1 by the operand's sign. The -9999999 marker is not treated specially
        /// and gives -1.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            int result = 0;
            double doubleOperand1 = parserStack.GetDoubleOperand();

            if (doubleOperand1 < 0)
                result = -1;
            else if (doubleOperand1 > 0)
                result = 1;

            parserStack.SetDoubleOperand(result);
        }
    }

    /// <summary>
    /// V01
    /// </summary>
    public class FunctionV01 : Function
    {
        public FunctionV01()
        {
            Value = "V01";

            MinNbArguments = 1;
            MaxNbArguments = 1;
        }

        /// <summary>
        /// Pops one boolean operand and pushes its numeric form, 1 or 0.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            // Contrary to most functions, V01() does not test for missing values..
            // As well, V01() always returns 0 (i.e. false) or 1 (i.e. true), never missing value.

            // Get the operand.
            int result = parserStack.GetBooleanOperand() == true ? 1 : 0;

            parserStack.SetDoubleOperand(result);
        }
    }

    /// <summary>
    /// IND
    /// </summary>
    public class FunctionIND : Function
    {
        public FunctionIND()
        {
            Value = "IND";

            MinNbArguments = 2;
            MaxNbArguments = Maximum_Arguments;
        }

        /// <summary>
        /// Returns the position of the first later argument equal to the first. Positions count
        /// from 0, with the first argument at 0. Example: IND(4, 2, 4, 4) gives 2, and 0 means no
        /// match.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            double[] doubles = new double[Maximum_Arguments];

            // Filling in reverse puts argument k at index k - 1, so doubles[0] is the value
            // searched for.
            for (int i = NbArguments - 1; i >= 0; i--)
                doubles[i] = parserStack.GetDoubleOperand();

            double baseNumber = doubles[0];
            int index = 0;
            for (int i = 1; i < NbArguments; ++i)
            {
                if (doubles[i] == baseNumber)
                {
                    index = i;
                    break;
                }
            }

            parserStack.SetDoubleOperand(index);
        }
    }

    /// <summary>
    /// MAX
    /// </summary>
    public class FunctionMax : Function
    {
        public FunctionMax()
        {
            Value = "MAX";
            MinNbArguments = 2;
            MaxNbArguments = Maximum_Arguments;
        }

        /// <summary>
        /// Returns the largest argument. The -9999999 marker takes part as an ordinary number, so
        /// it can be the result only when every argument is no larger than it.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            // The starting value is -99999999, so if every argument is below it, the result stays
            // -99999999.
            double result = -99999999d;
            double thisNumber;

            for (int i = 1; i <= NbArguments; ++i)
            {
                thisNumber = parserStack.GetDoubleOperand();
                if (thisNumber > result)
                    result = thisNumber;
            }

            parserStack.SetDoubleOperand(result);
        }
    }

    /// <summary>
    /// MIN
    /// </summary>
    public class FunctionMin : Function
    {
        public FunctionMin()
        {
            Value = "MIN";

            MinNbArguments = 2;
            MaxNbArguments = Maximum_Arguments;
        }

        public override void Execute(ParserStack parserStack)
        {
            // The starting value is 99999999, so if every argument is above it, the result stays
            // 99999999; the -9999999 marker is compared like any number.
            double result = 99999999d;
            double thisNumber;

            for (int i = 1; i <= NbArguments; ++i)
            {
                thisNumber = parserStack.GetDoubleOperand();
                if (thisNumber < result)
                    result = thisNumber;
            }

            parserStack.SetDoubleOperand(result);
        }
    }

    /// <summary>
    /// PRJ
    /// </summary>
    public class FunctionPRJ : Function
    {
        public FunctionPRJ()
        {
            Value = "PRJ";

            MinNbArguments = 2;
            MaxNbArguments = Maximum_Arguments;
        }

        /// <summary>
        /// Uses the truncated first argument to select an argument by position. Example: PRJ(2, 10,
        /// 20, 30) gives doubles[2] = 20. A selector of 0 returns the selector itself.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            double[] doubles = new double[Maximum_Arguments];

            for (int i = NbArguments - 1; i >= 0; i--)
                doubles[i] = parserStack.GetDoubleOperand();

            double valueDouble = Math.Truncate(doubles[0]);
            bool hasError = false;

            // A negative selector, one at or beyond the argument count, or the marker produces the
            // marker instead of an index.
            if (valueDouble == -9999999d || valueDouble < 0 || valueDouble >= NbArguments)
                hasError = true;

            if (hasError)
                parserStack.SetDoubleOperand(-9999999d);
            else
            {
                int value = (int)Math.Truncate(valueDouble);
                parserStack.SetDoubleOperand(doubles[value]);
            }
        }
    }

    /// <summary>
    /// SMR
    /// </summary>
    public class FunctionSMR : Function
    {
        public FunctionSMR()
        {
            Value = "SMR";

            MinNbArguments = 2;
            MaxNbArguments = Maximum_Arguments;
        }

        /// <summary>
        /// Sums every argument after the first, substituting the first argument for any -9999999
        /// marker. Example: SMR(4, 1, -9999999, 2) gives 1 + 4 + 2 = 7. The first argument is not
        /// itself added.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            double result = 0;
            bool foundError = false;
            double[] doubles = new double[Maximum_Arguments];

            // UseReplacementValue is switched on only for this call's pops and is turned back off
            // after the result is pushed.
            parserStack.UseReplacementValue = true;
            for (int i = NbArguments - 1; i >= 0; i--)
                doubles[i] = parserStack.GetDoubleOperandInternal(true, ref foundError);

            double baseNumber = doubles[0];
            // A marker as the first argument makes the whole result the marker, since it could not
            // serve as the replacement.
            if (baseNumber == -9999999d)
                result = -9999999d;
            else
            {
                for (int i = 1; i < NbArguments; ++i)
                {
                    if (doubles[i] == -9999999d)
                        result += baseNumber;
                    else
                        result += doubles[i];
                }
            }

            parserStack.SetDoubleOperand(result);
            parserStack.UseReplacementValue = false;
        }
    }

    /// <summary>
    /// SM2
    /// </summary>
    public class FunctionSM2 : Function
    {
        public FunctionSM2()
        {
            Value = "SM2";

            MinNbArguments = 1;
            MaxNbArguments = Maximum_Arguments;
        }

        /// <summary>
        /// Sums the squares of all arguments. Example: SM2(1, 2, 3) gives 14. Any -9999999 marker
        /// makes the result the marker.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            double result = 0;
            double curResult;
            bool foundError = false;
            // The loop keeps popping after a marker so that all NbArguments operands leave the
            // stack. The sum simply stops growing once foundError is set.
            for (int i = 0; i < NbArguments; i++)
            {
                curResult = parserStack.GetDoubleOperand();
                foundError |= (curResult == -9999999d);
                if (!foundError)
                    result += Math.Pow(curResult, 2);
            }
            if (foundError)
                parserStack.SetDoubleOperand(-9999999d);
            else parserStack.SetDoubleOperand(result);
        }
    }

    /// <summary>
    /// SOM
    /// </summary>
    public class FunctionSOM : Function
    {
        public FunctionSOM()
        {
            Value = "SOM";

            MinNbArguments = 1;
            MaxNbArguments = Maximum_Arguments;
        }

        /// <summary>
        /// Sums all arguments. Example: SOM(1, 2, 3) gives 6. Once any argument is the -9999999
        /// marker, the remaining operands are still popped and the result becomes the marker.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            double result = 0;
            double curResult;
            bool foundError = false;
            for (int i = 0; i < NbArguments; i++)
            {
                curResult = parserStack.GetDoubleOperand();
                foundError |= (curResult == -9999999d);
                if (!foundError)
                    result += curResult;
            }
            if (foundError)
                parserStack.SetDoubleOperand(-9999999d);
            else parserStack.SetDoubleOperand(result);
        }
    }
}
