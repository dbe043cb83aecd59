/*
 * Client for a SQL security database built from USM_ tables and stored procedures. Most public
 * methods open their own VxDbClient from the stored connection string, run one stored procedure or
 * query, turn the output parameter or rows into a bool, string array or DataSet, and dispose the
 * client in a finally block. Database failures are logged through VxLogger and returned as false
 * or null, while the DES helpers rethrow to their callers. Stored passwords are DES-encrypted and
 * Base64-encoded; DESEncrypt and DESDecrypt are inverses shared by login, password change,
 * connection string setup and password lookup. A connection string must be set before any database
 * call, and Dispose only blanks it.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using System.Data;
using Torrira;
using Torrira.Common;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;

namespace Torrira.UnifiedSecurity.Client
{
	/// <summary>
	/// Summary description for RoleSecurity.
	/// </summary>
	public class RoleSecurity : IDisposable
	{
		/// <summary>
		/// Language handed back by GetUser and AddPendingUser when no user row supplies one.
		/// </summary>
		private const string defaultLanguage = "EN";
		/// <summary>
		/// Fixed context id, exposed unsigned through SytemContextId; the constant is non-negative,
		/// so the implicit conversion to UInt32 compiles.
		/// </summary>
		private const int systemContextId = 2;
		/// <summary>
		/// Read by every database method when it creates its VxDbClient; no client or DataSet is
		/// kept between calls.
		/// </summary>
		protected string connectionString;

		public UInt32 SytemContextId
		{
			get	{ return systemContextId; }
		}

		#region IDisposable Members

		/// <summary>
		/// Only blanks the connection string, because the class holds no open resources. Any
		/// database call after this builds a client from an empty string.
		/// </summary>
		public void Dispose()
		{
			connectionString = string.Empty;
		}

		#endregion

		#region Properties

		public string ConnectionString
		{
			get	{ return this.connectionString; }
			// string.Copy throws ArgumentNullException on null, so a null value cannot be assigned
			// here or through the one-argument constructor.
			set	{ this.connectionString = string.Copy(value); }
		}

		#endregion

		#region Constructor

		public RoleSecurity()
		{
			this.connectionString = string.Empty;
		}

		/// <summary>
		/// Goes through the property setter, so a null argument throws here instead of failing
		/// later at the first query.
		/// </summary>
		public RoleSecurity(string _connectionString)
		{
			this.ConnectionString = _connectionString;
		}

        #endregion Constructor

        #region 
        #region Internal Functions
        /// <summary>
        /// Lets a caller pass the connection string in the same DES/Base64 form that DESEncrypt
        /// produces.
        /// </summary>
        public void SetConnectionString(string _cnxString, bool _bEncrypted)
		{
			if(_bEncrypted)
			{
				// The out argument is the field itself. DESDecrypt sets it to empty before
				// decoding, so if decryption throws, the field is left empty and the exception
				// reaches the caller.
				RoleSecurity.DESDecrypt(string.Copy(_cnxString), out this.connectionString);
			}
			else
			{
				this.connectionString = string.Copy(_cnxString);
			}
		}

		/// <summary>
		/// Reads one USM_Context row by numeric id. It returns null if the query fails, so callers
		/// that index Tables[0] on the result will throw in that case.
		/// </summary>
		DataSet GetContext(ulong _Id)
		{
			DataSet dsTemp = null;
			VxDbClient dbClient = null;
			
			try
			{	
				dbClient = new VxDbClient(VxDbType.Sql, this.connectionString);
				if(dbClient != null)
				{
					// The id is a ulong formatted as digits, so only a number can reach the SQL
					// text.
					dsTemp = dbClient.ExecuteQuery("SELECT * FROM [USM_Context] WHERE [ContextId]=" + _Id.ToString());
				}
			}
			catch(Exception ex)
			{
				if(dsTemp != null)
				{
					dsTemp.Clear();
					dsTemp.Dispose();
					dsTemp = null;
				}	
                VxLogger.Instance.LogError("Could not get context: " + ex.Message);
            }
			finally
			{
				// Closes and disposes the client on both paths. The DataSet is separate from the
				// client and stays usable by the caller.
				if (dbClient != null){
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient = null;
				}
			}
		
			return dsTemp;
		}

		#endregion
        #endregion

        #region Main Action/Permission part for plugins...

        /// <summary>
        /// Looks up the user by name within a context and checks the password. The outputs start as
        /// 0, the default language and unknown, and keep those values unless exactly one user row
        /// comes back.
        /// </summary>
        public bool GetUser(string _userName, string _userPassword, ulong _contextId,
			out ulong _userId, out string _userLanguage, out bool _bKnownUser)
		{
			bool rVal = false;
			
			DataSet ds = null;
			VxDbClient dbClient = null;
			string encryptedPassword = string.Empty;

			_userId = 0;
			_userLanguage = RoleSecurity.defaultLanguage;
			_bKnownUser = false;

			try
			{
				dbClient = new VxDbClient(VxDbType.Sql, this.connectionString);
				ds = dbClient.ExecuteStoredProc("[USM_GetUserByName2]", 
					new VxDbParameter[]	{
						new VxDbParameter(VxDbType.Sql, "@ContextId", (Int64)_contextId),
						new VxDbParameter(VxDbType.Sql, "@UserName", _userName)});

				// Zero rows and duplicate rows are both treated as an unknown user; only a single
				// match goes on to the password check.
				if(ds.Tables[0].Rows.Count == 1)
				{
					// Set before the password is checked, so the caller can tell a known user with
					// a wrong password (false, known) from an unknown one (false, unknown).
					_bKnownUser = true;
					_userId = Convert.ToUInt64(ds.Tables[0].Rows[0]["UserId"]);
					_userLanguage = ds.Tables[0].Rows[0]["UserLanguage"].ToString().Trim();

					encryptedPassword = ds.Tables[0].Rows[0]["Password"].ToString();
					string decryptedInputUserPassword = string.Empty;

					// A DBNull Trusted column counts as false, which sends the user down the
					// stored-password branch.
					bool isTrusted = Convert.ToBoolean(ds.Tables[0].Rows[0]["Trusted"].Equals(DBNull.Value) ? false : ds.Tables[0].Rows[0]["Trusted"]);
					if (isTrusted)
					{
						LdapAuthentication auth = new LdapAuthentication();
						// Uses the domain from the user row when it is non-empty; otherwise it
						// falls back to the Domain column of the context row loaded by GetContext.
						// If that lookup returns null, the indexing throws and the outer catch
						// returns false.
						auth.Domain = string.IsNullOrEmpty(Convert.ToString(ds.Tables[0].Rows[0]["domain"])) ?
										 GetContext(_contextId).Tables[0].Rows[0]["Domain"].ToString() :
										 Convert.ToString(ds.Tables[0].Rows[0]["domain"]);
						// Only result 0 grants access. 21 is logged as bad credentials, and any
						// other code is logged with its number and denies access.
						int result = auth.AuthenticateUserToDomain(_userName, _userPassword);

						switch (result)
						{
							case 21:
								VxLogger.Instance.LogMessage("User: " + _userName + " FAIL to authenticate through LDAP, for Domain: " + auth.Domain + "; Bad username/password!");
								break;
							case 0:
                                VxLogger.Instance.LogMessage("User: " + _userName + " authenticate through LDAP, for Domain: " + auth.Domain);
                                rVal = true;
								break;
							default:
                                VxLogger.Instance.LogMessage("User: " + _userName + " FAIL to authenticate through LDAP, for Domain: " + auth.Domain + " internal error: " + result.ToString());
                                break;
						}
					}
					else
					{
						// Holds the stored password after decryption, not the caller's input. It
						// is then compared with the plain text the caller supplied.
						RoleSecurity.DESDecrypt(encryptedPassword, out decryptedInputUserPassword);
						// Case-sensitive comparison, so "Secret" and "secret" do not match.
						rVal = (string.Compare(decryptedInputUserPassword, _userPassword, false) == 0);
					}
				}
				else
				{
					VxLogger.Instance.LogMessage(string.Format("Could not authenticate user {0}", _userName));
				}
			}
			catch(Exception ex)
			{
				// Any failure, including a malformed stored password that DESDecrypt rejects, ends
				// here as false. UserId and the known flag may already have been filled in.
				VxLogger.Instance.LogError(string.Format("Could not authenticate user {0}", _userName), ex);
				rVal = false;
			}
			finally
			{
				// The DataSet and the client are both released here whether the login succeeded or
				// not.
				if(ds != null)
				{
					ds.Clear();
					ds.Dispose();
					ds = null;
				}
				if(dbClient != null)
				{
					dbClient.Dispose();
					dbClient = null;
				}
			}
			return rVal;
		}

		/// <summary>
		/// Permission is defined like XX-ZZZZZ
		/// XX      define the product code (data, report, security, suvery, setup, pba)
		/// ZZZZZ   define the action
		/// This function check if user has right to to this action on the defined object and its parents
		/// </summary>
		/// <returns></returns>
		public bool HasUserRightOnObject(string _productName, string _userName, string _permissionCode,
			string _objectType, string _upperHierarchy)
		{
			// Access is denied by default and on any exception; only a positive output value
			// grants it.
			bool rVal = false;
			int retVal = 0;
			VxDbClient dbClient = null;

			try
			{
				dbClient = new VxDbClient(VxDbType.Sql, this.connectionString);
				// Output parameter seeded with 0; the stored procedure writes a count or flag into
				// it.
				VxDbParameter Arg_RetVal = new VxDbParameter(VxDbType.Sql, "@retValue", retVal);
				// The same Arg_RetVal object is placed in the array, so setting its Direction
				// afterwards still takes effect. It only has to happen before the procedure runs.
				VxDbParameter[] arguments = 
					new VxDbParameter[]{
						new VxDbParameter(VxDbType.Sql, "@ProductName", _productName),
						new VxDbParameter(VxDbType.Sql, "@Hierarchy", _upperHierarchy),
						new VxDbParameter(VxDbType.Sql, "@UserName", _userName),
						new VxDbParameter(VxDbType.Sql, "@ActionCode", _permissionCode),
						new VxDbParameter(VxDbType.Sql, "@ActionObjectTypeName", _objectType),
						new VxDbParameter(VxDbType.Sql, "@separator", ","),
						Arg_RetVal
					};
				Arg_RetVal.Direction = System.Data.ParameterDirection.Output;
				dbClient.ExecuteNonQueryStoredProc("[USM_HasUserRightOnObject]",arguments);

				// A DBNull output would make Convert.ToInt32 throw, and the catch then turns that
				// into false.
				retVal = Convert.ToInt32(Arg_RetVal.Value);
				rVal = retVal > 0;
			}
			catch(Exception ex)
			{
                VxLogger.Instance.LogError("HasUserRightOnObject", ex);
                rVal = false;
			}
			finally
			{
				if(dbClient != null)
				{
					dbClient.Dispose();
					dbClient = null;
				}
				
			}
			return rVal;
		}

        /// <summary>
        /// Permission is defined like XX-ZZZZZ
        /// XX      define the product code (data, report, security, suvery, setup, pba)
        /// ZZZZZ   define the action
        /// This function check if user has right to to this action on the defined object and its parents
        /// </summary>
        /// <returns></returns>
        public bool HasUserRightOnObject(string _contextName, string _productName, string _userName, string _permissionCode,
            string _objectType, string _upperHierarchy)
        {
            // Same check as the five-argument overload, with a context name added, and it calls
            // the _MaxPriv variant of the procedure.
            bool rVal = false;
            int retVal = 0;
            VxDbClient dbClient = null;

            try
            {
                dbClient = new VxDbClient(VxDbType.Sql, this.connectionString);
                VxDbParameter Arg_RetVal = new VxDbParameter(VxDbType.Sql, "@retValue", retVal);
                VxDbParameter[] arguments =
                    new VxDbParameter[]{
                        new VxDbParameter(VxDbType.Sql, "@ContextName", _contextName),
                        new VxDbParameter(VxDbType.Sql, "@ProductName", _productName),
                        new VxDbParameter(VxDbType.Sql, "@Hierarchy", _upperHierarchy),
                        new VxDbParameter(VxDbType.Sql, "@UserName", _userName),
                        new VxDbParameter(VxDbType.Sql, "@ActionCode", _permissionCode),
                        new VxDbParameter(VxDbType.Sql, "@ActionObjectTypeName", _objectType),
                        new VxDbParameter(VxDbType.Sql, "@separator", ","),
                        Arg_RetVal
                    };
                Arg_RetVal.Direction = System.Data.ParameterDirection.Output;
                // The procedure name differs from the other overload; the parameters are the same
                // plus @ContextName.
                dbClient.ExecuteNonQueryStoredProc("[USM_HasUserRightOnObject_MaxPriv]", arguments);

                retVal = Convert.ToInt32(Arg_RetVal.Value);
                rVal = retVal > 0;
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("HasUserRightOnObject", ex);
                rVal = false;
            }
            finally
            {
                if (dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }

            }
            return rVal;
        }


		/// <summary>
		/// Returns the list of object of the type targetType, which match userName/permission/hierarchy args.
		/// </summary>
		/// <param name="_productName"></param>
		/// <param name="_userName"></param>
		/// <param name="_permissionCode"></param>
		/// <param name="_objectType">Target object type</param>
		/// <param name="_upperHierarchy">Hierarchy above. If null no need to call.</param>
		/// <returns></returns>
		public DataSet GetObjectsForPermission(string _productName, string _userName,
			string _permissionCode, string _objectType, string _upperHierarchy)
		{
			// Returns the procedure's DataSet as is, or null on failure. The caller owns and
			// disposes it.
			DataSet ds = null;
			VxDbClient dbClient = null;

			try
			{
				dbClient = new VxDbClient(VxDbType.Sql,	this.connectionString);
				VxDbParameter [] arguments = 
					new VxDbParameter[]{
						new VxDbParameter(VxDbType.Sql, "@ProductName", _productName),
						new VxDbParameter(VxDbType.Sql, "@Hierarchy", _upperHierarchy),
						new VxDbParameter(VxDbType.Sql, "@separator", ","),
						new VxDbParameter(VxDbType.Sql, "@UserName", _userName),
						new VxDbParameter(VxDbType.Sql, "@ActionCode", _permissionCode),
						new VxDbParameter(VxDbType.Sql, "@TargetObjectTypeName", _objectType)
						};

				// If ExecuteStoredProc throws, ds is still null, so the cleanup in the catch only
				// matters if a value was assigned first.
				ds = dbClient.ExecuteStoredProc("[USM_GetObjectsForPermission]", arguments);
			}
			catch(Exception ex)
			{
				VxLogger.Instance.LogError("GetObjectsForPermission", ex);
				if(ds != null)
				{
					ds.Clear();
					ds.Dispose();
					ds = null;
				}
			}
			finally
			{
				if(dbClient != null)
				{
					dbClient.Dispose();
					dbClient = null;
				}
			}
			return ds;
		}

		/// <summary>
		/// Returns the list of permissions for a given object.
		/// </summary>
		/// <param name="_productName">In order to avoid alias...</param>
		/// <param name="_userName"></param>
		/// <param name="_objectType"></param>
		/// <param name="_upperHierarchy"></param>
		/// <returns>the list of permissions for a given object, null in case of failure</returns>
		public string[] GetPermissionsForObject(string _productName, string _userName,
			string _objectType, string _upperHierarchy)
		{
			// Flattens the ActionCode column of the first result table into a trimmed string
			// array. An empty table gives an empty array, and a failure gives null.
			DataSet ds = null;
			string[] rVal = null;
			VxDbClient dbClient = null;

			try
			{
				dbClient = new VxDbClient(VxDbType.Sql,	this.connectionString);
				VxDbParameter [] arguments = 
					new VxDbParameter[]{
						new VxDbParameter(VxDbType.Sql, "@ProductName", _productName),
						new VxDbParameter(VxDbType.Sql, "@Hierarchy", _upperHierarchy),
						new VxDbParameter(VxDbType.Sql, "@separator", ","),
						new VxDbParameter(VxDbType.Sql, "@UserName", _userName),
						new VxDbParameter(VxDbType.Sql, "@TargetObjectTypeName", _objectType)
					};

				ds = dbClient.ExecuteStoredProc("[USM_GetPermissionsForObject]", arguments);
				// The array is sized from the row count, so each row fills exactly one slot in
				// order.
				rVal = new string[ds.Tables[0].Rows.Count];
				int i = 0;
				foreach(DataRow row in ds.Tables[0].Rows)
				{
					// Trim removes padding, for example from fixed-width char columns, so "DA-READ
					// " becomes "DA-READ".
					rVal[i++] = row["ActionCode"].ToString().Trim();	
				}
			}
			catch(Exception ex)
			{
				VxLogger.Instance.LogError("GetPermissionsForObject", ex);
				if(ds != null)
				{
					ds.Clear();
					ds.Dispose();
					ds = null;
				}
				rVal = null;
			}
			finally
			{
				if(dbClient != null)
				{
					dbClient.Dispose();
					dbClient = null;
				}

			}
			return rVal;
		}

		/// <summary>
		/// Creates a pending user and reports its new id. _userLanguage is never read from the
		/// database and always returns the default language.
		/// </summary>
		public bool AddPendingUser(string _productName, string _userName, string _userPassword,
			out long _userId, out string _userLanguage)
		{
			bool rVal = false;
			long retVal = 0;
			VxDbClient dbClient = null;

			_userId = 0;
			_userLanguage = RoleSecurity.defaultLanguage;

			try
			{
				// The password is passed as received, without the DESEncrypt step used by
				// ChangeUserPassword.
				dbClient = new VxDbClient(VxDbType.Sql, this.connectionString);
				VxDbParameter Arg_RetVal = new VxDbParameter(VxDbType.Sql, "@retValue", retVal);
				VxDbParameter[] arguments = 
					new VxDbParameter[]{
						new VxDbParameter(VxDbType.Sql, "@ProductName", _productName),
						new VxDbParameter(VxDbType.Sql, "@UserName", _userName),
						new VxDbParameter(VxDbType.Sql, "@Password", _userPassword),
						Arg_RetVal
					};
				Arg_RetVal.Direction = System.Data.ParameterDirection.Output;
				dbClient.ExecuteNonQueryStoredProc("[USM_AddPendingUser]",arguments);
				// Success means the procedure returned a positive id. A 0 or negative value counts
				// as failure, but that value is still copied to _userId.
				_userId = Convert.ToInt64(Arg_RetVal.Value);
				rVal = _userId > 0;
			}
			catch(Exception ex)
			{
				VxLogger.Instance.LogError("AddPendingUser", ex);
				rVal = false;
			}
			finally
			{
				if(dbClient != null)
				{
					dbClient.Dispose();
					dbClient = null;
				}
			}
			return rVal;
		}

		public bool CanUserUseProduct(string _productName, string _userName)
		{
			bool rVal = false;
			int retVal = 0;
			VxDbClient dbClient = null;

			try
			{
				dbClient = new VxDbClient(VxDbType.Sql, this.connectionString);
				VxDbParameter Arg_RetVal = new VxDbParameter(VxDbType.Sql, "@CanUse", retVal);
				VxDbParameter[] arguments = 
					new VxDbParameter[]	{
											new VxDbParameter(VxDbType.Sql, "@ProductName", _productName),
											new VxDbParameter(VxDbType.Sql, "@UserName", _userName),
											Arg_RetVal};
				Arg_RetVal.Direction = System.Data.ParameterDirection.Output;
				dbClient.ExecuteNonQueryStoredProc("[USM_CanUserUseProduct]",arguments);

				retVal = Convert.ToInt32(Arg_RetVal.Value);
				rVal = retVal > 0;
			}
			catch(Exception ex)
			{
                VxLogger.Instance.LogMessage(string.Format("CanUserUseProduct {0}/{1}", _productName, _userName), ex);
                rVal = false;
			}
			finally
			{
				if(dbClient != null)
				{
					dbClient.Dispose();
					dbClient = null;
				}
			}
			return rVal;
		}

        /// <summary>
        /// Context-aware version of CanUserUseProduct, calling USM_CanUserUseProduct2 with the
        /// context id added.
        /// </summary>
        public bool CanUserUseProduct2(ulong _contextId, string _productName, string _userName)
        {
            bool rVal = false;
            int retVal = 0;
            VxDbClient dbClient = null;

            try
            {
                dbClient = new VxDbClient(VxDbType.Sql, this.connectionString);
                VxDbParameter Arg_RetVal = new VxDbParameter(VxDbType.Sql, "@CanUse", retVal);
                VxDbParameter[] arguments = 
					new VxDbParameter[]	{
                                            new VxDbParameter(VxDbType.Sql, "@ContextId", (Int64)_contextId),
											new VxDbParameter(VxDbType.Sql, "@ProductName", _productName),
											new VxDbParameter(VxDbType.Sql, "@UserName", _userName),
											Arg_RetVal};
                Arg_RetVal.Direction = System.Data.ParameterDirection.Output;
                dbClient.ExecuteNonQueryStoredProc("[USM_CanUserUseProduct2]", arguments);

                retVal = Convert.ToInt32(Arg_RetVal.Value);
                rVal = retVal > 0;
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogMessage(string.Format("CanUserUseProduct2 {0}/{1}", _productName, _userName), ex);
                rVal = false;
            }
            finally
            {
                if (dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }
            return rVal;
        }

        /// <summary>
        /// Encrypts both passwords so the procedure can compare them with the stored DES/Base64
        /// values. No password policy is checked on this path.
        /// </summary>
        public bool ChangeUserPassword(string _userName, string _oldPassword, string _newPassword)
		{
			bool rVal = false;
			string encryptedOldPwd = string.Empty;
			string encryptedNewPwd = string.Empty;
			VxDbClient dbClient = null;

			try
			{
				dbClient = new VxDbClient(VxDbType.Sql, this.connectionString);

				DESEncrypt(_oldPassword, out encryptedOldPwd);
				DESEncrypt(_newPassword, out encryptedNewPwd);

				// Seeded with the current false result, so the output parameter is typed from a
				// bool; the procedure's answer replaces it.
				VxDbParameter Arg_RetVal = new VxDbParameter(VxDbType.Sql, "@retVal", rVal);
				VxDbParameter[] arguments = 
					new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@UserName", _userName),
											new VxDbParameter(VxDbType.Sql, "@OldPassword", encryptedOldPwd),
											new VxDbParameter(VxDbType.Sql, "@NewPassword", encryptedNewPwd),
											Arg_RetVal};
				Arg_RetVal.Direction = System.Data.ParameterDirection.Output;
				dbClient.ExecuteNonQueryStoredProc("[USM_ChangeUserPassword]",arguments);
				// Converted straight to bool, so any non-zero output means the change was
				// accepted.
				rVal = Convert.ToBoolean(Arg_RetVal.Value);
			}
			catch(Exception ex)
			{
				VxLogger.Instance.LogError(string.Format("ChangeUserPassword {0}", _userName), ex);
				rVal = false;
			}
			finally
			{
				if(dbClient != null)
				{
					dbClient.Dispose();
					dbClient = null;
				}
			}
			return rVal;
		}

		/// <summary>
		/// Checks the new password against the named context's policy before encrypting anything. A
		/// rejected password returns false without calling the change procedure.
		/// </summary>
		public bool ChangeUserPassword(string _contextName, string _userName, string _oldPassword,
			string _newPassword)
		{
			bool rVal = false;
			string encryptedOldPwd = string.Empty;
			string encryptedNewPwd = string.Empty;
			VxDbClient dbClient = null;

			try
			{
				dbClient = new VxDbClient(VxDbType.Sql, this.connectionString);

				string resultMessage = string.Empty;

				// The open client is passed in, so CheckPasswordAgainstPolicy reuses it and leaves
				// disposing it to this method's finally block, which still runs on the early
				// return.
				if (!CheckPasswordAgainstPolicy(_contextName, _newPassword, dbClient, out resultMessage)) {
					VxLogger.Instance.LogError("CheckPasswordAgainstPolicy failed: " + resultMessage);
					return false;
				}
				DESEncrypt(_oldPassword, out encryptedOldPwd);
				DESEncrypt(_newPassword, out encryptedNewPwd);

				VxDbParameter Arg_RetVal = new VxDbParameter(VxDbType.Sql, "@retVal", rVal);
				VxDbParameter[] arguments = 
					new VxDbParameter[] {	
											new VxDbParameter(VxDbType.Sql, "@ContextName", _contextName),
											new VxDbParameter(VxDbType.Sql, "@UserName", _userName),
											new VxDbParameter(VxDbType.Sql, "@OldPassword", encryptedOldPwd),
											new VxDbParameter(VxDbType.Sql, "@NewPassword", encryptedNewPwd),	
											Arg_RetVal};

				Arg_RetVal.Direction = System.Data.ParameterDirection.Output;
				dbClient.ExecuteNonQueryStoredProc("[USM_ChangeUserPassword2]", arguments);
				rVal = Convert.ToBoolean(Arg_RetVal.Value);
			}
			catch(Exception ex)
			{
                VxLogger.Instance.LogError(string.Format("ChangeUserPassword {0}", _userName), ex);
                rVal = false;
			}
			finally
			{
				if(dbClient != null)
				{
					dbClient.Dispose();
					dbClient = null;
				}
			}
			return rVal;
		}

		public bool IsAdministrator(ulong _contextId, ulong _productId, ulong _userId)
		{
			bool rVal = false;
			int retVal = 0;
			VxDbClient dbClient = null;

			try
			{
				dbClient = new VxDbClient(VxDbType.Sql, this.connectionString);
				VxDbParameter Arg_RetVal = new VxDbParameter(VxDbType.Sql, "@Cnt", retVal);
				VxDbParameter[] arguments = 
					new VxDbParameter[]{
										new VxDbParameter(VxDbType.Sql, "@ContextId", (Int64)_contextId),
										new VxDbParameter(VxDbType.Sql, "@ProductId", (Int64)_productId),
										new VxDbParameter(VxDbType.Sql, "@UserId", (Int64)_userId),
										Arg_RetVal};

				Arg_RetVal.Direction = System.Data.ParameterDirection.Output;
				dbClient.ExecuteNonQueryStoredProc("[USM_IsUserAdministrator2]", arguments);

				retVal = Convert.ToInt32(Arg_RetVal.Value);
				rVal = retVal > 0;
			}
			catch(Exception ex)
			{
                VxLogger.Instance.LogError(string.Format("IsAdministrator {0}/{1}", _productId, _userId), ex);
                rVal = false;
			}
			finally
			{
				if(dbClient != null)
				{
					dbClient.Dispose();
					dbClient = null;
				}
			}
			return rVal;
		}

		/// <summary>
		/// Name-based version of the admin check; the procedure resolves context, product and user
		/// from their names.
		/// </summary>
		public bool IsAdministrator(string _context, string _product, string _user)
		{
			bool rVal = false;
			int retVal = 0;
			VxDbClient dbClient = null;

			try
			{
				dbClient = new VxDbClient(VxDbType.Sql, this.connectionString);
				VxDbParameter Arg_RetVal = new VxDbParameter(VxDbType.Sql, "@Cnt", retVal);
				VxDbParameter[] arguments = 
					new VxDbParameter[]{
										   new VxDbParameter(VxDbType.Sql, "@ContextName", _context),
										   new VxDbParameter(VxDbType.Sql, "@ProductName", _product),
										   new VxDbParameter(VxDbType.Sql, "@UserName", _user),
										   Arg_RetVal
									   };

				Arg_RetVal.Direction = System.Data.ParameterDirection.Output;
				dbClient.ExecuteNonQueryStoredProc("[USM_IsUserAdministratorFromNames]", arguments);

				retVal = Convert.ToInt32(Arg_RetVal.Value);
				rVal = retVal > 0;
			}
			catch(Exception ex)
			{
                VxLogger.Instance.LogError(string.Format("IsAdministrator {0}/{1}", _product, _user), ex);
                rVal = false;
			}
			finally
			{
				if(dbClient != null)
				{
					dbClient.Dispose();
					dbClient = null;
				}
			}
			return rVal;
		}

        #endregion #region Main Action/Permission part for plugins...

        #region Functions used by other usm client (USM client or Directory Server Plugin)

        /// <summary>
        /// Doubles every single quote and closing bracket, so O'Brien] becomes O''Brien]]. A null
        /// input throws.
        /// </summary>
        private string SQLFormat(string _in)
		{
			string rVal = string.Empty;
			rVal = _in.Replace("'","''").Replace("]","]]");
			return rVal;
		}

		/// <summary>
		/// DESDecrypt should never be used in this libarry. It's just there for compatibility reason !!!
		/// </summary>
		/// <param name="encryptedPassword"></param>
		/// <returns></returns>
		public static string DecryptPassword(string encryptedPassword)
		{
			string decryptedPassword;
			DESDecrypt(encryptedPassword, out decryptedPassword);
			return decryptedPassword;
		}

		/// <summary>
		/// Reverses DESEncrypt in two stages. First the Base64 text is decoded, then the bytes are
		/// DES-decrypted and read as UTF-16. Any malformed input throws out of this method.
		/// </summary>
		private static void DESDecrypt(string _in, out string _out)
		{
			byte[] key = null;
			byte[] data = null;
			byte[] decodedData = null;

			CryptoStream cs = null;
			MemoryStream ms = null;
			DESCryptoServiceProvider DecryptTripleDES = null;

			_out = string.Empty;
			try
			{
				// Deliberately created because of problem with DES, return stream empty
				ms = new MemoryStream();
				// ASCIIEncoding.Default resolves to Encoding.Default, the system default encoding;
				// Base64 characters are plain ASCII, so the bytes are the same either way.
				data = System.Text.ASCIIEncoding.Default.GetBytes(_in);
				cs = new CryptoStream(ms, new FromBase64Transform(), CryptoStreamMode.Write);
				cs.Write(data, 0, data.Length);
				// Closing the CryptoStream flushes the last Base64 group into ms. ToArray still
				// works on a closed MemoryStream, so the decoded bytes are read after both are
				// closed.
				cs.Close();
				cs = null;
				ms.Close();
				decodedData = ms.ToArray();
				ms = null;

				key = new Byte[8] {0,0,0,0,0,0,0,0};

				DecryptTripleDES = new DESCryptoServiceProvider();
				// ECB mode with PKCS7 padding has to match DESEncrypt exactly; in ECB the IV
				// passed to CreateDecryptor is not used.
				DecryptTripleDES.Mode = CipherMode.ECB;
				DecryptTripleDES.Padding = PaddingMode.PKCS7;

				ms = new MemoryStream();
				cs = new CryptoStream(ms,DecryptTripleDES.CreateDecryptor(key, DecryptTripleDES.IV),CryptoStreamMode.Write);
				cs.Write(decodedData, 0, decodedData.Length);
				// FlushFinalBlock checks and strips the PKCS7 padding; bad padding or a wrong
				// length throws a CryptographicException here.
				cs.FlushFinalBlock();
				// Decoded as UTF-16 because DESEncrypt encoded the plain text with
				// Encoding.Unicode; any other encoding would garble the result.
				_out = System.Text.Encoding.Unicode.GetString(ms.ToArray());
				cs.Close();
				cs = null;
				ms.Close();
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				// Only streams left open by an exception are still non-null here; the normal path
				// has already closed them.
				if(cs != null)
				{
					cs.Close();
				}
				if (ms != null)
				{
					ms.Close();
				}
			}
		}

		/// <summary>
		/// Produces the stored password format. The text is UTF-16 encoded, DES-encrypted in ECB
		/// mode with PKCS7 padding, then Base64-encoded. For example, "abc" is 6 bytes, padded to
		/// 8, and becomes 12 Base64 characters; "abcd" is 8 bytes, gains a full padding block to
		/// make 16, and becomes 24 characters.
		/// </summary>
		private static void DESEncrypt(string _in, out string _out)
		{
			byte[] key = null;
			byte[] data = null;
			byte[] encryptedData = null;
			DESCryptoServiceProvider EncryptTripleDES = null;

			MemoryStream ms = null;
			CryptoStream cs = null;

			_out = string.Empty;
			try
			{
				key = new Byte[8] {0,0,0,0,0,0,0,0};
				EncryptTripleDES = new DESCryptoServiceProvider();
				EncryptTripleDES.Mode = CipherMode.ECB;
				EncryptTripleDES.Padding = PaddingMode.PKCS7;
				data = System.Text.Encoding.Unicode.GetBytes(_in);

				ms = new MemoryStream();
				cs = new CryptoStream(ms,EncryptTripleDES.CreateEncryptor(key, EncryptTripleDES.IV),CryptoStreamMode.Write);
				cs.Write(data, 0, data.Length);
				// Without FlushFinalBlock the padded last block would never reach ms, and the
				// output would be cut short.
				cs.FlushFinalBlock();
				encryptedData = ms.ToArray();
				cs.Close();
				cs = null;
				ms.Close();
				ms = null;

				// Deliberately created because of problem with DES, return stream empty
				ms = new MemoryStream();
				cs = new CryptoStream(ms, new ToBase64Transform(), CryptoStreamMode.Write);
				cs.Write(encryptedData, 0, encryptedData.Length);
				// Flushes the last partial Base64 group, including any "=" padding, before the
				// text is read out.
				cs.FlushFinalBlock();
				// Base64 output is ASCII, so reading it with the default encoding yields the same
				// characters.
				_out = System.Text.ASCIIEncoding.Default.GetString(ms.ToArray());
				cs.Close();
				cs = null;
				ms.Close();
				ms = null;
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(cs != null)
				{
					cs.Close();
				}
				if (ms != null)
				{
					ms.Close();
				}
			}
		}

		/// <summary>
		/// Permission is defined like XX-ZZZZZ
		/// XX      define the product code (data, report, security, suvery, setup, pba)
		/// ZZZZZ   define the action
		/// This function check if user has right to to this action on the defined object and its parents
		/// </summary>
		/// <returns></returns>
		public DataSet GetAllObjectsForPermission(ulong _contextId,
			string _userName, string _permission,
			string _targetType)
		{
			// Returns the objects a user may reach for a permission in a context. When the user's
			// groups map to two or more roles, rows for the same owner are merged into one.
			DataSet rsTemp = null;
			DataSet rsRes = null;
			int iNbGrpRoles = 0;

			VxDbClient dbClient = null;

			try
			{
				dbClient = new VxDbClient(VxDbType.Sql, this.connectionString);
				VxDbParameter[] arguments = 
					new VxDbParameter[]{
										   new VxDbParameter(VxDbType.Sql, "@ContextId", (Int64)_contextId),
										   new VxDbParameter(VxDbType.Sql, "@UserName", _userName),
										   new VxDbParameter(VxDbType.Sql, "@ActionCode", _permission),
										   new VxDbParameter(VxDbType.Sql, "@ActionObjectType", _targetType),
										   new VxDbParameter(VxDbType.Sql, "@NbRoles", iNbGrpRoles)
									   };
				// The fifth parameter, @NbRoles, is the output that reports how many roles apply
				// and decides whether merging is needed.
				arguments[4].Direction = System.Data.ParameterDirection.Output;
				rsTemp = dbClient.ExecuteStoredProc("[USM_GetAllObjectsForPermission]", arguments);
				iNbGrpRoles = Convert.ToInt32(arguments[4].Value);

				// If user/grp belongs only to 1 role, no need to re-call GetAllObjectsForPermission...
				if(iNbGrpRoles < 2)
				{
					// Returns the raw result to the caller, who then owns it. The finally block
					// only disposes rsTemp when more than one role was reported.
					return rsTemp;
				}

				// Else, build a sorted list content (by ownerkey : we know that SP has reversed hierarchy key)...
				string sOwnTypeNameOld = null;
				string sOwnerKeyOld = null;
				int iDenied = 0;

				// Clone copies only the table structure, so rsRes starts empty with the same
				// columns.
				rsRes = rsTemp.Clone();
				// The merge compares each row only with the one before it, so rows of the same
				// owner must arrive next to each other to be combined.
				for(int i = 0; i < rsTemp.Tables[0].Rows.Count; i ++)
				{
					if(i == 0)
					{
						// First - just init the TempVar...
						sOwnTypeNameOld = rsTemp.Tables[0].Rows[0]["OwnerTypeName"].ToString();
						sOwnerKeyOld = rsTemp.Tables[0].Rows[0]["OwnerKey"].ToString();
						iDenied = Convert.ToInt32(rsTemp.Tables[0].Rows[0]["Denied"]);
					}
					else if((String.Compare(sOwnTypeNameOld,rsTemp.Tables[0].Rows[i]["OwnerTypeName"].ToString(), true) != 0) ||
						(String.Compare(sOwnerKeyOld, rsTemp.Tables[0].Rows[i]["OwnerKey"].ToString(), true) != 0))
					{
						// If no match between 2 consecutive rows - save the last...
						if(sOwnTypeNameOld != null && sOwnerKeyOld != null)
						{
							// Writes out the group just finished before starting a new one from
							// the current row.
							DataRow r = rsRes.Tables[0].NewRow();
							r["OwnerTypeName"] = sOwnTypeNameOld;
							r["OwnerKey"] = sOwnerKeyOld;
							r["Denied"] = iDenied;
							rsRes.Tables[0].Rows.Add(r);
						}

						sOwnTypeNameOld = rsTemp.Tables[0].Rows[i]["OwnerTypeName"].ToString();
						sOwnerKeyOld = rsTemp.Tables[0].Rows[i]["OwnerKey"].ToString();
						iDenied = Convert.ToInt32(rsTemp.Tables[0].Rows[i]["Denied"]);
					}
					else
					{
						// Objects are the same - handle the denied part. ("denied" is quicker than "allowed"
						// because we must "AND" a lot of values to reset denied).
						int iCurDenied = Convert.ToInt32(rsTemp.Tables[0].Rows[i]["Denied"]);
						// Any row with Denied 0 clears the flag for the whole group. Otherwise the
						// group keeps the first row's value, so (A,1),(A,0),(B,1) becomes
						// (A,0),(B,1).
						if(iCurDenied == 0)
						{
							iDenied = 0;
						}
					}
				}

				// Save, if needed, the last row...
				if(sOwnTypeNameOld != null && sOwnerKeyOld != null)
				{
					DataRow r = rsRes.Tables[0].NewRow();
					r["OwnerTypeName"] = sOwnTypeNameOld;
					r["OwnerKey"] = sOwnerKeyOld;
					r["Denied"] = iDenied;
					rsRes.Tables[0].Rows.Add(r);
				}
				// Marks the added rows as unchanged, so the caller sees a plain result with no
				// pending changes.
				rsRes.AcceptChanges();
			}
			catch(Exception ex)
			{
				VxLogger.Instance.LogError("GetPermissionsForObject", ex);
				if(rsTemp != null)
				{
					rsTemp.Clear();
					rsTemp.Dispose();
					rsTemp = null;
				}
				if(rsRes != null)
				{
					rsRes.Clear();
					rsRes.Dispose();
					rsRes = null;
				}
				// On failure both DataSets are released and null is returned, whatever the role
				// count was.
				return null;
			}
			finally
			{
				// The raw set is released only when merging happened, because in the one-role case
				// it is the object returned to the caller.
				if(rsTemp != null && iNbGrpRoles > 1)
				{
					rsTemp.Clear();
					rsTemp.Dispose();
					rsTemp = null;
				}
				if(dbClient != null)
				{
					dbClient.Dispose();
					dbClient = null;
				}
			}
			return rsRes;
		}

		/// <summary>
		/// Validates a candidate password against the policy columns of the named USM_Context row.
		/// It returns true when the policy is disabled or every enabled rule passes, and false with
		/// a message otherwise.
		/// </summary>
		public bool CheckPasswordAgainstPolicy(string _contextName, string _password, VxDbClient _dbClient, out string _errorMsg)
		{
			DataSet ds = null;
			bool rVal = true;
			// Despite its name, this becomes false exactly when the method creates its own client,
			// and only then does the finally block dispose it. A client passed in by the caller is
			// left open.
			bool bCreateDbClient = true;
			_errorMsg = string.Empty;
			try
			{
				if(_dbClient == null)
				{
					bCreateDbClient = false;
					_dbClient = new VxDbClient(VxDbType.Sql, this.connectionString);
				}

				// A null context name is looked up as an empty name, and single quotes are doubled
				// inside the literal.
				ds = _dbClient.ExecuteQuery("SELECT * FROM [USM_Context] WHERE [ContextName]='" + (_contextName ?? string.Empty).Replace("'", "''") + "'");
				if(ds == null || ds.Tables[0].Rows.Count == 0)
				{
					// An unknown context fails the check, with the name echoed in the message.
					_errorMsg = "Invalid context (" + _contextName + ")";
					return false;
				}
				
				object oTemp = ds.Tables[0].Rows[0]["PolicyEnabled"];
				// Null = false (admin creation)
				if( (!oTemp.Equals(DBNull.Value))
					&& Convert.ToBoolean(oTemp))
				{
                    oTemp = ds.Tables[0].Rows[0]["MinPasswordLength"];
                    int iMinPasswordLength = 0;
                    if(!oTemp.Equals(DBNull.Value))
					{
						iMinPasswordLength = Convert.ToInt32(oTemp);
					}
					// A NULL, zero or negative minimum disables the length rule. With a minimum of
					// 8, "abc1234" (7 characters) fails.
					if(iMinPasswordLength > 0 && _password.Length < iMinPasswordLength)
					{
						_errorMsg = "##Global_InvalidPassword##";
						return false;
					}

					oTemp = ds.Tables[0].Rows[0]["PwdDigitsAndLetters"];
					if( (!oTemp.Equals(DBNull.Value))
						&& Convert.ToBoolean(oTemp))
					{
						// Check letters and numbers...
						bool bHasDigit = false;
						bool bHasLetter = false;
						// Stops scanning as soon as both a digit and a letter have been seen. For
						// example, "abc123" passes this rule, while "abcdef" fails.
						for(int i = 0; i < _password.Length; i++)
						{
							if(!bHasDigit && Char.IsDigit(_password[i]))
							{
								bHasDigit = true;
							}
							if(!bHasLetter && Char.IsLetter(_password[i])) 
							{
								bHasLetter = true;
							}
							if(bHasDigit && bHasLetter) 
							{
								break;
							}
						}
						if(!(bHasDigit && bHasLetter))
						{
							_errorMsg = "##Global_InvalidPassword##";
							return false;
						}
					}

					oTemp = ds.Tables[0].Rows[0]["UpperAndLowerCase"];
					if( (!oTemp.Equals(DBNull.Value))
						&& Convert.ToBoolean(oTemp))
					{
						bool bHasUpper = false;
						bool bHasLower = false;
						// Same scan for case. "abc123" fails here because it has no upper-case
						// letter, while "Abc123" passes.
						for(int i = 0; i < _password.Length; i++)
						{
							if(!bHasUpper && Char.IsUpper(_password[i]))
							{
								bHasUpper = true;
							}
							if(!bHasLower && Char.IsLower(_password[i]))
							{
								bHasLower = true;
							}
							if(bHasLower && bHasUpper)
							{
								break;
							}
						}
						if(!(bHasLower && bHasUpper))
						{
							_errorMsg = "##Global_InvalidPassword##";
							return false;
						}
					}
				}
			}
			catch(Exception ex)
			{
				// A null password under an enabled policy throws on Length and ends here,
				// returning false with the exception message.
				VxLogger.Instance.LogError("CheckPasswordAgainstPolicy ", ex);
				_errorMsg = ex.Message;
				rVal = false;
			}
			finally
			{
				if(ds != null)
				{
					ds.Clear();
					ds.Dispose();
					ds = null;
				}
				if(!bCreateDbClient && _dbClient != null)
				{
					_dbClient.Dispose();
					_dbClient = null;
				}
			}
			return rVal;
		}

		/// <summary>
		/// Sends both flags to the procedure as 1 or 0 and returns its boolean output.
		/// </summary>
		public bool SetUserPasswordOptions(string _contextName, string _userName, bool _passwordNeverExpires, bool _changePasswordAtNextLogon)
		{
			bool rVal = false;
			string errorMessage = string.Empty;
			VxDbClient dbClient = null;
			try
			{
				dbClient = new VxDbClient(VxDbType.Sql, this.connectionString);

				VxDbParameter Arg_RetVal = new VxDbParameter(VxDbType.Sql, "@retVal", rVal);
				VxDbParameter[] arguments = 
					new VxDbParameter[] {	
											new VxDbParameter(VxDbType.Sql, "@ContextName", _contextName),
											new VxDbParameter(VxDbType.Sql, "@UserName", _userName),
											new VxDbParameter(VxDbType.Sql, "@ChangeNextLogon", _changePasswordAtNextLogon ? 1 : 0),
											new VxDbParameter(VxDbType.Sql, "@PasswordNeverExpires", _passwordNeverExpires? 1 : 0),
											Arg_RetVal};

				Arg_RetVal.Direction = System.Data.ParameterDirection.Output;
				dbClient.ExecuteNonQueryStoredProc("[USM_SetUserPasswordOptions]", arguments);
				rVal = Convert.ToBoolean(Arg_RetVal.Value);
			}
			catch(Exception ex)
			{
                VxLogger.Instance.LogError("SetUserPasswordOptions " + _userName, ex);
                rVal = false;
			}
			finally
			{
				if(dbClient != null)
				{
					dbClient.Dispose();
					dbClient = null;
				}
			}
			return rVal;
		}

		/// <summary>
		/// Copies the context's policy into an array of five ints: [0] MinPasswordLength, [1]
		/// PwdDigitsAndLetters, [2] UpperAndLowerCase, [3] ChangePwdAfterCreation, [4] PasswordAge.
		/// NULL columns and false flags become 0. When the policy is disabled, the method still
		/// returns true but leaves the array null.
		/// </summary>
		public bool GetPasswordPolicy(string _contextName, out int[] _policyOptions, out string _errorMsg)
		{
			DataSet ds = null;
			bool rVal = true;
			_errorMsg = string.Empty;
			_policyOptions = null;
			VxDbClient dbClient = null;
			
			try
			{
				dbClient = new VxDbClient(VxDbType.Sql, this.connectionString);
				ds = dbClient.ExecuteQuery("SELECT * FROM [USM_Context] WHERE [ContextName]='" + (_contextName ?? string.Empty).Replace("'", "''") + "'");
				if(ds == null || ds.Tables[0].Rows.Count == 0)
				{
					_errorMsg = "Invalid context (" + _contextName + ")";
					return false;
				}

				object oTemp = ds.Tables[0].Rows[0]["PolicyEnabled"];
				if( (!oTemp.Equals(DBNull.Value))
					&& Convert.ToBoolean(oTemp))
				{
					// Allocated only when the policy is enabled, so callers must check for null
					// even after a true result.
					_policyOptions = new int[5];
					oTemp = ds.Tables[0].Rows[0]["MinPasswordLength"];
					if(!oTemp.Equals(DBNull.Value))
					{
						_policyOptions[0] = Convert.ToInt32(oTemp);
					}
					else
					{
						_policyOptions[0] = 0;
					}

					oTemp = ds.Tables[0].Rows[0]["PwdDigitsAndLetters"];
					if(!oTemp.Equals(DBNull.Value))
					{
						_policyOptions[1] = Convert.ToBoolean(oTemp) ? 1 : 0;
					}
					else
					{
						_policyOptions[1] = 0;
					}

					oTemp = ds.Tables[0].Rows[0]["UpperAndLowerCase"];
					if(!oTemp.Equals(DBNull.Value))
					{
						_policyOptions[2] = Convert.ToBoolean(oTemp) ? 1 : 0;
					}
					else
					{
						_policyOptions[2] = 0;
					}

					oTemp = ds.Tables[0].Rows[0]["ChangePwdAfterCreation"];
					if(!oTemp.Equals(DBNull.Value))
					{
						_policyOptions[3] = Convert.ToBoolean(oTemp) ? 1 : 0;
					}
					else
					{
						_policyOptions[3] = 0;
					}

					oTemp = ds.Tables[0].Rows[0]["PasswordAge"];
					if(!oTemp.Equals(DBNull.Value))
					{
						_policyOptions[4] = Convert.ToInt32(oTemp);
					}
					else
					{
						_policyOptions[4] = 0;
					}
				}
			}
			catch(Exception ex)
			{
				VxLogger.Instance.LogError("GetPasswordPolicy", ex);
				_errorMsg = ex.Message;
				rVal = false;
			}
			finally
			{
				if(ds != null)
				{
					ds.Clear();
					ds.Dispose();
					ds = null;
				}
				if(dbClient != null)
				{
					dbClient.Dispose();
					dbClient = null;
				}
			}
			return rVal;
		}

		/// <summary>
		/// Looks up the plain-text password of the user tied to a numeric id. The id is matched
		/// against tblPages rows named 'USMId', whose StaticValue holds the USM user id.
		/// </summary>
		public bool GetUserPassword(uint _dirSrvUserId, out string _userPassword)
		{
			bool rVal = false;
			DataSet ds = null;
			VxDbClient dbClient = null;
			string sQuery = null;

			_userPassword = string.Empty;
			try
			{
				dbClient = new VxDbClient(VxDbType.Sql, this.connectionString);
				// The id is a uint formatted as digits. StaticValue is cast to bigint, so a
				// non-numeric StaticValue makes the query fail and the method return false.
				sQuery = string.Format("SELECT u.[Password] FROM [tblPages] AS pg " +
					"INNER JOIN [USM_User] AS u ON u.[UserId] = CAST (pg.[StaticValue] AS bigint) " +
					"WHERE pg.[k_Id]={0} AND pg.[Name]='USMId'",
										_dirSrvUserId);

				ds = dbClient.ExecuteQuery(sQuery);
				// Exactly one match counts as found. A NULL stored password still returns true,
				// with an empty string.
				if(ds.Tables[0].Rows.Count == 1)
				{
					if(!ds.Tables[0].Rows[0]["Password"].Equals(DBNull.Value))
					{
						RoleSecurity.DESDecrypt(ds.Tables[0].Rows[0]["Password"].ToString(), out _userPassword);
					}
					rVal = true;
				}
				else
				{
					VxLogger.Instance.LogMessage(string.Format("Unknown user Id '{0}'", _dirSrvUserId));
				}
			}
			catch(Exception ex)
			{
				VxLogger.Instance.LogError(string.Format("GetUserPassword {0}", _dirSrvUserId), ex);
				rVal = false;
				_userPassword = string.Empty;
			}
			finally
			{
				if(ds != null)
				{
					ds.Clear();
					ds.Dispose();
					ds = null;
				}
				if(dbClient != null)
				{
					dbClient.Dispose();
					dbClient = null;
				}
			}
			return rVal;
		}

        #endregion //Functions used by other usm client (USM client or Directory Server Plugin)

        #region USM Admin
        /// <summary>
        /// Returns the full USM_Context row set for a name, or null on failure. The caller owns and
        /// disposes the DataSet.
        /// </summary>
        public DataSet GetContextInfo(string _contextName)
        {
            DataSet ds = null;
            VxDbClient dbClient = null;

            try
            {
                dbClient = new VxDbClient(VxDbType.Sql, this.connectionString);
                // Same quoting as the other context lookups: a null name becomes empty and single
                // quotes are doubled.
                ds = dbClient.ExecuteQuery("SELECT * FROM [USM_Context] WHERE [ContextName]='" + (_contextName ?? string.Empty).Replace("'", "''") + "'");
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("GetContextInfo", ex);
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
                    dbClient.Dispose();
                    dbClient = null;
                }
            }
            return ds;
        }

        #endregion // USM Admin

    }//end of class
}
