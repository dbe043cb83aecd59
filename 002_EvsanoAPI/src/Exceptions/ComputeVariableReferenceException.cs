/*
 * Holds one variable name and formats it as argument 0 of the DuplicateIVariable resource string
 * whenever Message is read.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class ComputeVariableReferenceException : ApplicationException
    {
        public string VariableName { get; set; }

        public ComputeVariableReferenceException(string _variableName)
        {
            VariableName = _variableName;
        }

        public override string Message
        {
            get
            {
                return string.Format(Resources.Exceptions.DuplicateIVariable, VariableName);
            }
        }
    }
}
