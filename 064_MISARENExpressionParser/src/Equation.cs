/*
 * Holds one parsed expression as a stack of syntactic elements and evaluates it for a respondent
 * and a quota set. Evaluation never consumes the stored stack: CalculateThreadSafe copies it into
 * a fresh working stack, attaches the respondent, quotas and questionnaire, then executes the top
 * element, which pops its operands from that copy and pushes its result. The random seed left on
 * the working stack is written back to both the parser and the stored stack, so later evaluations
 * continue the sequence. An OperandException raised during evaluation is recorded in ErrorNo,
 * ErrorPosition and Error.
 */
using System;
using System.Collections.Generic;

namespace MISAREN.ExpressionParser
{
    public class Equation
    {
        private string _text;
        /// <summary>
        /// Parsed expression kept for reuse; evaluation only reads an image of it, so its contents
        /// stay intact between calls.
        /// </summary>
        private ParserStack _stack;
        private InternalParser _parser;
        private Dictionary<string, object> _questions;
        /// <summary>
        /// Starts null and AutonomousVariables returns it as is, so callers must handle null.
        /// </summary>
        private Dictionary<string, object> _autonomousVariables;
        private string _error;
        private int _nbQuestions;
        private int _errorNo;
        private int _errorPosition;
        private Dictionary<string, object> _theQuestions;
        private bool _isParsed;

        private int _respondentNo;
        private bool _responsePNT;
        private List<string> _responseBuffer;

        private bool _canDestroyFQuestions;


        public Dictionary<String, Object> Questions
        {
            get { return GetQuestions(); }
        }

        public Dictionary<string, Object> AutonomousVariables
        {
            get { return _autonomousVariables; }
        }

        public int ErrorNo
        {
            get { return this._errorNo; }
            set { this._errorNo = value; }
        }

        public String Error
        {
            get { return this._error; }
            set { this._error = value; }
        }

        public int ErrorPosition
        {
            get { return this._errorPosition; }
            set { this._errorPosition = value; }
        }

        public InternalParser Parser
        {
            get { return this._parser; }
            set { this._parser = value; }
        }

        public bool IsParsed
        {
            get { return this._isParsed; }
            set { this._isParsed = value; }
        }

        public int MatrixLine
        {
            get { return this._stack.MatrixLine; }
            set { this._stack.MatrixLine = value; }
        }

        public ParserStack Stack
        {
            get { return this._stack; }
        }

        public String Text
        {
            get { return this._text; }
            set { this._text = value; }
        }

        public Equation()
        {
            this._text = "";
            this._stack = new ParserStack();
            this._questions = new Dictionary<string, object>();
            this._autonomousVariables = null;
            this._error = "";
            this._nbQuestions = 0;
            this._errorNo = 0;
            this._errorPosition = 0;
            this._theQuestions = null;
            this._isParsed = false;
            this._respondentNo = 0;
            this._responsePNT = false;
            this._responseBuffer = null;
            this._canDestroyFQuestions = false;
        }

        public double CalculateThreadSafe (IRespondent respondent, IQuotas quotas)
        {
            // A recorded error is sticky: once ErrorNo is positive every later call returns 0
            // until ErrorNo is reset. An empty stack has nothing to evaluate.
            if ((ErrorNo > 0) || (_stack.Size <= 0))
            {
                return 0;
            }
            
            double res = 0;

            try
            {
                ParserStack workingStack = new ParserStack();
                // Evaluate on a copy so that popping operands leaves the stored stack ready for
                // the next respondent; MatrixLine restarts at 0 on each run.
                this._stack.FillImageThreadSafe(ref workingStack);
                workingStack.Quota = quotas;
                workingStack.Respondent = respondent;
                workingStack.MatrixLine = 0;
                workingStack.Questionnaire = this._parser.Questionnaire;

                SyntacticElement symbol = workingStack.Pop();
                symbol.Execute(workingStack);
                this._parser.Seed = workingStack.Seed;  // Store the new seed in the Equation
                this._stack.Seed = workingStack.Seed;  // Store the new seed in the Equation

                if (workingStack.Size > 0)
                {
                    res = workingStack.GetDoubleOperand();
                }
                else if (symbol is Operand)
                {
                    res = ((Operand)symbol).Content;
                }
                else if (symbol is Question)
                {
                    IQuestionnaireVariable question = (symbol as Question).QuestionQue;

                    String questionName = question.GetName();
                    if (question.GetLoopingEnabled() && respondent.GetCurrentRow(questionName) > 0)
                    {
                        workingStack.MatrixLine = respondent.GetCurrentRow(questionName);
                        res = respondent.GetNumericAnswer(questionName, workingStack.MatrixLine);
                    }
                }
                else if (symbol is AutonomousVariable)
                {
                    res = (symbol as AutonomousVariable).NumericValue;
                }
            }
            catch (Exception exc)
            {
                // Only OperandException is recorded; any other exception is swallowed, and the
                // result stays 0 because each branch assigns res only in its final statement.
                if (exc is OperandException)
                {
                    ErrorNo = (exc as OperandException).ErrorNo;
                    ErrorPosition = (exc as OperandException).ErrorPosition;
                    if (ErrorNo > 0)
                    {
                        // The text is completed from the "EN" entry of the parser's message table
                        // indexed by ErrorNo, e.g. 15 from LN or LOG on a negative operand; a
                        // number absent from that table makes the indexer throw out of the catch.
                        Error = exc.Message + " " + _parser.ErrorMessagesDictionary["EN"][ErrorNo];
                    }
                    else
                    {
                        Error = exc.Message;
                    }
                    res = 0;
                }
            }
            return res;
        }

        protected Dictionary<string, Object> GetQuestions()
        {
            // Recreates the dictionary if it was nulled, so Questions never returns null.
            if (_questions == null) {
                _questions = new Dictionary<string, object>();
            }
            return _questions;
        }
    }
}
