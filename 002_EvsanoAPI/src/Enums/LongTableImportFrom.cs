/*
 * Long table import sources from 1 to 4; zero has no member.
 */
namespace Evsano.API.Enums
{
    public enum LongTableImportFrom
    {
        Text = 1,
        Excel = 2,
        Access = 3,
        Sql = 4,
    }
}
