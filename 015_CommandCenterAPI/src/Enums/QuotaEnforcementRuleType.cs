/*
 * Members have no explicit values, so they are 0, 1 and 2, and reordering them changes their
 * values.
 */
namespace CommandCenter.API.Enums
{
    public enum QuotaEnforcementRuleType
    {
        AllowOnClosedStrata,
        AllowOnClosedStrataButWarn,
        ProhibitInterviewsOnClosedStrata
    }
}
