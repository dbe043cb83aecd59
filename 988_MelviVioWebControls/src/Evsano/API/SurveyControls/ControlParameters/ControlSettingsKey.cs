/*
 * Holds only string constants, so there is no state and no call order to keep. Each is a const, so
 * its value is compiled into every caller. A changed value takes effect in a caller only once that
 * caller is rebuilt, and settings already stored under the old key are no longer found.
 */
namespace Evsano.API.SurveyControls.ControlParameters
{
    /// <summary>
    /// Names of the question settings that the text, timer, highlighter and total-grid controls
    /// read; each name is the setting's key as stored.
    /// </summary>
    public static class ControlSettingsKey
    {
        /// <summary>
        /// Each value is spelled exactly as its constant's name, and the constants run in
        /// alphabetical order. A new key added in that spelling and order keeps duplicates easy to
        /// spot.
        /// </summary>
        public const string Action = "Action";
        public const string CaseMode = "CaseMode";
        public const string ClickCountVariableName = "ClickCountVariableName";
        public const string DefaultValue = "DefaultValue";
        public const string DisplayOrder = "DisplayOrder";
        public const string FirstClickVariableName = "FirstClickVariableName";
        public const string HighlightFormat = "HighlightFormat";
        public const string Label = "Label";
        public const string LastClickVariableName = "LastClickVariableName";
        public const string LeftLabel = "LeftLabel";
        public const string Location = "Location";
        public const string LowerBoundNotFulfilledMessage = "LowerBoundNotFulfilledMessage";
        public const string MaxAnswerLength = "MaxAnswerLength";
        public const string MaxValue = "MaxValue";
        public const string MinValue = "MinValue";
        public const string MultiLine = "MultiLine";
        public const string RightLabel = "RightLabel";
        public const string SecondToAction = "SecondToAction";
        public const string Show = "Show";
        public const string TimeFormat = "TimeFormat";
        public const string TotalRowLabel = "TotalRowLabel";
        public const string TotalTimeVariableName = "TotalTimeVariableName";
        public const string Type = "Type";
        public const string UpperBoundNotFulfilledMessage = "UpperBoundNotFulfilledMessage";
    }
}
