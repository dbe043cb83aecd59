using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.Data;
using Evsano.Framework;
using Evsano.Framework.StateManagement;
using Torrira.StateManagement;
using Xunit;

namespace Portal.Tests
{
    // The panelist device confirmation, the panel's samples and exportations and the theme editor. The panel and
    // theme pages run on the first commit's in-memory databases (EFDataManager's test environment).
    public class PanelAndDeviceTests : IDisposable
    {
        class Client : IContextInfoProvider { public int ClientId => 3; public int UserId => 5; }

        class Web : HttpContextBase
        {
            public override System.Collections.IDictionary Items { get; } = new System.Collections.Hashtable();
        }

        // User 5 of client 3 signed in to the survey application on panel 2, the client held in the in-memory
        // Evsano database and its data in an in-memory client database, as EvsanoConfig hands the providers on.
        static Evsano.Model.Client.IUnitOfWork SignedInClient()
        {
            var session = PortalTestContext.NewSession();
            session.ClientId = 3;
            session.User.Id = 5;
            session.PanelId = 2;
            session.ApplicationMode = ApplicationMode.EvsanoSurvey;
            EFDataManager.InitializeTestEnvironment();
            DataContext.Initialize(new InMemoryCacheProvider(), new Client(), new InMemoryCacheProvider(), "A4Survey");
            ApplicationCache.Initialize(new InMemoryCacheProvider());
            SitesInfo.Initialize(new Client());
            EFDataManager.Current.GetEvsanoModel().Clients.Add(new Evsano.Model.EvsanoDatabase.Client
            {
                Id = 3, OperatingDatabaseServer = new Evsano.Model.EvsanoDatabase.DatabaseServer { Id = 1, ServerName = "127.0.0.1" }
            });
            return EFDataManager.Current.GetClientModel(3);
        }

        public void Dispose()
        {
            DataContext.System.ClearClientCache(3);
            EFDataManager.Initialize(new InMemoryCacheProvider());
            DataContext.Initialize(null, null, null, null);
            ApplicationCache.Initialize(null);
        }

        // Job 6: the device confirmation link is checked by the panel Web API (the Evsano_WebAPIUrl setting points it
        // at this machine), the link's values handed on encoded; the page shows whether the device was registered.
        [Fact]
        public void DeviceConfirmationShowsWhatThePanelWebApiAnswers()
        {
            Torrira.Diagnostic.Logger.Initialize(Application.Unknown);
            var listener = new System.Net.HttpListener();
            int port = new Random().Next(20000, 40000);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var settings = new Evsano.Framework.Configuration.DBConfigService("Data Source=127.0.0.1;Initial Catalog=EvsanoConfiguration", "A4Survey");
            typeof(Torrira.Configuration.DBConfigService).GetField("properties", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(settings, new System.Collections.Hashtable { { "Evsano_WebAPIUrl", "http://127.0.0.1:" + port + "/api" } });
            var start = Evsano.Framework.Configuration.ConfigManager.ApplicationConfig;
            Evsano.Framework.Configuration.ConfigManager.ApplicationConfig = settings;
            SitesInfo.Initialize(new Client());
            var asked = new System.Collections.Generic.List<string>();
            System.Threading.Tasks.Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    System.Net.HttpListenerContext context;
                    try { context = listener.GetContext(); } catch (System.Net.HttpListenerException) { return; }
                    asked.Add(context.Request.RawUrl);
                    byte[] body = System.Text.Encoding.UTF8.GetBytes(context.Request.QueryString["activationCode"] == "a1" ? "{\"registrationStatus\":0}" : "{\"registrationStatus\":2}");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            try
            {
                var confirmed = Assert.IsType<ViewResult>(new A4Survey.Controllers.Home.DeviceController().Confirmation("a1", "phone 7", "ana+p@example.com"));
                var failed = Assert.IsType<ViewResult>(new A4Survey.Controllers.Home.DeviceController().Confirmation("b2", "phone 7", "ana+p@example.com"));

                Assert.Equal("/api/panel/panelist/device/Confirmation?activationCode=a1&deviceId=phone+7&email=ana%2bp%40example.com", asked[0]);
                Assert.Equal("Confirmation", confirmed.ViewName);
                Assert.Equal(Resources.InlineTexts.DeviceRegistrationCompleted, confirmed.Model);
                Assert.Equal(Resources.ErrorMessages.DeviceRegistrationFailed, failed.Model);
            }
            finally
            {
                listener.Close();
                Evsano.Framework.Configuration.ConfigManager.ApplicationConfig = start;
            }
        }

        // Job 56: the samples pages need the panel in the client's licence; a client whose licence does not
        // grant it is refused before any sample is read.
        [Fact]
        public void SamplesAreRefusedToAClientWhoseLicenceLacksThePanel()
        {
            SignedInClient();
            Assert.Throws<PermissionDeniedException>(() => ProjectAreaTests.Authorized(new A4Survey.Controllers.Panel.SamplesController(), "Index"));
        }

        // Job 55: a stored exportation of some attributes, opened as a copy, is a new task named as its copy that
        // keeps the attributes and the stored format over the one asked for. (The licence filter that the
        // exportations share with the samples refuses every client here, as above: the action is called directly.)
        [Fact]
        public void StoredExportationOpensAsANewCopyWithItsAttributesAndFormat()
        {
            var client = SignedInClient();
            var stored = new PanelistExportationDTO
            {
                PanelistFilter = new PanelistFilterDefinition { PanelId = 2 },
                ExportFormat = Evsano.API.Enums.Panel.ExportFormat.Excel,
                IncludeAllAttributes = false,
                Attributes = { new PanelAttributeDTO { Id = 8, Name = "Region" } }
            };
            client.Tasks.Add(new Evsano.Model.ClientDatabase.Task
            {
                Id = 11, Name = "Nightly", XMLConfiguration = Torrira.Util.Serializer.Serialize(stored), ConfigurationType = typeof(PanelistExportationDTO).FullName
            });
            var controller = new A4Survey.Controllers.Panel.PanelistExportationsController();
            controller.ControllerContext = new ControllerContext(new Web(), new RouteData(), controller);

            var view = Assert.IsType<ViewResult>(controller.ExportPanelistWizard(11, copyTask: true, format: Evsano.API.Enums.Panel.ExportFormat.CSV));

            var model = Assert.IsType<A4Survey.Areas.Panel.ViewModels.PanelistExportTaskViewModel>(view.Model);
            Assert.Equal(0, model.TaskId);
            Assert.Equal(string.Format(Resources.Labels.CopyOf, "Nightly"), model.TaskName);
            Assert.True(model.IsAttributeSubset);
            Assert.Equal("Region", model.Attributes.Single().Name);
            Assert.Equal(Evsano.API.Enums.Panel.ExportFormat.Excel, model.ExportFormat);
        }

        // Job 58: the theme editor opens the theme at the portal's theme-editor address, its modifications
        // offered as the client's setting says.
        [Fact]
        public void ThemeEditorOpensAtThePortalsAddressWithTheClientsSetting()
        {
            var client = SignedInClient();
            client.ClientSettings.Add(new Evsano.Model.ClientDatabase.ClientSetting { Key = "EnableThemeEditorMod", Value = "true" });
            var controller = ProjectAreaTests.Authorized(new TelvoTia.Controllers.Home.ThemeController(), "Editor");

            var model = Assert.IsType<A4Survey.Models.ThemeEditorModel>(Assert.IsType<ViewResult>(controller.Editor(12, 4)).Model);

            Assert.Equal(12, model.ThemeId);
            Assert.Equal(4, model.SurveyId);
            Assert.Equal(SitesInfo.Current.A4SurveyUrl + "theme-editor", model.ThemeEditorBaseUrl);
            Assert.True(model.IsThemeEditorModEnabled);
        }
    }
}
