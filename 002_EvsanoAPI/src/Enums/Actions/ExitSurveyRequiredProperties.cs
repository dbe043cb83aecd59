/*
 * The only required ExitSurvey property, Status, is 0 as in ExitSurveyProperties.
 */
namespace Evsano.API.Enums.Actions
{
    public enum ExitSurveyRequiredProperties
    {
        Status
    }
}
