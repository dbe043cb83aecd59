/*
 * Exercises the project, task schedule and reporting controllers and models without a database. A
 * command center user is placed in an in-memory session with cached rights, controllers are passed
 * through their declared authorization filters, and calls to the command center's Web API are
 * answered by a local HTTP listener. CommandCenterUser must run before Authorized, since the
 * filters read the session and rights it sets. CommandCenterApi swaps the application settings for
 * its lifetime and restores them on Dispose. Other tests check routing of every project
 * controller, schedule validation and conversion, recurrence summaries and the module type
 * choices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using A4Survey.Areas.Project.Models;
using A4Survey.Areas.TaskSchedule.Models;
using Evsano.API.Enums;
using Evsano.API.Projects;
using Evsano.API.TaskSchedule.DTO;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Evsano.API.Exceptions;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.Framework;
using Evsano.Framework.StateManagement;
using Torrira.StateManagement;
using Xunit;

namespace Portal.Tests
{
    // The Project (command center), task schedule and reporting areas: what runs without SQL Server.
    public class ProjectAreaTests : IDisposable
    {
        /// <summary>
        /// A fixed client 3 with user 0, handed to the multimode context and the sites information
        /// so both name the same client the session holds.
        /// </summary>
        class Client : IContextInfoProvider { public int ClientId => 3; public int UserId => 0; }

        // A Command Center user (9) signed in to the portal, with the rights the command center gives, cached as the
        // security facade caches them (so no request leaves).
        static A4Survey.StateManagement.Session CommandCenterUser(params PermissionObject[] rights)
        {
            var state = new InMemoryCacheProvider();
            var session = new InMemoryCacheProvider();
            // One store is the state for both the portal context and the multimode context, and
            // another is the session for both, so the two contexts read the same values.
            A4Survey.StateManagement.Context.Initialize(state, session);
            Evsano.Data.MultiModeContext.Initialize(state, new Client(), session, "A4Survey");
            ApplicationCache.Initialize(new InMemoryCacheProvider());
            var user = A4Survey.StateManagement.Context.Current.Session;
            user.ClientId = 3;
            user.ApplicationMode = ApplicationMode.CommandCenterActive;
            user.CommandCenterUser.Id = 9;
            // The cache key is built from user id 9, set just above. Permission checks find only
            // the rights passed here, so a test grants exactly what it lists. With none passed,
            // the list is empty.
            ApplicationCache.SetValue("UserMultiModePermissions_9", new Evsano.API.MultiMode.DTO.UserPermissions { PermissionObjects = rights.ToList() });
            return user;
        }

        static PermissionObject Rights(ObjectType type, int id, params string[] names)
        {
            // Each named permission gets value 1, and the object's Name is the enum's text. So
            // Rights(ObjectType.Project, 7, "Read") grants Read on project 7 only.
            return new PermissionObject { Id = id, Name = type.ToString(), Permissions = names.Select(n => new Permission { Name = n, Value = 1 }).ToList() };
        }

        static PermissionObject Features(params FeaturePermission[] features)
        {
            // Feature rights sit on a single object of id 0 named after the features type, with
            // one permission per feature.
            return new PermissionObject { Id = 0, Name = ObjectType.USM_CC_FEATURES.ToString(), Permissions = features.Select(f => new Permission { Name = f.ToString(), Value = 1 }).ToList() };
        }

        public void Dispose()
        {
            // Resets the application cache that CommandCenterUser filled, so rights cached by one
            // test are not left for the next.
            ApplicationCache.Initialize(null);
        }

        class Web : HttpContextBase
        {
            /// <summary>
            /// Created once per context and stored as the concrete Request type, so With can set
            /// its path.
            /// </summary>
            public override HttpRequestBase Request { get; } = new Request();
            public override System.Collections.IDictionary Items { get; } = new System.Collections.Hashtable();
        }

        class Request : HttpRequestBase
        {
            public override HttpCookieCollection Cookies { get; } = new HttpCookieCollection();
            /// <summary>
            /// Routing reads the app-relative path from here, so With must set Path before
            /// GetRouteData is called.
            /// </summary>
            public override string AppRelativeCurrentExecutionFilePath => Path;
            /// <summary>
            /// Empty, so the route is matched on Path alone.
            /// </summary>
            public override string PathInfo => "";
            public string Path;
        }

        // The controller as a request for project 7 reaches it, after the authorization filters it and the action
        // declare (MVC's own AuthorizeAttribute aside).
        internal static T Authorized<T>(T controller, string action) where T : Controller
        {
            // Every controller sees projectId 7, the same project the granted rights name.
            var values = new System.Collections.Specialized.NameValueCollection { { "projectId", "7" } };
            controller.ValueProvider = new NameValueCollectionValueProvider(values, System.Globalization.CultureInfo.InvariantCulture);
            controller.ControllerContext = new ControllerContext(new Web(), new RouteData(), controller);
            // The first action with that name is taken, whichever HTTP verb it serves; the filters
            // are read from that descriptor.
            var descriptor = new ReflectedControllerDescriptor(typeof(T)).GetCanonicalActions().First(a => a.ActionName == action);
            var authorization = new AuthorizationContext(controller.ControllerContext, descriptor);
            // Only authorization filters run, and MVC's AuthorizeAttribute is skipped because the
            // fake context provides no user. A filter that refuses throws out of here, which is
            // what the permission tests assert.
            foreach (var filter in FilterProviders.Providers.GetFilters(controller.ControllerContext, descriptor).Select(f => f.Instance).OfType<IAuthorizationFilter>().Where(f => !(f is AuthorizeAttribute)))
            {
                filter.OnAuthorization(authorization);
            }
            return controller;
        }

        // The command center's Web API on this machine, answering each request with what the given function gives for
        // its route, as the portal's settings point it there (CommandCenter_APIUrl).
        sealed class CommandCenterApi : IDisposable
        {
            readonly System.Net.HttpListener listener = new System.Net.HttpListener();
            /// <summary>
            /// Captured as a field initializer, before the constructor replaces the settings, so
            /// Dispose can put back the ones that were in force.
            /// </summary>
            readonly Evsano.Framework.Configuration.IConfigService start = Evsano.Framework.Configuration.ConfigManager.ApplicationConfig;

            public CommandCenterApi(Func<string, object> answer)
            {
                // A random port from 20000 to 39999 keeps the listeners of successive tests apart.
                int port = new Random().Next(20000, 40000);
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                var settings = new Evsano.Framework.Configuration.DBConfigService("Data Source=127.0.0.1;Initial Catalog=EvsanoConfiguration", "A4Survey");
                // The settings object's private property table is filled by reflection, so no
                // configuration database is read. The API and reporting addresses both point at
                // this listener.
                typeof(Torrira.Configuration.DBConfigService).GetField("properties", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .SetValue(settings, new System.Collections.Hashtable { { "CommandCenter_APIUrl", "http://127.0.0.1:" + port }, { "Reporting_BaseUrl", "http://127.0.0.1:" + port + "/Reporting" } });
                Evsano.Framework.Configuration.ConfigManager.ApplicationConfig = settings;
                // Runs after the settings swap, so any address it reads comes from the table
                // above.
                Evsano.Data.SitesInfo.Initialize(new Client());
                System.Threading.Tasks.Task.Run(() =>
                {
                    while (listener.IsListening)
                    {
                        System.Net.HttpListenerContext context;
                        // Closing the listener makes the pending GetContext throw
                        // HttpListenerException, which ends the loop.
                        try { context = listener.GetContext(); } catch (System.Net.HttpListenerException) { return; }
                        // The answer function receives the path and query without the leading
                        // slash, e.g. "projects/7". Its result, null included, is sent back as
                        // JSON.
                        byte[] body = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(answer(context.Request.Url.PathAndQuery.TrimStart('/'))));
                        context.Response.ContentType = "application/json";
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                });
            }

            public void Dispose()
            {
                // Closing stops the loop, and the settings captured at construction are restored.
                listener.Close();
                Evsano.Framework.Configuration.ConfigManager.ApplicationConfig = start;
            }
        }

        static object Languages(string route)
        {
            // Only a route ending in "/languages/" is answered, with one French language and the
            // question flag set; every other route gets null.
            return route.EndsWith("/languages/")
                ? new LanguagesDTO { LangQuestionExists = true, AvailableLanguages = new[] { new LanguageDTO { Code = "fr", Name = "Francais" } } }
                : null;
        }

        // Job 40: a posted callback filter is shown again covering all cases, its strata choice rebuilt from its
        // closed strata flag and its languages read again from the project.
        [Fact]
        public void PostedCallbackFilterCoversAllCasesWithItsStrataAndTheProjectsLanguages()
        {
            Torrira.Diagnostic.Logger.Initialize(Application.Unknown);
            CommandCenterUser();
            using (new CommandCenterApi(Languages))
            {
                var controller = Authorized(new A4Survey.Controllers.Project.CaseFilters.CaseFiltersController(), "_CaseFilter");
                // The posted filter names respondent case 5 and strata 0. The controller is
                // expected to replace both: the case with All, and the strata with open-only taken
                // from IsNotInClosedStrata.
                string posted = "{\"IsCallBack\":true,\"RespondentCase\":5,\"IsNotInClosedStrata\":true,\"StrataEnum\":0}";

                // Passed as a callback filter, the type the model is expected to carry back.
                var model = (CaseFilterModel)controller._CaseFilter(7, caseFilter: posted, caseFilterType: CaseFilterTypeEnum.Callback).Model;

                Assert.Equal(CaseEnumeration.All, model.RespondentCase);
                Assert.Equal(StrataEnum.OpenOnly, model.StrataEnum);
                Assert.True(model.LangQuestionExists);
                Assert.Equal("fr", model.AvailableLanguages.Single().Code);
                Assert.Equal(CaseFilterTypeEnum.Callback, model.CaseFilterType);
                // Converting back keeps the closed strata flag that was posted.
                Assert.True(model.Convert().IsNotInClosedStrata);
            }
        }

        // The stored time slot counter of a case filter is read back from its SQL operator and written so again, and
        // shown in the filter's summary; a filter held to a record limit counts no more cases than the limit, marked.
        [Fact]
        public void CaseFilterSummaryShowsTheStoredSlotCounterAndCapsTheCountAtTheLimit()
        {
            Torrira.Diagnostic.Logger.Initialize(Application.Unknown);
            CommandCenterUser();
            // Routes other than the languages one get an empty JSON array rather than null.
            using (new CommandCenterApi(route => Languages(route) ?? new object[0]))
            {
                var model = new CaseFilterModel(new Evsano.API.Projects.DTO.CaseFilterDTO
                {
                    ProjectId = 7, TimeSlotId = "2", TimeSlotOperator = ">=", TimeSlotHitCount = "3"
                });
                model.CaseFilterType = CaseFilterTypeEnum.Max;
                model.MaxRecords = 50;

                // The SQL text ">=" maps to the enum value and goes back to the same text on
                // Convert.
                Assert.Equal(TimeSlotFilterOperatorType.MoreThanOrEqual, model.TimeSlotOperator);
                Assert.Equal(">=", model.Convert().TimeSlotOperator);
                string summary = A4Survey.CaseFilterHelper.GetCaseFilterSummary(model, 80);
                // With 80 as the second argument, the summary starts with the limit of 50 cases
                // and the upper-case MAX marker.
                Assert.StartsWith("<div class=\"filter-summary\">50 " + Resources.Labels.Cases + " <b>(" + Resources.Labels.Max.ToUpper() + ")</b>", summary);
                // The slot counter reads as "# 2", followed by the localized operator text and the
                // hit count 3.
                Assert.Contains("# 2 " + Resources.Types.TimeSlotFilterOperatorTypeMoreThanOrEqual + " 3", summary);
                // With 20 as the second argument, the marker is absent.
                Assert.DoesNotContain("(MAX)", A4Survey.CaseFilterHelper.GetCaseFilterSummary(model, 20));
            }
        }

        // Job 36: the project's question autocomplete pairs each question's name as value and label, keeping only
        // questions with choices when asked to.
        [Fact]
        public void QuestionAutocompletePairsNamesAndKeepsQuestionsWithChoices()
        {
            Torrira.Diagnostic.Logger.Initialize(Application.Unknown);
            CommandCenterUser();
            // Answers the project with default questionnaire 70, then that questionnaire's names
            // for any query string. The Comment question has no choice count set.
            Func<string, object> api = route =>
                route == "projects/7" ? new Evsano.API.Projects.DTO.ProjectDTO { Id = 7, DefaultQuestionnaireId = 70 }
                : route.StartsWith("questionnaires/70/questionnames?") ? new[] { new MultiModeVariableDTO { Name = "Q1", ChoiceCount = 3 }, new MultiModeVariableDTO { Name = "Comment" } }
                : (object)null;
            using (new CommandCenterApi(api))
            {
                var controller = Authorized(new A4Survey.Controllers.Project.Shared.SharedController(), "GetQuestionsForAutoComplete");

                var pairs = (IEnumerable<Evsano.API.DTO.ValueLabelDTO<string>>)controller.GetQuestionsForAutoComplete(7, mustHaveChoices: true).Data;

                // Only Q1 remains, because mustHaveChoices drops the question without choices;
                // value and label are both the question's name.
                var pair = pairs.Single();
                Assert.Equal("Q1", pair.Value);
                Assert.Equal("Q1", pair.Label);
            }
        }

        // Job 35: a new survey report opens in the reporting application, as its settings place it, for its type and
        // folder.
        [Fact]
        public void NewSurveyReportOpensInTheReportingApplication()
        {
            // Only a plain session is set up. The report address comes from the Reporting_BaseUrl
            // the listener's settings define.
            PortalTestContext.NewSession();
            using (new CommandCenterApi(route => null))
            {
                var result = (ViewResult)new A4Survey.Controllers.Reporting.SurveyController().CreateReport("CrossTab", 4);

                Assert.Equal("Report", result.ViewName);
                string url = ((A4Survey.Areas.Reporting.Models.ReportModel)result.Model).URL;
                // Only the end is checked, since the start carries the listener's random port.
                Assert.EndsWith("/Reporting/Default.aspx?CreateReport=CrossTab&folderId=4", url);
            }
        }

        // Job 47: live monitoring needs the monitoring feature; without a workstation of its own it monitors the one
        // its cookie names.
        [Fact]
        public void LiveMonitoringTakesTheWorkstationOfItsCookie()
        {
            CommandCenterUser();
            // With no features granted, the filter refuses the monitoring action.
            Assert.Throws<PermissionDeniedException>(() => Authorized(new A4Survey.Controllers.Project.Monitoring.MonitoringController(), "LiveSessions"));

            CommandCenterUser(Features(FeaturePermission.USM_CC_CAN_USE_MONITORING));
            var controller = Authorized(new A4Survey.Controllers.Project.Monitoring.MonitoringController(), "LiveSessions");
            // The cookie is added after Authorized, to the same fake request the controller reads.
            controller.Request.Cookies.Add(new HttpCookie("MelviVioPlatform_WorkStationId", "31"));

            // With no argument, the workstation comes from the cookie.
            Assert.Equal("31", ((MonitoringModel)((ViewResult)controller.LiveSessions()).Model).WorkstationId);
            // An explicit workstation id wins over the cookie.
            Assert.Equal("12", ((MonitoringModel)((ViewResult)controller.LiveSessions("12")).Model).WorkstationId);
        }

        // Every project controller in the build (jobs 36 to 51) and the project reports (job 34) are reached through
        // their area's route, the project's id bound as projectId.
        [Fact]
        public void EveryProjectControllerIsReachedThroughTheProjectAreaRoute()
        {
            // Only the project and reporting areas are registered, so every route match below
            // comes from them.
            var routes = new RouteCollection();
            foreach (AreaRegistration area in new AreaRegistration[] { new A4Survey.Areas.Project.ProjectAreaRegistration(), new A4Survey.Areas.Reporting.ReportingAreaRegistration() })
            {
                area.RegisterArea(new AreaRegistrationContext(area.AreaName, routes));
            }
            // Finds every concrete controller in the portal assembly under the project controllers
            // namespace.
            var controllers = typeof(A4Survey.RouteConfig).Assembly.GetTypes()
                .Where(t => typeof(Controller).IsAssignableFrom(t) && !t.IsAbstract && (t.Namespace ?? "").StartsWith("A4Survey.Controllers.Project."))
                .ToList();
            // Ensures the search found something; with an empty list the loop below would pass
            // without checking anything.
            Assert.Contains(controllers, t => t.Name == "ExtractionController");
            foreach (var type in controllers)
            {
                // Each type name minus "Controller" is the second segment, so ExtractionController
                // gives ~/Project/Extraction/Index/7.
                var data = routes.GetRouteData(With(new Web(), "~/Project/" + type.Name.Replace("Controller", "") + "/Index/7"));
                Assert.Equal("Project", data.DataTokens["area"]);
                Assert.Equal("7", data.Values["projectId"]);
                // The route's namespaces must include the controller's own namespace, so
                // controller lookup for the route can reach it.
                Assert.Contains(type.Namespace, (string[])data.DataTokens["Namespaces"]);
            }
            // The reporting Project controller must resolve to the Reporting area, not to the
            // Project area registered alongside it.
            var reports = routes.GetRouteData(With(new Web(), "~/Reporting/Project/Publish"));
            Assert.Equal("Reporting", reports.DataTokens["area"]);
            Assert.Contains(typeof(A4Survey.Controllers.Reporting.ProjectController).Namespace, (string[])reports.DataTokens["Namespaces"]);
        }

        /// <summary>
        /// Sets the path on the context's fake request and returns the same context, so it can be
        /// passed inline to GetRouteData.
        /// </summary>
        static Web With(Web web, string path)
        {
            ((Request)web.Request).Path = path;
            return web;
        }

        // Job 38: the case restriction editor needs the project's case restriction right; it opens a new restriction
        // enabled for the project; the restrictions' export is read back by its bare file name only.
        [Fact]
        public void CaseRestrictionEditorNeedsItsRightAndOpensANewEnabledRestriction()
        {
            // A plain Read right on project 7 is not enough to open the editor.
            CommandCenterUser(Rights(ObjectType.Project, 7, "Read"));
            Assert.Throws<PermissionDeniedException>(() => Authorized(new A4Survey.Controllers.Project.Settings.SettingsController(), "EditCaseRestriction"));

            // The case restriction right on project 7 admits the user.
            CommandCenterUser(Rights(ObjectType.Project, 7, "USM_CC_CASE_RESTRICTION_DEFINITION"));
            var controller = Authorized(new A4Survey.Controllers.Project.Settings.SettingsController(), "EditCaseRestriction");
            var model = Assert.IsType<CaseRestrictionModel>(controller.EditCaseRestriction(7).Model);
            Assert.True(model.Enabled);
            Assert.Equal(7, model.ProjectId);

            // A file name with a path part is refused with HTTP 400 rather than being read.
            var refused = Assert.Throws<HttpException>(() => controller.GetCaseRestrictionsFile(7, "..\\CaseRestrictions.csv"));
            Assert.Equal(400, refused.GetHttpCode());
        }

        // Job 42: the extraction wizard needs the project's extraction right; a form that does not validate is shown
        // again, unsaved, with no questionnaire languages for a format without labels.
        [Fact]
        public void ExtractionWizardShowsAnInvalidTaskAgainWithoutSavingIt()
        {
            // The import right does not open the extraction wizard; only the extract right below
            // does.
            CommandCenterUser(Rights(ObjectType.Project, 7, "USM_CC_USE_IMPORT"));
            Assert.Throws<PermissionDeniedException>(() => Authorized(new A4Survey.Controllers.Project.Extraction.ExtractionController(), "ExtractionWizard"));

            CommandCenterUser(Rights(ObjectType.Project, 7, "USM_CC_USE_EXTRACT"));
            var controller = Authorized(new A4Survey.Controllers.Project.Extraction.ExtractionController(), "ExtractionWizard");
            // A model error is added by hand, so the form counts as invalid without running
            // validation.
            controller.ModelState.AddModelError("Title", "required");
            var task = new TaskModel(DtsTypes.Csv) { ProjectId = 7 };

            var result = Assert.IsType<ViewResult>(controller.ExtractionWizard(task));

            Assert.Same(task, result.Model);
            // The id stays empty, which shows the task was not saved.
            Assert.Equal(Guid.Empty, task.Id);
            // Csv is a format without labels, so no questionnaire languages are loaded.
            Assert.Empty(task.ExtractTaskConfiguration.QuestionnaireLanguages);
        }

        // Job 43: a case generator importation needs a number of records to make; without one the form comes back
        // with that error and nothing is saved.
        [Fact]
        public void CaseGeneratorImportationNeedsARecordCount()
        {
            CommandCenterUser(Rights(ObjectType.Project, 7, "USM_CC_USE_IMPORT"));
            var controller = Authorized(new A4Survey.Controllers.Project.Importation.ImportationController(), "ImportWizard");
            // A case generator task with a title but no record count.
            var task = new TaskModel(DtsTypes.CaseGenerator) { ProjectId = 7, Title = "Generated" };

            var result = Assert.IsType<ViewResult>(controller.ImportWizard(task));

            Assert.Same(task, result.Model);
            // The error is keyed by the nested property path, the key under which the posted field
            // is bound.
            Assert.Equal(Resources.ErrorMessages.NumberOfRecordsToImportLess, controller.ModelState["ImportTaskConfiguration.NumberOfRecordsToImport"].Errors.Single().ErrorMessage);
            Assert.Equal(Guid.Empty, task.Id);
        }

        /// <summary>
        /// Overrides only the name and content. The .exe extension is one no importation reads, and
        /// the one-byte stream gives the file some content.
        /// </summary>
        class Upload : HttpPostedFileBase
        {
            public override string FileName => "sample.exe";
            public override System.IO.Stream InputStream => new System.IO.MemoryStream(new byte[] { 1 });
        }

        // Job 44: the files manager is there only for a user who may read personal data; it refuses to upload a file
        // that no importation reads, without sending it.
        [Fact]
        public void FilesManagerRefusesAFileNoImportationReads()
        {
            // View alone does not open the files manager; the personal-data feature is needed as
            // well.
            CommandCenterUser(Rights(ObjectType.Project, 7, "View"));
            Assert.Throws<PermissionDeniedException>(() => Authorized(new A4Survey.Controllers.Project.FilesManager.FilesManagerController(), "ImportFileData"));

            CommandCenterUser(Rights(ObjectType.Project, 7, "View"), Features(FeaturePermission.USM_CC_ReadPIIPerm));
            var controller = Authorized(new A4Survey.Controllers.Project.FilesManager.FilesManagerController(), "ImportFileData");

            controller.ImportFileData(7, new A4Survey.Models.ImportFileModel { ProjectId = 7, File = new Upload() });

            // The refusal is recorded on the File member, with the same message the model
            // validation uses.
            Assert.Equal(Resources.ErrorMessages.WrongFileExtension, controller.ModelState["File"].Errors.Single().ErrorMessage);
            // RefreshParent stays unset, so the page is not told to refresh after a refused
            // upload.
            Assert.Null(controller.ViewBag.RefreshParent);
        }

        // Job 46: the interviewer assignment page needs the agent assignment feature; outside the Command Center it
        // offers neither the list of all users nor the workflows.
        [Fact]
        public void InterviewerAssignmentNeedsItsFeatureAndOutsideTheCommandCenterOffersNoWorkflows()
        {
            // The general feature alone does not open interviewer assignment.
            CommandCenterUser(Features(FeaturePermission.USM_CC_CAN_USE_USM));
            Assert.Throws<PermissionDeniedException>(() => Authorized(new A4Survey.Controllers.Project.InterviewerAssignment.InterviewerAssignmentController(), "Index"));

            var user = CommandCenterUser(Features(FeaturePermission.USM_CC_CAN_USE_AGENT_ASSIGNMENT));
            // The session leaves command center mode after the rights are cached; that mode change
            // is what the assertions below turn on.
            user.ApplicationMode = ApplicationMode.MultiMode;
            var controller = Authorized(new A4Survey.Controllers.Project.InterviewerAssignment.InterviewerAssignmentController(), "Index");
            var result = Assert.IsType<ViewResult>(controller.Index());

            Assert.True(Assert.IsType<AgentAssignmentModel>(result.Model).CanAssignWorkflow);
            // The boxed false must be present; a missing entry would read as null and fail.
            Assert.Equal(false, result.ViewData["CanViewAllUsers"]);
            Assert.Null(result.ViewData["WorkflowsList"]);
        }

        // Job 34: the project reports need the reporting feature; publishing reports and surveys to a portal follows
        // the reporting portal feature.
        [Fact]
        public void ProjectReportsNeedReportingAndPublishFollowsThePortalFeature()
        {
            // The portal feature alone does not reach Publish; the reporting feature is required.
            CommandCenterUser(Features(FeaturePermission.USM_CC_USE_REPORTING_PORTAL));
            Assert.Throws<PermissionDeniedException>(() => Authorized(new A4Survey.Controllers.Reporting.ProjectController(), "Publish"));

            // Each call runs authorization and the action again, so it reflects the rights cached
            // just before.
            Func<A4Survey.Areas.Reporting.Models.PublishModel> publish = () => (A4Survey.Areas.Reporting.Models.PublishModel)
                ((ViewResult)Authorized(new A4Survey.Controllers.Reporting.ProjectController(), "Publish").Publish()).Model;
            CommandCenterUser(Features(FeaturePermission.USM_CC_USE_REPORTING));
            // Reporting alone opens the page but offers neither publish option.
            Assert.False(publish().CanPublishReports || publish().CanPublishSurveys);

            CommandCenterUser(Features(FeaturePermission.USM_CC_USE_REPORTING, FeaturePermission.USM_CC_USE_REPORTING_PORTAL));
            Assert.True(publish().CanPublishReports && publish().CanPublishSurveys);
        }

        /// <summary>
        /// A fixed UTC+2 zone with no daylight rules, so the conversions below shift by exactly two
        /// hours.
        /// </summary>
        static readonly TimeZoneInfo UserZone = TimeZoneInfo.CreateCustomTimeZone("Portal+2", TimeSpan.FromHours(2), "Portal+2", "Portal+2");

        static TaskScheduleModel Schedule(RecurrenceTypeEnum recurrence)
        {
            // A valid daily base each test alters, starting at 22:00 local time.
            return new TaskScheduleModel
            {
                ProjectName = "P", TaskName = "Export", ScheduleName = "Nightly", RecurrenceType = recurrence,
                StartDateTime = new DateTime(2026, 3, 1, 22, 0, 0)
            };
        }

        static List<string> Refused(object model)
        {
            var results = new List<ValidationResult>();
            Validator.TryValidateObject(model, new ValidationContext(model), results, true);
            // Failures are flattened to member names, in the order the validator reports them.
            return results.SelectMany(r => r.MemberNames).ToList();
        }

        // Job 50: a schedule form is checked as MVC checks it (attributes, then the model's own rules).
        [Fact]
        public void TaskScheduleRecurrencesNeedTheirDaysMonthsAndAnEnabledEndDate()
        {
            // Daily recurrence needs nothing more.
            Assert.Empty(Refused(Schedule(RecurrenceTypeEnum.RecurByDay)));

            // Weekly recurrence needs at least one selected day; selecting the first is enough.
            Assert.Equal(new[] { "RecurDays" }, Refused(Schedule(RecurrenceTypeEnum.RecurByWeek)));
            var weekly = Schedule(RecurrenceTypeEnum.RecurByWeek);
            weekly.RecurDays[0].Selected = true;
            Assert.Empty(Refused(weekly));

            var monthly = Schedule(RecurrenceTypeEnum.RecurByMonth);
            // Enabling the end date without setting one makes EndDateTime required, on top of the
            // months and month days that monthly recurrence needs.
            monthly.DisableEndDateTime = false;
            Assert.Equal(new[] { "RecurMonths", "RecurMonthDays", "EndDateTime" }, Refused(monthly));

            var outOfRange = Schedule(RecurrenceTypeEnum.RecurByDay);
            // An interval of 366 is outside the allowed range and fails on its own member.
            outOfRange.RecurDaysInterval = 366;
            Assert.Equal(new[] { "RecurDaysInterval" }, Refused(outOfRange));
        }

        // A stored schedule is shown in the user's time zone with its days checked and summed up,
        // and saved back in UTC with the same day tokens.
        [Fact]
        public void StoredWeeklyScheduleRoundTripsThroughTheUserTimeZone()
        {
            var stored = new TaskScheduleDTO
            {
                ScheduleId = Guid.NewGuid(), ScheduleName = "Nightly", RecurrenceType = RecurrenceTypeEnum.RecurByWeek,
                StartDateTime = new DateTime(2026, 3, 1, 20, 0, 0, DateTimeKind.Utc), SelectedRecurDays = "Monday,Friday"
            };

            var model = new TaskScheduleModel(stored, UserZone);

            // 20:00 UTC shown in UTC+2 is 22:00.
            Assert.Equal(new DateTime(2026, 3, 1, 22, 0, 0), model.StartDateTime);
            // The stored day tokens are matched to the RecurDays entries by Id.
            Assert.Equal(new[] { "Monday", "Friday" }, model.RecurDays.Where(d => d.Selected).Select(d => d.Id));
            // The summary joins the localized short names of the chosen days.
            Assert.Equal(Resources.Types.MondayAbbr + ", " + Resources.Types.FridayAbbr, model.Recurrence);
            // No end date was stored, so the end is shown as disabled.
            Assert.True(model.DisableEndDateTime);

            // The kind is made Unspecified before converting back.
            model.StartDateTime = DateTime.SpecifyKind(model.StartDateTime.Value, DateTimeKind.Unspecified);
            TaskScheduleDTO saved = model.Convert(UserZone);
            Assert.Equal(stored.ScheduleId, saved.ScheduleId);
            // 22:00 in UTC+2 converts back to 20:00, and the schedule keeps its id.
            Assert.Equal(new DateTime(2026, 3, 1, 20, 0, 0), saved.StartDateTime);
            Assert.Equal("Monday,Friday", saved.SelectedRecurDays);
            // Months that were not chosen come back as an empty string, and a disabled end date as
            // null.
            Assert.Equal("", saved.SelectedRecurMonths);
            Assert.Null(saved.EndDateTime);
        }

        // The schedule editor refuses an end earlier than the start and shows the form again, before
        // anything is saved; a disabled end date is dropped first.
        [Fact]
        public void ScheduleEditorRefusesAnEndBeforeTheStartWithoutSaving()
        {
            var controller = new A4Survey.Controllers.Project.TaskSchedules.TaskSchedulesController();
            var schedule = Schedule(RecurrenceTypeEnum.RecurByDay);
            schedule.DisableEndDateTime = false;
            // The end is one day before the start, with the end date enabled.
            schedule.EndDateTime = schedule.StartDateTime.Value.AddDays(-1);

            var result = Assert.IsType<ViewResult>(controller.EditTaskSchedule(schedule));

            Assert.Same(schedule, result.Model);
            // The error is attached to EndDateTime, and the same model is returned.
            Assert.Equal(Resources.ErrorMessages.EndDateSmallerThanStartDate, controller.ModelState["EndDateTime"].Errors.Single().ErrorMessage);

            var open = Schedule(RecurrenceTypeEnum.RecurByDay);
            // Same bad end, but DisableEndDateTime is left at its default, which the monthly test
            // shows is disabled.
            open.EndDateTime = open.StartDateTime.Value.AddDays(-1);
            var second = new A4Survey.Controllers.Project.TaskSchedules.TaskSchedulesController();
            // An unrelated error makes the form invalid, so the page is shown again either way.
            second.ModelState.AddModelError("ScheduleName", "taken");
            second.EditTaskSchedule(open);
            Assert.Null(open.EndDateTime);
            // The disabled end is cleared before the dates are compared, so no end-date error is
            // added.
            Assert.False(second.ModelState.ContainsKey("EndDateTime"));
        }

        [Fact]
        public void MonthlyRecurrenceSummaryListsDaysThenTheLastDayThenMonths()
        {
            var monthly = Schedule(RecurrenceTypeEnum.RecurByMonth);
            // 32 is expected to become the last day of the month in the summary, placed after the
            // listed days and before the months.
            monthly.SelectedRecurMonthDays = "1,15,32";
            monthly.SelectedRecurMonths = "January,July";

            Assert.Equal(string.Format("1, 15 {0} {1} - {2}, {3}", Resources.Labels.And.ToLower(), Resources.Labels.RecurTheLastDayOfTheMonth,
                Resources.Types.JanuaryAbbr, Resources.Types.JulyAbbr), A4Survey.TaskScheduleHelper.GetRecurrenceFormat(monthly));
            // A one-time schedule has no recurrence and shows "-".
            Assert.Equal("-", A4Survey.TaskScheduleHelper.GetRecurrenceFormat(Schedule(RecurrenceTypeEnum.OneTime)));
        }

        // Job 37: each Pronto module page saves the module with this version's module and Pronto types.
        [Fact]
        public void ProntoModulesAreSavedWithThisVersionsModuleTypes()
        {
            var acd = new ACDViewModel();
            // SetTypes(true) marks the module manual and picks AcdManual; SetTypes(false) gives
            // plain ACD in the converted properties.
            acd.SetTypes(true);
            Assert.True(acd.IsManual);
            Assert.Equal(ModuleType.AcdManual, acd.Type);
            acd.SetTypes(false);
            Assert.Equal(ModuleType.ACD, acd.Convert().ProntoProperties.Type);
            Assert.Equal(ProntoModuleType.ACD, acd.ProntoModuleType);

            var inbound = new InboundViewModel();
            // An inbound module turns manual with ModuleType.Manual while its ProntoModuleType
            // stays IVRMMInbound.
            inbound.SetTypes(true);
            Assert.Equal(ModuleType.Manual, inbound.Type);
            Assert.Equal(ProntoModuleType.IVRMMInbound, inbound.ProntoModuleType);

            // The advanced dialing settings carry the module's identity; a manual dialer changes
            // nothing but IsManual on an outbound module.
            var outbound = new OutboundViewModel { Id = 4, Name = "Out" };
            // On an outbound module the advanced settings keep ModuleType.Pronto, the outbound
            // type and the module's id 4; only IsManual turns on.
            outbound.SetTypes(true);
            var advanced = outbound.GetAvancedPropertiesDTO();
            Assert.Equal(ModuleType.Pronto, advanced.Type);
            Assert.Equal(ProntoModuleType.IVRMMOutbound, advanced.ProntoModuleType);
            Assert.Equal(4, advanced.Id);
            Assert.True(outbound.IsManual);

            var manual = new ManualViewModel();
            // The manual module switches between Manual and ModuleType.Pronto, while its
            // ProntoModuleType stays Manual.
            manual.SetTypes(true);
            Assert.Equal(ModuleType.Manual, manual.Type);
            manual.SetTypes(false);
            Assert.Equal(ModuleType.Pronto, manual.Type);
            Assert.Equal(ProntoModuleType.Manual, manual.ProntoModuleType);
        }
    }
}
