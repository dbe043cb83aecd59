/*
 * Names license counters, numbered 0 to 25 in declaration order with no explicit values, so
 * inserting a member anywhere but the end renumbers every member after it and any value kept as an
 * integer would then map to a different name.
 */
namespace Evsano.API.Enums.Client
{
    public enum LicenseCounterType
    {
        ConcurrentRespondents,
        Responses,
        EmailInvitations,
        Users,
        Documents,
        TotalSurveys,
        ActiveSurveys,
        CompletedSurveys,
        FileStorageSpace,
        MaxQuestions,
        MaxQuestionVariables,
        MaxQuestionChoices,
        MaxQuestionActions,
        MaxStrata,
        MaxCaseGenerator,
        MaxRespondents,
        MaxSimulatedRespondents,
        MaxSimulations,
        Panels,
        MaxPanelSize,
        MaxUploadFileSize,
        MobileOfflineResponses,
        AutoTranslation,
        SentimentAnalysis,
        TextHighlight,
        ImageHeatMap
    }
}
