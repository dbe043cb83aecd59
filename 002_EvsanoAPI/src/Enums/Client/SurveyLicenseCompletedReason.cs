/*
 * Reasons a survey license counts as completed; values start at 1, so MinimumAnswered is 2.
 */
namespace Evsano.API.Enums.Client
{
    public enum SurveyLicenseCompletedReason
    {
        DispositionCodeCompleted = 1,
        MinimumAnswered
    }
}
