/*
 * Report kinds numbered implicitly from zero; the first three share names with A4SReportType, but
 * the two enums are separate types.
 */
namespace Evsano.API.Enums
{
    public enum CommandCenterReportType
    {
        Quotas,
        OpenEnd,
        CrossTab,
        Productivity,
        Questionnaire,
        CallResult,
        Monitoring,
        CapiTracking,
        PauseTime,
        CallInbound
    }
}
