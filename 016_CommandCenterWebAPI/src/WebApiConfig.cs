/*
 * Builds the Web API route table at startup. Register stores the HttpConfiguration, creates three
 * request handlers that share one HttpRequestManager, and then calls each group of route mappings
 * in a fixed sequence. Each group calls one of three registration helpers. The helpers differ in
 * which handler is attached to the route, so the helper chosen decides whether a request goes
 * through the authenticated, anonymous or system handler. ConstraintBuilder turns comma-separated
 * parameter names into a constraint object: a digits pattern for ID names and a GuidConstraint for
 * GUID names. Web API tries routes in registration order and uses the first template whose literal
 * segments and constraints match, so the order of the group calls and of the lines inside each
 * group decides which controller receives a URL that fits more than one template.
 */
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Controllers;
using CommandCenter.WebAPI.Handlers;
using CommandCenter.WebAPI.Models;
using System;
using System.Collections.Generic;
using System.Web.Http;
using System.Threading.Tasks;
using System.Net.Http;
using System.Dynamic;
using System.Web.Http.Routing;
using Newtonsoft.Json;

namespace CommandCenter.WebAPI
{
    /// <summary>
    /// Configuration class for WebApi Routes
    /// Donot Change order of route as generic routes can mask routes. 
    /// </summary>
    public static class WebApiConfig
    {
        /// <summary>
        /// Shared route table target. Register assigns it before any route is added, and every
        /// Register helper reads it, so a helper called before Register fails on a null CONFIG.
        /// </summary>
        public static HttpConfiguration CONFIG;
        /// <summary>
        /// Handler attached by RegisterRoute, so it receives requests for nearly every route in
        /// this class. It is built in Register from the same manager as the other two handlers.
        /// </summary>
        public static AuthenticationHandler AUTHHANDLER;
        /// <summary>
        /// Handler attached by RegisterAnonymousRoute. In the code shown, only the two
        /// authentication routes use it.
        /// </summary>
        public static AnonymousHandler ANONYMOUS_HANDLER;
        /// <summary>
        /// Handler attached by RegisterSystemRoute. Only the remote system management routes in
        /// MapSystem use it.
        /// </summary>
        public static SystemHandler SYSTEM_HANDLER;

        /// <summary>
        /// Adds a route whose requests go to AUTHHANDLER. The defaults object fixes the controller,
        /// and no action default is set. The route name is controllerName + action + "Api":
        /// "CallBackExtendedRule" with action "Put" gives "CallBackExtendedRulePutApi". The action
        /// argument only feeds this name, which is how one controller can be mapped by two
        /// templates, because the route collection accepts each name once. Null constraints leave
        /// every template parameter unconstrained.
        /// </summary>
        public static void RegisterRoute(string route, string controllerName, object constraints = null, string action = "")
        {

            // Because the action text is not placed in the defaults, Web API's usual action
            // selection still picks the controller method for a request on this route.
            CONFIG.Routes.MapHttpRoute(controllerName + action + "Api", route, new {controller= controllerName }, constraints, handler: AUTHHANDLER);
        }

        /// <summary>
        /// Works like RegisterRoute but attaches ANONYMOUS_HANDLER and has no action part in the
        /// name. Each controller can therefore be registered here only once. Its name "XApi" must
        /// also not match a name built by the other two helpers for the same controller with an
        /// empty action.
        /// </summary>
        public static void RegisterAnonymousRoute(string route, string controllerName, object constraints = null)
        {
            // The name pattern matches RegisterRoute with an empty action, so all three helpers
            // draw on one set of route names.
            CONFIG.Routes.MapHttpRoute(controllerName + "Api", route, new { controller = controllerName }, constraints, handler: ANONYMOUS_HANDLER);
        }

        /// <summary>
        /// Works like RegisterAnonymousRoute but attaches SYSTEM_HANDLER. The same naming rule
        /// applies: the controller name plus "Api" must be unique across every route added by any
        /// of the three helpers.
        /// </summary>
        public static void RegisterSystemRoute(string route, string controllerName, object constraints = null)
        {
            // The handler object is the only difference from the other two helpers, so switching a
            // route between them changes which handler processes its requests without changing the
            // URL.
            CONFIG.Routes.MapHttpRoute(controllerName + "Api", route, new { controller = controllerName }, constraints, handler: SYSTEM_HANDLER);
        }

        /// <summary>
        /// Construct the routing id constraint
        /// </summary>
        /// <param name="idFields">List of ID fields name separated by a comma</param>
        /// <param name="guidFields">List of Guid fields name separated by a comma</param>
        /// <returns></returns>
        public static object ConstraintBuilder(string idFields = "", string guidFields = "")
        {
            // Returning null when both lists are empty lets callers pass the result straight to a
            // Register helper, which then adds the route with no constraints. The defaults are
            // empty strings. A null argument passes this check only when the other argument is
            // also null or empty, because both loops below call Split on their string.
            if (string.IsNullOrEmpty(idFields) && string.IsNullOrEmpty(guidFields))
            {
                return null;
            }

            // An ExpandoObject viewed as IDictionary lets keys be named at run time. It is handed
            // back as a plain object, which the Register helpers pass on as the constraints
            // argument.
            IDictionary<string, object> constraint = new ExpandoObject();

            // Splitting on commas with RemoveEmptyEntries turns "projectId,moduleId" into two keys
            // and ignores empty items, such as the one in "projectId,,moduleId". A name listed
            // twice makes Add throw, since dictionary keys must be unique.
            foreach (var idField in idFields.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Web API anchors a string constraint and matches the whole value,
                // case-insensitively. So "42" passes while "abc" or "-5" fails, and a route that
                // fails moves the URL on to the next registered route. An empty value also passes
                // this pattern because the digits are optional.
                constraint.Add(idField, @"(\d+)?");
            }

            foreach (var guidField in guidFields.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // GUID names get a GuidConstraint instance instead of a pattern string. A name
                // that appears in both lists would make this Add throw, because the key already
                // exists from the ID loop.
                constraint.Add(guidField, new GuidConstraint());
            }

            // Example: ConstraintBuilder("projectId", "taskId") returns two entries, projectId
            // mapped to the digits pattern and taskId mapped to a GuidConstraint.
            return constraint;

        }

        /// <summary>
        /// Route entry point for CommandCenter2 Web API
        /// </summary>
        /// <param name="config"></param>
        public static void Register(HttpConfiguration config)
        {
            // One manager instance is built here and passed to all three handlers, so they all
            // work from the same object.
            HttpRequestManager manager = new HttpRequestManager(
                false, // To activate or not automapper in tests. This is especially useful for tests  
                true, // To authicate or not authenticate
                new WebSecurityProvider(),
                new PrincipalFactory()
             );


            // CONFIG must be set before the handlers are constructed, because each constructor
            // receives it. It must also be set before any Map call, since every helper adds to
            // CONFIG.Routes.
            CONFIG = config;
            // The handlers are assigned to the static fields before any route is registered. A
            // helper called earlier would attach a null handler.
            ANONYMOUS_HANDLER = new AnonymousHandler(manager, CONFIG);
            SYSTEM_HANDLER = new SystemHandler(manager, CONFIG);
            AUTHHANDLER = new AuthenticationHandler(manager, CONFIG);

            // Temporary until we can retire ProjectsController
            RegisterRoute("projects/{projectId}/importation/lastrespodent/", "ProjectLastImportedRespondent", ConstraintBuilder("projectId"));
            // Each Map call below adds its routes after everything registered so far, so an
            // earlier group can capture a URL that a later group also matches. Moving a group
            // changes precedence only when its templates overlap another group's and the
            // constraints do not tell them apart.
            MapAuthentication();
            MapUsers();
            MapMonitoring();
            MapMessages();
            MapCallbacks();
            MapDataViews();
            MapExtractions();
            MapFileManager();
            MapImportations();
            MapReports();
            MapDashboard();
            MapDiagnostics();
            MapImages();
            MapSchemes();
            // MapProjects registers "projects/{projectId}" before the projects/agentassignments,
            // agentsessions and agentactivity routes added next. Those URLs still reach their own
            // routes only because the digits constraint on projectId rejects the literal word.
            MapProjects();
            MapProjectsAgentAssignments();
            MapProjectsAgentSessions();
            MapProjectsAgentActivity();
            MapProjectFolders();
            MapProjectModules();
            MapProjectInterviewers();
            MapProjectQuestionnaire();
            MapProjectTasks();
            MapProjectInterviewerSimulation();
            MapProjectQuotas();
            MapProjectSettings();
            MapQuotaInteviewers();
            // Runs after MapProjectQuotas, so "projects/5/stratas/schedules" is first tried
            // against "stratas/{quotaId}". It reaches the schedules route only because "schedules"
            // fails the digits constraint on quotaId.
            MapQuotaSchedules();
            MapRoles();
            MapCaseActions();
            MapOpenEnds();
            MapBrowse();
            // The system group mixes authenticated routes with routes on the system handler; only
            // the RegisterSystemRoute calls inside it use SYSTEM_HANDLER.
            MapSystem();
            MapResponses();
            // MapBrowse has already registered "projects/{projectId}/respondents/{respondentId}".
            // A URL such as "projects/5/respondents/history" passes over that route only because
            // "history" is not all digits.
            MapRespondents();
            MapCaseFilter();
            MapTaskSchedules();
            MapQuestionnaires();
            MapWebspaces();
            MapWorkstations();
            MapPhoneTemplates();
            MapGlobalSettings();
            MapWorkFlow();
            MapProjectAudioRecording();

        }

        /// <summary>
        /// These are the only routes on ANONYMOUS_HANDLER, so user and session authentication
        /// requests are handled without the authenticated handler.
        /// </summary>
        public static void MapAuthentication()
        {
            RegisterAnonymousRoute("authentication/user/", "UserAuthentication");
            RegisterAnonymousRoute("authentication/session/", "UserSessionAuthentication");
        }

        /// <summary>
        /// Groups, users and roles follow one pattern: a collection route, an item route with a
        /// digits constraint, then sub-resources under the item. The constraint keeps a literal
        /// segment like "aliases" from being taken as an id.
        /// </summary>
        public static void MapUsers()
        {

            RegisterRoute("groups", "Groups");
            RegisterRoute("groups/{groupId}", "Group", ConstraintBuilder("groupId"));
            RegisterRoute("groups/{groupId}/roles", "GroupRoles", ConstraintBuilder("groupId"));
            RegisterRoute("users", "Users");
            RegisterRoute("users/me", "CurrentUser", ConstraintBuilder("userId"));
            // Placed before "users/{userId}" so the literal is tried first. Even in the other
            // order, "aliases" would fail the digits constraint on userId and fall through.
            RegisterRoute("users/aliases", "UsersAliases");
            RegisterRoute("users/{userId}", "User", ConstraintBuilder("userId"));
            RegisterRoute("users/{userId}/email", "UserEmail", ConstraintBuilder("userId"));
            RegisterRoute("users/{userId}/groups", "UserGroups", ConstraintBuilder("userId"));
            RegisterRoute("users/{userId}/permissions", "UserPermissions", ConstraintBuilder("userId"));
            RegisterRoute("roles", "Roles");
            RegisterRoute("roles/{roleId}", "Role", ConstraintBuilder("roleId"));
            RegisterRoute("roles/{roleId}/permissions", "RolePermissions", ConstraintBuilder("roleId"));
            RegisterRoute("roles/{roleId}/groups", "RoleGroups", ConstraintBuilder("roleId"));
            RegisterRoute("roles/{roleId}/nodes", "RoleNodes", ConstraintBuilder("roleId"));
            // Has one more segment than "users/{userId}/permissions", so the two templates never
            // compete for the same URL. Both ids must be digits.
            RegisterRoute("users/{userId}/permissions/{objectId}", "ObjectPermissions", ConstraintBuilder("userId,objectId"));
        }

        /// <summary>
        /// Every monitoring route is a fixed path with no template parameters, so order inside this
        /// group has no effect on matching.
        /// </summary>
        public static void MapMonitoring()
        {
            RegisterRoute("monitoring/stop", "StopMonitoring");
            RegisterRoute("monitoring/start", "StartMonitoring");
            RegisterRoute("monitoring/debug", "DebugMonitoring");
            RegisterRoute("monitoring/error", "ErrorMonitoring");
            RegisterRoute("monitoring/warning", "WarningMonitoring");
            RegisterRoute("monitoring/createsession", "CreateSession", ConstraintBuilder("workstationId"));
            RegisterRoute("monitoring/completesignon", "CompleteSignon");
            RegisterRoute("monitoring/monitoringlogin", "MonitoringLogin");
            RegisterRoute("monitoring/supervisorlogoff", "Logoff");
            RegisterRoute("monitoring/supervisorsignoff", "Signoff");
        }

        /// <summary>
        /// Message ids are constrained by GuidConstraint rather than the digits pattern.
        /// ConstraintBuilder receives string.Empty for the ID list so that only the GUID entry is
        /// built.
        /// </summary>
        public static void MapMessages()
        {
            RegisterRoute("messages/inbox", "MessagesInbox");
            RegisterRoute("messages/inbox/{messageId}", "MessageInbox", ConstraintBuilder(string.Empty, "messageId"));
            // Registered after "messages/inbox/{messageId}", so a request for
            // "messages/inbox/unread" reaches this route only when the GuidConstraint on messageId
            // rejects "unread".
            RegisterRoute("messages/inbox/unread", "MessagesUnreadCount");
            RegisterRoute("messages/outbox", "MessagesOutbox");
            RegisterRoute("messages/outbox/{messageId}", "MessageOutbox", ConstraintBuilder(string.Empty, "messageId"));
        }

        /// <summary>
        /// All callback routes are scoped to a digits projectId. Each resource has a list route, an
        /// item route with a digits id, and a "copy" route. The copy route is reached after the
        /// item route turns down the word "copy".
        /// </summary>
        public static void MapCallbacks()
        {
            // Assignments
            RegisterRoute("projects/{projectId}/callbacks/assignments", "CallBackAssignments", ConstraintBuilder("projectId"));
            // Both projectId and respondentId must be digits, for example
            // "projects/12/callbacks/assignments/3456".
            RegisterRoute("projects/{projectId}/callbacks/assignments/{respondentId}", "CallBackAssignment", ConstraintBuilder("projectId,respondentId"));
            RegisterRoute("projects/{projectId}/callbacks/assignmentselection", "CallBackAssignmentSelection", ConstraintBuilder("projectId"));

            // Rules
            RegisterRoute("projects/{projectId}/callbacks/rules", "CallBackRules", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/callbacks/rules/{ruleId}", "CallBackRule", ConstraintBuilder("projectId,ruleId"));
            // Registered after "rules/{ruleId}"; "copy" fails the digits constraint on ruleId, so
            // this route gets the request.
            RegisterRoute("projects/{projectId}/callbacks/rules/copy", "CallBackRulesCopy", ConstraintBuilder("projectId"));


            RegisterRoute("projects/{projectId}/callbacks/extendedrules", "CallBackExtendedRules", ConstraintBuilder("projectId"));
            // This route and the one on the next line use the same controller. The action "Put"
            // makes this route's name "CallBackExtendedRulePutApi" instead of
            // "CallBackExtendedRuleApi", so the route collection accepts both. The two templates
            // differ in segment count and never match the same URL. newExtendedRulePosition must
            // also be digits.
            RegisterRoute("projects/{projectId}/callbacks/extendedrules/{extendedRuleId}/{newExtendedRulePosition}", "CallBackExtendedRule", ConstraintBuilder("projectId,extendedRuleId,newExtendedRulePosition"), "Put");
            // Registered without an action, so its name is "CallBackExtendedRuleApi". A third
            // registration of this controller would need a different action string to get a new
            // name.
            RegisterRoute("projects/{projectId}/callbacks/extendedrules/{extendedRuleId}", "CallBackExtendedRule", ConstraintBuilder("projectId,extendedRuleId"));
            RegisterRoute("projects/{projectId}/callbacks/extendedrules/copy", "CallBackExtendedRulesCopy", ConstraintBuilder("projectId"));


            // Shifts
            RegisterRoute("projects/{projectId}/callbacks/shifts", "CallBackShifts", ConstraintBuilder("projectId"));
            // shiftId must be digits. The "copy" route two lines down relies on that to avoid
            // being taken by this template.
            RegisterRoute("projects/{projectId}/callbacks/shifts/{shiftId}", "CallBackShift", ConstraintBuilder("projectId,shiftId"));
            RegisterRoute("projects/{projectId}/callbacks/shifts/copy", "CallBackShiftsCopy", ConstraintBuilder("projectId"));

            // Time Slots
            RegisterRoute("projects/{projectId}/callbacks/timeslots", "CallBackTimeSlots", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/callbacks/timeslots/{timeSlotId}", "CallBackTimeSlot", ConstraintBuilder("projectId,timeSlotId"));
            // Shares the CallBackTimeSlot controller with the route above, and the action "Delete"
            // gives it a separate name. Only projectId is constrained, so timeSlotIds accepts any
            // single segment text.
            RegisterRoute("projects/{projectId}/callbacks/timeslots/delete/{timeSlotIds}", "CallBackTimeSlot", ConstraintBuilder("projectId"), "Delete");
            // Reached for "timeslots/copy" after the digits constraint on timeSlotId rejects
            // "copy".
            RegisterRoute("projects/{projectId}/callbacks/timeslots/copy", "CallBackTimeSlotsCopy", ConstraintBuilder("projectId"));

            // Calendar
            RegisterRoute("projects/{projectId}/callbacks/calendar", "CallBackCalendar", ConstraintBuilder("projectId"));

            // Copy
            RegisterRoute("projects/{projectId}/callbacks/calendar/copy", "CallBackCalendarCopy", ConstraintBuilder("projectId"));

            // The controller name is "Interviewers", so the route name is "InterviewersApi". No
            // other registration may produce that name.
            RegisterRoute("projects/{projectId}/callbacks/interviewers", "Interviewers", ConstraintBuilder("projectId"));

            // Result Codes
            RegisterRoute("projects/{projectId}/callbacks/resultcodes", "ResultCodes", ConstraintBuilder("projectId"));
        }

        /// <summary>
        /// The view route has one more segment than the list route, and viewId must be digits.
        /// </summary>
        public static void MapDataViews()
        {
            RegisterRoute("projects/{projectId}/dataviews", "DataViews", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/dataviews/{viewId}", "DataView", ConstraintBuilder("projectId,viewId"));

        }

        /// <summary>
        /// Extraction task ids are checked by GuidConstraint while projectId uses the digits
        /// pattern. That is why ConstraintBuilder gets the two names in separate arguments here.
        /// </summary>
        public static void MapExtractions()
        {
            // Extraction Start/Stop
            RegisterRoute("projects/{projectId}/extraction/tasks/{taskId}/start", "ExtractionTaskStart", ConstraintBuilder("projectId", "taskId"));
            RegisterRoute("projects/{projectId}/extraction/tasks/{taskId}/stop", "ExtractionTaskStop", ConstraintBuilder("projectId", "taskId"));
            // Registered after the start and stop routes, but those have one more segment, so
            // order among these three does not change which route matches.
            RegisterRoute("projects/{projectId}/extraction/tasks/{taskId}", "ExtractionTask", ConstraintBuilder("projectId", "taskId"));
            RegisterRoute("projects/{projectId}/extraction/tasks/{taskId}/copy", "ExtractionTaskCopy", ConstraintBuilder("projectId", "taskId"));
            RegisterRoute("projects/{projectId}/extraction/tasks/{taskId}/files", "ExtractionExportedFiles", ConstraintBuilder("projectId", "taskId"));
            // "extraction/projects" has the same segment count as "extraction/tasks" but a
            // different literal. Neither template has a parameter in that position, so they never
            // overlap.
            RegisterRoute("projects/{projectId}/extraction/projects", "ExtractionTaskProjects", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/extraction/tasks", "ExtractionTasks", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/extraction/filesserverpath", "ExtractionTaskFilesServerPath", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/extraction/questions", "ExtractionQuestions", ConstraintBuilder("projectId"));
        }

        /// <summary>
        /// All four routes are fixed paths under a digits projectId. Only the projectId segment
        /// varies.
        /// </summary>
        public static void MapFileManager()
        {
            RegisterRoute("projects/{projectId}/files/exported", "ProjectExportedFiles", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/files/exported/data", "ProjectExportedFileData", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/files/imported", "ProjectImportedFiles", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/files/imported/data", "ProjectImportedFileData", ConstraintBuilder("projectId"));
        }

        /// <summary>
        /// Importation mirrors extraction: a GUID taskId under a digits projectId, plus several
        /// fixed paths for lookups used when a task is set up.
        /// </summary>
        public static void MapImportations()
        {
            // Importation
            RegisterRoute("projects/{projectId}/importation/tasks/", "ImportationTasks", ConstraintBuilder("projectId"));
            // Placed before "tasks/{taskId}" so the literal "preview" is tried first instead of
            // being offered to the GuidConstraint as a task id.
            RegisterRoute("projects/{projectId}/importation/tasks/preview", "ImportationTaskPreview", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/importation/tasks/{taskId}", "ImportationTask", ConstraintBuilder("projectId", "taskId"));
            RegisterRoute("projects/{projectId}/importation/tasks/{taskId}/start", "ImportationTaskStart", ConstraintBuilder("projectId", "taskId"));
            RegisterRoute("projects/{projectId}/importation/tasks/{taskId}/stop", "ImportationTaskStop", ConstraintBuilder("projectId", "taskId"));
            RegisterRoute("projects/{projectId}/importation/tasks/{taskId}/copy", "ImportationTaskCopy", ConstraintBuilder("projectId", "taskId"));
            RegisterRoute("projects/{projectId}/importation/logs/", "ImportationLogs", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/importation/questions/", "ImportationQuestions", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/importation/sortsample/", "ImportationSortSample", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/importation/filesserverpath/", "ImportationTaskFilesServerPath", ConstraintBuilder("projectId"));
            // dtsType has no constraint, so any single segment text is passed to the controller as
            // its value.
            RegisterRoute("projects/{projectId}/importation/projects/{dtsType}", "ImportationTaskProjects", ConstraintBuilder("projectId"));
            // Same unconstrained dtsType segment as the previous route, under "files" instead of
            // "projects".
            RegisterRoute("projects/{projectId}/importation/files/{dtsType}", "ImportationFiles", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/importation/access/file/", "ImportationTaskGetAccessTables", ConstraintBuilder("projectId"));
            // One segment longer than the access file route above, so the two do not compete.
            RegisterRoute("projects/{projectId}/importation/access/file/table/", "ImportationTaskGetAccessTableFields", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/importation/fieldmapping/", "ImportationTaskFieldMapping", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/importation/fieldmapping/copy", "ImportationTaskCopyFieldMapping", ConstraintBuilder("projectId, sourceProjectId"));


        }

        /// <summary>
        /// Reports, folders, companies, portals, groups and users each pair a collection route with
        /// a digits-constrained item route. The literal routes registered after the item routes,
        /// such as "reports/folders", are reached because the literal word fails the digits
        /// constraint.
        /// </summary>
        public static void MapReports()
        {
            RegisterRoute("reports", "Reports");
            RegisterRoute("reports/{reportId}", "Report", ConstraintBuilder("reportId"));
            // "reports/folders" is registered after "reports/{reportId}"; "folders" fails the
            // digits constraint, so this route gets it.
            RegisterRoute("reports/folders", "ReportFolders");
            RegisterRoute("reports/folders/{folderId}", "ReportFolder", ConstraintBuilder("folderId"));
            RegisterRoute("reports/companies", "Companies");
            RegisterRoute("reports/companies/{companyId}", "Company", ConstraintBuilder("companyId"));
            RegisterRoute("reports/portals", "Portals");
            RegisterRoute("reports/portals/{portalId}", "Portal", ConstraintBuilder("portalId"));
            RegisterRoute("reports/portals/{portalId}/theme", "PortalTheme", ConstraintBuilder("portalId"));
            // Comes after "reports/portals/{portalId}"; "items" is not digits, so the item route
            // passes and this one matches.
            RegisterRoute("reports/portals/items", "PortalItems");
            RegisterRoute("reports/portals/images", "PortalImages");
            // Its segment count matches "reports/portals/{portalId}/theme", but the literals
            // differ in different positions, so the templates cannot both match one URL.
            RegisterRoute("reports/portals/images/{imageId}", "PortalImage", ConstraintBuilder("imageId"));
            RegisterRoute("reports/groups", "ReportsGroups");
            RegisterRoute("reports/groups/{groupId}", "ReportsGroup", ConstraintBuilder("groupId"));
            RegisterRoute("reports/groups/{groupId}/portals", "ReportsGroupPortals", ConstraintBuilder("groupId"));
            RegisterRoute("reports/users", "ReportsUsers");
            RegisterRoute("reports/users/{userId}", "ReportsUser", ConstraintBuilder("userId"));
            RegisterRoute("reports/users/{userId}/portals", "ReportsUserPortals", ConstraintBuilder("userId"));
            RegisterRoute("reports/users/{userId}/groups", "ReportsUserGroups", ConstraintBuilder("userId"));
            RegisterRoute("reports/users/{userId}/rights", "ReportsUserRights", ConstraintBuilder("userId"));

        }

        /// <summary>
        /// Dashboard statistics routes. Most have no template parameters. The id-bearing ones are
        /// constrained only where a ConstraintBuilder result is passed.
        /// </summary>
        public static void MapDashboard()
        {
            // Projects: Statistics
            RegisterRoute("statistics/projects", "StatisticsProjects");

            // Quotas
            RegisterRoute("statistics/quotas", "StatisticsQuotas");
            RegisterRoute("statistics/quotas/projects", "StatisticsQuotaProjects");
            // "statistics/{projectId}/strata" and "statistics/quotas/projects" have the same
            // segment count. "quotas" fails the digits constraint, and "strata" differs from
            // "projects", so neither template captures the other's URL.
            RegisterRoute("statistics/{projectId}/strata", "StatisticsStrata", ConstraintBuilder("projectId"));

            RegisterRoute("statistics/modules", "StatisticsModules");
            RegisterRoute("statistics/modules/capi", "StatisticsCAPIModules");
            RegisterRoute("statistics/modules/cati", "StatisticsCATIModules");
            // No constraints are passed, so moduleId accepts any segment text. For example,
            // "statistics/modules/capi/interviewers" would match this route with moduleId "capi".
            RegisterRoute("statistics/modules/{moduleId}/interviewers", "StatisticsModuleInterviewers");

            RegisterRoute("statistics/interviewers", "StatisticsInterviewers");
            RegisterRoute("statistics/interviewers/capi", "StatisticsCAPIInterviewers");
            RegisterRoute("statistics/interviewers/cati", "StatisticsCATIInterviewers");
            RegisterRoute("statistics/interviewers/customcolumns", "StatisticsInterviewerCustomColumns");
            // interviewerId is unconstrained here as well; any single segment text is accepted.
            RegisterRoute("statistics/interviewers/{interviewerId}/modules", "StatisticsInterviewerModules");
            // The project id is the last segment here, unlike the strata route above where it
            // comes second. It is still digits-only.
            RegisterRoute("statistics/sampleinformation/{projectId}", "StatisticsSampleInformation", ConstraintBuilder("projectId"));
        }

        /// <summary>
        /// Diagnostics routes for sessions, CAPI synchronisation, errors and servers. Several ids
        /// in this group are unconstrained, so any segment text reaches the controller in those
        /// positions.
        /// </summary>
        public static void MapDiagnostics()
        {
            // Sessions
            RegisterRoute("diagnostics/sessions/live", "LiveSessions");
            RegisterRoute("diagnostics/sessions/recorded", "RecordedSessions");
            // sessionId must be digits. That is also what keeps "recorded/{sessionId}" from
            // catching other words after "recorded".
            RegisterRoute("diagnostics/sessions/recorded/{sessionId}", "RecordedSession", ConstraintBuilder("sessionId"));

            // CAPI Interviewers(CommandCenter and Workstation)
            RegisterRoute("diagnostics/capi/interviewers", "CapiInterviewers");
            RegisterRoute("diagnostics/capi/interviewers/{interviewerId}/syncHistory", "CapiInterviewersSyncLogs", ConstraintBuilder("interviewerId"));
            RegisterRoute("diagnostics/capi/syncLogs", "CapiSyncLogs");
            // No constraints are passed, so syncLogId takes any single segment text.
            RegisterRoute("diagnostics/capi/syncLogs/{syncLogId}", "CapiSyncLog");

            // Capi Sync History
            RegisterRoute("diagnostics/projects/{projectId}/modules/{moduleId}/capi/syncHistory", "ProjectModuleCapiSyncHistory", ConstraintBuilder("projectId"));
            RegisterRoute("diagnostics/projects/{projectId}/capi/syncHistory", "ProjectCapiSyncHistory", ConstraintBuilder("projectId"));

            RegisterRoute("diagnostics/errors", "ErrorLogs");

            RegisterRoute("diagnostics/cawi/sessions", "CawiSessions");

            // For servers
            RegisterRoute("diagnostics/servers", "ServerStatistics");

        }

        /// <summary>
        /// Register MapImages urls
        /// </summary>
        public static void MapImages()
        {
            // "images/categories/" is tried after "images/{imageId}"; "categories" is not all
            // digits, so it falls through to the category list route.
            RegisterRoute("images/", "Images");
            RegisterRoute("images/{imageId}", "Image", ConstraintBuilder("imageId"));
            RegisterRoute("images/categories/", "ImageCategories");
            RegisterRoute("images/categories/{categoryId}", "ImageCategory", ConstraintBuilder("categoryId"));
        }

        /// <summary>
        /// A collection route and a digits-constrained item route; no other scheme routes are
        /// registered.
        /// </summary>
        public static void MapSchemes()
        {
            RegisterRoute("schemes/", "Schemes");
            RegisterRoute("schemes/{schemeId}", "Scheme", ConstraintBuilder("schemeId"));
        }


        /// <summary>
        /// Register MapProjects urls
        /// </summary>
        public static void MapProjects()
        {
            // Registered first in this group, but "nodes" would not match "projects/{projectId}"
            // anyway because of the digits constraint. It has no projectId parameter in its
            // template.
            RegisterRoute("projects/nodes", "Module", ConstraintBuilder("projectId"));
            RegisterRoute("projects", "Projects");
            // Every project item route requires a numeric projectId. This is what lets fixed
            // project paths from here and from later groups, such as "projects/capi" or
            // "projects/folders", fall through to their own routes.
            RegisterRoute("projects/{projectId}", "Project", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/start", "ProjectStart", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/stop", "ProjectStop", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/copy", "ProjectCopy", ConstraintBuilder("projectId"));
            // Registered after "projects/{projectId}"; "capi" fails the digits constraint there,
            // so the request reaches this route. The cati and pronto routes below rely on the same
            // fall-through.
            RegisterRoute("projects/capi", "CAPIProjects");
            RegisterRoute("projects/cati", "CATIProjects");
            RegisterRoute("projects/pronto", "ProntoProjects");
            // Project list for Property page
            RegisterRoute("projectlist", "ProjectList");
        }

        /// <summary>
        /// A single fixed route. It is reached only after "projects/{projectId}" from MapProjects
        /// rejects the word "agentassignments".
        /// </summary>
        public static void MapProjectsAgentAssignments()
        {
            RegisterRoute("projects/agentassignments", "AgentAssignment");
        }

        /// <summary>
        /// Same fall-through as the agent assignments route, with "agentsessions" rejected by the
        /// digits constraint.
        /// </summary>
        public static void MapProjectsAgentSessions()
        {
            RegisterRoute("projects/agentsessions", "AgentSessions");
        }
        /// <summary>
        /// Same fall-through, with "agentactivity" as the literal that fails the projectId
        /// constraint.
        /// </summary>
        public static void MapProjectsAgentActivity()
        {
            RegisterRoute("projects/agentactivity", "AgentActivity");
        }

        /// <summary>
        /// Folder routes use folderId with the digits pattern. "projects/folders" itself is reached
        /// after "projects/{projectId}" rejects "folders".
        /// </summary>
        public static void MapProjectFolders()
        {
            RegisterRoute("projects/folders", "ProjectFolders");
            // folderId must be digits. The start and stop routes add one more segment, so they do
            // not overlap this one.
            RegisterRoute("projects/folders/{folderId}", "ProjectFolder", ConstraintBuilder("folderId"));
            RegisterRoute("projects/folders/{folderId}/start", "ProjectFolderStart", ConstraintBuilder("folderId"));
            RegisterRoute("projects/folders/{folderId}/stop", "ProjectFolderStop", ConstraintBuilder("folderId"));
        }

        /// <summary>
        /// Module routes under a numeric project. Most fixed action words follow "{moduleId}" and
        /// add a segment, so they do not compete with the plain module route.
        /// </summary>
        public static void MapProjectModules()
        {
            // Three segments with the literal "pronto" last, so it cannot match the three-segment
            // project routes ending in "start", "stop" or "copy", and "modules" fails the digits
            // constraint on projectId.
            RegisterRoute("projects/modules/pronto", "ProjectProntoModules");
            RegisterRoute("projects/{projectId}/modules", "ProjectModules", ConstraintBuilder("projectId"));
            // "modules/assignment" has the same segment count as "modules/{moduleId}". It is
            // matched here because it is registered first, and "assignment" would also fail the
            // digits constraint.
            RegisterRoute("projects/{projectId}/modules/assignment", "ProjectModulesAssignment", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/modules/{moduleId}", "ProjectModule", ConstraintBuilder("projectId,moduleId"));
            RegisterRoute("projects/{projectId}/modules/{moduleId}/advancedproperties", "ProjectModuleAdvanced", ConstraintBuilder("projectId,moduleId"));
            RegisterRoute("projects/{projectId}/modules/{moduleId}/interviewersproperties", "ProjectModuleInterviewers", ConstraintBuilder("projectId,moduleId"));
            RegisterRoute("projects/{projectId}/modules/{moduleId}/appearance", "ProjectModuleAppearance", ConstraintBuilder("projectId,moduleId"));
            RegisterRoute("projects/{projectId}/modules/{moduleId}/start", "ProjectModuleStart", ConstraintBuilder("projectId,moduleId"));
            RegisterRoute("projects/{projectId}/modules/{moduleId}/pause", "ProjectModulePause", ConstraintBuilder("projectId,moduleId"));
            RegisterRoute("projects/{projectId}/modules/{moduleId}/stop", "ProjectModuleStop", ConstraintBuilder("projectId,moduleId"));
            RegisterRoute("projects/{projectId}/modules/{moduleId}/users", "ProjectModuleUsers", ConstraintBuilder("projectId,moduleId"));
            // All three ids must be digits, e.g. "projects/1/modules/2/pronto/3/lineassignments".
            RegisterRoute("projects/{projectId}/modules/{moduleId}/pronto/{prontoId}/lineassignments", "ProjectModuleLineAssignment", ConstraintBuilder("projectId,moduleId,prontoId"));
            RegisterRoute("projects/{projectId}/modules/{moduleId}/pronto/{prontoId}/advancedtransferlines", "ProjectModuleAdvancedTransferLines", ConstraintBuilder("projectId,moduleId,prontoId"));
            RegisterRoute("projects/{projectId}/modules/{moduleId}/synchronize", "ProjectModuleSynchronizeQuestionnaire", ConstraintBuilder("projectId,moduleId"));
            RegisterRoute("projects/{projectId}/modules/{moduleId}/synchronizationReport", "ProjectModuleSynchronizationReport", ConstraintBuilder("projectId,moduleId"));
            RegisterRoute("projects/{projectId}/modules/{moduleId}/synchronizationhistory", "ProjectModuleSynchronizationHistory", ConstraintBuilder("projectId,moduleId"));
            // Uses the singular "module" prefix outside "projects", so it shares no path with the
            // routes above.
            RegisterRoute("module/{moduleId}/getLinkedProjectId", "ProjectLinkedToA4", ConstraintBuilder("moduleId"));
        }

        /// <summary>
        /// One route for the interviewers of a project. Later groups add "interviewers/..."
        /// sub-paths that are one or more segments longer.
        /// </summary>
        public static void MapProjectInterviewers()
        {
            RegisterRoute("projects/{projectId}/interviewers", "ProjectInterviewers", ConstraintBuilder("projectId"));
        }

        /// <summary>
        /// Two fixed sub-paths under a digits projectId.
        /// </summary>
        public static void MapProjectQuestionnaire()
        {
            RegisterRoute("projects/{projectId}/questions", "ProjectQuestions", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/languages", "ProjectLanguages", ConstraintBuilder("projectId"));
        }

        /// <summary>
        /// Task routes mix a digits projectId with a GUID taskId. Fixed words such as "active",
        /// "logs" and "status" sit where no GUID parameter competes at the same depth.
        /// </summary>
        public static void MapProjectTasks()
        {
            RegisterRoute("projects/{projectId}/tasks", "ProjectTasks", ConstraintBuilder("projectId"));
            // Four segments after "projects", so "tasks/logs" (three) and this route never match
            // the same URL.
            RegisterRoute("projects/{projectId}/tasks/{taskId}/logs/", "TaskLogs", ConstraintBuilder("projectId", "taskId"));
            RegisterRoute("projects/{projectId}/tasks/active", "ActiveTasks", ConstraintBuilder("projectId"));
            // taskId is checked by GuidConstraint and projectId by the digits pattern.
            RegisterRoute("projects/{projectId}/tasks/active/{taskId}", "ActiveTask", ConstraintBuilder("projectId", "taskId"));
            RegisterRoute("projects/{projectId}/tasks/logs", "TasksLogs", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/tasks/status", "TaskStatus", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/integrationtasks", "ProjectIntegrationTasks", ConstraintBuilder("projectId"));
        }

        /// <summary>
        /// Simulation routes for one project. The question routes take questionName with no
        /// constraint, so any segment text is passed as the question name.
        /// </summary>
        public static void MapProjectInterviewerSimulation()
        {
            RegisterRoute("projects/{projectId}/simulation/properties", "SimulationProperties", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/simulation/agents", "SimulationAgents", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/simulation/export", "SimulationSaveAs", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/simulation/import", "SimulationImport", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/simulation/start", "SimulationStart", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/simulation/abort", "SimulationAbort", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/simulation/status", "SimulationStatus", ConstraintBuilder("projectId"));

            RegisterRoute("projects/{projectId}/simulation/questions/{questionName}/codes", "SimulationQuestionCodes", ConstraintBuilder("projectId"));
            // codeId has no constraint here; only projectId is checked.
            RegisterRoute("projects/{projectId}/simulation/questions/{questionName}/codes/{codeId}", "SimulationQuestionCode", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/simulation/questions/{questionName}/reset", "SimulationQuestionCodeReset", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/simulation/questions/{questionName}/adjust", "SimulationQuestionCodeAdjust", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/simulation/questions/{questionName}/clear", "SimulationQuestionCodeClear", ConstraintBuilder("projectId"));
            // Same depth as the other simulation action routes but with a distinct literal, so
            // order inside this group does not matter.
            RegisterRoute("projects/{projectId}/simulation/resetalldistribution", "SimulationResetAllDistribution", ConstraintBuilder("projectId"));
        }

        /// <summary>
        /// Quota (strata) routes. The plain "stratas/{quotaId}" route has a digits constraint,
        /// which lets "copy", "validate", "reindex", "calculate", "calculateStatus",
        /// "recomputecounters" and "import" pass it and reach their own routes, even though they
        /// are registered after it.
        /// </summary>
        public static void MapProjectQuotas()
        {
            RegisterRoute("projects/{projectId}/stratas", "ProjectStratas", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/stratas/{quotaId}", "ProjectStrata", ConstraintBuilder("projectId,quotaId"));
            // The open, close and halfopen routes add one segment after the quota id, and both ids
            // must be digits.
            RegisterRoute("projects/{projectId}/stratas/{quotaId}/open", "ProjectStrataOpen", ConstraintBuilder("projectId,quotaId"));
            RegisterRoute("projects/{projectId}/stratas/{quotaId}/close", "ProjectStrataClose", ConstraintBuilder("projectId,quotaId"));
            RegisterRoute("projects/{projectId}/stratas/{quotaId}/halfopen", "ProjectStrataHalfOpen", ConstraintBuilder("projectId,quotaId"));
            RegisterRoute("projects/{projectId}/stratas/copy", "ProjectStratasCopy", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/stratas/validate", "ProjectStrataValidate", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/stratas/reindex", "ProjectStrataReindex", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/stratas/calculate", "ProjectStrataCalculate", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/stratas/calculateStatus", "ProjectStrataCalculateStatus", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/stratas/recomputecounters", "ProjectStrataRecomputeCounters", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/stratas/import", "ProjectStratasImport", ConstraintBuilder("projectId"));
        }

        /// <summary>
        /// Project settings routes. Only the case restriction item route has a second id, so it is
        /// the only one that competes with a fixed sibling path.
        /// </summary>
        public static void MapProjectSettings()
        {
            RegisterRoute("projects/{projectId}/settings/fieldoptions", "FieldOptions", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/settings/caserestrictions", "CaseRestrictions", ConstraintBuilder("projectId"));
            // Registered before "caserestrictions/{restrictionId}", and "copy" would also fail the
            // digits constraint there, so it reaches this route either way.
            RegisterRoute("projects/{projectId}/settings/caserestrictions/copy", "CaseRestrictionsCopy", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/settings/caserestrictions/{restrictionId}", "CaseRestriction", ConstraintBuilder("projectId,restrictionId"));
            RegisterRoute("projects/{projectId}/settings/callback", "CallBackSettings", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/settings/callback/rules", "CallBackRuleSettings", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/settings/callback/shifts", "CallBackShiftSettings", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/settings/callback/timeslots", "CallBackTimeSlotSettings", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/settings/cati", "CATISettings", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/settings/cawi", "CAWISettings", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/settings/capi", "CAPISettings", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/settings/pronto", "ProntoSettings", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/settings/manual", "ManualSettings", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/settings/a4survey", "A4SurveySettings", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/settings/quotas", "QuotasSettings", ConstraintBuilder("projectId"));
        }

        /// <summary>
        /// Interviewer quota routes under a numeric project. Each id in the templates is
        /// constrained to digits through the comma-separated ID list.
        /// </summary>
        public static void MapQuotaInteviewers()
        {
            RegisterRoute("projects/{projectId}/interviewers/{interviewerId}/quotas/{quotaId}", "ProjectInterviewersQuota", ConstraintBuilder("projectId,interviewerId,quotaId"));
            RegisterRoute("projects/{projectId}/interviewers/{userOrGroupId}/quotas", "ProjectInterviewersQuotas", ConstraintBuilder("projectId,userOrGroupId"));
            // "interviewers/import" has the same depth as "interviewers/{userOrGroupId}/quotas"
            // minus one segment, so they never overlap.
            RegisterRoute("projects/{projectId}/interviewers/import", "ProjectInterviewersQuotasImport", ConstraintBuilder("projectId,userOrGroupId"));
            // Three numeric ids, for example
            // "projects/1/interviewers/2/quotas/interviewer/3/copy", copying quotas from
            // interviewer 2 to interviewer 3.
            RegisterRoute("projects/{projectId}/interviewers/{sourceInterviewerId}/quotas/interviewer/{interviewerId}/copy", "ProjectInterviewersQuotasCopy", ConstraintBuilder("projectId,sourceInterviewerId,interviewerId"));
            RegisterRoute("projects/{projectId}/quotas/interviewers", "ProjectQuotasInterviewers", ConstraintBuilder("projectId"));
        }

        /// <summary>
        /// The schedule list, item and copy routes. The copy route follows the item route and
        /// relies on "copy" failing the digits scheduleId constraint.
        /// </summary>
        public static void MapQuotaSchedules()
        {
            RegisterRoute("projects/{projectId}/stratas/schedules", "ProjectSchedules", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/stratas/schedules/{scheduleId}", "ProjectSchedule", ConstraintBuilder("projectId,scheduleId"));
            RegisterRoute("projects/{projectId}/stratas/schedules/copy", "ProjectSchedulesCopy", ConstraintBuilder("projectId"));
        }

        /// <summary>
        /// Role routes under "quotas/roles". The copy route again falls through the
        /// digits-constrained roleId route.
        /// </summary>
        public static void MapRoles()
        {
            RegisterRoute("projects/{projectId}/quotas/roles", "ProjectRoles", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/quotas/roles/{roleId}", "ProjectRole", ConstraintBuilder("projectId,roleId"));
            RegisterRoute("projects/{projectId}/quotas/roles/copy", "ProjectRolesCopy", ConstraintBuilder("projectId"));
        }

        /// <summary>
        /// actionType is constrained by the digits pattern, so only numeric action types reach this
        /// controller.
        /// </summary>
        public static void MapCaseActions()
        {
            RegisterRoute("projects/{projectId}/caseactions/{actionType}/", "ProjectCaseActions", ConstraintBuilder("projectId,actionType"));
        }

        /// <summary>
        /// Open-end routes keyed by a question name. questionName is never constrained here, so any
        /// segment text is accepted; the digits constraints apply only to the names passed to
        /// ConstraintBuilder.
        /// </summary>
        public static void MapOpenEnds()
        {
            // Open ends
            RegisterRoute("projects/{projectId}/openends/{questionName}/datatable", "OpenEndsDataTable", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/openends/{questionName}/notrecoded/count", "OpenEndsNotRecodedCount", ConstraintBuilder("projectId"));
            // currentMatrix must be digits, e.g. "projects/7/openends/Q1/currentmatrix/0".
            RegisterRoute("projects/{projectId}/openends/{questionName}/currentmatrix/{currentMatrix}", "OpenEnds", ConstraintBuilder("projectId,currentMatrix"));
            RegisterRoute("projects/{projectId}/openends/{questionName}/import", "OpenEndsImport", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/openends/{questionName}/currentMatrix/{currentMatrix}/respondents/{respondentId}", "OpenEnd", ConstraintBuilder("projectId,currentMatrix,respondentId,mentionId"));
            RegisterRoute("projects/{projectId}/openends/{questionName}/keywordfilter/", "OpenEndKeywordFilter", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/openends/{questionName}/recode", "OpenEndsRecode", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/openends/{questionName}/export", "OpenEndsExport", ConstraintBuilder("projectId"));
        }

        /// <summary>
        /// Respondent bulk operations. Each one is a fixed word at the position later used by
        /// "{respondentId}", and the digits constraint keeps those words from being read as
        /// respondent ids.
        /// </summary>
        public static void MapBrowse()
        {
            // Respondents
            RegisterRoute("projects/{projectId}/respondents/datatable", "RespondentsDataTable", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/respondents/unflag", "RespondentsUnflag", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/respondents/deleteall", "RespondentsDeleteAll", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/respondents/activate", "RespondentsActivate", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/respondents/deactivate", "RespondentsDeactivate", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/respondents/count", "RespondentsCount", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/respondents/findreplace", "RespondentsFindAndReplace", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/respondents/uploadtoa4s", "RespondentsUploadToA4S", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/respondents/validatewithdnc", "RespondentsValidateWithDnc", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/respondents/recomputetimezones", "RespondentsRecomputeTimeZones", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/respondents/resetdata", "RespondentsResetData", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/respondents/sortsample", "RespondentsSortSample", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/respondents/caselisting", "RespondentsCaseListing", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/respondents/preassign", "RespondentsPreassign", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/respondents/assign", "RespondentsAssign", ConstraintBuilder("projectId"));
            // Both ids must be digits. This template is one segment longer than
            // "respondents/anonymizeall", so the two never compete.
            RegisterRoute("projects/{projectId}/respondents/{respondentId}/anonymize", "RespondentsAnonymize", ConstraintBuilder("projectId,respondentId"));
            RegisterRoute("projects/{projectId}/respondents/anonymizeall", "RespondentsAnonymizeAll", ConstraintBuilder("projectId"));

            // Registered after the fixed bulk operation paths. "respondents/count" never reaches
            // it, and a numeric id such as "respondents/42" does.
            RegisterRoute("projects/{projectId}/respondents/{respondentId}", "Respondent", ConstraintBuilder("projectId,respondentId"));
            RegisterRoute("projects/{projectId}/respondents/{respondentId}/reset", "RespondentReset", ConstraintBuilder("projectId,respondentId"));
            RegisterRoute("projects/{projectId}/respondents/{respondentId}/reset/location", "RespondentResetLocation", ConstraintBuilder("projectId,respondentId"));
            // The reset, location and bring-back routes extend the respondent item route by one or
            // two segments with both ids numeric.
            RegisterRoute("projects/{projectId}/respondents/{respondentId}/bringbacktoserver", "RespondentBringBackToServer", ConstraintBuilder("projectId,respondentId"));

        }

        /// <summary>
        /// Starts with authenticated module and dataset routes, then registers the remote system
        /// management routes on SYSTEM_HANDLER.
        /// </summary>
        public static void MapSystem()
        {
            RegisterRoute("system/projects/{projectId}/datasets/", "ProjectMarketSightDatasets", ConstraintBuilder("projectId"));
            // Only projectId is constrained; datasetId accepts any segment text.
            RegisterRoute("system/projects/{projectId}/datasets/{datasetId}", "ProjectMarketSightDataset", ConstraintBuilder("projectId"));
            RegisterRoute("system/modules/", "SystemModules");
            RegisterRoute("system/modules/{moduleId}", "SystemModule", ConstraintBuilder("moduleId"));
            RegisterRoute("system/modules/{moduleId}/start", "SystemModuleStart", ConstraintBuilder("moduleId"));
            RegisterRoute("system/modules/{moduleId}/pause", "SystemModulePause", ConstraintBuilder("moduleId"));
            RegisterRoute("system/modules/{moduleId}/stop", "SystemModuleStop", ConstraintBuilder("moduleId"));
            RegisterRoute("system/modules/{moduleId}/interviewersproperties", "SystemModuleInterviewers", ConstraintBuilder("moduleId"));
            // Registered with the authenticated handler even though it sits under
            // "system/servers". It has two more segments than "system/servers/pronto/{type}", so
            // they do not overlap.
            RegisterRoute("system/servers/pronto/{prontoId}/modules/{type}", "ProntoServerModules", ConstraintBuilder("prontoId,type"));

            // Remote System Management
            RegisterSystemRoute("system/settings", "SystemSettings");
            RegisterSystemRoute("system/languages", "Languages");
            RegisterSystemRoute("system/contexts", "Contexts");
            RegisterSystemRoute("system/contexts/{contextId}", "Context", ConstraintBuilder("contextId"));
            RegisterSystemRoute("system/servers", "Servers");
            // serverId must be digits. The fixed "sql", "web", "number" and "ivrmm" routes below
            // are reached because those words fail this constraint.
            RegisterSystemRoute("system/servers/{serverId}", "SqlServer", ConstraintBuilder("serverId"));
            RegisterSystemRoute("system/servers/{serverId}/parameters", "ServerParameters", ConstraintBuilder("serverId"));
            // type must be digits under this constraint, so "system/servers/pronto/2" matches and
            // a non-numeric type does not.
            RegisterSystemRoute("system/servers/pronto/{type}", "ProntoServers", ConstraintBuilder("type"));
            RegisterSystemRoute("system/servers/sql", "SqlServers");
            RegisterSystemRoute("system/servers/web", "WebServers");
            RegisterSystemRoute("system/servers/number", "NumberServers");
            RegisterSystemRoute("system/servers/ivrmm", "IvrmmServers");
            // prontoId must be digits. The associated projects route uses the same rule with a
            // different literal.
            RegisterSystemRoute("system/ivrscripts/{prontoId}", "IvrScripts", ConstraintBuilder("prontoId"));
            RegisterSystemRoute("system/associatedprojects/{prontoId}", "SystemModuleAssociatedProjects", ConstraintBuilder("prontoId"));

            //sysadmins
            RegisterSystemRoute("system/sysadmins", "SysAdmins");
            RegisterSystemRoute("system/sysadmin/{userId}", "SysAdmin", ConstraintBuilder("contextId"));
        }

        /// <summary>
        /// Response routes below a respondent. Only projectId is constrained, so respondentId here
        /// accepts any segment text.
        /// </summary>
        public static void MapResponses()
        {
            RegisterRoute("projects/{projectId}/respondents/{respondentId}/responses/", "Responses", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/respondents/{respondentId}/responses/row", "ResponseRow", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/respondents/{respondentId}/responses/mention", "ResponseMention", ConstraintBuilder("projectId"));
        }

        /// <summary>
        /// Respondent detail routes. They are reached only after MapBrowse's earlier templates
        /// reject them, through the digits constraints on respondentId or through differing
        /// literals.
        /// </summary>
        public static void MapRespondents()
        {
            RegisterRoute("projects/{projectId}/respondents/history", "RespondentsHistory", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/respondents/{respondentId}/modifications", "RespondentModifications", ConstraintBuilder("projectId,respondentId"));
            RegisterRoute("projects/{projectId}/respondents/{respondentId}/details", "RespondentDetails", ConstraintBuilder("projectId,respondentId"));
            RegisterRoute("projects/{projectId}/respondents/{respondentId}/stratas", "RespondentStratas", ConstraintBuilder("projectId,respondentId"));
            RegisterRoute("projects/{projectId}/respondents/{respondentId}/notes", "RespondentNotes", ConstraintBuilder("projectId,respondentId"));
            // The question segment has no constraint and is passed as text. It sits one segment
            // below the notes list route.
            RegisterRoute("projects/{projectId}/respondents/{respondentId}/notes/{question}", "RespondentNote", ConstraintBuilder("projectId,respondentId"));
            RegisterRoute("projects/{projectId}/respondents/{respondentId}/history", "RespondentHistory", ConstraintBuilder("projectId,respondentId"));
            RegisterRoute("projects/{projectId}/respondents/{respondentId}/dnc", "RespondentDnc", ConstraintBuilder("projectId,respondentId"));
            RegisterRoute("projects/{projectId}/respondents/{respondentId}/findreplace", "RespondentFindAndReplace", ConstraintBuilder("projectId,respondentId"));
        }

        /// <summary>
        /// Case filter routes under a numeric project. filterId must be digits, which keeps "test"
        /// at the same depth from being read as a filter id.
        /// </summary>
        public static void MapCaseFilter()
        {
            // Case Filters
            RegisterRoute("projects/{projectId}/casefilter/test/", "CaseFilterTest", ConstraintBuilder("projectId"));
            RegisterRoute("projects/{projectId}/casefilter/{filterId}", "CaseFilter", ConstraintBuilder("projectId,filterId"));
            RegisterRoute("projects/{projectId}/casefilters", "CaseFilters", ConstraintBuilder("projectId"));
        }

        /// <summary>
        /// Schedule ids are GUIDs, so the ID list is passed empty and only the GUID list is filled.
        /// </summary>
        public static void MapTaskSchedules()
        {
            RegisterRoute("tasks/schedules", "TaskSchedules");
            // ConstraintBuilder("", "scheduleId") yields a single GuidConstraint entry. An empty
            // first argument adds no ID entries.
            RegisterRoute("tasks/schedules/{scheduleId}", "TaskSchedule", ConstraintBuilder("", "scheduleId"));
            RegisterRoute("tasks/schedules/{scheduleId}/logs", "TaskScheduleLogs", ConstraintBuilder("", "scheduleId"));
            RegisterRoute("tasks/schedules/{scheduleId}/run", "TaskScheduleRun", ConstraintBuilder("", "scheduleId"));
            RegisterRoute("tasks/schedules/{scheduleId}/sync", "TaskScheduleSync", ConstraintBuilder("", "scheduleId"));
            RegisterRoute("tasks/schedules/{scheduleId}/override", "TaskScheduleOverride", ConstraintBuilder("", "scheduleId"));
            // Registered last. A request for "tasks/schedules/projects/" is first offered to
            // "tasks/schedules/{scheduleId}" and reaches this route only when the GuidConstraint
            // there rejects "projects".
            RegisterRoute("tasks/schedules/projects/", "TaskScheduleProjects");
        }

        /// <summary>
        /// Questionnaire, folder, question, screen and change routes. Fixed words at the id
        /// position, such as "folders", reach their routes because they fail the digits constraint
        /// on questionnaireId.
        /// </summary>
        public static void MapQuestionnaires()
        {
            RegisterRoute("questionnaires", "Questionnaires");
            RegisterRoute("questionnaires/{questionnaireId}", "Questionnaire", ConstraintBuilder("questionnaireId"));
            RegisterRoute("questionnaires/{questionnaireId}/start", "QuestionnaireStart", ConstraintBuilder("questionnaireId"));
            RegisterRoute("questionnaires/{questionnaireId}/stop", "QuestionnaireStop", ConstraintBuilder("questionnaireId"));
            RegisterRoute("questionnaires/folders/{folderId}/rename", "QuestionnaireFolderRename", ConstraintBuilder("folderId"));
            // Reached after "questionnaires/{questionnaireId}" rejects "folders" through the
            // digits constraint.
            RegisterRoute("questionnaires/folders", "QuestionnaireFolders");
            RegisterRoute("questionnaires/folders/{folderId}", "QuestionnaireFolder", ConstraintBuilder("folderId"));
            RegisterRoute("questionnaires/folders/{folderId}/start", "QuestionnaireFolderStart", ConstraintBuilder("folderId"));
            RegisterRoute("questionnaires/folders/{folderId}/stop", "QuestionnaireFolderStop", ConstraintBuilder("folderId"));
            RegisterRoute("questionnaires/{questionnaireId}/questions", "QuestionnaireQuestions", ConstraintBuilder("questionnaireId"));
            RegisterRoute("questionnaires/{questionnaireId}/questionnames", "QuestionnaireQuestionNames", ConstraintBuilder("questionnaireId"));
            RegisterRoute("questionnaires/{questionnaireId}/interruptioncodes", "QuestionnaireInterruptionCodes", ConstraintBuilder("questionnaireId"));
            // The question, choices and choice routes are fixed paths one level below "questions",
            // with only questionnaireId numeric.
            RegisterRoute("questionnaires/{questionnaireId}/questions/question", "QuestionnaireQuestion", ConstraintBuilder("questionnaireId"));
            RegisterRoute("questionnaires/{questionnaireId}/questions/choices", "QuestionnaireQuestionChoices", ConstraintBuilder("questionnaireId"));
            RegisterRoute("questionnaires/{questionnaireId}/questions/choice", "QuestionnaireQuestionChoice", ConstraintBuilder("questionnaireId"));
            RegisterRoute("questionnaires/{questionnaireId}/screens", "QuestionnaireScreens", ConstraintBuilder("questionnaireId"));
            RegisterRoute("questionnaires/{questionnaireId}/screens/{screenId}", "QuestionnaireScreen", ConstraintBuilder("questionnaireId,screenId"));
            RegisterRoute("questionnaires/{questionnaireId}/messages", "QuestionnaireMessages", ConstraintBuilder("questionnaireId"));
            RegisterRoute("questionnaires/{questionnaireId}/changes", "QuestionnaireChanges", ConstraintBuilder("questionnaireId"));
            RegisterRoute("questionnaires/{questionnaireId}/changes/{changeId}", "QuestionnaireChange", ConstraintBuilder("questionnaireId,changeId"));
            // Registered after "changes/{changeId}"; "commit", "discard" and "undiscard" fail the
            // digits constraint and come here.
            RegisterRoute("questionnaires/{questionnaireId}/changes/commit", "QuestionnaireChangesCommit", ConstraintBuilder("questionnaireId"));
            RegisterRoute("questionnaires/{questionnaireId}/changes/discard", "QuestionnaireChangesDiscard", ConstraintBuilder("questionnaireId"));
            RegisterRoute("questionnaires/{questionnaireId}/changes/undiscard", "QuestionnaireChangesUndiscard", ConstraintBuilder("questionnaireId"));
            // A separate top-level path, so it never competes with the "questionnaires/..."
            // routes.
            RegisterRoute("questionnairelist", "QuestionnaireList");
        }

        /// <summary>
        /// Register MapWebspaces url
        /// </summary>
        public static void MapWebspaces()
        {
            // Webspace and folder routes. "webspaces/folders" is matched only after
            // "webspaces/{webspaceId}" rejects "folders" as non-numeric.
            RegisterRoute("webspaces", "WebSpaces");
            RegisterRoute("webspaces/{webspaceId}", "WebSpace", ConstraintBuilder("webspaceId"));
            RegisterRoute("webspaces/{webspaceId}/start", "WebSpaceStart", ConstraintBuilder("webspaceId"));
            RegisterRoute("webspaces/{webspaceId}/stop", "WebSpaceStop", ConstraintBuilder("webspaceId"));
            RegisterRoute("webspaces/folders", "WebSpaceFolders");
            RegisterRoute("webspaces/folders/{folderId}", "WebSpaceFolder", ConstraintBuilder("folderId"));
            RegisterRoute("webspaces/folders/{folderId}/start", "WebSpaceFolderStart", ConstraintBuilder("folderId"));
            RegisterRoute("webspaces/folders/{folderId}/stop", "WebSpaceFolderStop", ConstraintBuilder("folderId"));
        }

        /// <summary>
        /// Work flow routes use three different prefixes, "workflows", "workflow" and
        /// "workflowitems", so none of them can match another's URLs.
        /// </summary>
        public static void MapWorkFlow()
        {
            RegisterRoute("workflows", "WorkFlows");
            RegisterRoute("workflow/{workflowId}", "WorkFlow", ConstraintBuilder("workflowId"));
            RegisterRoute("workflowitems/{workflowId}", "WorkFlowItems", ConstraintBuilder("workflowId"));
        }

        /// <summary>
        /// Register MapWorkstations url
        /// </summary>
        public static void MapWorkstations()
        {
            // Workstation and folder routes follow the webspace pattern. The folder routes fall
            // through the digits-constrained workstation item route.
            RegisterRoute("workstations", "WorkStations");
            RegisterRoute("workstations/{workstationId}", "WorkStation", ConstraintBuilder("workstationId"));
            RegisterRoute("workstations/{workstationId}/start", "WorkStationStart", ConstraintBuilder("workstationId"));
            RegisterRoute("workstations/{workstationId}/stop", "WorkStationStop", ConstraintBuilder("workstationId"));
            RegisterRoute("workstations/folders", "WorkStationFolders");
            RegisterRoute("workstations/folders/{folderId}", "WorkStationFolder", ConstraintBuilder("folderId"));
            RegisterRoute("workstations/folders/{folderId}/start", "WorkStationFolderStart", ConstraintBuilder("folderId"));
            RegisterRoute("workstations/folders/{folderId}/stop", "WorkStationFolderStop", ConstraintBuilder("folderId"));
        }

        /// <summary>
        /// Register MapPhoneTemplates url
        /// </summary>
        public static void MapPhoneTemplates()
        {
            // Phone template routes with rule sub-routes. The rule item route and the move routes
            // add one segment each, so they do not overlap.
            RegisterRoute("phonetemplates", "PhoneTemplates");
            RegisterRoute("phonetemplates/{phonetemplateId}", "PhoneTemplate", ConstraintBuilder("phoneTemplateId"));
            RegisterRoute("phonetemplates/{phonetemplateId}/test", "PhoneTemplateTest", ConstraintBuilder("phoneTemplateId"));
            RegisterRoute("phonetemplates/{phonetemplateId}/rules", "PhoneTemplateRules", ConstraintBuilder("phoneTemplateId"));
            RegisterRoute("phonetemplates/{phonetemplateId}/rules/{id}", "PhoneTemplateRule", ConstraintBuilder("phoneTemplateId,id"));
            RegisterRoute("phonetemplates/{phonetemplateId}/importrules", "ImportRules", ConstraintBuilder("phoneTemplateId"));

            // The moveup and movedown routes are one segment deeper than the rule item route, so
            // they never compete with it.
            RegisterRoute("phonetemplates/{phonetemplateId}/rules/{id}/moveup", "MoveUpRule", ConstraintBuilder("phoneTemplateId,id"));
            RegisterRoute("phonetemplates/{phonetemplateId}/rules/{id}/movedown", "MoveDownRule", ConstraintBuilder("phoneTemplateId,id"));
        }

        /// <summary>
        /// Register MapGlobalSettings url
        /// </summary>
        public static void MapGlobalSettings()
        {
            // Global settings for time zones, do-not-call, long tables and CAPI files. Several
            // long table database routes take unconstrained names.
            RegisterRoute("settings/timezones", "TimeZones");
            RegisterRoute("settings/timezones/areacodes", "TimeZonesAreaCodes");
            // areaCodeId must be digits; "settings/timezones/areacodes" itself has one fewer
            // segment.
            RegisterRoute("settings/timezones/areacodes/{areaCodeId}", "TimeZonesAreaCode", ConstraintBuilder("areaCodeId"));
            RegisterRoute("settings/donotcall", "DoNotCalls");
            // months must be digits, e.g. "settings/donotcall/clearExpired/6". A non-numeric value
            // makes this route skip the request.
            RegisterRoute("settings/donotcall/clearExpired/{months}", "DoNotCall", ConstraintBuilder("months"));
            RegisterRoute("settings/longtables", "LongTables");
            RegisterRoute("settings/longtables/{longTableId}", "LongTable", ConstraintBuilder("longTableId"));
            RegisterRoute("settings/longtables/{longTableId}/codes", "LongTableCodes", ConstraintBuilder("longTableId"));
            RegisterRoute("settings/longtables/{longTableId}/codes/{codeId}", "LongTableCode", ConstraintBuilder("longTableId,codeId"));
            // Reached after "settings/longtables/{longTableId}" rejects "databases" as
            // non-numeric.
            RegisterRoute("settings/longtables/databases", "LongTableDatabases");
            // databaseName has no constraint, so any segment text is accepted. The columns route
            // below also leaves tableName unconstrained.
            RegisterRoute("settings/longtables/databases/{databaseName}/tables", "LongTableDatabaseTables");
            RegisterRoute("settings/longtables/databases/{databaseName}/tables/{tableName}/columns", "LongTableDatabaseTableColumns");

            // The first of the CAPI file routes. It is a fixed path with no parameters.
            RegisterRoute("settings/capi/files/settings", "CAPIFilesSettings");

            // Received Files
            RegisterRoute("settings/capi/files/received", "CAPIReceivedFiles");
            // fileId must be digits, so the received file item route only accepts numeric ids.
            RegisterRoute("settings/capi/files/received/{fileId}", "CAPIReceivedFile", ConstraintBuilder("fileId"));

            // Sent Files
            RegisterRoute("settings/capi/files/sent", "CAPISentFiles");
            RegisterRoute("settings/capi/files/sent/{fileId}", "CAPISentFile", ConstraintBuilder("fileId"));
            RegisterRoute("settings/capi/files/sent/{fileId}/interviewers", "CAPISentFileInterviewers", ConstraintBuilder("fileId"));
            // Both fileId and interviewerId must be digits, e.g.
            // "settings/capi/files/sent/10/interviewers/4".
            RegisterRoute("settings/capi/files/sent/{fileId}/interviewers/{interviewerId}", "CAPISentFileInterviewer", ConstraintBuilder("fileId,interviewerId"));
        }

        /// <summary>
        /// Register MapProjectAudioRecording url
        /// </summary>
        public static void MapProjectAudioRecording()
        {
            // Both projectId and recordId must be digits; this is the only audio recording route.
            RegisterRoute("projects/{projectId}/audiorecording/{recordId}", "ProjectAudioRecording", ConstraintBuilder("projectId,recordId"));
        }
    }
}
