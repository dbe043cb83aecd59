/*
 * Declares permission checks for a user, each returning a bool. Overloads test a global permission
 * set (panel, library, feature) or one tied to an object, given either by id or by an already
 * loaded ObjectPermissionsDTO.
 */
using Evsano.API.Entities;
using Evsano.API.Enums.Security;
using Evsano.API.DTO;

namespace Evsano.Data.Facades.Security
{
    public interface ISecurityFacade
    {
        bool CanReadPII(int userId);

        bool HasPermission(PanelPermissions panelPermissions, int userId);
        bool HasPermission(Libraries libraryPermission, int userId);
        bool HasPermission(Features features, int userId);
        bool HasPermission(ReportingPermissions permissions, ObjectPermissionsDTO objectPermissions, int userId);
        bool HasPermission(PanelPermissions panelPermissions, int objectId, int userId);
        bool HasPermission(Permissions permissions, int objectId, int userId);
        bool HasPermission(Permissions permissions, ObjectPermissionsDTO objectPermissions, int userId);
        bool HasPermission(ReportingPermissions permissions, int objectId, int userId);
        /// <summary>
        /// These two take permissions as a plain long; the id-based one also needs the object type,
        /// since an id alone does not say its kind.
        /// </summary>
        bool HasPermission(long permissions, ObjectPermissionsDTO objectPermissions, int userId);
        bool HasPermission(Features features, ObjectPermissionsDTO objectPermissions, int userId);
        bool HasPermission(Features features, int objectId, int userId);
        bool HasPermission(long permissions, ObjectTypes objectType, int objectId, int userId);

        bool IsUserAdministrator(int userId);

        string GetSecurePlaceholder();
    }
}
