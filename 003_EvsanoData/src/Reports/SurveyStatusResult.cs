/*
 * Holds report view settings with defaults: ExportAllSections and OptionsOpened are true,
 * FiltersOpened is false, and Filter is an unfiltered ReportFilter that JavaScriptSerializer skips
 * through ScriptIgnore.
 */
using System.Web.Script.Serialization;

namespace Evsano.Data.Reports
{
    public class SurveyStatusResult
    {
        [ScriptIgnore]
        public ReportFilter Filter { get; set; }

        public bool ExportAllSections { get; set; }

        public bool OptionsOpened { get; set; }

        public bool FiltersOpened { get; set; }

        // ctor
        public SurveyStatusResult()
        {
            ExportAllSections = true;
            OptionsOpened = true;
            FiltersOpened = false;
            Filter = new ReportFilter();
        }
    }
}
