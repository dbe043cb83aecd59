/*
 * Acquires and releases object locks through two SQL Server stored procedures, each call opening
 * its own connection from DataManager and closing it in a finally block. LockObject sends the
 * shared MaxLockingMinutes limit with the object type, id, session, context and user, and reports
 * who else holds the lock; UnlockObject releases by type, id, context and user.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace Torrira.Data
{
	public class ObjectLockManager
	{
		/// <summary>
		/// Static, so a change through MaxLockingMinutes affects every later LockObject call in the
		/// process.
		/// </summary>
		static private int maxLockingMinutes = 60;
		static public int MaxLockingMinutes 
		{
			get 
			{
				return maxLockingMinutes;
			}
			set 
			{
				maxLockingMinutes = value;
			}
		}
		static public string LockObject(string _objectType, string _objectId, int _userSessionId, int _contextId , string _userName)
		{

			SqlConnection connection = DataManager.CreateNewConnection();
			try
			{
                connection.Open();
                SqlCommand command = new SqlCommand("VFW_sp_LockObject", connection);
                command.CommandType = CommandType.StoredProcedure;

                command.Parameters.Add("@dtMaxKeepLockTimeAfterSession", SqlDbType.Int).Value = MaxLockingMinutes;
                command.Parameters.Add("@nvcObjectType", SqlDbType.NVarChar, 256).Value = _objectType;
				command.Parameters.Add("@nvcObjectId", SqlDbType.NVarChar, 256).Value = _objectId;
				command.Parameters.Add("@iUserSessionId", SqlDbType.Int).Value = _userSessionId;
				command.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
				command.Parameters.Add("@nvcUserName", SqlDbType.NVarChar, 256).Value = _userName;
				SqlParameter outputParam = command.Parameters.Add("@nvcCurrentOwner", SqlDbType.NVarChar, 256);
				outputParam.Direction = ParameterDirection.Output;
				command.ExecuteNonQuery();
				// Owner names compare case-insensitively, so owner "Ann" with caller "ann" returns
				// the empty string, meaning the caller holds the lock; any other owner name is
				// returned as is. A database NULL becomes an empty string through DBNull.ToString
				// and also returns empty.
				if (outputParam.Value.ToString().ToLower() != _userName.ToLower())
				{
					return outputParam.Value.ToString();
				}
                return "";
			}
			finally
			{
				// A failed Open leaves the connection closed, so nothing is closed and the
				// exception propagates.
				if (connection.State == System.Data.ConnectionState.Open)
				{
					connection.Close();
				}
			}
		}	
		static public void UnlockObject(string _objectType, string _objectId, int _userSessionId, int _contextId, string _userName)
		{

			SqlConnection connection = Torrira.Data.DataManager.CreateNewConnection();
			try
			{
				connection.Open();
				SqlCommand command = new SqlCommand("VFW_sp_UnlockObjectLock", connection);
				command.CommandType = CommandType.StoredProcedure;

				command.Parameters.Add("@nvcObjectType", SqlDbType.NVarChar, 256).Value = _objectType;
				command.Parameters.Add("@nvcObjectId", SqlDbType.NVarChar, 256).Value = _objectId;
				command.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
				command.Parameters.Add("@nvcUserName", SqlDbType.NVarChar, 256).Value = _userName;
				command.ExecuteNonQuery();
			
			}
			finally
			{
				if (connection.State == System.Data.ConnectionState.Open)
				{
					connection.Close();
				}
			}
		}
	}
}
