/*
 * Base class for the built-in functions. Each subclass sets its Value name and argument bounds in
 * its constructor and overrides Execute to pop its operands from the ParserStack and push one
 * result back. The shared YearMonthDay helper turns a day count since 31 December 1979 into one
 * part of a date for the date functions.
 */
using System;

namespace MISAREN.ExpressionParser
{
    public class Function : SyntacticElement
    {
        public const int Priority_Function = 100;
        /// <summary>
        /// Used as MaxNbArguments by the functions that accept any number of question operands.
        /// </summary>
        public const int Maximum_Arguments = 5000;

        /// <summary>
        /// Operand count of this call; functions taking a variable number of questions loop on it
        /// to know how many to pop.
        /// </summary>
        public int NbArguments { get; set; }
        public int MinNbArguments { get; set; }
        public int MaxNbArguments { get; set; }
        public bool SkipMissingValueInCalculation { get; set; }

        public Function() : base()
        {
            this.Value = "";
            this.NbArguments = 0;
            this.SkipMissingValueInCalculation = false;
            this.Priority = Priority_Function;
        }

        public override void Copy(Object destination)
        {
 	         base.Copy(destination);
             ((Function)destination).Value = Value;
             ((Function)destination).Priority = Priority;
             ((Function)destination).NbArguments = NbArguments;
             ((Function)destination).MinNbArguments = MinNbArguments;
             ((Function)destination).MaxNbArguments = MaxNbArguments;
        }

        /// <summary>
        /// choice selects the part: 1 year, 2 month, 3 day, 4 weekday numbered Sunday=1 to
        /// Saturday=7. Day 1 is 1 January 1980, a Tuesday, so choice 4 gives 3. MISSING_VALUE
        /// passes through; a count outside the OLE Automation date range makes FromOADate throw and
        /// yields MISSING_VALUE, as does any other choice.
        /// </summary>
        protected void YearMonthDay(ParserStack parserStack, Int32 choice)
        {
            DateTime d = new DateTime(1979, 12, 31);
            double dbl = parserStack.GetDoubleOperand();
            double result;
            if (dbl == Constants.MISSING_VALUE)
            {
                result = Constants.MISSING_VALUE;
            }
            else
            {
                try
                {
                    DateTime destination = DateTime.FromOADate(dbl + d.ToOADate());

                    switch (choice)
                    {
                        case 1:
                            result = destination.Year;
                            break;
                        case 2:
                            result = destination.Month;
                            break;
                        case 3:
                            result = destination.Day;
                            break;
                        case 4:
                            result = (int)destination.DayOfWeek+1;
                            break;
                        default:
                            result = Constants.MISSING_VALUE;
                            break;
                    }
                }
                catch (Exception)
                {
                    result = Constants.MISSING_VALUE;
                }
            }
            parserStack.SetDoubleOperand(result);
        }

        public System.Collections.ArrayList GetStratumListFromParameters(ParserStack parserStack, bool useRespondentStrata)
        {
            return null;
        }
    }
}
