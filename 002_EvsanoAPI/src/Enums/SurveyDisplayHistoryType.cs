/*
 * Survey display history entries numbered 1 to 6, and none is 0.
 */
namespace Evsano.API.Enums
{
    public enum SurveyDisplayHistoryType
    {
        Displayed = 1,
        Skipped = 2,
        SkippedBlock = 3,
        Hidden = 4,
        Inactive = 5,
        Branching = 6
    }
}
