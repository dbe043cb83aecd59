/*
 * Works out what a user may do in multi-mode by loading that user's permission set from the
 * command center over HTTP and keeping it in the application cache under a per-user key.
 * GetPermissions is the source that every user check reads from, and administrators pass those
 * checks at once. Object checks first filter the cached set. For report containers they widen the
 * search to every report container type. If that still finds nothing, they ask the server about
 * the single object and merge the answer back into the cached set. The role node methods call the
 * server directly and neither read nor update that cache.
 */
using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Exceptions;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.Framework.StateManagement;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Torrira.Diagnostic;

using UserPermissions = Evsano.API.MultiMode.DTO.UserPermissions;
namespace Evsano.Data.Facades.MultiMode
{
    public class MultiModeSecurityFacade : MultiModeFacade, IMultiModeSecurityFacade
    {
        /// <summary>
        /// Format for the cache key, filled with the user id; user 42 gives
        /// "UserMultiModePermissions_42". GetPermissions and GetUpdatedObjectPermissions both use
        /// it, so merged results land on the same entry that later reads see.
        /// </summary>
        private const string UserPermissionsCacheKey = "UserMultiModePermissions_{0}";
        /// <summary>
        /// Report container types that HasPermission treats as one pool when the exact type has no
        /// cached entry; GetTopGroupName maps the same set to "Reports2".
        /// </summary>
        private readonly ObjectType[] ReportObjectTypes = {
            ObjectType.DashboardReportsContainer,
            ObjectType.ReportGeneratorReportsContainer,
            ObjectType.AnalyticsPilotReportsContainer,
            ObjectType.SimpleTablesReportsContainer,
            ObjectType.ListingReportsContainer,
            ObjectType.PivotReportsContainer,
            ObjectType.FrequencyReportsContainer,
            ObjectType.TrendsReportsContainer,
            ObjectType.CrossTabReportsContainer,
            ObjectType.OpenTextReportsContainer,
            ObjectType.RawDataReportsContainer
        };

        public MultiModeSecurityFacade(MultiModeContext context) : base(context)
        {
        }

        /// <summary>
        /// A non-positive id throws before the cache or the network is touched. A failed request or
        /// an empty response caches an empty UserPermissions, so later calls for that user see no
        /// permissions without asking the server again while that entry stays cached.
        /// </summary>
        public UserPermissions GetPermissions(int userId)
        {
            if (userId <= 0)
                throw new PermissionDeniedException();

            var key = string.Format(UserPermissionsCacheKey, userId);

            // The default is null, and the `as` cast also gives null if the entry holds some other
            // type, so either case leads to a fetch.
            var permissions = ApplicationCache.GetValue(key, null) as UserPermissions;
            if (permissions is null)
            {
                try
                {
                    var response = CommandCenterProxy.ExecuteGetRequest($"users/{userId.ToString()}/permissions", Token);
                    permissions = !string.IsNullOrEmpty(response) ? JsonConvert.DeserializeObject<UserPermissions>(response) : new UserPermissions();
                }
                catch (Exception ex)
                {
                    permissions = new UserPermissions();
                    Logger.Error(ex, "Unable to get user permissions for user id {0}", userId);
                }

                ApplicationCache.SetValue(key, permissions);
            }

            return permissions;
        }

        /// <summary>
        /// Keeps entries with a positive Id that match the id, where an id of zero or less matches
        /// any object, and whose Name equals the type ignoring case; entries with a blank Name
        /// match every type. The result is ordered by ParentId ascending. It is null for
        /// administrators or when there is no object list, and callers treat that null as "nothing
        /// found". The query is deferred, so it runs when the caller enumerates it.
        /// </summary>
        private IEnumerable<PermissionObject> GetCachedObjectPermissions(UserPermissions permissions, int id, ObjectType type)
        {
            IEnumerable<PermissionObject> result = null;

            try
            {
                if (!permissions.IsAdministrator && permissions.PermissionObjects != null)
                    result = permissions.PermissionObjects.Where(x => x.Id > 0 && (id <= 0 || x.Id == id) && (string.IsNullOrWhiteSpace(x.Name) || x.Name.Equals(type.ToString(), StringComparison.CurrentCultureIgnoreCase))).OrderBy(x => x.ParentId);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, null);
            }

            return result;
        }

        /// <summary>
        /// Same filter as the single-type overload, except that a named entry only has to match one
        /// of the given types.
        /// </summary>
        private IEnumerable<PermissionObject> GetCachedObjectPermissions(UserPermissions permissions, int id, ObjectType[] types)
        {
            IEnumerable<PermissionObject> result = null;

            try
            {
                if (!permissions.IsAdministrator && permissions.PermissionObjects != null)
                    result = permissions.PermissionObjects.Where(x => x.Id > 0 && (id <= 0 || x.Id == id) && (string.IsNullOrWhiteSpace(x.Name) || types.Any(t => x.Name.Equals(t.ToString(), StringComparison.CurrentCultureIgnoreCase)))).OrderBy(x => x.ParentId);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, null);
            }

            return result;
        }

        /// <summary>
        /// Asks the server for one object's permissions and appends them to the cached set. If the
        /// server returns an empty list, a placeholder with no permissions is stored, so the next
        /// cached lookup finds it and no request is repeated, while HasPermission then answers
        /// false. If id is zero or less, the Id &gt; 0 filter hides the placeholder and the request
        /// happens again on every call. If the request fails, or the reply has no object list,
        /// nothing is cached and null is returned.
        /// </summary>
        private IEnumerable<PermissionObject> GetUpdatedObjectPermissions(UserPermissions permissions, int userId, int id, ObjectType type)
        {
            IEnumerable<PermissionObject> result = null;

            try
            {
                if (permissions.PermissionObjects == null)
                    permissions.PermissionObjects = new List<PermissionObject>();

                var response = CommandCenterProxy.ExecuteGetRequest($"users/{userId}/permissions/{id}?objectType={(int)type}", Token);

                var newPermissions = !string.IsNullOrEmpty(response) ? JsonConvert.DeserializeObject<UserPermissions>(response) : new UserPermissions();

                if (newPermissions != null && newPermissions.PermissionObjects != null)
                {
                    if (newPermissions.PermissionObjects.Count() > 0)
                    {
                        // Concat builds a new list, which replaces the list on the cached object;
                        // the cache entry is written again below either way.
                        permissions.PermissionObjects = permissions.PermissionObjects.Concat(newPermissions.PermissionObjects).ToList();
                        result = newPermissions.PermissionObjects;
                    }
                    else
                    {
                        var po = new PermissionObject() { Id = id, Permissions = Enumerable.Empty<Permission>(), Name = type.ToString(), USMType = 0 };
                        permissions.PermissionObjects.Add(po);
                        newPermissions.PermissionObjects.Add(po);
                        result = newPermissions.PermissionObjects;
                    }

                    ApplicationCache.SetValue(string.Format(UserPermissionsCacheKey, userId), permissions);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, null);
            }

            return result;
        }

        /// <summary>
        /// Matches the type name exactly and is case-sensitive, with no id filter, unlike the
        /// cached lookups. It is null for administrators or when there is no object list.
        /// </summary>
        private IEnumerable<PermissionObject> GetObjectPermissions(UserPermissions permissions, ObjectType type)
        {
            IEnumerable<PermissionObject> result = null;

            if (!permissions.IsAdministrator && permissions.PermissionObjects != null)
                result = permissions.PermissionObjects.Where(x => x.Name == type.ToString());

            return result;
        }

        /// <summary>
        /// Administrators get only the flag, with empty maps. Otherwise the unlock label becomes
        /// "UNLOCK", and any other name loses "USM_CC_" and gains "_GROUP" when its object name
        /// ends in "_CTNR". For example, "USM_CC_Read" on "X_CTNR" becomes "Read_GROUP". A later
        /// entry overwrites an earlier one that has the same key.
        /// </summary>
        private MultiModeObjectPermissionsDTO ConvertPermissionObjects(bool isAdministrator, IEnumerable<PermissionObject> permissionObjects, IEnumerable<PermissionObject> features)
        {
            var dto = new MultiModeObjectPermissionsDTO() { IsAdministrator = isAdministrator };

            if (!isAdministrator)
            {
                foreach (var po in permissionObjects)
                {
                    foreach (var p in po.Permissions)
                    {
                        string name;
                        if (p.Name.Equals(ObjectPermission.USM_UnlockLabel.ToString(), StringComparison.CurrentCultureIgnoreCase))
                            name = "UNLOCK";
                        else
                            name = $"{p.Name.Replace("USM_CC_", string.Empty)}{(po.Name.EndsWith("_CTNR") ? "_GROUP" : string.Empty)}";

                        dto.Permissions[name] = p.Value;
                    }
                }

                foreach (var po in features)
                {
                    foreach (var p in po.Permissions)
                    {
                        var name = p.Name.Equals(FeaturePermission.USM_Unlocklabel.ToString(), StringComparison.CurrentCultureIgnoreCase) ? "UNLOCK" : p.Name.Replace("USM_CC_", string.Empty);
                        dto.Features[name] = p.Value;
                    }
                }
            }

            return dto;
        }

        /// <summary>
        /// Looks up each requested type in the cache. If none gives a result, it fetches from the
        /// server using only the first type. For administrators the lazy per-type sequence is never
        /// enumerated, because the check short-circuits and the conversion skips it; this matters
        /// because the per-type lookups return null for administrators.
        /// </summary>
        public MultiModeObjectPermissionsDTO GetUserPermissionsObject(int id, params ObjectType[] types)
        {
            var permissions = GetPermissions(UserId);
            var permissionObjects = types.SelectMany(type => GetCachedObjectPermissions(permissions, id, type));
            if (!permissions.IsAdministrator && (permissionObjects is null || !permissionObjects.Any()))
            {
                permissionObjects = GetUpdatedObjectPermissions(permissions, UserId, id, types[0]);
            }
            var featurePermissions = GetObjectPermissions(permissions, ObjectType.USM_CC_FEATURES);

            return ConvertPermissionObjects(permissions.IsAdministrator, permissionObjects, featurePermissions);
        }

        /// <summary>
        /// Reads only what is already cached, matching by exact name with no id filter and no
        /// server request.
        /// </summary>
        public MultiModeObjectPermissionsDTO GetUserPermissionsObject(params ObjectType[] types)
        {
            var permissions = GetPermissions(UserId);
            var permissionObjects = types.SelectMany(type => GetObjectPermissions(permissions, type));
            var featurePermissions = GetObjectPermissions(permissions, ObjectType.USM_CC_FEATURES);

            return ConvertPermissionObjects(permissions.IsAdministrator, permissionObjects, featurePermissions);
        }

        /// <summary>
        /// Zero or a negative id means the current user.
        /// </summary>
        public bool IsUserAdministrator(int userId = 0)
        {
            if (userId <= 0) userId = UserId;
            var permissions = GetPermissions(userId);
            return permissions.IsAdministrator;
        }

        /// <summary>
        /// The lookup runs in three stages: the exact type and id from the cache, then, for a
        /// report container, any report container type with that id, then the server. The final
        /// step still needs an entry whose Name equals the requested type exactly. For example,
        /// asking about PivotReportsContainer id 7 when the cache holds id 7 as
        /// DashboardReportsContainer finds that entry, skips the server, and then returns false. A
        /// permission counts only when its Value is above zero.
        /// </summary>
        public virtual bool HasPermission(int userId, int id, ObjectType type, ObjectPermission permission)
        {
            var permissions = GetPermissions(userId);

            if (permissions.IsAdministrator)
                return true;

            var permissionObjects = GetCachedObjectPermissions(permissions, id, type);
            if (permissionObjects is null || !permissionObjects.Any())
            {
                if (ReportObjectTypes.Contains(type))
                {
                    permissionObjects = GetCachedObjectPermissions(permissions, id, ReportObjectTypes);
                }
            }
            if (permissionObjects is null || !permissionObjects.Any())
            {
                permissionObjects = GetUpdatedObjectPermissions(permissions, userId, id, type);
            }

            if (permissionObjects != null && permissionObjects.Count() > 0)
            {
                var obj = permissionObjects.FirstOrDefault(x => x.Name == type.ToString());
                if (obj != null)
                {
                    return obj.Permissions.Any(x => x.Name == permission.ToString() && x.Value > 0);
                }
            }

            return false;
        }

        public virtual bool HasPermission(int id, ObjectType type, ObjectPermission permission)
        {
            return HasPermission(UserId, id, type, permission);
        }

        /// <summary>
        /// Maps an object type to its key in TopGroupIds. Types not listed give an empty string,
        /// which is then looked up like any other key.
        /// </summary>
        public string GetTopGroupName(ObjectType type)
        {
            string result = string.Empty;
            switch (type)
            {
                case ObjectType.ProjectsContainer:
                case ObjectType.USM_CC_PROJECT:
                    result = "Projects";
                    break;
                case ObjectType.UsersContainer:
                case ObjectType.USM_CC_USER:
                    result = "Users";
                    break;
                case ObjectType.AdministratorsWebspacesContainer:
                case ObjectType.USM_CC_ADMINWEBSPACES:
                    result = "WebSpaces";
                    break;
                case ObjectType.RespondentsWorkstationsContainer:
                case ObjectType.USM_CC_RESPWORKSTATIONS:
                    result = "Workstations";
                    break;
                case ObjectType.QuestionnairesContainer:
                case ObjectType.USM_CC_QUESTIONNAIRES:
                    result = "Questionnaires";
                    break;
                case ObjectType.ReportsContainer:
                case ObjectType.USM_CC_REPORT:
                    result = "Reports";
                    break;
                case ObjectType.DashboardReportsContainer:
                case ObjectType.ReportGeneratorReportsContainer:
                case ObjectType.AnalyticsPilotReportsContainer:
                case ObjectType.SimpleTablesReportsContainer:
                case ObjectType.ListingReportsContainer:
                case ObjectType.PivotReportsContainer:
                case ObjectType.FrequencyReportsContainer:
                case ObjectType.TrendsReportsContainer:
                case ObjectType.CrossTabReportsContainer:
                case ObjectType.OpenTextReportsContainer:
                case ObjectType.RawDataReportsContainer:
                    result = "Reports2";
                    break;
                case ObjectType.CommandCenterSettingsContainer:
                case ObjectType.ScriptModulesContainer:
                case ObjectType.NodesContainer:
                case ObjectType.SystemSettingsContainer:
                    result = "Settings";
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns 0 when TopGroupIds is null, because the conditional call is skipped, or when the
        /// key is missing, because TryGetValue sets the out value to 0.
        /// </summary>
        public int GetSystemModulesRoot()
        {
            var permissions = GetPermissions(UserId);

            var id = 0;

            permissions.TopGroupIds?.TryGetValue("SystemModules", out id);

            return id;
        }

        /// <summary>
        /// Returns 0 when the user has no top groups or none matches the type's group name.
        /// </summary>
        public int GetRootForObjectType(ObjectType type)
        {
            int result = 0;

            var permissions = GetPermissions(UserId);

            if (permissions != null && permissions.TopGroupIds != null && permissions.TopGroupIds.Count > 0)
            {
                string topGroupName = GetTopGroupName(type);
                if (permissions.TopGroupIds.ContainsKey(topGroupName))
                    result = permissions.TopGroupIds[topGroupName];
            }

            return result;
        }

        /// <summary>
        /// Checks against the type's root group id. NewTestModule outside the Settings group only
        /// needs a root id above zero. In every other case, a root id of 0 makes the cached id
        /// filter match any object of the type.
        /// </summary>
        public virtual bool HasPermission(ObjectType type, ObjectPermission permission)
        {
            var id = GetRootForObjectType(type);
            var tg = GetTopGroupName(type);

            if (permission == ObjectPermission.NewTestModule && !tg.Equals("Settings", StringComparison.CurrentCultureIgnoreCase) )
                return id > 0;
            
            return HasPermission(UserId, id, type, permission);
        }

        /// <summary>
        /// Features live in the single entry with Id 0 and Name USM_CC_FEATURES, matched
        /// case-sensitively. Nothing is fetched from the server, so a feature missing from the
        /// cache is false.
        /// </summary>
        public virtual bool HasFeature(int userId, FeaturePermission feature)
        {
            var permissions = GetPermissions(userId);

            if (permissions.IsAdministrator)
                return true;

            var featuresCode = ObjectType.USM_CC_FEATURES.ToString();
            var featurePermissions = permissions.PermissionObjects != null ? permissions.PermissionObjects.FirstOrDefault(x => x.Id == 0 && x.Name == featuresCode) : null;

            return featurePermissions != null && featurePermissions.Permissions.Any(x => x.Name == feature.ToString() && x.Value > 0);
        }

        public virtual bool HasFeature(FeaturePermission feature)
        {
            return HasFeature(UserId, feature);
        }

        /// <summary>
        /// An empty response gives an empty sequence; the result is not cached.
        /// </summary>
        public IEnumerable<Node> GetRoleNodes(int roleId, string name, string value)
        {
            var response = CommandCenterProxy.ExecuteGetRequest($"roles/{roleId}/nodes?name={name}&value={value}", Token);
            if (string.IsNullOrEmpty(response)) return Enumerable.Empty<Node>();

            return JsonConvert.DeserializeObject<IEnumerable<Node>>(response);
        }

        public IEnumerable<NodePermission> GetRoleNodePermissions(int roleId, string name, string value)
        {
            var response = CommandCenterProxy.ExecuteGetRequest($"roles/{roleId}/permissions?name={name}&value={value}", Token);
            if (string.IsNullOrEmpty(response)) return Enumerable.Empty<NodePermission>();

            return JsonConvert.DeserializeObject<IEnumerable<NodePermission>>(response);
        }
        
        /// <summary>
        /// The PUT leaves the cached UserPermissions alone, so checks keep returning the old values
        /// until that cache entry is replaced.
        /// </summary>
        public void UpdateNodePermissions(int roleId, string name, string value, IEnumerable<NodePermission> permissions)
        {
            CommandCenterProxy.ExecutePutRequest($"roles/{roleId}/permissions?name={name}&value={value}", Token, permissions);
        }

        /// <summary>
        /// Checks the read-PII feature for the current user, and administrators pass through
        /// HasFeature.
        /// </summary>
        public bool CanReadPII()
        {
            return HasFeature(FeaturePermission.USM_CC_ReadPIIPerm);
        }
    }
}
