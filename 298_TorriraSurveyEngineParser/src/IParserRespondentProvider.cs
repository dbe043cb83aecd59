using Evsano.API;
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.Parser
{
    /// <summary>
    /// This interface exposes some of the methods found on uSurvey.IRespondent
    /// We do this for performance reasons: there are execution paths through the parser where we know
    /// the parser is not going to use the additional functionality provided by
    /// the full uSurvey.IRespondent.
    /// This interface gets sent to the parser and allows us to provide an implementation
    /// aimed at performance.
    /// </summary>
    public interface IParserRespondentProvider
    {
        /// <summary>
        /// Variable definitions used to convert stored answers and to resolve WR choice checks.
        /// </summary>
        IVariableDataProvider VariableDataProvider { get; }

        Evsano.API.SurveyEngine.IRespondent Respondent { get; }

        /// <summary>
        /// Strata the respondent is in; ParserRespondent copies them for GetStratumIds.
        /// </summary>
        IRespondentStrata Strata { get; }

        bool RespondentBelongsToStratum(int stratum);

        bool AreQuotasMetOrClosed();

        int GetBlockMatrixCount(string variableName);

        int GetBlockMatrix(string variableName);

        void SetBlockMatrix(string variableName, int value);

        /// <summary>
        /// Returns null when the variable has no answer in that row; callers rely on this to report
        /// empty values.
        /// </summary>
        Answer GetAnswer(string variableName, int matrix);

        /// <summary>
        /// ParserRespondent never sets isSecuredTemporaryVariable, so its writes always use the
        /// default.
        /// </summary>
        void SetAnswer(Answer answer, bool isSecuredTemporaryVariable = false);

        /// <summary>
        /// ParserRespondent always passes 1 as answerIndex here.
        /// </summary>
        string GetAnswerTextFromCode(string variableName, int row, int answerIndex);

        string GetCurrentVariableName();

        int SurveyId { get; }

        int GetVariableIdFromName(string variableName);

        string GetPhoneNo();

        int GetWorkStationNo();
    }
}
