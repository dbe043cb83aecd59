/*
 * Respondent record extended with panelist and sample ids, fixed at construction, and an optional
 * point count that stays null until set.
 */
using Evsano.API.Panel;
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.DAL.Panel
{
    public class PanelistData : RespondentData, IPanelist
    {
        public PanelistData(int panelistId, int sampleId)
        {
            this.PanelistId = panelistId;
            this.SampleId = sampleId;
        }

        public int PanelistId { get; private set; }

        public int SampleId { get; private set; }

        public int? Points { get; set; }
    }
}
