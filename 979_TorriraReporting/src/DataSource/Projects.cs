#region Directives

using System;
using System.Data;
using NLog;
using System.Collections.Generic;
using Torrira.Data.Reporting;

#endregion

namespace Torrira.Reporting.DataSource
{
	public class Projects
	{
		public Projects()
		{
		}

		static string ContextGroupId
		{
			// Combines the group prefix with the working company id. It is the NodeId of the
			// single root node and the ParentNodeId of every top-level group.
			get { return ReportCreationPage.GroupNodePrefix + Manager.DirectoryServerClient.WorkingCompanyId; }
		}

		/// <summary>
		/// Each read builds a new empty table, so callers never share rows.
		/// </summary>
		static DataTable SelectedSchema
		{
			get
			{
				DataTable dt = new DataTable();
				dt.Columns.Add("Id", Type.GetType("System.Int32"));
				dt.Columns.Add("Name", Type.GetType("System.String"));
				dt.Columns.Add("FullPath", Type.GetType("System.String"));
				dt.Columns.Add("FindProjectUrl", Type.GetType("System.String"));
				return dt;
			}
		}

		/// <summary>
		/// Column layout of the tree table. NodeId, ParentNodeId and NodeType drive the tree, and
		/// Id carries the numeric group or project id.
		/// </summary>
		static DataTable ProjectTreeSchema
		{
			get
			{
				DataTable dt = new DataTable();
				dt.Columns.Add("NodeId", Type.GetType("System.String"));
				dt.Columns.Add("NodeLabel", Type.GetType("System.String"));
				dt.Columns.Add("ParentNodeId", Type.GetType("System.String"));
				dt.Columns.Add("NodeType", Type.GetType("System.String"));
				dt.Columns.Add("Icon", Type.GetType("System.String"));
				dt.Columns.Add("Id", Type.GetType("System.Int32"));
				dt.Columns.Add("ParentId", Type.GetType("System.Int32"));
				return dt;
			}
		}

		/// <summary>Retreives all projects</summary>
		/// <returns>DataSet containing projects</returns>
		public static DataSet GetAll()
		{
			// Every public getter logs and returns null on failure, so callers must handle null.
			try
			{
				return Manager.Projects.DataSet;
			}
			catch (Exception ex)
			{
				ReportLog.Logger.ErrorException(ex.Message, ex);
				return null;
			}
		}

		/// <summary>
		/// Gets all projects by groups
		/// </summary>
		/// <returns>
		/// returns dataset of all projects
		/// </returns>
		public static DataSet GetGroupedProjects()
		{
			return GetGroupedProjects(false, false);
		}

		/// <summary>
		/// Gets all projects by groups
		/// </summary>
		/// <returns>
		/// returns dataset of all projects
		/// </returns>
		public static DataSet GetGroupedProjectsWithModules()
		{
			return GetGroupedProjects(true, false);
		}

		/// <summary>
		/// Gets all projects by groups
		/// </summary>
		/// <returns>
		/// returns dataset of all projects
		/// </returns>
		public static DataSet GetGroupedProjects(bool _includeModules, bool _includeIVRModules)
		{
			try
			{
				// Portal users get a tree built from their allowed project list.
				// _includeIVRModules plays no part in this path.
				if (SessionInformation.IsVICPortalMode) return GetProjectsForVICPortalUser(DefaultSessionInformationProvider.GetInstance().TorriraPortalUserAllowedProjects, _includeModules);

				DataSet _resultDS = new DataSet();
				// Built fresh on each call, and the root context node is always the first row.
				DataTable _dt = ProjectTreeSchema;
				_resultDS.Tables.Add(_dt);
				//Grab the Group/Projects
				AddContextGroup(_dt); //Add the Torrira/Etc to the tree
				DataSet groupsDS = Manager.ProjectGroups.DataSet;
				DataSet projsDS = Manager.Projects.DataSet;
				//Grab all projects, regardless of permissions, we'll iterate trough them manually
				DataTable projDbIds = Manager.Projects.GetProjectsDbId();
				DataTable nonModules = null;
				if (_includeModules)
					nonModules = Manager.Projects.GetProjectsNonModuleId();

				DataTable ivrModules = null;
				if (_includeIVRModules)
					ivrModules = Manager.Projects.GetProntoIVRModuleId();

				bool CheckProjectDBExists = true;

				//Add the parent ID field in the dataset of project dbids
				DataColumn pIdCol = new DataColumn("ParentId");
				pIdCol.DataType = Type.GetType("System.Int32");
				projDbIds.Columns.Add(pIdCol);
				foreach (DataRow dr in projDbIds.Rows)
				{
					// Copy each project's ParentId onto its database-id row so that groups can be
					// matched below. A row with no matching project keeps DBNull, and the
					// "ParentId=" selects never match it.
					DataRow[] drAll = projsDS.Tables[0].Select("Id=" + dr["Id"]);
					if (drAll.Length > 0)
						dr["ParentId"] = drAll[0]["ParentId"];
				}

				//Sort the group and project data by name
				groupsDS.Tables[0].DefaultView.Sort = "Name";
				projsDS.Tables[0].DefaultView.Sort = "Name";

                // The trace timings use TimeSpan.Milliseconds, which is only the millisecond
                // component (0–999) and not the total elapsed time.
                DateTime timeStart = DateTime.UtcNow;
                ReportLog.Logger.Trace($"inside GetGroupedProjects before the foreach Time Start: {timeStart}");
				//Start building the hierarchical grouped projects/modules/datasets
				foreach (DataRowView grp in groupsDS.Tables[0].DefaultView)
				{
					//Group (Project Group) IDs are prefixed with "group" to ensure we know the difference when we send back the project ID we selected
					string currentGroupId = ReportCreationPage.GroupNodePrefix + grp["Id"];
					// For a root group, grp["ParentId"] is DBNull and concatenates as an empty
					// string. The check below replaces it with the context node.
					string parentGroupId = ReportCreationPage.GroupNodePrefix + grp["ParentId"];
					if (grp["ParentId"] == DBNull.Value)
						parentGroupId = ""; //Root!
					DataRow parentGroup = _dt.NewRow();
					parentGroup["Id"] = grp["Id"];
					parentGroup["ParentId"] = grp["ParentId"];
					parentGroup["NodeLabel"] = grp["Name"].ToString();
					if (parentGroupId != "") //Ugh
						parentGroup["ParentNodeId"] = parentGroupId;
					else
					{
						parentGroup["ParentNodeId"] = ContextGroupId;
						// Only the root group literally named "Projects" gets a translated label.
						if ((parentGroup["NodeLabel"]).ToString() == "Projects") parentGroup["NodeLabel"] = ReportingBasePage.Translate("Projects");
					}

					// This is reset for every group so that a failed check does not suppress
					// modules of later groups. Groups with no database row count as existing.
					CheckProjectDBExists = true;

					// A group that owns a project database row is shown as an Object node carrying
					// that database id instead of its group id. Only the first match is used.
					DataRow[] dbIds = projDbIds.Select("ParentId=" + grp["Id"]);
					if (dbIds.Length > 0)
					{
						//The normal behavior we want is to check integrity of the dataset
						ReportLog.Logger.Trace($"inside GetGroupedProjects CheckProjectDBExists checked for ({("Torrira_Project_" + dbIds[0]["Id"])}) Time: {(DateTime.UtcNow-timeStart).Milliseconds}");
						// If the project database check fails, the group row is never added and
						// its module loops are skipped. Any rows already pointing at it as their
						// parent are left orphaned, and CleanRowsWithInvalidParentId removes them
						// later.
						CheckProjectDBExists = Manager.CheckProjectDBExists((int)dbIds[0]["Id"], "Torrira_Project_" + dbIds[0]["Id"]);
						ReportLog.Logger.Trace($"inside GetGroupedProjects CheckProjectDBExists checked for ({("Torrira_Project_" + dbIds[0]["Id"])}) Time: {(DateTime.UtcNow-timeStart).Milliseconds}");
						if (CheckProjectDBExists)
						{
							parentGroup["Id"] = dbIds[0]["Id"];
							parentGroup["NodeId"] = ReportCreationPage.ObjectNodePrefix + dbIds[0]["Id"];
							parentGroup["NodeType"] = "Object";
							parentGroup["Icon"] = "~/icons/ico16_projects.gif";
							_dt.Rows.Add(parentGroup);
						}
					}
					else
					{
						//The default behavior, just leave the grouping in place and store non project datasets in the group.
						parentGroup["NodeId"] = currentGroupId;
						parentGroup["NodeType"] = "ObjectGroup";
						parentGroup["Icon"] = "~/icons/ico16_group.gif";
						_dt.Rows.Add(parentGroup);
					}

					//Presumable, the custom DS on the server will have the structure expected, and will not have child groups
					if (CheckProjectDBExists && _includeModules)
					{
						//We will re-use the project CUSTOM collection, but our "filter" only contains projects belonging to the current group in the for loop (grp)
						projsDS.Tables[0].DefaultView.RowFilter = "ParentId=" + grp["Id"];

						foreach (DataRowView proj in projsDS.Tables[0].DefaultView)
						{
							string currentProjectId = ReportCreationPage.ObjectNodePrefix + proj["Id"];
							// nonModules is only loaded when _includeModules is true, which this
							// branch guarantees. Projects listed in it are skipped.
							bool BypassAddingModule = (nonModules.Select("Id=" + proj["Id"]).Length > 0 ? true : false);
							if (!BypassAddingModule)
							{
								DataRow newRow = _dt.NewRow();
								newRow["Id"] = proj["Id"];
								newRow["ParentId"] = proj["ParentId"];
								newRow["NodeId"] = currentProjectId;
								newRow["NodeLabel"] = proj["Name"].ToString();
								newRow["ParentNodeId"] = parentGroup["NodeId"];
								newRow["NodeType"] = "Object";
								newRow["Icon"] = "~/icons/ico16_module.png";
								_dt.Rows.Add(newRow);
							}
						}
					}

					if (CheckProjectDBExists && _includeIVRModules)
					{
						//We will re-use the project CUSTOM collection, but our "filter" only contains projects belonging to the current group in the for loop (grp)
						projsDS.Tables[0].DefaultView.RowFilter = "ParentId=" + grp["Id"];

						foreach (DataRowView proj in projsDS.Tables[0].DefaultView)
						{
							string currentProjectId = ReportCreationPage.ObjectNodePrefix + proj["Id"];
							// The test is the reverse of the module loop above. Only projects that
							// appear in ivrModules get a node.
							bool BypassAddingModule = (ivrModules.Select("Id=" + proj["Id"]).Length > 0 ? false : true);
							if (!BypassAddingModule)
							{
								DataRow newRow = _dt.NewRow();
								newRow["Id"] = proj["Id"];
								newRow["ParentId"] = proj["ParentId"];
								newRow["NodeId"] = currentProjectId;
								newRow["NodeLabel"] = proj["Name"].ToString();
								newRow["ParentNodeId"] = parentGroup["NodeId"];
								newRow["NodeType"] = "Object";
								newRow["Icon"] = "~/icons/ico16_module.png";
								_dt.Rows.Add(newRow);
							}
						}
					}
				}
				ReportLog.Logger.Trace($"inside GetGroupedProjects CheckProjectDBExists ended Time: {(DateTime.UtcNow-timeStart).Milliseconds}");
				// This must run after every row has been added, because a parent row may be added
				// after its children. Running it earlier would purge valid nodes.
				CleanRowsWithInvalidParentId(_resultDS);

				ReportLog.Logger.Trace($"inside GetGroupedProjects CleanRowsWithInvalidParentId ended Time: {(DateTime.UtcNow-timeStart).Milliseconds}");

				Manager.PrintPerformanceLogs(true); 


				return _resultDS;
			}
			catch (Exception ex)
			{
				ReportLog.Logger.ErrorException(ex.Message, ex);
				return null;
			}
		}

		/// <summary> Gets all projects by groups on demand</summary>
		/// <returns>returns dataset of all projects</returns>
		public static DataSet GetGroupedProjectsOnDemand(bool _includeModules, bool _includeIVRModules, string _ownerNodeId)
		{
			try
			{
				DataSet _resultDS = new DataSet();
				DataTable _dt = ProjectTreeSchema;
				_resultDS.Tables.Add(_dt);
				//Grab the Group/Projects
				if (String.IsNullOrEmpty(_ownerNodeId))
				{
					//This gets called from the Action "GetRootProjects" on the ProjectTree control
					//Get the cached context(Torrira) group
					AddContextGroup(_dt); //Add the Torrira/Etc to the tree
					return _resultDS;
				}

				//This call is to populate a node, so we just get the "branch" on demand
				//But, we cannot query the directory, so we need to check in the session
				DataSet groupsDS = Manager.SessionInformationProvider.GetSessionObject("CCProjectGroups", null) as DataSet;
				if (groupsDS == null)
				{
					groupsDS = Manager.ProjectGroups.DataSet;
					Manager.SessionInformationProvider.SetSessionObject("CCProjectGroups", groupsDS);
				}
				DataSet projsDS = Manager.SessionInformationProvider.GetSessionObject("CCProjects", null) as DataSet;
				if (projsDS == null)
				{
					projsDS = Manager.Projects.DataSet;
					Manager.SessionInformationProvider.SetSessionObject("CCProjects", projsDS);
				}

				DataTable nonModules = null;
				if (_includeModules)
					nonModules = Manager.Projects.GetProjectsNonModuleId();

				DataTable ivrModules = null;
				if (_includeIVRModules)
					ivrModules = Manager.Projects.GetProntoIVRModuleId();


				//Grab all projects, regardless of permissions, we'll iterate trough them manually
				DataTable projDbIds = Manager.SessionInformationProvider.GetSessionObject("CCProjectDBIds", null) as DataTable;
				// The ParentId column is added only when the table is first built. The cached copy
				// already has it, and adding it again would throw a duplicate-column error.
				if (projDbIds == null)
				{
					projDbIds = Manager.Projects.GetProjectsDbId();
					//Add the parent ID field in the dataset of project dbids
					DataColumn pIdCol = new DataColumn("ParentId");
					pIdCol.DataType = Type.GetType("System.Int32");
					projDbIds.Columns.Add(pIdCol);
					foreach (DataRow dr in projDbIds.Rows)
					{
						DataRow[] drAll = projsDS.Tables[0].Select("Id=" + dr["Id"]);
						if (drAll.Length > 0)
							dr["ParentId"] = drAll[0]["ParentId"];
					}
					Manager.SessionInformationProvider.SetSessionObject("CCProjectDBIds", projDbIds);
				}

				//Sort the group and project data by name
				groupsDS.Tables[0].DefaultView.Sort = "Name";
				projsDS.Tables[0].DefaultView.Sort = "Name";

				// _ownerNodeId is non-empty at this point, since the empty case returned above.
				if (!String.IsNullOrEmpty(_ownerNodeId))
				{
					//Filter by _ownerNode:
					if (ContextGroupId == _ownerNodeId)
					{
						//Filter only by nulls all top (root) level group/projects
						groupsDS.Tables[0].DefaultView.RowFilter = String.Format("ParentId IS NULL ");
						projsDS.Tables[0].DefaultView.RowFilter = String.Format("ParentId IS NULL ");
					}
					else
					{
						//Otherwise, got the intended group, and the next "child" will filter based on the next group ID
						groupsDS.Tables[0].DefaultView.RowFilter = String.Format("ParentId = '{0}'", _ownerNodeId.Replace(ReportCreationPage.GroupNodePrefix, ""));
						projsDS.Tables[0].DefaultView.RowFilter = String.Format("ParentId = '{0}'", _ownerNodeId.Replace(ReportCreationPage.GroupNodePrefix, ""));
					}
				}

				//Start building the hierarchical grouped projects/modules/datasets
				foreach (DataRowView grp in groupsDS.Tables[0].DefaultView)
				{
					//Group (Project Group) IDs are prefixed with "group" to ensure we know the difference when we send back the project ID we selected
					string currentGroupId = ReportCreationPage.GroupNodePrefix + grp["Id"];
					string parentGroupId = ReportCreationPage.GroupNodePrefix + grp["ParentId"];
					if (grp["ParentId"] == DBNull.Value)
						parentGroupId = ""; //Root!
					DataRow parentGroup = _dt.NewRow();
					parentGroup["Id"] = grp["Id"];
					parentGroup["ParentId"] = grp["ParentId"];
					parentGroup["NodeLabel"] = grp["Name"].ToString();
					if (parentGroupId != "") //Ugh
						parentGroup["ParentNodeId"] = parentGroupId;
					else
						parentGroup["ParentNodeId"] = ContextGroupId;

					// Unlike GetGroupedProjects, no database existence check is made here. The
					// group is always added and its modules are always listed.
					DataRow[] dbIds = projDbIds.Select("ParentId=" + grp["Id"]);
					if (dbIds.Length > 0)
					{
						//The normal behavior we want is to check integrity of the dataset
						parentGroup["Id"] = dbIds[0]["Id"];
						parentGroup["NodeId"] = ReportCreationPage.ObjectNodePrefix + dbIds[0]["Id"];
						parentGroup["NodeType"] = "Object";
						parentGroup["Icon"] = "~/icons/ico16_projects.gif";
					}
					else
					{
						//The default behavior, just leave the grouping in place and store non project datasets in the group.
						parentGroup["NodeId"] = currentGroupId;
						parentGroup["NodeType"] = "ObjectGroup";
						parentGroup["Icon"] = "~/icons/ico16_group.gif";
					}
					_dt.Rows.Add(parentGroup);
					//Presumable, the custom DS on the server will have the structure expected, and will not have child groups
					if (_includeModules)
					{
						//We will re-use the project CUSTOM collection, but our "filter" only contains projects belonging to the current group in the for loop (grp)
						projsDS.Tables[0].DefaultView.RowFilter = "ParentId=" + grp["Id"];
						foreach (DataRowView proj in projsDS.Tables[0].DefaultView)
						{
							string currentProjectId = ReportCreationPage.ObjectNodePrefix + proj["Id"];
							bool BypassAddingModule = (nonModules.Select("Id=" + proj["Id"]).Length > 0 ? true : false);
							if (!BypassAddingModule)
							{
								DataRow newRow = _dt.NewRow();
								newRow["Id"] = proj["Id"];
								newRow["ParentId"] = proj["ParentId"];
								newRow["NodeId"] = currentProjectId;
								newRow["NodeLabel"] = proj["Name"].ToString();
								newRow["ParentNodeId"] = parentGroup["NodeId"];
								newRow["NodeType"] = "Object";
								newRow["Icon"] = "~/icons/ico16_module.png";
								_dt.Rows.Add(newRow);
							}
						}
					}
					if (_includeIVRModules)
					{
						//We will re-use the project CUSTOM collection, but our "filter" only contains projects belonging to the current group in the for loop (grp)
						projsDS.Tables[0].DefaultView.RowFilter = "ParentId=" + grp["Id"];

						foreach (DataRowView proj in projsDS.Tables[0].DefaultView)
						{
							string currentProjectId = ReportCreationPage.ObjectNodePrefix + proj["Id"];
							bool BypassAddingModule = (ivrModules.Select("Id=" + proj["Id"]).Length > 0 ? false : true);
							if (!BypassAddingModule)
							{
								DataRow newRow = _dt.NewRow();
								newRow["Id"] = proj["Id"];
								newRow["ParentId"] = proj["ParentId"];
								newRow["NodeId"] = currentProjectId;
								newRow["NodeLabel"] = proj["Name"].ToString();
								newRow["ParentNodeId"] = parentGroup["NodeId"];
								newRow["NodeType"] = "Object";
								newRow["Icon"] = "~/icons/ico16_module.png";
								_dt.Rows.Add(newRow);
							}
						}
					}
				}

				return _resultDS;
			}
			catch (Exception ex)
			{
				ReportLog.Logger.ErrorException(ex.Message, ex);
				return null;
			}
		}

		/// <summary>
		/// Projects arrive parented to a station row. Each station is removed and its project is
		/// lifted to the station's parent. Modules that hung under the station are re-pointed to
		/// the project.
		/// </summary>
		private static DataSet GetProjectsForVICPortalUser(List<int> _projectIds, bool _includeModules)
		{
			DataSet dsAllProjects = Manager.Projects.GetProjectsForVICPortalUser(_projectIds, _includeModules);

			if (dsAllProjects == null) return null;

			// Un-linking the modules
			DataView DvModules = new DataView(dsAllProjects.Tables[0], "NodeType='Module'", "ParentId", DataViewRowState.CurrentRows);
			// Rows.Find needs a primary key. Duplicate Ids in the returned table would make this
			// assignment throw.
			dsAllProjects.Tables[0].PrimaryKey = new DataColumn[] { dsAllProjects.Tables[0].Columns["Id"] };
			foreach (DataRow row in dsAllProjects.Tables[0].Rows)
			{
				// Delete only marks a row until AcceptChanges, so station rows already deleted are
				// still enumerated. Reading their columns would throw, so they are skipped.
				if ((row.RowState != DataRowState.Deleted) && (row["NodeType"].ToString().ToLower() == "project"))
				{
					// This cast throws if a project row has a null ParentId, and the caller has no
					// catch around it in this method.
					int ParentId = (int)row["ParentId"];
					// Find the Station
					DataRow DrStation = dsAllProjects.Tables[0].Rows.Find(ParentId);
					if (DrStation != null)
					{
						row["ParentId"] = DrStation["ParentId"];
						row["ParentNodeId"] = DrStation["ParentNodeId"];
						DrStation.Delete();
					}
					// Find the Modules
					foreach (DataRowView DrMod in DvModules.FindRows(ParentId))
					{
						DrMod["ParentId"] = row["Id"];
						DrMod["ParentNodeId"] = row["NodeId"];
					}
				}
			}
			// Commits the station deletions so the rows are physically removed before binding.
			dsAllProjects.AcceptChanges();
			return dsAllProjects;
		}

		/// <summary>
		/// Removes every non-root row whose ParentNodeId matches no NodeId, together with that
		/// row's direct children. Rows are gathered first because removing rows while enumerating
		/// Rows would throw.
		/// </summary>
		private static void CleanRowsWithInvalidParentId(DataSet _ds)
		{
			List<DataRow> rowsToPurge = new List<DataRow>();
			foreach (DataRow dr in _ds.Tables[0].Rows)
			{
				if (dr["NodeType"].ToString() != "ContextGroup")
				{
					if (_ds.Tables[0].Select(String.Format("NodeId = '{0}'", dr["ParentNodeId"])).Length == 0)
					{
						//Effectively if we are limited by permissions, it is possible that were orphaning nodes and child nodes
						//We need to chain them to remove them from the collection prior to binding, otherwise the project 
						//tree will never bind (parent
						rowsToPurge.Add(dr);
						// Children are matched against the table as it stood before any removal.
						foreach (DataRow childRow in _ds.Tables[0].Select(String.Format("ParentNodeId = '{0}'", dr["NodeId"])))
						{
							rowsToPurge.Add(childRow);
						}
					}
				}
			}
			foreach (DataRow dr in rowsToPurge)
			{
				_ds.Tables[0].Rows.Remove(dr);
			}
			_ds.Tables[0].AcceptChanges();
		}

		/// <summary>
		/// Adds the root node. It has no ParentNodeId and is the only ContextGroup, which
		/// CleanRowsWithInvalidParentId never purges.
		/// </summary>
		private static void AddContextGroup(DataTable _dt)
		{
			DataRow groupRow = _dt.NewRow();
			groupRow["NodeLabel"] = Manager.SessionInformationProvider.Context;
			groupRow["ParentNodeId"] = DBNull.Value;
			groupRow["NodeId"] = ContextGroupId;
			groupRow["NodeType"] = "ContextGroup";
			groupRow["Icon"] = "~/icons/ico16_torrira.gif";
			_dt.Rows.Add(groupRow);
		}

		/// <summary>Retrieves selected  projects</summary>
		/// <returns>DataSet containing project with relations</returns>
		public static DataSet GetSelected()
		{
			try
			{
				DataSet fullProjDS = Manager.Projects.GetProjectsWithFullPath();
				//Create a table here that will contain data joining several data into a set that is projects
				DataTable dt = Projects.SelectedSchema;

				//Loop through projects that are selected in the report
				foreach (Torrira.Reporting.ReportRequest.xml.Project proj in SessionInformation.CurrentReportRequest.Report.Projects)
				{
					DataRow newRow = dt.NewRow();
					newRow["Id"] = proj.id;
					//Will contain the Proj rows that exist on the DB that the report has stored
					DataRow[] drProject = fullProjDS.Tables[0].Select("Id=" + proj.id);
					if (drProject.Length > 0)
					{
						// Writes the current database name back into the session's report request,
						// so a renamed project shows its new name.
						if (proj.name != drProject[0]["Name"].ToString()) proj.name = drProject[0]["Name"].ToString();
						newRow["Name"] = drProject[0]["Name"];
						newRow["FullPath"] = drProject[0]["FullPath"];
						newRow["FindProjectUrl"] = "javascript:FindProject(" + drProject[0]["Id"] + ");";
					}
					else
					{
						//Occurs during migration of new project datasbase (tables prefixed to differentiate between ids all beginning at 1)
						DataRow[] drReport = Manager.Projects.GetProjectsWithFullPath(proj.id);
						if (drReport.Length > 0)
						{
							newRow["Name"] = drReport[0]["Name"];
							newRow["FullPath"] = drReport[0]["FullPath"];
							newRow["FindProjectUrl"] = "javascript:FindProject(" + drReport[0]["Id"] + ");";
						}
						else
						{
							// With no match anywhere, the row keeps its id but has no
							// FindProjectUrl.
							newRow["Name"] = Manager.Translate("UnknownProject");
							newRow["FullPath"] = Manager.Translate("Unfindable");
						}
					}
					dt.Rows.Add(newRow);
				}
				DataSet newDS = new DataSet();
				newDS.Tables.Add(dt);
				return newDS;
			}
			catch (Exception ex)
			{
				ReportLog.Logger.ErrorException(ex.Message, ex);
				return null;
			}
		}

		/// <summary>Retrieves selected projects for generic reporting</summary>
		/// <returns>DataSet containing project with relations</returns>
		public static DataSet GetGenericSelected()
		{
			try
			{
				DataSet fullProjDS = Manager.Projects.GetProjectsWithFullPath();
				//Create a table here that will contain data joining several data into a set that is projects
				DataTable dt = Projects.SelectedSchema;

				//Loop through projects that are selected in the report
				foreach (Torrira.Reporting.GenericReportRequest.xml.Project proj in SessionInformation.CurrentGenericReportRequest.Report.Projects)
				{
					DataRow newRow = dt.NewRow();
					newRow["Id"] = proj.id;
					//Will contain the Proj rows that exist on the DB that the report has stored
					DataRow[] drProject = fullProjDS.Tables[0].Select("Id=" + proj.id);
					if (drProject.Length > 0)
					{
						newRow["Name"] = drProject[0]["Name"];
						newRow["FullPath"] = drProject[0]["FullPath"];
						newRow["FindProjectUrl"] = "javascript:FindProject(" + drProject[0]["Id"] + ");";
					}
					else
					{
						//Occurs during migration of new project datasbase (tables prefixed to differentiate between ids all beginning at 1)
						DataRow[] drReport = Manager.Projects.GetProjectsWithFullPath(proj.id);
						if (drReport.Length > 0)
						{
							newRow["Name"] = drReport[0]["Name"];
							newRow["FullPath"] = drReport[0]["FullPath"];
							newRow["FindProjectUrl"] = "javascript:FindProject(" + drReport[0]["Id"] + ");";
						}
						else
						{
							newRow["Name"] = Manager.Translate("UnknownProject");
							newRow["FullPath"] = Manager.Translate("Unfindable");
						}
					}
					dt.Rows.Add(newRow);
				}
				DataSet newDS = new DataSet();
				newDS.Tables.Add(dt);
				return newDS;
			}
			catch (Exception ex)
			{
				ReportLog.Logger.ErrorException(ex.Message, ex);
				return null;
			}
		}

		/// <summary>Gets all projects excluding CAPIP module</summary>
		/// <returns>
		/// returns project ids without CAPIP module
		/// </returns>
		public static DataTable GetProjectsWithoutCAPIPModule()
		{
			try
			{
				// Cached per session after the first query. An empty result is cached too and is
				// not queried again.
				DataTable projectsWithoutCAPIPModule = Manager.SessionInformationProvider.GetSessionObject("ProjectsWithoutCAPIPModule", null) as DataTable;
				if (projectsWithoutCAPIPModule == null)
				{
					// Returns ids of objects that have a page with kInd 10008 and whose parent has
					// no child object with a page of kInd 1005. The LEFT JOIN with an "is null"
					// test keeps only those parents with no such child.
					string strQuery = "SELECT distinct dbmod.k_id    FROM [tblObjects] AS dbmod  " +
					"\tLEFT JOIN (SELECT distinct dbmod.k_id, dbmod.ParentId " +
					"\t\t\t\t\t\tFROM [tblObjects] AS dbmod " +
					"\t\t\t\t\t\tINNER JOIN [tblPages] AS modpg" +
					"\t\tON  modpg.[k_Id]=dbmod.[k_Id] " +
					"\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tand modpg.[kInd]=1005 " +
					"\t\t\t\t)AS omod" +
					"\t\t\t\tON  omod.[ParentId]=dbmod.[ParentId] " +
					"\tINNER JOIN [tblPages] AS modpg" +
					"\t\tON  modpg.[k_Id]=dbmod.[k_Id] " +
					"\t\t\t\t\t\t\t\t\t\tand modpg.[kInd]=10008 " +
					"\tWHERE omod.k_id is null ";
					projectsWithoutCAPIPModule = DbConnection.CreateTorriraSystemDbClient().ExecuteQuery(strQuery).Tables[0];
					Manager.SessionInformationProvider.SetSessionObject("ProjectsWithoutCAPIPModule", projectsWithoutCAPIPModule);
				}
				return projectsWithoutCAPIPModule;
			}
			catch (Exception ex)
			{
				ReportLog.Logger.ErrorException(ex.Message, ex);
				return null;
			}
		}

		/// <summary>Gets all projects excluding VCallAI module</summary>
		/// <returns>
		/// returns project ids without VCallAI module
		/// </returns>
		public static DataTable GetProjectsWithoutProntoModule()
		{
			try
			{
				DataTable projectsWithoutProntoACDModule = Manager.SessionInformationProvider.GetSessionObject("ProjectsWithoutProntoACDModule", null) as DataTable;
				if (projectsWithoutProntoACDModule == null)
				{
					// Same shape as the query above, but the excluded siblings are those with a
					// page of kInd 1001 or 1008 and Type 6.
					string strQuery = "SELECT distinct dbmod.k_id    FROM [tblObjects] AS dbmod  " +
					"\tLEFT JOIN (SELECT distinct dbmod.k_id, dbmod.ParentId " +
					"\t\t\t\t\t\tFROM [tblObjects] AS dbmod " +
					"\t\t\t\t\t\tINNER JOIN [tblPages] AS modpg" +
					"\t\tON  modpg.[k_Id]=dbmod.[k_Id] " +
					"\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tand (modpg.[kInd]=1001" +
					"                                                                 or modpg.[kInd]=1008) " +
					"\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tand modpg.[Type]=6 " +
					"\t\t\t\t)AS omod" +
					"\t\t\t\tON  omod.[ParentId]=dbmod.[ParentId] " +
					"\tINNER JOIN [tblPages] AS modpg" +
					"\t\tON  modpg.[k_Id]=dbmod.[k_Id] " +
					"\t\t\t\t\t\t\t\t\t\tand modpg.[kInd]=10008 " +
					"\tWHERE omod.k_id is null ";
					projectsWithoutProntoACDModule = DbConnection.CreateTorriraSystemDbClient().ExecuteQuery(strQuery).Tables[0];
					Manager.SessionInformationProvider.SetSessionObject("ProjectsWithoutProntoACDModule", projectsWithoutProntoACDModule);
				}
				return projectsWithoutProntoACDModule;
			}
			catch (Exception ex)
			{
				ReportLog.Logger.ErrorException(ex.Message, ex);
				return null;
			}
		}
	}

	public class ProjectGroup
	{
		public ProjectGroup()
		{
		}

		/// <summary>
		/// Retreives project group datasource
		/// </summary>
		/// <returns>datasource i.e ProjectGroup</returns>
		public static DataSet Get()
		{
			try
			{
				return Manager.ProjectGroups.DataSet;
			}
			catch (Exception ex)
			{
				ReportLog.Logger.ErrorException(ex.Message, ex);
				ReportLog.Logger.ErrorException(ex.Message, ex);
				return null;
			}
		}
	}

	public class QPrintOption
	{
		/// <summary>Retreives QPrint options datasource</summary>
		/// <returns>DataSet containin QPrint options</returns>
		public static DataSet Get()
		{
			try
			{
				return Manager.QPrintOptions.DataSet;
			}
			catch (Exception ex)
			{
				ReportLog.Logger.ErrorException(ex.Message, ex);
				return null;
			}
		}

		public QPrintOption()
		{
		}
	}
}
