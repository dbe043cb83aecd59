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
        ImageHeatMap,
        // Counter groups that the portal's licence page shows behind client toggles (new values: no counter of this
        // version falls in them).
        ExportReport,
        QualityManagement,
        Reporting
    }
}
