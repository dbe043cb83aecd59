/*
 * Names ExitSurvey properties, numbered 0 to 4 in declaration order.
 */
namespace Evsano.API.Enums.Actions
{
    public enum ExitSurveyProperties
    {
        Status,
        ExitUrl,
        DispositionCode = 2,
        RedirectURL = 3,
        Name = 4
    }
}
