using Evsano.API.Analyze.DTO;
using Evsano.API.Enums;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// The response filter of a survey dashboard, as the NPS analytics controller builds it and the dashboard
    /// filter views show it: the filter being applied and the kind of dashboard it filters.
    /// </summary>
    public class AdvancedFiltersModel
    {
        public FilterDTO Filter { get; set; }

        public DashboardTypeEnum DashboardType { get; set; }
    }
}
