/*
 * Text encodings, numbered implicitly from zero with Windows1252 first.
 */
namespace Evsano.API.Enums
{
    public enum EncodingType
    {
        Windows1252,
        Unicode,
        UTF8,
        ASCII
    }
}
