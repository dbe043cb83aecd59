/*
 * Replication states in a byte. Unknown and ClientInactive both equal 0, so a stored 0 cannot tell
 * them apart.
 */
namespace Evsano.API.Enums
{
    public enum ReplicationStatus : byte
    {
        Unknown = 0,
        ClientInactive = 0,
        SurveyActive = 1,
        SurveyInactive = 2,
        ResponsesCountMismatch = 3,
        DataOutOfDate = 4,
        QuestionnaireNotPublished = 5
    }
}
