using Evsano.API.Entities;

namespace Torrira.SurveyEngine.Parser
{
    /// <summary>
    /// Provides variable definitions by name for the parser and for answer conversion.
    /// </summary>
    public interface IVariableDataProvider
    {
        /// <summary>
        /// Fastest way to get the variable names from a VariableDataProvider, as the parser need only check names.
        /// </summary>
        string[] GetVariableNames();

        /// <summary>
        /// ParserRespondent checks the result for null in the WR test but not in value conversion.
        /// </summary>
        IVariable GetVariable(string variableName);
    }
}
