/*
 * Serves dashboard statistics to Client-role callers through three controllers: strata quotas,
 * CATI interviewer productivity and per-project progress. Each reads a DataSet from the dashboard
 * business layer, converts only its first table into API objects, and passes the sequence with the
 * paging, sort and search arguments to GetDataTableResult, whose result becomes the response. The
 * quotas endpoints keep only projects the caller holds READ permission on, and can save edited
 * quotas back to the caller's dashboard. Missing or empty data sets give an empty result, not an
 * error.
 */
using Evsano.Framework.Security;
using CommandCenter.API;
using CommandCenter.API.Definition.Quotas;
using CommandCenter.API.Definition.Statistics;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http.Description;
using Torrira.Business.Dashboard;
using Torrira.Data;
using voxSec = Evsano.Framework.Security;

namespace CommandCenter.WebAPI.Controllers.Statistics
{
    /// <summary>
    /// Reads and saves per-project quota strata; both verbs drop projects the caller lacks READ
    /// permission on.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class StatisticsQuotasController : BaseApiController
    {

        #region Private Constants

        private const string dataSetName = "ProjStratDef";

        #endregion

        #region API verbs

        /// <summary>
        /// Gets the specified offset.
        /// </summary>
        /// <example>http://localhost/Evsano/api/statistics/quotas</example>
        /// <param name="offset">The offset.</param>
        /// <param name="limit">The limit.</param>
        /// <param name="sort">The sort.</param>
        /// <param name="search">The search.</param>
        /// <param name="qfilter">The filter.</param>
        /// <returns></returns>
        [HttpResponseContentType(typeof(IEnumerable<Stratum>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int? offset = null, int? limit = null, string sort = null, string search = null, string qfilter = null, string filter = null)
        {
            // Get the strat data from the DB.
            var stratumList = Enumerable.Empty<Stratum>();
            // The query runs for the current user with the caller's directory server client; a
            // null result or one without tables leaves stratumList empty.
            var dataSet = DashboardManager.GetDataForQuotasDashboard(
                CurrentIdentity.DSUserId,
                CurrentIdentity.DirectoryServerClient,
                dataSetName
            );
            // If result is valid, convert result to Stratum objects.
            if (dataSet != null && dataSet.Tables.Count > 0)
            {
                stratumList = StrataConverter.Convert(dataSet.Tables[0]);
            }
            //filter
            if (!string.IsNullOrWhiteSpace(qfilter))
            {
                // The quick filter string is parsed with the caller's language; a status value of
                // -1 means no status filter, any other value keeps only strata whose Status, as an
                // int, equals it.
                QuickFilter quickFilter = DataTableHelper.ParseQuickFilter(qfilter, CurrentIdentity.Language);
                var statusValue = quickFilter.GetValue("status", 0);
                if (statusValue != -1)
                    stratumList = stratumList.Where(x => (int)x.Status == statusValue);
            }
            // These Where calls are deferred, so the permission check runs per stratum only when
            // the sequence is enumerated, after the status filter.
            stratumList = stratumList.Where(s => SecurityHelper.HasUSMPermissionOnObject(CurrentIdentity, s.ProjectId, "READ"));
            // Format for client.            
            var tableResult = stratumList.GetDataTableResult(CurrentIdentity.Language, offset, limit, sort, search, filter);
            return Request.CreateResponse(tableResult);
        }

        #endregion
        /// <summary>
        /// Updates project quotas
        /// </summary>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Put(List<ProjectQuota> projectStratas)
        {
            Logger.Debug("StatisticsQuotasController.Put");
            // A null or empty list saves nothing and still returns 200 OK.
            if (projectStratas != null && projectStratas.Any())
            {
                // The dashboard column id is looked up for the caller's context, working company
                // and user; null means there is nothing to save to and the request does nothing.
                int? dashboardId = DashboardManager.GetDashboardColumnId(CurrentIdentity.DSContextId, (int)CurrentIdentity.DirectoryServerClient.WorkingCompanyId, CurrentIdentity.DSUserId);
                if (dashboardId != null)
                {
                    // Entries for projects the caller cannot READ are dropped silently rather than
                    // rejected.
                    var permittedStratas = projectStratas.Where(x => SecurityHelper.HasUSMPermissionOnObject(CurrentIdentity, x.ProjectId, "READ")).ToList();
                    if (permittedStratas.Any())
                    {
                        // Quotas are keyed by ProjectId, so two entries with the same ProjectId
                        // make ToDictionary throw an ArgumentException before anything is saved.
                        DashboardManager.SaveDBQProjectsStrats(permittedStratas.ToDictionary(x => x.ProjectId, x => x.Quotas), dashboardId.Value, CurrentIdentity.DSUserId);
                    }
                }
            }
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }

    /// <summary>
    /// Lists interviewer productivity rows from the company's CATI productivity dashboard.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class StatisticsCATIInterviewersController : BaseApiController
    {
        #region API verbs

        /// <summary>
        /// Gets the specified offset.
        /// </summary>
        /// <example>http://localhost/Evsano/api/statistics/catiinterviewers</example>
        /// <param name="offset">The offset.</param>
        /// <param name="limit">The limit.</param>
        /// <param name="sort">The sort.</param>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        [HttpResponseContentType(typeof(IEnumerable<StatisticsInterviewer>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int? offset = null, int? limit = null, string sort = null, string search = null)
        {
            var dashboardInterviewerList = Enumerable.Empty<StatisticsInterviewer>();
            // The user's dashboard framework for the working company is initialised first; the
            // dashboard list, data and columns below are all read after it.
            DashboardManager.InitUserDashboardFramework((int)CurrentIdentity.DirectoryServerClient.WorkingCompanyId, CurrentIdentity.DSUserId);
            // Only the first dashboard of type CATIProductivity is used; without one the reply is
            // an empty table.
            var dashboard = DashboardManager.GetDashboardList((int)CurrentIdentity.DirectoryServerClient.WorkingCompanyId).FirstOrDefault(d => d.Type == DashboardType.CATIProductivity);
            if (dashboard != null)
            {
                var results = DashboardManager.GetDashboardData(
                    CurrentIdentity.DSUserId,
                    dashboard.Id,
                    (int)dashboard.Type,
                    (int)CurrentIdentity.DirectoryServerClient.WorkingCompanyId,
                    CurrentIdentity.TimeZone
                );

                var interviewerCustomColumns = DashboardManager.GetDashboardColumns((int)CurrentIdentity.DirectoryServerClient.WorkingCompanyId, dashboard.Id, CurrentIdentity.DSUserId, true).Convert<StatisticsInterviewerCustomColumn>();
                // Columns sharing a Name are collapsed to the first one, e.g. two columns named
                // "Calls" become one, before they are passed to the converter.
                interviewerCustomColumns = interviewerCustomColumns.GroupBy(x => x.Name).Select(y => y.FirstOrDefault()).ToArray();

                if (results != null && results.Tables.Count > 0)
                {
                    dashboardInterviewerList = StatisticsInterviewersConverter.Convert(results.Tables[0], interviewerCustomColumns.ToArray());
                }
            }

            var tableResult = dashboardInterviewerList.GetDataTableResult(CurrentIdentity.Language, offset, limit, sort, search);
            return Request.CreateResponse(tableResult);
        }
        #endregion
    }

    /// <summary>
    /// Lists progress figures for the projects under a project folder, one StatisticsProject per
    /// row of the DashboardByProject data set.
    /// </summary>
    public class StatisticsProjectsController : BaseApiController
    {
        //http://localhost/Evsano/api/statistics/projects

        [HttpResponseContentType(typeof(IEnumerable<StatisticsProject>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int folderId = 0, int? status = null, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            Logger.Debug("StatisticsProjectsController.Get");
            var statsProjectList = Enumerable.Empty<StatisticsProject>();
            // The root is the top ProjectProperty group of the working company; it is also copied
            // into every returned project as RootFolderId.
            var rootFolderId = (int)CurrentIdentity.DirectoryServerClient.GetTopGroupWithKindForWorkingCompany((uint)ItemKind.ProjectProperty);
            // folderId 0 means the root folder; if the root cannot be found either, the reply is
            // 404 Not Found.
            if (folderId == 0)
            {
                folderId = rootFolderId;
            }
            if (folderId == 0)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }

            // String status to bool status needs to be translated in the client side.
            // f the propertieKind is ProjectProperty, the expected constant for active projects should be ProjectStore.PK_PJ_PROPERTIE_STATUS_ACTIVE        
            // If status is provided 3 is PK_PJ_PROPERTIE_STATUS_ACTIVE
            bool? activeStatus = null;
            // Example: status 3 gives activeStatus true, status 1 gives false, and no status
            // leaves it null, which is passed on to the item query as it is.
            if (status != null)
            {
                activeStatus = status == 3;
            }
            var pjIdList = CurrentIdentity.DirectoryServerClient.GetDataListFromItemID((uint)folderId, USM.BusinessEntities.ItemKind.ProjectFolder, USM.BusinessEntities.ItemKind.ProjectProperty, true, 0, "", activeStatus).GetDataTable().Rows.Cast<DataRow>().Select(row => (int)row.Field<uint>("Id")).ToArray();
            if (!pjIdList.Any())
            {
                Logger.Debug("StatisticsProjectsController.Get - not data found");
                // With no projects the reply is still 200 OK, built from a single blank
                // StatisticsProject with 0 passed as the count, along with the search and filter
                // arguments.
                return Request.CreateResponse(HttpStatusCode.OK, new[] { new StatisticsProject() { } }.GetDataTableResult(0, CurrentIdentity.Language, null, null, null, search, filter));
            }
            // CAPIEnabled defaults to false when the configuration has no value; it is passed to
            // the data set fill and also gates EnableCAPI below.
            var capiEnabled = ((Torrira.Service.IConfiguration)Torrira.Service.ConfigService.Instance).GetBoolean("CAPIEnabled", false);

            // The search text is applied here, with null turned into an empty string;
            // GetDataTableResult later receives string.Empty as its search.
            var dataSet = DashboardByProjects.FillForA4SProjects("DashboardByProject", CurrentIdentity.DSContextId, pjIdList, capiEnabled, search ?? string.Empty);

            if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
            {
                // Each row is projected once with its Objective read up front, because Remaining
                // depends on it: Objective 0 with Remaining 12 gives Remaining 0, while Objective
                // 50 with Remaining 12 keeps 12. Null values read as int? or decimal? become 0,
                // and SampleAssignmentMode falls back to "GROUP". Each Enable flag is true only
                // when its column equals "true" exactly, and EnableCAPI also needs CAPIEnabled.
                statsProjectList = dataSet.Tables[0].Rows.Cast<DataRow>()
                      .Select(row => new { row, objective = row.SafeRead<int?>("Objective") ?? 0 })
                      .Select(a => new StatisticsProject()
                      {
                          Id = a.row.SafeRead<int>("ProjectId"),
                          DatabaseId = a.row.SafeRead<int>("DatabaseId"),
                          Name = a.row.SafeRead<string>("Name"),
                          Status = a.row.SafeRead<int>("Status"),
                          FolderId = a.row.SafeRead<int>("FolderId"),
                          FolderName = a.row.SafeRead<string>("FolderName"),
                          FolderStatus = a.row.SafeRead<int>("FolderStatus"),
                          Cases = a.row.SafeRead<int?>("Cases") ?? 0,
                          Objective = a.objective,
                          Completed = a.row.SafeRead<int?>("Completed") ?? 0,
                          Remaining = a.objective > 0 ? a.row.SafeRead<int?>("Remaining") ?? 0 : 0,
                          ETBC = a.row.SafeRead<int?>("ETBC") ?? 0,
                          FreshSample = a.row.SafeRead<int?>("FreshSample") ?? 0,
                          CallBacks = a.row.SafeRead<int?>("CallBack") ?? 0,
                          SpentHours = a.row.SafeRead<decimal?>("HoursSpent") ?? 0,
                          EstimatedHoursLeft = a.row.SafeRead<decimal?>("EstHoursLeft") ?? 0,
                          AverageTime = a.row.SafeRead<decimal?>("AvgTime") ?? 0,
                          StartDate = a.row.SafeRead<DateTime?>("StartDate"),
                          EndDate = a.row.SafeRead<DateTime?>("EndDate"),
                          ActiveSessions = a.row.SafeRead<int?>("OnlineInterviewer") ?? 0,
                          EnableCATI = a.row.SafeRead<string>("EnableCATI") == "true",
                          EnableCAPI = capiEnabled && a.row.SafeRead<string>("EnableCAPI") == "true",
                          EnableCAWI = a.row.SafeRead<string>("EnableCAWI") == "true",
                          EnablePronto = a.row.SafeRead<string>("EnablePronto") == "true",
                          EnableManual = a.row.SafeRead<string>("EnableManual") == "true",
                          EnableA4S = a.row.SafeRead<string>("EnableA4S") == "true",
                          MarketSightDatasetId = a.row.SafeRead<string>("MarketSightDatasetId"),
                          PublishInMarketSight = a.row.SafeRead<string>("PublishInMarketSight") == "true",
                          SampleAssignmentMode = a.row.SafeRead<string>("SampleAssignmentMode") ?? "GROUP",
                          ModulesCount = a.row.SafeRead<int>("ModuleCount"),
                          WebSurveyId = a.row.SafeRead<int>("WebSurveyId"),
                          RootFolderId = rootFolderId
                      });
            }
            // The table result is built with the caller's language and the paging, sort and filter
            // arguments; statistics are then refreshed for the ids of rows in tableResult.Data
            // whose Status is 3, before the table is returned.
            var tableResult = statsProjectList.GetDataTableResult(CurrentIdentity.Language, offset, limit, sort, string.Empty, filter);
            //Update stats for launch projects.
            APIHelper.RefreshProjectsStatistics(tableResult.Data.Where(x => x.Status == 3).Select(x => x.Id));
            return Request.CreateResponse(tableResult);
        }
    }
}
