/*
 * Byte-backed host environments from 0 to 8; Unknown is zero, so a default value reads Unknown.
 */
namespace Evsano.API.Enums
{ 
    public enum Host : byte
    {
        Unknown   = 0,
        Na1       = 1,
        Na2       = 2,
        Dev       = 3,
        LocalHost = 4,
        Internal = 5,
        Local = 6,
        NorthAmerica = 7,
        NorthAmerica2 = 8,
    }
}
