/*
 * Transfers one permission entry: the allowed and denied bit masks held by a security group,
 * optionally tied to an object and an object type.
 */
using Evsano.API.Enums.Security;

namespace Evsano.Data.Security.DTO {
    public class PermissionDTO {

        public PermissionDTO() {
            // Default constructor
        }

        public PermissionDTO(int id, int groupId, int? objectId, int? objectTypeId, long allowed, long denied) {
            Id = id;
            GroupId = groupId;
            ObjectId = objectId;
            ObjectTypeId = objectTypeId;
            AllowedPermissions = allowed;
            DeniedPermissions = denied;
        }

        public int Id { get; set; }
        public int GroupId { get; set; }
        public string GroupName { get; set; }
        public int? ObjectId { get; set; }
        public int? ObjectTypeId { get; set; }
        public ObjectTypes? ObjectType {
            get {
                // Returns null when no type id is set. Otherwise the raw id is cast directly, so
                // an id with no named ObjectTypes member still yields a value.
                if (!ObjectTypeId.HasValue)
                    return null;
                return (ObjectTypes)ObjectTypeId.Value;
            }
        }
        /// <summary>
        /// Both masks are 64-bit, one bit per permission.
        /// </summary>
        public long AllowedPermissions { get; set; }
        public long DeniedPermissions { get; set; }

    }
}
