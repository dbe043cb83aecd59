/*
 * Builds a tree of report groups and reports for the hierarchy interface from a reporting
 * database, reached through stored procedures. GetChildren loads every matching group and report
 * row once, then GetChildrenRecursive filters those in-memory tables to make the nodes one level
 * down. GetUpperHierarchy goes the other way, linking each node's Parents to the group above it
 * until it reaches the "##REPORT2##" container node. Group keys and report keys both take the form
 * "RPT_" plus the numeric id, so the object type is what tells them apart.
 */
using System;
using System.Data;
using Torrira.USM.ApplicationHierarchy;
using Torrira.Common.DataAccessLayer;
using NLog;
using Torrira.Common.Logging;

namespace Torrira.USM.Hierarchy.Reporting
{
	public partial class ReportHierarchy : IHierarchyInterface
	{
		/// <summary>
		/// Shared by every query method; the constructor sets it to null when the connection test
		/// fails.
		/// </summary>
		private Torrira.Common.DataAccessLayer.VxDbClient dbClient;
		private Logger logger = LogManager.GetLogger("ReportingHierarchy");

		public ReportHierarchy(string reportingConnectionString)
		{
			logger.Debug("ReportHierarchy()");
			// The connection is tested once here. On failure the error is logged and the field is
			// left null instead of throwing.
			dbClient = new VxDbClient(VxDbType.Sql, reportingConnectionString);
			if (!dbClient.TestConnection())
			{
				VxLogger.Instance.LogError("CCHierarchy: Could not access application DB.");
				dbClient = null;
				return;
			}
		}

		public DataTable GetGroups(string _filter)
		{
			logger.Debug("GetGroups()");

			// The language is always passed as "EN". The filter text is passed to the procedure
			// as-is, and only the first result table is used.
			DataSet ds = dbClient.ExecuteStoredProc("RPT_sp_GetReportGroup"
				, new[] { new VxDbParameter(VxDbType.Sql, "@vcLanguageId", "EN")
				, new VxDbParameter(VxDbType.Sql, "@nvcFilter", _filter)
				 });

			logger.Debug("GetGroups returned " + ds.Tables[0].Rows.Count.ToString() + " rows.");

			return ds.Tables[0];
		}

		private DataTable GetReports(string _filter)
		{
			logger.Debug("GetReports(_filter=" + _filter + ")");

			DataSet ds = dbClient.ExecuteStoredProc("RPT_sp_GetReport"
				, new[] { new VxDbParameter(VxDbType.Sql, "@vcLanguageId", "EN")
				, new VxDbParameter(VxDbType.Sql, "@nvcFilter", _filter)
				 });

			logger.Debug("GetReports returned " + ds.Tables[0].Rows.Count.ToString() + " rows.");

			return ds.Tables[0];
		}

		private static string QuoteSqlValue(string _value)
		{
			// Wraps the value in single quotes and doubles any quote inside it, so O'Brien becomes
			// 'O''Brien'. A null value becomes ''.
			return "'" + (_value ?? "").Replace("'", "''") + "'";
		}

		public USM_TreeNode[] GetChildren(string _rootObjectTypeName, string _rootObjectKey, int depth = 0)
		{
			logger.Debug("GetChildren()");

			// Only container nodes can be expanded; any other type name, compared without case,
			// gets null.
			if (string.Compare("REPORT2_CTNR", _rootObjectTypeName, true) != 0)
			{
				return null;
			}

			DataSet dsGroups = null;
			DataSet dsReports = null;

			try
			{
				string nvcFilterGroups;
				string nvcFilterReports;

				// A group key ("RPT_…") means the wanted rows are found later in memory, so every
				// non-deleted row is loaded here. Any other key is taken as a container id and
				// narrows both queries to that container.
				if (_rootObjectKey.StartsWith("RPT_"))
				{
					nvcFilterGroups = "ReportGroupIsDeleted=0";
					nvcFilterReports = "ReportIsDeleted=0";
				}
				else
				{
					nvcFilterGroups = "ReportGroupIsDeleted=0 and ReportCCReports2ContainerId=" + QuoteSqlValue(_rootObjectKey);
					nvcFilterReports = "ReportIsDeleted=0 and ReportCCReports2ContainerId=" + QuoteSqlValue(_rootObjectKey);
				}

				DataTable dtGroups = GetGroups(nvcFilterGroups);
				DataTable dtReports = GetReports(nvcFilterReports);

				// Starts at depth 0, so each returned group only reports whether it has children
				// and does not carry them.
				USM_TreeNode[] nodes = GetChildrenRecursive(dtGroups, dtReports, _rootObjectTypeName, _rootObjectKey, 0);

				return nodes;
			}
			catch (Exception _exp)
			{
				// Errors are logged by message only, and the caller gets null, the same result as
				// an unexpanded node.
				logger.Error("GetChildren exception : {0}", _exp.Message);
				return null;
			}
			finally
			{
				if (dsGroups != null)
				{
					dsGroups.Clear();
					dsGroups.Dispose();
					dsGroups = null;
				}
				if (dsReports != null)
				{
					dsReports.Clear();
					dsReports.Dispose();
					dsReports = null;
				}
			}
		}

		private USM_TreeNode[] GetChildrenRecursive(DataTable _dtGroups, DataTable _dtReports, string _rootObjectTypeName, string _rootObjectKey, int _depth)
		{
			logger.Debug("GetChildrenRecursive(_rootObjectTypeName=" + _rootObjectTypeName + ",_rootObjectKey=" + _rootObjectKey);

			USM_TreeNode[] nodes = null;
			try
			{
				// Default selection is the top level: rows whose parent id is NULL or 0.
				DataRow[] drGroups = _dtGroups.Select("OwnerGroupId IS NULL OR OwnerGroupId=0");
				DataRow[] drReports = _dtReports.Select("ReportGroupId IS NULL OR ReportGroupId=0");

				logger.Debug("_rootObjectKey = " + _rootObjectKey);

				if (_rootObjectKey.StartsWith("RPT_"))
				{
					// For a group key the top-level selection is replaced. For example "RPT_42"
					// selects groups with OwnerGroupId=42 and reports with ReportGroupId=42.
					drGroups = _dtGroups.Select("OwnerGroupId=" + _rootObjectKey.Substring(4));
					drReports = _dtReports.Select("ReportGroupId=" + _rootObjectKey.Substring(4));
				}

				logger.Debug("_groupRows has " + drGroups.Length.ToString() + " rows");

				// Groups fill the front of the array; reports are added after them by the resize
				// below.
				nodes = new USM_TreeNode[drGroups.Length];

				for (int i = 0; i < nodes.Length; i++)
				{
					DataRow drGroup = drGroups[i];

					nodes[i] = new USM_TreeNode();
					nodes[i].ObjectKey = "RPT_" + drGroup["ReportGroupId"].ToString();
					nodes[i].DisplayName = drGroup["ReportGroupName"].ToString().Trim();

					if (nodes[i].DisplayName.Length == 0)
					{
						nodes[i].DisplayName = string.Format("[{0}]", nodes[i].ObjectKey);
					}

					nodes[i].ObjectType = "REPORT2_CTNR";
					nodes[i].HasChildren = true;

					// Depth 0 checks for children by looking directly for subgroups or reports
					// under the group.
					if (_depth == 0)
					{
						nodes[i].HasChildren = _dtGroups.Select("OwnerGroupId=" + drGroup["ReportGroupId"].ToString()).Length > 0 || _dtReports.Select("ReportGroupId=" + drGroup["ReportGroupId"].ToString()).Length > 0;
					}
					else if (_depth > 1 || _depth < 0)
					{
						nodes[i].Children = GetChildrenRecursive(_dtGroups, _dtReports, nodes[i].ObjectType, nodes[i].ObjectKey, _depth - 1);
						nodes[i].HasChildren = nodes[i].Children != null && nodes[i].Children.Length > 0;
					}
					else if (_depth == 1)
					{
						// Depth 1 looks one level further down only to set HasChildren; the
						// grandchildren are not attached.
						USM_TreeNode[] grandkids = GetChildrenRecursive(_dtGroups, _dtReports, nodes[i].ObjectType, nodes[i].ObjectKey, 0);
						nodes[i].HasChildren = (grandkids != null && grandkids.Length > 0);
					}

				}

				int oldLength = nodes.Length;

				if (drReports.Length > 0)
				{

					Array.Resize(ref nodes, oldLength + drReports.Length);

					for (int i = oldLength; i < nodes.Length; i++)
					{
						DataRow drReport = drReports[i - oldLength];

						nodes[i] = new USM_TreeNode();

						nodes[i].ObjectKey = "RPT_" + drReport["ReportId"].ToString();
						nodes[i].DisplayName = drReport["Reportname"].ToString().Trim();

						if (nodes[i].DisplayName.Length == 0)
						{
							nodes[i].DisplayName = string.Format("[{0}]", nodes[i].ObjectKey);
						}

						nodes[i].ObjectType = "REPORT2";

						// Maps the ReportType column to a node type. A value not listed here keeps
						// the plain "REPORT2" type.
						if (drReport["ReportType"].ToString() == "Questionnaire")
						{
							nodes[i].ObjectType = "REPORT2QPRINT";
						}
						else if (drReport["ReportType"].ToString() == "CallResult")
						{
							nodes[i].ObjectType = "REPORT2_CALLRESULT";
						}
						else if (drReport["ReportType"].ToString() == "CrossTab")
						{
							nodes[i].ObjectType = "REPORT2_CROSSTAB";
						}
						else if (drReport["ReportType"].ToString() == "Quotas")
						{
							nodes[i].ObjectType = "REPORT2_QUOTAS";
						}
						else if (drReport["ReportType"].ToString() == "Monitoring")
						{
							nodes[i].ObjectType = "REPORT2_MONITORING";
						}
						else if (drReport["ReportType"].ToString() == "OpenEnd")
						{
							nodes[i].ObjectType = "REPORT2_OPENEND";
						}
						else if (drReport["ReportType"].ToString() == "CapiTracking")
						{
							nodes[i].ObjectType = "REPORT2_CAPITRACKING";
						}
						else if (drReport["ReportType"].ToString() == "PauseTime")
						{
							nodes[i].ObjectType = "REPORT2_PAUSETIME";
						}
						else if (drReport["ReportType"].ToString() == "CallInbound")
						{
							nodes[i].ObjectType = "REPORT2_CALLINBOUND";
						}

						// Reports are always leaves.
						nodes[i].HasChildren = false;
					}
				}

			}
			catch (Exception _exp)
			{
				logger.Error("GetChildrenRecursive exception : {0}", _exp.Message);
				nodes = null;
			}

			// An empty level is returned as null, so callers test for null and never for an empty
			// array.
			if (nodes != null && nodes.Length == 0)
			{
				return null;
			}

			return nodes;
		}

		public USM_TreeNode[] GetUpperHierarchy(string _childObjectTypeName, string _childObjectTypeKey, DataTable _dtReportGroups)
		{
			logger.Debug("GetUpperHierarchy(_childObjectTypeName=" + _childObjectTypeName + ",_childObjectTypeKey=" + _childObjectTypeKey + ")");

			// The caller supplies the group table. Passing null gives just the root container node
			// for the key.
			return GetUpperHierarchyRecursive(_dtReportGroups, _childObjectTypeName, _childObjectTypeKey);
		}

		private USM_TreeNode[] GetUpperHierarchyRecursive(DataTable _dtGroups, string _childObjectTypeName, string _childObjectTypeKey)
		{
			logger.Debug("GetUpperHierarchyRecursive(_childObjectTypeName=" + _childObjectTypeName + ",_childObjectTypeKey=" + _childObjectTypeKey + ")");

			USM_TreeNode[] nodes = null;

			// A key without the "RPT_" prefix is a container id and ends the climb as a single
			// root node with the display name "##REPORT2##".
			if (!_childObjectTypeKey.StartsWith("RPT_") || _dtGroups == null)
			{
				nodes = new USM_TreeNode[1];

				nodes[0] = new USM_TreeNode();
				nodes[0].ObjectKey = _childObjectTypeKey;
				nodes[0].DisplayName = "##REPORT2##";
				nodes[0].ObjectType = "REPORT2_CTNR";

				return nodes;
			}

			string parentGroupId = "";
			bool parentCCItem = false;

			// Every report node type produced by GetChildrenRecursive is accepted here.
			if (string.Compare("REPORT2", _childObjectTypeName, true) == 0 ||
				string.Compare("REPORT2QPRINT", _childObjectTypeName, true) == 0 ||
				string.Compare("REPORT2_CALLRESULT", _childObjectTypeName, true) == 0 ||
				string.Compare("REPORT2_CROSSTAB", _childObjectTypeName, true) == 0 ||
				string.Compare("REPORT2_QUOTAS", _childObjectTypeName, true) == 0 ||
				string.Compare("REPORT2_MONITORING", _childObjectTypeName, true) == 0 ||
				string.Compare("REPORT2_OPENEND", _childObjectTypeName, true) == 0 ||
				string.Compare("REPORT2_CAPITRACKING", _childObjectTypeName, true) == 0 ||
				string.Compare("REPORT2_PAUSETIME", _childObjectTypeName, true) == 0 ||
				string.Compare("REPORT2_CALLINBOUND", _childObjectTypeName, true) == 0)
			{
				// The report row is fetched again from the database. Its group, which must match
				// exactly one row, becomes the parent; for "RPT_15" the filter is ReportId='15'.
				DataTable dtReport = GetReports("ReportId=" + QuoteSqlValue(_childObjectTypeKey.Substring(4)));
				if (dtReport.Rows.Count == 1)
				{
					DataRow[] drGroup = _dtGroups.Select("ReportGroupId=" + dtReport.Rows[0]["ReportGroupId"].ToString());
					if (drGroup.Length == 1)
					{
						parentGroupId = drGroup[0]["ReportGroupId"].ToString();
					}
					else
					{
						throw new Exception("Report with Id=" + _childObjectTypeKey + " has unknown parent group id!");
					}
				}
				else
				{
					throw new Exception("Could not find report with Id=" + _childObjectTypeKey + " from Reporting database");
				}
			}
			else if (string.Compare("REPORT2_CTNR", _childObjectTypeName, true) == 0)
			{
				DataRow[] drGroup = _dtGroups.Select("ReportGroupId=" + _childObjectTypeKey.Substring(4));

				if (drGroup.Length == 1)
				{
					// Only DBNull marks a top-level group, whose parent is its container id. An
					// OwnerGroupId of 0 goes through the group lookup below.
					if (drGroup[0]["OwnerGroupId"] == DBNull.Value)
					{
						parentGroupId = drGroup[0]["ReportCCReports2ContainerId"].ToString();
						parentCCItem = true;
					}
					else
					{
						parentGroupId = drGroup[0]["OwnerGroupId"].ToString();
						parentCCItem = false;
					}
				}
				else
				{
					throw new Exception("ReportGroup with Id=" + _childObjectTypeKey + " has unknown parent group id!");
				}
			}

			// An unrecognised type name leaves parentGroupId empty, and the method returns null.
			if (parentGroupId != "")
			{
				if (!parentCCItem)
				{

					DataRow[] drParentGroups = _dtGroups.Select("ReportGroupId=" + parentGroupId);
					if (drParentGroups.Length > 0)
					{
						DataRow drParentGroup = drParentGroups[0];

						nodes = new USM_TreeNode[1];

						nodes[0] = new USM_TreeNode();
						nodes[0].ObjectKey = "RPT_" + drParentGroup["ReportGroupId"].ToString();
						nodes[0].DisplayName = drParentGroup["ReportGroupName"].ToString().Trim();

						if (nodes[0].DisplayName.Length == 0)
						{
							nodes[0].DisplayName = string.Format("[{0}]", nodes[0].ObjectKey);
						}

						nodes[0].ObjectType = "REPORT2_CTNR";

						// Recursion continues until a top-level group points at its container,
						// which yields the terminating "##REPORT2##" node.
						nodes[0].Parents = GetUpperHierarchyRecursive(_dtGroups, nodes[0].ObjectType, nodes[0].ObjectKey);

						return nodes;
					}
				}
				else
				{
					nodes = new USM_TreeNode[1];

					nodes[0] = new USM_TreeNode();
					nodes[0].ObjectKey = parentGroupId;
					nodes[0].DisplayName = "##REPORT2##";
					nodes[0].ObjectType = "REPORT2_CTNR";

					return nodes;
				}
			}

			// Also reached when a parent group id is not found in the table. Exceptions thrown
			// above are not caught in this method.
			return null;

		}
	}
}
