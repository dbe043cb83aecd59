/*
 * Declares the contracts the expression evaluator reads from: the questionnaire and its variables,
 * quota strata, and the respondent whose answers and session data the operators and system
 * variables query. Rows are counted from 1 as ParserStack uses them, enumerating rows 1 through
 * GetRowCount.
 */
namespace MISAREN.ExpressionParser
{
    using System.Collections;

    #region Global Interfaces of ParserSolver

    /// <summary>
    /// Parser enumerates variable names by index from 0 to GetVariableCount() - 1. When GetVariable
    /// returns null, the '=' operator treats the name as unknown and compares false.
    /// </summary>
    public interface IQuestionnaire
    {
        IQuestionnaireVariable GetVariable(string _variableName);
        int GetVariableCount();
        string GetVariableName(int _index);
    }

    public interface IQuestionnaireVariable
    {
        bool CanSkipCodeValidation();
        int GetAnswerMaxLength();
        string GetChoiceCode(int _index);
        int GetChoiceCount();
        ArrayList GetChoices();
        string GetChoiceLabel(int _index, string _languageId);
        int GetId();
        bool GetLoopingEnabled();
        int GetLoopSize();
        /// <summary>
        /// A value of 0 makes '=' compare the whole answer text instead of testing for a code.
        /// </summary>
        int GetMaxAnswerCount();
        string GetName();
        /// <summary>
        /// Matrix calculations require every question inside one operand to share this id.
        /// </summary>
        int GetQuestionBlockId();
    }

    public interface IQuotas
    {
        int GetStrataCount();
        int GetQuota(int stratum);
        int GetFrequency(int stratum);
        int GetOnline(int stratum);
        ArrayList GetStratumIds();
        bool IsClosed(int stratum);
    }

    public interface IRespondent
    {
        /// <summary>
        /// The evaluator calls Trim or ToUpper on the returned text.
        /// </summary>
        string GetAnswer(string variableName, int row);
        string GetAnswer(string variableName, int row, int answerIndex);
        double GetNumericAnswer(string variableName, int row);
        int GetAnswerCount(string variableName, int row);
        void SetAnswer(string variableName, int row, string value);
        void SetAnswer(string variableName, int row, int answerIndex, string value);
        int GetRowCount(string variableName);
        int GetCurrentRow(string variableName);
        void SetCurrentRow(string variableName, int value);
        bool TestCodeIsPartOfAnswer(string variableName, int row, string code);
        bool BelongToQuotaCell(int stratum);
        string GetAnswerForPiping(string variableName, int row, int answerIndex);

        int GetInterviewDuration();
        int GetHistoryLogCount();
        int GetCaseId();
        string GetPhoneNo();
        bool IsBlockedByQuotas();
        int GetTimeZone();
        string GetCurrentQuestion();
        int GetWorkStationNo();
        int GetCallWaveNo();
        int GetDatabaseID();
        int GetProjectID();
        int GetDataCollectionMode();
        string GetLanguage();
        ArrayList GetStratumIds();
        int GetDialingMode();
        void SetDialingMode(int value);
    }
    #endregion
}
