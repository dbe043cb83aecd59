/*
 * Carries a panel's survey totals and an SMS flag for the panel overview view.
 */
using Evsano.API.Panel;
using Evsano.API.SAT;

namespace A4Survey.Areas.Panel.ViewModels
{
    public class PanelOverviewViewModel
    {
        public PanelSurveyTotalsDTO Totals { get; set; }

        public bool HasSMS { get; set; }
    }
}
