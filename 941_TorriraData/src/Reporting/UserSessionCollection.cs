/*
 * Records reporting user sessions, and the actions taken in them, in the reporting database.
 * UserSessionCollection supplies the session data set and row factory to the Collection base. It
 * creates a session through RPT_sp_CreateUserSession and then fetches it by its new UserSessionId,
 * and it also reads the user action type table. Each UserSession loads its USM id and login and
 * logout dates, can stamp its logout, and adds action rows linked to its Id. Most calls are
 * wrapped in Trace lines that log the elapsed time through Manager.GetEllapsedTimeString.
 */
using System;
using System.Data;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{
	[Serializable]
	public class UserSessionCollection : Collection
	{
		private const string tableName = "UserSession";

		internal UserSessionCollection() { }

		protected override Object CreateInstance(int _id, DataRow _dataRow)
		{
			return new UserSession(_id, _dataRow);
		}

		protected override DataSet ObjectDataSet
		{
			get
			{
				ReportLog.Logger.Trace("UserSessionCollection.DataSet");
				// t1 marks the start time for the duration trace written after the query.
				DateTime t1 = DateTime.Now;

				DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetUserSessions",
					new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@nvcFilter", "")});
				ds.Tables[0].TableName = tableName;

				ReportLog.Logger.Trace("UserSessionCollection.DataSet duration: " + Manager.GetEllapsedTimeString(t1));
				return ds;
			}
		}

		public UserSession CreateUserSession(long _usmId, UserSession.ApplicationName _applicationName)
		{
			ReportLog.Logger.Trace("UserSessionCollection.CreateUserSession");
			DateTime t1 = DateTime.Now;

			VxDbClient dbClient = DbConnection.CreateReportingDbClient();

			int iNewId = 0;
			VxDbParameter outParam = new VxDbParameter(VxDbType.Sql, "@iNewId", iNewId);
			outParam.Direction = ParameterDirection.Output;

			// outParam is in the parameter list, so its Value holds the new session id once the
			// call returns.
			dbClient.ExecuteStoredProc("RPT_sp_CreateUserSession",
				new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iUSMId", _usmId),
				new VxDbParameter(VxDbType.Sql, "@nvcApplicationName", _applicationName.ToString()),
				outParam});

			ReportLog.Logger.Trace("UserSessionCollection.CreateUserSession duration: " + Manager.GetEllapsedTimeString(t1));
			// The new id is looked up through the base GetObject under the UserSessionId key and
			// cast to UserSession.
			return (UserSession)GetObject((int)outParam.Value, "UserSessionId");
		}

		#region UserActionType methods

		/// <summary>
		/// Returns the whole action type table without a filter, as a DataSet.
		/// </summary>
		public DataSet GetUserActionTypes()
		{
			ReportLog.Logger.Trace("UserSessionCollection.GetUserActionTypes");
			DateTime t1 = DateTime.Now;

			DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetUserActionTypes",
				new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@nvcFilter", "")});

			ReportLog.Logger.Trace("UserSessionCollection.GetUserActionTypes duration: " + Manager.GetEllapsedTimeString(t1));
			return ds;
		}

		public DataRow GetUserActionType(string _id)
		{
			ReportLog.Logger.Trace("UserSessionCollection.GetUserActionType");
			DateTime t1 = DateTime.Now;

			int actionTypeId;
			// A non-numeric _id leaves actionTypeId at 0 after TryParse, so "abc" filters on
			// UserActionTypeId = 0.
			int.TryParse(_id, out actionTypeId);

			DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetUserActionTypes",
				new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@nvcFilter", "UserActionTypeId = " + actionTypeId)});

			// On a match, the method returns before the duration trace below, so that trace is
			// written only when no row is found.
			if (ds.Tables[0].Rows.Count > 0)
				return ds.Tables[0].Rows[0];

			ReportLog.Logger.Trace("UserSessionCollection.GetUserActionType duration: " + Manager.GetEllapsedTimeString(t1));
			return null;
		}

		#endregion
	}

	[Serializable]
	public class UserSession : Object
	{
		public enum ActionType
		{
			ViewStudy = 1,
			ExecuteReport = 2,
			SearchOpenResponses = 3,
			SearchQuestions = 4,
			ViewDocumentation = 5,
			AddDocumentation = 6
		}

		public enum ApplicationName
		{
			Reporting
		}

		/// <summary>
		/// Set only in LoadFromDatabase, with _logoutDate also set in UpdateLogoutDate. Until then
		/// they hold their defaults, 0 and DateTime.MinValue.
		/// </summary>
		private long _USMId;
		private DateTime _loginDate;
		private DateTime _logoutDate;

		public UserSession(int _id, DataRow _dataRow)
			: base(_id, _dataRow)
		{
		}

		public long USMId { get { return _USMId; } }
		public DateTime LoginDate { get { return _loginDate; } }
		public DateTime LogoutDate { get { return _logoutDate; } }

		protected override void LoadFromDatabase()
		{
			ReportLog.Logger.Trace("UserSession.LoadFromDatabase");
			DateTime t1 = DateTime.Now;

			DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetUserSessions",
				new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@nvcFilter", ("UserSessionId = " + Id))});

			if (ds.Tables[0].Rows.Count > 0)
			{
				// UserUSMId is unboxed as int and then widened to long.
				_USMId = (int)ds.Tables[0].Rows[0]["UserUSMId"];
				_loginDate = (DateTime)ds.Tables[0].Rows[0]["LoginDate"];
				// A DBNull logout converts to an empty string, so an open session keeps
				// _logoutDate at DateTime.MinValue.
				if (ds.Tables[0].Rows[0]["LogoutDate"] != null && ds.Tables[0].Rows[0]["LogoutDate"].ToString() != "")
					_logoutDate = (DateTime)ds.Tables[0].Rows[0]["LogoutDate"];
			}

			ReportLog.Logger.Trace("UserSession.LoadFromDatabase duration: " + Manager.GetEllapsedTimeString(t1));
		}

		public void UpdateLogoutDate()
		{
			ReportLog.Logger.Trace("UserSession.UpdateLogoutDate");
			DateTime t1 = DateTime.Now;

			DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_UpdateUserSessionLogout",
				new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iUserSessionId", Id)});
			// The in-memory value comes from this machine's clock and is not read back from the
			// database.
			_logoutDate = DateTime.Now;

			ReportLog.Logger.Trace("UserSession.UpdateLogoutDate duration: " + Manager.GetEllapsedTimeString(t1));
		}

		#region User

		public User User
		{
			// Looks the user up by USMId on every access, so it depends on what LoadFromDatabase
			// set.
			get { return Manager.Users.GetUser(USMId); }
		}
		#endregion

		#region UserAction

		/// <summary>
		/// Records the action as succeeded and with parent action 0.
		/// </summary>
		public int AddUserAction(ActionType _userActionTypeId, int _objectId, int _userActionElapsedTime)
		{
			return AddUserAction(_userActionTypeId, _objectId, _userActionElapsedTime, true, 0);
		}

		public int AddUserAction(ActionType _userActionTypeId, int _objectId, int _userActionElapsedTime, bool _userActionSucceeded)
		{
			return AddUserAction(_userActionTypeId, _objectId, _userActionElapsedTime, _userActionSucceeded, 0);
		}

		public int AddUserAction(ActionType _userActionTypeId, int _objectId, int _userActionElapsedTime, bool _userActionSucceeded, int _parentUserActionId)
		{
			ReportLog.Logger.Trace("UserSession.AddUserAction");
			DateTime t1 = DateTime.Now;

			_userActionTypeId.ToString();

			VxDbClient dbClient = DbConnection.CreateReportingDbClient();

			int iNewId = 0;
			VxDbParameter outParam = new VxDbParameter(VxDbType.Sql, "@iNewId", iNewId);
			outParam.Direction = ParameterDirection.Output;

			dbClient.ExecuteStoredProc("RPT_sp_AddUserAction",
				new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iUserSessionId", Id),
				new VxDbParameter(VxDbType.Sql, "@iUserActionTypeId", _userActionTypeId),
				new VxDbParameter(VxDbType.Sql, "@iObjectId", _objectId),
				new VxDbParameter(VxDbType.Sql, "@iUserActionElapsedTime", _userActionElapsedTime),
				new VxDbParameter(VxDbType.Sql, "@bUserActionSucceeded", _userActionSucceeded),
				new VxDbParameter(VxDbType.Sql, "@iParentUserActionId", _parentUserActionId),
				outParam});

			ReportLog.Logger.Trace("UserSession.AddUserAction duration: " + Manager.GetEllapsedTimeString(t1));
			return (int)outParam.Value;
		}
		#endregion
	}
}
