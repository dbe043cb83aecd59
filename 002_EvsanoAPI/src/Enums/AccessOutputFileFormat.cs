/*
 * Two Access output formats with implicit values 0 and 1.
 */
namespace Evsano.API.Enums
{
    public enum AccessOutputFileFormat
    {
        Access2003,
        Access2007
    }
}
