/*
 * Carries a variable name, a question name and a section, and overrides Message to format them, in
 * that order, into the DeleteComputeVariableConflict resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class ComputeVariableDeleteConflict : ApplicationException
    {
        public string VariableName { get; set; }
        public string QuestionName { get; set; }
        public string Section { get; set; }

        public ComputeVariableDeleteConflict(string _variableName, string _questionName, string _section)
        {
            VariableName = _variableName;
            QuestionName = _questionName;
            Section = _section;
        }

        public override string Message
        {
            get
            {
                // Arguments are read at call time, so a property changed after construction shows
                // up in the text.
                return string.Format(Resources.Exceptions.DeleteComputeVariableConflict, VariableName, QuestionName, Section);
            }
        }
    }
}
