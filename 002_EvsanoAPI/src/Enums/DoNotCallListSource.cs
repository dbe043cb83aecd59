/*
 * Byte-backed origin of an entry: the agent member (0) or UserAction (1).
 */
namespace Evsano.API.Enums
{
    public enum DoNotCallListSource : byte
    {
        TorriraAgent = 0,
        UserAction = 1
    }
}
