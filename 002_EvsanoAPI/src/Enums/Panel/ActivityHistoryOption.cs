/*
 * Byte-backed panel activity-history options, numbered 0 to 8 in declaration order with no
 * explicit values; adding a member mid-list shifts every later number.
 */
namespace Evsano.API.Enums.Panel
{
    public enum ActivityHistoryOption : byte
    {
        SurveyCompletedSince,
        DaysBetweenEmailSentAndSurveyStarted,
        SurveyStartedSince,
        LastSurveyActivitySince,
        EmailSentSince,
        LastSurveyResult,
        EmailSent,
        PanelistCreatedSince,
        PanelistConfirmedSince
    }
}
