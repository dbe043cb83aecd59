
/*
 * Declares per-section report settings: pager size, chart type and open state.
 */
namespace Evsano.Data.Reports
{
    public interface IReportSectionData
    {
        int PagerSize { get; set; }
        ChartType Chart { get; set; }

        bool IsSectionOpened();
    }
}
