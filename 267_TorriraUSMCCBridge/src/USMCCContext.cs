/*
 * Keeps Directory Server companies in step with the USM contexts stored in the USM database.
 * AddContext reads the context row and creates the matching company when the Directory Server has
 * none. It then writes the domain controller, SAML flag and lockout settings onto two item pages
 * and grants the context's 'Interviewer Role' the unlock action before asking the Directory Server
 * to reload that role. ModifyContext renames an existing company to the current context name and
 * rewrites the same page fields, while DeleteContext removes a company by its Directory Server id.
 * Each public method gets its client from the base class and, in finally, logs it out only when it
 * is not the shared constructor client; errors come back through _errMsg and a false result.
 */
using DirectoryServer;
using System;
using System.Linq;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;
using System.Data;

namespace Torrira.USMCC.Bridge
{
    /// <summary>
    /// TorriraUSMCC Context class
    /// </summary>
    public class USMCCContext : USMCCBase
    {

        public USMCCContext(DirectoryServerClient _client) : base(_client)
        {
        }

        /// <summary>
        /// Add a USM Context to the main USM DataBase
        /// </summary>
        /// <param name="_USMcontextId">The ContextId</param>
        /// <param name="_namingAddress"></param>
        /// <param name="_errMsg"></param>
        /// <returns></returns>
        public bool AddContext(UInt64 _USMContextId, string _namingAddress, bool samlEnabled, int? maxLoginAttempts, int? lockedOutPeriod, VxDbClient _dbClient, out string _errMsg)
        {
            // Starts true, so the method returns false only for an unknown context id, a failed
            // connection, a failed CreateCompany or an exception.
            bool _result = true;
            DirectoryServerClient _client = null;
            string _sql = null;
            DataSet _ds = null;
            string _contextName = string.Empty;
            uint _dirSrvId = 0;
            uint _dirSrvParentId = 0;
            string _itemName = string.Empty;
            _errMsg = string.Empty;

            try
            {
                // Each helper's out parameter replaces _errMsg rather than appending to it, so
                // only the latest helper's message survives before local text is added.
                _client = GetDirectoryServerClient(_namingAddress, out _errMsg);
                if (_client != null)
                {
                    // Verify if the context already exists in the USM database
                    _sql = "SELECT [ContextName],[Domain] FROM [USM_Context] WHERE [ContextId]=" + _USMContextId.ToString();
                    _ds = _dbClient.ExecuteQuery(_sql);
                    // An empty result means the context id is unknown, so the method stops before
                    // touching the Directory Server; finally still logs the client out.
                    if (_ds.Tables[0].Rows.Count == 0)
                    {
                        _errMsg += String.Format("Unknown USM context Id {0}", _USMContextId);
                        _errMsg += "\n";
                        return false;
                    }

                    _contextName = _ds.Tables[0].Rows[0]["ContextName"].ToString();

                    // Try to get the Context from the Directory server
                    if (GetItemWithUSMId(_client, _USMContextId, _contextName, OBJECTTYPE_COMPANY, out _dirSrvId, out _itemName, out _dirSrvParentId, out _errMsg))
                    {
                        _result = true;
                        // An id of 0 means no single matching company exists, so one is created;
                        // an existing company is left untouched, including its settings.
                        if (_dirSrvId == 0)
                        {
                            // The context does not exist in the Directory server, create it
                            if (!_client.CreateCompany(_contextName))
                            {
                                _errMsg += String.Format("Could not create company '{0}'", _contextName);
                                _errMsg += "\n";
                                return false;
                            }
                            // A DBNull domain becomes an empty string through Convert.ToString.
                            string _ldapServer = Convert.ToString(_ds.Tables[0].Rows[0]["Domain"] ?? "");

                            // CreateCompany only returns a bool, so the new company's id is found
                            // by matching trimmed names; with no match FirstOrDefault yields 0,
                            // and the pages below are then written against id 0.
                            int _companyId = _client.GetCompanies().Datatable.Rows.Cast<DataRow>().Where(_row => _row["Name"].ToString().Trim() == _ds.Tables[0].Rows[0]["ContextName"].ToString().Trim()).Select(_row => Convert.ToInt32(_row["ID"] ?? 0)).FirstOrDefault();

                            // Set the Domain Controller
                            _client.CreateItemPage((uint)_companyId, PAGETYPE_COMPANY_OPTIONS, 1);

                            // advanced setting
                            if (String.IsNullOrEmpty(_client.GetItemPage((uint)_companyId, PAGETYPE_ADVANCEDEXT)))
                            {
                                // The options page is created unconditionally because the company
                                // is new, whereas the advanced page is created only when
                                // GetItemPage comes back empty.
                                _client.CreateItemPage((uint)_companyId, PAGETYPE_ADVANCEDEXT, 1);
                            }

                            // The four field writes sit between StartModification and
                            // StopModification on the same company; a nullable limit with no value
                            // is written as an empty string, e.g. maxLoginAttempts 5 becomes "5"
                            // and null becomes "".
                            _client.StartModification((uint)_companyId);
                            _client.SetStringItemPageField((uint)_companyId, PAGETYPE_COMPANY_OPTIONS, "LDAPdomainController", _ldapServer);
                            _client.SetStringItemPageField((uint)_companyId, PAGETYPE_COMPANY_OPTIONS, "SAMLEnabled", samlEnabled ? "1" : "0");
                            _client.SetStringItemPageField((uint)_companyId, PAGETYPE_ADVANCEDEXT, "MaxLoginAttempts", maxLoginAttempts.HasValue ? maxLoginAttempts.ToString() : string.Empty);
                            _client.SetStringItemPageField((uint)_companyId, PAGETYPE_ADVANCEDEXT, "LockedOutPeriod", lockedOutPeriod.HasValue ? lockedOutPeriod.ToString() : string.Empty);
                            _client.StopModification((uint)_companyId);

                            // Add permission for remote unlocking for the role
                            _ds = _dbClient.ExecuteQuery("SELECT [RoleId] FROM [USM_Role] WHERE [RoleName]='Interviewer Role' AND [ContextId]=" + _USMContextId.ToString());
                            // The grant happens only when exactly one 'Interviewer Role' row
                            // exists in this context; none or several skip it.
                            if (1 == _ds.Tables[0].Rows.Count)
                            {
                                UInt64 _localAdminRoleId = Convert.ToUInt64(_ds.Tables[0].Rows[0]["RoleId"]);

                                //get USM objects values and objects in directory server for updatind the db in USM
                                _sql = string.Format("SELECT * FROM [USM_xActionInRole] WHERE [RoleId]={0}" +
                                                       "SELECT [k_Id] FROM [tblObjects] WHERE [Type]={1} AND [Name]='{2}'" +
                                                        @"SELECT a.[ActionId] FROM [USM_Action] AS a INNER JOIN [USM_Product] AS p ON p.[ProdId]=a.[ProdId] WHERE a.[ActionCode]='$UNLOCK' AND p.[ProductName]='Command Center';" +
                                                        @"SELECT o.[ObjectTypeId] FROM [USM_ObjectType] AS o INNER JOIN [USM_Product] AS p ON p.[ProdId]=o.[ProdId] WHERE p.[ProductName]='Command Center' AND o.[TypeName]='CONTEXT'", _localAdminRoleId, OBJECTTYPE_COMPANY, _contextName.Replace("'", "''"));
                                // The batch returns four tables in order: 0 the role's existing
                                // action rows, 1 the company's k_Id by type and name, 2 the
                                // $UNLOCK action id of the Command Center product, and 3 the
                                // Command Center CONTEXT object type id. Quotes in the context
                                // name are doubled for the SQL literal.
                                _ds = _dbClient.ExecuteQuery(_sql);

                                // Owner type, action object type and owner key are copied from the
                                // role's first existing action row, so the role needs at least one
                                // such row or the indexer throws and the catch returns false.
                                UInt64 _ownerObjectTypeId = Convert.ToUInt64(_ds.Tables[0].Rows[0]["OwnerObjectTypeId"]);
                                UInt64 _actionObjectTypeId = Convert.ToUInt64(_ds.Tables[0].Rows[0]["ActionObjectTypeId"]);
                                uint _ownerObjectKey = Convert.ToUInt32(_ds.Tables[0].Rows[0]["OwnerObjectKey"]);
                                UInt64 _objectTypeId = Convert.ToUInt64(_ds.Tables[3].Rows[0]["ObjectTypeId"]);
                                UInt64 _actionId = Convert.ToUInt64(_ds.Tables[2].Rows[0]["ActionId"]);
                                uint _kId = Convert.ToUInt32(_ds.Tables[1].Rows[0]["k_Id"]);

                                //local admin role can both unlock CONTEXT_SPECIAL(the owner) and CONTEXT objects, but the local target is the CONTEXT itself -> used both
                                _sql = string.Empty;
                                // Three rows grant $UNLOCK: one on the CONTEXT type keyed by the
                                // company's k_Id, and two on the owner object, whose last type
                                // column holds the owner type in one row and the action object
                                // type in the other.
                                _sql += string.Format("INSERT [USM_xActionInRole] VALUES ({0},{1},'{2}',{3},{4},0);", _localAdminRoleId, _objectTypeId, _kId, _actionId, _objectTypeId);
                                _sql += string.Format("INSERT [USM_xActionInRole] VALUES ({0},{1},'{2}',{3},{4},0);", _localAdminRoleId, _ownerObjectTypeId, _ownerObjectKey, _actionId, _ownerObjectTypeId);
                                _sql += string.Format("INSERT [USM_xActionInRole] VALUES ({0},{1},'{2}',{3},{4},0);", _localAdminRoleId, _ownerObjectTypeId, _ownerObjectKey, _actionId, _actionObjectTypeId);
                                // All three inserts run together as one batch.
                                _dbClient.ExecuteNonQuery(_sql);

                                // The reload makes the Directory Server pick up the new grants;
                                // the 64-bit role id is cast to uint.
                                _client.ReloadRole(Convert.ToUInt32(_localAdminRoleId));
                            }
                        }
                    }
                }
                else
                {
                    // The connection helper's message is kept, and this text is appended and
                    // logged.
                    _errMsg += "USMCCContext : Could not connect to the Directory Server.";
                    VxLogger.Instance.LogError(_errMsg);
                    _errMsg += "\n";
                    _result = false;
                }
            }
            catch (Exception ex)
            {
                _errMsg += ex.Message;
                _errMsg += "\n";
                VxLogger.Instance.LogError("USMCCContext AddContext", ex);
                _result = false;
            }
            finally
            {
                // Only a client created by GetDirectoryServerClient is logged out; the shared
                // constructor client stays logged in for later calls.
                if (_DirSrvClient == null && _client != null)
                {
                    _client.Logout();
                }
                _client = null;
            }
            return _result;
        }

        /// <summary>
        /// Modify a USM Context in the main USM DataBase
        /// </summary>
        /// <param name="_contextId"></param>
        /// <param name="_namingAddress"></param>
        /// <param name="_errMsg"></param>
        /// <returns></returns>
        public bool ModifyContext(UInt64 _contextId, string _namingAddress, bool samlEnabled, int? maxLoginAttempts, int? lockedOutPeriod, VxDbClient _dbClient, out string _errMsg)
        {
            // The result becomes true once the Directory Server lookup succeeds, even when no
            // company matched and nothing gets written; it falls back to false on a failed rename
            // or an exception.
            bool _result = false;
            DirectoryServerClient _client = null;
            DataSet _ds = null;
            _errMsg = string.Empty;

            try
            {
                _client = GetDirectoryServerClient(_namingAddress, out _errMsg);
                if (_client != null)
                {
                    // GetUSMContext returns null when its query throws, and dereferencing that
                    // null then lands in the catch with false.
                    _ds = GetUSMContext(_contextId, _dbClient, out _errMsg);
                    if (_ds.Tables[0].Rows.Count == 1)
                    {
                        DataRow _contextRow = _ds.Tables[0].Rows[0];
                        uint _dirSrvId = 0;
                        uint _dirSrvParentId = 0;
                        string _itemName = string.Empty;

                        // Try to get the Context from the Directory server
                        if (GetItemWithUSMId(_client, _contextId, _contextRow["ContextName"].ToString(), OBJECTTYPE_COMPANY, out _dirSrvId, out _itemName, out _dirSrvParentId, out _errMsg))
                        {
                            _result = true;
                            if (_dirSrvId != 0)
                            {
                                // The rename happens only when the names differ ignoring case,
                                // e.g. "Sales" against "sales" is left alone.
                                if (string.Compare(_itemName, _contextRow["ContextName"].ToString(), true) != 0)
                                {
                                    uint _res = 0;
                                    // The prior state is saved so the item can be put back after a
                                    // successful rename; an item already in Modification is left
                                    // that way.
                                    DirectoryServer.DirSrvCDLL.ItemState _itemState = _client.GetItemState(_dirSrvId);

                                    if (_itemState != DirectoryServer.DirSrvCDLL.ItemState.Modification)
                                    {
                                        // Item needs to be modified to update the name in the Directory Server.
                                        // User can be checked out already.
                                        _client.SetItemState(_dirSrvId, DirectoryServer.DirSrvCDLL.ItemState.Modification);
                                    }

                                    _res = _client.SetItemName(_dirSrvId, _contextRow["ContextName"].ToString());
                                    if (_res == 0)
                                    {
                                        if (_itemState != DirectoryServer.DirSrvCDLL.ItemState.Modification)
                                        {
                                            _client.SetItemState(_dirSrvId, _itemState);
                                        }
                                    }
                                    else
                                    {
                                        _errMsg += string.Format("Could not change Directory Server Item name: error {0}.\n", _res);
                                    }
                                    // A failed rename sets the result to false but does not stop
                                    // the settings update below.
                                    _result = (_res == 0);
                                }

                                // # 8019 -Ldap Domain is saved in directory service
                                string _ldapServer = Convert.ToString(_ds.Tables[0].Rows[0]["Domain"] ?? "");

                                // The company id is looked up by name after the rename, so it
                                // matches the current context name; it is 0 when no company
                                // matches.
                                int _companyId = _client.GetCompanies().Datatable.Rows.Cast<DataRow>().Where(_row => _row["Name"].ToString().Trim() == _ds.Tables[0].Rows[0]["ContextName"].ToString().Trim()).Select(_row => Convert.ToInt32(_row["ID"] ?? 0)).FirstOrDefault();
                                // Unlike in AddContext, both pages are created only when missing,
                                // since an existing company may already have them.
                                if (String.IsNullOrEmpty(_client.GetItemPage((uint)_companyId, PAGETYPE_COMPANY_OPTIONS)))
                                {
                                    _client.CreateItemPage((uint)_companyId, PAGETYPE_COMPANY_OPTIONS, 1);
                                }

                                if (String.IsNullOrEmpty(_client.GetItemPage((uint)_companyId, PAGETYPE_ADVANCEDEXT)))
                                {
                                    _client.CreateItemPage((uint)_companyId, PAGETYPE_ADVANCEDEXT, 1);
                                }

                                _client.StartModification((uint)_companyId);
                                _client.SetStringItemPageField((uint)_companyId, PAGETYPE_COMPANY_OPTIONS, "LDAPdomainController", _ldapServer);
                                _client.SetStringItemPageField((uint)_companyId, PAGETYPE_COMPANY_OPTIONS, "SAMLEnabled", samlEnabled ? "1" : "0");
                                _client.SetStringItemPageField((uint)_companyId, PAGETYPE_ADVANCEDEXT, "MaxLoginAttempts", maxLoginAttempts.HasValue ? maxLoginAttempts.ToString() : string.Empty);
                                _client.SetStringItemPageField((uint)_companyId, PAGETYPE_ADVANCEDEXT, "LockedOutPeriod", lockedOutPeriod.HasValue ? lockedOutPeriod.ToString() : string.Empty);
                                _client.StopModification((uint)_companyId);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                _errMsg += ex.Message;
                _errMsg += "\n";
                VxLogger.Instance.LogError("USMCCContext ModifyContext", ex);
                _result = false;
            }
            finally
            {
                // The DataSet is cleared and disposed on every path, including after an exception.
                if (_ds != null)
                {
                    _ds.Clear();
                    _ds.Dispose();
                    _ds = null;
                }

                if (_DirSrvClient == null && _client != null)
                {
                    _client.Logout();
                }

                _client = null;
            }

            return _result;
        }

        /// <summary>
        /// Delete a USM Context in the directory server
        /// </summary>
        /// <param name="_dirSrvId"></param>
        /// <param name="_namingAddress"></param>
        /// <param name="_errMsg"></param>
        /// <returns></returns>
        public bool DeleteContext(uint _dirSrvId, string _namingAddress, VxDbClient _dbClient, out string _errMsg)
        {
            // The id is a Directory Server id, not a USM id, and the result is whatever
            // DeleteCompany reports.
            bool _result = false;
            DirectoryServerClient _client = null;
            _errMsg = string.Empty;

            try
            {
                _client = GetDirectoryServerClient(_namingAddress, out _errMsg);
                if (_client != null)
                {
                    // The item is loaded only to read its type; any type other than company leaves
                    // the result false without deleting anything.
                    DirectoryItem _item = new DirectoryItem();
                    _item.Load(_client, _dirSrvId);

                    // Only a company can be deleted
                    if (OBJECTTYPE_COMPANY == _item.Type)
                    {
                        _result = _client.DeleteCompany(_dirSrvId);
                    }
                }
            }
            catch (Exception ex)
            {
                _errMsg += ex.Message;
                _errMsg += "\n";
                VxLogger.Instance.LogError("USMCCContext DeleteContext", ex);
                _result = false;
            }
            finally
            {
                // As in the other methods, only a client created for this call is logged out.
                if (_DirSrvClient == null && _client != null)
                {
                    _client.Logout();
                }

                _client = null;
            }

            return _result;
        }

        /// <summary>
        /// Get a context with some fields in a dataset
        /// </summary>
        /// <param name="_contextId"></param>
        /// <param name="_dbClient"></param>
        /// <param name="_errMsg"></param>
        /// <returns></returns>
        private DataSet GetUSMContext(UInt64 _contextId, VxDbClient _dbClient, out string _errMsg)
        {
            // Runs the same name-and-domain query as AddContext and returns its DataSet, or null
            // when the query throws, with the error sent to _errMsg and the log.
            string _sql = null;
            DataSet _ds = null;

            _errMsg = String.Empty;

            try
            {
                // Verify if the context already exists in the USM database
                _sql = "SELECT [ContextName],[Domain] FROM [USM_Context] WHERE [ContextId]=" + _contextId.ToString();
                _ds = _dbClient.ExecuteQuery(_sql);
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("USMCCContext GetUSMContext", ex);
                _errMsg += ex.Message;
                _errMsg += "\n";

                // Release resources
                if (_ds != null)
                {
                    _ds.Clear();
                    _ds.Dispose();
                    _ds = null;
                }
            }

            return _ds;
        }
    }
}
