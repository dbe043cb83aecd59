using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Evsano.API.Email;
using Xunit;

namespace Portal.Tests
{
    // The admin and settings mail/SMS editors, custom exports and library templates: their controllers and models as
    // the portal reaches them, on what answers before the database.
    public class SettingsAreaTests
    {
        class Web : HttpContextBase
        {
            public override System.Collections.IDictionary Items { get; } = new System.Collections.Hashtable();
        }

        static T Controller<T>() where T : ControllerBase, new()
        {
            var controller = new T();
            controller.ControllerContext = new ControllerContext(new Web(), new RouteData(), controller);
            return controller;
        }

        static object Value(object data, string name) => data.GetType().GetProperty(name).GetValue(data);

        // Job 11: a new SMS hub account is tested only for a client (its hub is the client's); without one nothing is
        // sent and the answer is the connection error alone, nothing recorded.
        [Fact]
        public void SmsHubAccountWithoutAClientIsNotTested()
        {
            PortalTestContext.NewSession();
            var controller = Controller<A4Survey.Controllers.Admin.Distributions.DistributionsController>();

            var data = controller.TestOutgoingSMSConnection(0, null, "+15550100", "Surveys", "user", "key", SMSProviderType.TorriraSmsHub).Data;
            Assert.Equal(false, Value(data, "status"));
            Assert.Equal(Resources.ErrorMessages.SMSConnectionError + "\r\n", Value(data, "message"));
        }

        // Job 16: a client's SMS account posted with a Twilio sender name past 11 characters and no token is shown
        // again with both errors and not saved; Twilio asks for no number or id here.
        [Fact]
        public void TwilioAccountWithALongNameAndNoTokenIsShownAgain()
        {
            PortalTestContext.NewSession();
            var controller = Controller<A4Survey.Controllers.Settings.Distributions.DistributionsController>();
            var model = new A4Survey.Areas.Admin.Models.OutgoingSMSEditorModel { AccountType = SMSProviderType.Twilio, Name = "SurveyTeam-01" };

            var view = Assert.IsType<ViewResult>(controller.OutgoingSMSEditor(model));
            Assert.Same(model, view.Model);
            Assert.Null(controller.ViewBag.CloseDialog);
            Assert.Equal(new[] { "AuthToken", "Name" }, controller.ModelState.Where(e => e.Value.Errors.Count > 0).Select(e => e.Key).OrderBy(k => k).ToArray());
        }

        // Job 13: a custom export needs a name and a query; the editor's binding refuses one without them.
        [Fact]
        public void CustomExportNeedsANameAndAQuery()
        {
            PortalTestContext.NewSession();
            var controller = Controller<PortalTestContext.PortalController>();
            var binding = new ModelBindingContext
            {
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(A4Survey.Areas.Admin.Models.CustomExportModel)),
                ValueProvider = new NameValueCollectionValueProvider(new System.Collections.Specialized.NameValueCollection { { "Visible", "true" } }, System.Globalization.CultureInfo.InvariantCulture),
                ModelState = controller.ModelState,
                FallbackToEmptyPrefix = true,
            };
            ModelBinders.Binders.DefaultBinder.BindModel(controller.ControllerContext, binding);

            Assert.Equal(new[] { "Name", "Query" }, controller.ModelState.Where(e => e.Value.Errors.Count > 0).Select(e => e.Key).OrderBy(k => k).ToArray());
            Assert.Equal(Resources.ErrorMessages.RequiredField, controller.ModelState["Name"].Errors[0].ErrorMessage);
        }

        // Job 17: a template is made from a module's appearance only with the Command Center on; without it nothing
        // is saved and the answer says so.
        [Fact]
        public void TemplateFromAModuleNeedsTheCommandCenter()
        {
            var session = PortalTestContext.NewSession();
            session.ApplicationMode = Evsano.Framework.ApplicationMode.EvsanoSurvey;
            var controller = Controller<A4Survey.Controllers.Library.SurveyTemplatesController>();

            var result = Assert.IsType<A4Survey.Results.JsonNetActionResult>(controller.SaveTemplate(0, 3, 5, "Blue", false, null));
            Assert.Equal(false, Value(result.Data, "success"));
        }

        // Job 2: the schedule editors' summary is given for a schedule of each kind of task they edit (exports, imports,
        // distributions, panel samples), each with its own action label.
        [Fact]
        public void ScheduleSummaryIsGivenForEachKindOfTask()
        {
            PortalTestContext.NewSession();
            var controller = Controller<A4Survey.Controllers.Home.SharedController>();

            foreach (Evsano.API.Schedule.ScheduleForType type in System.Enum.GetValues(typeof(Evsano.API.Schedule.ScheduleForType)))
            {
                var data = controller.GetScheduleSummary(new System.DateTime(2026, 3, 2, 9, 0, 0), Evsano.API.Schedule.ScheduleFrequence.Weekly, true,
                    type, 1, null, null, true, false, false, false, true, false, false).Data;
                Assert.NotEqual(Resources.Labels.None, (string)Value(data, "Summary"));
            }
        }

        // Jobs 11 and 16: an Exchange Online server (the one the e-mail server's sender factory signs in with a tenant)
        // posted without its tenant, user name and password is refused with each; its address is the Outlook one.
        [Fact]
        public void ExchangeOnlineServerNeedsItsTenantAndSignIn()
        {
            PortalTestContext.NewSession();
            var controller = Controller<PortalTestContext.PortalController>();
            var form = new System.Collections.Specialized.NameValueCollection { { "DisplayName", "Office" }, { "ServerType", "ExchangeOnlineSMTP" }, { "ServerAddress", "smtp.office365.com" } };
            var binding = new ModelBindingContext
            {
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(A4Survey.Areas.Admin.Models.OutgoingMailEditorModel)),
                ValueProvider = new NameValueCollectionValueProvider(form, System.Globalization.CultureInfo.InvariantCulture),
                ModelState = controller.ModelState,
                FallbackToEmptyPrefix = true,
            };
            ModelBinders.Binders.DefaultBinder.BindModel(controller.ControllerContext, binding);

            Assert.Equal(new[] { "Password", "TenantID", "UserName" }, controller.ModelState.Where(e => e.Value.Errors.Count > 0).Select(e => e.Key).OrderBy(k => k).ToArray());
        }
    }
}
