using System;
using System.Data;
using Torrira.USM.ApplicationHierarchy;

namespace Torrira.USM.Hierarchy.Reporting
{
	/// <summary>
	/// The two IHierarchyInterface members the reporting plug-in does not serve: CCHierarchy calls
	/// it only for GetChildren and GetUpperHierarchy and answers object types and permissions itself.
	/// </summary>
	public partial class ReportHierarchy
	{
		public USM_TreeNode[] GetChildrenObjectTypes(string rootObjectTypeName)
		{
			throw new NotSupportedException("The reporting hierarchy has no object types of its own.");
		}

		public DataSet ListUserPermissions(string _contextName, string _language, DataSet _dsExplicitPermissions, DataSet _dsTypesAndActions)
		{
			throw new NotSupportedException("Permissions are listed by CCHierarchy.");
		}
	}
}
