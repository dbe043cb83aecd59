using Evsano.API.DTO;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using System.Collections.Generic;

namespace Evsano.Data.Facades.MultiMode
{
    /// <summary>
    /// Multimode security facade
    /// </summary>
    public interface IMultiModeSecurityFacade
    {
        /// <summary>
        /// Checks if the user can read demographic questions
        /// </summary>
        /// <returns></returns>
        bool CanReadPII();

        /// <summary>
        /// Object permissions for the given types, optionally limited to object id.
        /// </summary>
        MultiModeObjectPermissionsDTO GetUserPermissionsObject(int id, params ObjectType[] types);
        MultiModeObjectPermissionsDTO GetUserPermissionsObject(params ObjectType[] types);

        /// <summary>
        /// Gets the user permissions
        /// </summary>
        /// <param name="userId"></param>
        UserPermissions GetPermissions(int userId);
        
        /// <summary>
        /// Gets the node permissions for the role
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        IEnumerable<NodePermission> GetRoleNodePermissions(int roleId, string name, string value);

        /// <summary>
        /// Gets the role nodes for the specified role
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        IEnumerable<Node> GetRoleNodes(int roleId, string name, string value);

        /// <summary>
        /// Gets the system modules root id
        /// </summary>
        /// <returns></returns>
        int GetSystemModulesRoot();

        /// <summary>
        /// Get the root for the object type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        int GetRootForObjectType(ObjectType type);

        /// <summary>
        /// Get the top group name for the object type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        string GetTopGroupName(ObjectType type);

        /// <summary>
        /// Checks if a role, not a user, has specified feature
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        bool HasFeature(FeaturePermission feature);

        /// <summary>
        /// Checks if a user has the specifed feature
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        bool HasFeature(int userId, FeaturePermission feature);

        /// <summary>
        /// Checks if a role, not a user, has specified object permission
        /// </summary>
        /// <param name="type"></param>
        /// <param name="permission"></param>
        /// <returns></returns>
        bool HasPermission(ObjectType type, ObjectPermission permission);
        /// <summary>
        /// Checks the permission on one object; the overload below adds a user id so the check can
        /// be made for someone other than the current user.
        /// </summary>
        bool HasPermission(int id, ObjectType type, ObjectPermission permission);
        bool HasPermission(int userId, int id, ObjectType type, ObjectPermission permission);

        /// <summary>
        /// Determines whether or not a user id represents an admin (used in ie. edit access rights)
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        bool IsUserAdministrator(int userId = 0);

        /// <summary>
        /// Updates the node permissions for the role
        /// </summary>
        /// <param name="roleId"></param>
        /// <param name="permissions"></param>
        /// <returns></returns>
        void UpdateNodePermissions(int roleId, string name, string value, IEnumerable<NodePermission> permissions);
    }
}
