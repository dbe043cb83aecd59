/*
 * Respondent source filters numbered 0 to 2, with Anonymous as the default.
 */
namespace Evsano.API.Enums
{
    public enum SourceFilterType
    {
        Anonymous = 0,
        Identified = 1,
        Interviewer = 2
    }
}
