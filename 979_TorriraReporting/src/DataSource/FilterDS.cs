/*
 * Reads saved filter definitions, joined to their project names, from the system database and
 * shapes them for the generic report request in SessionInformation. Each query method opens its
 * own client from DbConnection.CreateTorriraSystemDbClient and disposes it in a finally block; on
 * an exception it logs and returns null. GetGenericSelected and GetGenericAvailable build their
 * SQL or filter text from the request's ProjectFilters and Projects. They then rely on the private
 * query helpers, which add a FullPath column looked up from
 * Manager.Projects.GetProjectsWithFullPath. Requested project filters with no stored definition
 * come back as placeholder rows flagged Invalid.
 */
using System;
using System.Data;
using Torrira.Common.DataAccessLayer;
using Torrira.Data.Reporting;


namespace Torrira.Reporting.DataSource
{
	public class FilterDS
	{
		/// <summary>
		/// Returns every filter definition with its project name. The left join keeps definitions
		/// whose ProjectID matches no object and leaves ProjectName null for them.
		/// </summary>
		public static DataSet GetAll()
		{
			VxDbClient torriraSystemClient = null;
			string sqlSelect = "SELECT [FilterID], [ProjectID], [FilterTitle], [Name] as [ProjectName], [DataXML] FROM FiltersDefinition left join tblObjects on tblObjects.[k_Id] = FiltersDefinition.[ProjectID]";

			try
			{
				torriraSystemClient = DbConnection.CreateTorriraSystemDbClient();
				return torriraSystemClient.ExecuteQuery(sqlSelect);
			}
			catch (Exception ex)
			{
				ReportLog.Logger.ErrorException(ex.Message, ex);
			}
			finally
			{
				if (torriraSystemClient != null)
				{
					torriraSystemClient.Dispose();
					torriraSystemClient = null;
				}
			}

			return null;
		}

		/// <summary>
		/// Turns each requested pair into an OR clause and loads the matching rows. For example,
		/// filter 3 in project 7 and filter 4 in project 9 give ( FilterID=3 AND ProjectID = 7 ) OR
		/// ( FilterID=4 AND ProjectID = 9 ). An empty ProjectFilters list returns the empty table
		/// without a query.
		/// </summary>
		public static DataSet GetGenericSelected()
		{
			string _sqlFilter = string.Empty;

			try
			{
				if(SessionInformation.CurrentGenericReportRequest.Report.ProjectFilters.Count == 0)
				{
					return GenerateEmptyDataSet();
				}

				foreach (Torrira.Reporting.GenericReportRequest.xml.ProjectFilter _projectFilter in SessionInformation.CurrentGenericReportRequest.Report.ProjectFilters)
				{
					if (!string.IsNullOrEmpty(_sqlFilter))
					{
						_sqlFilter += " OR ";
					}
					_sqlFilter += string.Format("( FilterID={0} AND ProjectID = {1} )", _projectFilter.filterId, _projectFilter.projectId);
				}

				DataSet _ds = GetByProjectAndFilter(_sqlFilter);

				if (_ds != null && _ds.Tables.Count > 0)
				{
					// Pairs missing from the result are marked valid = false on the session
					// request. They are appended as Invalid = 1 rows built from the request's own
					// title, name and path. Setting FullPath works because GetByProjectAndFilter
					// added that column.
					_ds.Tables[0].Columns.Add("Invalid", Type.GetType("System.Int32"));
					foreach (Torrira.Reporting.GenericReportRequest.xml.ProjectFilter _projectFilter in SessionInformation.CurrentGenericReportRequest.Report.ProjectFilters)
					{
						if (_ds.Tables[0].Select(string.Format("ProjectID='{0}' AND FilterID='{1}'", _projectFilter.projectId, _projectFilter.filterId)).Length == 0)
						{
							_projectFilter.valid = false;
							DataRow _newNataRow = _ds.Tables[0].NewRow();
							_newNataRow["Invalid"] = 1;
							_newNataRow["ProjectID"] = _projectFilter.projectId;
							_newNataRow["FilterID"] = _projectFilter.filterId;
							_newNataRow["FilterTitle"] = _projectFilter.title;
							_newNataRow["ProjectName"] = _projectFilter.name;
                            _newNataRow["FullPath"] = _projectFilter.path;
							_ds.Tables[0].Rows.Add(_newNataRow);
						}
					}					
				}

				return _ds;
			}
			catch (Exception ex)
			{
				ReportLog.Logger.ErrorException(ex.Message, ex);
			}

			return null;
		}

		/// <summary>
		/// Loads filters for the selected projects, then passes one FilterID expression per
		/// requested project filter to DataUtils.ApplyFilter, in request order. With no project
		/// filters, the loaded set is returned as it is.
		/// </summary>
		public static DataSet GetGenericAvailable()
		{
			DataSet _ds = null;
			try
			{
				_ds = GetForSelectedProjects();
				foreach (Torrira.Reporting.GenericReportRequest.xml.ProjectFilter _projectFilter in SessionInformation.CurrentGenericReportRequest.Report.ProjectFilters)
				{
					string _filter = string.Format(" FilterID='{0}' ", _projectFilter.filterId);
					DataUtils.ApplyFilter(_ds, _filter);
				}

				return _ds;
			}
			catch (Exception ex)
			{
				ReportLog.Logger.ErrorException(ex.Message, ex);
			}
			return null;
		}

		/// <summary>
		/// Selects filters defined on the parent of any selected object. For example, ids 10 and 11
		/// fill the placeholder as k_id in (10,11), and the subquery's ParentId values become the
		/// allowed ProjectIDs. With no selected projects, the empty table is returned and no
		/// connection is opened.
		/// </summary>
		private static DataSet GetForSelectedProjects()
		{
			VxDbClient torriraSystemClient = null;
			DataSet _ds = null;
			string sqlSelect = "SELECT [FilterID], [ProjectID], [FilterTitle], [Name] as [ProjectName], [DataXML] FROM FiltersDefinition left join tblObjects on tblObjects.[k_Id] = FiltersDefinition.[ProjectID] WHERE ProjectID IN (SELECT ParentId FROM tblobjects where k_id in ({0})) ORDER BY FilterTitle";
			try
			{
				if (SessionInformation.CurrentGenericReportRequest.Report.Projects.Count == 0)
				{
					return GenerateEmptyDataSet();
				}

				string _filter = string.Empty;
				foreach (Torrira.Reporting.GenericReportRequest.xml.Project _project in SessionInformation.CurrentGenericReportRequest.Report.Projects)
				{
					if (!string.IsNullOrEmpty(_filter))
					{
						_filter += ",";
					}
					_filter += _project.id.ToString();
				}

				sqlSelect = string.Format(sqlSelect, _filter);

				torriraSystemClient = DbConnection.CreateTorriraSystemDbClient();
				_ds = torriraSystemClient.ExecuteQuery(sqlSelect);
				if (_ds != null && _ds.Tables.Count > 0)
				{
					// Each row takes FullPath from the first project row whose ID matches its
					// ProjectID. Rows with no match keep DBNull.
					DataSet _projectFullPath = Torrira.Data.Reporting.Manager.Projects.GetProjectsWithFullPath();
					_ds.Tables[0].Columns.Add("FullPath");
					if (_projectFullPath != null && _projectFullPath.Tables.Count > 0)
					{
						foreach (DataRow _dr in _ds.Tables[0].Rows)
						{
							DataRow[] _drProject = _projectFullPath.Tables[0].Select(string.Format("ID = '{0}'", _dr["ProjectID"]));
							if (_drProject != null && _drProject.Length > 0)
							{
								_dr["FullPath"] = _drProject[0]["FullPath"];
							}
						}
					}
				}

				return _ds;
			}
			catch (Exception ex)
			{
				ReportLog.Logger.ErrorException(ex.Message, ex);
			}
			finally
			{
				if (torriraSystemClient != null)
				{
					torriraSystemClient.Dispose();
					torriraSystemClient = null;
				}
			}

			return null;
		}
		/// <summary>
		/// Appends the caller's condition as the WHERE clause only when it is non-empty. An empty
		/// string therefore returns every definition, ordered by FilterTitle.
		/// </summary>
		private static DataSet GetByProjectAndFilter(string _sqlFilter)
		{
			VxDbClient torriraSystemClient = null;
			string sqlSelect = "SELECT [FilterID], [ProjectID], [FilterTitle], [Name] as [ProjectName], [DataXML] FROM FiltersDefinition left join tblObjects on tblObjects.[k_Id] = FiltersDefinition.[ProjectID]";

			try
			{
				if (!string.IsNullOrEmpty(_sqlFilter))
				{
					sqlSelect += " WHERE " + _sqlFilter;
				}
				sqlSelect += " ORDER BY FilterTitle";

				torriraSystemClient = DbConnection.CreateTorriraSystemDbClient();
				DataSet _ds = torriraSystemClient.ExecuteQuery(sqlSelect);
				if (_ds != null && _ds.Tables.Count > 0)
				{
					DataSet _projectFullPath = Torrira.Data.Reporting.Manager.Projects.GetProjectsWithFullPath();
					_ds.Tables[0].Columns.Add("FullPath");
					if (_projectFullPath != null && _projectFullPath.Tables.Count > 0)
					{
						foreach (DataRow _dr in _ds.Tables[0].Rows)
						{
							DataRow[] _drProject = _projectFullPath.Tables[0].Select(string.Format("ID = '{0}'", _dr["ProjectID"]));
							if (_drProject != null && _drProject.Length > 0)
							{
								_dr["FullPath"] = _drProject[0]["FullPath"];
							}
						}
					}
				}

				return _ds;
			}
			catch (Exception ex)
			{
				ReportLog.Logger.ErrorException(ex.Message, ex);
			}
			finally
			{
				if (torriraSystemClient != null)
				{
					torriraSystemClient.Dispose();
					torriraSystemClient = null;
				}
			}

			return null;
		}

		/// <summary>
		/// Returned when there is nothing to query; its columns are untyped and default to string.
		/// </summary>
		private static DataSet GenerateEmptyDataSet()
		{
			DataSet _ds = new DataSet();
			_ds.Tables.Add("Table1");
			_ds.Tables[0].Columns.Add("FilterID");
			_ds.Tables[0].Columns.Add("ProjectID");
            _ds.Tables[0].Columns.Add("FullPath");
			_ds.Tables[0].Columns.Add("FilterTitle");
			_ds.Tables[0].Columns.Add("DataXML");
			return _ds;
		}
    }
}
