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
        public void ARespondentsUploadedFileIsDownloadedWithItsLinkToken()
        {
            // The handler finds the file as the survey engine keeps it: folder\client\survey\variable\matrix_respondent.
            string path = SurveyEngineWeb.Setting("MultimediaPhysicalPath") + "\\7\\8\\Q5\\0_9";
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, "respondent file");

            var response = SurveyEngineWeb.Get("DownloadFile.ashx", "n=photo.txt&t=" + SurveyEngineWeb.FileToken(7, 8, 9, "Q5", 0));
            var unknown = SurveyEngineWeb.Get("DownloadFile.ashx", "n=photo.txt&t=" + SurveyEngineWeb.FileToken(7, 8, 10, "Q5", 0));
            System.IO.File.Delete(path);

            Assert.Equal(200, response.Status);
            Assert.Equal("respondent file", response.Body);
            Assert.Equal("", unknown.Body);
        }

        [Fact]
        public void AnHttpErrorOtherThanNotFoundSendsTheRespondentToTheInvalidAccessPage()
        {
            // A master page may not be requested: the refusal goes through the engine's error handler.
            var response = SurveyEngineWeb.Get("PrintTemplate.Master");

            Assert.Equal(302, response.Status);
            Assert.EndsWith("/InvalidAccess.aspx?R=" + (int)Evsano.API.Exceptions.SurveyEngine.InvalidSurveyAccessException.ExceptionReason.HttpError, response.Location);
        }

        [Fact]
        public void ASurveyLinkReachesTheSurveyPageWhichAsksTheEnginesSessionStore()
        {
            // The survey route leads to ~/default.aspx; the page keeps its respondent in the engine's
            // session store, whose database (SQL Server) does not answer here.
            var response = SurveyEngineWeb.Get("1/2");

            Assert.Equal(500, response.Status);
            Assert.Contains("ProviderException", response.Body);
            Assert.Contains("Torrira.SurveyEngine.SessionStateManagement.SessionStateStoreProvider", response.Body);
        }
    }
}
