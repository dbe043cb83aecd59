/*
 * Carries the enabled open-end analysis variables as one string.
 */
using Evsano.Framework;

namespace A4Survey.Areas.Survey.Analyze.Models
{
    public class OpenEndAnalysisModel
    {
        public string EnabledVariables { get; set; }
    }
}
