/*
 * A static facade that every reporting page and object goes through. It gives access to the
 * session identity (user, context, ids, languages) through the default session information
 * provider, and it answers security questions through one lazily built RoleSecurity. Permission
 * answers and security hierarchy strings are memoized in per-user, per-context caches held in
 * MemoryCache.Default. The main permission path is HasPermission, which calls CurrentPermissions
 * and, on a miss, calls GetHierarchy (backed by CurrentHierarchies) and then RoleSecurity; each of
 * these steps adds its elapsed time to a shared, lock-guarded performance dictionary. The class
 * also caches the report-group and project-database lists, filters DataSets down to what the user
 * may read, wraps directory server login and logout, and holds one shared instance of each object
 * collection for the whole process.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Concurrent;

using System.Web;
using System.Web.SessionState;

using System.Runtime.Caching; // requires .NET 4.0+

using Torrira.Common.DataAccessLayer;
using NLog;
using Torrira.UnifiedSecurity.Client;
using Torrira.Service;

namespace Torrira.Data.Reporting
{
    /// <summary>
    /// Responsible for managing Torrira Reports.
    /// </summary>
    /// 
    public class Manager
    {

        #region Constructor & methods

        /// <summary>
        /// The body is empty, so calling this performs no setup of its own.
        /// </summary>
        public static void Initialize()
        {
        }

        /// <summary>
        /// Returns every row of the USM_Context table, sorted by ContextName, as the first table of
        /// the query result.
        /// </summary>
        public static DataTable GetSecurityContexts()
        {
            string sql = "SELECT * FROM [USM_Context] ORDER BY [ContextName]";
            return DbConnection.CreateUsmDbClient().ExecuteQuery(sql).Tables[0];
        }

        /// <summary>
        /// Built on first access from the UsmDB setting, which is passed through
        /// ReturnDecryptedConnectionString, and then kept in a static field for the life of the
        /// process. A later change to UsmDB is therefore not picked up.
        /// </summary>
        public static RoleSecurity RoleSecurity
        {
            get
            {
                if (roleSecurity == null)
                {
                    roleSecurity = new RoleSecurity(ReturnDecryptedConnectionString(ReportingConfigServices.ConfigService.GetString("UsmDB")));
                }

                return roleSecurity;
            }
        }

        /// <summary>
        /// A process-wide switch that defaults to true. When it is false, IsAdministrator returns
        /// true for everyone, so ApplyVisibleSecurity and HasPermissionOnFeature stop filtering.
        /// HasPermission never reads this flag, so direct permission checks are not affected by it.
        /// </summary>
        public static bool EnableSecurity
        {
            get 
            { 
                return securityEnabled; 
            }
            set 
            { 
                securityEnabled = value; 
            }
        }

        /// <summary>
        /// Checks whether or not the current user has adminstrator role over his current context
        /// </summary>
        /// <returns></returns>
        public static bool IsAdministrator()
        {
            // Resolves the user and context from the session before delegating to the two-argument
            // overload.
            return IsAdministrator(CurrentUser, CurrentContext);
        }

        /// <summary>
        /// When the security cache is off, each call asks RoleSecurity directly. When it is on, the
        /// answer is memoized in CurrentPermissions, which is always the cache for the session's
        /// current user and context, not for the _user and _context arguments.
        /// </summary>
        public static bool IsAdministrator(string _user, string _context)
        {
            if (securityEnabled)
            {
                PermissionCache permissionCache = CurrentPermissions;

                if (permissionCache == null)
                {
                    return RoleSecurity.IsAdministrator(_context, "command center", _user);
                }
                else
                {
                    // The admin flag is stored with an empty type and key and the pseudo-action
                    // "ADMINISTRATOR". This is enough because the whole cache instance already
                    // belongs to a single user and context. Contains returns the internal key, or
                    // null when nothing is stored yet.
                    string cacheKey = permissionCache.Contains("", "", "ADMINISTRATOR");
                    if (cacheKey == null)
                    {
                        bool permission = RoleSecurity.IsAdministrator(_context, "command center", _user);
                        permissionCache.Add("", "", "ADMINISTRATOR", permission);
                        return permission;
                    }
                    else
                    {
                        // A cached answer of false is returned as false here; only a null key from
                        // Contains causes a fresh lookup.
                        return permissionCache.Get(cacheKey);
                    }
                }
            }
            else
            {
                // With security disabled, every user is treated as an administrator.
                return true;
            }
        }

        /// <summary>
        /// Checks whether or not the site is in VICPortal mode or not
        /// </summary>
        public static bool IsVICPortalMode
        {
            get
            {
                // Each read goes to the provider singleton, so the value can differ between calls
                // if the provider changes it.
                return DefaultSessionInformationProvider.GetInstance().VICPortalMode;
            }
        }

        /// <summary>
        /// Returns the Security Hierarchy Cache for the current user & context. It would always return null if the config key 
        /// SecurityCachingEnabled is set to false. 
        /// </summary>
        public static HierarchyCache CurrentHierarchies
        {
            get
            {
                // Returning null here is the signal GetHierarchy uses to fall back to building the
                // hierarchy on every call.
                if (!ReportingConfigServices.ConfigService.GetBoolean("SecurityCachingEnabled", true))
                {
                    return null;
                }

                // The key is built the same way RemoveUserCache builds it. For example, user
                // "User1" in context "CtxA" gives "securityhierarchycache_user1_ctxa".
                string cacheKey = GetCurrentCacheKey("SecurityHierarchyCache", CurrentUser, CurrentContext);
                HierarchyCache hierarchyCache = MemoryCache.Default[cacheKey] as HierarchyCache;

                if (hierarchyCache == null)
                {
                    hierarchyCache = new HierarchyCache();

                    int cachingTime = ReportingConfigServices.ConfigService.GetInt("SecurityCachingMaxSeconds", 300);
                    // The sliding expiration is SecurityCachingMaxSeconds, 300 by default, and
                    // each read of the entry restarts the countdown. A user who stays active keeps
                    // the same cache until RemoveUserCache is called.
                    MemoryCache.Default.AddOrGetExisting(cacheKey, hierarchyCache, new CacheItemPolicy() { SlidingExpiration = new TimeSpan(0, 0, cachingTime) }, null);
                }

                return hierarchyCache;
            }
        }

        /// <summary>
        /// Returns the Security Permissons Cache for the current user & context. It would always return null if the config key 
        /// SecurityCachingEnabled is set to false. 
        /// </summary>
        public static PermissionCache CurrentPermissions
        {
            get
            {
                // Returning null here is the signal HasPermission and IsAdministrator use to call
                // RoleSecurity directly every time.
                if (!ReportingConfigServices.ConfigService.GetBoolean("SecurityCachingEnabled", true))
                {
                    return null;
                }

                // The prefix differs from the hierarchy cache's prefix, so the two caches for one
                // user and context never collide in MemoryCache.Default.
                string cacheKey = GetCurrentCacheKey("SecurityPermissionCache", CurrentUser, CurrentContext);
                PermissionCache permissionCache = MemoryCache.Default[cacheKey] as PermissionCache;

                if (permissionCache == null)
                {
                    permissionCache = new PermissionCache();

                    int cachingTime = ReportingConfigServices.ConfigService.GetInt("SecurityCachingMaxSeconds", 300);
                    // The same sliding lifetime as the hierarchy cache: an unused permission cache
                    // is dropped after SecurityCachingMaxSeconds, and the next check starts from
                    // an empty cache.
                    MemoryCache.Default.AddOrGetExisting(cacheKey, permissionCache, new CacheItemPolicy() { SlidingExpiration = new TimeSpan(0, 0, cachingTime) }, null);
                }

                return permissionCache;
            }
        }

        /// <summary>
        /// The whole key is lowercased, so "User1"/"CtxA" and "user1"/"ctxa" share one entry.
        /// Anything that builds these keys must use this method so the formats match.
        /// </summary>
        private static string GetCurrentCacheKey(string cache, string userName, string context)
        {
            return string.Format("{0}_{1}_{2}", cache, userName, context).ToLower();
        }

        /// <summary>
        /// Clears the Security Hierarchy and Security Permisions Cache for a given user and context
        /// The 2 security caches are maintained with a key with a combination of the user name, context and the type of cache (SecurityHierarchyCache/SecurityPermissionCache)
        /// This will remove the cache object from .Net's MemoryCache
        /// </summary>
        /// <param name="username"></param>
        /// <param name="context"></param>
        public static void RemoveUserCache(string username, string context)
        {
            // Because the keys are lowercased, the casing the caller uses for username and context
            // does not matter.
            string permissionCacheKey = GetCurrentCacheKey("SecurityPermissionCache", username, context);
            string hierarchyCacheKey = GetCurrentCacheKey("SecurityHierarchyCache", username, context);

            System.Runtime.Caching.ObjectCache memoryCache = MemoryCache.Default;

            // we remove the permission cache and the hierarchy cache for that (user,context couple)
            memoryCache.Remove(permissionCacheKey);
            // Removing a key that is not present does nothing. After this call, the next
            // permission or hierarchy check for that user and context builds a new, empty cache.
            memoryCache.Remove(hierarchyCacheKey);
        }

        /// <summary>
        /// this function clean rows with an invalid parentId
        /// This is likely a rights issue, on create with user rights
        /// if a user don't have create right on a ReportGroup but can have on a child,
        /// you get a report child with a parentid who won't be visible in UI
        /// </summary>
        /// <param name="_ds"></param>
        internal static void CleanRowsWithInvalidParentId(DataSet _ds)
        {
            // Removal is deferred to a second loop because removing rows from a DataTable while
            // enumerating its Rows throws. Example: group B has OwnerGroupId X, which is not in
            // the table, and group C is owned by B. B is collected, the recursion then collects C,
            // and both rows are removed.
            List<DataRow> _invalidRowsNoParent = new List<DataRow>();

            foreach (DataRow _row in _ds.Tables[0].Rows)
            {
                // An empty OwnerGroupId marks a top-level row, which is never treated as orphaned.
                // A DBNull value also prints as an empty string, so it counts as top-level too.
                if (!string.IsNullOrEmpty(_row["OwnerGroupId"].ToString()))
                {
                    // Looks for a parent row with a matching ReportGroupId. Only the parent's
                    // presence in this same table counts, not whether it exists in the database.
                    if (_ds.Tables[0].Select(string.Format("ReportGroupId = '{0}'", _row["OwnerGroupId"])).Length == 0)
                    {
                        _invalidRowsNoParent.Add(_row);
                        // Every descendant of the orphan is collected as well, because once its
                        // ancestor is gone none of them would be reachable in the tree.
                        CleanChildrenRowsWithInvalidParentId(_ds, _invalidRowsNoParent, _row["ReportGroupId"].ToString());
                    }
                }
            }

            foreach (DataRow _row in _invalidRowsNoParent)
            {
                _ds.Tables[0].Rows.Remove(_row);
            }

            // Commits the table's pending changes, so the removals are not later reported as
            // changes.
            _ds.Tables[0].AcceptChanges();
        }

        /// <summary>
        /// Recursive depth-first walk. It collects every row whose OwnerGroupId equals the given
        /// ReportGroupId, then that row's own children, and so on down the tree.
        /// </summary>
        private static void CleanChildrenRowsWithInvalidParentId(DataSet _ds, List<DataRow> _invalidRowsNoParent, string _row)
        {
            DataRow[] _rows = _ds.Tables[0].Select(string.Format("OwnerGroupId = '{0}'", _row));

            foreach (DataRow _row2 in _rows)
            {
                _invalidRowsNoParent.Add(_row2);
                CleanChildrenRowsWithInvalidParentId(_ds, _invalidRowsNoParent, _row2["ReportGroupId"].ToString());
            }
        }

        /// <summary>
        /// Checks whether or not current user has Read permission on the objects (reportgroups/reports/dashboards) in data set
        /// </summary>
        /// <param name="_ds"></param>
        /// <param name="_securityObjectType"></param>
        /// <param name="_objectKey"></param>
        internal static void ApplyVisibleSecurity(DataSet _ds, string _securityObjectType, string _objectKey)
        {
            // NOTE : We cannot apply security restrictions to admins !
            // We need to allow admins to view everything
            // If we don't do this here, they will be stopping at this
            // security check when creating a new report.

            ApplyVisibleSecurity(_ds, _securityObjectType,_objectKey,"",false);
        }

        /// <summary>
        /// Non-administrators lose every row they lack READ permission on. The checks run in
        /// parallel because each HasPermission may call RoleSecurity and the directory server.
        /// Failing rows are gathered in a thread-safe BlockingCollection and deleted only after the
        /// loop, because the DataTable must not be modified from several threads at once.
        /// </summary>
        internal static void ApplyVisibleSecurity(DataSet _ds, string _securityObjectType, string _objectKey, string _objectTypeColumn, bool _objectsAreReports)
        {
            if (!IsAdministrator())
            {
                BlockingCollection<DataRow> rowsToDelete = new BlockingCollection<DataRow>();
                bool isVicPortalMode = IsVICPortalMode;
                // Captured on the request thread before the loop starts, so the worker threads can
                // be given the same HttpContext.
                var httpContext = HttpContext.Current;
                Parallel.ForEach(_ds.Tables[0].AsEnumerable(), new Action<DataRow>(row =>
                {
                    // parallel requires referencing http context from static/global variable in http module/application
                    HttpContext.Current = httpContext;

                    string securityObjectType = _securityObjectType;
                    // For reports, the security type comes from each row's own report type, so a
                    // crosstab row is checked as REPORT2_CROSSTAB even when the caller passed
                    // another type. The (string) cast throws if that column holds DBNull.
                    if (_objectsAreReports)
                    {
                        if (string.IsNullOrEmpty(_objectTypeColumn))
                        {
                            // By default, get type name with "ReportType" column
                            securityObjectType = GetReportObjectType((string)row["ReportType"]);
                        }
                        else
                        {
                            // otherwize use the specified column name
                            securityObjectType = GetReportObjectType((string)row[_objectTypeColumn]);
                        }
                    }

                    // This goes through the overload with an empty child type, so the key is
                    // prefixed with "RPT_" before the check. A row passes only with the READ
                    // action.
                    if (!HasPermission(securityObjectType, row[_objectKey].ToString(), SecurityAction.READ))
                    {
                        rowsToDelete.Add(row);
                    }
                }));

                // Sets the captured context back on the request thread after the parallel loop,
                // and then drops the local reference.
                HttpContext.Current = httpContext;
                httpContext = null;

                // Delete only marks each row as Deleted. The AcceptChanges call that follows
                // physically removes the marked rows from the table.
                foreach (DataRow row in rowsToDelete)
                {
                    row.Delete();
                }

                _ds.AcceptChanges();
            }
        }



        /// <summary>
        /// Checks whether or not current user has Read permission on the given object 
        /// </summary>
        /// <param name="_objectTypeName"></param>
        /// <param name="_objectKey"></param>
        /// <returns></returns>
        public static bool HasPermission(string _objectTypeName, string _objectKey, SecurityAction _action)
        {
            // An empty child type means a plain check on the object itself, with no create-child
            // prefix in the hierarchy.
            return HasPermission("", _objectTypeName, _objectKey, _action);
        }

        public static bool HasCreatePermission(string _childToCreateObjectTypeName, string _objectTypeName, string _objectKey)
        {
            // Checks whether the user may create an object of the child type under the given
            // parent. The parent key gets the "RPT_" prefix.
            return HasPermission(_childToCreateObjectTypeName, _objectTypeName, _objectKey, SecurityAction.CREATE);
        }

        public static bool HasCreatePermission(string _childToCreateObjectTypeName, string _objectTypeName, string _objectKey, bool _isTorriraSystemObject)
        {
            // Passing true for _isTorriraSystemObject keeps the key as given, without the "RPT_"
            // prefix.
            return HasPermission(_childToCreateObjectTypeName, _objectTypeName, _objectKey, SecurityAction.CREATE, _isTorriraSystemObject);
        }

        public static bool HasPermission(string _childToCreateObjectTypeName, string _objectTypeName, string _objectKey, SecurityAction _action)
        {
            // Defaults to a reporting object, so the key will be prefixed with "RPT_".
            return HasPermission(_childToCreateObjectTypeName, _objectTypeName, _objectKey, _action, false);
        }

        /// <summary> This method dont be accessible outside, we need Manager GetObjectsForPermission to work
        /// Checks whether or not current user has permission on the given object with a certain action
        /// </summary>
        /// <param name="_childToCreateObjectTypeName"></param>
        /// <param name="_objectTypeName"></param>
        /// <param name="_objectKey"></param>
        /// <param name="_action"></param>
        /// <param name="_isTorriraSystemObject"></param>
        /// <returns></returns>
        private static bool HasPermission(string _childToCreateObjectTypeName, string _objectTypeName, string _objectKey, SecurityAction _action, bool _isTorriraSystemObject)
        {
            // In portal mode every action is allowed. This return happens before the timer starts,
            // so nothing is logged to the performance counters.
            if (IsVICPortalMode)
            {
                return true;
            }
            DateTime start = DateTime.UtcNow;

            try
            {
                // The enum name becomes the action string, so READ sends "READ" and Read sends
                // "Read". VISIBLE is the only value that is replaced, by "$UNLOCK".
                string action = _action.ToString();
                if (_action == SecurityAction.VISIBLE)
                {
                    action = "$UNLOCK";
                }

                string objectTypeName = _objectTypeName;

                string objectHierarchy = "";
                // For a create-child check, the hierarchy starts with the child type and the
                // checked type becomes the child type. Example: child "Report", parent
                // "ReportGroup", key "7" gives the hierarchy "Report,," followed by the hierarchy
                // of ReportGroup RPT_7, checked against type "Report".
                if (_childToCreateObjectTypeName != "")
                {
                    objectHierarchy = _childToCreateObjectTypeName + ",," ;
                    objectTypeName = _childToCreateObjectTypeName;
                }

                // The prefix is applied before both the hierarchy lookup and the cache key, so "7"
                // is handled everywhere as "RPT_7".
                if (!_isTorriraSystemObject)
                {
                    _objectKey = "RPT_" + _objectKey;
                }

                PermissionCache permissionCache = CurrentPermissions;

                if (permissionCache == null)
                {
                    // With no cache, the hierarchy and the permission are both fetched on every
                    // call.
                    objectHierarchy += GetHierarchy(_objectTypeName, _objectKey);

                    return RoleSecurity.HasUserRightOnObject(
                         CurrentContext
                        , "command center"
                        , CurrentUser
                        , action
                        , objectTypeName
                        , objectHierarchy
                    );
                }
                else
                {
                    //We include the _childToCreateObjectTypeName since the _objectKey would be the same for different context (like Survey, filters, etc)
                    //but the security object type is different and we need to include that as well
                    string cacheKey = permissionCache.Contains(_objectTypeName + ":" + _childToCreateObjectTypeName, _objectKey, action);

                    if (cacheKey == null)
                    {
                        // The hierarchy is built only on a cache miss, so a warm permission cache
                        // skips GetHierarchy entirely.
                        objectHierarchy += GetHierarchy(_objectTypeName, _objectKey);

                        bool permission = RoleSecurity.HasUserRightOnObject(
                             CurrentContext
                            , "command center"
                            , CurrentUser
                            , action
                            , objectTypeName
                            , objectHierarchy
                        );

                        // The remote check runs outside the lock, so slow lookups do not block
                        // other threads. Under the lock, the check is repeated so that when two
                        // threads miss at once, only the first to finish stores its answer.
                        lock (permissionCache)
                        {
                            if (permissionCache.Contains(_objectTypeName + ":" + _childToCreateObjectTypeName, _objectKey, action) == null)
                            {
                                permissionCache.Add(_objectTypeName + ":" + _childToCreateObjectTypeName, _objectKey, action, permission);
                            }
                        }

                        return permission;
                    }
                    else
                    {
                        return permissionCache.Get(cacheKey);
                    }
                }
            }
            finally
            {
                // The finally block records the duration even when RoleSecurity throws. Timings
                // are summed per object type name under that name.
                TimeSpan elaspedTime = DateTime.UtcNow - start;
                LogPerformance(_objectTypeName, elaspedTime.Milliseconds);
            }
        }

        /// <summary>
        /// Returns the objects of _objectType on which the session user has the action, within one
        /// study. Unlike HasPermission, this path uses neither permission cache nor context
        /// argument, and it applies no "RPT_" prefix to the study id.
        /// </summary>
        public static DataSet GetObjectsForPermission(SecurityAction _action, string _objectType, int _studyId)
        {
            string action = _action.ToString();
            if (_action == SecurityAction.VISIBLE)
            {
                action = "$UNLOCK";
            }

            ReportLog.Logger.Info(String.Format("Start GetHierarchy"));
            // The study's hierarchy goes through GetHierarchy, so it may come from the hierarchy
            // cache.
            string _hierarchy = GetHierarchy("Study", _studyId.ToString());
            ReportLog.Logger.Info(_hierarchy);

            // The prefix places the request under filter groups. For example, a study hierarchy H
            // becomes "Filter,,FilterGroup,,H".
            _hierarchy = "Filter,,FilterGroup,," + _hierarchy;
            
            return RoleSecurity.GetObjectsForPermission(
                "command center",
                CurrentUser,
                action,
                _objectType,
                _hierarchy
                );
        }

        /// <summary>
        /// Builds a string for security hierarchy for the given object type and object key
        /// This is retrieved from Torrira.Reporting.Hierarchy which consults Torrira Directory Server to build this string
        /// Optimization has been done to cache the HierachyCache object in a MemoryCache per user & context. So if there's a cache object that has the information,
        /// the hierarchy is picked up from there
        /// </summary>
        /// <param name="_objectTypeName"></param>
        /// <param name="_objectKey"></param>
        /// <returns></returns>
        private static string GetHierarchy(string _objectTypeName, string _objectKey)
        {
            // Callers pass an already prefixed key (for example "RPT_7"), so the cache entries
            // keep that form.
            DateTime start = DateTime.UtcNow;

            try
            {
                HierarchyCache hierarchyCache = CurrentHierarchies;

                // Caching is off, so the hierarchy is built on every call.
                if (hierarchyCache == null)
                {
                    return Object.BuildHierarchy(_objectTypeName, _objectKey);
                }

                string cacheKey = hierarchyCache.Contains(_objectTypeName, _objectKey);
                if (cacheKey == null)
                {
                    string hierarchy = Object.BuildHierarchy(_objectTypeName, _objectKey);

                    // The build runs outside the lock. The second Contains under the lock keeps
                    // concurrent misses from adding the same type and key twice.
                    lock (hierarchyCache)
                    {
                        if (hierarchyCache.Contains(_objectTypeName, _objectKey) == null)
                        {
                            hierarchyCache.Add(cacheKey, hierarchy);
                        }
                    }

                    return hierarchy;
                }
                else
                {
                    return hierarchyCache.Get(cacheKey);
                }
            }
            finally
            {     
                TimeSpan elaspedTime = DateTime.UtcNow - start;
                // The "Hierarchy_" prefix keeps these timings separate from the permission timings
                // that HasPermission logs under the bare type name.
                LogPerformance("Hierarchy_" + _objectTypeName, elaspedTime.Milliseconds);
            }
        }

        /// <summary>
        /// Checks whether or not the user can use a given product
        /// </summary>
        /// <param name="_userName"></param>
        /// <returns></returns>
        public static bool CanUserUseProduct(string _userName)
        {
            // The product name passed to RoleSecurity is fixed to "Reporting".
            return RoleSecurity.CanUserUseProduct("Reporting", _userName);
        }

        public static bool GetUser(string _userName, string _userPassword, out ulong _userId, out string _userLanguage, out bool _bKnownUser)
        {
            // Credentials are checked in the session's current context id. The three outputs come
            // straight from RoleSecurity.
            return RoleSecurity.GetUser(_userName, _userPassword, CurrentContextId, out _userId, out _userLanguage, out _bKnownUser);
        }

        /// <summary>
        /// Checks whether or not the current user has permission on a given feature
        /// </summary>
        /// <param name="_feature"></param>
        /// <returns></returns>
        public static bool HasPermissionOnFeature(string _feature)
        {
            // Uses the session's user and context, so the admin shortcut below also reads that
            // session's permission cache.
            return Manager.HasPermissionOnFeature(CurrentUser, CurrentContext, _feature);
        }

        /// <summary>
        /// Administrators get every feature without a lookup. Otherwise the feature name is the
        /// action on object type CCW_FEATURES, and the hierarchy names the context; for context
        /// "CtxA" the hierarchy is "CCW_FEATURES,,CONTEXT,CtxA". Any exception is logged and
        /// treated as no permission.
        /// </summary>
        public static bool HasPermissionOnFeature(string _user, string _context, string _feature)
        {
            try
            {
                if (Manager.IsAdministrator(_user, _context))
                {
                    // We know that Administrator has all permissions
                    return true;
                }

                return RoleSecurity.HasUserRightOnObject(
                        _context, "Command Center", _user
                        , _feature   // Action
                        , "CCW_FEATURES", string.Format("CCW_FEATURES,,CONTEXT,{0}", _context) // ObjectType && Hierarchy
                );
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
                return false;
            }
        }

        /// <summary>
        /// Maps a report type name to its security object type by exact, case-sensitive comparison
        /// with the enum names. Any type not listed, and any unknown string, falls back to
        /// "REPORT2".
        /// </summary>
        public static string GetReportObjectType(string _reportType)
        {
            string _objectType = "REPORT2";

            if (_reportType == Report.ReportTypes.Questionnaire.ToString())
            {
                _objectType = "REPORT2QPRINT";
            }
            else if (_reportType == Report.ReportTypes.CallResult.ToString())
            {
                _objectType = "REPORT2_CALLRESULT";
            }
            else if (_reportType == Report.ReportTypes.CrossTab.ToString())
            {
                _objectType = "REPORT2_CROSSTAB";
            }
            else if (_reportType == Report.ReportTypes.Quotas.ToString())
            {
                _objectType = "REPORT2_QUOTAS";
            }
            else if (_reportType == Report.ReportTypes.Monitoring.ToString())
            {
                _objectType = "REPORT2_MONITORING";
            }
            else if (_reportType == Report.ReportTypes.OpenEnd.ToString())
            {
                _objectType = "REPORT2_OPENEND";
            }
            else if (_reportType == Report.ReportTypes.CapiTracking.ToString())
            {
                _objectType = "REPORT2_CAPITRACKING";
            }
            else if (_reportType == Report.ReportTypes.PauseTime.ToString())
            {
                _objectType = "REPORT2_PAUSETIME";
            }
            else if (_reportType == Report.ReportTypes.CallInbound.ToString())
            {
                _objectType = "REPORT2_CALLINBOUND";
            }

            return _objectType;
        }

        /// <summary>
        /// Adds up performance time of the given method / object
        /// This is used to monitor reports that take time to run on big projects
        /// </summary>
        private static void LogPerformance(String _name, int _time)
        {
            // The dictionary is shared by all threads, so each update takes its lock. The first
            // time for a name creates the entry at 0, and each call adds to the running total.
            lock (performanceLog)
            {
                if (!performanceLog.ContainsKey(_name))
                {
                    performanceLog.Add(_name, 0);
                }

                performanceLog[_name] += _time;
            }
        }

        /// <summary>
        /// Prints cached performance times of the methods whose time was logged with LogPerformance above
        /// </summary>
        /// <param name="clearCumulatedValuedAfterPrint"></param>
        public static void PrintPerformanceLogs(bool clearCumulatedValuedAfterPrint)
        {
            // A copy is taken under the lock so that logging does not hold the lock. When clearing
            // is requested, times added between the copy and the clear are discarded without being
            // printed.
            Dictionary<string, int> currentLog = null;

            lock (performanceLog)
            {
                currentLog = new Dictionary<string, int>(performanceLog);
            }

            foreach (string key in currentLog.Keys)
            {
                ReportLog.Logger.Info(string.Format("{0} cummalted {1} milliseconds", key, currentLog[key]));
            }

            if (clearCumulatedValuedAfterPrint)
            {
                ClearPerformanceLog("*");
            }
        }

        /// <summary>
        /// Gets the cached performance log
        /// </summary>
        /// <param name="_name"></param>
        /// <returns></returns>
        public static int GetPerformanceLog(string _name)
        {
            lock (performanceLog)
            {
                // "*" returns the sum over all names. A name that was never logged returns 0
                // rather than throwing.
                if (_name == "*")
                {
                    int value = 0;

                    foreach (int time in performanceLog.Values)
                    {
                        value += time;
                    }

                    return value;
                }
                else
                {
                    if (!performanceLog.ContainsKey(_name))
                    {
                        return 0;
                    }

                    return performanceLog[_name];
                }
            }
        }

        /// <summary>
        /// Clears the performance log entry of the method whose time was logged with LogPerformance above
        /// </summary>
        /// <param name="_name"></param>
        public static void ClearPerformanceLog(string _name)
        {
            lock (performanceLog)
            {
                // "*" empties the whole log; an unknown name is ignored.
                if (_name == "*")
                {
                    performanceLog.Clear();
                }
                else
                {
                    if (performanceLog.ContainsKey(_name))
                    {
                        performanceLog.Remove(_name);
                    }
                }
            }
        }

        #endregion

        #region Session Information Properties

        /// <summary>
        /// Every session-related property below reads through this singleton on each access; none
        /// of the values is stored in Manager.
        /// </summary>
        public static ISessionInformationProvider SessionInformationProvider
        {
            get
            {
                return DefaultSessionInformationProvider.GetInstance();
            }
        }

        public static string CurrentSessionId
        {
            get
            {
                return SessionInformationProvider.SessionId;
            }
        }

        public static string CurrentContext
        {
            get
            {
                return SessionInformationProvider.Context;
            }
            set
            {
                SessionInformationProvider.Context = value;
            }
        }

        public static ulong CurrentContextId
        {
            get
            {
                return SessionInformationProvider.ContextId;
            }
            set
            {
                SessionInformationProvider.ContextId = value;
            }
        }

        public static ulong CurrentCCReports2ContainerId
        {
            get
            {
                return SessionInformationProvider.CCReports2ContainerId;
            }
            set
            {
                SessionInformationProvider.CCReports2ContainerId = value;
            }
        }

        public static string CurrentUser
        {
            get 
            {
                return SessionInformationProvider.User;
            }
            set
            {
                SessionInformationProvider.User = value;
            }
        }

        public static ulong CurrentUserId
        {
            get 
            {
                return SessionInformationProvider.UserId;
            }
            set
            {
                SessionInformationProvider.UserId = value;
            }
        }

        public static string CurrentDataLanguage
        {
            get
            {
                return SessionInformationProvider.DataLanguage;
            }
        }

        public static string CurrentApplicationLanguage
        {
            get
            {
                return SessionInformationProvider.ApplicationLanguage;
            }
        }

        /// <summary>
        /// Unlike the other Current* properties, this value is a static field defaulting to 1. It
        /// is shared by every session in the process rather than held per session.
        /// </summary>
        public static int CurrentLanguageId
        {
            get
            {
                return currentLanguageId;
            }
            set
            {
                currentLanguageId = value;
            }
        }


        /// <summary>
        /// Checks whether a given DW has a given upgrade number
        /// If this method fails, it returns false.
        /// </summary>
        /// <param name="_studyDWName"></param>
        /// <param name="_upgradeNumber"></param>
        /// <returns></returns>
        public static bool StudyDWHasUpgrade(string _studyDWName, int _upgradeNumber)
        {
            // Returns true only when the procedure returns at least one row and the first row's
            // HasUpgrade is nonzero. Any failure, including a connection error or a non-int
            // column, is logged and reported as false.
            try
            {
                DataSet _hasUpgradeDataSet = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_StudyDWHasUpgrade", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@nvcDWName", _studyDWName), new VxDbParameter(VxDbType.Sql, "@iUpgradeNumber", _upgradeNumber)});
                return _hasUpgradeDataSet.Tables[0].Rows.Count > 0 && (int)_hasUpgradeDataSet.Tables[0].Rows[0]["HasUpgrade"] != 0;
            }
            catch (Exception e)
            {
                ReportLog.Logger.ErrorException(e.Message, e);
                return false;
            }
        }

        #endregion

        #region "ObjectCache"

        #region "ReportGroup"

        /// <summary>
        /// The same MemoryCache.Default instance that holds the security caches and the project
        /// database lists; entries are told apart only by their keys.
        /// </summary>
        private static System.Runtime.Caching.ObjectCache cachedReportGroups = MemoryCache.Default;
        private static object cachedReportGroupsLock = new object();

        /// <summary>
        /// Get cached ReportGroups list, fresh from db if not cached
        /// </summary>
        /// <remarks>
        /// For getting an up to date ReportGroups list, 
        /// call ClearCachedReportGroups() first.
        /// </remarks>
        public static DataTable GetReportGroups()
        {
            DataTable _reportGroups = null;
            // Checking and loading happen under one lock, so only one caller reloads an expired
            // list. The DataTable returned is the cached instance itself, so changes a caller
            // makes to it are seen by everyone until the entry expires.
            lock (cachedReportGroupsLock)
            {
                if (cachedReportGroups == null || cachedReportGroups["ReportGroups"] == null)
                {
                    SetReportGroups();
                }
                _reportGroups = (DataTable)cachedReportGroups["ReportGroups"];
            }
            return _reportGroups;
        }

        private static void SetReportGroups()
        {
            // MemoryCacheTimeOutInSeconds is parsed as a double, so "2.5" gives a 2.5-second
            // sliding lifetime; a value that cannot be parsed falls back to 15.
            double lifeInSeconds = 0;
            if (!double.TryParse(ReportingConfigServices.ConfigService.GetString("MemoryCacheTimeOutInSeconds", "15"), out lifeInSeconds))
            {
                lifeInSeconds = 15;
            }

            CacheItemPolicy _cachePolicy = new CacheItemPolicy();
            _cachePolicy.SlidingExpiration = TimeSpan.FromSeconds(lifeInSeconds);
            // MemoryCache.Add does not overwrite an existing key. This is why the caller first
            // confirms the entry is missing.
            cachedReportGroups.Add("ReportGroups", Object.GetReportGroups(), _cachePolicy);
        }


        /// <summary>
        /// Takes the same lock as GetReportGroups, so a reload cannot interleave with the removal.
        /// The next GetReportGroups reads from the database again.
        /// </summary>
        public static void ClearCachedReportGroups()
        {
            lock (cachedReportGroupsLock)
            {
                cachedReportGroups.Remove("ReportGroups");
            }
        }

        #endregion

        /// <summary>
        /// This and the following collection properties return static instances created once when
        /// the type is initialized. They are shared by all sessions and are the same objects
        /// GetCollection and FlushAllCollectionsCaching work on.
        /// </summary>
        public static ReportCollection Reports
        {
            get
            {
                return reportCollection;
            }
        }

        public static ReportGroupCollection ReportGroups
        {
            get
            {
                return reportGroupCollection;
            }
        }

        public static ObjectGroupCollection ObjectGroups
        {
            get
            {
                return objectGroupCollection;
            }
        }

        public static ObjectTypeCollection ObjectTypes
        {
            get
            {
                return objectTypeCollection;
            }
        }

        public static ReportLayoutCollection ReportLayouts
        {
            get
            {
                return reportLayoutCollection;
            }
        }

        public static ReportObjectCollection ReportObjects
        {
            get
            {
                return reportObjectCollection;
            }
        }

        public static StatisticCollection Statistics
        {
            get
            {
                return statisticCollection;
            }
        }

        public static InterviewerCollection Interviewers
        {
            get
            {
                return interviewerCollection;
            }
        }

        public static QuestionnaireCollection Questionnaires
        {
            get
            {
                return questionnaireCollection;
            }
        }

        public static ProjectCollection Projects
        {
            get
            {
                return projectCollection;
            }
        }

        public static QuestionnaireGroupCollection ProjectGroups
        {
            get
            {
                return projectGroupCollection;
            }
        }

        public static UserCollection Users
        {
            get
            {
                return userCollection;
            }
        }

        public static UserSessionCollection UserSessions
        {
            get
            {
                return userSessionCollection;
            }
        }

        public static ExportTypeCollection ExportTypes
        {
            get
            {
                return exportTypeCollection;
            }
        }
        
        public static QPrintOptionCollection QPrintOptions
        {
            get
            {
                return qPrintOptionCollection;
            }
        }

        public static DnisCollection Dnis
        {
            get
            {
                return dnisCollection;
            }
        }

        #endregion

        #region ApplicationSetting

        /// <summary>
        /// An upsert done as a SELECT followed by an UPDATE or an INSERT. New keys are inserted
        /// with Active set to 1. Existing rows keep their Active value and only have their Value
        /// changed.
        /// </summary>
        public static void UpdateApplicationSetting(string _key, string _value)
        {
            VxDbClient reportingClient = DbConnection.CreateReportingDbClient();
            // Values are embedded in SQL literals, so single quotes are doubled first; for example
            // "it's" becomes "it''s". The log lines below print the raw, unescaped text.
            string key = EscapeSqlLiteral(_key);
            string value = EscapeSqlLiteral(_value);
            string sql = string.Format("SELECT * FROM ApplicationSetting WHERE [Key]='{0}'", key);

            // if key exist, update it
            if (reportingClient.ExecuteQuery(sql).Tables[0].Rows.Count > 0)
            {
                ReportLog.Logger.Info(string.Format("Updating Key {0} With Value {1}", _key, _value));
                sql = string.Format("UPDATE ApplicationSetting SET [Value]='{1}' WHERE [Key]='{0}'", key, value);
                reportingClient.ExecuteNonQuery(sql);
            }
            // otherwize insert it
            else
            {
                ReportLog.Logger.Info(string.Format("Inserting Key {0} With Value {1}", _key, _value));
                sql = string.Format("INSERT INTO ApplicationSetting ([Key], [Value], [Active]) VALUES ('{0}', '{1}', 1)", key, value);
                reportingClient.ExecuteNonQuery(sql);
            }
        }

        private static string EscapeSqlLiteral(string _text)
        {
            // Null becomes an empty literal.
            return (_text ?? "").Replace("'", "''");
        }

        #endregion

        #region "Database Utilities"

        /// <summary>
        /// Any exception from the connection test, not only a connection failure, is reported as
        /// false.
        /// </summary>
        public static bool IsDataAccessible
        {
            get
            {
                try
                {
                    DbConnection.CreateReportingDbClient().TestConnection();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Finds "initial catalog=" case-insensitively and returns the text up to the next ";" or
        /// the end of the string. Example: "Data Source=srv;Initial Catalog=Rpt;..." gives "Rpt".
        /// An empty setting, or spaces around "=", give "".
        /// </summary>
        public static string DatabaseName
        {
            get
            {
                string _cs = ReturnDecryptedConnectionString(ReportingConfigServices.ConfigService.GetString("ReportingDB", ""));
                if (_cs != "")
                {
                    int i = _cs.ToLower().IndexOf("initial catalog=");
                    if (i != -1)
                    {
                        i += "initial catalog=".Length;
                        int j = _cs.ToLower().IndexOf(";", i);
                        if (j == -1)
                        {
                            return _cs.Substring(i);
                        }
                        else
                        {
                            return _cs.Substring(i, j - i);
                        }
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Same parsing as DatabaseName for "data source="; for the example above it returns "srv".
        /// </summary>
        public static string DataSource
        {
            get
            {
                string _cs = ReturnDecryptedConnectionString(ReportingConfigServices.ConfigService.GetString("ReportingDB", ""));
                if (_cs != "")
                {
                    int i = _cs.ToLower().IndexOf("data source=");
                    if (i != -1)
                    {
                        i += "data source=".Length;
                        int j = _cs.ToLower().IndexOf(";", i);
                        if (j == -1)
                        {
                            return _cs.Substring(i);
                        }
                        else
                        {
                            return _cs.Substring(i, j - i);
                        }
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Executes create table script statements on the given temp database. 
        /// </summary>
        public static void CreateTempTable(string _query, string _tempDBName)
        {
            try
            {
                DateTime initialStart = DateTime.Now;
                ReportLog.Logger.Trace("Table creation Started : " + initialStart.ToString());

                // The "use" prefix makes the script run inside the temp database rather than the
                // system database the client connects to.
                _query = "use " + _tempDBName + ";" + _query;

                ReportLog.Logger.Trace("Query : " + _query);

                DbConnection.CreateTorriraSystemDbClient().ExecuteNonQuery(_query);

                TimeSpan ts = DateTime.Now - initialStart;
                ReportLog.Logger.Trace("Table creation duration : " + ts.ToString());
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
                // For SQL errors the full query, including the "use" prefix, is logged as well.
                // The exception is then rethrown with its original stack trace.
                if (ex is System.Data.SqlClient.SqlException)
                {
                    ReportLog.Logger.Error("Error in Query: " + _query);
                }
                throw;
            }
        }

        /// <summary>
        /// Gets project db id for a given interview part data
        /// </summary>
        /// <param name="_moduleID"></param>
        /// <returns></returns>
        public static int GetProjectDBId(int _moduleID)
        {
            // The module's parentId in tblobjects is treated as the project container id; the
            // interviewer project id is then read from that container. No matching row makes the
            // indexing throw.
            DirectoryServer.DirectoryServerClient directoryServer = SystemDirectoryServer;

            int projectCntr = (int)DbConnection.CreateTorriraSystemDbClient().ExecuteQuery("Select parentId from tblobjects where k_id = " + _moduleID).Tables[0].Rows[0][0];
            
            DirectoryServer.ProjectManagement.ProjectContainer project = new DirectoryServer.ProjectManagement.ProjectContainer( directoryServer, (uint) projectCntr);
            return (int)project.InterviewerProjectId;
        }

        public static int GetProjectContainerId(int _projectID)
        {
            // Same lookup as GetProjectDBId, but it returns the parent id itself. It also throws
            // when the id has no row.
            int projectCntr = (int)DbConnection.CreateTorriraSystemDbClient().ExecuteQuery("Select parentId from tblobjects where k_id = " + _projectID).Tables[0].Rows[0][0];

            return projectCntr;
        }

        /// <summary>
        /// Get the list of all project databases
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// This list is cached for MemoryCacheTimeOutInSeconds seconds (15 by default).
        /// </remarks>
        public static DataTable GetProjectDB(VxDbClient _dbClient, string _serverName)
        {
            // Each server's list is cached under its own key, the server name, so several servers
            // can be cached at the same time. Checking and loading run under one lock.
            DataTable _db = null;
            lock (cachedProjectDBLock)
            {
                if (cachedProjectDB == null || cachedProjectDB[_serverName] == null)
                {
                    SetProjectDB(_dbClient, _serverName);
                }
                _db = (DataTable)cachedProjectDB[_serverName];
            }
            return _db;
        }

        /// <summary>
        /// Fill cachedProjectDB with a fresh list of project databases
        /// </summary>
        /// <param name="_serverName"></param>
        private static void SetProjectDB(VxDbClient _dbClient, string _serverName)
        {
            // The lifetime setting is read the same way as in SetReportGroups, with 15 seconds as
            // the fallback.
            double lifeInSeconds = 0;
            if (!double.TryParse(ReportingConfigServices.ConfigService.GetString("MemoryCacheTimeOutInSeconds", "15"), out lifeInSeconds))
            {
                lifeInSeconds = 15;
            }

            CacheItemPolicy _cachePolicy = new CacheItemPolicy();
            _cachePolicy.SlidingExpiration = TimeSpan.FromSeconds(lifeInSeconds);

            // Run the query on current server to list the project databases on that server
            string _sql = "select name as ProjectDB from sys.databases where name like 'Torrira_Project_%'";

            DataSet _dbDs = _dbClient.ExecuteQuery(_sql);
            DataTable _dbDt = null;
            if ((_dbDs != null) && (_dbDs.Tables[0] != null))
            {
                _dbDt = _dbDs.Tables[0];
            }

            cachedProjectDB.Add(_serverName, _dbDt, _cachePolicy);
        }

        /// <summary>
        /// The server name is read from the master client's connection string so that the cached
        /// list matches that server. The name test goes through DataTable.Select, which is
        /// case-insensitive by default. The elapsed time is logged on both the true and the false
        /// path.
        /// </summary>
        public static bool CheckProjectDBExists(int _projectDbId, string _projectDBName)
        {
            DateTime start = DateTime.UtcNow;

            VxDbClient _dbClient = DbConnection.CreateMasterDbClient(_projectDbId);
            System.Data.SqlClient.SqlConnectionStringBuilder _connectionStringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(_dbClient.ConnectionString);
            string _serverName = _connectionStringBuilder.DataSource;

            DataTable _projectDbTables = GetProjectDB(_dbClient, _serverName);

            if ((_projectDbTables == null) || (_projectDbTables.Rows.Count == 0)
                || _projectDbTables.Select("[ProjectDB]='" + _projectDBName + "'").Length == 0)
            {
                ReportLog.Logger.Info(String.Format("Database {0} does not exist", _projectDBName));

                TimeSpan elaspedTime = DateTime.UtcNow - start;
                LogPerformance("CheckProjectDBExists", elaspedTime.Milliseconds);

                return false;
            }

            TimeSpan elaspedTime2 = DateTime.UtcNow - start;
            LogPerformance("CheckProjectDBExists", elaspedTime2.Milliseconds);

            return true;
        }

        #endregion

        #region "Temp Db"

        /// <summary>
        /// Fetch Torrira CallCenter Worker account reports2 folder id
        /// under the specified context 
        /// </summary>
        /// <param name="_contextID"></param>
        /// <returns></returns>
        public static ulong GetCCReports2ContainerId(ulong _contextID)
        {
            // Finds the object named 'Reports2' whose parent page has kind 10025, name 'USMId' and
            // StaticValue equal to the context id. When no row matches, the method returns 0.
            string sSQL = "Select O.k_id from tblobjects O ";
            sSQL += " join tblpages P on  P.k_id = O.ParentId and P.Kind in (10025) ";
            sSQL += "                 and P.Name = 'USMId' and P.StaticValue = " + _contextID.ToString();
            sSQL += " where O.Name = 'Reports2' ";

            DataSet currentObjectDs = DbConnection.CreateTorriraSystemDbClient().ExecuteQuery(sSQL);
            ulong _reports2Id = 0;
            if (currentObjectDs.Tables[0].Rows.Count != 0)
            {
                _reports2Id = Convert.ToUInt64(currentObjectDs.Tables[0].Rows[0][0]);
            }

            return _reports2Id;
        }

        #endregion

        public static int GetQuestionnaireId(int _projectId)
        {
            DateTime startDate = DateTime.Now;
            ReportLog.Logger.Trace("Manager GetQuestionnaireId Started! ");

            // Uses the system client, so the lookup does not depend on the logged-in user's
            // rights.
            DirectoryServer.DirectoryServerClient directoryServer = SystemDirectoryServer;

            uint qId = directoryServer.GetProject((uint)_projectId).Questionnaire().ID;

            ReportLog.Logger.Trace("Manager GetQuestionnaireId duration: " + GetEllapsedTimeString(startDate));

            return (int)qId;
        }

        public static int AddReportSession(int _userId)
        {
            int _sessionId = 0;
            VxDbClient _DbClient = DbConnection.CreateReportingTempDbClient();
            // The procedure fills the output parameter with the new session id, which is read back
            // after the call. The input value 0 only sets the parameter's initial value.
            VxDbParameter PksessionId = new VxDbParameter(VxDbType.Sql, "@SessionId", _sessionId);
            PksessionId.Direction = ParameterDirection.Output;
            _DbClient.ExecuteNonQueryStoredProc("RPT_sp_AddReportingSession",
                new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@UserId", _userId), PksessionId});
            _sessionId = Convert.ToInt32(PksessionId.Value);

            return _sessionId;
        }

        public static string GetTempDBName()
        {
            // When ReportingTempCatalog is not set, the temp catalog name is the reporting
            // database name plus "TempDB"; for example "Rpt" gives "RptTempDB".
            System.Data.SqlClient.SqlConnectionStringBuilder _db = new System.Data.SqlClient.SqlConnectionStringBuilder(ReturnDecryptedConnectionString(ReportingConfigServices.ConfigService.GetString("ReportingDB")));
            string dbName = _db.InitialCatalog;
            return ReportingConfigServices.ConfigService.GetString("ReportingTempCatalog", dbName + "TempDB");
        }

        /// <summary>
        /// Procedure to clean the temp table
        /// </summary>
        public static void CleanTempTables()
        {
            // Failures are logged and swallowed, so a cleanup problem never reaches the caller.
            try
            {

                DateTime initialStart = DateTime.Now;
                ReportLog.Logger.Trace("Temp table cleanup Started : " + initialStart.ToString());

                DbConnection.CreateReportingTempDbClient().ExecuteNonQueryStoredProc("RPT_sp_CleanTempTables", null);

                TimeSpan ts = DateTime.Now - initialStart;
                ReportLog.Logger.Trace("End of Temp table cleanup : " + ts.ToString());
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Error("Error while cleaning temp table. " + ex.Message);
            }
        }

        public static void CleanTempTables(int _reportSessionId)
        {
            try
            {

                DateTime initialStart = DateTime.Now;
                ReportLog.Logger.Trace("Session temp table cleanup Started : " + initialStart.ToString());

                // Cleans only the temp tables of one reporting session; errors are swallowed as in
                // the parameterless overload.
                DbConnection.CreateReportingTempDbClient().ExecuteNonQueryStoredProc("RPT_sp_CleanSessionTempTables", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@SessionId", _reportSessionId)});

                TimeSpan ts = DateTime.Now - initialStart;
                ReportLog.Logger.Trace("End of Session temp table cleanup : " + ts.ToString());
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Error("Error while cleaning temp table. " + ex.Message);
            }
        }

        #region Torrira Directory Server and User Login

        /// <summary>
        /// Directory server client that acts as "system" user, used to run 
        /// directory server queries that would not make sense for a logged in user
        /// i.e. get all interviewers in all project
        /// </summary>
        private static object systemDirectoryServerLock = new object();
        /// <summary>
        /// Fetching the system client is serialized by its own lock, separate from the per-user
        /// client's lock.
        /// </summary>
        public static DirectoryServer.DirectoryServerClient SystemDirectoryServer
        {
            get
            {
                lock (systemDirectoryServerLock)
                {
                    return DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue);
                }
            }
        }

        private static object directoryServerLock = new object();
        /// <summary>
        /// Return a connected directory server client object for the current context/user
        /// Code will throw an exception if no connection was made, there is no reason
        /// why connection should fail when running from the web app.
        /// </summary>
        public static DirectoryServer.DirectoryServerClient DirectoryServerClient
        {
            // In portal mode this returns the system client. Otherwise it uses the session's user,
            // with the context replaced by "system" when the session flag TorriraIsSystemUser is
            // true. It reads Request and Session from HttpContext.Current, so it must run with a
            // live request. A client whose SessionHandle is 0 is logged in again through the
            // session manager before it is returned. The lock serializes these calls across all
            // sessions.
            get
            {
                lock (directoryServerLock)
                {
                    if (!IsVICPortalMode)
                    {
                        string context =  CurrentContext;

                        // GetSessionObject is given false as the default value, so the cast yields
                        // false when the session has no such entry.
                        if ((bool)SessionInformationProvider.GetSessionObject("TorriraIsSystemUser", false))
                        {
                            context = "system";    
                        }

                        string ipAddress = HttpContext.Current.Request.UserHostAddress;

                        ReportLog.Logger.Info("Getting Static DirectoryServerClient. Context: {0}, CurrentUser: {1} from Ip {2}, CurrentSessionId: {3} HttpContext.Current.Session.SessionID: {4}", context, CurrentUser, ipAddress, CurrentSessionId, HttpContext.Current.Session.SessionID);

                        DirectoryServer.DirectoryServerClient directoryServer = DirectoryServerService.Instance.GetDirectoryServer(CurrentUser, context, CurrentSessionId);

                        ReportLog.Logger.Info("inside DirectoryServerClient Get. SessionHandle: {0} UserName: {1} Context: {2} ", directoryServer.SessionHandle, directoryServer.UserName, directoryServer.Context);

                        if (directoryServer.SessionHandle == 0)
                        {
                            directoryServer.LoginSessionManager("Torrira.Web", CurrentSessionId, 0);
                            ReportLog.Logger.Info("inside DirectoryServerClient Reconnect when SessionHandle = 0 NewSessionHandle: {0}, CurrentSessionId: {1} UserName: {2} Context: {3} HttpContext.Current.Session.SessionID: {4}", directoryServer.SessionHandle, CurrentSessionId, directoryServer.UserName, directoryServer.Context, HttpContext.Current.Session.SessionID);
                        }
                        return directoryServer;
                    }
                    return DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue);
                }
            }
        }

        /// <summary>
        /// Verifies directory server login for the passed in UserName/Context/Password
        /// This logs in the user on the directory server, but each database call logs in on its own connection
        /// So when logging, don't get surprised to see N login calls with the user, where N = number of threads running
        /// </summary>
        /// <param name="_userName"></param>
        /// <param name="_password"></param>
        /// <param name="_context"></param>
        /// <returns></returns>
        public static bool IsLoginValid(string _userName, string _password, string _context)
        {
            try
            {
                // A fresh GUID is used as the session id, so the lookup is not tied to any
                // existing browser session.
                DirectoryServer.DirectoryServerClient directoryServer = DirectoryServerService.Instance.GetDirectoryServer(_userName, _context, Guid.NewGuid().ToString());

                if (directoryServer.SessionHandle == 0)
                {
                    directoryServer.UserName = _userName;
                    directoryServer.Password = _password;
                    directoryServer.Context = _context;
                    // Login returns 0 on success; any other code falls through to false. A client
                    // that already has a SessionHandle counts as valid without checking the
                    // password.
                    if (directoryServer.Login() == 0)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            catch (Exception _e)
            {
                ReportLog.Logger.ErrorException("DirectoryServerClient login failed for user " + _userName, _e);
            }

            return false;
        }

        /// <summary>
        /// Passed back flase to the user login page when passed in username and password is wrong
        /// </summary>
        /// <param name="_userName"></param>
        /// <param name="_password"></param>
        /// <param name="_context"></param>
        /// <param name="_sessionId"></param>
        /// <param name="_dsc"></param>
        /// <param name="_loginResult"></param>
        /// <returns></returns>
        public static bool LoginDirectoryServerClient(string _userName, string _password, string _context, string _sessionId, out DirectoryServer.DirectoryServerClient _dsc, out int _loginResult)
        {
            // An existing logged-in client for this session is logged out and fetched again so the
            // login starts clean. With a password, a full Login is done; without one, the session
            // manager login reuses the session id. A result of 0 binds events and returns true;
            // any other result leaves _dsc null and _loginResult holding the code. If an exception
            // is thrown, _loginResult stays -1.
            _loginResult = -1;  // dummy value
            try
            {
                _dsc = DirectoryServerService.Instance.GetDirectoryServer(_userName, _context, _sessionId);
                if (_dsc != null && _dsc.SessionHandle != 0)
                {

                    _dsc.Logout();
                    _dsc = DirectoryServerService.Instance.GetDirectoryServer(_userName, _context, _sessionId);
                }

                if ((_dsc == null || _dsc.SessionHandle == 0) && !string.IsNullOrEmpty(_password))
                {
                    _dsc.UserName = _userName;
                    _dsc.Password = _password;
                    _dsc.Context = _context;
                    _loginResult = _dsc.Login();
                }
                else
                {
                    _loginResult = _dsc.LoginSessionManager("Torrira.Web", _sessionId, 0);
                }

                if (_loginResult == 0)
                {
                    _dsc.BindEvents();
                    return true;
                }
                else
                {
                    _dsc = null;
                }
            }
            catch (Exception _e)
            {
                _dsc = null;
                ReportLog.Logger.ErrorException("DirectoryServerClient login failed for user " + _userName, _e);
            }

            return false;
        }

        public static bool LoginDirectoryServerClientFromTorriraWeb(string _userName, string _context, string _directoryServerSessionGuid, out DirectoryServer.DirectoryServerClient _dsc, out int _loginResult)
        {
            try
            {
                // Like LoginDirectoryServerClient but without a password: the login always goes
                // through the session manager with the given GUID.
                _dsc = DirectoryServerService.Instance.GetDirectoryServer(_userName, _context, _directoryServerSessionGuid);
                if (_dsc != null && _dsc.SessionHandle != 0)
                {

                    _dsc.Logout();
                    _dsc = DirectoryServerService.Instance.GetDirectoryServer(_userName, _context, _directoryServerSessionGuid);
                }

                if (_dsc == null || _dsc.SessionHandle == 0)
                {
                    _dsc.UserName = _userName;
                    _dsc.Context = _context;
                    _loginResult = _dsc.LoginSessionManager("Torrira.Web", _directoryServerSessionGuid, 0);
                    // Both 0 and 30 count as success here. If the refetched client still has a
                    // nonzero SessionHandle, no login is tried and the method returns false with
                    // _loginResult set to -1.
                    if (_loginResult == 0 || _loginResult == 30)
                    {
                        _dsc.BindEvents();
                        return true;
                    }
                    else
                    {
                        _dsc = null;
                    }
                }
            }
            catch (Exception _e)
            {
                _dsc = null;
                ReportLog.Logger.ErrorException("DirectoryServerClient login failed for user " + _userName, _e);
            }

            _loginResult = -1;  // dummy value
            return false;
        }

        /// <summary>
        /// Logs the user out from the COM+ directory server
        /// </summary>
        /// <param name="_userName"></param>
        /// <param name="_context"></param>
        public static void LogoutDirectoryServerClient(string _userName, string _context, string _sessionId)
        {
            try
            {
                // The client is looked up by session id alone. The user name and context are used
                // only in the error message when the logout fails.
                DirectoryServer.DirectoryServerClient dsc = DirectoryServerService.Instance.GetDirectoryServer(_sessionId, true);
                dsc.Logout();
            }
            catch (Exception _e)
            {
                ReportLog.Logger.ErrorException("Could not logout user " + _userName + " in context " + _context + " of Torrira Directory Server.", _e);
            }
        }

        #endregion

        #region ObjectCacheSettings

        private static object objectCachingEnabledLock = new object();
        private static bool? objectCachingEnabled = null;
        /// <summary>
        /// The setting is read once from ObjectCachingEnabled (default true), using a
        /// double-checked lock so only one thread reads the config. A value assigned through the
        /// setter then holds for the whole process.
        /// </summary>
        public static bool ObjectCachingEnabled
        {
            get
            {
                if (!objectCachingEnabled.HasValue)
                {
                    lock (objectCachingEnabledLock)
                    {
                        if (!objectCachingEnabled.HasValue)
                        {
                            objectCachingEnabled = ReportingConfigServices.ConfigService.GetBoolean("ObjectCachingEnabled", true);
                        }
                    }
                }
                return objectCachingEnabled.Value;
            }
            set
            {
                lock (objectCachingEnabledLock)
                {
                    objectCachingEnabled = value;
                }
            }
        }

        #endregion

        #region CollectionManager

        /// <summary>
        /// Names match exactly and are case-sensitive; an unknown name returns null.
        /// "ProjectGroupCollection" returns the QuestionnaireGroupCollection instance that backs
        /// ProjectGroups.
        /// </summary>
        public static Collection GetCollection(string _collectionName)
        {
            switch (_collectionName)
            {
                case "ReportCollection":
                    return reportCollection;
                case "ReportGroupCollection":
                    return reportGroupCollection;
                case "ObjectGroupCollection":
                    return objectGroupCollection;
                case "ObjectTypeCollection":
                    return objectTypeCollection;
                case "ReportLayoutCollection":
                    return reportLayoutCollection;
                case "ReportObjectCollection":
                    return reportObjectCollection;
                case "StatisticCollection":
                    return statisticCollection;
                case "InterviewerCollection":
                    return interviewerCollection;
                case "QuestionnaireCollection":
                    return questionnaireCollection;
                case "ProjectCollection":
                    return projectCollection;
                case "ProjectGroupCollection":
                    return projectGroupCollection;
                case "UserCollection":
                    return userCollection;
                case "UserSessionCollection":
                    return userSessionCollection;
                case "ExportTypeCollection":
                    return exportTypeCollection;
                case "QPrintOptionCollection":
                    return qPrintOptionCollection;
                case "DnisCollection":
                    return dnisCollection;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Flushes all sixteen shared collections; the list matches the names GetCollection
        /// accepts.
        /// </summary>
        public static void FlushAllCollectionsCaching()
        {
            reportCollection.FlushCaching();
            reportGroupCollection.FlushCaching();
            objectGroupCollection.FlushCaching();
            objectTypeCollection.FlushCaching();
            reportLayoutCollection.FlushCaching();
            reportObjectCollection.FlushCaching();
            statisticCollection.FlushCaching();
            interviewerCollection.FlushCaching();
            questionnaireCollection.FlushCaching();
            projectCollection.FlushCaching();
            projectGroupCollection.FlushCaching();
            userCollection.FlushCaching();
            userSessionCollection.FlushCaching();
            exportTypeCollection.FlushCaching();
            qPrintOptionCollection.FlushCaching();
            dnisCollection.FlushCaching();
        }

        #endregion

        #region Language

        public static string Translate(string _ressourceKey)
        {
            // The session provider chooses the language for the session.
            return SessionInformationProvider.Translate(_ressourceKey);
        }

        public static string Translate(string _ressourceKey, string _language)
        {
            return SessionInformationProvider.Translate(_ressourceKey, _language);
        }

        #endregion

        #region Utils

        /// <summary>
        /// Utility method to retrieve the elasped time since the given date time till now
        /// This is used to log the time taken to peform certain operations
        /// </summary>
        /// <param name="_startDate"></param>
        /// <returns></returns>
        public static string GetEllapsedTimeString(DateTime _startDate)
        {
             // Uses TotalMilliseconds, so fractions are kept, for example "12.5ms". Local time is
             // used, so the start value should also come from DateTime.Now.
             return (DateTime.Now - _startDate).TotalMilliseconds.ToString() + "ms";
        }

        /// <summary>
        /// Method to build the Torrira Interivewing Center (VIC) URL from the VIC_Reports_Download_Folder settings
        /// This is needed for the report to be able to download the "Report Export" files. On browsers like Chrome, because of security restrictions, local URLs can't be accessed 
        /// like C:/Downloads/ReportFile.xls. So, the report export file gets uploaded to the VIC web server in a folder named VIC_Reports_Download_Folder and is accessed by browser
        /// using a URL similar to http://{DownloadPath}/VIC_Reports_Download_Folder/ReportFile.xls   so that it can be opened from the Reports/Download module
        /// </summary>
        /// <returns></returns>
        public static string BuildVICUrl()
        {
            // With no VIC_BaseUrl, the result is scheme and authority plus the request's first
            // path segment; "/app/page.aspx" gives "app/". That branch throws when the request
            // path has no segment after "/".
            string _download_path = ConfigService.Instance.GetString("VIC_BaseUrl", "");

            string _vic_path = "";

            if (String.IsNullOrEmpty(_download_path))
            {
                _vic_path = string.Format("{0}://{1}/{2}", HttpContext.Current.Request.Url.Scheme, HttpContext.Current.Request.Url.Authority, HttpContext.Current.Request.Url.Segments[1]);
            }
            else // VIC_BaseUrl will be domain/dev/torrira/
            {
                int _domain_delimiter = _download_path.IndexOf("/");
                int _folder_delimiter_index = _download_path.IndexOf("/", _domain_delimiter + 2);
                string _folder_path = _download_path.Substring(_folder_delimiter_index + 1);
                if (!_folder_path.EndsWith("/"))
                {
                    _folder_path += "/";
                }

                _vic_path = string.Format("{0}://{1}/{2}", HttpContext.Current.Request.Url.Scheme, HttpContext.Current.Request.Headers["host"], _folder_path);
            }

            // Guarantees a trailing slash so a file name can be appended directly.
            if (!_vic_path.EndsWith("/"))
            {
                _vic_path = _vic_path + "/";
            }

            return _vic_path;
        }

        /// <summary>
        /// Decryption is tried only when the text lacks "Data Source" (case-sensitive check). A
        /// plain connection string is returned unchanged, so both forms are accepted in config.
        /// </summary>
        public static string ReturnDecryptedConnectionString(string _connectionString)
        {
            string _toReturn = _connectionString;
            if (!_toReturn.Contains("Data Source"))
            {
                _toReturn = Decrypt(_toReturn);
            }
            return _toReturn;
        }

        /// <summary>
        /// TripleDES with a key and IV read as base64 from CriptoKey and CriptoVector. The text is
        /// encoded as UTF-16 before encryption and the ciphertext is returned as base64. Null or
        /// empty input is encrypted as the empty string.
        /// </summary>
        public static string Encrypt(string _value)
        {
            if (string.IsNullOrEmpty(_value))
            {
                _value = "";
            }

            System.Security.Cryptography.TripleDESCryptoServiceProvider _cryptoProvider = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
            _cryptoProvider.Key = Convert.FromBase64String(ConfigService.Instance.GetString("CriptoKey", ""));
            _cryptoProvider.IV = Convert.FromBase64String(ConfigService.Instance.GetString("CriptoVector", ""));

            byte[] _clearBytes = System.Text.Encoding.Unicode.GetBytes(_value);
            System.IO.MemoryStream _ms = new System.IO.MemoryStream();
            System.Security.Cryptography.CryptoStream _cs = new System.Security.Cryptography.CryptoStream(_ms, _cryptoProvider.CreateEncryptor(_cryptoProvider.Key, _cryptoProvider.IV), System.Security.Cryptography.CryptoStreamMode.Write);
            _cs.Write(_clearBytes, 0, _clearBytes.Length);
            _cs.FlushFinalBlock();
            byte[] _value2 = _ms.ToArray();

            _cs.Close();
            _ms.Close();
            _ms = null;

            return Convert.ToBase64String(_value2);
        }

        /// <summary>
        /// The inverse of Encrypt with the same key, IV and UTF-16 decoding. Input that is not
        /// base64 throws FormatException, and a mismatched key usually fails at FlushFinalBlock.
        /// </summary>
        public static string Decrypt(string _value)
        {
            System.Security.Cryptography.TripleDESCryptoServiceProvider _cryptoProvider = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
            _cryptoProvider.Key = Convert.FromBase64String(ConfigService.Instance.GetString("CriptoKey", ""));
            _cryptoProvider.IV = Convert.FromBase64String(ConfigService.Instance.GetString("CriptoVector", ""));

            byte[] _cipherBytes = Convert.FromBase64String(_value);
            System.IO.MemoryStream _ms = new System.IO.MemoryStream();
            System.Security.Cryptography.CryptoStream _cs = new System.Security.Cryptography.CryptoStream(_ms, _cryptoProvider.CreateDecryptor(_cryptoProvider.Key, _cryptoProvider.IV), System.Security.Cryptography.CryptoStreamMode.Write);
            _cs.Write(_cipherBytes, 0, _cipherBytes.Length);
            _cs.FlushFinalBlock();
            byte[] _value2 = _ms.ToArray();

            _cs.Close();
            _ms.Close();

            return System.Text.Encoding.Unicode.GetString(_value2);
        }

        #endregion

        #region Private Members

        /// <summary>
        /// One shared instance per collection for the whole process. They are exposed by the
        /// properties above, by GetCollection and by FlushAllCollectionsCaching.
        /// </summary>
        private static ReportCollection reportCollection = new ReportCollection();
        private static ReportGroupCollection reportGroupCollection = new ReportGroupCollection();
        private static ObjectGroupCollection objectGroupCollection = new ObjectGroupCollection();
        private static ObjectTypeCollection objectTypeCollection = new ObjectTypeCollection();
        private static ReportLayoutCollection reportLayoutCollection = new ReportLayoutCollection();
        private static ReportObjectCollection reportObjectCollection = new ReportObjectCollection();
        private static StatisticCollection statisticCollection = new StatisticCollection();
        private static InterviewerCollection interviewerCollection = new InterviewerCollection();
        private static QuestionnaireCollection questionnaireCollection = new QuestionnaireCollection();
        private static ProjectCollection projectCollection = new ProjectCollection();
        private static QuestionnaireGroupCollection projectGroupCollection = new QuestionnaireGroupCollection();
        private static UserCollection userCollection = new UserCollection();
        private static UserSessionCollection userSessionCollection = new UserSessionCollection();
        private static ExportTypeCollection exportTypeCollection = new ExportTypeCollection();
        private static QPrintOptionCollection qPrintOptionCollection = new QPrintOptionCollection();
        private static DnisCollection dnisCollection = new DnisCollection();

        /// <summary>
        /// Stays null until the RoleSecurity property is first read.
        /// </summary>
        private static RoleSecurity roleSecurity = null;
        private static bool securityEnabled = true;
        /// <summary>
        /// Guarded by locking on the dictionary itself in every method that reads or writes it.
        /// </summary>
        private static Dictionary<string, int> performanceLog = new Dictionary<string, int>();
        private static int currentLanguageId = 1;

        /// <summary>
        /// Refers to MemoryCache.Default, as cachedReportGroups does. Entries are keyed by server
        /// name and guarded by cachedProjectDBLock.
        /// </summary>
        private static System.Runtime.Caching.ObjectCache cachedProjectDB = MemoryCache.Default;
        private static object cachedProjectDBLock = new object();

        #endregion

        /// <summary>
        /// The first six values are explicit (0 to 5); the rest continue implicitly, so Read is 6
        /// and Execute is 13. Callers turn the name into the action string, so READ and Read are
        /// sent as different actions, "READ" and "Read".
        /// </summary>
        public enum SecurityAction
        {
            VISIBLE = 0,
            CREATE = 1,
            MODIFY = 2,
            DELETE = 3,
            READ = 4,
            EXECUTE = 5,
            // Actions the pages name besides the ones above.
            Read,
            Write,
            Test,
            Export,
            DelegateToView,
            Use,
            Modify,
            Execute,
        }
    }
}
