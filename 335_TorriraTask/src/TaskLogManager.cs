/*
 * Runs the sp_GetTaskLog stored procedure on a SQL database and returns its result as a DataSet,
 * passing a project id and the user's time zone value as parameters.
 */
#region namespace

using System;
using System.Data;
using Torrira.Common.DataAccessLayer;

#endregion namespace



namespace Torrira.Task
{
	public class TaskLogManager
	{
		public static DataSet GetTasksLog(
			String _connectionString,
			Int32 _userTimeZone)
		{
			// Delegates to the three-argument overload with project id 0, so both overloads run
			// the same stored procedure.
			return GetTasksLog(_connectionString, 0, _userTimeZone);
		}
		public static DataSet GetTasksLog(
		String _connectionString,
		Int32 _projectId,
		Int32 _userTimeZone)
		{
            VxDbClient vdb = new VxDbClient(VxDbType.Sql,  _connectionString);
			VxDbParameter[] databaseParameterArray = new VxDbParameter[]
				{
					new VxDbParameter(VxDbType.Sql, "@projectId", _projectId),
					new VxDbParameter(VxDbType.Sql, "@userTimeZone", _userTimeZone),
				};

			return vdb.ExecuteStoredProc
				("sp_GetTaskLog", databaseParameterArray);
		}
	}
}
