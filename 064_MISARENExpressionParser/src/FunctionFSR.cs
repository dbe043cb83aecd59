/*
 * FSR pops a destination question, then a source question, and copies each answer on the source's
 * first line to the destination line numbered by that answer's 1-based choice position. It pushes
 * 1 when every non-empty answer found a line within the destination's loop size, otherwise 0.
 */
using System;
using System.Linq;

namespace MISAREN.ExpressionParser
{
    public class FunctionFSR : MatrixFunction
    {
        public FunctionFSR() : base()
        {
            Value = "FSR";
            MinNbArguments = 2;
            MaxNbArguments = 2;
        }

        public override void Execute(ParserStack parserStack)
        {
            IQuestionnaireVariable Destination = parserStack.GetQuestionOperand();
            String dest = Destination.GetName();
            IQuestionnaireVariable source = parserStack.GetQuestionOperand();
            String src = source.GetName();
            bool bRes = true;
            int iMaxDest = Destination.GetLoopSize();
            int maxval = Math.Min(source.GetChoiceCount(), iMaxDest);
            // Blanks destination lines from 1 up to, but not including, the smaller of the source
            // choice count and the destination loop size.
            for (int i = 1; i < maxval; i++)
            {
                parserStack.Respondent.SetAnswer(dest, i, "");
            }
            // Search for value on Source, and move NotRead to destination
            String valsearch = "";
            int index = 0;
            for (int i = 1; i <= source.GetMaxAnswerCount(); i++)
            {
                valsearch = (parserStack.Respondent.GetAnswer(src, 1, i)).Trim();
                index = 0;
                if (valsearch != "")
                {
                    // convert mention to index
                    for (int j = 0; j < source.GetChoiceCount(); j++)
                    {
                        if (source.GetChoiceCode(j) == valsearch)
                        {
                            index = j + 1;
                            break;
                        }
                    }
                    if ((index > 0) && (index <= iMaxDest))
                    {
                        parserStack.Respondent.SetAnswer(dest, index, valsearch);
                    }
                    else
                    {
                        bRes = false;
                    }
                }
            }

            if (bRes)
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
