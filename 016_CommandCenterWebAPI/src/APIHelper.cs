/*
 * Helper routines for the Web API. They translate ids between the USM database and the directory
 * server through the USMId pages in tblPages, and map time zones through TimeZoneInfoHelper. They
 * also list folders, read the sample assignment mode, build column aliases for data tables, map
 * directory server error codes to HTTP statuses, and read user aliases. Statistics refreshes share
 * a static cache of recently refreshed item ids and a last-run time. The batch refresh runs on a
 * background task and skips items still marked in the cache, while the single-item refresh always
 * runs and marks the item. WebEvsanoServiceInfoProvider gets the caller's user name from the
 * identity of the current HTTP request.
 */
using CommandCenter.API.Definition;
using CommandCenter.API.Definition.Users;
using CommandCenter.API.Enums;
using DirectoryServer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Runtime.Caching;
using System.Text;
using Torrira.Common.DataAccessLayer;
using Torrira.Service.IntegrationService.Data;
using Torrira.Common.Collections;
using Torrira.Common.Monitoring;
using Torrira.Service;
using System.Threading.Tasks;
using Torrira.Data;
using CommandCenter.API.Definition.Projects;

namespace CommandCenter.WebAPI
{
    public static class APIHelper
    {
        #region Profile Settings

        /// <summary>
        /// Gets the directory server id from an USM id
        /// </summary>
        /// <param name="id">The id of the item in the USM db</param>
        /// <param name="objectType">The type of the item in the USM db</param>
        /// <returns>It returns the value of the page ds id</returns>
        public static int GetDirectoryServerIdFromUSMId(int id, uint objectType)
        {
            var client = Torrira.USM.Business.DataAccess.CreateDbClient();

            // Finds the page named USMId whose StaticValue holds the USM id and whose object has
            // the given type; that page's k_Id is the directory server id.
            string sql = string.Format("SELECT p.[k_Id] FROM [tblPages] p INNER JOIN [tblObjects] o ON p.[k_Id]= o.[k_Id]"
                                        + " WHERE p.[StaticValue]={0} AND o.[Type]={1} AND p.[Name]='USMId'", id, objectType);

            var res = client.RetrieveScalar(sql);

            // When no row matches, the scalar is null and 0 is returned, so callers must treat 0
            // as not found.
            if (res == null)
            {
                return 0;
            }
            return Convert.ToInt32(res);
        }

        public static int GetUSMIdFromDirectoryServerId(int id, uint pageType)
        {
            var client = Torrira.USM.Business.DataAccess.CreateDbClient();

            // This is the reverse of the lookup above: the USMId page of the directory item gives
            // the USM id in StaticValue, filtered by Kind instead of object type.
            string sql = string.Format("SELECT [StaticValue] FROM [tblPages]"
                                        + " WHERE [k_Id]={0} AND [Kind]={1} AND [Name]='USMId'", id, pageType);

            var res = client.RetrieveScalar(sql);

            if (res == null)
            {
                return 0;
            }
            return Convert.ToInt32(res);
        }

        public static int ConvertToCCTimeZone(string timeZoneId)
        {
            int timeZoneInt = 0;
            if (!string.IsNullOrEmpty(timeZoneId))
            {
                // This is a reverse lookup by value, taking the first entry whose value equals the
                // id. If nothing matches, FirstOrDefault yields a default pair whose Key is 0, the
                // same result as a null or empty id.
                timeZoneInt = System.TimeZoneInfoHelper.TimeZoneMapping.FirstOrDefault(z => z.Value == timeZoneId).Key;
            }
            return timeZoneInt;
        }

        public static string ConvertToA4STimeZone(int timeZoneId)
        {
            string timeZone = string.Empty;

            // TryGetValue overwrites timeZone, so an unmapped id returns the out default of the
            // mapping's value type rather than keeping string.Empty.
            System.TimeZoneInfoHelper.TimeZoneMapping.TryGetValue(timeZoneId, out timeZone);

            return timeZone;
        }
        #endregion //Profile Settings

        #region Folders and Projects
        /// <summary>
        /// Get a list of folders 
        /// </summary>
        /// <param name="dsc"></param>
        /// <param name="parentId"></param>
        /// <param name="typeList"></param>
        /// <param name="kind"></param>
        /// <param name="pageTypeList">Use this param to kind filter sub items.</param>
        /// <param name="ignoreKinds">Use this param to ignore a type of folder from the returned list.</param>
        /// <returns></returns>
        public static IEnumerable<Folder> GetFolders(DirectoryServerClient dsc, int parentId, uint[] typeList, uint kind, uint[] pageTypeList, uint[] ignoreKinds = null)
        {
            // Rows describe the sub-items of parentId filtered by typeList, kind and pageTypeList.
            // The parent itself is added first with only Id and Name set.
            IVoxDataList folders = dsc.GetGroupListItemDescByAdvanced((uint)parentId, typeList, kind, pageTypeList);
            DirectoryItem parent = dsc.GetItem((uint)parentId);
            IList<Folder> result = new List<Folder>();
            result.Add(new Folder() { Id = parentId, Name = parent.Name });

            for (int i = 0; i < folders.RowCount(); i++)
            {
                uint folderId = folders.GetRowUIntValue(i, "ID");

                // Only when ignoreKinds is given is each row loaded again as a DirectoryItem,
                // which costs one extra call per row. A row that has any of the listed kinds is
                // skipped.
                if (ignoreKinds != null)
                {
                    DirectoryItem folder = dsc.GetItem(folderId);
                    if (ignoreKinds.Any(k => folder.HasKind(k)))
                    {
                        continue;
                    }
                }

                result.Add(new Folder()
                {
                    Id = (int)folderId,
                    Name = folders.GetRowStringValue(i, "Name"),
                    ParentId = (int)folders.GetRowUIntValue(i, "ParentID"),
                    Status = folders.GetRowIntValue(i, "Status"),
                    FolderType = (FolderTypes)folders.GetRowUIntValue(i, "ItemType")
                });
            }

            // Sorting by Name places the parent among its children by name, so it is not
            // necessarily first in the result.
            return result.OrderBy(f => f.Name);
        }
        #endregion Folders and Projects
        #region SampleAssignmentMode

        public static void NotifyProjectSettings(DirectoryServerClient dsc, int projectId)
        {
            IVxInterviewerField interviewerField = dsc.GetInterviewerField((uint)projectId);
            // The notification goes to the interviewer field's ID when the project has one,
            // otherwise to the project id itself.
            if (interviewerField != null)
            {
                dsc.NotifyProjectSettingsChanged(interviewerField.ID);
            }
            else
            {
                dsc.NotifyProjectSettingsChanged((uint)projectId);
            }
        }

        public static SampleAssignmentModeType GetSampleAssignmentMode(DirectoryServerClient dsc, uint projectId)
        {
            // Any stored value other than "ROLE", including the "GROUP" default, maps to
            // Group (by password).
            SampleAssignmentModeType sampleAssignmentMode = SampleAssignmentModeType.Group;
            string moduleSettingsSampleAssignmentMode = dsc.GetStringItemPageField(projectId, 12000u, "SAMPLEASSIGNMENTMODE", "GROUP");

            // The comparison is exact and case-sensitive, so a stored "role" still yields Group.
            if (moduleSettingsSampleAssignmentMode == "ROLE")
            {
                sampleAssignmentMode = SampleAssignmentModeType.Role;
            }
            return sampleAssignmentMode;
        }
        #endregion //SampleAssignmentMode
        #region DataTable Columns mapping

        public static string GetColumnsSelect(string[] originalColumnlist, string code, string label)
        {
            //restructure data

            StringBuilder sb = new StringBuilder();
            // Emits one "[source] as [alias]" piece per mapping entry, separated by commas, for
            // example "[NameCol] as [Label],[ID] as [ID1]".
            foreach (KeyValuePair<string, string> val in GetColumnsMaping(originalColumnlist, code, label))
            {
                if (sb.Length != 0)
                {
                    sb.Append(",");
                }
                sb.AppendFormat("[{0}] as [{1}]", val.Key, val.Value);
            }


            return sb.ToString();
        }

        public static Dictionary<string, string> GetColumnsMaping(string[] originalColumnlist, string code, string label)
        {
            //restructure data
            Dictionary<string, string> columnsMaping = new Dictionary<string, string>();
            string column;
            List<string> distinctColumns = new List<string>(originalColumnlist.ToList());
            // IndexOf returns -1 when code or label is not in the list, and the indexer then
            // throws ArgumentOutOfRangeException. If code equals label, the second Add throws on
            // the duplicate key.
            columnsMaping.Add(distinctColumns[distinctColumns.IndexOf(code)], "Code");
            columnsMaping.Add(distinctColumns[distinctColumns.IndexOf(label)], "Label");

            //remove code and label columns
            distinctColumns.Remove(code);
            // Remove drops only the first occurrence, so a column name that appears twice ends up
            // added twice, and that second Add throws.
            distinctColumns.Remove(label);
            foreach (string col in distinctColumns)
            {

                column = col;
                int n = 1;
                // Columns named id or rownum, in any case, never keep their own name and start at
                // suffix 1, so ID becomes ID1.
                if (col.ToLower() == "id" || col.ToLower() == "rownum")
                {
                    column = col + n;
                    n++;
                }

                // Suffixes keep aliases unique. A data column literally called Label clashes with
                // the label alias and becomes Label1, or Label2 if that is taken too. The check is
                // case-sensitive, so "label" does not clash.
                while (columnsMaping.ContainsValue(column))
                {
                    column = col + n;
                    n++;
                }
                columnsMaping.Add(col, column);


            }
            return columnsMaping;
        }
        #endregion // DataTable Columns mapping

        /// <summary>
        /// Time of the last batch refresh. DateTime.MinValue makes the first batch after start-up
        /// count as more than five minutes late, so that batch also runs the cleanup and CAPI feed.
        /// </summary>
        private static DateTime refreshItemsStatisticsLastRun = DateTime.MinValue;

        /// <summary>
        /// Holds a key per item id refreshed within the last ProjectStatisticsRefreshRate minutes.
        /// A missing key means a refresh is due.
        /// </summary>
        readonly static MemoryCache modulesStatisticUpdateCache = new MemoryCache("modulesStatisticUpdateCache");

        private static bool ItemStatisticsNeedsUpdate(int moduleId)
        {
            return modulesStatisticUpdateCache.Get(moduleId.ToString()) == null;
        }

        public static int ProjectStatisticsRefreshRate
        {
            get
            {
                // This is the number of minutes an item stays marked as refreshed, 2 when the
                // setting is absent.
                return ((Torrira.Service.IConfiguration)ConfigService.Instance).GetInt("ProjectStatisticsRefreshRate", 2);
            }
        }

        private static void SetItemLastStatisticsUpdate(int moduleId)
        {
            CacheItemPolicy cp = new CacheItemPolicy
            {
                SlidingExpiration = System.Web.Caching.Cache.NoSlidingExpiration,
                AbsoluteExpiration = DateTimeOffset.UtcNow.AddMinutes(ProjectStatisticsRefreshRate)
            };
            // The expiry is absolute only, and AddOrGetExisting keeps an existing entry as is, so
            // marking again inside the window does not extend it.
            modulesStatisticUpdateCache.AddOrGetExisting(moduleId.ToString(), moduleId, cp);
        }

        public static void RefreshProjectsStatistics(IEnumerable<int> projects)
        {
            RefreshItemsStatistics(projects, true);
        }

        public static void RefreshModulesStatistics(IEnumerable<int> modules)
        {
            RefreshItemsStatistics(modules, false);
        }

        private static void RefreshItemsStatistics(IEnumerable<int> ids, bool itemsAreProjects)
        {
            // The default ASP.NET synchronization context that is available on the request thread is lost across await calls, 
            // so "await" will no wait for our code to finish and just return after we create the background task.
            // This is safe as long as we don't use any resource that need to be disposed when we exit this block of code.
            System.Threading.Tasks.Task.Run(() =>
            {
                // The gap is measured against the previous batch and then overwritten at once. For
                // example, batches at 10:00 and 10:03 give 3 minutes, so the second one skips the
                // cleanup and the CAPI feed.
                double minutesSinceTheLastRun = (DateTime.UtcNow - refreshItemsStatisticsLastRun).TotalMinutes;

                refreshItemsStatisticsLastRun = DateTime.UtcNow;

                var calculator = new CalculateProject();
                var sessions = new SessionsDefinition();

                try
                {
                    // A null client turns off both the agent message cleanup and the CAPI
                    // interviewer feed for this run.
                    DirectoryServerClient dsc = minutesSinceTheLastRun >= 5 ? DirectoryServerService.Instance.GetSystemDirectoryServer() : null;

                    if (dsc != null)
                    {
                        CleanUpAgentMessages(dsc.SqlConnectionString);
                    }

                    // Items run concurrently and share one calculator and one sessions object. The
                    // mark is set before Start, so a failing item is logged and still not retried
                    // until its cache entry expires.
                    Parallel.ForEach(ids, id =>
                    {
                        try
                        {
                            if (ItemStatisticsNeedsUpdate(id))
                            {
                                SetItemLastStatisticsUpdate(id);
                                calculator.Start(id, sessions, false, itemsAreProjects);
                            }
                        }
                        catch (Exception ex)
                        {
                            Torrira.Common.Logging.VxLogger.Instance.LogError(string.Format("Unable to refresh statitics for item id {0}", id), ex);
                        }
                    });

                    if (((Torrira.Service.IConfiguration)ConfigService.Instance).GetBoolean("CAPIEnabled", false) && dsc != null)
                    {
                        calculator.FeedCAPIInterviewers(dsc.CreateSystemDbClient());
                    }
                }
                catch (Exception ex)
                {
                    Torrira.Common.Logging.VxLogger.Instance.LogError(ex);
                }
            });
        }

        public static void RefreshModuleStatistics(int moduleId)
        {
            RefreshItemStatistics(moduleId, false);
        }

        public static void RefreshProjectStatistics(int moduleId)
        {
            RefreshItemStatistics(moduleId, true);
        }

        private static void RefreshItemStatistics(int itemId, bool itemIsProject)
        {
            // Unlike the batch refresh, this runs synchronously on the caller's thread and ignores
            // the cache check. It still marks the item, so background batches skip it for the
            // refresh rate.
            Torrira.Common.Logging.VxLogger.Instance.LogMessage("Refreshing statistics for item id {0}", itemId);
            try
            {
                SetItemLastStatisticsUpdate(itemId);
                var calculator = new CalculateProject();
                calculator.Start(itemId, new SessionsDefinition(), true, itemIsProject);
            }
            catch (Exception ex)
            {
                Torrira.Common.Logging.VxLogger.Instance.LogError(string.Format("Unable to refresh statistics for item id {0}", itemId), ex);
            }
        }

        public static void DeleteProjectStatistics(int projectId)
        {
            var calculator = new CalculateProject();
            Torrira.Common.Logging.VxLogger.Instance.LogMessage("Deleting statistics for project id {0}", projectId);
            try
            {
                var dsc = DirectoryServerService.Instance.GetSystemDirectoryServer();

                // Each module's statistics are removed before the project's own. Any exception
                // stops the remaining removals and is only logged.
                var modules = ModulesHelper.GetProjectModules(dsc, projectId);
                for (int i = 0; i < modules.RowCount(); i++)
                {
                    uint moduleId = modules.GetRowUIntValue(i, "ID");
                    Torrira.Common.Logging.VxLogger.Instance.LogMessage("Deleting statistics for module id {0}", moduleId);
                    calculator.Remove((int)moduleId);
                }
                calculator.Remove(projectId);
            }
            catch (Exception ex)
            {
                Torrira.Common.Logging.VxLogger.Instance.LogError(string.Format("Unable to delete statistics for project id {0}", projectId), ex);
            }
        }

        public static void DeleteModuleStatistics(int moduleId)
        {
            var calculator = new CalculateProject();
            Torrira.Common.Logging.VxLogger.Instance.LogMessage("Deleting statistics for module id {0}", moduleId);
            try
            {
                calculator.Remove(moduleId);
            }
            catch (Exception ex)
            {
                Torrira.Common.Logging.VxLogger.Instance.LogError(string.Format("Unable to delete statistics for module id {0}", moduleId), ex);
            }
        }

        private static void CleanUpAgentMessages(string connectionString)
        {
            try
            {
                var dbClient = new VxDbClient(VxDbType.Sql, connectionString);
                if (dbClient != null)
                {
                    // AgentMessagingTTL is in hours, default 24. For example, at 12:00 UTC with
                    // 24, messages sent before 12:00 UTC the previous day are deleted.
                    var ttl = ((Torrira.Service.IConfiguration)ConfigService.Instance).GetInt("AgentMessagingTTL", 24);
                    var datetimeLimit = DateTime.UtcNow - new TimeSpan(ttl, 0, 0);

                    var sql = $"DELETE FROM [AgentMessage] WHERE [DateSent] < @dateLimit";
                    var param = new VxDbParameter[] {
                        new VxDbParameter(VxDbType.Sql, "@dateLimit", datetimeLimit)
                    };
                    dbClient.ExecuteNonQuery(sql, param);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed so the statistics refresh carries on.
                Torrira.Common.Logging.VxLogger.Instance.LogError("CleanUpAgentMessages Exception", ex);
            }
        }

        public static HttpStatusCode GetStatusCodeForDirectoryServerError(uint errorCode)
        {
            // Codes not listed fall back to 400 Bad Request. For example, 12 gives 409 Conflict
            // and 7 gives 400.
            HttpStatusCode res = HttpStatusCode.BadRequest;
            switch (errorCode)
            {
                case 2:
                case 4:
                    res = HttpStatusCode.Forbidden;
                    break;
                case 8:
                case 12:
                case 14:
                    res = HttpStatusCode.Conflict;
                    break;
                case 1001:
                case 1002:
                case 1003:
                    res = HttpStatusCode.NotFound;
                    break;
                case 30:
                    res = HttpStatusCode.PreconditionFailed;
                    break;
            }
            return res;
        }

        public static IEnumerable<UserAliasMap> GetUsersAlias()
        {
            //Get all aliases from db
            var dbClient = Torrira.USM.Business.DataAccess.CreateDbClient();
            string query =
              "SELECT * from tblAlias";

            DataSet ds = dbClient.ExecuteQuery(query);
            if (ds != null && ds.Tables.Count > 0)
            {
                // Select is lazy, so rows are converted only when the caller enumerates. A null or
                // non-int k_id or Alias_Id then throws InvalidCastException.
                return ds.Tables[0].AsEnumerable().Select(row => new UserAliasMap
                {
                    AliasId = (int)row["k_id"],
                    UserId = (int)row["Alias_Id"]
                });
            }
            else
            {
                // When the query returns no table, the result is an empty sequence, not null.
                return new List<UserAliasMap>().AsEnumerable();
            }
        }
    }

    /// <summary>
    /// Supplies the integration service proxies with the current web user's name, taken from the
    /// identity of the HTTP request.
    /// </summary>
    public class WebEvsanoServiceInfoProvider : Torrira.Service.IntegrationService.Proxies.IEvsanoServiceInfoProvider
    {
        public string GetUserName()
        {
            IVxUser sessionUser = CurrentIdentity.DirectoryServerClient.GetSessionUser();
            // Trusted users are identified by UserName and all others by EmailAddress.
            return sessionUser.Trusted > 0 ? sessionUser.UserName : sessionUser.EmailAddress;
        }

        public virtual global::Evsano.Framework.Security.AuthenticatedIdentity CurrentIdentity
        {
            get
            {
                // This only works inside an HTTP request. Any identity that is not an
                // AuthenticatedIdentity ends the request with 401 Unauthorized.
                var id = System.Web.HttpContext.Current.User.Identity as global::Evsano.Framework.Security.AuthenticatedIdentity;
                if (id == null)
                    throw new System.Web.Http.HttpResponseException(System.Net.HttpStatusCode.Unauthorized);
                return id;
            }
        }
    }
}
