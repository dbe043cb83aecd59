/*
 * Picks one of three messages from two flags, and formats the variable name in only for the
 * duplicate case.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class QuestionVariableNameException : ApplicationException
    {
        public string VariableName { get; set; }
        public bool IsDuplicated { get; set; }
        public bool IsEmpty { get; set; }

        public QuestionVariableNameException(string _variableName, bool _isDuplicated = false, bool _isEmpty = false)
        {
            VariableName = _variableName;
            IsDuplicated = _isDuplicated;
            IsEmpty = _isEmpty;
        }

        public override string Message
        {
            get
            {
                // IsDuplicated is tested first, so both flags set still yields
                // DuplicateVariableNames. IsEmpty alone gives UnexpectedError, and neither flag
                // gives VariableNameDifferent.
                if (IsDuplicated)
                {
                    return string.Format(Resources.Exceptions.DuplicateVariableNames, VariableName);
                }
                else if (IsEmpty)
                {
                    return Resources.Exceptions.UnexpectedError;
                }
                else
                {
                    return Resources.Exceptions.VariableNameDifferent;
                }
            }
        }
    }
}
