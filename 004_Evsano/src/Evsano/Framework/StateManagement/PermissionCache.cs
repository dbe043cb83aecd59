/*
 * Keeps each user's permission data in ApplicationCache under keys built from the user id, so
 * later lookups reuse the same UserPermissions object. GetPermissions returns the cached object,
 * or creates, stores and returns an empty one on a miss. Callers then fill it through
 * GetOrAddObjectPermissions. ClearUserPermissions drops the entries so the next lookup starts
 * empty.
 */
using Evsano.API.DTO;
using Evsano.API.Enums.Security;
using System;
using System.Collections.Concurrent;

namespace Evsano.Framework.StateManagement
{
    public static class PermissionCache
    {
        private const string UserPermissionsCacheKey = "UserPermissions_{0}";
        private const string UserFeaturePermissionsCacheKey = "UserFeaturePermissions_{0}";
        private const string UserMultiModePermissionsCacheKey = "UserMultiModePermissions_{0}";

        public static UserPermissions GetPermissions(int userId, ObjectTypes type = ObjectTypes.System)
        {
            // For user 42 the system key is UserPermissions_42 and the feature key is
            // UserFeaturePermissions_42.
            var key = string.Format(GetPermissionKey(type), userId);
            var permissions = ApplicationCache.GetValue(key, null) as UserPermissions;
            if (permissions == null)
            {
                permissions = new UserPermissions();
                ApplicationCache.SetValue(key, permissions);
            }
            return permissions;
        }

        /// <summary>
        /// Clears the global and object-based permissions for the user. If client management mode is used, you global supply the ccUserId to clear the context for the client context.
        /// </summary>
        /// <param name="userId">Target userId</param>
        /// <param name="ccUserId">Optional client context userId</param>
        public static void ClearUserPermissions(int userId, int? ccUserId = null)
        {
            ApplicationCache.SetValue(string.Format(GetPermissionKey(ObjectTypes.System), userId), null);
            ApplicationCache.SetValue(string.Format(GetPermissionKey(ObjectTypes.Feature), userId), null);

            // The multi-mode entry is cleared only for a positive client context user id, and its
            // key uses that id, not userId.
            if (ccUserId.HasValue && ccUserId > 0)
            {
                ApplicationCache.SetValue(string.Format(UserMultiModePermissionsCacheKey, ccUserId.Value), null);
            }
        }

        private static string GetPermissionKey(ObjectTypes type)
        {
            // Only Feature has its own key. Every other object type shares the system entry.
            switch (type)
            {
                case ObjectTypes.Feature:
                    return UserFeaturePermissionsCacheKey;
                default:
                    return UserPermissionsCacheKey;
            }
        }
    }

    public class UserPermissions
    {
        public bool? IsAdministrator { get; set; }

        /// <summary>
        /// A concurrent dictionary lets several threads look up and add entries on the one cached
        /// instance.
        /// </summary>
        private ConcurrentDictionary<ObjKey, ObjectPermissionsDTO> permissions;

        public UserPermissions()
        {
            IsAdministrator = null;
            permissions = new ConcurrentDictionary<ObjKey, ObjectPermissionsDTO>();
        }

        /// <summary>
        /// Default struct equality compares both fields, so the same type and id always reach the
        /// same entry.
        /// </summary>
        private struct ObjKey
        {
            private ObjectTypes Type;
            private int Id;

            public ObjKey(ObjectTypes type, int id)
            {
                Type = type;
                Id = id;
            }
        }

        public ObjectPermissionsDTO GetOrAddObjectPermissions(ObjectTypes objectType, int objectId, Func<ObjectPermissionsDTO> valueFactory)
        {
            // The factory runs only on a miss. Under concurrent misses it may run more than once,
            // but only one result is stored and returned to every caller.
            return permissions.GetOrAdd(new ObjKey(objectType, objectId), key => valueFactory());
        }
    }
}
