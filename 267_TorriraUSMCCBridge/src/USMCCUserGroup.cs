/*
 * Mirrors USM user groups and their members into Directory Server. Each public method reads USM
 * tables and directory tables through VxDbClient, then creates, renames, moves or deletes
 * directory items through a DirectoryServerClient obtained from GetDirectoryServerClient. A
 * directory item is linked to its USM record by a page field named 'USMId' in tblPages: Kind
 * DirSrvUserListPage marks a group's user list and Kind DirSrvCustomPage marks a user. Membership
 * is a GenericAlias item whose ParentId is the user list and whose tblAlias Alias_Id is the user
 * item. Every public method reports errors by text in its out string, logs exceptions through
 * VxLogger, and in finally logs the client out only when the inherited _DirSrvClient field is
 * null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;

namespace Torrira.USMCC.Bridge
{
    /// <summary>
    /// Works on one Directory Server per call, chosen by the naming address argument, and on the
    /// database reached through the VxDbClient passed to that call, so the same instance can serve
    /// several servers.
    /// </summary>
    public class USMCCUserGroup : USMCCBase
    {
        /// <summary>
        /// The client is handed to USMCCBase; whether a client is held there decides, through the
        /// inherited _DirSrvClient field, if the methods below call Logout when they finish.
        /// </summary>
        public USMCCUserGroup(DirectoryServer.DirectoryServerClient _client)
            : base(_client)
        { }

        #region User Group methods
        /// <summary>
        /// Creates the Directory Server user list for a USM group if none exists yet, tags it with
        /// the USM id and refreshes the group's roles. Returns true without changes when a Group
        /// item carrying this USM id already exists in the group's context. Returns false with a
        /// message for an unknown group id, a failed lookup, a failed create or a failed page-field
        /// write.
        /// </summary>
        public bool AddGroup(ulong _USMGroupId, string _namingAddress, VxDbClient _dbClient, out string _errMsg)
        {
            bool success = false;
            DirectoryServer.DirectoryServerClient dsclient = null;
            string strSQL = null;
            DataSet dsGrp = null;
            string groupContext = string.Empty;
            string groupName = string.Empty;
            uint dirSrvId = 0;
            uint pageId = 0;

            // Out parameters must be set before any return; note that every later call taking "out
            // _errMsg" replaces this text rather than adding to it.
            _errMsg = string.Empty;

            try
            {
                // A null client skips all work, so the method returns false with whatever text
                // GetDirectoryServerClient left in _errMsg.
                dsclient = GetDirectoryServerClient(_namingAddress, out _errMsg);
                if (dsclient != null)
                {
                    DataRow drGroup = null;

                    // Joins the group to its USM context, then to the tblObjects row of Context
                    // type whose Name equals the context name, then to that row's child named
                    // 'Users'; UsersId is the k_Id of that child and becomes the parent of a new
                    // user list. A context without a 'Users' child yields no row and is reported
                    // as an unknown group.
                    strSQL = "SELECT g.*,c.[ContextName],ch.[k_Id] as 'UsersId' FROM [USM_UserGroup] AS g INNER JOIN [USM_Context] AS c ON c.[ContextId]=g.[ContextId] INNER JOIN [tblObjects] AS p ON p.[Name]=c.[ContextName] INNER JOIN [tblObjects] AS ch ON ch.[ParentId]=p.[k_Id] WHERE ch.[Name]='Users' AND p.[Type]=" + ((ulong)DirectoryServer.DirItemType.Context).ToString()
                        + " AND g.[GroupId]=" + _USMGroupId.ToString();

                    dsGrp = _dbClient.ExecuteQuery(strSQL);
                    // Zero rows covers both a missing USM group and a context with no matching
                    // directory folder.
                    if (dsGrp.Tables[0].Rows.Count == 0)
                    {
                        // unknown USM user group
                        _errMsg += string.Format("Unknown USM user group Id {0}", _USMGroupId);
                        _errMsg += "\n";
                        return false;
                    }
                    // Only the first row is used; with one 'Users' child per context there is one
                    // row per group.
                    drGroup = dsGrp.Tables[0].Rows[0];
                    groupContext = drGroup["ContextName"].ToString();
                    // GetItemWithUSMId returns false when the lookup itself fails, which leaves
                    // success false; on true, dirSrvId of 0 means no Group item in this context
                    // carries the USM id.
                    if (GetItemWithUSMId(dsclient, _USMGroupId, groupContext, (uint)DirectoryServer.DirItemType.Group, out dirSrvId, out groupName, out pageId, out _errMsg))
                    {
                        // An existing item already linked to the USM id counts as success with
                        // nothing to do.
                        success = true;
                        if (dirSrvId == 0)
                        {
                            // group does not exist - create it
                            uint parentDirSrvId = Convert.ToUInt32(drGroup["UsersId"]);
                            // Reset so that creation only reports success after the user list is
                            // created, tagged and its roles refreshed.
                            success = false;
                            // CreateUserList returns the new item's id, and 0 is treated as
                            // failure.
                            dirSrvId = dsclient.CreateUserList(parentDirSrvId, drGroup["GroupName"].ToString());
                            if (dirSrvId != 0)
                            {
                                // set custom page
                                uint errId = 0;
                                // The page field is written only inside a
                                // StartModification/StopModification pair; if StartModification
                                // does not return 0, errId stays 0, no message is added and
                                // success stays false.
                                if (dsclient.StartModification(dirSrvId) == 0)
                                {
                                    // This 'USMId' field of Kind DirSrvUserListPage is what
                                    // AssignUserToGroups, RemoveUserFromGroups, AssignUsersToGroup
                                    // and RemoveUsersFromGroup query in tblPages to find the
                                    // group's user list, so a list without it is invisible to
                                    // them.
                                    errId = dsclient.SetULongItemPageField(dirSrvId, (uint)DirectoryServer.PageType.DirSrvUserListPage, "USMId", (uint)_USMGroupId);
                                    // The second argument is true exactly when the field write
                                    // failed, so StopModification is told whether the change went
                                    // wrong.
                                    dsclient.StopModification(dirSrvId, (errId != 0));
                                    if (errId == 0)
                                    {
                                        // update group roles
                                        success = dsclient.RefreshGroupRoles(_USMGroupId);
                                    }
                                }
                                if (errId != 0)
                                {
                                    _errMsg += string.Format("SetLongItemPageField (USMId) failed with error {0}", errId);
                                    _errMsg += "\n";
                                }
                            }
                            else
                            {
                                _errMsg += string.Format("Could not create user list '{0}' on Directory Server", drGroup["UserName"]);
                                _errMsg += "\n";
                            }
                        }
                    }
                }

            }
            catch (Exception excp)
            {
                _errMsg += excp.Message;
                _errMsg += "\n";
                VxLogger.Instance.LogError("USMCCUserGroup AddGroup", excp);
                success = false;
            }
            finally
            {
                // The DataSet is cleared and disposed whether the method returned early, threw or
                // completed.
                if (dsGrp != null)
                {
                    dsGrp.Clear();
                    dsGrp.Dispose();
                    dsGrp = null;
                }
                // A client is logged out only when the inherited _DirSrvClient field is null;
                // otherwise the client is left logged in.
                if (_DirSrvClient == null && dsclient != null)
                {
                    dsclient.Logout();
                }
                dsclient = null;
            }
            return success;
        }
        /// <summary>
        /// Pushes a USM group's current name onto its linked Directory Server item and then
        /// refreshes the group's roles. Returns true with no change when no linked item exists or
        /// when the names already match, compared case-insensitively, so a change only in letter
        /// case is not applied.
        /// </summary>
        public bool ModifyGroup(ulong _USMGroupId, string _namingAddress, VxDbClient _dbClient, out string _errMsg)
        {
            bool success = false;
            DirectoryServer.DirectoryServerClient dsclient = null;
            DataSet dsGrp = null;

            _errMsg = string.Empty;

            try
            {
                dsclient = GetDirectoryServerClient(_namingAddress, out _errMsg);
                if (dsclient != null)
                {
                    // get user group
                    dsGrp = GetUSMUserGroup(_USMGroupId, _dbClient, out _errMsg);
                    // Exactly one row is required; zero rows returns false with no added message.
                    if (dsGrp.Tables[0].Rows.Count == 1)
                    {
                        DataRow drGroup = dsGrp.Tables[0].Rows[0];
                        uint dirSrvId = 0;
                        uint pageId = 0;
                        string groupName = string.Empty;

                        if (GetItemWithUSMId(dsclient, _USMGroupId, drGroup["ContextName"].ToString(),
                            (uint)DirectoryServer.DirItemType.Group, out dirSrvId, out groupName, out pageId, out _errMsg))
                        {
                            success = true;
                            // A dirSrvId of 0 means the group was never created in Directory
                            // Server, which is left as success without creating it here.
                            if (dirSrvId != 0)
                            {
                                // modify group
                                if (string.Compare(groupName, drGroup["GroupName"].ToString(), true) != 0)
                                {
                                    uint errId = 0;
                                    // The current state is read so the rename can be made in
                                    // Modification state and the previous state put back
                                    // afterwards.
                                    DirectoryServer.DirSrvCDLL.ItemState itemState = dsclient.GetItemState(dirSrvId);
                                    if (itemState != DirectoryServer.DirSrvCDLL.ItemState.Modification)
                                    {
                                        dsclient.SetItemState(dirSrvId, DirectoryServer.DirSrvCDLL.ItemState.Modification);
                                    }
                                    // SetItemName returns 0 on success; the earlier state is
                                    // restored only on that path.
                                    errId = dsclient.SetItemName(dirSrvId, drGroup["GroupName"].ToString());
                                    if (errId == 0)
                                    {
                                        if (itemState != DirectoryServer.DirSrvCDLL.ItemState.Modification)
                                        {
                                            dsclient.SetItemState(dirSrvId, itemState);
                                        }
                                        // update group roles
                                        success = dsclient.RefreshGroupRoles(_USMGroupId);
                                    }
                                    else
                                    {
                                        // could not modify Directory Server group name
                                        _errMsg += string.Format("Could not change Directory Server Item name: error {0}.\n", errId);
                                    }
                                }
                            }
                        }
                    }

                }

            }
            catch (Exception excp)
            {
                _errMsg += excp.Message;
                _errMsg += "\n";
                VxLogger.Instance.LogError("USMCCUserGroup ModifyGroup", excp);
                success = false;
            }
            finally
            {
                // Same cleanup as in AddGroup: dispose the DataSet, then log out only a client not
                // held in _DirSrvClient.
                if (dsGrp != null)
                {
                    dsGrp.Clear();
                    dsGrp.Dispose();
                    dsGrp = null;
                }
                if (_DirSrvClient == null && dsclient != null)
                {
                    dsclient.Logout();
                }
                dsclient = null;
            }
            return success;
        }
        /// <summary>
        /// Deletes a group by its Directory Server id rather than its USM id. The item is loaded
        /// first and deleted only if its Type is Group; any other type returns false with an empty
        /// message. Success means DeleteItem returned 0.
        /// </summary>
        public bool DeleteGroup(uint _dirSrvId, string _namingAddress, VxDbClient _dbClient, out string _errMsg)
        {
            bool success = false;
            DirectoryServer.DirectoryServerClient dsclient = null;

            _errMsg = string.Empty;

            try
            {
                dsclient = GetDirectoryServerClient(_namingAddress, out _errMsg);
                if (dsclient != null)
                {
                    DirectoryServer.DirectoryItem diDir = new DirectoryServer.DirectoryItem();
                    diDir.Load(dsclient, _dirSrvId);
                    if (diDir.Type == (long)DirectoryServer.DirItemType.Group)
                    {
                        // DeleteItem returns 0 on success, as in every other call to it in this
                        // class.
                        success = (dsclient.DeleteItem(_dirSrvId, true) == 0);
                    }
                }
            }
            catch (Exception excp)
            {
                _errMsg += excp.Message;
                _errMsg += "\n";
                VxLogger.Instance.LogError("USMCCUserGroup DeleteGroup", excp);
                success = false;
            }
            finally
            {
                if (_DirSrvClient == null && dsclient != null)
                {
                    dsclient.Logout();
                }
                dsclient = null;
            }
            return success;
        }
        /// <summary>
        /// Returns the USM group row joined with its context name, or null when the query throws.
        /// The caller owns the returned DataSet and disposes it.
        /// </summary>
        private DataSet GetUSMUserGroup(ulong _groupId, VxDbClient _dbClient, out string _errMsg)
        {
            string strSQL = null;
            DataSet dsGrp = null;

            _errMsg = string.Empty;

            try
            {
                // USM user groups
                strSQL = "SELECT g.*,c.[ContextName] FROM [USM_UserGroup] g INNER JOIN [USM_Context] c ON c.[ContextId]=g.[ContextId] WHERE g.[GroupId]=" + _groupId.ToString();
                dsGrp = _dbClient.ExecuteQuery(strSQL);
            }
            catch (Exception excp)
            {
                VxLogger.Instance.LogError("USMCCUserGroup GetUSMUserGroup", excp);
                _errMsg += excp.Message;
                _errMsg += "\n";
                if (dsGrp != null)
                {
                    dsGrp.Clear();
                    dsGrp.Dispose();
                    dsGrp = null;
                }
            }
            return dsGrp;
        }

        #endregion

        #region User methods
        /// <summary>
        /// Makes a user's Directory Server aliases match the given groups. USMUserId is resolved to
        /// the user item through its 'USMId' custom page. Aliases whose parent list id is not in
        /// CCGroupIds are deleted, so CCGroupIds holds Directory Server list ids. Then an alias is
        /// created in every user list whose 'USMId' is in USMGroupIds, unless that list already
        /// held an alias of the user.
        /// </summary>
        public bool AssignUserToGroups(ulong USMUserId, ulong[] USMGroupIds, ulong[] CCGroupIds, string namingAddress, VxDbClient dbClient, out string errMsg)
        {
            bool success = false;
            DirectoryServer.DirectoryServerClient dsclient = null;
            string strSQL = null;
            string userName = null;
            uint userDirSrvId = 0;
            uint groupDirSrvId = 0;

            errMsg = String.Empty;

            try
            {
                dsclient = GetDirectoryServerClient(namingAddress, out errMsg);

                // Query DB
                strSQL = string.Format(
                    "SELECT p.[k_Id],o.[name] FROM [tblPages] AS p INNER JOIN [tblObjects] AS o ON o.[k_Id]=p.[k_Id] WHERE p.[Name]='USMId' AND p.Kind='{0}' AND p.[StaticValue]='{1}'"
                    , (uint)DirectoryServer.PageType.DirSrvCustomPage, USMUserId);

                DataSet dsAssign = dbClient.ExecuteQuery(strSQL);
                // Only the first matching user row is used; when no row exists, Rows[0] throws and
                // the exception is reported through errMsg.
                userDirSrvId = Convert.ToUInt32(dsAssign.Tables[0].Rows[0]["k_Id"]);
                userName = dsAssign.Tables[0].Rows[0]["name"].ToString();




                if (dsclient != null)
                {
                    //get all user groups that this user belongs to in directoryServer
                    strSQL = "SELECT * " +
                    "FROM tblObjects " +
                    "WHERE k_Id IN( " +
                    "SELECT k_Id " +
                    "FROM [tblAlias] " +
                    "WHERE Alias_Id = ( " +
                    "SELECT p.k_Id " +
                    "FROM [tblPages] p " +
                    "INNER JOIN [tblObjects] o " +
                    "ON o.k_Id = p.k_Id " +
                    "AND o.Type = " + ((ulong)DirectoryServer.DirItemType.User).ToString() +
                    " WHERE p.[Name] = 'USMId' " +
                    "AND StaticValue = '" + USMUserId.ToString() + "'))";

                    dsAssign = dbClient.ExecuteQuery(strSQL);

                    // Holds the ParentId of every alias row read above, whether or not that alias
                    // is deleted next; it is later used to skip creating an alias in those lists.
                    List<uint> kidsToKeep = new List<uint>();

                    if (dsAssign != null)
                    {
                        // Remove all user alias from groups to which this use does not belong
                        for (int i = 0; i < dsAssign.Tables[0].Rows.Count; i++)
                        {
                            uint kid = Convert.ToUInt32(dsAssign.Tables[0].Rows[i]["k_id"]);
                            uint parentId = Convert.ToUInt32(dsAssign.Tables[0].Rows[i]["ParentId"]);

                            kidsToKeep.Add(parentId);

                            // CCGroupIds is compared with the parent list's Directory Server id;
                            // for example, with CCGroupIds {40} an alias under list 40 is kept and
                            // one under list 41 is deleted.
                            if (!CCGroupIds.Contains((ulong)parentId))
                            {
                                dsclient.DeleteItem(kid, true);
                            }
                        }

                    }

                    // Add user to all USM groups
                    if (USMGroupIds.Length > 0)
                    {
                        // string.Join renders the ids unquoted, so USMGroupIds {5, 7} produces IN
                        // (5,7) against StaticValue.
                        strSQL = string.Format("SELECT [k_Id],[StaticValue] FROM [tblPages] WHERE [Name]='USMId' AND Kind='{0}' AND [StaticValue] IN ({1})"
                            , (uint)DirectoryServer.PageType.DirSrvUserListPage, string.Join(",", USMGroupIds));

                        dsAssign = dbClient.ExecuteQuery(strSQL);

                        for (int i = 0; i < dsAssign.Tables[0].Rows.Count; i++)
                        {
                            groupDirSrvId = Convert.ToUInt32(dsAssign.Tables[0].Rows[i]["k_Id"]);

                            if (!kidsToKeep.Contains(groupDirSrvId))
                            {
                                // The alias takes the user's directory name and points at the
                                // user's item; its result is not checked here.
                                dsclient.CreateAliasItem(groupDirSrvId, userDirSrvId, userName);
                            }

                            // success becomes true only when at least one user list matches, so an
                            // empty USMGroupIds or a set with no tagged lists returns false even
                            // if aliases were deleted above.
                            success = true;
                        }
                    }
                }

            }
            catch (Exception excp)
            {
                errMsg += excp.Message;
                errMsg += "\n";
                VxLogger.Instance.LogError("USMCCUserGroup AssignUserToGroups", excp);
                success = false;
            }
            finally
            {
                if (_DirSrvClient == null && dsclient != null)
                {
                    dsclient.Logout();
                }
                dsclient = null;
            }
            return success;
        }
        /// <summary>
        /// Removes a user from the group _refUSMGroupId, where _USMGroupIds lists the other USM
        /// groups the user should stay in. With no other tagged group found, the user's USM link is
        /// broken and its item deleted. If the user has an alias in the reference list, only that
        /// alias is deleted. Otherwise the user item itself is moved into another of the listed
        /// groups after its alias there is removed.
        /// </summary>
        public bool RemoveUserFromGroups(ulong _USMUserId, ulong _refUSMGroupId, ulong[] _USMGroupIds, string _namingAddress, VxDbClient _dbClient, out string _errMsg)
        {
            bool success = false;
            DirectoryServer.DirectoryServerClient dsclient = null;
            string strSQL = null;
            string grpIds = null;
            uint userDirSrvId = 0;
            uint refGrpDirSrvId = 0;
            DataSet dsAssign = null;
            System.Collections.Hashtable htGroupDirSrvId = null;
            int userMembershipCnt = 0;

            _errMsg = string.Empty;
            try
            {
                // Build the list of USM group ids
                grpIds = string.Format("'{0}'", _refUSMGroupId);
                for (int i = 0; i < _USMGroupIds.Length; i++)
                {
                    grpIds += string.Format(",'{0}'", _USMGroupIds[i]);
                }

                // Retrieve group dir srv ids
                strSQL = string.Format(
                    "SELECT [k_Id],[StaticValue] FROM [tblPages] WHERE [Name]='USMId' AND Kind={0} AND [StaticValue] IN ({1})"
                    , (uint)DirectoryServer.PageType.DirSrvUserListPage, grpIds
                    );

                dsAssign = _dbClient.ExecuteQuery(strSQL);
                htGroupDirSrvId = new System.Collections.Hashtable();
                for (int i = 0; i < dsAssign.Tables[0].Rows.Count; i++)
                {
                    ulong groupId = Convert.ToUInt64(dsAssign.Tables[0].Rows[i]["StaticValue"]);
                    // Duplicate StaticValue rows are ignored after the first, and the reference
                    // group is never counted, so userMembershipCnt is the number of distinct other
                    // groups that have a tagged user list.
                    if (!htGroupDirSrvId.ContainsKey(groupId))
                    {
                        htGroupDirSrvId.Add(groupId, Convert.ToUInt32(dsAssign.Tables[0].Rows[i]["k_Id"]));
                        if (_refUSMGroupId == groupId)
                        {
                            refGrpDirSrvId = Convert.ToUInt32(dsAssign.Tables[0].Rows[i]["k_Id"]);
                        }
                        else
                        {
                            userMembershipCnt++;
                        }
                    }
                }

                // Retrieve CC user dirsrvid
                strSQL = string.Format(
                    "SELECT p.[k_Id],o.[name] FROM [tblPages] AS p INNER JOIN [tblObjects] AS o ON o.[k_Id]=p.[k_Id] WHERE p.[Name]='USMId' AND p.Kind={0} AND p.[StaticValue]='{1}'"
                    , (uint)DirectoryServer.PageType.DirSrvCustomPage, _USMUserId
                    );

                dsAssign = _dbClient.ExecuteQuery(strSQL);
                // Without a tagged user item there is nothing to remove; this replaces any earlier
                // text in _errMsg.
                if (dsAssign.Tables[0].Rows.Count == 0)
                {
                    _errMsg = "USM Counter part does not exist.";
                    return false;
                }
                userDirSrvId = Convert.ToUInt32(dsAssign.Tables[0].Rows[0]["k_Id"]);

                // connect to directory server
                dsclient = GetDirectoryServerClient(_namingAddress, out _errMsg);
                if (dsclient != null)
                {
                    // No other tagged group remains, so the user leaves Directory Server entirely
                    // rather than being left without a group.
                    if (userMembershipCnt == 0)
                    {
                        // remove USM link and delete user item
                        dsclient.BreakUSMLink(userDirSrvId, (uint)DirectoryServer.PageType.DirSrvCustomPage);
                        success = (dsclient.DeleteItem(userDirSrvId, true) == 0);
                    }
                    else
                    {
                        strSQL = "SELECT a.* FROM [tblObjects] AS o INNER JOIN [tblAlias] AS a ON a.[k_Id]=o.[k_Id]" +
                            string.Format(" WHERE o.[Type]={0} AND o.[ParentId]={1} AND a.[Alias_Id]={2}",
                            (uint)DirectoryServer.DirItemType.GenericAlias, refGrpDirSrvId, userDirSrvId);
                        dsAssign = _dbClient.ExecuteQuery(strSQL);
                        // No alias of the user under the reference list is taken to mean the user
                        // item itself sits in that list, so it has to be moved instead of an alias
                        // being deleted.
                        if (dsAssign.Tables[0].Rows.Count == 0)
                        {
                            // this is the last group the user no longer belongs to, move user to another group
                            uint anotherGrouplDirSrvId = 0;
                            // Hashtable enumeration order is not defined, so when several other
                            // groups exist, which one receives the user is not fixed.
                            System.Collections.IDictionaryEnumerator ide = htGroupDirSrvId.GetEnumerator();
                            while (ide.MoveNext())
                            {
                                ulong grpId = (ulong)ide.Key;
                                if (_refUSMGroupId != grpId)
                                {
                                    // get another group to move the user to
                                    anotherGrouplDirSrvId = (uint)ide.Value;
                                    break;
                                }
                            }

                            if (anotherGrouplDirSrvId != 0)
                            {
                                strSQL = "SELECT a.* FROM [tblObjects] AS o INNER JOIN [tblAlias] AS a ON a.[k_Id]=o.[k_Id]" +
                                    string.Format(" WHERE o.[Type]={0} AND o.[ParentId]={1} AND a.[Alias_Id]={2}",
                                    (uint)DirectoryServer.DirItemType.GenericAlias, anotherGrouplDirSrvId, userDirSrvId);
                                dsAssign = _dbClient.ExecuteQuery(strSQL);
                                // Rows[0] assumes the user already has an alias in the chosen
                                // group; with no such row the access throws and the method returns
                                // false through the catch block.
                                uint aliasDirSrvId = Convert.ToUInt32(dsAssign.Tables[0].Rows[0]["k_Id"]);
                                if (aliasDirSrvId != 0)
                                {
                                    // delete user alias from old group
                                    if (dsclient.DeleteItem(aliasDirSrvId, false) == 0)
                                    {
                                        // move the user item over to the new group (this must remove the old alias)
                                        success = (dsclient.MoveItem(userDirSrvId, anotherGrouplDirSrvId, true) == 0);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The user item lives elsewhere, so only this alias links it to the
                            // reference group and deleting it is enough.
                            uint aliasDirSrvId = Convert.ToUInt32(dsAssign.Tables[0].Rows[0]["k_Id"]);
                            if (aliasDirSrvId != 0)
                            {
                                // just delete the alias
                                success = (dsclient.DeleteItem(aliasDirSrvId, false) == 0);
                            }
                        }
                    }
                }


            }
            catch (Exception excp)
            {
                _errMsg += excp.Message;
                _errMsg += "\n";
                VxLogger.Instance.LogError("USMCCUserGroup AssignUserToGroups", excp);
                success = false;
            }
            finally
            {
                if (dsAssign != null)
                {
                    dsAssign.Clear();
                    dsAssign.Dispose();
                    dsAssign = null;
                }
                if (_DirSrvClient == null && dsclient != null)
                {
                    dsclient.Logout();
                }
                dsclient = null;
            }
            return success;
        }

        #endregion

        #region Role methods
        /// <summary>
        /// Refreshes roles for each USM group in order on one client, stopping at the first
        /// failure. A null or empty array returns true without connecting to Directory Server.
        /// </summary>
        public bool RefreshGroupRoles(ulong[] _USMGroupIds, string _namingAddress, VxDbClient _dbClient, out string _errMsg)
        {
            bool success = false;
            DirectoryServer.DirectoryServerClient dsclient = null;

            _errMsg = string.Empty;

            if (_USMGroupIds == null || _USMGroupIds.Length == 0)
            {
                return true;
            }

            try
            {
                dsclient = GetDirectoryServerClient(_namingAddress, out _errMsg);
                if (dsclient != null)
                {
                    success = true;
                    for (int i = 0; i < _USMGroupIds.Length; i++)
                    {
                        // RefreshOneGroupRoles replaces _errMsg with its own text through its out
                        // parameter.
                        if (!RefreshOneGroupRoles(_USMGroupIds[i], dsclient, out _errMsg))
                        {
                            _errMsg += _errMsg;
                            _errMsg += "\n";
                            VxLogger.Instance.LogError("USMCCUserGroup RefreshGroupRoles error: " + _errMsg);
                            success = false;
                            // Groups after the failing one are not refreshed.
                            break;
                        }
                    }
                }

            }
            catch (Exception excp)
            {
                _errMsg += excp.Message;
                _errMsg += "\n";
                VxLogger.Instance.LogError("USMCCUserGroup RefreshGroupRoles", excp);
                success = false;
            }
            finally
            {
                if (_DirSrvClient == null && dsclient != null)
                {
                    dsclient.Logout();
                }
                dsclient = null;
            }
            return success;
        }
        /// <summary>
        /// Calls the client's RefreshGroupRoles for one USM group and turns a false result or any
        /// exception into false plus a message and a log entry.
        /// </summary>
        private bool RefreshOneGroupRoles(ulong _USMGroupId, DirectoryServer.DirectoryServerClient _dirsrvc, out string _errMsg)
        {
            bool success = false;
            _errMsg = string.Empty;

            try
            {
                success = _dirsrvc.RefreshGroupRoles(_USMGroupId);
                if (!success)
                {
                    _errMsg += "RefreshGroupRoles failed for group id: " + _USMGroupId.ToString();
                    _errMsg += "\n";
                    VxLogger.Instance.LogError("USMCCUserGroup RefreshGroupRoles failed for group id: " + _USMGroupId.ToString());
                    return false;
                }
            }
            catch (Exception excp)
            {
                _errMsg += excp.Message;
                _errMsg += "\n";
                VxLogger.Instance.LogError("USMCCUserGroup RefreshOneGroupRoles", excp);
                success = false;
            }

            return success;
        }

        #endregion
        #region User group/user alias methods
        /// <summary>
        /// Adds each given USM user to one group as an alias inside the group's user list. The list
        /// is found by its 'USMId' page of Kind DirSrvUserListPage; if none exists the method fails
        /// before connecting. Users without a tagged directory item are skipped with a message, and
        /// the result is true only when no error text is left.
        /// </summary>
        public bool AssignUsersToGroup(ulong[] _USMUserIds, ulong _USMGroupId, string _contextName, string _namingAddress, VxDbClient _dbClient, out string _errMsg)
        {
            bool success = false;
            DirectoryServer.DirectoryServerClient dsclient = null;
            string strSQL = null;
            uint userDirSrvId = 0;
            uint groupDirSrvId = 0;
            DataSet dsUser = null;
            string userName = null;
            object retVal = null;

            _errMsg = string.Empty;

            try
            {
                // retrieve group dir srv id
                strSQL = string.Format("SELECT [k_Id] FROM [tblPages] WHERE [Name]='USMId' AND [StaticValue]='{0}' AND [Kind]={1}"
                    , _USMGroupId, (uint)DirectoryServer.PageType.DirSrvUserListPage);
                // RetrieveScalar gives null when no row matches; both null and 0 leave
                // groupDirSrvId at 0, which is treated as not found.
                retVal = _dbClient.RetrieveScalar(strSQL);
                if (retVal != null)
                {
                    groupDirSrvId = Convert.ToUInt32(retVal);
                }
                if (groupDirSrvId == 0)
                {
                    _errMsg += "Unable retrieve Directory Server UserList Id";
                    VxLogger.Instance.LogError("USMCCUserGroup AssignUsersToGroup: " + _errMsg);
                    _errMsg += "\n";
                    return false;
                }

                dsclient = GetDirectoryServerClient(_namingAddress, out _errMsg);
                if (dsclient != null)
                {
                    // Add each USM user to the group as an alias
                    for (int i = 0; i < _USMUserIds.Length; i++)
                    {
                        userDirSrvId = 0;
                        // Rows[0] assumes the USM user exists; an unknown id throws, ends the loop
                        // and makes the method fail through the catch block.
                        dsUser = _dbClient.ExecuteQuery("SELECT * FROM [USM_User] WHERE [UserId]=" + _USMUserIds[i].ToString());
                        userName = dsUser.Tables[0].Rows[0]["UserName"].ToString();

                        // retrieve user dir srv id
                        strSQL = string.Format("SELECT [k_Id] FROM [tblPages] WHERE [Name]='USMId' AND [StaticValue]='{0}' AND [Kind]={1}"
                            , _USMUserIds[i], (uint)DirectoryServer.PageType.DirSrvCustomPage);
                        retVal = _dbClient.RetrieveScalar(strSQL);
                        if (retVal != null)
                        {
                            userDirSrvId = Convert.ToUInt32(retVal);
                        }
                        if (userDirSrvId == 0)
                        {
                            _errMsg += "Unable to find Command Center user " + userName;
                            VxLogger.Instance.LogError("USMCCUserGroup AssignUsersToGroup: " + _errMsg);
                            _errMsg += "\n";
                            // Skipping keeps the remaining users in the batch, while the added
                            // text makes the final result false.
                            continue;
                        }

                        // CreateAliasItem returns the new alias id; 0 is treated as failure for
                        // this user only.
                        uint res = dsclient.CreateAliasItem(groupDirSrvId, userDirSrvId, userName);
                        if (res == 0)
                        {
                            _errMsg += "Unable to create an alias for " + userName;
                            VxLogger.Instance.LogError("USMCCUserGroup AssignUsersToGroup: " + _errMsg);
                            _errMsg += "\n";
                        }
                    }
                }
                // Success is judged by the message text, so any error text left in _errMsg,
                // including text set by GetDirectoryServerClient, turns the result false.
                success = (_errMsg.Trim().Length == 0);
            }
            catch (Exception excp)
            {
                _errMsg += excp.Message;
                _errMsg += "\n";
                VxLogger.Instance.LogError("USMCCUserGroup AssignUsersToGroup", excp);
                success = false;
            }
            finally
            {
                if (dsUser != null)
                {
                    dsUser.Clear();
                    dsUser.Dispose();
                    dsUser = null;
                }
                if (_DirSrvClient == null && dsclient != null)
                {
                    dsclient.Logout();
                }
                dsclient = null;
            }
            return success;
        }
        /// <summary>
        /// Deletes each given USM user's alias from one group's user list, found through the same
        /// 'USMId' page lookups as AssignUsersToGroup. A user with no alias in that list is not an
        /// error, so removing a non-member leaves the result true. Failures for single users are
        /// added to the text and the loop goes on.
        /// </summary>
        public bool RemoveUsersFromGroup(ulong[] _USMUserIds, ulong _USMGroupId, string _contextName, string _namingAddress, VxDbClient _dbClient, out string _errMsg)
        {
            bool success = false;
            DirectoryServer.DirectoryServerClient dsclient = null;
            string strSQL = null;
            uint userDirSrvId = 0;
            uint groupDirSrvId = 0;
            uint aliasDirSrvId = 0;
            DataSet dsUser = null;
            string userName = null;
            object retVal = null;

            _errMsg = string.Empty;

            try
            {
                // retrieve group dir srv id
                strSQL = string.Format("SELECT [k_Id] FROM [tblPages] WHERE [Name]='USMId' AND [StaticValue]='{0}' AND [Kind]={1}"
                    , _USMGroupId, (uint)DirectoryServer.PageType.DirSrvUserListPage);
                retVal = _dbClient.RetrieveScalar(strSQL);
                if (retVal != null)
                {
                    groupDirSrvId = Convert.ToUInt32(retVal);
                }
                if (groupDirSrvId == 0)
                {
                    _errMsg += "Unable retrieve Directory Server UserList Id";
                    VxLogger.Instance.LogError("USMCCUserGroup AssignUsersToGroup: " + _errMsg);
                    _errMsg += "\n";
                    return false;
                }

                dsclient = GetDirectoryServerClient(_namingAddress, out _errMsg);
                if (dsclient != null)
                {
                    // Remove each USM user from the group
                    for (int i = 0; i < _USMUserIds.Length; i++)
                    {
                        userDirSrvId = 0;
                        aliasDirSrvId = 0;
                        // As in AssignUsersToGroup, an unknown USM user id throws at Rows[0] and
                        // ends the whole batch.
                        dsUser = _dbClient.ExecuteQuery("SELECT * FROM [USM_User] WHERE [UserId]=" + _USMUserIds[i].ToString());
                        userName = dsUser.Tables[0].Rows[0]["UserName"].ToString();

                        // retrieve user dir srv id
                        strSQL = string.Format("SELECT [k_Id] FROM [tblPages] WHERE [Name]='USMId' AND [StaticValue]='{0}' AND [Kind]={1}"
                            , _USMUserIds[i], (uint)DirectoryServer.PageType.DirSrvCustomPage);
                        retVal = _dbClient.RetrieveScalar(strSQL);
                        if (retVal != null)
                        {
                            userDirSrvId = Convert.ToUInt32(retVal);
                        }
                        if (userDirSrvId == 0)
                        {
                            _errMsg += "Unable to find Command Center user " + userName;
                            VxLogger.Instance.LogError("USMCCUserGroup AssignUsersToGroup: " + _errMsg);
                            _errMsg += "\n";
                            continue;
                        }

                        // delete alias
                        strSQL = "SELECT a.[k_Id] FROM [tblObjects] AS u INNER JOIN [tblAlias] AS a ON a.[k_Id]=u.[k_Id]" +
                            " WHERE u.[Type]=" + ((uint)DirectoryServer.DirItemType.GenericAlias).ToString() +
                            " AND u.[ParentId]=" + groupDirSrvId.ToString() +
                            " AND a.[Alias_Id]=" + userDirSrvId.ToString();

                        retVal = _dbClient.RetrieveScalar(strSQL);
                        if (retVal != null)
                        {
                            aliasDirSrvId = Convert.ToUInt32(retVal);
                        }
                        // An alias id of 0 means the user has no alias in this list, so nothing is
                        // deleted and no message is added.
                        if (aliasDirSrvId != 0)
                        {
                            // The false second argument matches the alias deletions in
                            // RemoveUserFromGroups; a non-zero result is turned into text by
                            // GetErrorDescription.
                            uint res = dsclient.DeleteItem(aliasDirSrvId, false);
                            if (res != 0)
                            {
                                _errMsg += "Unable to delete alias for user " + userName + ": " + dsclient.GetErrorDescription(res);
                                VxLogger.Instance.LogError("USMCCUserGroup RemoveUsersFromGroup: " + _errMsg);
                                _errMsg += "\n";
                            }
                        }


                    }
                }
                // As in AssignUsersToGroup, the result is true only when _errMsg holds no text
                // after trimming.
                success = (_errMsg.Trim().Length == 0);
            }
            catch (Exception excp)
            {
                _errMsg += excp.Message;
                _errMsg += "\n";
                VxLogger.Instance.LogError("USMCCUserGroup RemoveUsersFromGroup", excp);
                success = false;
            }
            finally
            {
                if (dsUser != null)
                {
                    dsUser.Clear();
                    dsUser.Dispose();
                    dsUser = null;
                }
                if (_DirSrvClient == null && dsclient != null)
                {
                    dsclient.Logout();
                }
                dsclient = null;
            }
            return success;
        }


        #endregion
    }
}
