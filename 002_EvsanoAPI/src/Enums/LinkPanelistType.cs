/*
 * Byte-backed panelist linking modes from 0 to 4, with DoNotLink as zero.
 */
namespace Evsano.API.Enums
{
    public enum LinkPanelistType : byte
    {
        DoNotLink = 0,
        LinkByPanelistId = 1,
        LinkByEmail = 2,
        LinkByUsername = 3,
        LinkByPhone = 4,

    }
}
