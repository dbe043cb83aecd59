/*
 * Byte-backed, with Server as zero and Keep as one.
 */
namespace Evsano.API.Enums
{
    public enum CaseAssignmentRuleStatus : byte
    {
        Server = 0,
        Keep = 1
    }
}
