/*
 * Byte-backed data source kinds from 0 to 4, with SQLServer as zero.
 */
namespace Evsano.API.Enums
{
    public enum DataSourceType : byte
    {
        SQLServer = 0,
        OleDB     = 1,
        Oracle    = 2,
        ODBC      = 3,
        Legacy = 4
    }
}
