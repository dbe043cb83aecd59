/*
 * Resolves a variable name by matching it against a fixed list of built-in system variables, and
 * falls back to a plain Variable when nothing matches. The list is built lazily on the first
 * ResolveVariable call and kept for the life of the instance. Each resolution returns a fresh
 * copy, so callers never share or alter the list's entries.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Torrira.Data
{
    /// <summary>
    /// This class is used for all variable related operations
    /// </summary>
    public class VariableData
    {
        /// <summary>
        /// Null until Initialize runs, and IsInitialized tests exactly that.
        /// </summary>
        private List<Variable> systemVariables;

        protected VariableData()
        {
        }

        /// <summary>
        /// Create a new instance of the variable data instance
        /// </summary>
        internal static VariableData CreateInstance()
        {
            return new VariableData();
        }

        private bool IsInitialized
        {
            get
            {
                return systemVariables != null;
            }
        }

        /// <summary>
        /// Initialize all system variables in the System Variable collection.
        /// </summary>
        private void Initialize()
        {
            if (IsInitialized)
            {
                return;
            }

            // Order matters here, because ResolveVariable returns the first entry that matches.
            systemVariables = new List<Variable>();
            systemVariables.Add(new SystemVariablePriority());
            systemVariables.Add(new SystemVariableProjectName());
            systemVariables.Add(new SystemVariableRecordNo());
            systemVariables.Add(new SystemVariableAgentId());
            systemVariables.Add(new SystemVariableAgentUserName());
            systemVariables.Add(new SystemVariablePhoneNo());
            systemVariables.Add(new SystemVariableLanguage());
            systemVariables.Add(new SystemVariableLastCallDate());
            systemVariables.Add(new SystemVariableLastCallWeekDay());
            systemVariables.Add(new SystemVariableLastCallStartTime());
            systemVariables.Add(new SystemVariableCallDurationInSeconds());
            systemVariables.Add(new SystemVariableCallDurationInMinutes());
            systemVariables.Add(new SystemVariableLastQuestionFilled());
            systemVariables.Add(new SystemVariableCallCount());
            systemVariables.Add(new SystemVariableLastCallResult());
            systemVariables.Add(new SystemVariableCallBackDate());
            systemVariables.Add(new SystemVariableStatusQuota());
            systemVariables.Add(new SystemVariableRecordLineNumber());
        }

        /// <summary>
        /// Resolve a variable name to a full variable instance.
        /// </summary>
        /// <param name="_name">The variable name to resolve</param>
        /// <returns>A resulting variable instance</returns>
        public Variable ResolveVariable(string _name)
        {
            if (!IsInitialized)
            {
                Initialize();
            }

            // A blank or whitespace-only name yields a variable with an empty name and display
            // name. A null name throws on Trim.
            if (_name.Trim().Length == 0)
            {
                return new Variable("", "");
            }

            foreach (Variable variable in this.systemVariables)
            {
                // The input is trimmed, upper-cased and compared exactly against DollarName, then
                // Name, then ShortName. For example, " $q " becomes "$Q" and matches the
                // record-number entry's dollar name.
                if (_name.Trim().ToUpper() == variable.DollarName)
                {
                    // Clone is not virtual, so this call runs Variable.Clone and returns a plain
                    // Variable copying every field, not an instance of the subclass.
                    return variable.Clone();
                }

                if (_name.Trim().ToUpper() == variable.Name)
                {
                    return variable.Clone();
                }

                if (_name.Trim().ToUpper() == variable.ShortName)
                {
                    return variable.Clone();
                }

            }

            // An unknown name comes back with the untrimmed input as both its name and display
            // name, and no SQL table or field is set.
            return new Variable(_name, _name);
        }//end resolve variable
    }//end class def
}
