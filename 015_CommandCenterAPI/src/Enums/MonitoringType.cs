/*
 * Two monitoring measures; QuestionsThatCount is zero and therefore the default.
 */
namespace CommandCenter.API.Enums
{
    public enum MonitoringType
    {
        QuestionsThatCount = 0,
        MinDuration = 1
    }
}
