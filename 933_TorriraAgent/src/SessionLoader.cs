/*
 * Static helpers that load per-session settings from the system database and configuration into
 * UserSession. The system connection string is read lazily, once per process, and the database
 * helpers other than ReloadSelectedData build on it: a module id maps to a parent project, that
 * project's InterviewerProjectId names a Torrira_Project_ database, and a stored procedure there
 * gives the agent's role set. Other methods set the sign-out URL, a project's advanced telephony
 * features and the IntWeb location of the CATI module. Most failures are logged and turned into
 * empty results; CreateSystemDbClient throws instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torrira.Common.Logging;

namespace Torrira.Agent
{
    public class SessionLoader
    {
        /// <summary>
        /// Cached system connection string and the flag saying it has been read; both are
        /// process-wide statics shared by all sessions.
        /// </summary>
        static private string m_sqlCnxString;
        static private bool m_initSessionLoader = false;

        // ---------------------------------------------------------------------
        static private void initSessionLoader()
        {
            if (!m_initSessionLoader)
            {
                // The flag is set before reading, so an empty setting is logged once and stays
                // empty for the life of the process; later calls return it without reading again.
                m_initSessionLoader = true;

                // Read once per process from the "TorriraSystem" setting; changing the setting
                // needs a restart to take effect here.
                m_sqlCnxString = ((Torrira.Service.IConfiguration)Torrira.Service.ConfigService.Instance).GetString("TorriraSystem");

                // When empty, no success message is logged, CreateSystemDbClient will refuse to
                // build a client, and GetProjectDBId will return "".
                if (m_sqlCnxString.Length == 0)
                {
                    VxLogger.Instance.LogError("initSessionLoader> torrira system data base string connexion is empty. The torrira.agent won't be able to connect to database to get project data");
                    return;
                }

                VxLogger.Instance.LogMessage("initSessionLoader> found database connextion string in app.conf");
            }
        }

        //--------------------------------------------------------------------------------------

        static private string getSqlCnxString()
        {
            // The database helpers go through here, so the configuration is read on first use
            // rather than at startup.
            if (!m_initSessionLoader)
                initSessionLoader();

            return m_sqlCnxString;
        }

        //--------------------------------------------------------------------------------------
        // Special feature : redirect link at logout
        public static void SetLogoutURL()
        {
            // Reset first, so a missing or empty SignOutUrl setting leaves the session with an
            // empty URL instead of a value from an earlier call.
            UserSession.UsrSession.ServerSession.AutoLoginSignOutUrl = "";

            if (!string.IsNullOrEmpty(((Torrira.Service.IConfiguration)Torrira.Service.ConfigService.Instance).GetString("SignOutUrl")))
            {
                UserSession.UsrSession.ServerSession.AutoLoginSignOutUrl = System.Web.HttpUtility.UrlDecode(((Torrira.Service.IConfiguration)Torrira.Service.ConfigService.Instance).GetString("SignOutUrl"));
                if (UserSession.UsrSession.ServerSession.AutoLoginSignOutUrl.IndexOf("http://", System.StringComparison.Ordinal) == -1
                    && UserSession.UsrSession.ServerSession.AutoLoginSignOutUrl.IndexOf("https://", System.StringComparison.Ordinal) == -1)
                {
                    UserSession.UsrSession.ServerSession.AutoLoginSignOutUrl = "http://" + UserSession.UsrSession.ServerSession.AutoLoginSignOutUrl;
                }
            }
        }

        // ---------------------------------------------------------------------
        // Advance special feature is optionnal
        public static void SetAdvancedFeatureParameters(uint _prontoId)
        {
            // An id of 0 means there is no module to query. Like the null and empty-result cases
            // below, it returns before the transfer lists are cleared, so values from an earlier
            // project remain.
            if (_prontoId == 0)
            {
                AgentDataStore.LogDebug(UserSession.UsrSession.loginSession.UserId, "SetAdvancedFeatureParameters> There is no module Pronto id. Migth be a cati project only...");
                return;
            }

            System.Data.DataSet ds = Torrira.ReadOnly.Projects.GetAdvancedFeatureParameters(getSqlCnxString(), _prontoId);

            if (ds == null)
            {
                AgentDataStore.LogWarning(UserSession.UsrSession.loginSession.UserId, "SetAdvancedFeatureParameters> Not able to load advance feature from data base");
                return;
            }

            if (ds.Tables[0].Rows.Count <= 0)
            {
                AgentDataStore.LogDebug(UserSession.UsrSession.loginSession.UserId,
                    "SetAdvancedFeatureParameters> No Advance feature for ProntoProjectID: {0}", _prontoId.ToString());
                return;
            }

            // Both transfer lists are emptied only once rows exist, then refilled from this
            // project's rows.
            UserSession.UsrSession.ServerSession.AdvanceTransferLine.Clear();
            UserSession.UsrSession.ServerSession.AdvanceTransferPhoneNo.Clear();
            AgentDataStore.LogTrace(UserSession.UsrSession.loginSession.UserId,
                "SetAdvancedFeatureParameters> loading and setting advance feature for project id {0}......", _prontoId.ToString());

            foreach (System.Data.DataRow vrItem in ds.Tables[0].Rows)
            {
                var szValue = System.Convert.ToString(vrItem["StaticValue"]);
                // itemName can be one of these Advance, AdvanceConference, AdvanceTransfer, AdvanceUserDialing
                var itemName = System.Convert.ToString(vrItem["Name"]);
                // Each row is first offered to a trimmer for "AdvanceTransferPhoneNo", then to one
                // for "AdvanceTransferLine". A non-empty result becomes the key in that list with
                // the raw StaticValue as its value, and the row skips the flag switch.
                CAdvanceTrimer trimmer = new CAdvanceTrimer(itemName, "AdvanceTransferPhoneNo");
                var resp = trimmer.Get(szValue);

                if (resp != null && resp.Length > 0)
                {
                    UserSession.UsrSession.ServerSession.AdvanceTransferPhoneNo.Add(resp, szValue);
                    continue;
                }

                CAdvanceTrimer trimmer2 = new CAdvanceTrimer(itemName, "AdvanceTransferLine");
                var resp2 = trimmer2.Get(szValue);

                if (resp2 != null && resp2.Length > 0)
                {
                    UserSession.UsrSession.ServerSession.AdvanceTransferLine.Add(resp2, szValue);
                    continue;
                }

                // The four flags are true only when StaticValue is not DBNull and equals "1"
                // exactly; "0", "true" or a null value give false. A flag with no row keeps its
                // previous value, and names the switch does not know are logged as warnings and
                // ignored.
                switch (itemName)
                {
                    case "Advance":
                        UserSession.UsrSession.ServerSession.Advanced = ((!System.DBNull.Value.Equals(vrItem["StaticValue"])) && ((string)vrItem["StaticValue"] == "1")) ? true : false;
                        AgentDataStore.LogDebug(UserSession.UsrSession.loginSession.UserId, "SetAdvancedFeatureParameters > The advance feature is set to {0}", UserSession.UsrSession.ServerSession.Advanced);
                        break;
                    case "AdvanceConference":
                        UserSession.UsrSession.ServerSession.AdvanceConference = ((!System.DBNull.Value.Equals(vrItem["StaticValue"])) && ((string)vrItem["StaticValue"] == "1")) ? true : false;
                        AgentDataStore.LogDebug(UserSession.UsrSession.loginSession.UserId, "SetAdvancedFeatureParameters> Advance conference feature is set to {0}", UserSession.UsrSession.ServerSession.AdvanceConference);
                        break;
                    case "AdvanceTransfer":
                        UserSession.UsrSession.ServerSession.AdvanceTransfer = ((!System.DBNull.Value.Equals(vrItem["StaticValue"])) && ((string)vrItem["StaticValue"] == "1")) ? true : false;
                        AgentDataStore.LogDebug(UserSession.UsrSession.loginSession.UserId, "SetAdvancedFeatureParameters > Transfer feature is set to {0}", UserSession.UsrSession.ServerSession.AdvanceTransfer);
                        break;
                    case "AdvanceUserDialing":
                        UserSession.UsrSession.ServerSession.AdvanceUserDialing = ((!System.DBNull.Value.Equals(vrItem["StaticValue"])) && ((string)vrItem["StaticValue"] == "1")) ? true : false;
                        AgentDataStore.LogDebug(UserSession.UsrSession.loginSession.UserId, "SetAdvancedFeatureParameters> Advance user dialing is set to {0}", UserSession.UsrSession.ServerSession.AdvanceUserDialing);
                        break;
                    default:
                        AgentDataStore.LogWarning(UserSession.UsrSession.loginSession.UserId, "SetAdvancedFeatureParameters> Advance feature not supported {0}", itemName);
                        break;
                }
            }
        }
        // ---------------------------------------------------------------------
        // reload list of role set for current module id
        public static void ReloadCatiData(uint prontoId, uint catiId)
        {
            // A catiId of 0 leaves the stored role set untouched. Otherwise the result, possibly
            // empty, overwrites the "roleSet" entry under the pronto id key of
            // SelectedProjectsInfo.
            if (catiId > 0)
            {
                string roleSet = findAgentRoleSetForModule(UserSession.UsrSession.loginSession.UserId, catiId);

                // update session storage 
                UserSession.UsrSession.ServerSession.SelectedProjectsInfo[prontoId.ToString()]["roleSet"].Value = roleSet.ToString();
            }
        }

        // ------------------------------------------------------------------------
        public static string findAgentRoleSetForModule(uint agentId, uint moduleId)
        {
            string roleSet = "";

            // Returns "" when moduleId is 0 or the project database name cannot be resolved, the
            // same value as for an agent with no roles.
            if (moduleId > 0)
            {
                string dbName = GetProjectDBName(moduleId);
                if (dbName.Length > 0)
                {
                    roleSet = findRoleSet(agentId, dbName);
                }
            }

            return roleSet;
        }

        // ------------------------------------------------------------------------
        public static Torrira.Common.DataAccessLayer.VxDbClient CreateProjectDbClient(string dbName)
        {
            // Rebuilds the system connection string with only the "Initial Catalog" part pointing
            // at the project database. For example, "Server=s;Initial Catalog=TorriraSystem;x=y"
            // becomes "Server=s;Initial Catalog=Torrira_Project_7;x=y". A string without that key
            // is returned unchanged, so it would still open the system database.
            string[] splitCnxString = getSqlCnxString().Split(';');
            string sqlCnxString = "";
            if (splitCnxString.Length > 0)
            {
                for (int k = 0; k < splitCnxString.Length; k++)
                {
                    if (k > 0)
                        sqlCnxString += ";";
                    // Each segment is tested with Contains, so any segment mentioning "Initial
                    // Catalog" is replaced whole, and a key spelled another way is left as it is.
                    if (!splitCnxString[k].Contains("Initial Catalog"))
                        sqlCnxString += splitCnxString[k];
                    else
                        sqlCnxString = sqlCnxString + "Initial Catalog=" + dbName;
                }
            }

            Torrira.Common.DataAccessLayer.VxDbClient dbClient = new Torrira.Common.DataAccessLayer.VxDbClient(Torrira.Common.DataAccessLayer.VxDbType.Sql, sqlCnxString.ToString());

            return dbClient;
        }

        // ------------------------------------------------------------------------
        public static string findRoleSet(uint agentId, string dbName)
        {
            string roleset = "";
            Torrira.Common.DataAccessLayer.VxDbClient dBClient = CreateProjectDbClient(dbName);

            System.Data.DataSet ds = null;

            if (dBClient != null)
            {
                Torrira.Common.DataAccessLayer.VxDbParameter[] pvDbParam = new Torrira.Common.DataAccessLayer.VxDbParameter[1];
                // The agent id is passed to the stored procedure as an int parameter.
                pvDbParam[0] = new Torrira.Common.DataAccessLayer.VxDbParameter(Torrira.Common.DataAccessLayer.VxDbType.Sql, "@agentId", (int)agentId);

                try
                {
                    // A failed call is logged and treated as no data, which gives an empty role
                    // set.
                    ds = dBClient.ExecuteStoredProc("[VX_sp_GetAgentRoles]", pvDbParam);
                }
                catch (Exception ex)
                {
                    VxLogger.Instance.LogError(string.Format("SessionLoader.cs, Exception in:VX_sp_GetAgentRoles. ({0})", ex.ToString()));
                    ds = null;
                }

                if (ds != null)
                {
                    System.Data.DataTable dtRoles = ds.Tables[0];
                    if (dtRoles != null)
                    {
                        try
                        {
                            // Non-empty RoleId values are joined with commas in row order, e.g.
                            // rows 2, empty, 9 give "2,9". If reading a row throws, the roles
                            // gathered so far are returned.
                            foreach (System.Data.DataRow row in dtRoles.Rows)
                            {
                                string roleId = row["RoleId"].ToString();
                                if (roleId.Length > 0)
                                {
                                    if (roleset.Length > 0)
                                        roleset += ",";
                                    roleset += roleId;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            VxLogger.Instance.LogError(string.Format("SesssionLoader.cs, Exception in:Extracting role. ({0})", ex.ToString()));
                        }
                    }
                }
            }

            return roleset;
        }

        // ------------------------------------------------------------------------
        public static string GetProjectDBName(uint _moduleID)
        {
            string dbId = "";
            string dbName = "";

            dbId = GetProjectDBId(_moduleID);
            if (dbId.Length > 0)
            {
                // The project database name is derived from the id stored on the parent project.
                // For example, id 7 gives "Torrira_Project_7".
                dbName = "Torrira_Project_" + dbId;
            }

            return dbName;
        }
        // ------------------------------------------------------------------------
        private static string GetProjectDBId(uint _moduleID)
        {
            string dbId = "";
            try
            {
                Torrira.Common.DataAccessLayer.VxDbClient loReadDbClient = null;

                loReadDbClient = CreateSystemDbClient();

                if (loReadDbClient != null)
                {
                    // The first query gets the module's parentId from tblobjects; that id is then
                    // used to read the parent's InterviewerProjectId value from tblPages.
                    string sql = "Select parentId from TorriraSystem.Dbo.tblobjects where k_id = " + _moduleID.ToString();
                    // An empty result makes Rows[0] throw. That, a parentId that is not an int, or
                    // an empty connection string in CreateSystemDbClient all land in the catch,
                    // and the method returns "".
                    int prontoId = (int)loReadDbClient.ExecuteQuery(sql).Tables[0].Rows[0][0];
                    sql = "Select Distinct StaticValue from TorriraSystem.Dbo.tblPages where k_id = " + prontoId.ToString() + " AND Name = 'InterviewerProjectId'";
                    dbId = loReadDbClient.ExecuteQuery(sql).Tables[0].Rows[0][0].ToString();
                }

            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError(string.Format("[GetProjectDBId for moduleId: {0} - Got exception: {1}", _moduleID, ex.ToString()));
            }

            return dbId;
        }

        // ------------------------------------------------------------------------
        public static Torrira.Common.DataAccessLayer.VxDbClient CreateSystemDbClient()
        {
            if (!m_initSessionLoader)
                initSessionLoader();

            // Unlike the other helpers this throws when no connection string is configured;
            // GetProjectDBId catches it.
            if (getSqlCnxString().Length < 1)
            {
                throw (new Exception("SessionLoader::CreateSystemDbClient() NO SQL Context String"));
            }

            return new Torrira.Common.DataAccessLayer.VxDbClient(Torrira.Common.DataAccessLayer.VxDbType.Sql, getSqlCnxString());
        }

        // -----------------------------------------------------------------------
        public static void ReloadSelectedData(string sqlConnectionSting)
        {
            try
            {
                // Creates the nested dictionary when the session has none yet, so ReloadCatiData
                // has a container to index into.
                if (UserSession.UsrSession.ServerSession.SelectedProjectsInfo == null)
                    UserSession.UsrSession.ServerSession.SelectedProjectsInfo = new Old_App_Code.NestedDictionary<string, string>();
                int computerId = 0;

                // Reads the CATI module's IntWeb URL and server number using the passed connection
                // string, not the cached system one, with "" and 0 given to Get as defaults.
                ReadOnly.CatiModuleInfo catiParams = Torrira.ReadOnly.Projects.GetIntWebURL(sqlConnectionSting, UserSession.UsrSession.loginSession.CatiModuleId);
                UserSession.UsrSession.ServerSession.IntWebUrl = catiParams.Get(ReadOnly.CatiModuleInfo.url, "");
                UserSession.UsrSession.ServerSession.IntwebNo = catiParams.Get(ReadOnly.CatiModuleInfo.intwebserwerverid, 0U);

                VxLogger.Instance.LogMessage(string.Format("{0}ReloadSelectedData.redirect> Intweb id {1} is located on {2}", UserSession.UsrSession.loginSession.getPrint(), computerId, UserSession.UsrSession.ServerSession.IntWebUrl));
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed; session fields set before the failure keep
                // their new values.
                VxLogger.Instance.LogError(string.Format("{0}ReloadSelectedData.redirect> Caught an exception: {1}", UserSession.UsrSession.loginSession.getPrint(), ex.ToString()));
                VxLogger.Instance.LogError(string.Format("{0}ReloadSelectedData.redirect> Stack trace", UserSession.UsrSession.loginSession.getPrint(), ex.StackTrace));
            }
        }
    }
}
