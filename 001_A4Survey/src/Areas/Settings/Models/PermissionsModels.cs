using System.Collections.Generic;
using System.Linq;
using Evsano.API.Enums.Security;
using Evsano.API.MultiMode.DTO;
using Evsano.Data.Security.DTO;

namespace A4Survey.Areas.Settings.Models
{
    /// <summary>
    /// The rights of one kind of object that a user group is allowed and denied (written from the users controller
    /// and the permission editor templates): the allowed and denied masks, the group's feature masks that the
    /// editor shows them against, the object kind, whether the editor excludes (denies) rather than grants, the
    /// group and the CSS class of the editor row. The permissions editor posts it back as the masks to store.
    /// </summary>
    public class ItemPermissionModel
    {
        public ItemPermissionModel()
        {
        }

        public ItemPermissionModel(long allowed, long denied, long featuresAllowed, long featuresDenied, ObjectTypes objectType, bool exclusionMode, int groupId, string cssClass)
        {
            Allowed = allowed;
            Denied = denied;
            FeaturesAllowed = featuresAllowed;
            FeaturesDenied = featuresDenied;
            ObjectType = objectType;
            ExclusionMode = exclusionMode;
            GroupId = groupId;
            CssClass = cssClass;
        }

        public long Allowed { get; set; }
        public long Denied { get; set; }
        public long FeaturesAllowed { get; set; }
        public long FeaturesDenied { get; set; }
        public ObjectTypes ObjectType { get; set; }
        public bool ExclusionMode { get; set; }
        public int GroupId { get; set; }
        public string CssClass { get; set; }
    }

    /// <summary>
    /// A user group's (or user's) permissions editor (written from the users controller, which saves what it posts):
    /// the feature masks, the library, survey, report and advanced analytics rights, and the panel rights (stored,
    /// as the controller stores them, under the Panel object kind). Each is the group's permission on the kind as a
    /// whole (no object id); a kind without one is neither allowed nor denied anything.
    /// </summary>
    public class PermissionsModel
    {
        public PermissionsModel()
        {
        }

        public PermissionsModel(int groupId, string name, IEnumerable<PermissionDTO> permissions, bool isGroup)
        {
            UserGroupId = groupId;
            Name = name;
            IsGroup = isGroup;
            var byType = permissions.Where(p => p.ObjectId == null && p.ObjectType.HasValue).GroupBy(p => p.ObjectType.Value).ToDictionary(g => g.Key, g => g.First());

            PermissionDTO Of(ObjectTypes type) => byType.TryGetValue(type, out var permission) ? permission : new PermissionDTO();
            ItemPermissionModel Item(ObjectTypes type) => new ItemPermissionModel(Of(type).AllowedPermissions, Of(type).DeniedPermissions, FeatureAllowed, FeatureDenied, type, false, groupId, string.Empty);

            FeatureAllowed = Of(ObjectTypes.Feature).AllowedPermissions;
            FeatureDenied = Of(ObjectTypes.Feature).DeniedPermissions;
            PanelAllowed = Of(ObjectTypes.Panel).AllowedPermissions;
            PanelDenied = Of(ObjectTypes.Panel).DeniedPermissions;
            LibraryPermissions = Item(ObjectTypes.Library);
            SurveyPermissions = Item(ObjectTypes.Survey);
            ReportPermissions = Item(ObjectTypes.Report);
            AdvancedAnalyticsPermissions = Item(ObjectTypes.AdvancedAnalytics);
        }

        public int UserGroupId { get; set; }
        public string Name { get; set; }
        public bool IsGroup { get; set; }
        public bool CanModify { get; set; }
        public long FeatureAllowed { get; set; }
        public long FeatureDenied { get; set; }
        public long PanelAllowed { get; set; }
        public long PanelDenied { get; set; }
        public ItemPermissionModel LibraryPermissions { get; set; } = new ItemPermissionModel();
        public ItemPermissionModel SurveyPermissions { get; set; } = new ItemPermissionModel();
        public ItemPermissionModel ReportPermissions { get; set; } = new ItemPermissionModel();
        public ItemPermissionModel AdvancedAnalyticsPermissions { get; set; } = new ItemPermissionModel();
    }

    /// <summary>
    /// The permissions that the groups hold on one object (written from the users controller's item permissions
    /// editor): the object, its kind and each group's permission on it.
    /// </summary>
    public class ItemPermissionsModel
    {
        public ItemPermissionsModel(int id, string name, IEnumerable<PermissionDTO> permissions, ObjectTypes objectType)
        {
            Id = id;
            Name = name;
            Permissions = permissions;
            ObjectType = objectType;
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public IEnumerable<PermissionDTO> Permissions { get; set; }
        public ObjectTypes ObjectType { get; set; }
    }

    /// <summary>
    /// The Command Center role permissions editor (written from the users controller): the role and the node of
    /// the directory tree it opens on (its type name and value).
    /// </summary>
    public class RoleNodesModel
    {
        public RoleNodesModel(int roleId, string name, string value)
        {
            RoleId = roleId;
            Name = name;
            Value = value;
        }

        public int RoleId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// The permissions of a Command Center role on one node (written from the users controller and the
    /// _RolePermissions view): the node's type name and label, whether it is the root of the tree, and the node
    /// permissions in the order the controller sorts them.
    /// </summary>
    public class RoleNodePermissionsModel
    {
        public RoleNodePermissionsModel(int roleId, string name, string label, bool root, IEnumerable<NodePermission> permissions)
        {
            RoleId = roleId;
            Name = name;
            Label = label;
            Root = root;
            Permissions = permissions.ToList();
        }

        public int RoleId { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public bool Root { get; set; }
        public IList<NodePermission> Permissions { get; set; }
    }
}
