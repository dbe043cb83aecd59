/*
 * Short-backed, with a single member, NullValue, equal to -1.
 */
namespace Evsano.API.Enums
{
    public enum EmailNumberSentType : short
    {
        NullValue = -1
    }
}
