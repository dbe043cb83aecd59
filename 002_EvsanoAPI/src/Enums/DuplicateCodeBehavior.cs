/*
 * Byte-backed handling of duplicate codes: Ignore (0) or Abort (1).
 */
namespace Evsano.API.Enums
{
    public enum DuplicateCodeBehavior : byte
    {
        Ignore = 0,
        Abort = 1
    }
}
