/*
 * Records the start and end of a user's application session in the database through two stored
 * procedures. Starting a session returns the new session id from an output parameter, and that id
 * is what EndUserSession later takes. A context given by name is first resolved to its id through
 * SecurityData.GetSystemContextId.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Torrira.Data
{
    public class UserSessionManager
    {
        public static Int32 StartUserSession(String _userName, String _contextName, String _sessionId)
        {
            // An unknown context name resolves to 0, which is then passed to the procedure as the
            // context id.
            Int32 contextId = DataManager.SecurityData.GetSystemContextId(_contextName, false);
            return StartUserSession(_userName, contextId, _sessionId);
        }
        
        public static Int32 StartUserSession(String _userName, Int32 _contextId, String _sessionId)
        {
            SqlConnection myConnection = DataManager.CreateNewConnection();
            try
            {
                myConnection.Open();
                SqlCommand myCommand = new SqlCommand("VFW_sp_StartUserSession", myConnection);
                myCommand.CommandType = CommandType.StoredProcedure;
                myCommand.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                myCommand.Parameters.Add("@nvcUserName", SqlDbType.NVarChar, 256).Value = _userName;
                myCommand.Parameters.Add("@nvcApplicationName", SqlDbType.NVarChar, 256).Value = DataManager.ApplicationName;
                myCommand.Parameters.Add("@nvcAppSessionId", SqlDbType.NVarChar, 128).Value = _sessionId;
                // The procedure fills @iNewId, and its value is returned as the user-session id
                // for EndUserSession.
                SqlParameter result = myCommand.Parameters.Add("@iNewId", SqlDbType.Int);
                result.Direction = ParameterDirection.Output;
                myCommand.ExecuteNonQuery();
                return (int)result.Value;
            }
            finally
            {
                // The state check skips Close when Open itself failed and the connection never
                // opened.
                if (myConnection.State == ConnectionState.Open)
                {
                    myConnection.Close();
                }
            }
        }

        /// <summary>
        /// Ends the session row identified by the id that StartUserSession returned; nothing is
        /// returned.
        /// </summary>
        public static void EndUserSession(Int32 _userSessionId)
        {
            SqlConnection myConnection = DataManager.CreateNewConnection();
            try
            {
                myConnection.Open();
                SqlCommand myCommand = new SqlCommand("VFW_sp_EndUserSession", myConnection);
                myCommand.CommandType = CommandType.StoredProcedure;
                myCommand.Parameters.Add("@iUserSessionId", SqlDbType.Int).Value = _userSessionId;
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                if (myConnection.State == ConnectionState.Open)
                {
                    myConnection.Close();
                }
            }
        }
    }
}
