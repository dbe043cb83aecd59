/*
 * Collection modes, where StandardWeb is 2 and no member holds 0.
 */
namespace Evsano.API.Enums
{
    public enum ProjectCollectModeType
    {
        StandardWeb = 2
    }
}
