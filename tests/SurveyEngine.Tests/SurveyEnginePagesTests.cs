using Xunit;

namespace SurveyEngine.Tests
{
    public class SurveyEnginePagesTests
    {
        [Fact]
        public void TheInvalidAccessPageShowsTheMessageOfTheRefusalReason()
        {
            // 702: the survey's concurrent connections are all taken.
            var response = SurveyEngineWeb.Get("InvalidAccess.aspx", "R=702");

            Assert.Equal(200, response.Status);
            Assert.Contains(Torrira.SurveyEngine.Web.Resources.Labels.Sorry, response.Body);
            Assert.Contains(Torrira.SurveyEngine.Web.Resources.ErrorMessages.InvalidSurveyAccess_MaxAllowedConcurentConnectionsReached, response.Body);
            Assert.Contains("#702", response.Body);
        }

        [Fact]
        public void AnHttpErrorOtherThanNotFoundSendsTheRespondentToTheInvalidAccessPage()
        {
            // A master page may not be requested: the refusal goes through the engine's error handler.
            var response = SurveyEngineWeb.Get("PrintTemplate.Master");

            Assert.Equal(302, response.Status);
            Assert.EndsWith("/InvalidAccess.aspx?R=" + (int)Evsano.API.Exceptions.SurveyEngine.InvalidSurveyAccessException.ExceptionReason.HttpError, response.Location);
        }
    }
}
