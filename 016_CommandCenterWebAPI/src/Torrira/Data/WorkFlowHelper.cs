/*
 * Reads and writes workflows and their items in the system database. Reads call a stored procedure
 * through VxDbClient and map the first returned table into entities. Writes open a SqlConnection
 * to the primary SQL server, run the workflow procedure and then UpdateItems on the same
 * connection and transaction, commit, and only then broadcast a configuration-change event for
 * each affected workflow. The item helpers never commit themselves; any exception they rethrow
 * leaves the caller's transaction uncommitted, so a workflow row and its items are saved together
 * or not at all.
 */
namespace Torrira.Data
{
	using global::CommandCenter.Localization.Listeners;
	using DirectoryServer;
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Linq;
	using System.Net;
	using Torrira.Common.DataAccessLayer;

	public class WorkFlowHelper
	{
		/// <summary>
		/// Every message from this class goes to the logger named agentassignment.
		/// </summary>
		private static NLog.Logger Logger = NLog.LogManager.GetLogger("agentassignment");

		/// <summary>
		/// Set as CommandTimeout on every SqlCommand here, giving each procedure call up to ten
		/// minutes.
		/// </summary>
		private const int TIMEOUT_SECONDS = 600;

		/// <summary>
		/// Returns an empty sequence when the procedure yields no rows; otherwise rows are mapped
		/// lazily, each time the result is enumerated.
		/// </summary>
		public static IEnumerable<WorkflowItemEntity> GetWorkflowItems(DirectoryServerClient _dsc, int workflowId)
		{

			DataSet dataSet = new DataSet();

			try
			{
				VxDbClient dbc = _dsc.CreateSystemDbClient();

				VxDbParameter[] parameters = {
					new VxDbParameter(VxDbType.Int32, "@workflowContext", (int)_dsc.WorkingCompanyId),
					new VxDbParameter(VxDbType.Int32, "@WorkflowId",workflowId)
				};
				dataSet = dbc.ExecuteStoredProc("[VX_sp_GetWorkflowItems]", parameters);
			}
			catch (Exception ex)
			{
				Logger.Error("GetWorkflowItems> Not able to get workflow items -- exception {0}", ex.Message);
				throw ex;

			}

			IEnumerable<WorkflowItemEntity> retObj = Enumerable.Empty<WorkflowItemEntity>();

			if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
			{
				retObj = dataSet.Tables[0].Rows
					.Cast<DataRow>()
					.Select(row => WorkflowItemEntity.Map(row, null));
			}

			return retObj;
		}
		/// <summary>
		/// Maps only the first returned row; when none comes back the caller gets a new, unfilled
		/// WorkflowItemEntity rather than null.
		/// </summary>
		public static WorkflowItemEntity GetWorkflowItem(DirectoryServerClient _dsc, int workflowItemId)
		{

			DataSet dataSet = new DataSet();

			try
			{
				VxDbClient dbc = _dsc.CreateSystemDbClient();

				VxDbParameter[] parameters = {
					new VxDbParameter(VxDbType.Int32, "@workflowContext", (int)_dsc.WorkingCompanyId),
					new VxDbParameter(VxDbType.Int32, "@WorkflowItemId",workflowItemId)
				};
				dataSet = dbc.ExecuteStoredProc("[VX_sp_GetWorkflowItem]", parameters);
			}
			catch (Exception ex)
			{
				Logger.Error("GetWorkflowItem> Not able to get workflow items -- exception {0}", ex.Message);
				throw ex;

			}

			WorkflowItemEntity retObj = new WorkflowItemEntity();

			if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
			{
				retObj = WorkflowItemEntity.Map(dataSet.Tables[0].Rows[0], null);
			}

			return retObj;
		}

		public static IEnumerable<WorkflowEntity> GetWorkflows(DirectoryServerClient _dsc)
		{
			return GetAllWorkflows(_dsc);
		}

		/// <summary>
		/// Returns null when the procedure returns no row for the id; GetWorkflows calls the same
		/// helper with the default id 0.
		/// </summary>
		public static WorkflowEntity GetWorkflow(DirectoryServerClient _dsc, int workflowId)
		{
			return GetAllWorkflows(_dsc, workflowId).FirstOrDefault();
		}

		private static IEnumerable<WorkflowEntity> GetAllWorkflows(DirectoryServerClient _dsc, int workflowId = 0)
		{

			DataSet dataSet = new DataSet();

			try
			{
				VxDbClient dbc = _dsc.CreateSystemDbClient();

				VxDbParameter[] parameters = null;

				parameters = new VxDbParameter[] {
					new VxDbParameter(VxDbType.Int32, "@WorkflowContext", (int)_dsc.WorkingCompanyId),
					new VxDbParameter(VxDbType.Int32, "@WorkflowId", workflowId)
				};
				dataSet = dbc.ExecuteStoredProc("[VX_sp_GetWorkflows]", parameters);
			}
			catch (Exception ex)
			{
				Logger.Error("GetAllWorkflows> Not able to get workflow data -- exception {0}", ex.Message);
				throw ex;
			}

			IEnumerable<WorkflowEntity> retObj = Enumerable.Empty<WorkflowEntity>();

			if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
			{
				retObj = dataSet.Tables[0].Rows
					.Cast<DataRow>()
					.Select(row => WorkflowEntity.Map(row, null));
			}

			return retObj;
		}

		/// <summary>
		/// Returns BadRequest with _retValue 0 when no primary SQL server is available, without
		/// touching the database.
		/// </summary>
		public static HttpStatusCode CreateWorkflow(DirectoryServerClient _dsc, EditWorkflowEntity workflow, out int _retValue)
		{
			_retValue = 0;
			HttpStatusCode statusCode = HttpStatusCode.BadRequest;

			IVxSQLServer primarySqlServer = _dsc.GetPrimarySqlServer();
			if (primarySqlServer != null)
			{
				try
				{
					using (SqlConnection conn = new SqlConnection(primarySqlServer.SqlServer.GetConnectionString(primarySqlServer.SystemDatabase, true)))
					{
						conn.Open();
						using (SqlTransaction tran = conn.BeginTransaction())
						{
							SqlCommand command = new SqlCommand("VX_sp_CreateWorkflow", conn, tran)
							{
								CommandTimeout = TIMEOUT_SECONDS,
								CommandType = CommandType.StoredProcedure
							};
							command.Parameters.Add("@workflowContext", SqlDbType.Int).Value = (int)_dsc.WorkingCompanyId;
							command.Parameters.Add("@modifyBy", SqlDbType.Int).Value = (int)_dsc.GetSessionUser().ID;
							command.Parameters.Add("@workflowName", SqlDbType.NVarChar).Value = workflow.Name;
							// The procedure writes the new workflow's id into this output
							// parameter; it is read after ExecuteNonQuery and handed to
							// UpdateItems so new items can be attached to it.
							var identityParam = new SqlParameter("@workflowId", SqlDbType.Int);
							identityParam.Direction = ParameterDirection.Output;
							command.Parameters.Add(identityParam);
							command.ExecuteNonQuery();
							_retValue = Convert.ToInt32(identityParam.Value);

							UpdateItems(_dsc, workflow, conn, tran, _retValue);
							// Commit runs only after every item was written; if any step throws,
							// leaving the using block disposes the uncommitted transaction and
							// rolls back the workflow row too.
							tran.Commit();
							statusCode = HttpStatusCode.OK;

						}
					}

					// The broadcast happens after commit and outside the connection, so a failure
					// here reaches the generic catch below although the workflow is already saved.
					string message = string.Format("CREATE workflow name {0} with id {1}", workflow.Name, _retValue);

					// Broadcast message to all listening application instances
					_dsc.BroadcastEvent((uint)_retValue, 0, (uint)ConfigChangeFlags.CreatingEntity, message);

				}
				catch (SqlException ex)
				{
					Logger.Warn("CreateWorkflow> caugth SQL exception while updating workflow name {0}", workflow.Name);
					Logger.Warn("CreateWorkflow> SQL exception message: {0}", ex.Message);
					if (ex.Number == 2601) // duplicate workflow name
					{
						statusCode = HttpStatusCode.Conflict;
					}
					else
					{
						// Other SQL errors are logged and reported as BadRequest instead of
						// propagating, unlike UpdateWorkflow, which rethrows them.
						statusCode = HttpStatusCode.BadRequest;
					}
				}
				catch (Exception ex)
				{
					Logger.Error("CreateWorkflow> Not able to crete workflow data -- exception {0}", ex.Message);
					throw ex;
				}
			}

			return statusCode;
		}

		public static HttpStatusCode UpdateWorkflow(DirectoryServerClient _dsc, int workflowId, EditWorkflowEntity workflow)
		{
			// A zero id or missing body is rejected with PreconditionFailed before any connection
			// is opened.
			if (workflowId == 0 || workflow == null)
			{
				return HttpStatusCode.PreconditionFailed;
			}

			HttpStatusCode statusCode = HttpStatusCode.BadRequest;

			IVxSQLServer _iSqlServer = _dsc.GetPrimarySqlServer();
			try
			{
				using (SqlConnection conn = new SqlConnection(_iSqlServer.SqlServer.GetConnectionString(_iSqlServer.SystemDatabase, true)))
				{
					conn.Open();
					using (SqlTransaction tran = conn.BeginTransaction())
					{
						SqlCommand command = new SqlCommand("VX_sp_UpdateWorkflow", conn, tran)
						{
							CommandTimeout = TIMEOUT_SECONDS,
							CommandType = CommandType.StoredProcedure
						};
						SqlParameter[] prms = {
							new SqlParameter("@workflowId", workflowId),
							new SqlParameter("@modifyBy", (int)_dsc.GetSessionUser().ID),
							new SqlParameter("@workflowName", workflow.Name)
						};
						command.Parameters.AddRange(prms);
						command.ExecuteNonQuery();

						// No workflow id is passed, so a new item whose WorkflowId is 0 keeps 0;
						// new items are created with whatever WorkflowId the request set on them.
						UpdateItems(_dsc, workflow, conn, tran);
						tran.Commit();
						statusCode = HttpStatusCode.OK;

					}
				}
				string message = "UPDATE work flow  id " + workflowId.ToString();

				// Broadcast message to all listening application instances
				_dsc.BroadcastEvent((uint)workflowId, 0, (uint)ConfigChangeFlags.CreatingEntity, message);
			}
			catch (SqlException ex)
			{
				Logger.Warn("UpdateWorkflow> caugth SQL exception while updating workflow name {0} ... workflow id {1} ", workflow.Name, workflowId);
				Logger.Warn("UpdateWorkflow> SQL exception message: {0}", ex.Message);
				if (ex.Number == 2601) // duplicate workflow name
				{
					statusCode = HttpStatusCode.Conflict;
				}
				else
				{
					// Only duplicate-key errors become a status code here; every other SQL error
					// goes back to the caller.
					throw ex;
				}
			}
			catch (Exception ex)
			{
				Logger.Error("UpdateWorkflow> Not able to update workflow name {0}-- exception caught {1}", workflow.Name, ex.Message);
				throw ex;
			}
			return statusCode;

		}
		public static HttpStatusCode DeleteWorkflows(DirectoryServerClient _dsc, int[] workflowIds)
		{

			// An empty id array is rejected with PreconditionFailed before any connection is
			// opened.
			if (workflowIds.Length == 0)
			{
				return HttpStatusCode.PreconditionFailed;
			}

			HttpStatusCode statusCode = HttpStatusCode.BadRequest;

			string message = "";
			List<int> _deletedRuleIds = new List<int>();
			IVxSQLServer _iSqlServer = _dsc.GetPrimarySqlServer();
			try
			{
				using (SqlConnection conn = new SqlConnection(_iSqlServer.SqlServer.GetConnectionString(_iSqlServer.SystemDatabase, true)))
				{
					conn.Open();
					using (SqlTransaction tran = conn.BeginTransaction())
					{
						SqlCommand command = new SqlCommand("VX_sp_DeleteWorkflow", conn, tran)
						{
							CommandTimeout = TIMEOUT_SECONDS,
							CommandType = CommandType.StoredProcedure
						};
						// The command is built once and reused; only the first parameter's value
						// changes for each id in the loop.
						SqlParameter[] prms = {
								new SqlParameter("@workflowId", System.Data.SqlDbType.BigInt),
								new SqlParameter("@modifyBy", (int)_dsc.GetSessionUser().ID),
								new SqlParameter("@workflowContext",(int)_dsc.WorkingCompanyId)
							};

						command.Parameters.AddRange(prms);
						foreach (int id in workflowIds)
						{
							// Each id is deleted independently: a failure is logged and skipped,
							// the remaining ids are still tried, and the transaction is committed
							// with whatever succeeded. For ids 3, 5 and 8 where 5 fails, 3 and 8
							// are committed and broadcast and OK is returned.
							try
							{
								prms[0].Value = id;
								command.ExecuteNonQuery();
								_deletedRuleIds.Add(id);
							}
							catch (Exception ex)
							{
								Logger.Error("DeleteWorkflows> Not able to delete workflow id {0} -- exception caught {1}", id, ex.Message);
							}
						}
						tran.Commit();
						// OK is returned whenever the loop finishes, even if no id could be
						// deleted.
						statusCode = HttpStatusCode.OK;

					}
				}

				// Events are sent only for ids whose delete ran without error, and only after
				// commit.
				foreach (var _deletedId in _deletedRuleIds)
				{
					message = "DELETE work flow  id " + _deletedId.ToString();
					// Broadcast message to all listening application instances
					_dsc.BroadcastEvent((uint)_deletedId, 0, (uint)ConfigChangeFlags.CreatingEntity, message);
				}
			}
			catch (Exception ex)
			{
				Logger.Error("DeleteWorkflows> Not able to process delete workflow ids -- exception caught {0}", ex.Message);
				throw ex;
			}
			return statusCode;
		}

		/// <summary>
		/// Walks the submitted items in order and picks one action per item: a saved item (Id not
		/// 0) flagged Deleted is deleted, any other saved item is updated, and every item with Id 0
		/// is created, including one flagged Deleted. All calls share the caller's connection and
		/// transaction, and the return value is always 0.
		/// </summary>
		private static int UpdateItems(DirectoryServerClient _dsc, EditWorkflowEntity workFlow, SqlConnection conn, SqlTransaction tran, int workflowId = 0)
		{


			// Add/Update items
			foreach (var item in workFlow.WorkflowItems)
			{
				if (item.Deleted && item.Id != 0)
				{
					DeleteWorkflowItem(_dsc, item.WorkflowId, item.Id, conn, tran);
				}
				else if (item.Id != 0)
				{
					UpdateWorkflowItem(_dsc, item, conn, tran);
				}
				else
				{
					// Only CreateWorkflow passes a workflowId, so this fills in the new workflow's
					// id for items that arrived without one; an id already on the item is kept.
					if (item.WorkflowId == 0 && workflowId != 0)
					{
						item.WorkflowId = workflowId;
					}

					CreateWorkflowItem(_dsc, item, conn, tran);
				}
			}
			return 0;
		}

		/// <summary>
		/// Inserts one item inside the caller's transaction; SQL and other errors are logged and
		/// rethrown so the caller does not commit, and 0 is returned on success.
		/// </summary>
		private static int CreateWorkflowItem(DirectoryServerClient _dsc, WorkflowItemEntity workflowItem, SqlConnection conn, SqlTransaction tran)
		{

			int _newId = 0;
			try
			{
				SqlCommand command = new SqlCommand("VX_sp_CreateWorkflowItem", conn, tran)
				{
					CommandTimeout = TIMEOUT_SECONDS,
					CommandType = CommandType.StoredProcedure
				};
				var _workflowItemId = new SqlParameter("@workflowItemId", _newId) { Direction = ParameterDirection.Output };
				SqlParameter[] prms = {
								new SqlParameter("@workflowContext", (int)_dsc.WorkingCompanyId),
								new SqlParameter("@modifyBy", (int)_dsc.GetSessionUser().ID),
								new SqlParameter("@workflowId", workflowItem.WorkflowId),
								new SqlParameter("@workFlowItemProjectId", workflowItem.ProjectId),
								new SqlParameter("@workFlowItemPriority", workflowItem.Priority),
								new SqlParameter("@workFlowItemProntoId ", workflowItem.ProntoModuleId),
								new SqlParameter("@workFlowItemCatiId",workflowItem.CatiModuleId),
								new SqlParameter("@workFlowItemSampleGroup",workflowItem.SampleGroup),
								_workflowItemId
							};
				command.Parameters.AddRange(prms);
				command.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				Logger.Warn("CreateWorkFlowItem> caugth SQL exception while creating workflow assignment for cati module {0} and Telepphony module name {1} ", workflowItem.CatiModuleName, workflowItem.ProntoModuleName);
				Logger.Warn("CreateWorkFlowItem> SQL exception message: {0}", ex.Message);
				throw ex;
			}
			catch (Exception ex)
			{
				Logger.Error("CreateWorkFlowItem> Not able to update workflow data -- SQL exception message {0}", ex.Message);
				throw ex;
			}
			return 0;
		}

		private static int UpdateWorkflowItem(DirectoryServerClient _dsc, WorkflowItemEntity workflowItem, SqlConnection conn, SqlTransaction tran)
		{
			// Null input returns -1 without touching the database; UpdateItems ignores return
			// values, so the remaining items are still processed.
			if (_dsc == null || workflowItem == null)
			{
				Logger.Error("UpdateWorkFlowItem> Not able create work flow assignment. Invalid imnput parameters");
				return -1;
			}

			try
			{

				SqlCommand command = new SqlCommand("VX_sp_UpdateWorkflowItem", conn, tran)
				{
					CommandTimeout = TIMEOUT_SECONDS,
					CommandType = CommandType.StoredProcedure
				};
				// The item is identified by its own Id alone; unlike the create call, no workflow
				// id or workflow context is sent.
				SqlParameter[] prms = {
								new SqlParameter("@workflowItemId", workflowItem.Id),
								new SqlParameter("@modifyBy", (int)_dsc.GetSessionUser().ID),
								new SqlParameter("@workFlowItemProjectId", workflowItem.ProjectId),
								new SqlParameter("@workFlowItemPriority", workflowItem.Priority),
								new SqlParameter("@workFlowItemProntoId ", workflowItem.ProntoModuleId),
								new SqlParameter("@workFlowItemCatiId",workflowItem.CatiModuleId),
								new SqlParameter("@workFlowItemSampleGroup",workflowItem.SampleGroup)
							};
				command.Parameters.AddRange(prms);
				command.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				Logger.Warn("UpdateWorkFlowItem> caugth SQL exception while updating workflow assignment for cati module {0} and Telepphony module name {1} ", workflowItem.CatiModuleName, workflowItem.ProntoModuleName);
				Logger.Warn("UpdateWorkFlowItem> SQL exception message: {0}", ex.Message);
				throw ex;
			}
			catch (Exception ex)
			{
				Logger.Error("UpdateWorkFlowItem> Not able to update workflow data -- SQL exception message {0}", ex.Message);
				throw ex;
			}
			return 0;
		}
		private static int DeleteWorkflowItem(DirectoryServerClient _dsc, int workflowId, int workflowItemId, SqlConnection conn, SqlTransaction tran)
		{
			// An id of 0 returns -1 without a database call; UpdateItems only calls this for items
			// whose Id is not 0.
			if (workflowItemId == 0)
			{
				return -1;
			}
			try
			{
				SqlCommand command = new SqlCommand("VX_sp_DeleteWorkflowItem", conn, tran)
				{
					CommandTimeout = TIMEOUT_SECONDS,
					CommandType = CommandType.StoredProcedure
				};
				SqlParameter[] prms = {
								new SqlParameter("@workflowItemId", workflowItemId),
								new SqlParameter("@modifyBy", (int)_dsc.GetSessionUser().ID),
								new SqlParameter("@workflowContext",(int)_dsc.WorkingCompanyId)
							};
				command.Parameters.AddRange(prms);
				command.ExecuteNonQuery();

			}
			catch (Exception ex)
			{

				// The log reports the parent workflow id passed in, not the item id.
				Logger.Error("Delete> Not able to modify workflow item id {0} -- exception caught {1}", workflowId, ex.Message);
				throw ex;
			}

			return 0;
		}
	}
}
