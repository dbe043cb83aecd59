using Evsano.API.Enums;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// The survey status warning (Shared/Controls/_SurveyStatusWarning) the analytics pages show while the survey's
    /// reporting data is not ready: the survey and its replication status. Written from its callers (the survey
    /// analytics controllers' VerifySurveyStatus).
    /// </summary>
    public class StatusWarningModel
    {
        public int SurveyId { get; set; }

        public ReplicationStatus ReplicationStatus { get; set; }
    }
}
