/*
 * Holds allowed and denied permissions as two long values; the empty constructor leaves both at
 * zero until they are set.
 */
namespace Evsano.API.DTO
{
    public class ObjectPermissionsDTO
    {
        public long AllowedPermissions { get; set; }
        public long DeniedPermissions { get; set; }

        public ObjectPermissionsDTO()
        {

        }

        public ObjectPermissionsDTO(long allowedPermissions, long deniedPermissions)
        {
            this.AllowedPermissions = allowedPermissions;
            this.DeniedPermissions = deniedPermissions;
        }
    }
}
