namespace Evsano.API.Enums
{
    /// <summary>
    /// The values are negative so they cannot clash with real survey identifiers in the same list.
    /// </summary>
    public enum SurveySelectionOption                     //Do not change this enums must respect items to be loaded into dropdownlist.
    {
        All = -1,
        OnlyTheLastSurvey = -2,
        SelectedSurvey = -3,
        Default = -4,
        AllSurveysExceptDeleted = 0,
        AllSurveysIncludeDeleted = 1,
        OnlyLatestSurvey = 2,
        SelectedSurveysOnly = 3,
    }
}
