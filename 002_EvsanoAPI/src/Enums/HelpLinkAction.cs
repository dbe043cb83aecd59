/*
 * Help link targets whose names join segments with underscores, numbered implicitly from zero in
 * declaration order.
 */
namespace Evsano.API.Enums
{
    public enum HelpLinkAction
    {
        Survey_AdvancedAnalytics_TextAndSentimentAnalysis,
        Survey_Questionnaire_GetTextHighlightStopwords,
        Survey_ImageHeatMap_ImageHeatMapResults,
        Survey_NpsAnalytics_NpsAnalyticsResults,
        Survey_TextHighlighter_TextHighlighterResults,
        Survey_Analyze_Results
    }
}
