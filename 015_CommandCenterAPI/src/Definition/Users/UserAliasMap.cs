/*
 * Holds the user-management data contracts. These are alias-to-user mappings, tree nodes for a
 * hierarchy, roles, user groups that carry their users, full user records, and permission sets
 * built from objects with named values, plus per-action node permissions. Node nests itself
 * through Children, while groups, users, permission objects and node permissions each link upward
 * through an int ParentId.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Users
{
    [DataContract]
    public class UserAliasMap
    {
        /// <summary>
        /// One instance pairs one alias id with one user id, so several aliases or users are
        /// expressed as several instances.
        /// </summary>
        [DataMember]
        public int AliasId { get; set; }
        [DataMember]
        public int UserId { get; set; }
    }
    [DataContract]
    public class Node
    {
        [DataMember]
        public int ParentId { get; set; }
        /// <summary>
        /// Id is a string while ParentId is an int, so matching a node to its parent needs a
        /// conversion between the two.
        /// </summary>
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int USMType { get; set; }

        [DataMember]
        public string TypeName { get; set; }
        [DataMember]
        public bool Root { get; set; }
        /// <summary>
        /// HasChildren is not derived from Children; both are stored as given, so a node can report
        /// children without carrying them.
        /// </summary>
        [DataMember]
        public IEnumerable<Node> Children { get; set; }
        [DataMember]
        public bool HasChildren { get; set; }
    }
    [DataContract]
    public class Role
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool IsSystemRole { get; set; }
    }

    [DataContract]
    public class UserGroup
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int ParentId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool IsSystemGroup { get; set; }
        [DataMember]
        public bool AcuitySync { get; set; }
        /// <summary>
        /// Users nests full User records, so serializing a group serializes every data member of
        /// each member user too.
        /// </summary>
        [DataMember]
        public IEnumerable<User> Users { get; set; }
    }
    [DataContract]
    public class User
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int ParentId { get; set; }
        [DataMember]
        public int ContextId { get; set; }
        [DataMember]
        public string Context { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string Firstname { get; set; }
        [DataMember]
        public string Lastname { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Language { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public int TimeZone { get; set; }
        [DataMember]
        public string TimeZoneName { get; set; }
        /// <summary>
        /// Password, Token and ReportingToken are data members like the rest, so any serialized
        /// User includes whatever values they hold.
        /// </summary>
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public bool Trusted { get; set; }
        [DataMember]
        public string Domain { get; set; }
        [DataMember]
        public bool Active { get; set; }
        [DataMember]
        public bool MustChangePassword { get; set; }
        [DataMember]
        public bool PasswordNeverExpires { get; set; }
        [DataMember]
        public string RemoteAgentPhoneNumber { get; set; }
        /// <summary>
        /// DefaultAudioMonitoringProject is nullable, so a user with none set carries null rather
        /// than zero.
        /// </summary>
        [DataMember]
        public int? DefaultAudioMonitoringProject { get; set; }
        [DataMember]
        public bool IsSystemUser { get; set; }
        [DataMember]
        public bool IsSystemAdministrator { get; set; }
        [DataMember]
        public string Token { get; set; }
        [DataMember]
        public string ReportingToken { get; set; }
        [DataMember]
        public bool Locked { get; set; }
    }

    [DataContract]
    public class UserPermissions
    {
        [DataMember]
        public bool IsAdministrator { get; set; }
        [DataMember]
        public IEnumerable<PermissionObject> PermissionObjects { get; set; }
        /// <summary>
        /// TopGroupIds is a dictionary, so each string key appears at most once and maps to a
        /// single int.
        /// </summary>
        [DataMember]
        public IDictionary<string, int> TopGroupIds { get; set; }
    }
    [DataContract]
    public class PermissionObject
    {
        [DataMember]
        public int ParentId { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int USMType { get; set; }
        [DataMember]
        public string TypeName { get; set; }

        /// <summary>
        /// Each Permission is a name with an int value, so one object can hold many named
        /// permission values.
        /// </summary>
        [DataMember]
        public IEnumerable<Permission> Permissions { get; set; }
    }
    [DataContract]
    public class Permission
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Value { get; set; }
    }

    /// <summary>
    /// Keeps both the id and the name of its action and of its action type, plus a Level, a parent
    /// link and an int permission value.
    /// </summary>
    [DataContract]
    public class NodePermission
    {
        [DataMember]
        public int ActionId { get; set; }

        [DataMember]
        public string Action { get; set; }

        [DataMember]
        public int ActionTypeId { get; set; }

        [DataMember]
        public string ActionType { get; set; }

        [DataMember]
        public int Level { get; set; }

        [DataMember]
        public int ParentId { get; set; }

        [DataMember]
        public int Permission { get; set; }
    }

}
