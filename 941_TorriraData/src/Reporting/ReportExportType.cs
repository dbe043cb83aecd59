/*
 * Numeric codes for the report export formats: Excel, PDF and HTML.
 */
namespace Torrira.Data.Reporting
{
    public enum ReportExportType
    {
        Excel = 1,
        Pdf = 2,
        Html=3,
    }
}
