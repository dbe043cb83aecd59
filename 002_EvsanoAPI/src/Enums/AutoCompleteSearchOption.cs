/*
 * Int-backed autocomplete match modes: contains, starts with, or exact.
 */
namespace Evsano.API.Enums
{
    public enum AutoCompleteSearchOption : int
    {
        Contains = 0,
        StartsWith = 1,
        Exact = 2
    }
}
