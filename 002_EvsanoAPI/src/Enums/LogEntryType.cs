/*
 * Byte-backed severities, implicitly 0 to 2, from Information to Error.
 */
namespace Evsano.API.Enums
{
    public enum LogEntryType : byte
    {
        Information,
        Warning,
        Error
    }
}
