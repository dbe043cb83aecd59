/*
 * Reads, creates, renames, deletes and registers products to the context rows in USM_Context, and
 * checks passwords against a context's stored policy. Each method opens its own VxDbClient through
 * DataAccess.CreateDbClient and builds SQL text, passing string values through EscapeSqlLiteral
 * and id lists through SanitizeIdList. It closes and disposes that client in a finally block.
 * Errors are logged through VxLogger and reported as a null DataSet, or as false with text in an
 * out message, rather than thrown. The add, modify, delete and register methods can also call
 * USMCCContext with the directory client and the "namingAddress" setting, and the add and register
 * paths undo a new context through DeleteContext when that call fails.
 */
using System;
using System.IO;
using System.Data;
using System.Web;
using System.Linq;
using System.Text;
using System.Collections.Generic;

using Torrira.Service;
using Torrira.Common.Logging;
using Torrira.Common.DataAccessLayer;

using DirectoryServer;

using Microsoft.Win32;

using Torrira.USMCC.Bridge;

namespace Torrira.USM.Business
{
    /// <summary>
    /// Stateless holder of static helpers: no member keeps data between calls, and each call works
    /// on a connection it creates and releases itself.
    /// </summary>
    public class USMContext : USMBusinessBase
    {
        /// <summary>
        /// Returns every context row, sorted by name. The result is null when no client could be
        /// created or when the query threw, and the caller gets the only reference to the set.
        /// </summary>
        public static DataSet GetContexts()
        {
            DataSet contextsDS = null;
            VxDbClient dbClient = null;

            try
            {
                dbClient = DataAccess.CreateDbClient();
                if (null != dbClient)
                {
                    contextsDS = dbClient.ExecuteQuery("SELECT * FROM [USM_Context] ORDER BY [ContextName]");
                }
            }
            catch (Exception exc)
            {
                if (null != contextsDS)
                {
                    contextsDS.Clear();
                    contextsDS.Dispose();
                    contextsDS = null;
                }
                VxLogger.Instance.LogError("Could not get contextes: " + exc.Message);
            }
            finally
            {
                // Runs on success and on failure alike, so the connection is closed and disposed
                // whether or not the query threw.
                if (null != dbClient)
                {
                    dbClient.CloseConnection();
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            return contextsDS;
        }

        // -------------------------------------------------------------------------------------------

        public static DataSet GetContext(string contextName)
        {
            // Looks a context up by its name. A name that matches nothing gives a set with an
            // empty table, not null. Null is returned only when no client exists or the query
            // fails.
            DataSet contextDS = null;
            VxDbClient dbClient = null;

            try
            {
                dbClient = DataAccess.CreateDbClient();
                if (null != dbClient)
                {
                    // Quotes in the name are doubled before it is placed in the literal, so a'b
                    // becomes 'a''b' and stays one value in the WHERE clause.
                    contextDS = dbClient.ExecuteQuery("SELECT * FROM [USM_Context] WHERE [ContextName]='" + EscapeSqlLiteral(contextName) + "'");
                }
            }
            catch (Exception exc)
            {
                if (null != contextDS)
                {
                    contextDS.Clear();
                    contextDS.Dispose();
                    contextDS = null;
                }
                VxLogger.Instance.LogError("Could not get context: " + exc.Message);
            }
            finally
            {
                if (null != dbClient)
                {
                    dbClient.CloseConnection();
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            return contextDS;
        }

        // -------------------------------------------------------------------------------------------

        public static DataSet GetContext(ulong _Id)
        {
            // Looks a context up by its numeric id. The policy checks and GetBasicPolicy read the
            // current row through this method.
            DataSet contextDS = null;
            VxDbClient dbClient = null;

            try
            {
                dbClient = DataAccess.CreateDbClient();
                if (null != dbClient)
                {
                    // The id is a ulong rendered with ToString, so only digits reach the SQL and
                    // no escaping is needed.
                    contextDS = dbClient.ExecuteQuery("SELECT * FROM [USM_Context] WHERE [ContextId]=" + _Id.ToString());
                }
            }
            catch (Exception exc)
            {
                if (null != contextDS)
                {
                    contextDS.Clear();
                    contextDS.Dispose();
                    contextDS = null;
                }
                VxLogger.Instance.LogError("Could not get context: " + exc.Message);
            }
            finally
            {
                if (null != dbClient)
                {
                    dbClient.CloseConnection();
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            return contextDS;
        }

        // -------------------------------------------------------------------------------------------

        public static DataSet GetProductsPerContext()
        {
            // Derives which products each context has from its groups named 'Administrators'. One
            // distinct row is produced per context and product pair that has such a group, and a
            // context without that group yields no rows.
            DataSet productsDS = null;
            VxDbClient dbClient = null;

            string cmdStr = null;
            try
            {
                dbClient = DataAccess.CreateDbClient();
                if (null != dbClient)
                {
                    // get every products (generated from admin users)
                    cmdStr = "SELECT DISTINCT c.[ContextName],c.[ContextId],p.[ProductName],p.[ProdId] FROM [USM_UserGroup] AS g INNER JOIN [USM_Product] AS p ON p.[ProdId]=g.[ProdId] INNER JOIN [USM_Context] AS c ON c.[ContextId]=g.[ContextId] WHERE g.[GroupName]='Administrators'";
                    productsDS = dbClient.ExecuteQuery(cmdStr);
                }
            }
            catch (Exception exc)
            {
                if (null != productsDS)
                {
                    productsDS.Clear();
                    productsDS.Dispose();
                    productsDS = null;
                }
                VxLogger.Instance.LogError("Could not get products per context: " + exc.Message);

            }
            finally
            {
                if (null != dbClient)
                {
                    dbClient.CloseConnection();
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            return productsDS;
        }

        //--------------------------------------------------------------------------------------------

        public static bool DeleteContextOld(ulong _contextId, out string _errMsg)
        {
            // Forwards to DeleteContext with no directory client.
            return DeleteContext(_contextId, null, out _errMsg);
        }

        /// <summary>
        /// Deletes one context row. If the context is tied to the CC product, USMCCContext must
        /// first remove the matching umbrella entry, and the row is deleted only if that call
        /// reports success.
        /// </summary>
        public static bool DeleteContext(ulong _contextId, DirectoryServerClient _client, out string _errMsg)
        {
            // Starts true so that a context with no CC link, or with no matching page row, is
            // deleted without any directory call.
            bool success = true;
            VxDbClient dbClient = null;
            DataSet contextsDS = null;

            _errMsg = "";

            try
            {
                dbClient = DataAccess.CreateDbClient();
                if (null != dbClient)
                {
                    // if context is a CC context, we need to blow away the Torrira user and Umbrella folder
                    contextsDS = GetProductsPerContext();
                    // Filters in memory with DataTable.Select on the set from
                    // GetProductsPerContext, which opens its own second connection. For example,
                    // context 12 yields the filter [ContextId]=12 AND [ProductName]= the quoted
                    // product name.
                    if (contextsDS.Tables[0].Select("[ContextId]=" + _contextId.ToString() + " AND [ProductName]='Command Center'").Length > 0)
                    {
                        string commandStr = string.Format("SELECT [k_Id] FROM [tblPages] WHERE [Kind]=10025 AND [Name]='USMId' AND [StaticValue]='{0}'", _contextId);
                        // Reads the umbrella id stored for this context id. When the scalar is
                        // null the directory step is skipped and success stays true.
                        object okbc = dbClient.RetrieveScalar(commandStr);
                        if (null != okbc)
                        {
                            // Convert.ToUInt32 throws on a value that is not numeric, and the
                            // catch below turns that into a false result.
                            uint umbrellaId = Convert.ToUInt32(okbc);
                            success = new USMCCContext(_client).DeleteContext(umbrellaId, ((IConfiguration)ConfigService.Instance).GetString("namingAddress"), dbClient, out _errMsg);
                        }
                    }

                    // When the directory delete failed, the row is kept and false is returned with
                    // the message USMCCContext wrote into _errMsg.
                    if (success)
                    {
                        dbClient.ExecuteNonQuery("DELETE FROM [USM_Context] WHERE [ContextId]=" + _contextId.ToString());
                    }
                }
            }
            catch (Exception exc)
            {
                success = false;
                VxLogger.Instance.LogError(string.Format("Could not delete context id {0}: {1}", _contextId, exc.Message));
                // Messages are appended with CRLF, so the caller can receive several lines of
                // error text.
                _errMsg += exc.Message; _errMsg += "\r\n";
            }
            finally
            {
                // This set comes from GetProductsPerContext and is disposed here, because no other
                // code holds it.
                if (null != contextsDS)
                {
                    contextsDS.Clear();
                    contextsDS.Dispose();
                    contextsDS = null;
                }
                if (null != dbClient)
                {
                    dbClient.CloseConnection();
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            return success;
        }

        // -------------------------------------------------------------------------------------------

        public static bool AddContextOld(bool _bUpdateDirectoryServer, string _name, string _companyName, bool _hasPolicy, int _pwdMinLength, int _pwdAge, bool _hasDigitsLetters, bool _hasUpperLowerCase, bool _changeAfterCreate, ulong _prodId, string _domain, out ulong _contextId, out string _errMsg)
        {
            // Forwards to AddContext with no directory client, SAML off and no login-attempt or
            // lockout values. The given product id is still replaced inside AddContext.
            return AddContext(_bUpdateDirectoryServer, null, _name, _companyName, _hasPolicy, _pwdMinLength, _pwdAge, _hasDigitsLetters, _hasUpperLowerCase, _changeAfterCreate, _prodId, _domain, false, null, null, out _contextId, out _errMsg);
        }

        /// <summary>
        /// Creates a context row and then builds its administrator objects. With
        /// _bUpdateDirectoryServer set, USMCCContext creates them and the row is deleted again on
        /// failure. Otherwise a local 'Administrators' group and an 'Administrator' user are added.
        /// In both cases the user and group are then flagged as system objects, and when a product
        /// id is known an 'AdministratorRole' is created and linked to that group.
        /// </summary>
        public static bool AddContext(bool _bUpdateDirectoryServer, DirectoryServerClient _client, string _name, string _companyName, bool _hasPolicy, int _pwdMinLength, int _pwdAge, bool _hasDigitsLetters, bool _hasUpperLowerCase, bool _changeAfterCreate, ulong _prodId, string _domain, bool samlEnabled, int? maxLoginAttempts, int? lockedOutPeriod, out ulong _contextId, out string _errMsg)
        {
            bool success = false;
            VxDbClient dbClient = null;

            _errMsg = "";
            _contextId = 0;

            try
            {
                dbClient = DataAccess.CreateDbClient();
                if (null != dbClient)
                {
                    // The caller's _prodId is overwritten. It becomes the id of the CC product row
                    // from the next query, or 0 if no such row exists, and 0 later skips creating
                    // the group and the role.
                    _prodId = 0;

                    // resolve 'Command Center' product id if possible
                    object okou = dbClient.RetrieveScalar("SELECT [ProdId] FROM [USM_Product] WHERE [ProductName]='Command Center'");
                    if (null != okou && DBNull.Value != okou)
                    {
                        _prodId = Convert.ToUInt64(okou);
                    }

                    // A password age of 0 is written as unquoted SQL NULL; any other value is
                    // written as its number. For example, 0 gives ...,NULL,... and 30 gives
                    // ...,30,... in the VALUES list.
                    object policyAge = _pwdAge;
                    if (_pwdAge == 0)
                    {
                        policyAge = "NULL";
                    }
                    // Booleans are stored as 1 or 0, and a null or empty company name or domain is
                    // stored as an empty string.
                    dbClient.ExecuteNonQuery(string.Format("INSERT INTO [USM_Context] ([ContextName],[MinPasswordLength],[PwdDigitsAndLetters],[PolicyEnabled],[UpperAndLowerCase],[ChangePwdAfterCreation],[PasswordAge],[CompanyName],[Domain]) VALUES ('{0}',{1},{2},{3},{4},{5},{6},'{7}','{8}')", EscapeSqlLiteral(_name), _pwdMinLength, (_hasDigitsLetters ? 1 : 0), (_hasPolicy ? 1 : 0), (_hasUpperLowerCase ? 1 : 0), (_changeAfterCreate ? 1 : 0), policyAge, (string.IsNullOrEmpty(_companyName) ? "" : EscapeSqlLiteral(_companyName)), (string.IsNullOrEmpty(_domain) ? "" : EscapeSqlLiteral(_domain))));

                    // The new id is found by reading the row back by name, because the insert
                    // returns nothing. success becomes true only if that lookup returns a value.
                    okou = dbClient.RetrieveScalar(string.Format("SELECT [ContextId] FROM [USM_Context] WHERE [ContextName]='{0}'", EscapeSqlLiteral(_name)));
                    if (null != okou && DBNull.Value != okou)
                    {
                        success = true;
                        _contextId = Convert.ToUInt64(okou);
                    }

                    if (success)
                    {
                        if (_bUpdateDirectoryServer)
                        {
                            // updates the Directory Server & create a USMCC umbrella
                            // roll back if failure
                            string errMsg = string.Empty;
                            // On failure, DeleteContext removes the row just inserted. Its message
                            // goes into the local errMsg, so _errMsg keeps the text from
                            // USMCCContext.
                            success = new USMCCContext(_client).AddContext(_contextId, ((IConfiguration)ConfigService.Instance).GetString("namingAddress"), samlEnabled, maxLoginAttempts, lockedOutPeriod, dbClient, out _errMsg);
                            if (!success)
                            {
                                DeleteContext(_contextId, _client, out errMsg);
                            }
                        }
                        else
                        {
                            ulong groupId = 0;
                            ulong userId = 0;
                            success = true;
                            // The group is created only when a product id was found. The user is
                            // still created when the id is 0 and success is true.
                            if (0 != _prodId)
                            {
                                success = USMGroup.AddGroup(false, _client, _contextId, _prodId, "Administrators", out _errMsg, out groupId);
                            }
                            if (success)
                            {
                                success = USMUser.AddUser(false, _client, true, _contextId, "Administrator", "", UserSession.DefaultLanguage, true, false, "", out _errMsg, out userId);
                            }
                        }
                    }

                    if (success)
                    {
                        // Both updates match by fixed name inside this context, so they apply to
                        // whichever path created the user and group.
                        dbClient.ExecuteNonQuery("UPDATE [USM_User] SET [SystemUser]=1,[PasswordNeverExpires]=1 WHERE [UserName]='Administrator' AND [ContextId]=" + _contextId.ToString());
                        dbClient.ExecuteNonQuery("UPDATE [USM_UserGroup] SET [SystemGroup]=1 WHERE [GroupName]='Administrators' AND [ContextId]=" + _contextId.ToString());

                        ulong roleId = 0;
                        if (0 != _prodId)
                        {
                            // These early returns leave from inside the try block, and the finally
                            // block still closes the connection.
                            if (!USMRole.AddRole(_contextId, _prodId, "AdministratorRole", _bUpdateDirectoryServer, _client, out _errMsg, out roleId))
                            {
                                success = false;
                                _errMsg += _errMsg; _errMsg += "\r\n";
                                VxLogger.Instance.LogError("Could not add 'Administrator Role' to context " + _name + " Error : " + _errMsg);
                                return false;
                            }

                            dbClient.ExecuteNonQuery("UPDATE [USM_Role] SET [SystemRole]=1 WHERE [RoleId]=" + roleId.ToString());

                            // Finds the system 'Administrators' group of this context and takes
                            // Rows[0]. If no such row exists, the indexer throws and the catch
                            // reports the exception text.
                            if (!USMGroup.AddRolesToGroup(Convert.ToUInt64(dbClient.ExecuteQuery("SELECT * FROM [USM_UserGroup] WHERE [SystemGroup]=1 AND [GroupName]='Administrators' AND ContextId=" + _contextId).Tables[0].Rows[0]["GroupId"]), new ulong[] { roleId }, _bUpdateDirectoryServer, _client, out _errMsg))
                            {
                                success = false;
                                _errMsg += _errMsg; _errMsg += "\r\n";
                                VxLogger.Instance.LogError("Could not add 'Administrators' group to 'Administrator Role' in context " + _name + " Error : " + _errMsg);
                                return false;
                            }
                        }
                    }

                }
            }
            catch (Exception exc)
            {
                success = false;
                _errMsg += exc.Message; _errMsg += "\r\n";
                // This overload logs the exception object itself, not only its message.
                VxLogger.Instance.LogError("Add Context ('" + _name + "')", exc);
            }
            finally
            {
                if (null != dbClient)
                {
                    dbClient.CloseConnection();
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            return success;
        }

        //-----------------------------------------------------------------------------------------------

        public static bool ModifyContextOld(string _name, ulong _contextId, string _companyName, bool _hasPolicy, int _pwdMinLength, int _pwdAge, bool _hasDigitsLetters, bool _hasUpperLowerCase, bool _changeAfterCreate, string _domain, out string _errMsg)
        {
            // Forwards to ModifyContext with SAML off, no login limits and no directory client.
            return ModifyContext(_name, _contextId, _companyName, _hasPolicy, _pwdMinLength, _pwdAge, _hasDigitsLetters, _hasUpperLowerCase, _changeAfterCreate, _domain, false, null, null, null, out _errMsg);
        }

        /// <summary>
        /// Rewrites every policy field and the name of one context row. If the old name matches a
        /// tblObjects entry under ParentId 1, the umbrella is then updated through USMCCContext.
        /// bSuccess changes only through that call, and the registry and folder steps run only when
        /// it is true.
        /// </summary>
        public static bool ModifyContext(string _name, ulong _contextId, string _companyName, bool _hasPolicy, int _pwdMinLength, int _pwdAge, bool _hasDigitsLetters, bool _hasUpperLowerCase, bool _changeAfterCreate, string _domain, bool samlEnabled, int? maxLoginAttempts, int? lockedOutPeriod, DirectoryServerClient _client, out string _errMsg)
        {
            bool bSuccess = false;
            VxDbClient dbClient = null;
            DataSet contextsDS = null;
            bool bCCRelated = false;

            _errMsg = "";

            try
            {
                dbClient = DataAccess.CreateDbClient();
                if (null != dbClient)
                {
                    bool bNameChanged = false;
                    string oldName = null;

                    contextsDS = dbClient.ExecuteQuery("SELECT * FROM [USM_Context] WHERE [ContextId]=" + _contextId.ToString());

                    // The old name is read before the update because the tblObjects check, the
                    // registry value and the portal folder are all matched by the old name. With
                    // no row for the id, Rows[0] throws and the method returns false.
                    oldName = contextsDS.Tables[0].Rows[0]["ContextName"].ToString();
                    // The comparison ignores case, so renaming "Sales" to "SALES" counts as
                    // unchanged and the folder move is skipped.
                    bNameChanged = (0 != string.Compare(oldName, _name, true));
                    object policyAge = _pwdAge;
                    if (_pwdAge == 0)
                    {
                        policyAge = "NULL";
                    }
                    // Uses the same NULL rule for a password age of 0 as AddContext. A null domain
                    // passed through EscapeSqlLiteral stays null, and string.Format writes it as
                    // an empty value between the quotes.
                    dbClient.ExecuteNonQuery(string.Format("UPDATE [USM_Context] SET [ContextName]='{0}',[MinPasswordLength]={1},[PwdDigitsAndLetters]={2},[PolicyEnabled]={3},[UpperAndLowerCase]={4},[ChangePwdAfterCreation]={5},[PasswordAge]={6},[CompanyName]='{7}',Domain='{8}' WHERE [ContextId]={9}", EscapeSqlLiteral(_name), _pwdMinLength, (_hasDigitsLetters ? 1 : 0), (_hasPolicy ? 1 : 0), (_hasUpperLowerCase ? 1 : 0), (_changeAfterCreate ? 1 : 0), policyAge, (string.IsNullOrEmpty(_companyName) ? "" : EscapeSqlLiteral(_companyName)), EscapeSqlLiteral(_domain), _contextId));

                    // unless context is a fake CC context manufactured by the migrator, modify directory server
                    object okbc = dbClient.RetrieveScalar("SELECT COUNT(*) FROM [tblObjects] WHERE [ParentId]=1 AND [Name]='" + EscapeSqlLiteral(oldName) + "'");
                    // COUNT(*) returns a number, so any count above 0 marks the context as
                    // CC-related.
                    if (null != okbc && Convert.ToUInt32(okbc) > 0)
                    {
                        bCCRelated = true;
                    }

                    if (bCCRelated)
                    {
                        // Update DS Umbrella Folder
                        bSuccess = new USMCCContext(_client).ModifyContext(_contextId, ((IConfiguration)ConfigService.Instance).GetString("namingAddress"), samlEnabled, maxLoginAttempts, lockedOutPeriod, dbClient, out _errMsg);
                    }

                    if (bSuccess)
                    {
                        #region Change Client info in Registry
                        // change client in installer registry settings
                        RegistryKey rk = null;
                        try
                        {
                            // The installer key is opened for writing. ClientName is replaced only
                            // when it equals the old context name, ignoring case. Registry errors
                            // are ignored and do not change the result.
                            rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Torrira\Torrira.Installer", true);
                            if (null != rk)
                            {
                                string clientName = rk.GetValue("ClientName", "").ToString();
                                if (0 == string.Compare(clientName, oldName, true))
                                {
                                    // update registry settings
                                    rk.SetValue("ClientName", _name, RegistryValueKind.String);
                                }
                            }
                        }
                        catch
                        {
                        }
                        finally
                        {
                            if (null != rk)
                            {
                                rk.Close(); rk = null;
                            }
                        }
                        #endregion

                        #region Rename Folder
                        // change context name to browse Panel Dir
                        if (bNameChanged)
                        {
                            try
                            {
                                // Opened read-only to read the installation path. Directory.Move
                                // throws if the old folder is missing or the new one already
                                // exists, and the empty catch ignores that.
                                rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Torrira", false);
                                if (null != rk)
                                {
                                    string portalPath = rk.GetValue("InstallationPath", "").ToString();
                                    if (portalPath.Length > 0)
                                    {
                                        portalPath += @"\Torrira\Command Center\Torrira.Web\Portal\";
                                        Directory.Move(portalPath + oldName, portalPath + _name);
                                    }
                                }
                            }
                            catch
                            {
                            }
                            finally
                            {
                                if (null != rk)
                                {
                                    rk.Close(); rk = null;
                                }
                            }
                        }
                        #endregion
                    }

                }
            }
            catch (Exception exc)
            {
                // An exception leaves bSuccess false even if the row update had already been
                // committed.
                _errMsg += exc.Message; _errMsg += "\r\n";
                bSuccess = false;
                VxLogger.Instance.LogError(string.Format("Could not modify context id {0}: {1}", _contextId, exc.Message));
            }
            finally
            {
                if (null != contextsDS)
                {
                    contextsDS.Clear();
                    contextsDS.Dispose();
                    contextsDS = null;
                }
                if (null != dbClient)
                {
                    dbClient.CloseConnection();
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            return bSuccess;
        }

        //--------------------------------------------------------------------------------------------

        public static bool RegisterToContextOld(bool _bUpdateDirectoryServer, string _contextName, string _productName, out string _errMsg)
        {
            // Forwards to RegisterToContext with no directory client.
            return RegisterToContext(_bUpdateDirectoryServer, null, _contextName, _productName, out _errMsg);
        }

        /// <summary>
        /// Calls USM_RegisterProduct with the context and product names and reads the two ids back
        /// through output parameters. Success requires both ids to parse as nonzero numbers. After
        /// that, the directory path adds the context through USMCCContext and deletes it again on
        /// failure. A product name equal to "Panel Management" (ignoring case) instead runs
        /// USM_InitNewPanelContext.
        /// </summary>
        public static bool RegisterToContext(bool _bUpdateDirectoryServer, DirectoryServerClient _client, string _contextName, string _productName, out string _errMsg)
        {
            bool success = false;
            VxDbClient dbClient = null;

            _errMsg = "";

            try
            {
                dbClient = DataAccess.CreateDbClient();
                if (null != dbClient)
                {
                    long lCtxId = 0;
                    long lProdId = 0;

                    VxDbParameter param0 = new VxDbParameter(VxDbType.Sql, "@ContextName", _contextName);
                    VxDbParameter param1 = new VxDbParameter(VxDbType.Sql, "@ProductName", _productName);
                    VxDbParameter param2 = new VxDbParameter(VxDbType.Sql, "@ctxId", lCtxId);
                    VxDbParameter param3 = new VxDbParameter(VxDbType.Sql, "@prodId", lProdId);

                    // out parameters
                    param2.Direction = ParameterDirection.Output;
                    // Both ids are marked as output parameters, so their Value is read after the
                    // procedure runs.
                    param3.Direction = ParameterDirection.Output;

                    dbClient.ExecuteStoredProc(@"[USM_RegisterProduct]", new VxDbParameter[] { param0, param1, param2, param3 });

                    // An id the procedure left unset is DBNull, whose ToString is empty, so
                    // TryParse fails and success stays false.
                    if (long.TryParse(param3.Value.ToString(), out lProdId) && (0 != lProdId)
                        && long.TryParse(param2.Value.ToString(), out lCtxId) && (0 != lCtxId)
                    )
                    {
                        success = true;

                        //added to reflect new context in directory server
                        if (_bUpdateDirectoryServer)
                        {
                            // updates the Directory Server
                            // roll back if failure
                            success = new USMCCContext(_client).AddContext(Convert.ToUInt64(lCtxId), ((IConfiguration)ConfigService.Instance).GetString("namingAddress"), false, null, null, dbClient, out _errMsg);
                            if (!success)
                            {
                                // The rollback deletes the context id returned by the procedure
                                // and writes its own outcome into _errMsg.
                                DeleteContext((ulong)lCtxId, _client, out _errMsg);
                            }
                        }
                        else if (0 == string.Compare(_productName, "Panel Management", true))
                        {
                            // The ids are narrowed to int for this procedure, and the step runs
                            // only when no directory update was requested.
                            dbClient.ExecuteNonQueryStoredProc(@"USM_InitNewPanelContext", new VxDbParameter[] { 
                                new VxDbParameter(VxDbType.Sql, "@ContextId", (int)lCtxId),
                                new VxDbParameter(VxDbType.Sql, "@ProdId", (int)lProdId)
                            });
                        }
                    }

                }
            }
            catch (Exception exc)
            {
                success = false;
                _errMsg += exc.Message; _errMsg += "\r\n";
                VxLogger.Instance.LogError(string.Format("Register to context ('{0}') exception: {1}", _contextName, exc.Message));
            }
            finally
            {
                if (null != dbClient)
                {
                    dbClient.CloseConnection();
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            return success;
        }

        //----------------------------------------------------------------------------------------

        public static DataSet GetContextsUsersDoNotBelongTo(string _commaSeparatedUserIds)
        {
            // Returns contexts where none of the given users' names appears. With no ids, every
            // context is returned. With ids, the result is every context that has at least one
            // user, EXCEPT contexts holding a user whose UserName equals the name of any listed
            // id. For example, if user 5 is named x and x exists in contexts A and B, then "5"
            // removes A and B.
            DataSet usersDS = null;
            VxDbClient dbClient = null;

            string commandStr = null;
            try
            {
                dbClient = DataAccess.CreateDbClient();
                if (null != dbClient)
                {
                    commandStr = "SELECT ctx.[ContextID],ctx.[ContextName] FROM [USM_Context] AS ctx";
                    if (!string.IsNullOrEmpty(_commaSeparatedUserIds))
                    {
                        // SanitizeIdList drops anything that is not numeric. If no token is
                        // numeric, the list is empty, "IN ()" fails in SQL and the method returns
                        // null.
                        commandStr += " INNER JOIN [USM_User] AS u ON u.[ContextId]=ctx.[ContextId] EXCEPT SELECT ctx.[ContextID],ctx.[ContextName] FROM [USM_Context] AS ctx INNER JOIN [USM_User] AS u ON u.[ContextId]=ctx.[ContextId] INNER JOIN [USM_User] AS un ON u.[UserName]=un.[UserName] WHERE un.UserId IN (" + SanitizeIdList(_commaSeparatedUserIds) + ")";
                    }
                    // Appended after the optional EXCEPT, so it orders the combined result in both
                    // cases.
                    commandStr += " ORDER BY ctx.[ContextName]";

                    usersDS = dbClient.ExecuteQuery(commandStr);
                }
            }
            catch (Exception exc)
            {
                if (null != usersDS)
                {
                    usersDS.Clear();
                    usersDS.Dispose();
                    usersDS = null;
                }
                VxLogger.Instance.LogError("Could not get contextes: " + exc.Message);
            }
            finally
            {
                if (null != dbClient)
                {
                    dbClient.CloseConnection();
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            return usersDS;
        }

        //----------------------------------------------------------------------------------------
        // doubles single quotes so a value can be placed inside a SQL string literal
        private static string EscapeSqlLiteral(string _value)
        {
            // A null value stays null. Otherwise, for example, it's becomes it''s.
            return (null == _value) ? null : _value.Replace("'", "''");
        }

        //----------------------------------------------------------------------------------------
        // keeps only numeric ids from a comma separated list
        private static string SanitizeIdList(string _commaSeparatedIds)
        {
            // Keeps each token that parses as a ulong after trimming and rewrites it in canonical
            // form. For example, " 12, x,007,-3" gives "12,7". An empty input gives "", and a null
            // input throws, which is why the caller checks IsNullOrEmpty first.
            List<string> ids = new List<string>();
            foreach (string token in _commaSeparatedIds.Split(','))
            {
                ulong id;
                if (ulong.TryParse(token.Trim(), out id))
                {
                    ids.Add(id.ToString());
                }
            }
            return string.Join(",", ids);
        }

        #region Policy

        //------------------------------------------------------------------------------------------------
        // check if a password is valid against its context policy
        public static bool CheckPasswordAgainstPolicy(ulong _contextId, string _password, out string _errorMsg)
        {
            // Reads the current row for the context, checks the password against it through the
            // DataSet overload, then disposes the set. If GetContext returned null, the overload
            // reports an unknown context.
            DataSet contextDS = null;
            bool bSuccess = false;

            _errorMsg = string.Empty;

            try
            {
                // always the latest knowledge of db
                contextDS = GetContext(_contextId);
                bSuccess = CheckPasswordAgainstPolicy(contextDS, _contextId, _password, out _errorMsg);
            }
            catch (Exception exc)
            {
                _errorMsg += exc.Message;
                bSuccess = false;
            }
            finally
            {
                if (null != contextDS)
                {
                    contextDS.Clear();
                    contextDS.Dispose();
                    contextDS = null;
                }
            }

            return bSuccess;
        }

        //------------------------------------------------------------------------------------------------
        // check if a password is valid against its context policy
        public static bool CheckPasswordAgainstPolicy(DataSet _ds, ulong _contextId, string _password, out string _errorMsg)
        {
            // Returns true when the policy is off or null, and when every enabled rule passes.
            // Rules are checked in order: length, then digits and letters, then upper and lower
            // case, and the first failure returns its marker in _errorMsg. For example, with a
            // minimum of 8 and both character rules on, "abc12345" passes the first two and fails
            // with "##USM_ErrPwdUpperAndLower##".
            bool bSucceed = true;

            _errorMsg = string.Empty;

            try
            {
                // A missing set or an empty table both mean the context id did not match, and give
                // the unknown-context marker.
                if (null == _ds || 0 == _ds.Tables[0].Rows.Count)
                {
                    _errorMsg = "##USM_UnknownContext##";
                    return false;
                }

                object oo = _ds.Tables[0].Rows[0]["PolicyEnabled"];
                if ((DBNull.Value != oo) && Convert.ToBoolean(oo))
                {
                    // check minimum length for password
                    oo = _ds.Tables[0].Rows[0]["MinPasswordLength"];
                    int pwdMinLength = 0;
                    if (DBNull.Value != oo)
                    {
                        pwdMinLength = Convert.ToInt32(oo);
                    }
                    // A minimum of 0 or a NULL column turns off the length check.
                    if (pwdMinLength > 0)
                    {
                        // A null password throws here. The catch then returns false with the
                        // exception message in place of a marker.
                        if (_password.Length < pwdMinLength)
                        {
                            _errorMsg = "##USM_ErrPwdMinLength##";
                            return false;
                        }
                    }

                    // check if password is to include digits and letters
                    oo = _ds.Tables[0].Rows[0]["PwdDigitsAndLetters"];
                    if ((DBNull.Value != oo) && Convert.ToBoolean(oo))
                    {
                        bool bDigit = false;
                        bool bLetter = false;

                        // Each flag is checked only until it is set, and the loop ends as soon as
                        // both are found.
                        for (int i = 0; i < _password.Length; i++)
                        {
                            if (!bDigit)
                            {
                                if (Char.IsDigit(_password[i]))
                                {
                                    bDigit = true;
                                }
                            }
                            if (!bLetter)
                            {
                                if (Char.IsLetter(_password[i]))
                                {
                                    bLetter = true;
                                }
                            }
                            if (bDigit && bLetter)
                            {
                                break;
                            }
                        }

                        if (!(bDigit && bLetter))
                        {
                            _errorMsg = "##USM_ErrPwdDigitsAndLetters##";
                            return false;
                        }
                    }

                    // check if password is to include upper and lower case
                    oo = _ds.Tables[0].Rows[0]["UpperAndLowerCase"];
                    if ((DBNull.Value != oo) && Convert.ToBoolean(oo))
                    {
                        bool bUpper = false;
                        bool bLower = false;

                        // Char.IsUpper and Char.IsLower follow Unicode categories, so digits and
                        // symbols count toward neither flag.
                        for (int i = 0; i < _password.Length; i++)
                        {
                            if (!bUpper)
                            {
                                if (Char.IsUpper(_password[i]))
                                {
                                    bUpper = true;
                                }
                            }
                            if (!bLower)
                            {
                                if (Char.IsLower(_password[i]))
                                {
                                    bLower = true;
                                }
                            }
                            if (bUpper && bLower)
                            {
                                break;
                            }
                        }

                        if (!(bUpper && bLower))
                        {
                            _errorMsg = "##USM_ErrPwdUpperAndLower##";
                            return false;
                        }
                    }//if PwdUpperAndLower
                }
            }
            catch (Exception exc)
            {
                _errorMsg = exc.Message;
                bSucceed = false;
            }

            return bSucceed;
        }

        //------------------------------------------------------------------------------------------------
        public static bool GetBasicPolicy(ulong _contextId, out bool _hasPolicy, out int _pwdAge, out bool _mustChangeAfterCreation, out string _errorMsg)
        {
            // Reports whether the context's policy is enabled, its password age and whether a
            // password must be changed after creation. With the policy off, it returns true with
            // false, 0 and false. A missing context returns false with the unknown-context marker.
            DataSet contextDS = null;
            bool bSuccess = true;

            _errorMsg = string.Empty;
            _hasPolicy = false;
            _pwdAge = 0;
            _mustChangeAfterCreation = false;

            try
            {
                contextDS = USMContext.GetContext(_contextId);
                if (null == contextDS || 0 == contextDS.Tables[0].Rows.Count)
                {
                    _errorMsg = "##USM_UnknownContext##";
                    return false;
                }

                object oo = contextDS.Tables[0].Rows[0]["PolicyEnabled"];
                if ((DBNull.Value != oo) && Convert.ToBoolean(oo))
                {
                    _hasPolicy = true;

                    oo = contextDS.Tables[0].Rows[0]["PasswordAge"];
                    // A NULL age, which AddContext and ModifyContext store for an age of 0, leaves
                    // _pwdAge at 0.
                    if (DBNull.Value != oo)
                    {
                        _pwdAge = Convert.ToInt32(oo);
                    }

                    oo = contextDS.Tables[0].Rows[0]["ChangePwdAfterCreation"];
                    if (DBNull.Value != oo)
                    {
                        _mustChangeAfterCreation = Convert.ToBoolean(oo);
                    }
                }
            }
            catch (Exception exc)
            {
                _errorMsg = exc.Message;
                bSuccess = false;
            }
            finally
            {
                if (null != contextDS)
                {
                    contextDS.Clear();
                    contextDS.Dispose();
                    contextDS = null;
                }
            }

            return bSuccess;
        }

        #endregion
    }
}
