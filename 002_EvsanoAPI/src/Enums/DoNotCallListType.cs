/*
 * How the do-not-call list applies, from 0 to 2, with DoNotUse as zero.
 */
namespace Evsano.API.Enums
{
    public enum DoNotCallListType
    {
        DoNotUse = 0,
        Enforce = 1,
        EnforceWithExpiration = 2
    }
}
