/*
 * Reads and updates per-user settings and CATI module lookups against a SQL database. It uses the
 * same per-call client pattern as MessagingData, with its own static connection string that
 * DataManager.Initialize sets at the same time. Unlike MessagingData, nothing here catches errors:
 * database exceptions reach the caller, and a missing client raises an Exception with a fixed
 * message text. The finally block still disposes the client on every path.
 */
using System;
using System.Data;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Agent.Data
{
    /// <summary>
    /// User Data Service class
    /// </summary>
    public class UserData
    {
        #region Static Members
        /// <summary>
        /// Because the constructor is internal, instances come from inside this assembly, such as
        /// the one DataManager exposes.
        /// </summary>
        internal UserData() { }

        /// <summary>
        /// Factory method to create a new connection.
        /// </summary>
        /// <returns></returns>
        private static VxDbClient CreateNewConnection()
        {
            // Builds a new client from the current ConnectionString, which is the empty string
            // until Initialize is called. The caller disposes it.
            return new VxDbClient(VxDbType.Sql, ConnectionString);
        }

        #endregion

        /// <summary>
        /// Initializes the specified connection string.
        /// </summary>
        /// <param name="_cnxString">The connection string.</param>
        public static void Initialize(string _cnxString)
        {
            // This static string is separate from the one in MessagingData, so both must be set,
            // as DataManager.Initialize does.
            _connectionString = _cnxString;
        }

        static string applicationName = "Torrira.Agent";

        /// <summary>
        /// Gets the name of the application.
        /// </summary>
        /// <value>
        /// The name of the application.
        /// </value>
        public static string ApplicationName
        {
            get { return applicationName; }
        }

        /// <summary>
        /// The connection string
        /// </summary>
        static string _connectionString = "";

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <value>
        /// The connection string.
        /// </value>
        public static string ConnectionString
        {
            get { return _connectionString; }
        }

        #region public

        /// <summary>
        /// Gets the user info.
        /// </summary>
        /// <param name="_userId">The user id.</param>
        /// <returns></returns>
        public DataTable GetUserInfo(uint _userId)
        {
            DataTable dtResult = null;
            VxDbClient dbConnection = null;

            try
            {
                dbConnection = CreateNewConnection();
                if (dbConnection != null)
                {
                    // The uint id is cast to int in an unchecked context, so ids above
                    // int.MaxValue wrap to negative values. The first result table is returned, or
                    // null if the procedure returns no table.
                    DataSet ds = dbConnection.ExecuteStoredProc("VX_sp_GetUserInfo", new[] { new VxDbParameter(VxDbType.Sql, "@iUserId", (int)_userId) });
                    if (ds.Tables.Count > 0)
                        dtResult = ds.Tables[0];
                }
                else
                    throw new System.Exception("PH_Error_GetUserInfo");
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
            return dtResult;
        }

        /// <summary>
        /// Gets the user preferences.
        /// </summary>
        /// <param name="_userId">The user id.</param>
        /// <returns></returns>
        public DataTable GetUserPreferences(uint _userId)
        {
            DataTable dtResult = null;
            VxDbClient dbConnection = null;

            try
            {
                dbConnection = CreateNewConnection();
                if (dbConnection != null)
                {
                    // Reads the preferences rows keyed by k_Id. The id is a uint, so its text is
                    // digits only.
                    DataSet ds = dbConnection.ExecuteQuery("SELECT * FROM [PhoneLinkPref] WHERE [k_Id]=" + _userId.ToString());
                    if (ds.Tables.Count > 0)
                        dtResult = ds.Tables[0];
                }
                else
                    throw new System.Exception("PH_Error_GetUserPreferences");
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
            return dtResult;
        }

        /// <summary>
        /// Checks if is cati for module preview.
        /// </summary>
        /// <param name="_catiId">The cati id.</param>
        /// <param name="_moduleId">The module id.</param>
        /// <param name="_prontoType">Type of the pronto.</param>
        /// <returns></returns>
        public bool IsCatiForModulePreview(uint _catiId, uint _moduleId, uint _prontoType)
        {
            VxDbClient dbConnection = null;
            bool result = false;

            try
            {
                dbConnection = CreateNewConnection();
                if (dbConnection != null)
                {
                    // Counts tblPages rows named CatiProjectId for the module whose Type equals
                    // the given type and whose StaticValue equals the CATI id.
                    string sQuery = string.Format("select COUNT(*) from tblPages where (([name] = 'CatiProjectId') and ([K_id] = {0}) and ([Type] = {1}) and ([StaticValue] = {2}))", _moduleId, _prontoType, _catiId);

                    object returnValue = dbConnection.RetrieveScalar(sQuery);

                    if (returnValue != null && returnValue != DBNull.Value)
                    {
                        int iResult = 0;
                        if (!int.TryParse(returnValue.ToString(), out iResult))
                            iResult = 0;

                        // Any positive count means a match; for example, a count of 2 returns
                        // true. A null, DBNull or unparseable scalar returns false.
                        if (iResult > 0)
                            result = true;
                    }
                }
                else
                    throw new System.Exception("##PH_SQLServer##: ##PH_AccessDenied##");
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Sets the top toolbar.
        /// </summary>
        /// <param name="_userId">The user id.</param>
        /// <param name="_useTopTB">if set to <c>true</c> [use top tb].</param>
        public void SetTopToolbar(uint _userId, bool _useTopTB)
        {
            VxDbClient dbConnection = null;

            try
            {
                dbConnection = CreateNewConnection();
                if (dbConnection != null)
                {
                    // Updates only an existing preferences row and inserts nothing when the user
                    // has none. The bool is formatted as True or False inside the quoted literal.
                    string sQuery = string.Format("IF EXISTS (SELECT * FROM [PhoneLinkPref] " +
                                    "WHERE [k_Id]={0}) " +
                                    "UPDATE [PhoneLinkPref] SET [ToolbarTop]='{1}' " +
                                    "WHERE [k_Id]={0}",
                                    _userId, _useTopTB);

                    dbConnection.ExecuteNonQuery(sQuery);
                }
                else
                    throw new System.Exception("##PH_SQLServer##: ##PH_AccessDenied##");
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
        }

        /// <summary>
        /// Gets the pronto delay for cati module.
        /// </summary>
        /// <param name="_catiId">The cati id.</param>
        /// <returns></returns>
        public uint GetProntoDelayForCatiModule(uint _catiId)
        {
            VxDbClient dbConnection = null;
            uint prontoDelay = 0;
            try
            {
                dbConnection = CreateNewConnection();
                if (dbConnection != null)
                {
                    // Reads the delay as text from StaticValue on the module's PRONTODELAY row in
                    // tblPages.
                    string sQuery = string.Format("select StaticValue as Prontodelay " +
                        "from tblPages where (([kind] = 1002) and ([K_id] = {0}) and ([Name] ='PRONTODELAY'))",
                        _catiId);

                    object returnValue = dbConnection.RetrieveScalar(sQuery);

                    if (returnValue != null && returnValue != DBNull.Value)
                    {
                        // Text that does not parse as uint gives 0; for example "30" gives 30,
                        // while "-5" or an empty value gives 0. No row also leaves 0.
                        if (!uint.TryParse(returnValue.ToString(), out prontoDelay))
                            prontoDelay = 0;
                    }
                }
                else
                    throw new System.Exception("##PH_SQLServer##: ##PH_AccessDenied##");
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
            return prontoDelay;
        }

        /// <summary>
        /// Gets the time zone list.
        /// </summary>
        /// <returns></returns>
        public DataTable GetTimeZoneList()
        {
            DataTable dtResult = null;
            VxDbClient dbConnection = null;
            // Reads the whole TimeZones table with a fixed column list and no filter.
            string sQuery = "SELECT id ,gmtbias, dstbias, standardmonth, standardday , dstmonth, dstday, dstactive FROM TimeZones ";

            try
            {
                dbConnection = CreateNewConnection();
                if (dbConnection != null)
                {
                    DataSet ds = dbConnection.ExecuteQuery(sQuery);
                    // Returns the first table, or null if the query returned none. Errors are not
                    // caught and reach the caller.
                    if (ds.Tables.Count > 0)
                        dtResult = ds.Tables[0];
                }
                else
                    throw new System.Exception("##PH_SQLServer##: ##PH_AccessDenied##");
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
            return dtResult;
        }

        #endregion
    }
}
