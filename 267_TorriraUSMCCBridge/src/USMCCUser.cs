using System;
using System.Data;
using System.IO;

using DirectoryServer;

using VxNetString;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;

namespace Torrira.USMCC.Bridge
{
    /// <summary>
    /// USMCC Bridge User Class.
    /// The class intermediates between the directory server and VUSM to perform 
    /// user related operations.
    /// </summary>
    public class USMCCUser: USMCCBase
    {
        // constructors
        /// <summary>
        /// USMCCUser constructor
        /// </summary>
        /// <param name="_client">A connected Directory Server Client</param>
        public USMCCUser(DirectoryServerClient _client): base(_client)
        {
        }

        // public methods
        /// <summary>
        /// USMCCUser AddUsers : Adds users to the directory server
        /// </summary>
        /// <param name="_ids">An array of VUSM user ids</param>
        /// <param name="_namingAddress">A naming service address. The string contains the naming service port, for example: 'localhost:4643'</param>
        /// <param name="_dbClient">The VUSM database client</param>
        /// <param name="_errMsg">An error message</param>
        /// <returns>A boolean representing success or failure</returns>
        public bool AddUsers(ulong[] _ids, ulong _USMGroupId, string _namingAddress, VxDbClient _dbClient, out string _errMsg)
        {
            bool bResult = false;
            DirectoryServerClient dirsrvc = null;
            string sErrMsg = string.Empty;
            _errMsg = string.Empty;

            try
            {
                dirsrvc = GetDirectoryServerClient(_namingAddress, out _errMsg);
                if (dirsrvc != null)
                {
                    // Users are added in order and the loop stops at the first failure. Users
                    // added before it stay added, and _errMsg holds only the failing user's
                    // message.
                    for(int i=0; i<_ids.Length; i++)
                    {
                        sErrMsg = string.Empty;
                        bResult = AddUserInternal(dirsrvc, _USMGroupId, _ids[i], _dbClient, out sErrMsg);
                        if (false == bResult)
                        {
                            _errMsg += sErrMsg;
                            return false;
                        }
                    }                        
                }
                bResult = true;
            }
            catch (Exception ex) {
                VxLogger.Instance.LogError("USMCCUser AddUsers exception: " + ex.Message);
                _errMsg += ex.Message; _errMsg += "\n"; bResult = false; }
            finally { if (_DirSrvClient == null && dirsrvc != null) { dirsrvc.Logout(); } dirsrvc = null; }
            return bResult;
        }

        /// <summary>
        /// USML Bridge AddSystemUser : Adds the  *system* user to the directory server.
        /// This user is a special case, since it has no driver.
        /// </summary>
        /// <param name="_namingAddress">A naming service address. The string contains the naming service port, for example: 'localhost:4643'</param>
        /// <param name="_dbClient">The VUSM database client</param>
        /// <param name="_errMsg">An error message</param>
        /// <returns>A boolean representing success or failure</returns>
        public bool AddSystemUser(ulong _userId, string _namingAddress, VxDbClient _dbClient, out string _errMsg)
        {
            bool bResult = true;
            DirectoryServerClient dirsrvc = null;
            _errMsg = string.Empty;
            try
            {
                dirsrvc = GetDirectoryServerClient(_namingAddress, out _errMsg);
                if (dirsrvc != null)
                {
                    // Passing group id 0 makes AddUserInternal skip the USMId lookup, so the
                    // system user always goes down the creation path.
                    bResult = AddUserInternal(dirsrvc, 0, _userId, _dbClient, out _errMsg);
                    if (bResult)
                    {
                        // add user system to administrators
                        bResult = false;
                        if(_dbClient != null)
                        {
                            // This inserts one membership row for every system group named
                            // Administrators. With none, ExecuteNonQuery's own result decides
                            // success. _userId is a ulong, so only digits are concatenated.
                            string sql = "INSERT INTO [USM_xUserInGroup] SELECT [GroupId]," + _userId.ToString() + " FROM [USM_UserGroup] AS g WHERE g.[SystemGroup]=1 AND g.[GroupName]='Administrators'";
                            bResult = _dbClient.ExecuteNonQuery(sql);
                        }
                    }
                }
            }
            catch (Exception ex) { _errMsg += ex.Message; _errMsg += "\n"; VxLogger.Instance.LogError("USMCCUser AddUser exception: " + ex.Message); bResult = false; }
            finally { if (_DirSrvClient == null && dirsrvc != null) { dirsrvc.Logout(); } dirsrvc = null; }
            return bResult;
        }

        /// <summary>
        /// USML Bridge ModifyUser : Modifies a user on the directory server
        /// </summary>
        /// <param name="_userId">VUSM user id</param>
        /// <param name="_namingAddress">A naming service address. The string contains the naming service port, for example: 'localhost:4643'</param>
        /// <param name="_dbClient">The VUSM database client</param>
        /// <param name="_errMsg">An error message</param>
        /// <returns>A boolean representing success or failure</returns> 
        public bool ModifyUser(ulong _userId, string _namingAddress, VxDbClient _dbClient, out string _errMsg)
        {
            bool bResult = false;
            DirectoryServerClient dirsrvc = null;
            DataSet ds = null;
            _errMsg = string.Empty;

            try
            {
                dirsrvc = GetDirectoryServerClient(_namingAddress, out _errMsg);
                if (dirsrvc != null)
                {
                    // get USM user
                    ds = GetUSMUser(_userId, _dbClient, out _errMsg);
                    // Only exactly one matching row proceeds. Zero or several rows leave bResult
                    // false with no message. If GetUSMUser returned null, the access throws and
                    // the catch below reports it.
                    if (ds.Tables[0].Rows.Count == 1)
                    {
                        // find user to modify
                        DataRow row = ds.Tables[0].Rows[0];
                        uint UserDirSrvId = 0;
                        uint ContextDirSrvId = 0;
                        string sOldUserName = string.Empty;
                        // find item with proper USM id
                        if (GetItemWithUSMId(dirsrvc, _userId, row["ContextName"].ToString(), (uint)DirSrvCDLL.Types.A_USR, out UserDirSrvId, out sOldUserName, out ContextDirSrvId, out _errMsg) == true)
                        {
                            // no error
                            bResult = true;
                            
                            // set user values
                            if(UserDirSrvId == 0 &&
                                string.Compare(row["ContextName"].ToString(), "System", true) == 0 &&
                                string.Compare(row["UserName"].ToString(), "Administrator", true) == 0)
                            {
                                // When the USMId lookup finds no item for System\Administrator,
                                // the directory's built-in administrator item is updated instead.
                                UserDirSrvId = dirsrvc.GetBaseItemId((uint)DirSrvCDLL.BaseItemId.Administrator);
                            }
                            if (UserDirSrvId != 0)
                            {
                                VxUser user = new VxUser();
                                user.Load(dirsrvc, UserDirSrvId);
                                user.Language = row["UserLanguage"].ToString().ToLower();
                                // The stored password is passed through Util.ReverseString before
                                // it reaches the directory. AddUserInternal does the same, so both
                                // paths must change together.
                                user.Password = Util.Method_2(row["Password"].ToString(), true);
                                // Flags are stored as bytes 0 or 1. Convert.ToBoolean throws on a
                                // DBNull column, which ends in the catch.
                                user.NeverExpirePsw = (byte)((Convert.ToBoolean(row["PasswordNeverExpires"]) == false) ? 0 : 1);
                                user.Trusted = (byte)((Convert.ToBoolean(row["Trusted"]) == false) ? 0 : 1);
                                user.LDAPdomain = row["Domain"].ToString().ToLower();
                                // A failed save still lets the name check below run, but its
                                // condition requires bResult, so a rename never follows a failed
                                // save.
                                bResult = user.Save();
                                if (false == bResult) { _errMsg = "Could not save user data to Directory Server"; }

                                // deal with user name
                                if (bResult && 0 != String.Compare(sOldUserName, row["UserName"].ToString(), true))
                                {
                                    uint result = 0;
                                    // The previous state is remembered so that the lock taken for
                                    // the rename is undone only if this code took it.
                                    DirSrvCDLL.ItemState oldState = dirsrvc.GetItemState(UserDirSrvId);
                                    if (oldState != DirSrvCDLL.ItemState.Modification)
                                    {
                                        // lock if not locked
                                        dirsrvc.SetItemState(UserDirSrvId, DirSrvCDLL.ItemState.Modification);
                                    }
                                    // modify user name
                                    result = dirsrvc.SetItemName(UserDirSrvId, row["UserName"].ToString());
                                    // The state is restored only after a successful rename. On
                                    // failure the item stays in Modification state and the error
                                    // code is appended to _errMsg.
                                    if (result == 0)
                                    {
                                        // unlock if not locked before
                                        if (oldState != DirSrvCDLL.ItemState.Modification)
                                        {
                                            dirsrvc.SetItemState(UserDirSrvId, oldState);
                                        }
                                    }
                                    else
                                    { _errMsg += string.Format("Could not change Directory Server Item name: error {0}.\n", result); }
                                    // SetItemName returns 0 on success, and that decides the
                                    // overall result.
                                    bResult = 0 == result;

                                }
                            }                              
                        }                            
                    }
                    
                }
            }
            catch (Exception ex) { _errMsg += ex.Message; _errMsg += "\n"; VxLogger.Instance.LogError("USMCCUser ModifyUser exception: " + ex.Message); bResult = false; }
            finally
            {
                // The dataset is cleared and disposed on every exit path, including after an
                // exception.
                if (ds != null) { ds.Clear(); ds.Dispose(); ds = null; }
                if (_DirSrvClient == null && dirsrvc != null) { dirsrvc.Logout(); } dirsrvc = null;
            }
            return bResult;
        }

        /// <summary>
        /// USML Bridge DeleteUser : Deletes a user from the directory server
        /// </summary>
        /// <param name="_dirSrvUserId">Directory Server user Id</param>
        /// <param name="_namingAddress">A naming service address. The string contains the naming service port, for example: 'localhost:4643'</param>
        /// <param name="_dbClient">The VUSM database client</param>
        /// <param name="_errMsg">An error message</param>
        /// <returns>A boolean representing success or failure</returns>        
        public bool DeleteUser(uint _dirSrvUserId, string _namingAddress, VxDbClient _dbClient, out string _errMsg)
        {
            bool bResult = false;
            DirectoryServerClient dirsrvc = null;
            _errMsg = string.Empty;

            try
            {
                dirsrvc = GetDirectoryServerClient(_namingAddress, out _errMsg);
                if (dirsrvc != null)
                {
                    VxUser user = new VxUser();
                    user.Load(dirsrvc, _dirSrvUserId);
                    // Only items of user type are deleted. Any other item type leaves bResult
                    // false without a message.
                    if ((uint)DirSrvCDLL.Types.A_USR == user.Type)
                    {
                        // delete aliases
                        DataSet ds = _dbClient.ExecuteQuery("SELECT [k_Id] FROM [tblAlias] WHERE [Alias_Id]=" + _dirSrvUserId.ToString());
                        // Aliases are deleted before the user. The first failing alias stops the
                        // method, and aliases already removed stay removed.
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            if (0 != dirsrvc.DeleteItem(Convert.ToUInt32(row["k_Id"]), true))
                            {
                                _errMsg += "Could not delete alias " + row["k_Id"].ToString();
                                VxLogger.Instance.LogError("USMCCUser DeleteUser exception: " + _errMsg);
                                _errMsg += "\n";
                                return false;
                            }
                        }

                        // DeleteItem returns 0 on success.
                        bResult = 0 == dirsrvc.DeleteItem(_dirSrvUserId, true);
                    }
                }
            }
            catch (Exception ex) { _errMsg += ex.Message; _errMsg += "\n"; VxLogger.Instance.LogError("USMCCUser DeleteUser exception: " + ex.Message); bResult = false; }
            finally { if (_DirSrvClient == null && dirsrvc != null) { dirsrvc.Logout(); } dirsrvc = null; }
            return bResult;
        }

        /// <summary>
        /// USML Bridge RemoveUserAliases : Removes the aliases from a user on the directory server
        /// </summary>
        /// <param name="_dirSrvUserId">Directory Server user Id</param>
        /// <param name="_namingAddress">A naming service address. The string contains the naming service port, for example: 'localhost:4643'</param>
        /// <param name="_dbClient">The VUSM database client</param>
        /// <param name="_errMsg">An error message</param>
        /// <returns>A boolean representing success or failure</returns>        
        public bool RemoveUserAliases(uint _dirSrvUserId, string _namingAddress, VxDbClient _dbClient, out string _errMsg)
        {
            bool bResult = false;
            DirectoryServerClient dirsrvc = null;
            _errMsg = string.Empty;

            try
            {
                dirsrvc = GetDirectoryServerClient(_namingAddress, out _errMsg);
                if (dirsrvc != null)
                {
                    VxUser user = new VxUser();
                    user.Load(dirsrvc, _dirSrvUserId);
                    // As in DeleteUser, only user items are handled, but the user item itself is
                    // kept.
                    if ((uint)DirSrvCDLL.Types.A_USR == user.Type)
                    {
                        // delete aliases
                        DataSet ds = _dbClient.ExecuteQuery("SELECT [k_Id] FROM [tblAlias] WHERE [Alias_Id]=" + _dirSrvUserId.ToString());
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            if (0 != dirsrvc.DeleteItem(Convert.ToUInt32(row["k_Id"]), true))
                            {
                                _errMsg += "Could not delete alias " + row["k_Id"].ToString();
                                VxLogger.Instance.LogError("USMCCUser RemoveUserAliases exception: " + _errMsg);
                                _errMsg += "\n";
                                return false;
                            }
                        }
                        // A user with no alias rows still counts as success.
                        bResult = true;
                    }
                }
            }
            catch (Exception ex) { _errMsg += ex.Message; _errMsg += "\n"; VxLogger.Instance.LogError("USMCCUser RemoveUserAliases exception: " + ex.Message); bResult = false; }
            finally { if (_DirSrvClient == null && dirsrvc != null) { dirsrvc.Logout(); } dirsrvc = null; }
            return bResult;
        }

        // private methods

        /// <summary>
        /// USMCCUser AddUserIntern: Adds a user directly to the directory server
        /// </summary>
        /// <param name="_dirsrvc">A connected Directory Server Client</param>
        /// <param name="_USMGroupId">If > 0 the application is USM itself. USM group USM_Users</param>
        /// <param name="_USMUserId">VUSM user id</param>
        /// <param name="_dbClient">The VUSM database client</param>
        /// <param name="_errMsg">An error message</param>
        /// <returns>A boolean representing success or failure</returns>
        private bool AddUserInternal(DirectoryServerClient _dirsrvc, ulong _USMGroupId, ulong _USMUserId, VxDbClient _dbClient, out string _errMsg)
        {
            bool bResult = false;
            string sql = null;
            DataSet ds = null; // user context and user 
            string sContextName = string.Empty;
            string UserNameAtStart = string.Empty;
            uint UserDirSrvId = 0;
            uint ContextDirSrvId = 0;
            DataTable dtUser = null;
            uint DefaultDriverDirSrvId = 0;
            bool bSystemUser = false;
            _errMsg = string.Empty;

            try
            {
                // get user/ContextName info
                sql  = "SELECT c.[ContextName] FROM [USM_User] u INNER JOIN [USM_Context] c ON c.[ContextId]=u.[ContextId] WHERE u.[UserId]=" + _USMUserId.ToString();
                // The batch returns four result sets. Table 0 holds the context name, table 1 the
                // user joined to its company object and its 'Users' child, table 2 the user placed
                // under 'SysAdmins', and table 3 the page entry whose USMId value equals
                // _USMGroupId. The later code indexes the tables by this order.
                sql +=";SELECT u.*,c.[ContextName],cpny.[k_Id] as 'CompanyId' FROM [USM_User] u INNER JOIN [USM_Context] c ON c.[ContextId]=u.[ContextId] INNER JOIN [tblObjects] cpny ON cpny.[Name]=c.[ContextName] INNER JOIN [tblObjects] p ON p.[ParentId]=cpny.[k_Id] WHERE p.[Name]='Users' AND u.[UserId]=" + _USMUserId.ToString();
                sql +=";SELECT u.*,'system' as 'ContextName',2 as 'CompanyId',o.[k_Id] as 'USM_UsersId' FROM [USM_User] u,[tblObjects] o WHERE o.[parentid]=2 AND o.[Name]='SysAdmins' AND o.[Type]=5 AND u.[UserId]=" + _USMUserId.ToString();
                // only if the user is in the group VUSM_User
                sql += string.Format(";SELECT [k_Id] FROM tblPages WHERE [Kind]={0} AND [Name]='{1}' AND [StaticValue]='{2}'", 10009, "USMId", _USMGroupId);
                ds = _dbClient.ExecuteQuery(sql);
                // An id with no USM_User row fails here before any directory call is made.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    _errMsg += string.Format("Unknown USM user Id {0}", _USMUserId);
                    _errMsg += "\n";
                    return false;
                }
                sContextName = ds.Tables[0].Rows[0]["ContextName"].ToString();

                // The context name is compared case-insensitively, so "System" and "system" both
                // take the system path.
                if (0 == string.Compare("system", sContextName, true)) // system user
                {
                    dtUser = ds.Tables[2];
                    ContextDirSrvId = Convert.ToUInt32(dtUser.Rows[0]["USM_UsersId"]);
                    bSystemUser = true;
                }
                else // driver user ?
                {
                    dtUser = ds.Tables[3];
                    ContextDirSrvId = Convert.ToUInt32(dtUser.Rows[0]["k_Id"]);

                    // A zero container id falls back to the default USM users container.
                    if (0 == ContextDirSrvId)
                    {
                        // default USM users container
                        ContextDirSrvId = Convert.ToUInt32(ds.Tables[1].Rows[0]["USM_UsersId"]);
                    }
                    // The container id was taken from table 3, but the user values are read from
                    // table 1.
                    dtUser = ds.Tables[1];
                }

                // With a nonzero group id, a user whose USMId already exists in the directory is
                // left unchanged and reported as success.
                if (_USMGroupId == 0 || GetItemWithUSMId(_dirsrvc, _USMUserId, sContextName, (uint)DirSrvCDLL.Types.A_USR, out UserDirSrvId, out UserNameAtStart, out DefaultDriverDirSrvId, out _errMsg))
                {
                    bResult = true;
                    if (0 == UserDirSrvId)
                    {
                        // create it for real
                        bResult = false;
                        // Only the system user is created directly. Every other new user is handed
                        // to the reserved list, which opens its own client from the naming address
                        // of _dirsrvc.
                        if (bSystemUser)
                        {
                            UserDirSrvId = _dirsrvc.CreateUser(ContextDirSrvId, dtUser.Rows[0]["UserName"].ToString());
                        }
                        else
                        {
                            // add user id to reserved list
                            return AddUserToReservedList(_USMUserId, _dirsrvc.NamingServiceAdress, _dbClient, out _errMsg);
                        }

                        if (UserDirSrvId != 0)
                        {
                            uint result = 0;
                            // set user values
                            VxUser user = new VxUser();
                            user.Load(_dirsrvc, UserDirSrvId);
                            user.Language = dtUser.Rows[0]["UserLanguage"].ToString().ToLower();
                            user.Password = Util.Method_2(dtUser.Rows[0]["Password"].ToString(), true);
                            user.Trusted= (byte)((Convert.ToBoolean(dtUser.Rows[0]["Trusted"]) == false) ? 0 : 1);
                            user.LDAPdomain = dtUser.Rows[0]["Domain"].ToString().ToLower();
                            
                            // The description is written before the USMId field, so a failure when
                            // writing the field leaves a created user without its USM link.
                            _dirsrvc.SetUserDescription(UserDirSrvId,user);
                            // VUSM id field
                            if (_dirsrvc.StartModification(UserDirSrvId) == 0)
                            {
                                // The USM id is truncated to 32 bits when it is written into the
                                // page field.
                                result = _dirsrvc.SetULongItemPageField(UserDirSrvId, 10020, "USMId", (uint)_USMUserId);                             
                                _dirsrvc.StopModification(UserDirSrvId);
                                bResult = 0 == result;
                            }
                            
                            // If StartModification fails, result stays 0 and bResult stays false,
                            // so no message is added.
                            if (result != 0)
                            {
                                _errMsg += string.Format("SetLongItemPageField (USMId) failed with error {0}", result);
                                _errMsg += "\n";
                            }
                        }
                        else
                        {
                            _errMsg += string.Format("Could not create user '{0}' on Directory Server", dtUser.Rows[0]["UserName"]);
                            _errMsg += "\n";
                        }
                    }
                }
            }
            catch (Exception ex) { _errMsg += ex.Message; _errMsg += "\n"; VxLogger.Instance.LogError("USMCCUser AddUserInternal exception: " + ex.Message); bResult = false; }
            finally
            {
                // Only the dataset is released here. The client belongs to the caller.
                if (ds != null) { ds.Clear(); ds.Dispose(); ds = null; }
            }
            return bResult;
        }

        /// <summary>
        /// USML Bridge GetUSMUser : Retrieves a user from the VUSM database
        /// </summary>
        /// <param name="_userId">VUSM user id</param>
        /// <param name="_dbClient">The VUSM database client</param>
        /// <param name="_errMsg">An error message</param>
        /// <returns>A dataset with the user data</returns>
        private DataSet GetUSMUser(ulong _userId, VxDbClient _dbClient, out string _errMsg)
        {
            string sql = null;
            DataSet ds = null; // user context and user 
            _errMsg = string.Empty;

            try
            {
                // A null is returned when the query throws, and callers that index Tables[0] then
                // fail into their own catch.
                sql = "SELECT u.*,c.[ContextName]FROM [USM_User] u INNER JOIN [USM_Context] c ON c.[ContextId]=u.[ContextId] WHERE u.[UserId]=" + _userId.ToString();
                ds = _dbClient.ExecuteQuery(sql);
            }
            catch (Exception ex) { VxLogger.Instance.LogError("USMCCUser GetUSMUser exception: " + ex.Message); _errMsg += ex.Message; _errMsg += "\n"; if (ds != null) { ds.Clear(); ds.Dispose(); ds = null; } }
            return ds;
        }

        /// <summary>
        /// USML Bridge AddUserToReservedList : Adds a VUSM user to reserved user list in the directory server
        /// </summary>
        /// <param name="_USMUserId">VUSM user id</param>        
        /// <param name="_namingAddress">A naming service address. The string contains the naming service port, for example: 'localhost:4643'</param>
        /// <param name="_dbClient">The VUSM database client</param>
        /// <param name="_errMsg">An error message</param>
        /// <returns>A boolean representing success or failure</returns>
        public bool AddUserToReservedList(ulong _USMUserId, string _namingAddress, VxDbClient _dbClient, out string _errMsg)
        {
            bool bResult = false;
            DirectoryServerClient dirsrvc = null;
            string sql = null;
            _errMsg = string.Empty;
            try
            {
                dirsrvc = GetDirectoryServerClient(_namingAddress, out _errMsg);
                if (dirsrvc != null)

                {
                    uint UserListId;
                    // The reserved list is found by its position in the tree: a list object under
                    // a 'Users' base that sits under the domain whose name matches the user's
                    // context.
                    sql = "SELECT o1.[k_Id] FROM tblObjects AS o1 INNER JOIN tblObjects AS o2 ON o2.[k_Id]=o1.[ParentId] INNER JOIN tblObjects AS o3 ON o3.[k_Id]=o2.[ParentId] INNER JOIN [USM_User] AS u ON u.[UserId]=" + _USMUserId.ToString() + " INNER JOIN [USM_Context] AS c ON c.[ContextId]=u.[ContextId] WHERE o3.[Name]=c.[ContextName] AND o3.[Type]=" + (int)DirSrvCDLL.Types.C_DMN + " AND o2.[Type]=" + (int)DirSrvCDLL.Types.C_BAS + " AND o2.[Name]='Users' AND o1.[Type]=" + (int)DirSrvCDLL.Types.C_LST + " AND o1.[Name]='_Reserved_Torrira_Users_PG_1963_' ";
                    object isNull = _dbClient.RetrieveScalar(sql);
                    // A missing list stops the method before any user is created.
                    if (isNull == null)
                    {	
			    		_errMsg += string.Format("Unable to retrieve reserved userlist id.");
			    		VxLogger.Instance.LogError("USMCCUser AddUserToReservedList:" + _errMsg + " " + sql);
			    		_errMsg += "\n";
			    	    return false;
		    	    }                    
                     UserListId = Convert.ToUInt32(isNull);
                    DataSet ds = GetUSMUser(_USMUserId, _dbClient, out _errMsg);
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        _errMsg += string.Format("Unable to retrieve USM User.");
                        VxLogger.Instance.LogError("USMCCUser AddUserToReservedList: " + _errMsg);
                        _errMsg += "\n";
                        return false;
                    }
                    // Need to save password,passwordneverexpire 
                    string UserLanguage = ds.Tables[0].Rows[0]["UserLanguage"].ToString();
                    string Password = ds.Tables[0].Rows[0]["Password"].ToString();
                    bool bPasswordNeverExpires = false;
                    // This is a direct cast, so a NULL Trusted column throws. A NULL
                    // PasswordNeverExpires, by contrast, is read as false.
                    bool bTrusted = (bool)ds.Tables[0].Rows[0]["Trusted"];
                    string Domain = ds.Tables[0].Rows[0]["Domain"].ToString();

                    if (ds.Tables[0].Rows[0]["PasswordNeverExpires"] != DBNull.Value)
                    {
                        bPasswordNeverExpires = Convert.ToBoolean(ds.Tables[0].Rows[0]["PasswordNeverExpires"]);
                    }

                    // CreateUser returns 0 on failure, so any nonzero id counts as created.
                    bResult = (0 != dirsrvc.CreateUser(UserListId, ds.Tables[0].Rows[0]["UserName"].ToString()));

                    // The user's values are written back with single quotes doubled. This runs
                    // whether or not creation succeeded, and it turns a NULL PasswordNeverExpires
                    // into 0.
                    _dbClient.ExecuteNonQuery(string.Format("UPDATE [USM_User] SET [Password]='{0}',[UserLanguage]='{1}',[PasswordNeverExpires]={2},[Trusted]={3},[Domain]='{4}'  WHERE [UserId]={5}",Password.Replace("'", "''"),UserLanguage.Replace("'", "''"), (bPasswordNeverExpires==true) ? 1: 0, (bTrusted==true) ? 1: 0, Domain.Replace("'", "''"),_USMUserId ));

                    if (!bResult)
                    {
                        _errMsg += string.Format("Unable to create Directory Server user.");
                        VxLogger.Instance.LogError("USMCCUser AddUserToReservedList: " + _errMsg);
                        _errMsg += "\n";
                        return false;
                    }

                    // Need to set user properties
                    bResult = this.ModifyUser(_USMUserId, _namingAddress, _dbClient, out _errMsg);
                }


            }
            catch (Exception ex) { _errMsg += ex.Message; _errMsg += "\n"; VxLogger.Instance.LogError("USMCCUser DeleteUser", ex); bResult = false; }
            finally { if (_DirSrvClient == null && dirsrvc != null) { dirsrvc.Logout(); } dirsrvc = null; }
            return bResult;
        }

        /// <summary>
        /// USMCCUser ForceChangePassword: Forces a user to change password
        /// </summary>
        /// <param name="_userId">VUSM user id</param>
        /// <param name="_namingAddress">A naming service address. The string contains the naming service port, for example: 'localhost:4643'</param>
        /// <param name="_dbClient">The VUSM database client</param>
        /// <param name="_errMsg">An error message</param>
        /// <param name="_bForce">Boolean forcing the change password</param>
        /// <returns>A boolean representing success or failure</returns> 
        public bool ForceChangePassword(ulong _userId, string _namingAddress, VxDbClient _dbClient, out string _errMsg,bool _bForce)
        {
            bool bResult = false;
            DirectoryServerClient dirsrvc = null;
            DataSet ds = null;
            _errMsg = string.Empty;

            try
            {
                dirsrvc = GetDirectoryServerClient(_namingAddress, out _errMsg);
                if (dirsrvc != null)
                {
                    // get USM user
                    ds = GetUSMUser(_userId, _dbClient, out _errMsg);
                    // As in ModifyUser, only exactly one USM row proceeds.
                    if (ds.Tables[0].Rows.Count == 1)
                    {
                        // find user to modify
                        DataRow row = ds.Tables[0].Rows[0];
                        uint UserDirSrvId = 0;
                        uint ContextDirSrvId = 0;
                        string sOldUserName = string.Empty;
                        // find item with proper USM id
                        if (GetItemWithUSMId(dirsrvc, _userId, row["ContextName"].ToString(), (uint)DirSrvCDLL.Types.A_USR, out UserDirSrvId, out sOldUserName, out ContextDirSrvId, out _errMsg) == true)
                        {
                            // no error
                            bResult = true;

                            // set user values
                            if (UserDirSrvId == 0 &&
                                string.Compare(row["ContextName"].ToString(), "System", true) == 0 &&
                                string.Compare(row["UserName"].ToString(), "Administrator", true) == 0)
                            {
                                // The same fallback to the built-in administrator as in
                                // ModifyUser.
                                UserDirSrvId = dirsrvc.GetBaseItemId((uint)DirSrvCDLL.BaseItemId.Administrator);
                            }
                            // If no directory item is found, the method returns true without
                            // changing anything.
                            if (UserDirSrvId != 0)
                            {
                                VxUser user = new VxUser();
                                user.Load(dirsrvc, UserDirSrvId);
                                // The flag is set to 1 when forcing and cleared to 0 otherwise, so
                                // this method can also lift the requirement.
                                user.MustChangePsw = (byte)((_bForce == false) ? 0 : 1);
                                bResult = user.Save();
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { _errMsg += ex.Message; _errMsg += "\n"; VxLogger.Instance.LogError("USMCCUser ModifyUser exception: " + ex.Message); bResult = false; }
            finally
            {
                // The dataset and any client this method created are released on every path.
                if (ds != null) { ds.Clear(); ds.Dispose(); ds = null; }
                if (_DirSrvClient == null && dirsrvc != null) { dirsrvc.Logout(); } dirsrvc = null;
            }
            return bResult;
        }


    }
}
