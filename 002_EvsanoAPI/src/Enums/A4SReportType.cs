/*
 * Report kinds, numbered implicitly from zero in declaration order.
 */
namespace Evsano.API.Enums
{
    public enum A4SReportType
    {
        Quotas,
        OpenEnd,
        CrossTab,
        QuickResults,
        SurveyStatus,
        OfflineActivity
    }
}
