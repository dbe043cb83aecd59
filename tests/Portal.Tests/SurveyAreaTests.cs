using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using A4Survey.Areas.Survey.Models;
using A4Survey.Filters;
using Evsano.API.Exceptions;
using Evsano.API.Settings;
using Evsano.Framework;
using Xunit;

namespace Portal.Tests
{
    // The Survey area (jobs 22 to 33): its controllers as the start's Survey area route reaches them, their filters
    // and the models they post, on what runs without SQL Server.
    public class SurveyAreaTests
    {
        class Request : HttpRequestBase
        {
            readonly string path;
            public Request(string path) { this.path = path; }
            public override string AppRelativeCurrentExecutionFilePath => path;
            public override string PathInfo => "";
        }

        class Response : HttpResponseBase
        {
            public override int StatusCode { get; set; } = 200;
            public override string ContentType { get; set; }
        }

        class Web : HttpContextBase
        {
            readonly HttpRequestBase request;
            readonly HttpResponseBase response = new Response();
            public Web(string path = "~/") { request = new Request(path); }
            public override HttpRequestBase Request => request;
            public override HttpResponseBase Response => response;
        }

        // Every survey controller in the build is reached under /Survey/{controller}/{action}/{surveyId}: the
        // Survey area route lists its namespace, and the URL names no other controller of that name.
        [Fact]
        public void EverySurveyControllerIsReachedThroughTheSurveyAreaRoute()
        {
            var routes = new RouteCollection();
            var registration = new A4Survey.Areas.Survey.SurveyAreaRegistration();
            registration.RegisterArea(new AreaRegistrationContext(registration.AreaName, routes));

            var controllers = typeof(A4Survey.RouteConfig).Assembly.GetTypes()
                .Where(t => typeof(Controller).IsAssignableFrom(t) && !t.IsAbstract && (t.Namespace ?? "").StartsWith("A4Survey.Controllers.Survey."))
                .ToList();
            Assert.Contains(controllers, t => t.Name == "ChangeLogController");
            foreach (var type in controllers)
            {
                string name = type.Name.Substring(0, type.Name.Length - "Controller".Length);
                RouteData data = routes.GetRouteData(new Web("~/Survey/" + name + "/Index/12"));
                Assert.Equal("Survey", data.DataTokens["area"]);
                Assert.Equal("12", data.Values["surveyId"]);
                var namespaces = (string[])data.DataTokens["Namespaces"];
                Assert.Contains(type.Namespace, namespaces);
                Assert.Single(controllers, t => t.Name == type.Name && namespaces.Contains(t.Namespace));
            }
        }

        // Job 29: the change log export is read back by its bare file name only; a name that reaches out of the
        // temp folder gets 400 and no file.
        [Fact]
        public void ChangeLogExportRefusesAFileNameWithAPath()
        {
            var controller = new A4Survey.Controllers.Survey.ChangeLog.ChangeLogController();
            var web = new Web();
            controller.ControllerContext = new ControllerContext(web, new RouteData(), controller);

            controller.GetExportFile(@"..\..\Web.config");

            Assert.Equal(400, web.Response.StatusCode);
            Assert.Null(web.Response.ContentType);
        }

        // Job 27: the simulation pages are for sessions of the Evsano survey application only.
        [Fact]
        public void SimulationPagesNeedAnEvsanoSurveySession()
        {
            var session = PortalTestContext.NewSession();
            session.User.Id = 5;
            var filter = typeof(A4Survey.Controllers.Survey.Simulation.SimulationController)
                .GetCustomAttributes(typeof(EvsanoSurveyFilter), true).Cast<EvsanoSurveyFilter>().Single();

            Assert.Throws<PermissionDeniedException>(() => filter.OnAuthorization(PortalTestContext.Authorization("Index")));
            session.ApplicationMode = ApplicationMode.EvsanoSurvey | ApplicationMode.CommandCenterActive;
            filter.OnAuthorization(PortalTestContext.Authorization("Index"));
        }

        static List<string> Errors(object model)
        {
            var results = new List<ValidationResult>();
            Validator.TryValidateObject(model, new ValidationContext(model), results, true);
            return results.SelectMany(r => r.MemberNames).ToList();
        }

        // Job 25: the access settings' cross-field rules: a SAML survey names its attribute, generated PINs
        // need a mask, the validity window runs forward and the login page is a URL.
        [Fact]
        public void AccessSettingsRulesDependOnTheChosenModeAndOptions()
        {
            Torrira.Diagnostic.Logger.Initialize(Application.Unknown); // as EvsanoConfig does at the start
            Assert.Empty(Errors(new SettingsAccessModel { Mode = SurveyAccessModes.OpenAccess }));
            Assert.Equal(new[] { "SAMLAttribute" }, Errors(new SettingsAccessModel { Mode = SurveyAccessModes.SAML }));
            Assert.Empty(Errors(new SettingsAccessModel { Mode = SurveyAccessModes.SAML, SAMLAttribute = "uid" }));

            var model = new SettingsAccessModel
            {
                Mode = SurveyAccessModes.Pin,
                AutoGeneratePIN = true,
                ValidFrom = new DateTime(2024, 5, 2),
                ValidTo = new DateTime(2024, 5, 1),
                LoginPageUrl = "not a url"
            };
            Assert.Equal(new[] { "PINGenerationMask", "ValidFrom", "LoginPageUrl" }, Errors(model));

            model.PINGenerationMask = "####";
            model.ValidTo = model.ValidFrom;
            model.LoginPageUrl = "https://127.0.0.1/login";
            Assert.Empty(Errors(model));
        }

        // Job 23: the question editor's choice list shows the columns each question type uses (the types named as
        // this version's QuestionTypes).
        [Fact]
        public void ChoiceListColumnsFollowTheQuestionType()
        {
            var carrousel = new ChoiceListChoiceDisplay(null, new Torrira.SAT.DAL.Entities.QuestionType { Name = "Carrousel" }, "ChoiceTypes");
            Assert.True(carrousel.DisplayColorColumn);
            Assert.True(carrousel.DispalyChoiceGridAnswerTypeOption);
            Assert.False(carrousel.DisplayHeaderColumn);
            Assert.False(carrousel.DisplayDefaultColumn);

            var checkBox = new ChoiceListChoiceDisplay(null, new Torrira.SAT.DAL.Entities.QuestionType { Name = "CheckBox" }, "ChoiceTypes");
            Assert.True(checkBox.DisplayExclusiveColumn);
            Assert.True(checkBox.DisplayHeaderColumn);
            Assert.True(checkBox.DisplayDefaultColumn);
            Assert.True(checkBox.DisplayOpenEndDisplayWhenColumn);
            Assert.False(checkBox.DisplayColorColumn);

            // A drill down shows the open end column whatever its group, but not its "display when" column.
            var drillDown = new ChoiceListChoiceDisplay(null, new Torrira.SAT.DAL.Entities.QuestionType { Name = "DrillDown" }, "SystemTypes");
            Assert.True(drillDown.DisplayOpenEndColumn);
            Assert.False(drillDown.DisplayOpenEndDisplayWhenColumn);
            Assert.True(drillDown.DisplayAvailableChoiceColumn);
        }

        // Job 22: a folder posted without a name is bound as MVC binds the form, not created, and the dialog stays
        // open on the name error.
        [Fact]
        public void AFolderWithoutANameIsNotCreated()
        {
            var controller = new A4Survey.Controllers.Survey.Home.HomeController();
            controller.ControllerContext = new ControllerContext(new Web(), new RouteData(), controller);
            var binding = new ModelBindingContext
            {
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(SurveyFolderModel)),
                ModelState = controller.ModelState,
                ValueProvider = new NameValueCollectionValueProvider(new NameValueCollection { { "ParentId", "4" }, { "Name", "" } }, CultureInfo.InvariantCulture)
            };
            var folder = (SurveyFolderModel)new DefaultModelBinder().BindModel(controller.ControllerContext, binding);

            var result = (ViewResult)controller.CreateFolder(folder);

            Assert.Same(folder, result.Model);
            Assert.Equal(4, folder.ParentId);
            Assert.Single(controller.ModelState["Name"].Errors);
            Assert.Null(controller.ViewBag.CloseDialog);
        }

        // Job 26: a strata file is read back by its bare file name only; any other name gets 404 and no file.
        [Fact]
        public void StrataFileRefusesANameWithAPath()
        {
            var controller = new A4Survey.Controllers.Survey.Quotas.QuotasController();
            var web = new Web();
            controller.ControllerContext = new ControllerContext(web, new RouteData(), controller);

            foreach (var name in new[] { "../Web.config", "..", " " })
            {
                web.Response.StatusCode = 200;
                controller.GetStrataFile(12, name);
                Assert.Equal(404, web.Response.StatusCode);
                Assert.Null(web.Response.ContentType);
            }
        }

        // Job 28: texts go to the translation service in requests within its size limit (50000 characters by
        // default), each text counted once per target language; empty texts keep their place; a text too big for
        // a request of its own is refused.
        [Fact]
        public void AutoTranslationSplitsTextsIntoRequestsWithinTheLimit()
        {
            string a = new string('a', 20000), b = new string('b', 20000);
            var chunks = TelvoTia.Helpers.AzureTranslationHelpers.GetChunkedDocument(new[] { a, null, b, "c" }, new[] { "fr" }).ToList();
            Assert.Equal(new[] { new[] { a, null, b, "c" } }, chunks.Select(c => c.ToArray()));

            chunks = TelvoTia.Helpers.AzureTranslationHelpers.GetChunkedDocument(new[] { a, null, b, "c" }, new[] { "fr", "es" }).ToList();
            Assert.Equal(new[] { new[] { a, null }, new[] { b, "c" } }, chunks.Select(c => c.ToArray()));

            Assert.Throws<MaximumRequestSizeExceededException>(() =>
                TelvoTia.Helpers.AzureTranslationHelpers.GetChunkedDocument(new[] { new string('d', 30000) }, new[] { "fr", "es" }).ToList());
        }
    }
}
