/*
 * Int-backed dashboard kinds starting at 1. Only the first four carry a Description attribute, and
 * each of those equals its member name.
 */
namespace Evsano.API.Enums
{
    using System.ComponentModel;

    public enum DashboardTypeEnum
    {
        [Description("TextAnalysis")]      TextAnalysis    = 1,
        [Description("NPS")]               NPS             = 2,
        [Description("TextHighlight")]     TextHighlight   = 3,
        [Description("HeatMap")]           HeatMap         = 4,
        DataCleaning = 5,
        Incidents = 6,
        SentimentAnalysis = 7,
    }
}
