using Evsano.Data;
using Torrira.SentimentAnalysis;
using Torrira.StateManagement;
using Xunit;

namespace SurveyEngine.Tests
{
    public class SentimentAnalysisTests
    {
        [Fact]
        public void RealTimeAnalysisNeverFailsTheInterviewThatTriggersIt()
        {
            // S2 calls the adapter when a respondent completes; without the client database the
            // question lookup fails, and the failure is logged, not handed back to the interview.
            Torrira.Diagnostic.Logger.Initialize(Evsano.Framework.Application.SurveyEngine);
            DataContext.Initialize(new InMemoryCacheProvider(), new InMemoryContextInfoProvider { ClientId = 1, UserId = 1 }, new InMemoryCacheProvider(), "SentimentAnalysisTests");
            SentimentAnalysisAdapter.ExecuteSentimentAPI(12, 34, "en");
        }
    }
}
