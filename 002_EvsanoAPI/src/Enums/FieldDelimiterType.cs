/*
 * Byte-backed delimiters, implicitly 0 to 2, with Comma first.
 */
namespace Evsano.API.Enums
{
    public enum FieldDelimiterType : byte
    {
        Comma,
        SemiColon,
        Tab
    }
}
