/*
 * Assignment filter in a byte, where All uses 255, the largest byte value.
 */
namespace Evsano.API.Enums
{
    public enum RespondentAssignment : byte
    {
        Unassigned = 0,
        Assigned = 1,
        All = 255
    }
}
