/*
 * Defines a syntax-error exception that holds the expression and an integer position. Three
 * subclasses differ from it only in the resource text they pass up to the base.
 */
namespace Evsano.API.Exceptions
{
    public class SkipLogicInvalidSyntaxException : TorriraTranslatableException
    {
        public string Expression { get; set; }
        public int Position { get; set; }

        /// <summary>
        /// The public constructor supplies the generic SkipLogicInvalidSyntax text. Subclasses call
        /// the protected constructor to substitute their own text.
        /// </summary>
        public SkipLogicInvalidSyntaxException(string expression, int position) : this(Resources.Exceptions.SkipLogicInvalidSyntax, expression, position)
        {
        }

        protected SkipLogicInvalidSyntaxException(string msg, string expression, int position) : base(msg)
        {
            Expression = expression;
            Position = position;
        }

        public override string Message
        {
            get
            {
                // ErrorMessage is inherited from TorriraTranslatableException, which receives msg.
                // It is used as a format string with no arguments, so doubled braces collapse and
                // a placeholder such as {0} throws FormatException.
                return string.Format(ErrorMessage);
            }
        }
    }

    /// <summary>
    /// The subclasses add no members; a handler for SkipLogicInvalidSyntaxException catches all
    /// three.
    /// </summary>
    public class SkipLogicMissingLeftParentheseException : SkipLogicInvalidSyntaxException
    {
        public SkipLogicMissingLeftParentheseException(string expression, int position) : base(Resources.Exceptions.SkipLogicMissingLeftParenthesis, expression, position)
        {
        }
    }

    public class SkipLogicMissingRightParentheseException : SkipLogicInvalidSyntaxException
    {
        public SkipLogicMissingRightParentheseException(string expression, int position) : base(Resources.Exceptions.SkipLogicMissingRightParenthesis, expression, position)
        {
        }
    }

    public class SkipLogicMissingOperatorException : SkipLogicInvalidSyntaxException
    {
        public SkipLogicMissingOperatorException(string expression, int position) : base(Resources.Exceptions.SkipLogicMissingOperator, expression, position)
        {
        }
    }
}
