/*
 * Checks that SessionInformation, once given two in-memory cache providers, becomes valid after a
 * user, survey and client are set, and that clearing the active survey keeps the user.
 */
using Torrira.StateManagement;
using Xunit;

namespace Evsano.Tests
{
    public class StateManagementTests
    {
        [Fact]
        public void SessionKeepsTheSignedInUserAndItsSurvey()
        {
            SessionInformation.Initialize(new InMemoryCacheProvider(), new InMemoryCacheProvider());
            // A freshly initialized session with nothing set is not valid.
            Assert.False(SessionInformation.SessionIsValid);

            SessionInformation.UserName = "alice";
            SessionInformation.SurveyId = 12;
            SessionInformation.ClientId = 3;
            Assert.True(SessionInformation.SessionIsValid);
            Assert.Equal(3, SessionInformation.ClientId);

            SessionInformation.ClearActiveSurvey();
            // ClearActiveSurvey resets the survey id to 0 but leaves the user name.
            Assert.Equal(0, SessionInformation.SurveyId);
            Assert.Equal("alice", SessionInformation.UserName);
        }
    }
}
