/*
 * Supplies one identical survey-selection check for four panelist filter criteria: SurveyDays,
 * EmailDays, EmailSentDate and SurveyResult.
 */
using Evsano.WebAPI.Models.Definition.Panel.Panelist;
using System.Linq;
using Evsano.WebAPI.Enums;

namespace Evsano.WebAPI.Extenstions;

public static class PanelistFilterExtensions
{
    /// <summary>
    /// Returns false only when the option is SelectSurveys and SurveyIds is null or empty. Any
    /// other option passes whatever SurveyIds holds, e.g. a non-SelectSurveys option with no ids
    /// returns true. The overloads below apply the same rule to their own types.
    /// </summary>
    public static bool ValidateSurveySelection(this SurveyDays surveyDays)
    {
        if (surveyDays.SurveySelectionOption == SurveySelectionOption.SelectSurveys 
            && (surveyDays.SurveyIds == null || !surveyDays.SurveyIds.Any()))
            return false;

        return true;
    }

    public static bool ValidateSurveySelection(this EmailDays emailDays)
    {
        if (emailDays.SurveySelectionOption == SurveySelectionOption.SelectSurveys
            && (emailDays.SurveyIds == null || !emailDays.SurveyIds.Any()))
            return false;

        return true;
    }

    public static bool ValidateSurveySelection(this EmailSentDate emailSentDate)
    {
        if (emailSentDate.SurveySelectionOption == SurveySelectionOption.SelectSurveys
            && (emailSentDate.SurveyIds == null || !emailSentDate.SurveyIds.Any()))
            return false;

        return true;
    }

    public static bool ValidateSurveySelection(this SurveyResult surveyResult)
    {
        if (surveyResult.SurveySelectionOption == SurveySelectionOption.SelectSurveys
            && (surveyResult.SurveyIds == null || !surveyResult.SurveyIds.Any()))
            return false;

        return true;
    }
}
