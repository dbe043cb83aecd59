/*
 * Sentiment processing modes with explicit values 0 to 5; RealTimeSA is 0 and so the default.
 */
namespace Evsano.API.DTO.SentimentAnalysis
{
    public enum SentimentMode
    {
        RealTimeSA = 0,

        BatchUpdate = 1,

        UpdateSA = 2,

        TopicBatchUpdate = 3,
        InstantNotification = 4,
        OnLine = 5,
    }
}
