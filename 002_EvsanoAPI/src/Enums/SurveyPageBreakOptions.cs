/*
 * Page break choices in a byte, numbered 1 to 4, and no member is 0.
 */
namespace Evsano.API.Enums
{
    public enum SurveyPageBreakOptions : byte
    {
        Manual = 1,
        AutoAfterQuestion = 2,
        AutoAfterBlock = 3,
        Previous_And_Next_Pages = 4
    }
}
