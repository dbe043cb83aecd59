using System;

namespace Evsano.API.Exceptions
{
    /// <summary>
    /// The execution condition of a pre-load or post-answer action does not parse: which actions, the
    /// action's position and the parser's error, as InvalidActionPropertyFormulaException gives them
    /// for an action's formula.
    /// </summary>
    public class InvalidSyntaxException : ApplicationException
    {
        public string Section { get; set; }
        public string Position { get; set; }
        public string ErrorMessage { get; set; }

        public InvalidSyntaxException(string _section, string _position, string _errorMessage)
        {
            Section = _section;
            Position = _position;
            ErrorMessage = _errorMessage;
        }

        public override string Message
        {
            get
            {
                return string.Format(Resources.Exceptions.SkipLogicInvalidSyntax, Section, Position, ErrorMessage);
            }
        }
    }
}
