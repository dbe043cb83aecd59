/*
 * Evaluates expressions stored as postfix stacks of syntactic elements: operands, question
 * references, operators and '$' system variables. Evaluation is driven from the top of the stack.
 * ParserStack.GetOperand pops an element and, when its Priority is above zero, calls its Execute.
 * For an operator, Execute pops its own arguments through the same typed getters and pushes a
 * result, so nested operators resolve recursively. Numbers, booleans (Content 1 or 0) and strings
 * all travel as Operand objects. The sentinel Value_Missing carries through arithmetic and makes
 * comparisons false. Parser hands text to InternalParser.Postfix and then either reports validity
 * or lists the resulting stack as JSON, while MatrixCalculation re-evaluates cloned images of the
 * stack once per matrix row.
 */
namespace MISAREN.ExpressionParser
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Leaf that holds a value: Content carries numbers and booleans (1 true, 0 false), while
    /// string results are kept in the inherited Value. Its Priority stays 0, so GetOperand returns
    /// it as it is instead of executing it.
    /// </summary>
    public class Operand : SyntacticElement
    {
        public double Content
        {
            get;
            set;
        }

        /// <summary>
        /// Content starts at 0, so an operand made only for text reads as 0 numerically and as
        /// false as a boolean.
        /// </summary>
        public Operand()
        {
            Content = 0;
        }

        /// <summary>
        /// The base copy sets Value and Priority first; Content is then added so the destination
        /// also matches for numeric reads.
        /// </summary>
        public override void Copy(object destination)
        {
            base.Copy(destination);
            (destination as Operand).Content = Content;
        }

        /// <summary>
        /// Doubled braces are literal braces in string.Format, giving for example
        /// MISAREN.ExpressionParser.Operand {Value: "", Priority: 0 | Content: 7}.
        /// </summary>
        public override string ToDebugString()
        {
            return string.Format(
                "{0} {{Value: \"{1}\", Priority: {2} | Content: {3}}}",
                this.GetType(),
                this.Value,
                this.Priority,
                Content);
        }
    }

    /// <summary>
    /// Common base for the binary and unary operators; it adds nothing itself, so each subclass
    /// sets its symbol and Priority in its constructor and overrides Execute.
    /// </summary>
    public class Operator : SyntacticElement
    {
        public Operator() { }
    }

    public class OperatorPlus : Operator
    {
        public OperatorPlus()
        {
            Value = "+";
            // Priority 4 ranks + and - below * and / (5) and ** (6), and above the comparisons
            // (3), NON (2) and ET/OU (1).
            Priority = 4;
        }

        /// <summary>
        /// The right operand is popped first because in postfix order the right-hand argument sits
        /// on top. For example, with 3, 4, + stacked, GetOperand executes + which takes 4, then 3,
        /// and pushes 7.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            double operandRight = parserStack.GetDoubleOperand();
            double operandLeft = 0;
            // Only the right operand is required: when the stack runs out, the left side stays 0,
            // so a leading sign such as + 5 is computed as 0 + 5.
            try
            {
                operandLeft = parserStack.GetDoubleOperand();
            }
            catch (Exception ex)
            {
                if (ex is OperandException)
                {
                    operandLeft = 0;
                }
            }
            double result;
            // If either side equals Value_Missing (-9999999), the result is Value_Missing itself
            // rather than a number computed from the sentinel.
            if ((operandLeft == Value_Missing) || (operandRight == Value_Missing))
            {
                result = Value_Missing;
            }
            else
            {
                result = operandLeft + operandRight;
            }
            // The sum goes back on the stack as a new Operand, where the caller's GetOperand pops
            // it as the value of this operator.
            parserStack.SetDoubleOperand(result);
        }
    }

    public class OperatorMinus : Operator
    {
        public OperatorMinus()
        {
            Value = "-";
            Priority = 4;
        }

        /// <summary>
        /// Same shape as OperatorPlus, with the difference taken as left minus right, so 10, 3, -
        /// yields 7.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            double operandRight = parserStack.GetDoubleOperand();
            double operandLeft = 0;
            // When no left operand is left on the stack, the left side stays 0, so a unary minus
            // works: - 5 is computed as 0 - 5 = -5.
            try
            {
                operandLeft = parserStack.GetDoubleOperand();
            }
            catch (Exception ex)
            {
                if (ex is OperandException)
                {
                    operandLeft = 0;
                }
            }
            double result;
            if ((operandLeft == Value_Missing) || (operandRight == Value_Missing))
            {
                result = Value_Missing;
            }
            else
            {
                result = operandLeft - operandRight;
            }
            parserStack.SetDoubleOperand(result);
        }
    }

    public class OperatorDivision : Operator
    {
        public OperatorDivision()
        {
            Value = "/";
            Priority = 5;
        }

        /// <summary>
        /// Unlike + and -, both operands are mandatory; an empty stack here raises OperandException
        /// with ErrorNo 20 to the caller.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            double operandRight = parserStack.GetDoubleOperand();
            double operandLeft = parserStack.GetDoubleOperand();
            double result;
            if ((operandLeft == Value_Missing) || (operandRight == Value_Missing))
            {
                result = Value_Missing;
            }
            else
            {
                // Double division follows IEEE rules: a zero right operand gives infinity or NaN,
                // with no exception raised.
                result = operandLeft / operandRight;
            }
            parserStack.SetDoubleOperand(result);
        }
    }

    public class OperatorMultiplication : Operator
    {
        public OperatorMultiplication()
        {
            Value = "*";
            Priority = 5;
        }

        /// <summary>
        /// Both operands are mandatory; a missing side gives Value_Missing without multiplying, so
        /// 2 * Value_Missing does not become -19999998.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            double operandRight = parserStack.GetDoubleOperand();
            double operandLeft = parserStack.GetDoubleOperand();
            double result;
            if ((operandLeft == Value_Missing) || (operandRight == Value_Missing))
            {
                result = Value_Missing;
            }
            else
            {
                result = operandLeft * operandRight;
            }
            parserStack.SetDoubleOperand(result);
        }
    }

    public class OperatorExponent : Operator
    {
        public OperatorExponent()
        {
            Value = "**";
            // '**' has Priority 6, the highest of the operators; only the parentheses (8) rank
            // above it.
            Priority = 6;
        }

        public override void Execute(ParserStack parserStack)
        {
            double operandRight = parserStack.GetDoubleOperand();
            double operandLeft = parserStack.GetDoubleOperand();
            double result;
            if ((operandLeft == Value_Missing) || (operandRight == Value_Missing))
            {
                result = Value_Missing;
            }
            else
            {
                // Math.Pow returns NaN for a negative base with a non-integer exponent, for
                // example -8 ** 0.5.
                result = System.Math.Pow(operandLeft, operandRight);
            }
            parserStack.SetDoubleOperand(result);
        }
    }

    public class OperatorEqual : Operator
    {
        public OperatorEqual()
        {
            Value = "==";
            Priority = 3;
        }

        /// <summary>
        /// Numeric equality on doubles; the outcome is pushed as a boolean Operand with Content 1
        /// or 0 rather than as the compared number.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            double operandRight = parserStack.GetDoubleOperand();
            double operandLeft = parserStack.GetDoubleOperand();
            // A missing side makes the comparison false rather than comparing against the
            // sentinel.
            if ((operandLeft == Value_Missing) || (operandRight == Value_Missing))
            {
                parserStack.SetBooleanOperand(false);
            }
            else
            {
                parserStack.SetBooleanOperand(operandLeft == operandRight);
            }
        }
    }

    public class OperatorLessThan : Operator
    {
        public OperatorLessThan()
        {
            Value = "<";
            Priority = 3;
        }

        /// <summary>
        /// Right is popped before left, so stacked 2, 5, &lt; tests 2 &lt; 5 and pushes true
        /// (Content 1).
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            double operandRight = parserStack.GetDoubleOperand();
            double operandLeft = parserStack.GetDoubleOperand();
            if ((operandLeft == Value_Missing) || (operandRight == Value_Missing))
            {
                parserStack.SetBooleanOperand(false);
            }
            else
            {
                parserStack.SetBooleanOperand(operandLeft < operandRight);
            }
        }
    }

    public class OperatorLessThanOrEqual : Operator
    {
        public OperatorLessThanOrEqual()
        {
            Value = "<=";
            Priority = 3;
        }

        /// <summary>
        /// Same pattern as &lt;, including false whenever either side is Value_Missing.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            double operandRight = parserStack.GetDoubleOperand();
            double operandLeft = parserStack.GetDoubleOperand();
            if ((operandLeft == Value_Missing) || (operandRight == Value_Missing))
            {
                parserStack.SetBooleanOperand(false);
            }
            else
            {
                parserStack.SetBooleanOperand(operandLeft <= operandRight);
            }
        }
    }

    public class OperatorGreaterThan : Operator
    {
        public OperatorGreaterThan()
        {
            Value = ">";
            Priority = 3;
        }

        /// <summary>
        /// Tests left &gt; right; stacked 7, 3, &gt; pushes true.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            double operandRight = parserStack.GetDoubleOperand();
            double operandLeft = parserStack.GetDoubleOperand();
            if ((operandLeft == Value_Missing) || (operandRight == Value_Missing))
            {
                parserStack.SetBooleanOperand(false);
            }
            else
            {
                parserStack.SetBooleanOperand(operandLeft > operandRight);
            }
        }
    }

    public class OperatorGreaterThanOrEqual : Operator
    {
        public OperatorGreaterThanOrEqual()
        {
            Value = ">=";
            Priority = 3;
        }

        /// <summary>
        /// Same pattern as &gt;, including false whenever either side is Value_Missing.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            double operandRight = parserStack.GetDoubleOperand();
            double operandLeft = parserStack.GetDoubleOperand();
            if ((operandLeft == Value_Missing) || (operandRight == Value_Missing))
            {
                parserStack.SetBooleanOperand(false);
            }
            else
            {
                parserStack.SetBooleanOperand(operandLeft >= operandRight);
            }
        }
    }

    /// <summary>
    /// '=' compares a question's answer with a code or text rather than two numbers. Its left side
    /// is read as a variable name, not evaluated.
    /// </summary>
    public class OperatorEqualCode : Operator
    {
        public OperatorEqualCode()
        {
            Value = "=";
            Priority = 3;
        }

        public override void Execute(ParserStack parserStack)
        {
            // The right side is taken first and read as text: a literal Operand's Value, a
            // question's answer, or a string pushed by an executed element.
            string comparisonValue = parserStack.GetStringOperand();

            // The left side is popped without Execute, so a Question yields its variable name and
            // any other element yields its Value text, such as '$L'.
            string variableName = parserStack.GetOperandVariableName();
            // '$L' compares the respondent's language with the right side after uppercasing both,
            // so case does not matter.
            if (variableName == "$L")
            {
                string respondentLanguage = parserStack.Respondent.GetLanguage().ToUpper();
                string comparedCode = comparisonValue.ToUpper();
                parserStack.SetBooleanOperand(respondentLanguage == comparedCode);
                return;
            }

            // An unknown variable name makes the test false instead of raising an error.
            IQuestionnaireVariable variable = parserStack.Questionnaire.GetVariable(variableName);
            if (variable == null)
            {
                parserStack.SetBooleanOperand(false);
                return;
            }

            string code;
            // A leading '#' selects a choice by position: '#0' maps to code WR and '#3' to
            // variable.GetChoiceCode(3). int.Parse throws FormatException when the rest is not an
            // integer. Any other text is used as the code itself.
            if ((comparisonValue != "") && (comparisonValue[0] == '#'))
            {
                int codeNumber = int.Parse(comparisonValue.Substring(1));
                if (codeNumber == 0)
                {
                    code = "WR";
                }
                else
                {
                    code = variable.GetChoiceCode(codeNumber);
                }
            }
            else
            {
                code = comparisonValue;
            }

            // For looping variables with ReadCurrentLine on, MatrixLine follows the respondent's
            // current row when that row exists. With ReadCurrentLine off, the row a caller set is
            // kept. Non-looping variables use row 1.
            if (variable.GetLoopingEnabled())
            {
                if (parserStack.ReadCurrentLine && (parserStack.Respondent.GetCurrentRow(variableName) <= parserStack.Respondent.GetRowCount(variableName)))
                {
                    parserStack.MatrixLine = parserStack.Respondent.GetCurrentRow(variableName);
                }
            }
            else
            {
                parserStack.MatrixLine = 1;
            }

            // A max answer count of 0 switches to a whole-answer text comparison. It reads the
            // respondent's current row, not MatrixLine, uppercases both sides and uses the raw
            // right side rather than the '#' code.
            if (variable.GetMaxAnswerCount() == 0)
            {
                string answerValue = parserStack.Respondent.GetAnswer(variableName, parserStack.Respondent.GetCurrentRow(variableName)).ToUpper();
                parserStack.SetBooleanOperand(answerValue == comparisonValue.ToUpper());
                return;
            }

            // Otherwise the resolved code is tested for membership in the answer on MatrixLine.
            parserStack.SetBooleanOperand(parserStack.Respondent.TestCodeIsPartOfAnswer(variableName, parserStack.MatrixLine, code));
        }
    }

    public class OperatorDifferent : Operator
    {
        public OperatorDifferent()
        {
            Value = "<>";
            Priority = 3;
        }

        /// <summary>
        /// A missing side gives false, so &lt;&gt; is not simply the negation of ==: with a missing
        /// value both are false.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            double operandRight = parserStack.GetDoubleOperand();
            double operandLeft = parserStack.GetDoubleOperand();
            if ((operandLeft == Value_Missing) || (operandRight == Value_Missing))
            {
                parserStack.SetBooleanOperand(false);
            }
            else
            {
                parserStack.SetBooleanOperand(operandLeft != operandRight);
            }
        }
    }

    public class OperatorET : Operator
    {
        public OperatorET()
        {
            Value = "ET";
            // Priority 1 is the lowest rank, shared with OU.
            Priority = 1;
        }

        /// <summary>
        /// Both sides are popped and evaluated before combining, so there is no short-circuit and
        /// an error in either side reaches the caller.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            bool operandRight = parserStack.GetBooleanOperand();
            bool operandLeft = parserStack.GetBooleanOperand();
            parserStack.SetBooleanOperand(operandLeft && operandRight);
        }
    }

    public class OperatorOU : Operator
    {
        public OperatorOU()
        {
            Value = "OU";
            Priority = 1;
        }

        /// <summary>
        /// Logical OR with both sides always evaluated; each side is true only when its Content is
        /// exactly 1.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            bool operandRight = parserStack.GetBooleanOperand();
            bool operandLeft = parserStack.GetBooleanOperand();
            parserStack.SetBooleanOperand(operandLeft || operandRight);
        }
    }

    public class OperatorNON : Operator
    {
        public OperatorNON()
        {
            Value = "NON";
            // Priority 2 ranks the unary NON above ET/OU and below the comparisons.
            Priority = 2;
        }

        /// <summary>
        /// Pops a single boolean. Because any Content other than exactly 1 reads as false, NON
        /// turns such a value, including Value_Missing, into true.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            bool operand = parserStack.GetBooleanOperand();
            parserStack.SetBooleanOperand(!operand);
        }
    }

    /// <summary>
    /// Grouping markers with Priority 8 and no Execute override of their own.
    /// </summary>
    public class OpeningParenthesis : SyntacticElement
    {
        public OpeningParenthesis()
        {
            Value = "(";
            Priority = 8;
        }
    }

    public class ClosingParenthesis : SyntacticElement
    {
        public ClosingParenthesis()
        {
            Value = ")";
            Priority = 8;
        }
    }

    /// <summary>
    /// Turns expression text into a postfix Equation through InternalParser and reports the
    /// outcome, either as an Expression or as a JSON listing.
    /// </summary>
    public class Parser
    {
        /// <summary>
        /// Every questionnaire variable name is registered in equation.Questions with a null value
        /// before Postfix runs. When Postfix fails, its error number and message are copied onto
        /// the returned Expression.
        /// </summary>
        public Expression Parse(string expressionStr, IQuestionnaire questionnaire, bool skipCodeValidation)
        {
            Equation equation = new Equation();
            Expression expression = new Expression(equation);
            // result and expression refer to the same object, so the validity fields set on
            // expression are what the caller receives.
            Expression result = expression;

            #region Récupérer la liste des questions du questionnaire

            // Null text is treated as an empty expression before it reaches the parser.
            if (expressionStr == null)
            {
                expressionStr = "";
            }

            // Any exception inside this block, including one from the questionnaire calls or from
            // Postfix, becomes an invalid Expression with ErrorId -1 and the exception's message,
            // so Parse itself returns normally.
            try
            {
                InternalParser internalParser = new InternalParser(questionnaire);
                internalParser.SkipCodeValidation = skipCodeValidation;

                // Cas ou plusieurs réponses dans l'expression
                for (int iCode = 0; iCode < questionnaire.GetVariableCount(); iCode++)
                {
                    // A ajouter sur l'objet expression
                    equation.Questions.Add(questionnaire.GetVariableName(iCode), null);
                }

                // Text and MatrixLine are set after the names are registered and before Postfix,
                // which receives the Equation by reference.
                equation.Text = expressionStr;
                equation.MatrixLine = 0;
                // Postfix signals success through its return value; on failure the equation
                // carries ErrorNo and Error, which are copied below.
                if (internalParser.Postfix(ref equation, false))
                {
                    expression.IsValid = true;
                }
                else
                {
                    expression.IsValid = false;
                    expression.ErrorId = equation.ErrorNo;
                    expression.ErrorMessage = equation.Error;
                }
            }
            catch (Exception ex)
            {
                expression.IsValid = false;
                expression.ErrorId = -1;
                expression.ErrorMessage = ex.Message;
            }

            #endregion

            return result;
        }

        /// <summary>
        /// Builds the same postfix stack with code validation always skipped, then lists it as a
        /// JSON array. There is no try block, so exceptions from the questionnaire or from Postfix
        /// reach the caller, and a failed Postfix yields "[]".
        /// </summary>
        public string GetExecutionStack(string expressionStr, IQuestionnaire questionnaire)
        {
            string returnStr = "";
            Equation expression = new Equation();

            #region Récupérer la liste des questions du questionnaire
            InternalParser internalParser = new InternalParser(questionnaire);
            internalParser.SkipCodeValidation = true;

            // Cas ou plusieurs réponses dans l'expression
            for (int iCode = 0; iCode < questionnaire.GetVariableCount(); iCode++)
            {
                // A ajouter sur l'objet expression
                expression.Questions.Add(questionnaire.GetVariableName(iCode), null);
            }

            expression.Text = expressionStr;
            expression.MatrixLine = 0;
            if (internalParser.Postfix(ref expression, false))
            {
                SyntacticElement element;
                int nbArguments;
                string comma;
                string json;
                // Walking from Size - 1 down to 0 emits the top element first. The comma is
                // dropped only for index 0, so three elements give [{top},{middle},{bottom}].
                for (int i = expression.Stack.Size - 1; i >= 0; i--)
                {
                    element = expression.Stack.ElementAt(i);

                    // Only Function elements report an argument count; every other element is
                    // listed with argcount 0.
                    if (element is Function)
                    {
                        nbArguments = (element as Function).NbArguments;
                    }
                    else
                    {
                        nbArguments = 0;
                    }

                    if (i > 0)
                    {
                        comma = ",";
                    }
                    else
                    {
                        comma = "";
                    }

                    // Quadruple braces survive two rounds of string.Format. The inner call fills
                    // the placeholders and turns '{{{{' into '{{'; the outer call turns '{{' into
                    // '{'. This gives for example
                    // {"type":"Operand","priority":"0","value":"3","argcount":"0"}.
                    json = "{{{{\"type\":\"{0}\",\"priority\":\"{1}\",\"value\":\"{2}\",\"argcount\":\"{3}\"}}}}";
                    returnStr = returnStr + string.Format(string.Format(json, element.GetType().Name, element.Priority, element.Value, nbArguments)) + comma;
                }
            }
            returnStr = "[" + returnStr + "]";
            #endregion

            return returnStr;
        }
    }

    /// <summary>
    /// Base for evaluation errors. ErrorNo and ErrorPosition are public fields that start at 0;
    /// throwers set ErrorNo through object initializers, for example 20 for an empty stack in
    /// GetOperand.
    /// </summary>
    public class ParserException : Exception
    {
        public int ErrorNo;
        public int ErrorPosition;

        public ParserException(string msg) : base(msg)
        {
            ErrorNo = 0;
            ErrorPosition = 0;
        }
    }

    /// <summary>
    /// Raised for a missing or wrongly typed operand; OperatorPlus and OperatorMinus rely on it
    /// when no left operand remains.
    /// </summary>
    public class OperandException : ParserException
    {
        public OperandException(string msg) : base(msg) { }
    }

    /// <summary>
    /// Adds nothing to its base, so ErrorNo and ErrorPosition also start at 0.
    /// </summary>
    public class SyntaxException : ParserException
    {
        public SyntaxException(string msg) : base(msg) { }
    }

    /// <summary>
    /// Evaluation stack backed by a List whose last item is the top. It also carries the context
    /// that executing elements read (respondent, questionnaire, quotas, seed and current matrix
    /// row), plus a matrix mode in which question reads record row counts instead of choosing a
    /// row.
    /// </summary>
    public class ParserStack
    {
        private List<SyntacticElement> stack;
        private bool isCopied;
        /// <summary>
        /// When true, question reads call NbLinesForMatrixNo to record the block and its row count
        /// instead of positioning MatrixLine. GetNbMatrixLines turns it on for a single evaluation.
        /// </summary>
        private bool isMatrixCalculation;
        /// <summary>
        /// Block id of the first question met in matrix mode; -1 means no question has been seen
        /// yet.
        /// </summary>
        private int matrixNo;
        /// <summary>
        /// Row count recorded by matrix-mode reads and by reads of looping questions;
        /// GetNbMatrixLines returns it.
        /// </summary>
        private int nbMatrixLines;
        /// <summary>
        /// When true, an empty answer read as a number gives Value_Missing instead of 0.
        /// </summary>
        private bool useReplacementValue;

        /// <summary>
        /// A new stack starts at row 1 with ReadCurrentLine on, so looping questions follow the
        /// respondent's current row until a caller changes it.
        /// </summary>
        public ParserStack()
        {
            this.stack = new List<SyntacticElement>();
            this.isMatrixCalculation = false;
            this.MatrixLine = 1;
            this.ReadCurrentLine = true;
            this.isCopied = false;
            this.useReplacementValue = false;
        }

        public void ClearAndFreeStackObjects()
        {
            this.stack.Clear();
        }

        /// <summary>
        /// Joins the Values from bottom to top with a trailing space, giving "3 4 + " for a stack
        /// holding 3, 4 and +.
        /// </summary>
        public string Content()
        {
            string result = "";
            foreach (SyntacticElement element in this.stack)
            {
                result += element.Value + " ";
            }

            return result;
        }

        /// <summary>
        /// One indented line per element, bottom first, built from each element's ToDebugString.
        /// </summary>
        public string ContentToDebugString()
        {
            string result = "";
            foreach (SyntacticElement element in this.stack)
            {
                result += "    " + element.ToDebugString() + '\n';
            }

            return result;
        }

        /// <summary>
        /// Makes image a replica that evaluation can consume while this stack stays intact.
        /// Elements are cloned shallowly, so Question clones share the same variable object, and
        /// the context is copied. ReadCurrentLine and UseReplacementValue are not copied, so a
        /// fresh image keeps its constructor defaults.
        /// </summary>
        public void FillImage(ref ParserStack image)
        {
            // Clearing first means reusing an image replaces its contents rather than appending to
            // them.
            image.stack.Clear();

            foreach (SyntacticElement element in this.stack)
            {
                image.stack.Add(element.Clone());
            }

            image.Respondent = this.Respondent;
            image.MatrixLine = this.MatrixLine;
            image.Quota = this.Quota;
            image.Seed = this.Seed;
            image.isCopied = true;
            image.Questionnaire = this.Questionnaire;
        }

        /// <summary>
        /// Copies only the cloned elements and Seed. Respondent, Questionnaire, Quota and
        /// MatrixLine on image stay as the caller set them.
        /// </summary>
        public void FillImageThreadSafe(ref ParserStack image)
        {
            image.stack.Clear();

            foreach (SyntacticElement element in this.stack)
            {
                image.stack.Add(element.Clone());
            }

            image.Seed = this.Seed;
            image.isCopied = true;
        }

        /// <summary>
        /// Returns null on an empty stack rather than throwing; GetOperand turns that null into
        /// OperandException 20.
        /// </summary>
        public SyntacticElement Pop()
        {
            SyntacticElement result = null;
            if (this.stack.Count > 0)
            {
                result = this.stack[this.stack.Count - 1];
                this.stack.RemoveAt(this.stack.Count - 1);
            }

            return result;
        }

        public void Push(SyntacticElement element)
        {
            this.stack.Add(element);
        }

        /// <summary>
        /// Index 0 is the bottom of the stack and Size - 1 the top; indexes out of range return
        /// null.
        /// </summary>
        public SyntacticElement ElementAt(int index)
        {
            SyntacticElement result = null;
            if ((index >= 0) && (index < this.stack.Count))
            {
                result = this.stack[index];
            }

            return result;
        }

        protected SyntacticElement GetTopOfStack()
        {
            SyntacticElement result = null;
            if (this.stack.Count > 0)
            {
                result = this.stack[this.stack.Count - 1];
            }

            return result;
        }

        /// <summary>
        /// Replaces the top element in place; on an empty stack the assignment is ignored.
        /// </summary>
        protected void SetTopOfStack(SyntacticElement value)
        {
            if (this.stack.Count > 0)
            {
                this.stack[this.stack.Count - 1] = value;
            }
        }

        /// <summary>
        /// Booleans are Operands whose Content is exactly 1 for true, so any other number, such as
        /// 2 or Value_Missing, reads as false. A result that is not an Operand, such as a Question,
        /// raises OperandException 8.
        /// </summary>
        public bool GetBooleanOperand()
        {
            bool value = false;
            SyntacticElement element = this.GetOperand();
            if (element is Operand)
            {
                value = (element as Operand).Content == 1;
            }
            else
            {
                throw new OperandException("\"" + element.Value + "\"")
                {
                    ErrorNo = 8
                };
            }

            return value;
        }

        /// <summary>
        /// Stores true as 1 and false as 0, so a boolean result can also be read back as a number.
        /// </summary>
        public void SetBooleanOperand(bool value)
        {
            double newValue = 0;
            if (value)
            {
                newValue = 1;
            }

            Operand newOperand = new Operand();
            newOperand.Content = newValue;
            this.Push(newOperand);
        }

        /// <summary>
        /// Reads with empty answers counted as 0 unless UseReplacementValue is set; the missing
        /// flag is discarded.
        /// </summary>
        public double GetDoubleOperand()
        {
            bool valueWasMissing = false;
            return this.GetDoubleOperandInternal(false, ref valueWasMissing);
        }

        public void SetDoubleOperand(double value)
        {
            Operand newOperand = new Operand();
            newOperand.Content = value;
            this.Push(newOperand);
        }

        /// <summary>
        /// Resolves the top operand to a number. An Operand gives Content; a Question reads the
        /// respondent's answer on a chosen row; an AutonomousVariable gives NumericValue; anything
        /// else raises OperandException 7. valueWasMissing is set only when a question's trimmed
        /// answer is empty.
        /// </summary>
        public double GetDoubleOperandInternal(bool emptyQuestionAsMissingValue, ref bool valueWasMissing)
        {
            double value = 0;
            valueWasMissing = false;
            SyntacticElement element = this.GetOperand();
            if (element is Operand)
            {
                value = (element as Operand).Content;
            }
            else if (element is Question)
            {
                IQuestionnaireVariable thisQue = (element as Question).QuestionQue;
                // In matrix mode no row is chosen: the question only records its block and row
                // count, and the answer is then read on the MatrixLine already set.
                if (this.isMatrixCalculation)
                {
                    this.NbLinesForMatrixNo(element);
                }
                else
                {
                    // For a looping question with ReadCurrentLine on, the respondent's current row
                    // is used when it is within the row count, otherwise row 1; current row 4 of 3
                    // rows falls back to 1. With ReadCurrentLine off, MatrixLine keeps the row a
                    // caller such as MatrixCalculation set.
                    if (thisQue.GetLoopingEnabled() && this.ReadCurrentLine)
                    {
                        this.nbMatrixLines = this.Respondent.GetRowCount(thisQue.GetName());
                        if (this.Respondent.GetCurrentRow(thisQue.GetName()) <= this.nbMatrixLines)
                        {
                            this.MatrixLine = this.Respondent.GetCurrentRow(thisQue.GetName());
                        }
                        else
                        {
                            this.MatrixLine = 1;
                        }
                    }
                    else if (!thisQue.GetLoopingEnabled())
                    {
                        // Non-looping questions are read on row 1.
                        this.MatrixLine = 1;
                    }
                }

                // The answer is trimmed, then parsed with double.TryParse under the current
                // culture; on failure TryParse leaves value at 0.
                string answer = this.Respondent.GetAnswer(thisQue.GetName(), this.MatrixLine);
                answer = answer.Trim();
                // For an answer that does not parse: empty text gives 0 by default, or
                // Value_Missing when emptyQuestionAsMissingValue or UseReplacementValue is set.
                // Non-empty text such as "abc" always gives Value_Missing.
                if (!double.TryParse(answer, out value))
                {
                    if (answer == "")
                    {
                        valueWasMissing = true;
                    }
                    if (valueWasMissing && !emptyQuestionAsMissingValue && !useReplacementValue)
                    {
                        value = 0;
                    }
                    else
                    {
                        value = SyntacticElement.Value_Missing;
                    }
                }
            }
            else if (element is AutonomousVariable)
            {
                value = (element as AutonomousVariable).NumericValue;
            }
            else
            {
                throw new OperandException("\"" + element.Value + "\"")
                {
                    ErrorNo = 7
                };
            }

            return value;
        }

        /// <summary>
        /// Counts the rows from 1 to GetRowCount whose answer is not blank after trimming. Answers
        /// "5", " ", "" and "2" on four rows give 2, and a row count of 0 gives 0.
        /// </summary>
        public int GetNbLinesWithAnswer(MatrixFunction function, string variableName)
        {
            var linesCounter =
                Enumerable
                .Range(1, this.Respondent.GetRowCount(variableName))
                .Where(row => this.IsVariableRowAnswered(variableName, row))
                .Count();

            return linesCounter;
        }

        private bool IsVariableRowAnswered(string variableName, int row)
        {
            return !string.IsNullOrEmpty(this.Respondent.GetAnswer(variableName, row).Trim());
        }

        /// <summary>
        /// Evaluates one operand in matrix mode, so each question read inside it records its block,
        /// and returns the row count of the first question met. On a fresh stack with no question
        /// inside, the result is 0. It consumes the evaluated elements, which is why
        /// MatrixCalculation calls it on an image.
        /// </summary>
        private int GetNbMatrixLines()
        {
            // matrixNo is reset to -1 so that the first question read defines the block.
            this.isMatrixCalculation = true;
            this.matrixNo = -1;

            this.GetDoubleOperand();

            int result = this.nbMatrixLines;
            this.isMatrixCalculation = false;
            return result;
        }


        /// <summary>
        /// Pops the top element; when its Priority is above zero, runs its Execute on this stack
        /// and pops what it pushed. Priority-0 elements such as Operand and Question are returned
        /// as they are. This is the step that makes evaluation recursive.
        /// </summary>
        private SyntacticElement GetOperand()
        {
            SyntacticElement result = this.Pop();
            if (result == null)
            {
                throw new OperandException("Empty stack")
                {
                    ErrorNo = 20
                };
            }
            if (result.Priority > 0)
            {
                result.Execute(this);
                result = this.Pop();
            }

            return result;
        }

        /// <summary>
        /// Pops without executing, so a Question gives its variable name and any other element its
        /// raw Value. An empty stack throws OperandException with ErrorNo left at 0.
        /// </summary>
        public string GetOperandVariableName()
        {
            string result = "";
            SyntacticElement element = this.Pop();
            if (element == null)
            {
                throw new OperandException("Empty stack");
            }
            if (element is Question)
            {
                result = (element as Question).QuestionQue.GetName();
                if (this.isMatrixCalculation)
                {
                    this.NbLinesForMatrixNo(element);
                }
            }
            else
            {
                result = element.Value;
            }
            return result;
        }

        /// <summary>
        /// Requires a Question after evaluation, otherwise raises OperandException 10; in matrix
        /// mode the question's block is also recorded.
        /// </summary>
        public IQuestionnaireVariable GetQuestionOperand()
        {
            IQuestionnaireVariable result = null;
            SyntacticElement element = this.GetOperand();
            if (element is Question)
            {
                if (this.isMatrixCalculation)
                {
                    this.NbLinesForMatrixNo(element);
                }
                result = (element as Question).QuestionQue;
            }
            else
            {
                throw new OperandException("\"" + element.Value + "\"")
                {
                    ErrorNo = 10
                };
            }
            return result;
        }

        /// <summary>
        /// An Operand gives its Value text, not its Content, so a number pushed by SetDoubleOperand
        /// reads as an empty string. A Question gives its answer on MatrixLine, or an empty string
        /// in matrix mode after recording its block. Other elements raise OperandException 6.
        /// </summary>
        public string GetStringOperand()
        {
            string result = "";
            SyntacticElement element = this.GetOperand();
            if (element is Operand)
            {
                result = element.Value;
            }
            else if (element is Question)
            {
                if (this.isMatrixCalculation)
                {
                    this.NbLinesForMatrixNo(element);
                }
                else
                {
                    string variableName = (element as Question).QuestionQue.GetName(); 
                    result = this.Respondent.GetAnswer(variableName, this.MatrixLine);
                }
            }
            else
            {
                throw new OperandException("\"" + element.Value + "\"")
                {
                    ErrorNo = 6
                };
            }
            return result;
        }

        /// <summary>
        /// The text goes into Value and Content stays 0, so the same operand reads as 0 or false
        /// numerically.
        /// </summary>
        public void SetStringOperand(string value)
        {
            Operand newOperand = new Operand();
            newOperand.Value = value;
            this.Push(newOperand);
        }

        /// <summary>
        /// The first question seen in matrix mode fixes matrixNo and nbMatrixLines, and later
        /// questions from the same block change nothing. A question from another block throws
        /// OperandException 19 with the variable name as its message, so one matrix operand cannot
        /// mix blocks.
        /// </summary>
        private void NbLinesForMatrixNo(SyntacticElement element)
        {
            IQuestionnaireVariable thisQue = (element as Question).QuestionQue;
            if (this.matrixNo == -1)
            {
                this.matrixNo = thisQue.GetQuestionBlockId();
                this.nbMatrixLines = this.Respondent.GetRowCount(thisQue.GetName());
            }
            else if (this.matrixNo != thisQue.GetQuestionBlockId())
            {
                OperandException exception = new OperandException(thisQue.GetName());
                exception.ErrorNo = 19;
                element = null;
                throw exception;
            }
        }

        /// <summary>
        /// Scans from the bottom of the stack and returns the first looping question's variable
        /// name, or an empty string when no question loops.
        /// </summary>
        private string GetMatrixVariableName()
        {
            string matrixVariableName = "";
            for (int i=0; i<this.stack.Count; i++)
            {
                if (this.stack[i] is Question)
                {
                    Question question = this.stack[i] as Question;
                    if (question.QuestionQue.GetLoopingEnabled())
                    {
                        matrixVariableName = question.QuestionQue.GetName();
                        break;
                    }
                }
            }

            return matrixVariableName;
        }

        /// <summary>
        /// Evaluates the operand on top of the stack once per matrix row and folds the values with
        /// function, then replaces that operand with the total. Each row uses a fresh image because
        /// evaluation consumes elements. The images are new stacks, so UseReplacementValue is false
        /// there and empty answers read as 0.
        /// </summary>
        public void MatrixCalculation(MatrixFunction function)
        {
            // The first looping question found on the stack decides which rows count as answered.
            string matrixVariableName = this.GetMatrixVariableName();

            // Calculer le nombre de lignes ayant des réponses
            int nbRealMatrixLines = GetNbLinesWithAnswer(function, matrixVariableName);

            ParserStack paramStack = new ParserStack();
            this.FillImage(ref paramStack);
            // The row count comes from the first question met in the operand. A count of 0, for
            // example when no question is inside, is raised to 1 so the operand is still evaluated
            // once.
            int nbMatrixLines = paramStack.GetNbMatrixLines();
            if (nbMatrixLines == 0)
            {
                nbMatrixLines = 1;
            }

            double total = 0;
            // The function sets the starting total itself.
            function.InitializeCalculation(ref total);

            // nbTest stays one above the number of rows processed, and the loop stops once as many
            // rows as have answers are done. With 5 matrix rows and 3 answered, it stops after row
            // 3 (nbTest 4 > 3); with 0 answered, only row 1 is processed.
            int nbTest = 1;
            double curOperand = 0;
            bool valueWasMissing = false;
            for (int counter = 1; counter <= nbMatrixLines; counter++)
            {
                paramStack = new ParserStack();
                this.FillImage(ref paramStack);
                // With ReadCurrentLine off, question reads on the image use MatrixLine = counter
                // instead of the respondent's current row.
                paramStack.ReadCurrentLine = false;
                paramStack.MatrixLine = counter;
                curOperand = paramStack.GetDoubleOperandInternal(false, ref valueWasMissing);
                paramStack.ReadCurrentLine = true;
                // A missing value on any processed row makes the whole total Value_Missing and
                // ends the loop.
                if (curOperand != SyntacticElement.Value_Missing)
                {
                    function.Calculate(ref total, ref curOperand, counter);
                }
                else
                {
                    total = SyntacticElement.Value_Missing;
                    break;
                }

                nbTest++;
                if (nbTest > nbRealMatrixLines)
                {
                    break;
                }
            }

            // The operand is then consumed from this stack, evaluating it once more under the
            // current settings, and the total is pushed in its place.
            this.GetDoubleOperand();
            this.SetDoubleOperand(total);
        }

        /// <summary>
        /// When true, looping questions read the respondent's current row; MatrixCalculation clears
        /// it on its images to force a chosen row.
        /// </summary>
        public bool ReadCurrentLine { get; set; }

        /// <summary>
        /// Row number, counted from 1, used for answer reads; the constructor starts it at 1.
        /// </summary>
        public int MatrixLine { get; set; }

        public IQuestionnaire Questionnaire { get; set; }

        public IQuotas Quota { get; set; }

        public IRespondent Respondent { get; set; }

        public int Seed { get; set; }

        /// <summary>
        /// Number of elements; ElementAt accepts indexes from 0 to Size - 1.
        /// </summary>
        public int Size
        {
            get { return this.stack.Count; }
        }

        /// <summary>
        /// Reads null on an empty stack, and writes are ignored on an empty stack.
        /// </summary>
        public SyntacticElement TopOfStack
        {
            get { return this.GetTopOfStack(); }
            set { this.SetTopOfStack(value); }
        }

        public bool UseReplacementValue
        {
            get { return this.useReplacementValue; }
            set { this.useReplacementValue = value; }
        }
    }

    /// <summary>
    /// Leaf that refers to a questionnaire variable. Its Priority stays 0, so GetOperand hands it
    /// to the typed getters, which read the respondent's answer for it.
    /// </summary>
    public class Question : SyntacticElement
    {
        public IQuestionnaireVariable QuestionQue { get; set; }

        private bool CanDestroyQuestionQue;
        
        public Question()
        {
            QuestionQue = null;
            CanDestroyQuestionQue = true;
        }

        /// <summary>
        /// Value reports the variable's name when a variable is attached and the stored text
        /// otherwise, so setting Value has no visible effect while QuestionQue is set.
        /// </summary>
        protected override string GetValue()
        {
            if (this.QuestionQue != null)
            {
                return this.QuestionQue.GetName();
            }
            else
            {
                return mValue;
            }
        }

        /// <summary>
        /// Returns false when no variable is attached.
        /// </summary>
        public bool CanSkipCodeValidation()
        {
            return this.QuestionQue != null && this.QuestionQue.CanSkipCodeValidation();
        }

        /// <summary>
        /// The destination shares the same variable object and is marked as not owning it.
        /// </summary>
        public override void Copy(object destination)
        {
            base.Copy(destination);
            (destination as Question).QuestionQue = this.QuestionQue;
            (destination as Question).CanDestroyQuestionQue = false;
        }

        public override string ToDebugString()
        {
            string questionName = "";
            if (QuestionQue != null)
            {
                questionName = this.QuestionQue.GetName();
            }

            return string.Format(
                "{0} {{Value: \"{1}\", Priority: {2} | Label: \"{3}\"}}",
                this.GetType(),
                this.Value,
                this.Priority,
                questionName);
        }
    }

    /// <summary>
    /// Base for all stack elements: Value is the element's text, and Priority decides whether
    /// GetOperand executes the element (above 0) or returns it as it is (0).
    /// </summary>
    public class SyntacticElement
    {
        // Numeric value that indicates a missing value
        public const int Value_Missing = -9999999;

        /// <summary>
        /// Backing text for Value; subclasses that override GetValue, as Question does, may ignore
        /// it.
        /// </summary>
        protected string mValue;
        public string Value
        {
            get { return this.GetValue(); }
            set { this.mValue = value; }
        }

        public int Priority { get; set; }

        public SyntacticElement()
        {
            this.Value = "";
            this.Priority = 0;
        }

        protected virtual string GetValue()
        {
            return this.mValue;
        }

        public virtual void Execute(ParserStack parserStack) { }

        /// <summary>
        /// MemberwiseClone is shallow, so reference fields such as a Question's variable are shared
        /// with the clone.
        /// </summary>
        public SyntacticElement Clone()
        {
            return this.MemberwiseClone() as SyntacticElement;
        }

        /// <summary>
        /// Copies only Value and Priority. Because the getter is virtual, copying a Question
        /// transfers its variable name as the Value.
        /// </summary>
        public virtual void Copy(object destination)
        {
            (destination as SyntacticElement).Value = this.Value;
            (destination as SyntacticElement).Priority = this.Priority;
        }

        public virtual string ToDebugString()
        {
            return string.Format(
                "{0} {{Value: \"{1}\", Priority: {2}}}",
                this.GetType(),
                this.Value,
                this.Priority);
        }
    }

    /// <summary>
    /// Base for the '$' variables, which take no arguments. Each subclass's Execute pushes a value
    /// read from the respondent or the clock, and several of them push nothing when Respondent is
    /// null.
    /// </summary>
    public class SystemVariable : Function
    {
        public SystemVariable() : base()
        {
            this.MinNbArguments = 0;
            this.MaxNbArguments = 0;
        }
    }

    public class SystemVariableDollarT : SystemVariable
    {
        public SystemVariableDollarT()
            : base()
        {
            this.Value = "$T";
        }

        public override void Execute(ParserStack parserStack)
        {
            // Pushes the respondent's interview duration as a number.
            parserStack.SetDoubleOperand(parserStack.Respondent.GetInterviewDuration());
        }
    }

    public class SystemVariableDollarA : SystemVariable
    {
        public SystemVariableDollarA()
            : base()
        {
            this.Value = "$A";
        }

        public override void Execute(ParserStack parserStack)
        {
            int value = parserStack.Respondent.GetHistoryLogCount();
            // A negative history count is clamped to 0.
            if (value >= 0)
            {
                parserStack.SetDoubleOperand(value);
            }
            else
            {
                parserStack.SetDoubleOperand(0);
            }
        }
    }

    public class SystemVariableDollarL : SystemVariable
    {
        public SystemVariableDollarL()
            : base()
        {
            this.Value = "$L";
        }

        public override void Execute(ParserStack parserStack)
        {
            // Pushed as a string operand: the text is in Value, so GetStringOperand reads it,
            // while numeric reads see 0.
            string respondentLanguage = parserStack.Respondent.GetLanguage().ToUpper();
            parserStack.SetStringOperand(respondentLanguage);
        }
    }

    public class SystemVariableDollarQ : SystemVariable
    {
        public SystemVariableDollarQ()
            : base()
        {
            this.Value = "$Q";
        }

        public override void Execute(ParserStack parserStack)
        {
            double value;
            // Any exception from GetCaseId yields Value_Missing instead of propagating.
            try
            {
                value = parserStack.Respondent.GetCaseId();
            }
            catch (Exception)
            {
                value = Value_Missing;
            }

            parserStack.SetDoubleOperand(value);
        }
    }

    public class SystemVariableDollarC : SystemVariable
    {
        public SystemVariableDollarC()
            : base()
        {
            this.Value = "$C";
        }

        /// <summary>
        /// Takes three digits from the trimmed phone number: after a leading '1', characters two to
        /// four ("1234567" gives 234), otherwise the first three ("9876543" gives 987). A number
        /// too short leaves the prefix empty, which, like any prefix that does not parse, yields
        /// Value_Missing.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            string phoneNumber = parserStack.Respondent.GetPhoneNo().Trim();

            string prefix = "";
            char indicatif = phoneNumber.Length > 0 ? phoneNumber[0] : ' ';
            if (indicatif == '1')
            {
                if (phoneNumber.Length >= 4)
                {
                    prefix = phoneNumber.Substring(1, 3);
                }
            }
            else if (phoneNumber.Length >= 3)
            {
                prefix = phoneNumber.Substring(0, 3);
            }

            double value;
            try
            {
                value = double.Parse(prefix);
            }
            catch (Exception)
            {
                value = Value_Missing;
            }

            parserStack.SetDoubleOperand(value);
        }
    }

    public class SystemVariableDollarO : SystemVariable
    {
        public SystemVariableDollarO()
            : base()
        {
            this.Value = "$O";
        }

        public override void Execute(ParserStack parserStack)
        {
            // Pushes 1 when the respondent is not blocked by quotas and 0 when blocked.
            if (parserStack.Respondent.IsBlockedByQuotas())
            {
                parserStack.SetDoubleOperand(0);
            }
            else
            {
                parserStack.SetDoubleOperand(1);
            }
        }
    }

    public class SystemVariableDollarD : SystemVariable
    {
        public SystemVariableDollarD()
            : base()
        {
            this.Value = "$D";
        }

        public override void Execute(ParserStack parserStack)
        {
            parserStack.SetDoubleOperand(DateToJulien(DateTime.Now));
        }

        /// <summary>
        /// Whole days between value and the fixed reference date built below, both taken as OLE
        /// Automation dates. Truncation goes toward zero, so a moment 1.5 days after the reference
        /// gives 1, and earlier moments give zero or negative counts. OA values up to 1 return 0.
        /// </summary>
        private double DateToJulien(DateTime value)
        {
            double dateToJulien;
            double d = value.ToOADate();
            DateTime JulianDate = new DateTime(1980, 1, 1);
            if (d <= 1)
            {
                dateToJulien = 0;
            }
            else
            {
                dateToJulien = Math.Truncate(d - JulianDate.ToOADate());
            }
            return dateToJulien;
        }
    }

    public class SystemVariableDollarJ : SystemVariable
    {
        public SystemVariableDollarJ()
            : base()
        {
            this.Value = "$J";
        }

        public override void Execute(ParserStack parserStack)
        {
            // DayOfWeek counts Sunday as 0, so adding 1 gives Sunday 1 through Saturday 7.
            parserStack.SetDoubleOperand((int)DateTime.Now.DayOfWeek+1);
        }
    }

    public class SystemVariableDollarH : SystemVariable
    {
        public SystemVariableDollarH()
            : base()
        {
            this.Value = "$H";
        }

        public override void Execute(ParserStack parserStack)
        {
            // Minutes since local midnight, truncated: 13:45:30 gives 825.
            double hoursInMinutes = Math.Truncate(DateTime.Now.TimeOfDay.TotalMinutes);
            parserStack.SetDoubleOperand(hoursInMinutes);
        }
    }

    public class SystemVariableDollarZ : SystemVariable
    {
        public SystemVariableDollarZ()
            : base()
        {
            this.Value = "$Z";
        }

        public override void Execute(ParserStack parserStack)
        {
            parserStack.SetDoubleOperand(parserStack.Respondent.GetTimeZone());
        }
    }

    public class SystemVariableDollarR : SystemVariable
    {
        public SystemVariableDollarR()
            : base()
        {
            this.Value = "$R";
        }

        /// <summary>
        /// Row of the respondent's current question: Value_Missing with no respondent, 1 when the
        /// current question name is empty, and otherwise that question's current row.
        /// </summary>
        public override void Execute(ParserStack parserStack)
        {
            int lineNo = Value_Missing;

            if (parserStack.Respondent != null)
            {
                string element = parserStack.Respondent.GetCurrentQuestion();
                lineNo = 1;

                if (element != "")
                {
                    lineNo = parserStack.Respondent.GetCurrentRow(element);
                }
            }

            parserStack.SetDoubleOperand(lineNo);
        }
    }

    public class SystemVariableDollarS : SystemVariable
    {
        public SystemVariableDollarS()
            : base()
        {
            this.Value = "$S";
        }

        public override void Execute(ParserStack parserStack)
        {
            parserStack.SetDoubleOperand(parserStack.Respondent.GetWorkStationNo());
        }
    }

    public class SystemVariableDollarV : SystemVariable
    {
        public SystemVariableDollarV()
            : base()
        {
            this.Value = "$V";
        }

        public override void Execute(ParserStack parserStack)
        {
            // Pushes 0 when there is no respondent.
            if (parserStack.Respondent != null)
            {
                parserStack.SetDoubleOperand(parserStack.Respondent.GetCallWaveNo());
            }
            else
            {
                parserStack.SetDoubleOperand(0);
            }
        }
    }

    public class SystemVariableDatabaseId : SystemVariable
    {
        public SystemVariableDatabaseId()
            : base()
        {
            this.Value = "$F";
        }

        public override void Execute(ParserStack parserStack)
        {
            // Nothing is pushed when Respondent is null.
            if (parserStack.Respondent != null)
            {
                parserStack.SetDoubleOperand(parserStack.Respondent.GetDatabaseID());
            }
        }
    }

    public class SystemVariableProjectId : SystemVariable
    {
        public SystemVariableProjectId()
            : base()
        {
            this.Value = "$X";
        }

        public override void Execute(ParserStack parserStack)
        {
            // Nothing is pushed when Respondent is null.
            if (parserStack.Respondent != null)
            {
                parserStack.SetDoubleOperand(parserStack.Respondent.GetProjectID());
            }
        }
    }

    public class SystemVariableCollectMode : SystemVariable
    {
        public SystemVariableCollectMode()
            : base()
        {
            this.Value = "$M";
        }

        public override void Execute(ParserStack parserStack)
        {
            // Nothing is pushed when Respondent is null.
            if (parserStack.Respondent != null)
            {
                parserStack.SetDoubleOperand(parserStack.Respondent.GetDataCollectionMode());
            }
        }
    }

    public class SystemVariableRespondentPhoneNumber : SystemVariable
    {
        public SystemVariableRespondentPhoneNumber()
            : base()
        {
            this.Value = "$N";
        }

        public override void Execute(ParserStack parserStack)
        {
            // Parses the whole phone number as a double. A parse failure or a null respondent
            // leaves 0, unlike $C, which reports Value_Missing.
            double value = 0;

            if (parserStack.Respondent != null)
            {
                try
                {
                    value = double.Parse(parserStack.Respondent.GetPhoneNo());
                }
                catch (Exception)
                { }
            }

            parserStack.SetDoubleOperand(value);
        }
    }

    public class SystemVariableDialingMode : SystemVariable
    {
        public SystemVariableDialingMode()
            : base()
        {
            this.Value = "$G";
        }

        public override void Execute(ParserStack parserStack)
        {
            if (parserStack.Respondent != null)
            {
                if (parserStack.Respondent != null)
                {
                    // The dialing-mode integer is pushed as a double; nothing is pushed when
                    // Respondent is null.
                    parserStack.SetDoubleOperand((double)parserStack.Respondent.GetDialingMode());
                }
            }
        }
    }
}
