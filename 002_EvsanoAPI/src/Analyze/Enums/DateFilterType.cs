/*
 * Byte-backed date filter choices; None is 0, so it is the default.
 */
namespace Evsano.API.Analyze.Enums
{
    public enum DateFilterType : byte
    {
        None, Today, Yesterday, CurrentWeek, CurrentMonth, Custom,
    }
}
