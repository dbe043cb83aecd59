using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Xunit;

namespace Portal.Tests
{
    // A screen of the portal as the running portal renders it: the view engine of its start finds the page
    // by area and controller among the compiled views, runs the area's _ViewStart, and the page's layout.
    public class ViewTests : IDisposable
    {
        static ViewTests()
        {
            // The application's virtual root, as the host gives it (paths of bundles, view starts).
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            // The pages' partials (Html.Partial) are found by the engines the start registers.
            ViewEngines.Engines.Clear();
            ViewEngines.Engines.Add(new A4Survey.PrecompiledViewEngine(typeof(A4Survey.PrecompiledViewEngine).Assembly));
        }

        // A request as the host hands it in (no worker request behind it here, so it says whether it is local).
        class Http : HttpContextWrapper
        {
            readonly HttpRequestBase request;
            public Http(HttpContext context) : base(context) { request = new Request(context.Request); }
            public override HttpRequestBase Request => request;
        }

        class Request : HttpRequestWrapper
        {
            public Request(HttpRequest request) : base(request) { }
            public override bool IsLocal => false;
        }

        class PageController : Controller { }

        static string Render(string area, string controller, string view, object model)
        {
            var engine = new A4Survey.PrecompiledViewEngine(typeof(A4Survey.PrecompiledViewEngine).Assembly);
            var routeData = new RouteData();
            routeData.Values["controller"] = controller;
            routeData.Values["action"] = view;
            routeData.DataTokens["area"] = area;
            var writer = new StringWriter();
            var http = new Http(new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(writer)));
            var context = new ControllerContext(http, routeData, new PageController());
            ViewEngineResult found = engine.FindView(context, view, null, false);
            Assert.NotNull(found.View);
            var viewData = new ViewDataDictionary(model);
            // Client validation, unobtrusive, as the portal's Web.config turns it on.
            var viewContext = new ViewContext(context, found.View, viewData, new TempDataDictionary(), writer) { ClientValidationEnabled = true, UnobtrusiveJavaScriptEnabled = true };
            found.View.Render(viewContext, writer);
            return writer.ToString();
        }

        // A partial as a page's Html.Partial call renders it: found by its full path, with no view start or layout.
        static string RenderPartial(string area, string controller, string path, object model)
        {
            var engine = new A4Survey.PrecompiledViewEngine(typeof(A4Survey.PrecompiledViewEngine).Assembly);
            var routeData = new RouteData();
            routeData.Values["controller"] = controller;
            routeData.DataTokens["area"] = area;
            var writer = new StringWriter();
            var http = new Http(new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(writer)));
            var context = new ControllerContext(http, routeData, new PageController());
            ViewEngineResult found = engine.FindPartialView(context, path, false);
            Assert.NotNull(found.View);
            found.View.Render(new ViewContext(context, found.View, new ViewDataDictionary(model), new TempDataDictionary(), writer), writer);
            return writer.ToString();
        }

        [Fact]
        public void ThemeEditorWidthControlEditsTheMarginOrPaddingItIsGiven()
        {
            const string path = "~/Areas/Home/Views/Shared/ThemeEditor/Controls/_WidthControl.cshtml";
            string margin = RenderPartial("Home", "Theme", path, new A4Survey.Models.WidthControlModel("8", "margin-left", "", "px"));
            Assert.Contains("class=\"control v-marginWidthContainer\"", margin);
            Assert.Contains("class=\"v-marginWidth v-inputText\" value=\"8\"", margin);
            Assert.Contains("class=\"v-cssProperty\" value=\"margin-left\"", margin);
            string padding = RenderPartial("Home", "Theme", path, new A4Survey.Models.WidthControlModel("2", "padding-top", "", "px"));
            Assert.Contains("class=\"v-paddingWidth v-inputText\" value=\"2\"", padding);
        }

        // A main page of an area with its page header: the page's Html.Partial("_MainHeader") is found among the
        // area's compiled views, and the header names the page from the signed-in session and the route.
        [Fact]
        public void AdminPageHeaderNamesTheSectionAndThePage()
        {
            PortalTestContext.NewSession().ClientName = "Client A";
            string html = Render("Admin", "Distributions", "Incoming", null);
            Assert.Contains("<div id=\"survey-header\" class=\"v-surveyHeader\">", html);
            Assert.Contains("<h2>" + Resources.Pages.ResourceManager.GetString("Admin_Distributions_Incoming") + "</h2></div>", html);
            Assert.DoesNotContain("Client A", html);
        }

        [Fact]
        public void MessagingPageHeaderLeadsFromTheAreaToTheSection()
        {
            PortalTestContext.NewSession();
            string html = Render("Messaging", "Offline", "Index", new A4Survey.Areas.Messaging.Models.Offline.MessagingModel());
            Assert.Contains("<h2>" + Resources.Pages.Messaging + "</h2>", html);
            Assert.Contains("<h2>" + Resources.Pages.Messaging_Offline + "</h2></div>", html);
        }

        [Fact]
        public void AdminPageRendersInThePortalLayout()
        {
            string html = Render("Admin", "General", "ReleaseNotes", null);
            Assert.StartsWith("<!DOCTYPE html>", html);
            Assert.Contains("<script src=\"/bundles/jquery\"></script>", html);
            Assert.EndsWith("</html>\r\n", html);
        }

        [Fact]
        public void ProjectDialogRendersItsTitleAndScriptsInTheDialogLayout()
        {
            string html = Render("Project", "Importation", "ImportHistory", null);
            Assert.StartsWith("<!DOCTYPE html>", html);
            Assert.Contains(Resources.Titles.ImportationHistory, html);
            // The page's scripts section reaches the frame, after the portal's own bundles.
            Assert.True(html.IndexOf("/bundles/project/importation") > html.IndexOf("/bundles/shared/scripts"));
        }

        [Fact]
        public void SettingsDialogRendersItsModel()
        {
            string html = Render("Settings", "MultiMode", "WebSpaceErrorLogs", 7);
            Assert.Contains("name=\"WebSpaceId\"", html);
            Assert.Contains("value=\"7\"", html);
            Assert.Contains("</html>", html);
        }

        [Fact]
        public void SurveyDialogRendersItsForm()
        {
            string html = Render("Survey", "Analyze", "ViewSynchronizePanelDataHistory", null);
            Assert.Contains("<form", html);
            Assert.Contains(Resources.Titles.SynchronizePanelDataHistory, html);
            Assert.Contains("</html>", html);
        }

        // An area whose header no compiled page held: the general page header (the area and the page from the
        // route) in the area's layout, the page's own scripts after the portal's bundles.
        [Fact]
        public void LibraryPageHeaderNamesTheAreaAndThePage()
        {
            PortalTestContext.NewSession();
            string html = Render("Library", "EmailTemplates", "Index", new A4Survey.Areas.Library.Models.EmailTemplateModel());
            Assert.StartsWith("<!DOCTYPE html>", html);
            Assert.Contains("<h2>" + Resources.Pages.ResourceManager.GetString("Library") + "</h2>", html);
            Assert.Contains("<h2>" + Resources.Pages.ResourceManager.GetString("Library_EmailTemplates_Index") + "</h2></div>", html);
            Assert.True(html.IndexOf("/bundles/library/emailTemplates") > html.IndexOf("/bundles/shared/scripts"));
        }

        // The panel area's page before any panel exists: no panel header, a way to create one instead.
        [Fact]
        public void PanelPageWithoutAPanelLeadsToCreatingOne()
        {
            PortalTestContext.NewSession();
            string html = Render("Panel", "Samples", "Index", new A4Survey.Areas.Panel.ViewModels.SamplesViewModel());
            Assert.Contains("<div class=\"emptyPage\">", html);
            Assert.Contains(Resources.Labels.CreatePanel + "</a>", html);
            Assert.DoesNotContain("main-header", html);
            Assert.EndsWith("</html>\r\n", html);
        }

        // A client's databases with their rows in memory (the portal reads them through Entity Framework): each repository
        // of a unit of work holds the given rows of its type.
        class Database : System.Runtime.Remoting.Proxies.RealProxy
        {
            readonly object[] rows;
            public Database(Type unitOfWork, object[] rows) : base(unitOfWork) { this.rows = rows; }
            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
            {
                var type = ((System.Reflection.MethodInfo)((System.Runtime.Remoting.Messaging.IMethodCallMessage)msg).MethodBase).ReturnType.GetGenericArguments()[0];
                return Return(msg, ((System.Runtime.Remoting.Proxies.RealProxy)Activator.CreateInstance(typeof(Rows<>).MakeGenericType(type), new object[] { rows })).GetTransparentProxy());
            }
        }

        class Rows<T> : System.Runtime.Remoting.Proxies.RealProxy
        {
            readonly IQueryable<T> rows;
            public Rows(object[] rows) : base(typeof(Evsano.Model.IRepository<T>)) { this.rows = rows.OfType<T>().ToList().AsQueryable(); }
            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
            {
                var call = (System.Runtime.Remoting.Messaging.IMethodCallMessage)msg;
                return Return(msg, call.MethodBase.DeclaringType.IsAssignableFrom(typeof(IQueryable<T>)) ? call.MethodBase.Invoke(rows, call.Args) : rows);
            }
        }

        static System.Runtime.Remoting.Messaging.IMessage Return(System.Runtime.Remoting.Messaging.IMessage msg, object value)
        {
            var call = (System.Runtime.Remoting.Messaging.IMethodCallMessage)msg;
            return new System.Runtime.Remoting.Messaging.ReturnMessage(value, null, 0, call.LogicalCallContext, call);
        }

        class ClientData : Evsano.Data.DataContext
        {
            readonly object[] rows;
            public ClientData(object[] rows) : base(3) { this.rows = rows; }
            public override Evsano.Data.Facades.Panel.PanelFacade Panel => new Evsano.Data.Facades.Panel.PanelFacade(this, Of<Evsano.Model.Panel.IUnitOfWork>());
            public override Evsano.Data.Facades.Survey.SurveyFacade Survey => new Evsano.Data.Facades.Survey.SurveyFacade(this, Of<Evsano.Model.Client.IUnitOfWork>());
            T Of<T>() => (T)new Database(typeof(T), rows).GetTransparentProxy();
        }

        // The signed-in user of client 3, whose databases hold these rows; the request the host hands in.
        static void SignedInClient(params object[] rows)
        {
            var state = new Torrira.StateManagement.InMemoryCacheProvider();
            Evsano.Data.DataContext.Initialize(state, new Client(), new Torrira.StateManagement.InMemoryCacheProvider(), "A4Survey");
            state.SetValue("DataContext_3", new ClientData(rows));
            PortalTestContext.NewSession().ClientId = 3;
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
        }

        // The panel area's main page before a panel is picked: the panel header (no panel, so no panel menu); the totals
        // the panel home controller reads (a missing count shows as 0), the SMS distributions table only where the
        // licence has SMS.
        [Fact]
        public void PanelOverviewShowsThePanelTotals()
        {
            SignedInClient(new Evsano.Model.Panel.Panel { Id = 5, Name = "Consumers" });
            var totals = new Evsano.API.Panel.PanelSurveyTotalsDTO { TotalSurveys = 4, TotalCases = 120 };

            string html = Render("Panel", "Home", "Overview", new A4Survey.Areas.Panel.ViewModels.PanelOverviewViewModel { Totals = totals });
            Assert.Contains("data-controller=\"Home\" data-action=\"Overview\" data-panelid=\"0\">", html);
            Assert.DoesNotContain("Consumers", html);
            Assert.Contains(Resources.Labels.AllPanelSurveys + ": 4)</div>", html);
            Assert.Contains("<div class=\"stats\">120</div>", html);
            Assert.Contains("<div class=\"stats\">0</div>", html);
            Assert.DoesNotContain("h-smsDistributionTable", html);
            Assert.EndsWith("</html>\r\n", html);
        }

        // A page of the survey area for a user with no survey yet: the survey header (no survey in the route, none
        // recently opened) over the survey's access settings, the survey's mode picked among the access modes.
        [Fact]
        public void SurveyAccessPageShowsTheSurveysAccessMode()
        {
            Torrira.Diagnostic.Logger.Initialize(Evsano.Framework.Application.Unknown); // as EvsanoConfig does at the start
            SignedInClient(new Evsano.Model.ClientDatabase.Survey { Id = 8, Name = "Wave 1" });
            var model = new A4Survey.Areas.Survey.Models.SettingsAccessModel { QuestionnaireId = 8, Mode = Evsano.API.Settings.SurveyAccessModes.InvitationOnly };

            string html = Render("Survey", "Settings", "Access", model);
            Assert.Contains("data-controller=\"Settings\" data-action=\"Access\" data-surveyid=\"0\">", html);
            Assert.DoesNotContain("Wave 1", html);
            Assert.Contains("name=\"QuestionnaireId\" type=\"hidden\" value=\"8\"", html);
            Assert.Contains("<input checked=\"checked\" class=\"h-disablePinControls\" id=\"Mode\" name=\"Mode\" type=\"radio\" value=\"InvitationOnly\" />", html);
            Assert.Contains("type=\"radio\" value=\"Open\" />", html);
            Assert.EndsWith("</html>\r\n", html);
        }

        // The Home area's sign-in check (MFA): the code is asked for the user's e-mail, shown masked, in the sign-in frame.
        [Fact]
        public void MfaPageAsksTheCodeSentToTheMaskedEmail()
        {
            SignedInClient();
            string html = Render("Home", "Account", "ValidateMfa", new A4Survey.Models.ValidateMfaModel { Email = "ana.ruiz@example.com" });
            Assert.Contains(string.Format(Resources.BlockTexts.MfaLabel, "a******z@example.com"), html);
            Assert.DoesNotContain("ana.ruiz", html);
            Assert.Contains("name=\"MfaCode[5]\"", html);
            Assert.StartsWith("<!DOCTYPE html>", html);
        }

        public void Dispose()
        {
            HttpContext.Current = null;
            Evsano.Data.DataContext.Initialize(null, null, null, null);
            Evsano.Framework.StateManagement.ApplicationCache.Initialize(null);
        }

        class Client : Torrira.StateManagement.IContextInfoProvider { public int ClientId => 3; public int UserId => 0; }

        // A Command Center user (9) signed in to the portal, with the features the command center gives and its system
        // settings, cached as the security and system facades cache them (so no request leaves).
        static void CommandCenterUser(params Evsano.API.MultiMode.FeaturePermission[] granted)
        {
            var state = new Torrira.StateManagement.InMemoryCacheProvider();
            var session = new Torrira.StateManagement.InMemoryCacheProvider();
            A4Survey.StateManagement.Context.Initialize(state, session);
            Evsano.Data.MultiModeContext.Initialize(state, new Client(), session, "A4Survey");
            Evsano.Framework.StateManagement.ApplicationCache.Initialize(new Torrira.StateManagement.InMemoryCacheProvider());
            var user = A4Survey.StateManagement.Context.Current.Session;
            user.ClientId = 3;
            user.ApplicationMode = Evsano.Framework.ApplicationMode.CommandCenterActive;
            user.CommandCenterUser.Id = 9;
            var features = new Evsano.API.MultiMode.DTO.PermissionObject { Id = 0, Name = Evsano.API.MultiMode.ObjectType.USM_CC_FEATURES.ToString(),
                Permissions = granted.Select(f => new Evsano.API.MultiMode.DTO.Permission { Name = f.ToString(), Value = 1 }).ToList() };
            Evsano.Framework.StateManagement.ApplicationCache.SetValue("UserMultiModePermissions_9",
                new Evsano.API.MultiMode.DTO.UserPermissions { PermissionObjects = new System.Collections.Generic.List<Evsano.API.MultiMode.DTO.PermissionObject> { features } });
            Evsano.Framework.StateManagement.ApplicationCache.SetValue("MultiModeSystemSettings", new Evsano.API.MultiMode.DTO.SystemSettingsDTO());
        }

        // The Reporting area's main page for a user whose features allow the project reports: the area header names
        // the section and the page; the New menu offers only the report types the model allows.
        [Fact]
        public void ReportingPageHeaderNamesTheSectionAndThePage()
        {
            CommandCenterUser(Evsano.API.MultiMode.FeaturePermission.USM_CC_USE_REPORTING);

            string html = Render("Reporting", "Project", "Index", new A4Survey.Areas.Reporting.Models.ReportsModel { CanCreateReports = true, HasAccessToCrossTab = true });
            Assert.StartsWith("<!DOCTYPE html>", html);
            Assert.Contains("<h2>" + Resources.Pages.ResourceManager.GetString("Reporting") + "</h2>", html);
            Assert.Contains("<h2>" + Resources.Pages.ResourceManager.GetString("Reporting_Project_Index") + "</h2></div>", html);
            Assert.Contains("<li ReportType=\"CrossTab\" cssClass=\"h-newReport\">", html);
            Assert.Contains("<li ReportType=\"CallResult\" class=\"hidden\"", html);
        }

        // The Project area's main page outside a project: the project header (with the route's controller and action
        // for the page's scripts, and no project) names the area and the page.
        [Fact]
        public void ProjectPageHeaderCarriesThePageForItsScripts()
        {
            CommandCenterUser();
            string html = Render("Project", "Tasks", "Index", new A4Survey.Areas.Project.Models.TaskLogModel());
            Assert.Contains("<div id=\"survey-block\" data-controller=\"Tasks\" data-action=\"Index\" data-projectid=\"0\">", html);
            Assert.Contains("<h2>" + Resources.Pages.ResourceManager.GetString("Project_Tasks_Index") + "</h2></div>", html);
            Assert.DoesNotContain("project-data", html);
            Assert.EndsWith("</html>\r\n", html);
        }
    }
}
