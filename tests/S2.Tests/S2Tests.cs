using System.Web;
using System.Web.Mvc;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.Settings;
using Evsano.API.SurveyEngine;
using Torrira.S2;
using Torrira.S2.Controllers;
using Torrira.S2.Models;
using Torrira.SurveyEngine.BLL.Factory;
using Torrira.SurveyEngine.Web.Resources;
using Xunit;

namespace S2.Tests
{
    public class S2Tests
    {
        [Fact]
        public void OpeningASurveyWithoutItsClientAndSurveyEndsInTheInvalidLinkMessage()
        {
            // Home/InitializeProject (route "sl") is what the survey page calls first; a link that names no survey
            // is refused before any database is read.
            S2Host.Request("/sl", "m=4");
            var controller = new HomeController();
            S2Host.ControllerContext(controller, "Home", "InitializeProject");

            var result = Assert.IsType<JsonNetActionResult>(controller.InitializeProject());
            var model = Assert.IsType<InitializeProjectResultModel>(result.Data);

            Assert.False(model.IsSuccessful);
            Assert.Equal(TerminationActions.DisplayMessage, model.Termination.Action);
            Assert.Equal(ErrorMessages.InvalidSurveyAccess_InvalidArguments, model.Termination.Value);
        }

        [Fact]
        public void NavigatingWithoutAnOpenInterviewAnswersTheExpiredSessionAsJson()
        {
            // r/Next of the interview API, called by the survey application (AJAX) with no respondent session.
            var output = S2Host.Request("/r/Next", "X-Requested-With=XMLHttpRequest");
            var controller = new RespondentController();
            var context = S2Host.ControllerContext(controller, "Respondent", "Next");

            Assert.True(new ControllerActionInvoker().InvokeAction(context, "Next"));

            Assert.Equal(400, HttpContext.Current.Response.StatusCode);
            Assert.Contains("\"success\":false", output.ToString());
            Assert.Contains("\"code\":\"InactiveSurveyMessage\"", output.ToString());
        }

        [Fact]
        public void TheRequestModuleReadsTheSurveyTokenOfTheLink()
        {
            // The token as the portal writes it into a survey link ("st": Evsano.Utilities.Encrypter, whose AntiXss URL
            // encoder Mono lacks), read back by the module S2's Web.config loads.
            S2Host.Use();
            string st = HttpUtility.UrlEncode(Torrira.Util.Encrypter.Encrypt("3;7;11;PIN7;5;9;news"));
            S2Host.Request("/", "st=" + st);
            HttpContext.Current.Handler = new MvcHandler(new System.Web.Routing.RequestContext(new HttpContextWrapper(HttpContext.Current), new System.Web.Routing.RouteData()));

            // S2's own module (the survey engine's has the same name).
            System.Type module = typeof(MvcApplication).Assembly.GetType("Torrira.SurveyEngine.SurveyEngineRequestModule");
            module.GetMethod("context_PreRequestHandlerExecute", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(System.Activator.CreateInstance(module), new object[] { null, System.EventArgs.Empty });

            var token = Assert.IsType<SurveyToken>(HttpContext.Current.Items["SurveyToken"]);
            Assert.Equal(new object[] { 3, 7, 11, "PIN7", 5, 9, "news" },
                new object[] { token.ClientId, token.SurveyId, token.InvitationId, token.Pin, token.DistributionId, token.RespondentId, token.SocialMediaTitle });
        }

        [Fact]
        public void ASurveyTokenThatDoesNotDecryptIsAnInvalidAccess()
        {
            // The factory S2 registers: a token altered or written with another key is refused, as is one that is
            // no survey token; an older link without the social media title still reads.
            S2Host.Request("/", "");
            ISurveyTokenFactory factory = FactoryManager.Current.SurveyTokenFactory;

            var refused = Assert.Throws<InvalidSurveyAccessException>(() => factory.FromRequestParam("bm90IGEgdG9rZW4="));
            Assert.Equal(InvalidSurveyAccessException.ExceptionReason.InvalidArguments, refused.Reason);
            Assert.Throws<InvalidSurveyAccessException>(() => factory.FromRequestParam(Torrira.Util.Encrypter.Encrypt("3;7")));
            Assert.Equal(7, factory.FromRequestParam(Torrira.Util.Encrypter.Encrypt("3;7;0;;0;0")).SurveyId);
        }
    }
}
