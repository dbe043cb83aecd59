/*
 * Carries a section, a position and an error text, all as strings. Each time Message is read, it
 * formats them as arguments 0, 1 and 2 of the InvalidActionPropertyFormula resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class InvalidActionPropertyFormulaException : ApplicationException
    {
        public string Section { get; set; }
        public string Position { get; set; }
        public string ErrorMessage { get; set; }

        public InvalidActionPropertyFormulaException(string _section, string _position, string _errorMessage)
        {
            Section = _section;
            Position = _position;
            ErrorMessage = _errorMessage;
        }

        public override string Message
        {
            get
            {
                return string.Format(Resources.Exceptions.InvalidActionPropertyFormula, Section, Position, ErrorMessage);
            }
        }
    }
}
