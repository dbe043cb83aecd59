namespace Evsano.API.Enums.Client
{
    /// <summary>
    /// Unknown is 0, so an unset value reads as Unknown; the rest count up from 1.
    /// </summary>
    public enum LicenseCounterCategoryType
    {
        Unknown = 0,
        AllSurveys,
        OnlineSurveys,
        OfflineSurveys,
        SurveyObjects,
        Users,
        FileStorage,
        Distributions,
        SampleAndQuotas,
        Simulation,
        Panels,
        AutoTranslation,
        SentimentAnalysis,
        TextHighlight,
        ImageHeatMap
    }
}
