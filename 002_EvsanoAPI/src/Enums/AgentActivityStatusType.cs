/*
 * Byte-backed agent activity states, with None as zero.
 */
namespace Evsano.API.Enums
{
    public enum AgentActivityStatusType : byte
    {
        None    = 0,
        Idle    = 1,
        InInterview    = 2
    }
}
