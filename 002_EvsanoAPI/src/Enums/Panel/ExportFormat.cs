/*
 * Export file formats: CSV is 0 and Excel is 1.
 */
namespace Evsano.API.Enums.Panel
{
    public enum ExportFormat
    {
        CSV,
        Excel,
    }
}
