namespace Evsano.API.Enums
{
    public enum SurveyPageBreakOptions : byte
    {
        Manual = 1,
        AutoAfterQuestion = 2,
        AutoAfterBlock = 3
    }
}
