/*
 * Respondent state filter: All is zero, followed by Active and Inactive.
 */
namespace CommandCenter.API.Enums
{
    public enum RespondentStateEnum
    {
        All = 0,
        Active = 1,
        Inactive = 2
    }
}
