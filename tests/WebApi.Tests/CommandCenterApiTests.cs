/*
 * Runs the Command Center Web API in process. The static constructor configures it once, through
 * WebApiApplication.ConfigureWebApi, into a shared HttpConfiguration. Route tests resolve route
 * data and call the controller selector directly. The other tests go through Send, which creates a
 * new HttpContext (optionally with an in-process session), binds a request context whose principal
 * is that context's user, adds an Authorization header when a scheme is given, and runs the
 * request through an HttpServer over the shared configuration. System keys come from SystemKey;
 * client keys name a Directory Server session created through DirectoryServerCache. Converter and
 * helper tests call static methods on tables and values built in place.
 */
extern alias ccw;
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Threading;
using System.Web;
using System.Web.Http;
using System.Web.SessionState;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;
using ccw::CommandCenter.WebAPI;
using ccw::CommandCenter.WebAPI.Converters;
using CommandCenter.API.Definition.Statistics;
using CommandCenter.API.Enums;
using ccw::CommandCenter.WebAPI.Filters;
using ccw::CommandCenter.WebAPI.Handlers;
using ccw::Evsano.Framework.Security;
using DirectoryServer;
using Torrira.Service;
using Xunit;

namespace WebApi.Tests
{
    /// <summary>
    /// The Command Center API as its start joins it (WebApiApplication.ConfigureWebApi): the routes
    /// of each job and the controller each selects, the message handlers that sign requests in,
    /// and what the controllers answer without SQL Server (the Directory Server is the stand-in).
    /// </summary>
    public class CommandCenterApiTests
    {
        /// <summary>
        /// Assigned once by the static constructor and shared by every test, both for route lookups
        /// and for the HttpServer each Send creates.
        /// </summary>
        private static readonly HttpConfiguration config;

        static CommandCenterApiTests()
        {
            CommandCenterServices.Initialize();
            // APIHelper's statistics cache reads the configuration once: before the tests'
            // HttpContext, which stands in for the web host's, makes ASP.NET's configuration answer.
            RuntimeHelpers.RunClassConstructor(typeof(APIHelper).TypeHandle);
            // The web host's configuration, whose routes are ASP.NET's, as under the web server,
            // for an application at the root.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            // Configure runs ConfigureWebApi on the global configuration and then initializes it,
            // so routes, handlers and filters are in place before config is read.
            GlobalConfiguration.Configure(WebApiApplication.ConfigureWebApi);
            config = GlobalConfiguration.Configuration;
        }

        private static string SystemKey(string user = "")
        {
            // Each call builds a new token from the same system ticket; the tests send it under
            // the System scheme, which the system routes accept, and under the Client scheme,
            // where they refuse it.
            return TokenManager.GenerateToken(new AuthorizationTicket(1, "system", 1, user, "restore-1", 30));
        }

        /// <summary>
        /// A null scheme sends no Authorization header. Setting session attaches an in-process
        /// session to the new HttpContext; the client sign-in needs that session to keep its
        /// Directory Server client.
        /// </summary>
        private static HttpResponseMessage Send(HttpMethod method, string path, string scheme = null, string key = null, HttpContent content = null, bool session = false)
        {
            // The handlers set the principal on the request's HttpContext, as under the web server;
            // the start gives API requests their session.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/" + path, ""), new HttpResponse(TextWriter.Null));
            if (session)
            {
                // Session id s1 with a 20-minute timeout, cookie mode and InProc mode; the item
                // collection is new on each call, so nothing carries over from one request to the
                // next.
                SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer("s1", new SessionStateItemCollection(),
                    new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            }
            // Uses the same URL as the HttpContext above, so the handlers and the controllers see
            // one request.
            var request = new HttpRequestMessage(method, "http://127.0.0.1/" + path) { Content = content };
            // Without this context the request's Principal would not be HttpContext.Current.User,
            // which the handlers set and the sign-in test reads back after Send.
            request.SetRequestContext(new WebHostRequestContext { Configuration = config });
            if (scheme != null)
            {
                request.Headers.Authorization = new AuthenticationHeaderValue(scheme, key);
            }
            // Passing false leaves the new HttpServer undisposed when the invoker is disposed.
            using (var client = new HttpMessageInvoker(new HttpServer(config), false))
            {
                // Blocks until the whole pipeline has answered; HttpContext.Current still holds
                // the context built above, so tests can inspect its session and user afterwards.
                return client.SendAsync(request, CancellationToken.None).Result;
            }
        }

        /// <summary>As under the web host, the request's principal is the HttpContext's user.</summary>
        private class WebHostRequestContext : HttpRequestContext
        {
            public override IPrincipal Principal
            {
                get { return HttpContext.Current.User; }
                // Whatever principal the handlers set becomes the HttpContext's user.
                set { HttpContext.Current.User = value; }
            }
        }

        /// <summary>
        /// Each row gives a path, the controller its route must select, and the type of message
        /// handler attached to that route.
        /// </summary>
        [Theory]
        [InlineData("authentication/session/", "UserSessionAuthentication", typeof(AnonymousHandler))]      // 1 authenticate
        [InlineData("users/7/permissions", "UserPermissions", typeof(AuthenticationHandler))]             // 2 users
        [InlineData("users/7/permissions/42", "ObjectPermissions", typeof(AuthenticationHandler))]
        [InlineData("system/servers/web", "WebServers", typeof(SystemHandler))]                            // 3 system
        [InlineData("system/projects/5/datasets/abc", "ProjectMarketSightDataset", typeof(AuthenticationHandler))]
        [InlineData("system/servers/pronto/2", "ProntoServers", typeof(SystemHandler))]
        [InlineData("projects/5/tasks", "ProjectTasks", typeof(AuthenticationHandler))]                   // 4 projects
        [InlineData("projects/5/questions", "ProjectQuestions", typeof(AuthenticationHandler))]
        [InlineData("projects/5/settings/pronto", "ProntoSettings", typeof(AuthenticationHandler))]       // 5 project settings
        [InlineData("system/modules/12", "SystemModule", typeof(AuthenticationHandler))]                 // 6 modules
        [InlineData("questionnairelist", "QuestionnaireList", typeof(AuthenticationHandler))]             // 7 questionnaires
        [InlineData("questionnaires/3/changes/commit", "QuestionnaireChangesCommit", typeof(AuthenticationHandler))]
        [InlineData("projects/5/stratas/copy", "ProjectStratasCopy", typeof(AuthenticationHandler))]      // 8 quotas
        [InlineData("projects/5/callbacks/shifts", "CallBackShifts", typeof(AuthenticationHandler))]       // 9 callbacks
        [InlineData("projects/5/respondents/9/dnc", "RespondentDnc", typeof(AuthenticationHandler))]      // 11 respondents
        [InlineData("projects/5/respondents/sortsample", "RespondentsSortSample", typeof(AuthenticationHandler))]
        [InlineData("projects/5/dataviews", "DataViews", typeof(AuthenticationHandler))]                  // 12 data views
        [InlineData("projects/5/dataviews/3", "DataView", typeof(AuthenticationHandler))]
        [InlineData("phonetemplates/4/test", "PhoneTemplateTest", typeof(AuthenticationHandler))]         // 14 phone templates
        [InlineData("phonetemplates/4", "PhoneTemplate", typeof(AuthenticationHandler))]
        [InlineData("diagnostics/sessions/live", "LiveSessions", typeof(AuthenticationHandler))]         // 16 diagnostics
        [InlineData("monitoring/createsession", "CreateSession", typeof(AuthenticationHandler))]
        [InlineData("messages/inbox/unread", "MessagesUnreadCount", typeof(AuthenticationHandler))]       // 18 messages
        [InlineData("messages/inbox/0f8fad5b-d9cb-469f-a165-70867728950e", "MessageInbox", typeof(AuthenticationHandler))]
        [InlineData("messages/outbox", "MessagesOutbox", typeof(AuthenticationHandler))]
        [InlineData("projects/5/tasks/status", "TaskStatus", typeof(AuthenticationHandler))]              // 19 tasks
        [InlineData("tasks/schedules/0f8fad5b-d9cb-469f-a165-70867728950e/run", "TaskScheduleRun", typeof(AuthenticationHandler))]
        [InlineData("reports/folders/6", "ReportFolder", typeof(AuthenticationHandler))]                  // 22 reports
        [InlineData("webspaces/folders", "WebSpaceFolders", typeof(AuthenticationHandler))]               // 23 web spaces
        [InlineData("webspaces/folders/3", "WebSpaceFolder", typeof(AuthenticationHandler))]
        [InlineData("workflows", "WorkFlows", typeof(AuthenticationHandler))]                             // 24 workflows
        [InlineData("workflowitems/2", "WorkFlowItems", typeof(AuthenticationHandler))]
        [InlineData("settings/timezones/areacodes", "TimeZonesAreaCodes", typeof(AuthenticationHandler))] // 25 time-zone area codes
        [InlineData("settings/timezones/areacodes/4", "TimeZonesAreaCode", typeof(AuthenticationHandler))]
        public void EachJobsRouteSelectsItsControllerBehindItsHandler(string path, string controller, Type handler)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/" + path);
            request.SetConfiguration(config);
            // Matches against the route table only; no handler runs, so the handler is checked by
            // its type on the matched route.
            var routeData = config.Routes.GetRouteData(request);
            request.SetRouteData(routeData);

            Assert.IsType(handler, routeData.Route.Handler);
            // The selector reads the configuration and route data that were set on the request
            // above.
            Assert.Equal(controller, config.Services.GetHttpControllerSelector().SelectController(request).ControllerName);
        }

        [Fact]
        public void AScheduleRouteTakesOnlyAGuidAndARouteWithoutControllerAnswers404()
        {
            // 42 is not a Guid, so no schedule route matches and GetRouteData returns null.
            var request = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/tasks/schedules/42/run");
            Assert.Null(config.Routes.GetRouteData(request));

            // Mapped, but its controller is not in the program.
            var extraction = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/projects/5/simulation/properties");
            extraction.SetConfiguration(config);
            extraction.SetRouteData(config.Routes.GetRouteData(extraction));
            // The route matches, but the selector finds no controller and throws an
            // HttpResponseException that carries a 404.
            var e = Assert.Throws<HttpResponseException>(() => config.Services.GetHttpControllerSelector().SelectController(extraction));
            Assert.Equal(HttpStatusCode.NotFound, e.Response.StatusCode);
        }

        [Fact]
        public void TheHandlersAnswer401WithoutAValidKeyOfTheirScheme()
        {
            // No Authorization header at all gives 401.
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Get, "messages/inbox/unread").StatusCode);
            // Client scheme, but the key is not a token.
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Get, "messages/inbox/unread", "Client", "not-a-key").StatusCode);
            // A well-formed key whose Directory Server session is unknown.
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Get, "messages/inbox/unread", "Client",
                TokenManager.GenerateToken(new AuthorizationTicket(1, "acme", 7, "jdoe", "no-such-session", 30))).StatusCode);
            // The system routes take only the System scheme.
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Get, "system/servers/web", "Client", SystemKey()).StatusCode);
        }

        [Fact]
        public void ASystemKeyReachesSystemActionsAndIsRefusedClientOnes()
        {
            var dsc = DirectoryServerService.Instance.GetSystemDirectoryServer();
            // Creates a project container under the root node; its new id goes into the route, and
            // its page field is read back below.
            uint projectId = dsc.CreateItem(dsc.GetRootNodeId(), VxItemType.TYPE_GROUP, DirSrvCDLL.KIND_PROJECT_CONTAINER, 0, "Survey 17");

            // With the System scheme and a system key, the PUT succeeds and stores ds-17 as the
            // project's MarketSightDatasetId.
            var response = Send(HttpMethod.Put, "system/projects/" + projectId + "/datasets/ds-17", "System", SystemKey(), new StringContent(""));

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("ds-17", dsc.GetStringItemPageField(projectId, DirSrvCDLL.KIND_PROJECT_CONTAINER, "MarketSightDatasetId", ""));
            // Languages is for signed-in users (Client), though routed as a system route.
            Assert.Equal(HttpStatusCode.Forbidden, Send(HttpMethod.Get, "system/languages", "System", SystemKey()).StatusCode);
        }

        [Fact]
        public void TheUsersOfTheWorkingCompanyAreListedFromTheDirectory()
        {
            var dsc = DirectoryServerService.Instance.GetSystemDirectoryServer();

            // A System key reaches the users list; the directory's own user name must appear in
            // the returned JSON.
            var response = Send(HttpMethod.Get, "users", "System", SystemKey());

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("\"UserName\":\"" + dsc.UserName + "\"", response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void TheProntoServersOfTheDirectoryAreListedAndNamedByNumber()
        {
            var dsc = DirectoryServerService.Instance.GetSystemDirectoryServer();
            uint servers = dsc.GetBaseItemId((uint)DirSrvCDLL.BaseItemId.PrivateItemContainer);
            // Adds a Pronto server configuration item to the private item container, named with
            // the prefix and the number 04.
            uint serverId = dsc.CreateItem(servers, 7, DirSrvCDLL.KIND_MACHINE_PRONTO_SERVER_CONFIG, 1, "ProntoServer04");

            var response = Send(HttpMethod.Get, "system/servers/pronto/2", "System", SystemKey()); // 2: any dialer

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("\"Name\":\"ProntoServer04\"", response.Content.ReadAsStringAsync().Result);
            // GetProntoName finds the server by its number: 4 gives the item just created, while 5
            // matches none and gives an empty string.
            Assert.Equal("ProntoServer04", ModulesHelper.GetProntoName(4));
            Assert.Equal("", ModulesHelper.GetProntoName(5));
        }

        [Fact]
        public void AClientKeyOfADirectorySessionSignsTheUserIn()
        {
            // As the sign-in does: a Directory Server session, cached under its restore key.
            var session = DirectoryServerCache.Instance.CreateDirectoryServerClient("acme", "jdoe", "secret");
            // The ticket carries the session's restore Guid, which is how the handler finds the
            // cached session.
            string key = TokenManager.GenerateToken(new AuthorizationTicket(1, "acme", 7, "jdoe", session.GetRestoreGuid(), 30));

            // Signed in, the user reaches the action, whose role filter keeps it for System keys.
            var response = Send(HttpMethod.Put, "system/projects/5/datasets/ds-1", "Client", key, new StringContent(""), session: true);

            // Forbidden rather than Unauthorized: the handler signed the user in, and only the
            // action's role filter refused the Client key.
            Assert.Equal(HttpStatusCode.Forbidden, response.StatusCode);
            // The sign-in stored the same client object in the session under
            // DirectoryServerClient, and the identity exposes it with the user's name.
            Assert.Same(session, HttpContext.Current.Session["DirectoryServerClient"]);
            Assert.Equal("jdoe", ((AuthenticatedIdentity)HttpContext.Current.User.Identity).DirectoryServerClient.UserName);
            // The principal factory keeps the client in the session, which the start gives each request.
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Put, "system/projects/5/datasets/ds-1", "Client", key, new StringContent("")).StatusCode);
        }

        [Fact]
        public void SchemeZeroIsANewDefaultSchemeOfTheUsersCompany()
        {
            var session = DirectoryServerCache.Instance.CreateDirectoryServerClient("acme", "jdoe", "secret");
            string key = TokenManager.GenerateToken(new AuthorizationTicket(1, "acme", 7, "jdoe", session.GetRestoreGuid(), 30));

            // Scheme id 0 asks for a new scheme, built for the session's working company.
            var response = Send(HttpMethod.Get, "schemes/0", "Client", key, session: true);

            // Not saved (no id, nobody may change it), the default appearance settings as its data
            // and as the editor's definitions and CSS: VALIGN 0 (Top) is the "middle" alignment.
            string body = response.Content.ReadAsStringAsync().Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // The JSON starts with Id 0 followed by the session's working company id.
            Assert.StartsWith("{\"Id\":0,\"CompanyId\":" + session.WorkingCompanyId + ",", body);
            Assert.Contains("\\nVALIGN=0\"", body);
            // The vertical-align property of QuestionBackground is set to middle in the editor's
            // definitions.
            Assert.Contains("{\"Element\":\"QuestionBackground\",\"Property\":\"vertical-align\",\"Value\":\"middle\"", body);
            // Nobody may change this scheme, so CanModify is false.
            Assert.Contains("\"CanModify\":false", body);
        }

        [Fact]
        public void TheSimulationAgentsBeginWithAnyAgent()
        {
            var session = DirectoryServerCache.Instance.CreateDirectoryServerClient("acme", "jdoe", "secret");
            string key = TokenManager.GenerateToken(new AuthorizationTicket(1, "acme", 7, "jdoe", session.GetRestoreGuid(), 30));

            var response = Send(HttpMethod.Get, "projects/5/simulation/agents", "Client", key, session: true);

            // "***" (any agent) first; the users of the company's reserved list follow, which the
            // session's directory reads through its SQL provider (SQL Server) once it has one.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // The list begins with the *** entry, which has Id 0.
            Assert.StartsWith("[{\"Id\":0,\"Name\":\"***\"}", response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void AnAgentAssignmentChangeNeedsAWorkflowToAddAndNoneToRemove()
        {
            var session = DirectoryServerCache.Instance.CreateDirectoryServerClient("acme", "jdoe", "secret");
            string key = TokenManager.GenerateToken(new AuthorizationTicket(1, "acme", 7, "jdoe", session.GetRestoreGuid(), 30));
            // Sends the body as JSON with PATCH over a Client request that has a session, and
            // returns only the status code.
            Func<string, HttpStatusCode> patch = body => Send(new HttpMethod("PATCH"), "projects/agentassignments", "Client", key,
                new StringContent(body, System.Text.Encoding.UTF8, "application/json"), session: true).StatusCode;

            // Going by the test's name, action 1 adds and needs a workflow while action 2 removes
            // and must name none; each body breaks its rule, so both get 412.
            Assert.Equal(HttpStatusCode.PreconditionFailed, patch("{\"Action\":1,\"WorkflowId\":0,\"UserIds\":[7]}"));
            Assert.Equal(HttpStatusCode.PreconditionFailed, patch("{\"Action\":2,\"WorkflowId\":3,\"UserIds\":[7]}"));
        }

        [Fact]
        public void InterviewerStatisticsTakeTheCustomColumnsInTheirOrderAndNoTimeAsZero()
        {
            var sessions = new DataTable();
            sessions.Columns.Add("sessionId", typeof(int));
            sessions.Columns.Add("AgentName");
            foreach (string time in new[] { "TalkTime", "WaitingTime", "PauseTime", "ReviewTime", "ConnectionTime" })
            {
                sessions.Columns.Add(time, typeof(int));
            }
            sessions.Columns.Add("loginDateTime", typeof(DateTime));
            sessions.Columns.Add("Region");
            sessions.Columns.Add("Shift");
            // WaitingTime is DBNull in this row; Region and Shift, the last two columns, feed the
            // custom columns.
            sessions.Rows.Add(4, "jdoe", 30, DBNull.Value, 5, 0, 60, new DateTime(2026, 12, 13), "East", "Night");

            // The custom columns are given as Shift then Region, so Custom1 takes Night and
            // Custom2 takes East; with no third column, Custom3 stays null.
            var s = StatisticsInterviewersConverter.Convert(sessions, new[]
            {
                new StatisticsInterviewerCustomColumn { Name = "Shift" }, new StatisticsInterviewerCustomColumn { Name = "Region" }
            }).Single();

            // The DBNull WaitingTime comes back as 0.
            Assert.Equal(new object[] { 4, "jdoe", 30, 0, "Night", "East", null }, new object[] { s.Id, s.Name, s.TalkTime, s.WaitingTime, s.Custom1, s.Custom2, s.Custom3 });
        }

        [Fact]
        public void ACapiSyncLogRowGivesItsDirectionAndStatus()
        {
            var logs = new DataTable();
            logs.Columns.Add("Sent", typeof(bool));
            logs.Columns.Add("Status");
            logs.Rows.Add(true, "OK");
            logs.Rows.Add(false, "Error");
            logs.Rows.Add(DBNull.Value, "pending");

            // One history entry per row: Sent true gives Sent, false gives Received, and DBNull
            // gives null.
            var history = CAPISyncHistoryConverters.Convert(logs).ToArray();

            Assert.Equal(new CAPIAction?[] { CAPIAction.Sent, CAPIAction.Received, null }, history.Select(h => h.Action));
            // The status text OK gives Ok and Error gives Error, while the unrecognised "pending"
            // gives null.
            Assert.Equal(new CAPIStatus?[] { CAPIStatus.Ok, CAPIStatus.Error, null }, history.Select(h => h.Status));
        }

        [Fact]
        public void TheSessionRouteSignsInWithAnEncryptedPasswordAndRefusesAPlainOne()
        {
            // The password must be encrypted with Encrypter and then URL-escaped; no Authorization
            // header is sent, and the route's AnonymousHandler lets the request through.
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Put, "authentication/session/?Context=acme&Username=jdoe&Password=" + Uri.EscapeDataString(Encrypter.Encrypt("secret")), content: new StringContent("")).StatusCode);
            // The same password sent in plain text gets 401.
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Put, "authentication/session/?Context=acme&Username=jdoe&Password=secret", content: new StringContent("")).StatusCode);
        }

        [Fact]
        public void AnInvalidModelIsAnswered400WithTheFieldsInError()
        {
            var request = new HttpRequestMessage(HttpMethod.Put, "http://127.0.0.1/projects/5/stratas/copy");
            request.SetConfiguration(config);
            // A bare action context over the request, with one model error added, is enough for
            // the filter to act on.
            var context = new HttpActionContext { ControllerContext = new HttpControllerContext { Request = request } };
            context.ModelState.AddModelError("copy.Name", "The Name field is required.");

            // The filter answers by setting context.Response itself, so no action runs.
            new ValidationActionFilter().OnActionExecuting(context);

            Assert.Equal(HttpStatusCode.BadRequest, context.Response.StatusCode);
            Assert.Contains("The Name field is required.", context.Response.Content.ReadAsStringAsync().Result);
            // The filter is also registered among the configuration's global filters.
            Assert.Contains(config.Filters, f => f.Instance is ValidationActionFilter);
        }

        [Fact]
        public void ColumnsAreRenamedToCodeLabelAndUniqueNames()
        {
            // The code column c becomes [Code] and the label column l becomes [Label]; id and the
            // existing Code column are both renamed with the suffix 1.
            Assert.Equal("[c] as [Code],[l] as [Label],[id] as [id1],[Code] as [Code1]",
                APIHelper.GetColumnsSelect(new[] { "c", "l", "id", "Code" }, "c", "l"));
        }

        [Fact]
        public void DirectoryServerErrorsMapToHttpStatuses()
        {
            // Traced in order: error 2 gives 403, 14 gives 409, 1001 gives 404, 30 gives 412, and
            // 99 gives 400.
            Assert.Equal(new[] { HttpStatusCode.Forbidden, HttpStatusCode.Conflict, HttpStatusCode.NotFound, HttpStatusCode.PreconditionFailed, HttpStatusCode.BadRequest },
                new uint[] { 2, 14, 1001, 30, 99 }.Select(APIHelper.GetStatusCodeForDirectoryServerError).ToArray());
        }

        [Fact]
        public void UserTimeZonesConvertBetweenTheCommandCenterAndThePortalNames()
        {
            // A known time-zone name and its number map both ways (Eastern Standard Time and 13);
            // an unknown name gives 0 and an unknown number gives null.
            Assert.Equal(13, APIHelper.ConvertToCCTimeZone("Eastern Standard Time"));
            Assert.Equal("Eastern Standard Time", APIHelper.ConvertToA4STimeZone(13));
            Assert.Equal(0, APIHelper.ConvertToCCTimeZone("Nowhere"));
            Assert.Null(APIHelper.ConvertToA4STimeZone(-5));
        }

        [Fact]
        public void AServerNumberIsReadAfterItsPrefix()
        {
            // The digits after the prefix are parsed, so 03 gives 3; a name with no digits, or
            // null, gives 0.
            Assert.Equal(3, ModulesHelper.ExtractServerNumber(ModulesHelper.ProntoserverSuffix, "ProntoServer03"));
            Assert.Equal(0, ModulesHelper.ExtractServerNumber(ModulesHelper.ProntoserverSuffix, "ProntoServerX"));
            Assert.Equal(0, ModulesHelper.ExtractServerNumber(ModulesHelper.ProntoserverSuffix, null));
        }
    }
}
