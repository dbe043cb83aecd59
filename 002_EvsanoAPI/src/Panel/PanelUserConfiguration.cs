/*
 * Single-id holders scoping a user configuration to one panel or one survey.
 */
using Evsano.API.Enums;

namespace Evsano.API.Panel
{
    public class PanelUserConfiguration
    {
        public int PanelId { get; set; }
    }

    public class SurveyUserConfiguration
    {
        public int SurveyId { get; set; }
    }
}
