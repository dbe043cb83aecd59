/*
 * Wraps the role tables and role stored procedures of the USM database in static methods. After a
 * role is written, these methods can also ask the Directory Server to reload that role through
 * USMCCRole. Each method opens its own VxDbClient from DataAccess.CreateDbClient, uses it for one
 * unit of work, and closes and disposes it in a finally block, so no connection is shared between
 * calls. Failures are logged through VxLogger and returned as false or as a null DataSet rather
 * than thrown. DeleteRole calls GetGroupHavingRole and GetRole before its delete, and
 * GetRoleActionsPseudo works on the DataSets that GetRoleAllActions and GetTypesAndActions return.
 */
using System;
using System.Data;

using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;
using Torrira.USMCC.Bridge;
using Torrira.Service;

namespace Torrira.USM.Business
{
    /// <summary>
    /// class defining a USM_Role object
    /// </summary>
    public class USMRole : USMBusinessBase
    {
        #region static methods

        #region CRUD

        /// <summary>
        /// Forwards to AddRole with a null Directory Server client, so any refresh uses a USMCCRole
        /// built from null. The result and both out values come straight from AddRole.
        /// </summary>
        public static bool AddRoleOld(ulong _contextId, ulong _prodId,
                                    string _RoleName, bool _bUpdateDirectoryServer,
                                    out string _errMsg, out ulong _RoleId)
        {
            return AddRole(_contextId, _prodId, _RoleName, _bUpdateDirectoryServer, null, out _errMsg, out _RoleId);
        }

        /// <summary>
        /// Inserts a role through USM_AddRole2. It returns true only when the procedure hands back
        /// a non-zero id and, if requested, the Directory Server refresh also succeeds. _RoleId is
        /// set as soon as the id is known, so a caller can receive a real id together with false
        /// when only the refresh failed; _errMsg then says which step failed. If CreateDbClient
        /// returns null, nothing runs and the result is false with an empty message.
        /// </summary>
        public static bool AddRole(ulong _contextId, ulong _prodId,
            string _RoleName, bool _bUpdateDirectoryServer, DirectoryServer.DirectoryServerClient _client,
            out string _errMsg, out ulong _RoleId)
        {
            bool bRes = false;
            VxDbClient client = null;
            _errMsg = String.Empty;
            _RoleId = 0;

            try
            {
                client = DataAccess.CreateDbClient();
                if (client != null)
                {
                    long retValue = 0;
                    // The output id must stay at index 4 because it is read back by position
                    // below. New roles are always created with SystemRole false. retValue only
                    // gives the output slot an initial long value of 0.
                    VxDbParameter[] parameters = new VxDbParameter[]{
					    new VxDbParameter(VxDbType.Sql, "@ctxId",   (long)_contextId ),
					    new VxDbParameter(VxDbType.Sql, "@prodId",   (long)_prodId ),
					    new VxDbParameter(VxDbType.Sql, "@RoleName",   (string)_RoleName ),
 					    new VxDbParameter(VxDbType.Sql, "@SystemRole",   (bool)false ),
					    new VxDbParameter(VxDbType.Sql, "@retId",  retValue ),
				    };

                    // Marking the parameter as Output is what makes the procedure's new id come
                    // back in parameters[4].Value.
                    parameters[4].Direction = ParameterDirection.Output;

                    // The id is read by parsing the text of the output value. A value that is not
                    // an integer, or that equals 0, counts as failure and produces the "Stored
                    // proc USM_AddRole2 failed." message. Example: an output of 57 gives _RoleId
                    // 57 and continues; an output of 0 leaves _RoleId at 0 and returns false.
                    client.ExecuteNonQueryStoredProc("[USM_AddRole2]", parameters);

                    //get result
                    if (Int64.TryParse(parameters[4].Value.ToString(), out retValue) && retValue != 0)
                    {
                        // Stored before the refresh so the caller still receives the new id even
                        // if the Directory Server step fails.
                        _RoleId = (ulong)retValue;

                        if (_bUpdateDirectoryServer)
                        {
                            USMCCRole usmccRole = new USMCCRole(_client);
                            // The refresh reuses the open database client and reads the
                            // "namingAddress" setting from ConfigService. RefreshRole can fill
                            // _errMsg itself; the generic text is written only when it leaves
                            // _errMsg empty.
                            bRes = usmccRole.RefreshRole(_RoleId, ConfigService.Instance.GetString("namingAddress"), client, out _errMsg);
                            if (!bRes && String.IsNullOrEmpty(_errMsg))
                            {
                                _errMsg = "Role created but NOT loaded by the Directory Server.";
                            }
                        }
                        else
                        {
                            bRes = true;
                        }
                    }
                    else
                    {
                        _errMsg = "Stored proc USM_AddRole2 failed.";
                    }
                }
            }
            catch (Exception e)
            {
                bRes = false;
                // Any exception, including one raised during the refresh, is logged with the role
                // name. Its message is also returned to the caller in _errMsg, and the method
                // returns false.
                VxLogger.Instance.LogError(
                    string.Format("Could not add Role {0}: {1}",
                    _RoleName, e.Message)
                    );
                _errMsg = e.Message;
            }
            finally
            {
                // This runs on every path, including early failures and exceptions, so the
                // connection opened at the start never outlives the call.
                if (client != null)
                {
                    client.CloseConnection();
                    client.Dispose();
                    client = null;
                }
            }
            return bRes;
        }

        /// <summary>
        /// Same as DeleteRole, but with a null Directory Server client.
        /// </summary>
        public static bool DeleteRoleOld(ulong _USMRoleId, bool _bUpdateDirectoryServer)
        {
            return DeleteRole(_USMRoleId, _bUpdateDirectoryServer, null);
        }

        /// <summary>
        /// Deletes one USM_Role row and, when _bUpdateDirectoryServer is set, refreshes the role
        /// and every user group that referenced it on the Directory Server. The referencing groups
        /// and the role row are read before the DELETE. The return value is the result of the last
        /// step that ran. Error text stays local to the method, so the caller sees only the bool,
        /// and exceptions appear only in the log.
        /// </summary>
        public static bool DeleteRole(ulong _USMRoleId, bool _bUpdateDirectoryServer, DirectoryServer.DirectoryServerClient _client)
        {
            bool bRes = false;
            VxDbClient client = null;
            DataSet dsGroupHavingRole = null;

            try
            {
                // dsGroupHavingRole will be used only if this method is called via the app server
                // because instead of using DSSQLRefresh, DSUsers will be reloaded via VxCC.RefreshGroupRoles
                if (_bUpdateDirectoryServer)
                {
                    // save the group ids referencing the USMRole BEFORE it is removed.
                    dsGroupHavingRole = GetGroupHavingRole(_USMRoleId);
                }

                client = DataAccess.CreateDbClient();
				if(client != null)
				{
                    // Read through GetRole, which opens a connection of its own. The row's
                    // ContextId is needed after the delete, when the row is gone. Rows[0] expects
                    // the role to exist at this point.
                    DataTable dt = GetRole(_USMRoleId).Tables[0];

                    // The id is a ulong formatted as decimal digits, so the statement text holds
                    // only a number after the equals sign.
                    bRes = client.ExecuteNonQuery("DELETE [USM_Role] WHERE [RoleId] = " + _USMRoleId.ToString());

                    if (bRes && _bUpdateDirectoryServer)
                    {
                        string errMsg = string.Empty;

                        USMCCRole vxccRole = new USMCCRole(_client);
                        // The first refresh tells the Directory Server that the role with this id
                        // changed after its row was removed. If it fails, the group step is
                        // skipped and the method returns false.
                        bRes = vxccRole.RefreshRole(_USMRoleId, ConfigService.Instance.GetString("namingAddress"), client, out errMsg);
                        if (!bRes)
                        {
                            errMsg = "Role deleted but NOT refreshed by the Directory Server.";
                        }
                        else
                        {
                            // Looks up the role's context through USMContext, using the ContextId
                            // captured from the row read before the delete.
                            string ctxname = USMContext.GetContext(Convert.ToUInt32(dt.Rows[0]["ContextId"])).Tables[0].Rows[0]["ContextName"].ToString();
                            // refresh affected user groups only if the role removed was referenced by groups 
                            if (dsGroupHavingRole.Tables[0].Rows.Count > 0)
                            {
                                // Collects the GroupId of every group that held the role. Example:
                                // if three groups held it, the array receives their three ids in
                                // row order, and all three are reloaded by a single
                                // RefreshGroupRoles call.
                                ulong[] iGroupIds = new ulong[dsGroupHavingRole.Tables[0].Rows.Count];

                                for (int iItemRef = 0; iItemRef < iGroupIds.Length; iItemRef++)
                                {
                                    iGroupIds[iItemRef] = Convert.ToUInt64(dsGroupHavingRole.Tables[0].Rows[iItemRef]["GroupId"]);
                                }

                                USMCCUserGroup vxccGrp = new USMCCUserGroup(_client);
                                // This call runs only when at least one group referenced the role.
                                // Its bool is then replaced by the RefreshRole result below, so
                                // the method's result follows that final refresh.
                                bRes = vxccGrp.RefreshGroupRoles(iGroupIds, ConfigService.Instance.GetString("namingAddress"), client, out errMsg);
                            }

                            

                            // The role is refreshed again after the groups have been reloaded.
                            bRes = vxccRole.RefreshRole(_USMRoleId, ConfigService.Instance.GetString("namingAddress"), client, out errMsg);
                            if (!bRes)
                            {
                                errMsg = "Role deleted but NOT refreshed by the Directory Server.";
                            }
                        }
                    }
				}
            }
            catch (Exception e)
            {
                // Any exception, for example when GetRole returns no row, is logged with the role
                // id, and the method returns false.
                bRes = false;
                VxLogger.Instance.LogError(
                    string.Format("Could not delete Role id {0}: {1}",
                    _USMRoleId, e.Message)
                    );
            }
            finally
            {
                if (client != null)
                {
                    client.CloseConnection();
                    client.Dispose();
                    client = null;
                }
            }
            return bRes;
        }

        /// <summary>
        /// Same as DuplicateRole, but with a null Directory Server client.
        /// </summary>
        public static bool DuplicateRoleOld(ulong _OriginalRoleId, ulong _CloneRoleId, bool _bUpdateDirectoryServer)
        {
            return DuplicateRole(_OriginalRoleId, _CloneRoleId, _bUpdateDirectoryServer, null);
        }

        /// <summary>
        /// Asks USM_DuplicateRole to copy the original role into the clone id and can then refresh
        /// the clone on the Directory Server. When both ids are equal, it returns false at once
        /// without opening a connection.
        /// </summary>
        public static bool DuplicateRole(ulong _OriginalRoleId, ulong _CloneRoleId, bool _bUpdateDirectoryServer, DirectoryServer.DirectoryServerClient _client)
        {
            string errMsg = string.Empty;
            bool bRes = false;
            VxDbClient client = null;

            if (_OriginalRoleId == _CloneRoleId)
            {
                return false;
            }
              
            try
            {
                client = DataAccess.CreateDbClient();
                if (client != null)
                {
                    VxDbParameter[] parameters = new VxDbParameter[]{
					    new VxDbParameter(VxDbType.Sql, "@OriginalRoleId",   (long)_OriginalRoleId ),
					    new VxDbParameter(VxDbType.Sql, "@CloneRoleId",  (long)_CloneRoleId )
				    };

                    // The DataSet that the procedure returns is not used. This step counts as
                    // successful as long as it does not throw.
                    client.ExecuteStoredProc("[USM_DuplicateRole]", parameters);

                    if (_bUpdateDirectoryServer)
                    {
                        USMCCRole usmccRole = new USMCCRole(_client);
                        // Only the clone id is refreshed. Failure text stays in the local errMsg,
                        // and the caller receives only false.
                        bRes = usmccRole.RefreshRole(_CloneRoleId, ConfigService.Instance.GetString("namingAddress"), client, out errMsg);
                        if (!bRes)
                        {
                            errMsg = "Role duplicated but NOT loaded by the Directory Server.";
                        }
                    }
                    else
                    {
                        bRes = true;
                    }
                }
            }
            catch (Exception e)
            {
                bRes = false;
                VxLogger.Instance.LogError(
                    string.Format("Could not duplicate Role  Id {0}: {1}",
                    _OriginalRoleId, e.Message)
                    );
            }
            finally
            {
                if (client != null)
                {
                    client.CloseConnection();
                    client.Dispose();
                    client = null;
                }
            }
            return bRes;
        }

        #endregion CRUD

        #region Get

        // Use VxDAL
        public static DataSet GetAllRoles(ulong _contextId, ulong _prodId)
        {
            // Returns the DataSet from USM_GetRolesOfProduct2 for one context and product. It
            // returns null when no client could be created or when anything threw, so callers must
            // test for null.
            DataSet ds = null;
            VxDbClient client = null;

            try
            {
                client = DataAccess.CreateDbClient();
                if (client != null)
                {
                    VxDbParameter[] parameters = new VxDbParameter[]{
					    new VxDbParameter(VxDbType.Sql, "@ContextId", (long)_contextId),
					    new VxDbParameter(VxDbType.Sql, "@ProductId", (long)_prodId)
				    };

                    // Both ids are cast to long to fit the SQL parameters.
                    ds = client.ExecuteStoredProc("[USM_GetRolesOfProduct2]", parameters);
                }
            }
            catch (Exception e)
            {
                VxLogger.Instance.LogError(
                    string.Format("Could not get all groups with product id {0}: {1}",
                    _prodId, e.Message)
                    );
                if (ds != null)
                {
                    ds.Clear();
                    ds.Dispose();
                    ds = null;
                }
            }
            finally
            {
                if (client != null)
                {
                    client.CloseConnection();
                    client.Dispose();
                    client = null;
                }
            }
            return ds;
        }

        // Use VxDAL
        public static DataSet GetObjectExplicitPermissions(ulong _roleId, string _objectHierarchy, string _objectType)
        {
            // Calls USM_GetObjectExplicitPermissions with the role id and the hierarchy string.
            // The separator is always ",", so _objectHierarchy must be comma-separated.
            DataSet ds = null;
            VxDbClient client = null;
            try
            {
                client = DataAccess.CreateDbClient();
                if (client != null)
                {
                    VxDbParameter[] parameters = new VxDbParameter[]{
					    new VxDbParameter(VxDbType.Sql, "@iRoleId",   (long)_roleId ),
					    new VxDbParameter(VxDbType.Sql, "@Hierarchy",   (string)_objectHierarchy ),
					    new VxDbParameter(VxDbType.Sql, "@separator",   ",")
				    };

                    ds = client.ExecuteStoredProc("USM_GetObjectExplicitPermissions", parameters);
                    // Constraint checking is switched off on the DataSet before the key is set. A
                    // primary key on RoleId and ActionCode lets callers find a row with Rows.Find
                    // and those two values. If a column is missing or the assignment throws, the
                    // catch disposes the set and null is returned.
                    ds.EnforceConstraints = false;
                    ds.Tables[0].PrimaryKey = new DataColumn[2] { 
                        ds.Tables[0].Columns["RoleId"],
					    ds.Tables[0].Columns["ActionCode"]
                    };
                }
            }
            catch (Exception e)
            {
                VxLogger.Instance.LogError(
                    string.Format("Could not get explicit object permissions for role id {0} : {1}",
                    _roleId, e.Message)
                    );
                if (ds != null)
                {
                    ds.Clear();
                    ds.Dispose();
                    ds = null;
                }
            }
            finally
            {
                if (client != null)
                {
                    client.CloseConnection();
                    client.Dispose();
                    client = null;
                }
            }
            return ds;

        }

        // Use VxDAL
        public static DataSet GetObjectExplicitRoles(string _ObjectType, string _objectKey, string _actionCode)
        {
            // Returns the roles that hold an explicit right for one action on one object, matched
            // by object type name, object key and action code. It returns null on failure.
            DataSet ds = null;
            VxDbClient client = null;
            try
            {
                client = DataAccess.CreateDbClient();
                if (client != null)
                {
                    VxDbParameter[] parameters = new VxDbParameter[]{
					    new VxDbParameter(VxDbType.Sql, "@OwnerObjectTypeName",   (string)_ObjectType ),
					    new VxDbParameter(VxDbType.Sql, "@OwnerObjectKey",   (string)_objectKey ),
					    new VxDbParameter(VxDbType.Sql, "@ActionCode",   (string)_actionCode )
				    };

                    ds = client.ExecuteStoredProc("[USM_GetObjectExplicitRoles]", parameters);
                }
            }
            catch (Exception e)
            {
                VxLogger.Instance.LogError(
                    string.Format("Could not get object '{0}' explicit roles: {1}",
                    _objectKey, e.Message)
                    );
                if (ds != null)
                {
                    ds.Clear();
                    ds.Dispose();
                    ds = null;
                }
            }
            finally
            {
                if (client != null)
                {
                    client.CloseConnection();
                    client.Dispose();
                    client = null;
                }
            }
            return ds;
        }

        // Use VxDAL
        public static DataSet GetObjectType(string _objectType)
        {
            // Returns the USM_ObjectType rows whose TypeName equals the argument. The name passes
            // through SQLFormat before it is placed between the quotes. An unknown name gives an
            // empty table; null means the read failed.
            DataSet ds = null;
            VxDbClient client = null;
            try
            {
                client = DataAccess.CreateDbClient();
                if (client != null)
                {
                    //can't use stored procedures because configuration must have been loaded 
                    //before executing this function
                    ds = client.ExecuteQuery(
                        string.Format(
                            "SELECT * FROM [USM_ObjectType] WHERE [TypeName]='{0}'",
                            SQLFormat(_objectType)
                        )
                    );
                }
            }
            catch (Exception e)
            {
                VxLogger.Instance.LogError(
                    string.Format("Could not get object type {0}: {1}",
                    _objectType, e.Message)
                    );
                if (ds != null)
                {
                    ds.Clear();
                    ds.Dispose();
                    ds = null;
                }
            }
            finally
            {
                if (client != null)
                {
                    client.CloseConnection();
                    client.Dispose();
                    client = null;
                }
            }
            return ds;
        }

        // Use VxDAL
        public static DataSet GetRole(ulong _roleId)
        {
            // Returns a DataSet whose first table holds the USM_Role rows for the id: normally one
            // row, or none if the id does not exist. DeleteRole reads Tables[0].Rows[0] from this
            // result.
            DataSet ds = null;
            VxDbClient client = null;
            try
            {
                client = DataAccess.CreateDbClient();
                if (client != null)
                {
                    ds = client.ExecuteQuery("SELECT * FROM [USM_Role] WHERE [roleId] = " + _roleId.ToString());
                }
            }
            catch (Exception e)
            {
                VxLogger.Instance.LogError(
                    string.Format("Could not get role id {0}: {1}",
                    _roleId, e.Message)
                    );
                if (ds != null)
                {
                    ds.Clear();
                    ds.Dispose();
                    ds = null;
                }
            }
            finally
            {
                if (client != null)
                {
                    client.CloseConnection();
                    client.Dispose();
                    client = null;
                }
            }
            return ds;
        }

        // Use VxDAL
        public static DataSet GetRoleActions(ulong _roleId, string _hierarchy, string _separator)
        {
            // Reads a role's actions along a hierarchy using the caller's own separator, unlike
            // GetObjectExplicitPermissions, which fixes ",". It returns null on failure; this
            // catch disposes the set without clearing it first.
            DataSet ds = null;
            VxDbClient client = null;
            try
            {
                client = DataAccess.CreateDbClient();
                if (client != null)
                {
                    VxDbParameter[] parameters = new VxDbParameter[]{
					    new VxDbParameter(VxDbType.Sql, "@roleId",   (long)_roleId ),
					    new VxDbParameter(VxDbType.Sql, "@Hierarchy",   (string)_hierarchy ),
					    new VxDbParameter(VxDbType.Sql, "@separator",   _separator )
				    };

                    ds = client.ExecuteStoredProc("[USM_GetRoleActions]", parameters);
                }
            }
            catch (Exception e)
            {
                if (ds != null)
                {
                    ds.Dispose();
                    ds = null;
                }
                VxLogger.Instance.LogError(
                    string.Format("Could not get role id {0} actions: {1}",
                    _roleId, e.Message)
                    );
            }
            finally
            {
                if (client != null)
                {
                    client.CloseConnection();
                    client.Dispose();
                    client = null;
                }
            }
            return ds;
        }

        /// <summary>
        /// Builds, in memory and without a database call, the table of actions a role holds along
        /// an object hierarchy. The hierarchy is a sequence of type/key pairs, and each pair
        /// becomes one level whose seniority is its 1-based position. The first table of
        /// _dsTypesAndActions maps TypeName to ObjectTypeId, as GetTypesAndActions returns it. The
        /// first table of _dsRoleAllActions holds rows with the columns that GetRoleAllActions
        /// selects.
        /// </summary>
        public static DataSet GetRoleActionsPseudo(DataSet _dsRoleAllActions, DataSet _dsTypesAndActions, string _hierarchy, string _separator)
        {
            DataSet ds = null;
            ulong typeOwnerId = 0;
            DataRow[] parents = null;
            try
            {
                // Every character of _separator is a split point on its own; the string is not
                // treated as a single multi-character delimiter.
                string[] hierarchyParts = _hierarchy.Split(_separator.ToCharArray());

                // An odd number of parts cannot be paired, so ds stays null and null is returned
                // without logging. Example: "Site,1,Camera,7" splits into 4 parts and is
                // processed; "Site,1,Camera" gives 3 parts and returns null.
                if (hierarchyParts.Length % 2 == 0)
                {
                    DataTable dt = new DataTable("RoleActions");

                    dt.Columns.Add("seniority", typeof(int));
                    dt.Columns.Add("ActionId", typeof(long));
                    dt.Columns.Add("ActionObjectTypeId", typeof(long));
                    dt.Columns.Add("TypeName", typeof(string));
                    dt.Columns.Add("Denied", typeof(int));

                    ds = new DataSet();
                    ds.Tables.Add(dt);
                    // i moves over the type names at even indexes, and the matching key is at i +
                    // 1. Example: for "Site,1,Camera,7", i = 0 gives Site/1 with seniority 1, and
                    // i = 2 gives Camera/7 with seniority 2.
                    for (int i = 0; i < hierarchyParts.Length; i += 2)
                    {
                        string typeName = hierarchyParts[i];
                        int senior = i / 2 + 1;

                        // The type name is placed inside quotes in a DataTable.Select filter.
                        // Exactly one matching type row is required to continue.
                        parents = _dsTypesAndActions.Tables[0].Select(string.Format("[TypeName]='{0}'", hierarchyParts[i]));

                        if (parents.Length == 1)
                        {
                            typeOwnerId = System.Convert.ToUInt64(parents[0]["ObjectTypeId"]);

                            // Selects the role's action rows owned by this type id and this key. A
                            // level with no matching rows adds nothing, and the loop moves on to
                            // the next pair.
                            parents = _dsRoleAllActions.Tables[0].Select(
                                string.Format(
                                    "[OwnerObjectTypeId]={0} AND [OwnerObjectKey]='{1}'",
                                    typeOwnerId, hierarchyParts[i + 1]
                                    )
                                );

                            for (int j = 0; j < parents.Length; j++)
                            {
                                // Looks up the name of the action's own type by
                                // ActionObjectTypeId. If that type is missing from the table, the
                                // [0] index throws, the catch disposes the set, and null is
                                // returned.
                                typeName = _dsTypesAndActions.Tables[0].Select(
                                        string.Format(
                                            "[ObjectTypeId]={0}",
                                            parents[j]["ActionObjectTypeId"]
                                            )
                                    )[0]["TypeName"].ToString();

                                DataRow dr = dt.NewRow();
                                dr["seniority"] = senior;
                                dr["ActionId"] = parents[j]["ActionId"];
                                dr["ActionObjectTypeId"] = parents[j]["ActionObjectTypeId"];
                                dr["TypeName"] = typeName;
                                dr["Denied"] = parents[j]["Denied"];

                                dt.Rows.Add(dr);
                            }
                        }
                        else
                        {
                            // Finding zero type rows and finding several type rows for a name are
                            // treated the same way here.
                            return null; // we return null because we can not guaranty the integrity of the inheritence
                        }
                    }

                    // Marks every row built above as Unchanged, so the returned table carries no
                    // pending Added state for callers that inspect RowState.
                    ds.AcceptChanges();
                }
            }
            catch (Exception e)
            {
                if (ds != null)
                {
                    ds.Dispose();
                    ds = null;
                }
                VxLogger.Instance.LogError(
                    string.Format("Could not get role pseudo actions: {0}",
                    e.Message)
                    );
            }
            return ds;
        }

        // Use VxDAL
        public static DataSet GetRoleAllActions(ulong _roleId)
        {
            // Reads every USM_xActionInRole row of one role, selecting exactly the columns that
            // GetRoleActionsPseudo filters and copies. It returns null on failure.
            DataSet ds = null;
            VxDbClient client = null;
            try
            {
                client = DataAccess.CreateDbClient();
                if (client != null)
                {
                    ds = client.ExecuteQuery("SELECT [OwnerObjectTypeId],[OwnerObjectKey],[ActionId],[ActionObjectTypeId],[Denied] FROM [USM_xActionInRole] WHERE [RoleId]=" + _roleId.ToString() );
                }
            }
            catch (Exception e)
            {
                if(ds != null)
                {
                    ds.Dispose();
                    ds = null;
                }
                VxLogger.Instance.LogError(
                    string.Format("Could not get role id {0} actions: {1}",
                    _roleId, e.Message)
                    );
            }
            finally
            {
                if (client != null)
                {
                    client.CloseConnection();
                    client.Dispose();
                    client = null;
                }
            }
            return ds;
        }

        // Use VxDAL
        public static DataSet GetRoleExplicitActions(ulong _roleId, string _ObjectType, string _objectKey)
        {
            // Returns the actions a role holds explicitly on one object, identified by object type
            // name and key.
            DataSet ds = null;
            VxDbClient client = null;
            try
            {
                client = DataAccess.CreateDbClient();
                if (client != null)
                {
                    VxDbParameter[] parameters = new VxDbParameter[]{
					    new VxDbParameter(VxDbType.Sql, "@RoleId",   (long)_roleId ),
					    new VxDbParameter(VxDbType.Sql, "@OwnerObjectTypeName",   (string)_ObjectType ),
					    new VxDbParameter(VxDbType.Sql, "@OwnerObjectKey",   (string)_objectKey )
				    };

                    ds = client.ExecuteStoredProc("[USM_GetRoleExplicitActions]", parameters);
                    // As in GetObjectExplicitPermissions, constraints are turned off and a
                    // two-column key is set, here on RoleId and ActionId, so Rows.Find can locate
                    // an action. A failure while setting the key leads to null.
                    ds.EnforceConstraints = false;
                    ds.Tables[0].PrimaryKey = new DataColumn[2] { 
					    ds.Tables[0].Columns["RoleId"],
					    ds.Tables[0].Columns["ActionId"]
				    };
                }
            }
            catch (Exception e)
            {
                VxLogger.Instance.LogError(
                    string.Format("Could not get role id {0} explicit actions: {1}",
                    _roleId, e.Message)
                    );
                if (ds != null)
                {
                    ds.Clear();
                    ds.Dispose();
                    ds = null;
                }
            }
            finally
            {
                if (client != null)
                {
                    client.CloseConnection();
                    client.Dispose();
                    client = null;
                }
            }
            return ds;
        }

        // Use VxDAL        
        public static DataSet GetTypesAndActions(string _selectedProduct)
        {
            // Returns the object types and their actions for one product name, or null on failure.
            DataSet ds = null;
            VxDbClient client = null;
            try
            {
                client = DataAccess.CreateDbClient();
                if (client != null)
                {
                    VxDbParameter[] parameters = new VxDbParameter[]{
					    new VxDbParameter(VxDbType.Sql, "@ProductName",   (string)_selectedProduct )
				    };

                    // The procedure must return two tables, types first and actions second, both
                    // with an ObjectTypeId column. A relation named "Actions" then links each type
                    // row to its action rows for use with GetChildRows("Actions"). Adding the
                    // relation also creates the default unique and foreign-key constraints. If the
                    // data break them, the exception leads to the catch and null is returned.
                    ds = client.ExecuteStoredProc("[USM_GetTypesAndActions]", parameters);

                    // define dependencies
                    ds.Relations.Add("Actions", ds.Tables[0].Columns["ObjectTypeId"], ds.Tables[1].Columns["ObjectTypeId"]);
                }
            }
            catch (Exception e)
            {
                VxLogger.Instance.LogError(
                    string.Format("Could not get all types and actions with product  {0}: {1}",
                    _selectedProduct, e.Message)
                    );
                if (ds != null)
                {
                    ds.Clear();
                    ds.Dispose();
                    ds = null;
                }
            }
            finally
            {
                if (client != null)
                {
                    client.CloseConnection();
                    client.Dispose();
                    client = null;
                }
            }
            return ds;
        }
        #endregion get

        #region action UI

        // Use VxDAL
        public static bool HasRoleRightsOnObject(string _productName, string _hierarchy, ulong _roleId,
            string _actionCode, string _actionObjectTypeName, string _separator)
        {
            // Asks USM_HasRoleRightOnObject whether a role may perform an action on the object at
            // the end of a hierarchy. It returns true only when the output value is exactly 1. Any
            // other value, output that cannot be parsed, a missing client or an exception all
            // yield false, so the caller cannot tell "no right" from "error".
            bool bRes = false;
            VxDbClient client = null;
            try
            {
                client = DataAccess.CreateDbClient();
                if (client != null)
                {
                    int retValue = 0;
                    VxDbParameter[] parameters = new VxDbParameter[]{
					    new VxDbParameter(VxDbType.Sql, "@ProductName", (string)_productName ),
					    new VxDbParameter(VxDbType.Sql, "@Hierarchy", (string)_hierarchy ),
					    new VxDbParameter(VxDbType.Sql, "@RoleId",   (long)_roleId ),
					    new VxDbParameter(VxDbType.Sql, "@ActionCode",   (string)_actionCode ),
					    new VxDbParameter(VxDbType.Sql, "@ActionObjectTypeName",   (string)_actionObjectTypeName ),
					    new VxDbParameter(VxDbType.Sql, "@separator",   (string)_separator ),
					    new VxDbParameter(VxDbType.Sql, "@retValue",  retValue )
				    };

                    // The output slot is index 6 and is read back by that position after the call.
                    parameters[6].Direction = ParameterDirection.Output;

                    client.ExecuteNonQueryStoredProc("[USM_HasRoleRightOnObject]", parameters);

					//get result
					if(Int32.TryParse(parameters[6].Value.ToString(), out retValue))
					{
						bRes = (retValue == 1);
					}
                }
            }
            catch (Exception e)
            {
                VxLogger.Instance.LogError(
                    string.Format("Could not get role's rights on object '{0}': Exception {1}",
                    _hierarchy, e.Message)
                    );
                bRes = false;
            }
            finally
            {
                if (client != null)
                {
                    client.CloseConnection();
                    client.Dispose();
                    client = null;
                }
            }
            return bRes;
        }

        #endregion action UI

        #region action roles

        // Use VxDAL
        public static bool UpdateRole(ulong _RoleId, string _RoleName, ulong _contextId, out string _errMsg)
        {
            // Rewrites the name and context of one role row with a plain UPDATE and does not
            // refresh the Directory Server. _errMsg is set only when ExecuteNonQuery returns
            // false. On an exception it stays empty, and the cause appears only in the log.
            bool bRes = false;
            VxDbClient client = null;
            string sQuery = string.Empty;
            _errMsg = String.Empty;
            try
            {
                client = DataAccess.CreateDbClient();
                if (client != null)
                {
                    //update role details
                    sQuery = string.Format(	"UPDATE [USM_Role] SET [RoleName]='{0}',[ContextId]={1} WHERE [RoleId]={2}", 
                        SQLFormat(_RoleName),
                        _contextId,
                        _RoleId);

                    // The name passes through SQLFormat, and both ids are formatted as numbers.
                    bRes = client.ExecuteNonQuery(sQuery);

                    if (!bRes)
                    {
                        _errMsg = string.Format("Could not update Role {0}", _RoleName);
                    }
                }
            }
            catch (Exception e)
            {
                bRes = false;
                VxLogger.Instance.LogError(
                    string.Format("Could not update Role {0}: {1}",
                    _RoleName, e.Message)
                    );
            }
            finally
            {
                if (client != null)
                {
                    client.CloseConnection();
                    client.Dispose();
                    client = null;
                }
            }
            return bRes;
        }

        /// <summary>
        /// Same as UpdateRolePermissions, but with a null Directory Server client.
        /// </summary>
        public static bool UpdateRolePermissionsOld(System.Data.DataSet _dsChanges, ulong _RoleId, bool _bUpdateDirectoryServer)
        {
            return UpdateRolePermissions(_dsChanges, _RoleId, _bUpdateDirectoryServer, null);
        }

        /// <summary>
        /// Turns the pending row changes in the first table of _dsChanges into one batch of SQL
        /// statements against USM_xActionInRole and runs them in a single ExecuteNonQuery. Added
        /// rows become INSERTs, Modified rows an UPDATE of Denied by Id, and Deleted rows a DELETE
        /// by Id; Unchanged and Detached rows add nothing. A null set or an empty table returns
        /// false without touching the database. The DataSet is cleared and disposed in finally on
        /// every path, so the caller must not use it afterwards.
        /// </summary>
        public static bool UpdateRolePermissions(System.Data.DataSet _dsChanges, ulong _RoleId, bool _bUpdateDirectoryServer, DirectoryServer.DirectoryServerClient _client)
        {
            bool bRes = false;
            VxDbClient client = null;
            try
            {
                if (_dsChanges != null && _dsChanges.Tables[0].Rows.Count > 0)
                {
                    string sQuery = string.Empty;
                    // Both values are reset for each Added row. TryParse always overwrites id, so
                    // no value carries over from the previous row.
                    int iSourceID = 1;
                    int id = 0;
                    foreach (DataRow dr in _dsChanges.Tables[0].Rows)
                    {
                        switch (dr.RowState)
                        {
                            case DataRowState.Added:
                                iSourceID = 1;
                                string objKey = System.Convert.ToString(dr["OwnerObjectKey"]);
                                // Keys beginning with "RPT_" get SourceId 2, and their numeric id
                                // comes from the text after the prefix; all other keys get
                                // SourceId 1. OwnerObjectKey keeps the full text, including the
                                // prefix. Example: "RPT_42" gives OwnerObjectKeyId 42 with
                                // SourceId 2, and "15" gives 15 with SourceId 1.
                                if (objKey.StartsWith("RPT_"))
                                {
                                    iSourceID = 2;
                                    objKey = objKey.Substring("RPT_".Length);
                                }
                                // When the key is not an integer, TryParse sets id to 0, and 0 is
                                // written as OwnerObjectKeyId. For example, "abc" stores 0.
                                int.TryParse(objKey, out id);
                                sQuery += string.Format(@"INSERT INTO [USM_xActionInRole] (RoleId,OwnerObjectTypeId,OwnerObjectKey,ActionId,ActionObjectTypeId,Denied,OwnerObjectKeyId,SourceId) VALUES({0},{1},'{2}',{3},{4},'{5}',{6},{7});",
                                    System.Convert.ToInt64(dr["RoleId"]),
                                    System.Convert.ToInt64(dr["OwnerObjectTypeId"]),
                                    SQLFormat(System.Convert.ToString(dr["OwnerObjectKey"])),
                                    System.Convert.ToInt64(dr["ActionId"]),
                                    System.Convert.ToInt64(dr["ActionObjectTypeId"]),
                                    SQLFormat(System.Convert.ToString(dr["Denied"])),
                                    id,
                                    iSourceID
                                );
                                break;
                            case DataRowState.Modified:
                                // Only Denied can change on an existing permission row; Id
                                // identifies which row.
                                sQuery += string.Format("UPDATE [USM_xActionInRole] SET [Denied]='{0}' WHERE [Id]={1};",
                                    SQLFormat(System.Convert.ToString(dr["Denied"])),
                                    System.Convert.ToInt64(dr["Id"]));
                                break;
                            case DataRowState.Deleted:
                                // The current values of a Deleted row can no longer be read, so
                                // the Id is taken from its Original version.
                                sQuery += string.Format("DELETE [USM_xActionInRole] WHERE [Id]={0};",
                                    System.Convert.ToInt64(dr["Id", DataRowVersion.Original]));
                                break;
                        }
                    }

                    // An empty batch happens when every row was Unchanged or Detached. The method
                    // then returns true without opening a connection.
                    if (sQuery == string.Empty)
                    {
                        bRes = true;
                    }
                    else
                    {
                        client = DataAccess.CreateDbClient();
                        if (client != null)
                        {
                            // All statements, each ending in a semicolon, are sent together in one
                            // call.
                            bRes = client.ExecuteNonQuery(sQuery);

                            if (_bUpdateDirectoryServer)
                            {
                                string sErrorMsg = null;
                                USMCCRole vxccRole = new USMCCRole(_client);
                                // When the refresh runs, its result becomes the method's result,
                                // and a failure is logged with the text that RefreshRole returned.
                                bRes = vxccRole.RefreshRole(_RoleId, ConfigService.Instance.GetString("namingAddress"), client, out sErrorMsg);
                                if (!bRes)
                                {
                                    VxLogger.Instance.LogError("UpdateRolePermissions: RefreshRole failed: " + sErrorMsg);
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception e)
            {
                VxLogger.Instance.LogError(
                    string.Format("Could not update permissions : {0}",
                    e.Message)
                    );
                bRes = false;
            }
            finally
            {
                // Clearing and disposing affect the caller's DataSet object. Setting the parameter
                // to null changes only the local reference, so the caller still holds the cleared,
                // disposed set.
                if (_dsChanges != null)
                {
                    _dsChanges.Clear();
                    _dsChanges.Dispose();
                    _dsChanges = null;
                }
                if (client != null)
                {
                    client.CloseConnection();
                    client.Dispose();
                    client = null;
                }
            }
            return bRes;
        }

        #endregion action roles

        #endregion static methods

        #region our methods

        // dangerous because no SQL injection protected
        public static bool ExecuteNonQuery(string _sQuery)
        {
            // Runs whatever SQL text it receives on a new connection. It returns true only when
            // the client reports success, and false when no client could be created or the call
            // threw.
            bool bRes = false;
            VxDbClient client = null;
            try
            {
                client = DataAccess.CreateDbClient();
                if (client != null)
                {
                    bRes = client.ExecuteNonQuery(_sQuery);
                }
            }
            catch (Exception e)
            {
                VxLogger.Instance.LogError(
                        string.Format("Could not execute query : {0}",
                        e.Message)
                        );
                bRes = false;
            }
            finally
            {
                if (client != null)
                {
                    client.CloseConnection();
                    client.Dispose();
                    client = null;
                }
            }
            return bRes;
        }

        // Use VxDAL
        public static DataSet GetGroupHavingRole(ulong _USMRoleId)
        {
            // Calls USM_GetGroupsHavingRole for one role. DeleteRole reads the GroupId column of
            // the first table, so it has to call this before the role row is deleted. It returns
            // null on failure.
            DataSet ds = null;
            VxDbClient client = null;

            try
            {
                client = DataAccess.CreateDbClient();
                if (client != null)
                {
                    // The role id is converted to long so it fits the SQL parameter. retValue is
                    // only an input value here.
                    long retValue = (long)_USMRoleId;
                    VxDbParameter paramRoleId = new VxDbParameter(VxDbType.Sql, "@RoleId", retValue);
                    ds = client.ExecuteStoredProc("[USM_GetGroupsHavingRole]",new VxDbParameter[]{paramRoleId});
                }
            }
            catch (Exception e)
            {
                VxLogger.Instance.LogError(
                    string.Format("Could not get groups having role id {0}: {1}",
                    _USMRoleId, e.Message)
                    );
                if (ds != null)
                {
                    ds.Clear();
                    ds.Dispose();
                    ds = null;
                }
            }
            finally
            {
                if (client != null)
                {
                    client.CloseConnection();
                    client.Dispose();
                    client = null;
                }
            }
            return ds;
        }
        #endregion our methods
    }
}
