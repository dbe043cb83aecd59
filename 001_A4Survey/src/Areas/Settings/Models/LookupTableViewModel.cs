/*
 * Tells the lookup tables view whether editing is allowed and whether the lookup table feature is
 * on.
 */
using System.Dynamic;
using System.Web;
using Evsano.API.Survey;
using Evsano.Data;
using Evsano.Model.ClientDatabase;

namespace A4Survey.Areas.Settings.Models
{
    public class LookupTableViewModel
    {
        public bool CanModify { get; set; }
        public bool IsLookUpTableFeatureEnabled { get; set; }
    }
}
