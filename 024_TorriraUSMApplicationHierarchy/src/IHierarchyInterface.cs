/*
 * Declares the hierarchy contract: walking upward from a child object, listing descendants to a
 * given depth, listing child object types, and building user permissions from supplied DataSets.
 */
using System.Data;

namespace Torrira.USM.ApplicationHierarchy
{
    public interface IHierarchyInterface
    {
        USM_TreeNode[] GetUpperHierarchy(string childObjectTypeName, string childObjectKey, DataTable groups=null);
        USM_TreeNode[] GetChildren(string rootObjectTypeName, string rootObjectKey,int depth);
        USM_TreeNode[] GetChildrenObjectTypes(string rootObjectTypeName);
        DataSet ListUserPermissions(string _contextName, string _language, DataSet _dsExplicitPermissions, DataSet _dsTypesAndActions);
    }
}
