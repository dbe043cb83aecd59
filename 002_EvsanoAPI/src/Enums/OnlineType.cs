/*
 * Int-backed online filters from 0 to 3, with All as zero.
 */
namespace Evsano.API.Enums
{
    public enum OnlineType : int
    {
        All = 0,
        Online = 1,
        NotOnline = 2,
        Offline = 3,
    }
}
