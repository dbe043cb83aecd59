/*
 * Holds three enums of condition codes used for panelist survey-assignment filters.
 */
namespace Evsano.API.Panel.Enums.SurveyAssignmentFilterConditionTypes
{
    public enum SurveyCondtionType
    {
        Any,
        AtLeast,
        AtMost, // at most [x%] number of surveys
        AnySelected,
        AllSelected,
        /// <summary>
        /// The implicit members above take 0 to 4, so explicit numbering from 5 continues without
        /// overlap. The other two enums follow the same pattern.
        /// </summary>
        AssignedToAllSurvey = 5,
        AssignedToSurvey = 6,
        NotAssignedToSurvey = 7,
        NumberOfSurveysGreaterThanEqualTo = 8,
    }

    public enum PanelistSurveyStatusType
    {
        None,
        HasNotStarted,
        HasStarted,
        HasCompleted,
        Any = 4,
        CompletedSurvey = 5,
        Not = 6,
        PartialSurvey = 7,
    }

    public enum LinkedConditionType
    {
        Is,
        IsNot,
        AND = 2,
    }
}
