using System.Collections;

namespace uLegacyParser
{
    /// <summary>
    /// The questionnaire an expression is checked against: its variables by name and by index.
    /// </summary>
    public interface IQuestionnaire
    {
        IQuestionnaireVariable GetVariable(string variableName);
        int GetVariableCount();
        string GetVariableName(int index);
    }

    /// <summary>
    /// One questionnaire variable: its choices, its looping (roster) settings and how many answers
    /// it takes.
    /// </summary>
    public interface IQuestionnaireVariable
    {
        bool CanSkipCodeValidation();
        int GetAnswerMaxLength();
        string GetChoiceCode(int index);
        int GetChoiceCount();
        ArrayList GetChoices();
        string GetChoiceLabel(int index, string languageId);
        int GetId();
        bool GetLoopingEnabled();
        int GetLoopSize();
        int GetMaxAnswerCount();
        string GetName();
        int GetQuestionBlockId();
    }

    /// <summary>
    /// The quota cells (strata) that the QT functions read.
    /// </summary>
    public interface IQuotas
    {
        int GetStrataCount();
        int GetQuota(int stratum);
        int GetFrequency(int stratum);
        int GetOnline(int stratum);
        ArrayList GetStratumIds();
        bool IsClosed(int stratum);
    }

    /// <summary>
    /// The respondent an expression is evaluated for: answers by variable and row, and the values
    /// behind the "$" system variables.
    /// </summary>
    public interface IRespondent
    {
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
        string GetAnswerForPiping(string variableName, int answerIndex, int row);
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
    }

    /// <summary>
    /// A parsed expression as TLegacyParser returns it: whether it is valid, the error it gave, and
    /// its value for a respondent.
    /// </summary>
    public interface ILegacyExpression
    {
        bool IsValid();
        int GetErrorId();
        string GetErrorMessage();
        string GetExpression();
        bool GetBooleanResultThreadSafe(IRespondent respondent, IQuotas quotas);
        double GetNumericResultThreadSafe(IRespondent respondent, IQuotas quotas);
    }

    /// <summary>
    /// The format of one element in GetExecutionStack's JSON array: class, priority, value,
    /// argument count, then the separating comma.
    /// </summary>
    internal static class JsonFormats
    {
        internal const string json = "{\"type\":\"%s\",\"priority\":\"%d\",\"value\":\"%s\",\"argcount\":\"%s\"}%s";
    }
}

namespace uLegacyParser.Units
{
    using System;
    using System.Diagnostics;
    using System.Globalization;

    /// <summary>
    /// The uLegacyParser unit: its debug switches and the helpers its classes share.
    /// </summary>
    internal static class uLegacyParser
    {
        /// <summary>Trace switches for the function, operand and roster-function code paths; all off by default.</summary>
        internal static bool gFunctionDebug;
        internal static bool gOperandDebug;
        internal static bool gRosterFunctionsDebug;

        internal static void WriteDebugLog(string message)
        {
            Trace.WriteLine(message, "uLegacyParser");
        }

        /// <summary>Builds a new element of the same class as a keyword table's prototype.</summary>
        internal static object CreateInstance(Type type)
        {
            return Activator.CreateInstance(type, true);
        }

        /// <summary>True when the text is a number written with "." as the decimal separator.</summary>
        internal static bool StringIsFloat(string value)
        {
            double result;
            return !string.IsNullOrEmpty(value) && double.TryParse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out result);
        }
    }
}
