using System;
using System.Data;
using System.Reflection;

using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;

namespace Torrira.USM.Business
{
    /// <summary>
    /// Summary description for USMGroup.
    /// </summary>
    public class USMGroup : USMBusinessBase
    {
        //*****A1_20090527 change begin: function needed after new Security model needed for BO/STW

		//*****************************************************************
		//GetGroupsAndUsers
		//*****************************************************************
		/// <summary>
		/// Returns all users in groups in a selected product
		/// </summary>
		/// <param name="_selectedProduct">
        /// products to be included <see cref="string"/>
        /// </param>
		/// <returns>
        /// Dataset with users in groups in selected product or null on error <see cref="DataSet"/>
        /// </returns>
		public static DataSet GetGroupsAndUsers(string _selectedProduct)
		{
			// Returns null both when no db client could be created and when any step fails.
			// Callers must check for null before use.
			DataSet ds		= null;		// return value
			VxDbClient dbClient	= null;
			try
			{
				dbClient			= DataAccess.CreateDbClient();
				if (dbClient != null)
				{
                    VxDbParameter prodUse = new VxDbParameter(VxDbType.Sql, "@ProductName", _selectedProduct);
                    ds = dbClient.ExecuteStoredProc("[USM_GetGroupsAndUsers]", new[] { prodUse });

					// Binds each group row to its member rows by GroupId, so callers can walk from
					// a group to its users. If the procedure returns fewer than two tables, or
					// either table lacks GroupId, this throws and the method returns null.
					ds.Relations.Add("Groups",ds.Tables[0].Columns["GroupId"], ds.Tables[1].Columns["GroupId"]);
				}
			}
			catch (Exception exc)
			{
				VxLogger.Instance.LogError($"Could not get all groups and users with product  {_selectedProduct}: {exc.Message}");
				if (ds != null)
				{
					ds.Clear();
					ds.Dispose();
					ds = null;
				}
			}
			finally
			{
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient = null;
				}
			}

			return ds;
		}

		//A1_20090527 change end

		//A1WEBC2-1081
		/// <summary>
		/// Check that given group is a system group or not
		/// </summary>
		/// <param name="groupId">Id of group to be checked</param>
		/// <returns>Returns true if group is a system group else false.</returns>
		public static bool IsSystemUserGroup(long groupId)
		{
			VxDbClient dbClient = null;
			DataSet dataSet = null;
			var result = false;
			string query = null;
			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
					// groupId is a long, so only digits and an optional minus sign can reach the
					// query text.
					query = $"SELECT SystemGroup FROM [USM_UserGroup] u WHERE u.[GroupId]={groupId}";
					dataSet = dbClient.ExecuteQuery(query);
					// A missing group or an empty result is logged and reported as false, the same
					// as a non-system group.
					if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
					{
						// Convert.ToBoolean throws on DBNull. The catch below then also returns
						// false.
						result = Convert.ToBoolean(dataSet.Tables[0].Rows[0]["SystemGroup"]);
					}
					else
					{
						VxLogger.Instance.LogError("IsSystemUser - Query :'" + query + "' return null or Empty DataSet");
					}
				}
				else
				{
					VxLogger.Instance.LogError($"IsSystemUser - null dbClient");
				}
			}
			catch (Exception ex)
			{
				VxLogger.Instance.LogError($"IsUserAdministrator exception: {ex.Message}");
				result = false;
			}
			finally
			{
				if (dataSet != null)
				{
					dataSet.Clear();
					dataSet.Dispose();
					dataSet = null;
				}
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient = null;
				}
			}
			// Every failure path gives false, so callers cannot tell "not a system group" apart
			// from "lookup failed".
			return result;
		}
		
		//*****************************************************************
		//GetGroup
		//*****************************************************************
		/// <summary>
		/// Gets a USM group defined by group id
		/// </summary>
		/// <param name="_groupId">
        /// group id to get group <see cref="ulong"/>
        /// </param>
		/// <returns>
        /// Dataset with user group or null <see cref="DataSet"/>
        /// </returns>
		public static DataSet GetGroup(ulong _groupId)
		{
			DataSet ds		= null;		// return value
			VxDbClient dbClient	= null;
			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
					// Returns the whole row set, which may hold zero rows for an unknown id. The
					// result is null only when the client is missing or the query throws.
					ds = dbClient.ExecuteQuery("SELECT * FROM [USM_UserGroup] WHERE [GroupId] = " + _groupId.ToString());
				}
			}
			catch (Exception exc)
			{
				VxLogger.Instance.LogError($"Could not get group id {_groupId}: {exc.Message}");
				if (ds != null)
				{
					ds.Clear();
					ds.Dispose();
					ds = null;
				}
			}
			finally
			{
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient			= null;
				}
			}

			return ds;
		}
		
		//*****************************************************************
		//GetGroupUsers
		//*****************************************************************
		/// <summary>
		/// Returns all users of a USM group
		/// </summary>
		/// <param name="_groupId">
        /// group id to get group users <see cref="ulong"/>
        /// </param>
		/// <returns>
        /// Dataset with users of a USM group <see cref="DataSet"/>
        /// </returns>
        public static DataSet GetGroupUsers(ulong _groupId)
		{
			DataSet ds		= null;		// return value
			VxDbClient dbClient	= null;
			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
					// An unchecked cast: ids above long.MaxValue become negative. For example,
					// 2^63 turns into -2^63.
					long id = (long)_groupId;
					VxDbParameter groupID	= new VxDbParameter(VxDbType.Sql, "@GroupId", id);
					ds = dbClient.ExecuteStoredProc("[USM_GetGroupUsers]", new[] { groupID });
				}
			}
			catch (Exception exc)
			{
				VxLogger.Instance.LogError($"Could not get users of group id {_groupId}: {exc.Message}");
				if (ds != null)
				{
					ds.Clear();
					ds.Dispose();
					ds = null;
				}
			}
			finally
			{
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient			= null;
				}
			}

			return ds;
		}

		//*****************************************************************
		//GetNotGroupUsers
		//*****************************************************************
		/// <summary>
		/// Returns all users who are not in the group in the given context
		/// </summary>
		/// <param name="_groupId">
        /// search reference group <see cref="ulong"/>
        /// </param>
		/// <param name="_contextId">
        /// context id to get the group users <see cref="ulong"/>
        /// </param>
		/// <returns>
        /// Dataset with users of a USM group <see cref="DataSet"/>
        /// </returns>
		public static DataSet GetNotGroupUsers(ulong _groupId, ulong _contextId)
		{
			DataSet ds		= null;		// return value
			VxDbClient dbClient	= null;
			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
					// Both ids go through the same unchecked ulong-to-long cast as in
					// GetGroupUsers.
					long id = (long)_groupId;
					long ctxId = (long)_contextId;
					VxDbParameter groupID	= new VxDbParameter(VxDbType.Sql, "@GroupId", id);
					VxDbParameter ctxtId = new VxDbParameter(VxDbType.Sql, "@ContextId", ctxId);
					ds = dbClient.ExecuteStoredProc("[USM_GetNotGroupUsers]", new[] { groupID, ctxtId });
				}
			}
			catch (Exception exc)
			{
				VxLogger.Instance.LogError($"Could not get users of group id {_groupId}: {exc.Message}");
				if (ds != null)
				{
					ds.Clear();
					ds.Dispose();
					ds = null;
				}
			}
			finally
			{
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient			= null;
				}
			}

			return ds;
		}

		//*****************************************************************
		//DeleteGroup
		//*****************************************************************
		/// <summary>
		/// Deletes a USM group
		/// </summary>
		/// <param name="_bUpdateDirectoryServer">
        /// This group is deleted in th DS too <see cref="bool"/>
        /// </param>
		/// <param name="_USMGroupId">
        /// USM group id to be deleted <see cref="ulong"/>
        /// </param>
		/// <param name="_errMsg">
        /// Returns info about eventual deletion error <see cref="string"/>
        /// </param>
		/// <returns>
        /// True if successful <see cref="bool"/>
        /// </returns>
		public static bool DeleteGroupOld(bool _bUpdateDirectoryServer, ulong _USMGroupId,out string _errMsg)
		{
			// Passes a null directory server client on to the bridge.
			return DeleteGroup(_bUpdateDirectoryServer, null,_USMGroupId,out _errMsg);
		}

 		public static bool DeleteGroup(bool _bUpdateDirectoryServer, DirectoryServer.DirectoryServerClient _client, ulong _USMGroupId,out string _errMsg)
		{
			bool bRes = true;
			VxDbClient dbClient	= null;
			string query		= null;
			DataSet dsUsers		= null;
			ulong[] delUsers	= null; // A1WEBC21290
			// The group is loaded before the try block, so a failure here reaches the caller as an
			// exception instead of a false return.
			DataSet dsGroup		= GetGroup(System.Convert.ToUInt32(_USMGroupId));
			DataTable dtGroup		= dsGroup.Tables[0];

			_errMsg = String.Empty;

			try
			{
				dbClient			= DataAccess.CreateDbClient();
				if (dbClient  != null)
				{
					// Only non-system users are collected. System users are left for the final row
					// delete.
					query = "SELECT DISTINCT u.[UserId] FROM [USM_User] AS u "
							+ "INNER JOIN [USM_xUserInGroup] AS x ON u.[UserId]=x.[UserId] "
							+ "INNER JOIN [USM_UserGroup] AS g ON x.[GroupId]=g.[GroupId] WHERE u.[SystemUser]=0 "
                            + "AND g.[GroupId]=" + _USMGroupId.ToString() ;
	
					dsUsers = dbClient.ExecuteQuery(query);
					// Users are removed through the bridge before the group row is deleted. If
					// that removal fails, the method returns false at once and the group row stays
					// in place.
					if (dsUsers.Tables[0].Rows.Count > 0)
					{
						delUsers = new ulong[dsUsers.Tables[0].Rows.Count];
						for (int i = 0; i < dsUsers.Tables[0].Rows.Count; i++)
						{
							delUsers[i] = System.Convert.ToUInt64(dsUsers.Tables[0].Rows[i]["UserId"]);
						}
						// On this early return, _errMsg holds the bridge's message. The finally
						// block still closes the client.
						if (!RemoveUsersFromGroupCC(_USMGroupId,delUsers, out _errMsg))		//A1WEBC21296
							return false;
					}

					// The directory server id is found through the tblPages entry whose
					// StaticValue holds this USM group id. If no such entry exists, bRes stays
					// true and only the database row is removed.
					if (_bUpdateDirectoryServer)
					{
						query = string.Format("SELECT [k_Id] FROM [tblPages] WHERE [Kind]=10009 "
												+ "AND [Name]='USMId' AND [StaticValue]='{0}'", _USMGroupId);
						object dsId = dbClient.RetrieveScalar(query);
						if (dsId != null)
						{
							uint idToDelete = System.Convert.ToUInt32(dsId);

							// On failure, this call sets bRes false and supplies _errMsg, and the
							// USM row is kept.
							bRes = new USMCC.Bridge.USMCCUserGroup(_client).DeleteGroup(idToDelete, ((Service.IConfiguration)Service.ConfigService.Instance).GetString("namingAddress"), dbClient, out _errMsg);
						}
					}

				  // The USM row is deleted only after any directory server delete has succeeded.
				  // This way a group never disappears from USM while it still exists in the
				  // directory.
				  if (bRes)
					{
						// The return value of this delete is not checked, so bRes can be true even
						// if no row was removed.
						dbClient.ExecuteNonQuery("DELETE [USM_UserGroup] WHERE [GroupId]=" + _USMGroupId.ToString());
					}
				}
			}
			catch(Exception exc)
			{
				_errMsg		= "Exception while deleting group: "+exc.Message;
				bRes		= false;
				VxLogger.Instance.LogError($"Could not delete group id {_USMGroupId}: {exc.Message}");
			}
			finally
			{
				if (dsUsers != null)
				{
					dsUsers.Clear();
					dsUsers.Dispose();
					dsUsers = null;
				}
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient	= null;
				}
			}

			return bRes;
		}

		//*****************************************************************
		//UpdateGroup
		//*****************************************************************
		/// <summary>
		/// Updates a USM group
		/// </summary>
		/// <param name="_bUpdateDirectoryServer">
        /// This group is updated in the DS too <see cref="bool"/>
        /// </param>
		/// <param name="_groupId">
        /// group id to be updated <see cref="ulong"/>
        /// </param>
		/// <param name="_groupName">
        /// new group name <see cref="string"/>
        /// </param>
		/// <param name="_contextId">
        /// id cotext that the group belogns to <see cref="ulong"/>
        /// </param>
		/// <param name="_prodId">
        /// id product that the group belogns to <see cref="ulong"/>
        /// </param>
		/// <param name="_errMsg">
        /// has error message <see cref="string"/>
        /// </param>
		/// <returns>
        /// true if successful <see cref="bool"/>
        /// </returns>
		public static bool UpdateGroupOld(bool _bUpdateDirectoryServer, ulong _groupId, string _groupName, ulong _contextId, ulong _prodId, out string _errMsg)
		{
			// Forwards with a null directory server client.
			return UpdateGroup(_bUpdateDirectoryServer, null,_groupId, _groupName, _contextId, _prodId, out _errMsg);
		}

		public static bool UpdateGroup(bool _bUpdateDirectoryServer, DirectoryServer.DirectoryServerClient _client, ulong _groupId, string _groupName, ulong _contextId, ulong _prodId, out string _errMsg)
		{
			bool res		= false;
			VxDbClient dbClient	= null;
			string query		= String.Empty;

			_errMsg = String.Empty;

			try
			{
				dbClient			= DataAccess.CreateDbClient();
				if (dbClient  != null)
				{
					// Only the name goes through SQLFormat. The ids are unsigned numbers and are
					// formatted as digits.
					query = string.Format("UPDATE [USM_UserGroup] SET [GroupName]='{0}',[ProdId]={1}, [ContextId]={2} WHERE [GroupId]={3}",
											SQLFormat(_groupName),_prodId,_contextId,_groupId);
					res = dbClient.ExecuteNonQuery(query);
					if (!res)
					{
						// The directory server is contacted only after the database update has
						// succeeded. If the update fails, the directory is left alone.
						_errMsg = string.Format("Could not update group {0}", _groupName);
					}
					else if (_bUpdateDirectoryServer)
					{
						// If this step fails, the database keeps the new name, product and
						// context. Nothing is rolled back here.
						res = new USMCC.Bridge.USMCCUserGroup(_client).ModifyGroup(
							_groupId, ((Service.IConfiguration)Service.ConfigService.Instance).GetString("namingAddress"), dbClient, out _errMsg);
					}
				}
			}
			catch(Exception exc)
			{
				res		= false;
				VxLogger.Instance.LogError($"Could not update group {_groupName}: {exc.Message}");
				_errMsg = exc.Message;
			}
			finally
			{
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient			= null;
				}
			}

			return res;
		}

		//*****************************************************************
		//AddGroup
		//*****************************************************************
		/// <summary>
		/// Add a new USM group
		/// </summary>
		/// <param name="_bUpdateDirectoryServer">
        /// This group is added in the DS too <see cref="bool"/>
        /// </param>
		/// <param name="_contextId">
        /// context id for the new group <see cref="ulong"/>
        /// </param>
		/// <param name="_prodId">
        /// product id for the new group <see cref="ulong"/>
        /// </param>
		/// <param name="_groupName">
        /// name of the new group <see cref="string"/>
        /// </param>
		/// <param name="_errMsg">
        /// Returns info about eventual add error <see cref="string"/>
        /// </param>
		/// <param name="_groupId">
        /// Returns the new usm group id if successful <see cref="ulong"/>
        /// </param>
		/// <returns>
        /// True if successful <see cref="bool"/>
        /// </returns>
		public static bool AddGroupOld(bool _bUpdateDirectoryServer, ulong _contextId,
			ulong _prodId, string _groupName, out string _errMsg, out ulong _groupId)
		{
			// Forwards with a null directory server client.
			return AddGroup(_bUpdateDirectoryServer, null,_contextId, _prodId, _groupName, out _errMsg, out _groupId);
		}

		public static bool AddGroup(bool _bUpdateDirectoryServer, DirectoryServer.DirectoryServerClient _client, ulong _contextId,
			ulong _prodId, string _groupName, out string _errMsg, out ulong _groupId)
		{
			bool res		= false;
			VxDbClient dbClient	= null;

			_errMsg = String.Empty;
			_groupId = 0;

			try
			{
				dbClient			= DataAccess.CreateDbClient();
				if (dbClient  != null)
				{
					// newId is passed only as the initial value of the output parameter. The real
					// id is read back from prms[4] after the call.
					long newId = 0;
					VxDbParameter[] prms = new VxDbParameter[5];
					prms[0]	= new VxDbParameter(VxDbType.Sql, "@CtxId", (long)_contextId);
					prms[1]	= new VxDbParameter(VxDbType.Sql, "@ProdId", (long)_prodId);
					prms[2]	= new VxDbParameter(VxDbType.Sql, "@GroupName", _groupName);
					// Groups created here are never system groups.
					prms[3]	= new VxDbParameter(VxDbType.Sql, "@SystemGroup", false);
					prms[4]	= new VxDbParameter(VxDbType.Sql, "@retId", newId);
					prms[4].Direction = System.Data.ParameterDirection.Output;

					dbClient.ExecuteNonQueryStoredProc("[USM_AddUserGroup2]", prms);

					// The output value is parsed from its string form. A DBNull or non-numeric
					// value fails TryParse, and res stays false with an empty _errMsg.
					if (long.TryParse(prms[4].Value.ToString(), out newId))
					{
						// An id of 0 is taken to mean the procedure created nothing.
						if (newId != 0)
						{
							res			= true;
							_groupId	= (ulong)newId;

							if (_bUpdateDirectoryServer)
							{
								res = new USMCC.Bridge.USMCCUserGroup(_client).AddGroup(_groupId,((Service.IConfiguration)Service.ConfigService.Instance).GetString("namingAddress"),dbClient,out _errMsg);

								// Compensates for a directory server failure by removing the new
								// USM row again. false is passed so that the delete does not call
								// the directory a second time. A failure during this cleanup is
								// ignored, and _errMsg keeps the add error.
								if (!res) // if error occures delete group from USM
								{
									string delErrMsg;
									DeleteGroup(false, _client,_groupId,out delErrMsg);
								}
							}
						}
					}
				}
			}
			catch(Exception exc)
			{
				// Appends to any message already set by the bridge call instead of replacing it.
				_errMsg = _errMsg + exc.Message + "\r\n";
				res		= false;
				VxLogger.Instance.LogError($"Could not add group {_groupName}: {exc.Message}");
			}
			finally
			{
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient			= null;
				}
			}

			return res;
		}

		//*****************************************************************
		//AddUsersToGroup
		//*****************************************************************
		/// <summary>
		/// This function updates all the user in a USM group with the specified users.
		/// If the passed user list does not contain the some user that has been in the group before
		/// that user will be deleted from the group.
		/// </summary>
		/// <param name="bUpdateDirSrv">
        /// This group is called withou DirectoryServerClient first in new CC <see cref="bool"/>
        /// </param>
		/// <param name="_groupId">
        /// usm group id to add action to <see cref="ulong"/>
        /// </param>
		/// <param name="_userIds">
        /// users ids to be added to the group <see cref="ulong[]"/>
        /// </param>
		/// <param name="_errMsg">
        /// error message on error <see cref="string"/>
        /// </param>
		/// <returns>
        /// True if successful <see cref="bool"/>
        /// </returns>
		public static bool AddUsersToGroup(bool bUpdateDirSrv,ulong _groupId, ulong[] _userIds, out string _errMsg)
		{
			// This overload always clears the existing members first, so the given list replaces
			// the current membership.
			return AddUsersToGroup(bUpdateDirSrv,_groupId, _userIds, true, out _errMsg);
		}
		/// <summary>
		/// This function updates users in the given group with the given users.
		/// </summary>
		/// <param name="bUpdateDirSrv">
        /// This group is called withou DirectoryServerClient first in new CC <see cref="bool"/>
        /// </param>
		/// <param name="_groupId">
        /// usm group id to add action to <see cref="ulong"/>
        /// </param>
		/// <param name="_userIds">
        /// users ids to be added to the group <see cref="ulong[]"/>
        /// </param>
		/// <param name="_emptyGroupUsersFirst">
        /// If the passed user list does not contain the some user that has been in the group before
        /// that user will be deleted from the group <see cref="bool"/>
        /// </param>
		/// <param name="_errMsg">
        /// error message on error <see cref="string"/>
        /// </param>
		/// <returns>
        /// True if successful <see cref="bool"/>
        /// </returns>
		public static bool AddUsersToGroup(bool bUpdateDirSrv,ulong _groupId, ulong[] _userIds, bool _emptyGroupUsersFirst, out string _errMsg)
		{
			bool res		= false;
			VxDbClient dbClient	= null;
			string query		= string.Empty;

			_errMsg = string.Empty;
			// Group id 0 is a no-op that reports success. No database client is created for it.
			if (_groupId == 0)
			{
				return true;
			}
			try
			{
				dbClient			= DataAccess.CreateDbClient();
				if (dbClient  != null)
				{
					// When clearing is requested, the delete and all inserts run as one batch
					// inside one transaction, so a failure leaves the old membership in place.
					if (_emptyGroupUsersFirst)	// Empty group users if specified
					{
						query = $"DELETE [USM_xUserInGroup] WHERE [GroupId]={_groupId};";
					}
					else
					{
						query		= string.Empty;
					}
					if (_userIds != null)
					{
						// Each user id adds one guarded insert. For group 5 and users {7, 9}, two
						// IF EXISTS ... INSERT statements follow the optional delete. Unknown user
						// ids and users already in the group are skipped silently and do not count
						// as errors. A null list with clearing enabled empties the group.
						for (int i = 0; i < _userIds.Length; i++)
						{  
							query += $"IF EXISTS (SELECT * FROM [USM_User] WHERE [UserId]={_userIds[i]})";
							query += $" AND NOT EXISTS (SELECT * FROM [USM_xUserInGroup] WHERE [UserId]={_userIds[i]} AND [GroupId]={_groupId})";	// A1WEBC21766
							query += $" INSERT INTO [USM_xUserInGroup] (GroupId,UserId) VALUES ({_groupId},{_userIds[i]});";
						}
					}
					// With clearing off and a null user list, the query stays empty. Nothing runs
					// and the method returns false with no message.
					if (query.Length > 0)
					{
						dbClient.BeginTransaction();
						try
						{
							res = dbClient.ExecuteNonQuery(query);
							if(res)
							{
								dbClient.CommitTransaction();
							}
							else
							{
								dbClient.RollBackTransaction();
								_errMsg = $"Could not update users of group id {_groupId}";
								VxLogger.Instance.LogError(_errMsg);				// A1WEBC21760
							}
						}
						catch(Exception exc)
						{
							// The transaction is rolled back before the exception is rethrown. The
							// outer catch then records the message, and the finally block closes
							// the client.
							dbClient.RollBackTransaction();
							throw  exc;
						}
						// The directory server is updated only after the database change has been
						// committed. A later directory failure does not undo the commit.
						if (!res) return false;

						if (bUpdateDirSrv)	// Call Common Components
						{
							Assembly ccAssembly=null;
							AppDomain domain	=	AppDomain.CurrentDomain;
							// res is reset here so that a bridge failure, a missing type or
							// method, or any exception during loading makes the method return
							// false, even though the database commit has already succeeded.
							res = false;
							try
							{
                                // The bridge is loaded from the application's private bin path at
                                // run time. No compile-time reference to it is needed.
                                ccAssembly = Assembly.LoadFrom(domain.RelativeSearchPath + "\\Torrira.USMCC.Bridge.dll");
								if(ccAssembly!=null)
								{
									MethodInfo mi=null;
									Type[] types =ccAssembly.GetExportedTypes();
									for(int i=0;i<types.Length;i++)
									{
										// Type names are compared without regard to case.
										if(string.Compare("Torrira.USMCC.Bridge.USMCCUser",types[i].FullName,true)==0)
										{
											// GetMethod throws if AddUsers has overloads. That
											// exception is swallowed by the empty catch below,
											// leaving res false.
											mi = types[i].GetMethod("AddUsers");
											break;
										}
									}
									if(mi!=null)
									{
										object objectToInvoke = ccAssembly.CreateInstance(mi.DeclaringType.FullName);
										
										object[] args = new object[5];
										args[0] = _userIds;
										args[1] = _groupId;
										args[2] = ((Service.IConfiguration)Service.ConfigService.Instance).GetString("namingAddress");
										args[3] = dbClient;
										// _errMsg is passed in the slot for the out parameter.
										// Reflection writes the value the callee sets back into
										// args, which is why args[4] is read afterwards instead of
										// _errMsg.
										args[4] = _errMsg;

										try
										{
											res = Convert.ToBoolean(mi.Invoke(objectToInvoke,args));
											if (!res)
											{
												_errMsg = "USM to DirSrv: "+args[4]?.ToString();
											}
										}
										catch(Exception exc)
										{
											res = false;
											_errMsg = _errMsg + exc.Message;
											_errMsg = _errMsg + "\n";
											VxLogger.Instance.LogError($"USM to DirSrv - AddUsers invoke exception: {exc.ToString()}");				// A1WEBC21760
										}
									}
								}
								else 
								{
									res = false;
									VxLogger.Instance.LogError("Could not load Torrira.USMCC.Bridge.dll.");			// A1WEBC21760
								}
							}
							catch
							{
							}
						}
					}
				}
			}
			catch(Exception exc)
			{
				res = false;
				_errMsg = _errMsg + exc.Message;
				_errMsg = _errMsg + "\n";
				VxLogger.Instance.LogError($"Could not update users of group id {_groupId}: {exc.ToString()}");				// A1WEBC21760
			}
			finally
			{
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient			= null;
				}
			}

			return res;
		}

		//*****************************************************************
		//GetAllGroups
		//*****************************************************************
		/// <summary>
		/// Returns all user groups in a given product and context
		/// </summary>
		/// <param name="_contextId">
        /// context id all groups are related to <see cref="ulong"/>
        /// </param>
		/// <param name="_productId">
        /// product id all groups are related to <see cref="ulong"/>
        /// </param>
		/// <returns>
        /// Dataset with user groups or null <see cref="DataSet"/>
        /// </returns>
		public static DataSet GetAllGroups(ulong _contextId, ulong _productId)
		{
			// Returns null only when the client is missing or the procedure throws.
			DataSet ds					= null;		// return value
			VxDbClient dbClient			= null;

			try
			{
				dbClient			= DataAccess.CreateDbClient();
				if (dbClient  != null)
				{
					VxDbParameter[] prms = new VxDbParameter[2];
					prms[0]	= new VxDbParameter(VxDbType.Sql, "@ContextId", (long)_contextId);
					prms[1]	= new VxDbParameter(VxDbType.Sql, "@ProductId", (long)_productId);
					ds = dbClient.ExecuteStoredProc("[USM_GetGroupsOfProduct2]", prms);
				}
			}
			catch (Exception exc)
			{
				VxLogger.Instance.LogError($"Could not get all groups with product Id {_productId}: {exc.Message}");
				if (ds != null)
				{
					ds.Clear();
					ds.Dispose();
					ds = null;
				}
			}
			finally
			{
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient = null;
				}
			}
			return ds;
		}

		//*****************************************************************
		//GetGroupRoles
		//*****************************************************************
		/// <summary>
		/// Returns all roles of a user group
		/// </summary>
		/// <param name="_groupId">
        /// group id to get all group roles <see cref="ulong"/>
        /// </param>
		/// <returns>
        /// Dataset with roles of a group id <see cref="DataSet"/>
        /// </returns>
		public static DataSet GetGroupRoles(ulong _groupId)
		{
			DataSet ds		= null;		// return value
			VxDbClient dbClient	= null;
			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
					// Uses the same unchecked ulong-to-long cast as in GetGroupUsers.
					long id = (long)_groupId;
					VxDbParameter groupID	= new VxDbParameter(VxDbType.Sql, "@GroupId", id);
					ds = dbClient.ExecuteStoredProc("[USM_getGroupIdRoles]", new[] { groupID });
				}
			}
			catch (Exception exc)
			{
				VxLogger.Instance.LogError($"Could not get roles of group id {_groupId}: {exc.Message}");
				if (ds != null)
				{
					ds.Clear();
					ds.Dispose();
					ds = null;
				}
			}
			finally
			{
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient			= null;
				}
			}

			return ds;
		}

		//*****************************************************************
		//GetNotGroupRoles
		//*****************************************************************
		/// <summary>
		/// Returns all roles not in a user group
		/// </summary>
		/// <param name="_groupId">
        /// group role to find roles not related <see cref="ulong"/>
        /// </param>
		/// <param name="_prodId">
        /// product id to find roles that don't belong to it <see cref="ulong"/>
        /// </param>
		/// <returns>
        /// Dataset with roles of that are not related to group id <see cref="DataSet"/>
        /// </returns>
		public static DataSet GetNotGroupRoles(ulong _prodId, ulong _groupId)
		{
			DataSet ds		= null;		// return value
			VxDbClient dbClient	= null;
			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
					long id = (long)_groupId;
					long prId = (long)_prodId;
					VxDbParameter groupID	= new VxDbParameter(VxDbType.Sql, "@GroupId", id);
					VxDbParameter prodID = new VxDbParameter(VxDbType.Sql, "@ProdId", prId);
					// The product parameter is passed first, the reverse of this method's argument
					// order. Both parameters are named, so the binding relies on those names.
					ds = dbClient.ExecuteStoredProc("[USM_GetNotGroupIdRoles]", new[] { prodID, groupID });
				}
			}
			catch (Exception exc)
			{
				VxLogger.Instance.LogError($"Could not get roles of group id {_groupId}: {exc.Message}");
				if (ds != null)
				{
					ds.Clear();
					ds.Dispose();
					ds = null;
				}
			}
			finally
			{
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient = null;
				}
			}
			return ds;
		}

		//*****************************************************************
		//AddRolesToGroup
		//*****************************************************************
		/// <summary>
		/// Adds or updates USM group with defined roles
		/// </summary>		
		/// <param name="_groupId">
        /// Group id to add roles <see cref="ulong"/>
        /// </param>
		/// <param name="_roleIds">
        /// roles ids to be added to group id <see cref="ulong[]"/>
        /// </param>
		/// <param name="_bUpdateDirectoryServer">
        /// This group is called withou DirectoryServerClient first in new CC <see cref="bool"/>
        /// </param>
		/// <param name="_errMsg">
        /// error message on error <see cref="string"/>
        /// </param>
		/// <returns>
        /// True if successful <see cref="bool"/>
        /// </returns>
		public static bool AddRolesToGroupOld(ulong _groupId, ulong[] _roleIds, bool _bUpdateDirectoryServer, out string _errMsg)
		{
			// Forwards with a null directory server client.
			return AddRolesToGroup(_groupId,_roleIds, _bUpdateDirectoryServer, null,out _errMsg);
		}

 		public static bool AddRolesToGroup(ulong _groupId, ulong[] _roleIds, bool _bUpdateDirectoryServer, DirectoryServer.DirectoryServerClient _client, out string _errMsg)
		{
			bool res		= false;
			VxDbClient dbClient	= null;
			string query		= string.Empty;
			ulong[] groupIds	= new ulong[1];

			_errMsg = string.Empty;
			// Group id 0 is a no-op that reports success.
			if (_groupId == 0)
			{
				return true;
			}
			try
			{
				dbClient			= DataAccess.CreateDbClient();
				if (dbClient  != null)
				{
					//       | ----- first delete all roles from assigned group -----|
					query = $"DELETE [USM_xGroupInRole] WHERE GroupId={_groupId};";
					// All existing roles are always removed first, so the given list fully
					// replaces the group's roles. A null or empty list leaves the group with no
					// roles. Role ids not found in USM_Role are skipped. For example, roles {3,
					// 99} where 99 does not exist leave only role 3.
					if (_roleIds != null)
					{
						for (int i = 0; i < _roleIds.Length; i++)
						{
							query += $"IF ((SELECT COUNT (*) FROM [USM_Role] WHERE [RoleId]={_roleIds[i]}) != 0) BEGIN";  
							query += $" INSERT INTO [USM_xGroupInRole] (RoleId,GroupId) VALUES ({_roleIds[i]},{_groupId}) END;";
						}
					}

					// Unlike AddUsersToGroup, this batch runs without an explicit transaction.
					res = dbClient.ExecuteNonQuery(query);
					
					if (!res)
					{
						_errMsg = $"Could not update roles of group id {_groupId}";
						
					}
					else if (_bUpdateDirectoryServer)
					{
						// The bridge takes an array of groups, so the single id is wrapped in a
						// one-element array.
						groupIds[0] = _groupId;
						res = new USMCC.Bridge.USMCCUserGroup(_client).RefreshGroupRoles(groupIds, ((Service.IConfiguration)Service.ConfigService.Instance).GetString("namingAddress"), dbClient, out _errMsg);
					}
				}
			}
			catch(Exception exc)
			{
				// An exception leaves _errMsg empty and is only logged.
				res = false;
				VxLogger.Instance.LogError($"Could not update users of group id {_groupId}: {exc.Message}");				// A1WEBC21760
			}
			finally
			{
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient			= null;
				}
			}

			return res;
		}

		
		//*****************************************************************
		//AssignUsersToGroupCC
		//*****************************************************************
		/// <summary>
		/// This function assigns users in USM to be members of a group in the Dir. server, group must exist in Dir. server
		/// </summary>
		/// <param name="_USMGroupId">
        /// USM group id to add users to <see cref="ulong"/>
        /// </param>
		/// <param name="_USMUserIds">
        /// users ids toe be added to USM group id <see cref="ulong[]"/>
        /// </param>
		/// <param name="_errMsg">
        /// error message to show on error <see cref="string"/>
        /// </param>
		/// <returns>
        /// true if successful <see cref="bool"/>
        /// </returns>
		public static bool AssignUsersToGroupCC(ulong _USMGroupId, ulong[] _USMUserIds, out string _errMsg)
		{
			bool res		= false;
			VxDbClient dbClient	= null;
			DataSet ds			= null;
			string ctxName		= null;

			_errMsg = string.Empty;

			// Group id 0 is a no-op that reports success.
			if (_USMGroupId == 0)
			{
				return true;
			}
			try
			{
				dbClient			= DataAccess.CreateDbClient();
				// A null user list skips all work and returns false with an empty message.
				if (dbClient  != null && _USMUserIds!=null)
				{
					Assembly ccAssembly=null;
					AppDomain domain	=	AppDomain.CurrentDomain;

					ds = dbClient.ExecuteQuery("SELECT c.[ContextName] FROM [USM_Context] AS c "
												+ "INNER JOIN [USM_UserGroup] AS g ON g.[ContextId]=c.[ContextId] WHERE g.[GroupId]=" + _USMGroupId.ToString());
					// The group's context name is required by the bridge. A group with no matching
					// context row throws here, and the catch turns that into a false return.
					ctxName = ds.Tables[0].Rows[0]["ContextName"].ToString();

					ccAssembly = Assembly.LoadFrom(domain.RelativeSearchPath + "\\Torrira.USMCC.Bridge.dll");
					if(ccAssembly!=null)
					{
						MethodInfo mi=null;
						Type[] types =ccAssembly.GetExportedTypes();
						for(int i=0;i<types.Length;i++)
						{
							if(string.Compare("Torrira.USMCC.Bridge.USMCCUserGroup",types[i].FullName,true)==0)
							{
								// GetMethod throws if the method has overloads. Here there is no
								// inner catch, so the outer handler reports it.
								mi = types[i].GetMethod("AssignUsersToGroup");
								break;
							}
						}
						// If the type or method is not found, res stays false and _errMsg stays
						// empty.
						if(mi!=null)
						{
							object objectToInvoke = ccAssembly.CreateInstance(mi.DeclaringType.FullName);

							object[] args = new object[6];
							args[0] = _USMUserIds;
							args[1] = _USMGroupId;
							args[2] = ctxName;
							args[3] = ((Service.IConfiguration)Service.ConfigService.Instance).GetString("namingAddress");
							args[4] = dbClient;
							// This is the out-parameter slot. The callee's value comes back in
							// args[5].
							args[5] = _errMsg;

							res = System.Convert.ToBoolean(mi.Invoke(objectToInvoke,args));
							if (!res)
							{
								_errMsg = "USM to DirSrv: "+args[5]?.ToString();
							}
						}
					}
				}
			}
			catch(Exception exc)
			{
				res = false;
				_errMsg = _errMsg + exc.Message;
				_errMsg = _errMsg + "\n";
				VxLogger.Instance.LogError($"Could not assign users to group {_USMGroupId}: {exc.ToString()}");
			}
			finally
			{
				if (ds != null)
				{
					ds.Clear();
					ds.Dispose();
					ds = null;
				}
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient			= null;
				}
			}

			return res;
		}

		//*****************************************************************
		//RemoveUsersFromGroupCC
		//*****************************************************************
		public static bool RemoveUsersFromGroupCC(ulong _USMGroupId, ulong[] _USMUserIds, out string _errMsg)
		{
			bool res		= false;
			VxDbClient dbClient	= null;
			DataSet ds			= null;
			string ctxName		= null;

			_errMsg = string.Empty;

			// Group id 0 is a no-op that reports success. DeleteGroup relies on this method to
			// detach users before it removes the group.
			if (_USMGroupId == 0)
			{
				return true;
			}
			try
			{
				dbClient			= DataAccess.CreateDbClient();
				// A null user list returns false with an empty message.
				if (dbClient  != null && _USMUserIds!=null)
				{
					ds = dbClient.ExecuteQuery("SELECT c.[ContextName] FROM [USM_Context] AS c "
												+ "INNER JOIN [USM_UserGroup] AS g ON g.[ContextId]=c.[ContextId] WHERE g.[GroupId]=" + _USMGroupId.ToString());
					// A group with no matching context row throws here, and the catch turns that
					// into a false return.
					ctxName = ds.Tables[0].Rows[0]["ContextName"].ToString();
					
					Assembly ccAssembly = null;
					ccAssembly = Assembly.LoadFrom(AppDomain.CurrentDomain.RelativeSearchPath + "\\Torrira.USMCC.Bridge.dll");
					if(ccAssembly!=null)
					{
						MethodInfo mi=null;
						Type[] types =ccAssembly.GetExportedTypes();
						for(int i=0;i<types.Length;i++)
						{
							if(string.Compare("Torrira.USMCC.Bridge.USMCCUserGroup",types[i].FullName,true)==0)
							{
								mi = types[i].GetMethod("RemoveUsersFromGroup");
								break;
							}
						}
						if(mi!=null)
						{
							object objectToInvoke = ccAssembly.CreateInstance(mi.DeclaringType.FullName);

							object[] args = new object[6];
							args[0] = _USMUserIds;
							args[1] = _USMGroupId;
							args[2] = ctxName;
							args[3] = ((Service.IConfiguration)Service.ConfigService.Instance).GetString("namingAddress");
							args[4] = dbClient;
							// This is the out-parameter slot. The callee's value comes back in
							// args[5] and is read after the call.
							args[5] = _errMsg;

							res = System.Convert.ToBoolean(mi.Invoke(objectToInvoke,args));
							if (!res)
							{
								_errMsg = "USM to DirSrv: "+args[5]?.ToString();
							}
						}
					}
				}
			}
			catch(Exception exc)
			{
				res = false;
				_errMsg = _errMsg + exc.Message;
				_errMsg = _errMsg + "\n";
				VxLogger.Instance.LogError($"Could not remove users from group {_USMGroupId}: {exc.ToString()}");
			}
			finally
			{
				if (ds != null)
				{
					ds.Clear();
					ds.Dispose();
					ds = null;
				}
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient			= null;
				}
			}

			return res;
		}		
    }
}
