/*
 * Static user-management operations over the USM tables: password or LDAP login, adding, updating
 * and deleting users, CSV import, group and role queries, administrator checks and password-change
 * rules. Each public method opens its own VxDbClient through DataAccess.CreateDbClient and closes
 * and disposes it in finally. Most methods turn exceptions into a logged message plus a false or
 * null result instead of throwing. Passwords are stored as base64 DES ciphertext made by
 * DESEncrypt; GetUser hands back the decrypted form, and UpdateUser compares against it. Methods
 * taking a DirectoryServerClient also push changes to the directory server through USMCCUser, and
 * each Old overload calls its counterpart with a null client.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;
using Torrira.Service;
using Torrira.USM.LDAP;
using Torrira.USM.ApplicationHierarchy;
using Torrira.USMCC.Bridge;
using DirectoryServer;

namespace Torrira.USM.Business
{
	/// <summary>
	/// Holds no instance state: every member is static, and the only field is the DES key shared by
	/// DESEncrypt and DESDecrypt.
	/// </summary>
	public class USMUser : USMBusinessBase
	{

		/// <summary>
		/// Checks a plaintext password against the stored one for the single user with this name,
		/// then asks the database whether that user may use the named product. Returns false on any
		/// failure, including a null db client.
		/// </summary>
		public static bool AuthenticateUser(string _name, string _pwd, string _product)
		{
			bool bSuccess = false;
			DataSet ds = null;
			VxDbClient dbClient = null;
			
			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
					VxDbParameter param = new VxDbParameter(VxDbType.Sql,"@UserName", _name);
					ds = dbClient.ExecuteStoredProc("[USM_GetUserByName]", new[] { param });
					// Exactly one matching row is required; zero rows and duplicate names both end
					// up in the "Unknown user" branch.
					if (ds.Tables[0].Rows.Count == 1)
					{
						string pwd = ds.Tables[0].Rows[0]["Password"].ToString();
						string lang = ds.Tables[0].Rows[0]["UserLanguage"].ToString().Trim();

						string dePwd = string.Empty;
						DESDecrypt(pwd, out dePwd);
						// Stored ciphertext is decrypted and compared case-sensitively with the
						// supplied plaintext, so "Secret" and "secret" do not match.
						if (String.Compare(dePwd, _pwd, false) == 0)
						{
							int count = 0;

                            // Language goes into the shared UserSession before the product check,
                            // so it is set even when that check then fails.
                            UserSession.Language = lang;

							VxDbParameter[] paraml = new VxDbParameter[3];
							paraml[0] = new VxDbParameter(VxDbType.Sql, "@ProductName", _product);
							paraml[1] = new VxDbParameter(VxDbType.Sql, "@UserName", _name);
							// The initial value 0 only gives the output parameter a type;
							// USM_CanUserUseProduct writes the real answer into @CanUse.
							paraml[2] = new VxDbParameter(VxDbType.Sql, "@CanUse", count);
							paraml[2].Direction = ParameterDirection.Output;
							dbClient.ExecuteNonQueryStoredProc("[USM_CanUserUseProduct]", paraml);

							// A DBNull output becomes an empty string, fails TryParse and leaves
							// the result false; any nonzero count grants access.
							if (int.TryParse(paraml[2].Value.ToString(), out count) && 0 != count)
							{
								bSuccess = true;
							}
						}
						else
						{
							VxLogger.Instance.LogMessage(String.Format("User {0}: wrong authentication", _name));
						}
					}
					else
					{
						VxLogger.Instance.LogMessage("Unknown user: " + _name);
					}
				}
			}
			catch (Exception e)
			{
				// Covers lookup, decryption and stored procedure errors alike; the finally block
				// still releases the DataSet and the connection.
				VxLogger.Instance.LogMessage(String.Format("Could not authenticate user {0}: {1}", _name, e.Message));
				bSuccess = false;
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
					dbClient = null;
				}
			}

			return bSuccess;
		}

		/// <summary>
		/// Context-aware login. Finds the user in _contextId, or in context 0 when absent there,
		/// then verifies either through LDAP (Trusted users) or against the decrypted stored
		/// password, and for a nonzero product also requires administrator rights. _language is
		/// "EN" unless login succeeds.
		/// </summary>
		public static bool AuthenticateUser(string _name, string _pwd, ulong _contextId, ulong _productId, out string _language)
		{
			DataSet ds = null;
			VxDbClient dbClient = null;
			bool bSuccess = false;
			_language = "EN";
			
			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
					VxDbParameter[] param = new VxDbParameter[2];
					param[0] = new VxDbParameter(VxDbType.Sql, "@ContextId", (long)_contextId);
					param[1] = new VxDbParameter(VxDbType.Sql, "@UserName", _name);
					ds = dbClient.ExecuteStoredProc("[USM_GetUserByName2]", param);
					// Fallback lookup: a user missing from a nonzero context is searched again in
					// context 0.
					if (ds.Tables[0].Rows.Count == 0 && _contextId != 0)
					{
						param[0] = new VxDbParameter(VxDbType.Sql, "@ContextId", 0);
						ds = dbClient.ExecuteStoredProc("[USM_GetUserByName2]", param);
						if (ds.Tables[0].Rows.Count == 1)
						{
							// A user found only in context 0 has _productId cleared, so the
							// administrator check below is skipped and the password or LDAP result
							// alone decides.
							_productId = 0;
						}
					}
					if (ds.Tables[0].Rows.Count == 1)
					{
						string pwd = ds.Tables[0].Rows[0]["Password"].ToString();
						string lang = ds.Tables[0].Rows[0]["UserLanguage"].ToString().Trim();
						// A DBNull Trusted column counts as false, sending the user to the local
						// password check.
						bool userTrusted = Convert.ToBoolean(System.DBNull.Value.Equals(ds.Tables[0].Rows[0]["Trusted"]) ? false : ds.Tables[0].Rows[0]["Trusted"]);

						string dePwd = string.Empty;
						// Decryption runs before the branch, so a stored value that cannot be
						// decoded throws into the catch block even for a user who would log in
						// through LDAP.
						DESDecrypt(pwd, out dePwd);

						if (userTrusted)
						{
							// check user using LDAP
							LdapAuthentication authLdap = new LdapAuthentication();
							// The user's own domain column wins; when it is empty the Domain of
							// the context passed in (the original _contextId, even after the
							// context-0 fallback) is used.
							string domain = String.IsNullOrEmpty(Convert.ToString(ds.Tables[0].Rows[0]["domain"])) ?
								USMContext.GetContext(_contextId).Tables[0].Rows[0]["Domain"].ToString() :
								Convert.ToString(ds.Tables[0].Rows[0]["domain"]);
							authLdap.Domain = domain;
							int response = authLdap.AuthenticateUserToDomain(_name, _pwd);

							// Only AuthResults.SUCCESS can set success; bad credentials and any
							// other result code are logged and leave it false.
							switch (response)
							{
								case (int)AuthResults.SUCCESS:
									{
										VxLogger.Instance.LogMessage("User: " + _name + " authenticate through LDAP, for Domain: " + authLdap.Domain);
										// successfully logged in
										if (_productId != 0)
										{
											// For a nonzero product the user must also be an
											// administrator of it in this context;
											// USM_IsUserAdministrator2 reports a count in @Cnt,
											// and nonzero means yes.
											int count = 0;
											param = new VxDbParameter[4];
											param[0] = new VxDbParameter(VxDbType.Sql, "@ContextId", (long)_contextId);
											param[1] = new VxDbParameter(VxDbType.Sql, "@ProductId", (long)_productId);
											param[2] = new VxDbParameter(VxDbType.Sql, "@UserId", ds.Tables[0].Rows[0]["UserId"]);
											param[3] = new VxDbParameter(VxDbType.Sql, "@Cnt", count);
											param[3].Direction = ParameterDirection.Output;
											dbClient.ExecuteNonQueryStoredProc("[USM_IsUserAdministrator2]", param);

											if (int.TryParse(param[3].Value.ToString(), out count) && 0 != count)
											{
												bSuccess = true;
											}

										}
										else
										{
											bSuccess = true;
										}

										break;
									}
								case (int)AuthResults.BAD_USERNAME_OR_PWD:
									{
										VxLogger.Instance.LogMessage("User: " + _name + " FAIL to authenticate through LDAP, for Domain: " + authLdap.Domain + "; Bad username/password!");
										bSuccess = false;
										break;
									}
								// Any other code from AuthenticateUserToDomain is logged with its
								// numeric value as an internal error.
								default:
									{
										VxLogger.Instance.LogMessage("User: " + _name + " FAIL to authenticate through LDAP, for Domain: " + authLdap.Domain + " internal error: " + response.ToString());
										bSuccess = false;
										break;
									}
							}
						}
						else
						{
							// Local account: the supplied plaintext must equal the decrypted
							// stored password before the same product administrator check applies.
							if (String.Compare(dePwd, _pwd, false) == 0)
							{
								if (_productId != 0)
								{
									int count = 0;
									param = new VxDbParameter[4];
									param[0] = new VxDbParameter(VxDbType.Sql, "@ContextId", (long)_contextId);
									param[1] = new VxDbParameter(VxDbType.Sql, "@ProductId", (long)_productId);
									param[2] = new VxDbParameter(VxDbType.Sql, "@UserId", ds.Tables[0].Rows[0]["UserId"]);
									param[3] = new VxDbParameter(VxDbType.Sql, "@Cnt", count);
									param[3].Direction = ParameterDirection.Output;
									dbClient.ExecuteNonQueryStoredProc("[USM_IsUserAdministrator2]", param);

									if (int.TryParse(param[3].Value.ToString(), out count) && 0 != count)
									{
										bSuccess = true;
									}
								}
								else
								{
									bSuccess = true;
								}
							}
							else
							{
								VxLogger.Instance.LogMessage(String.Format("User {0}: wrong authentication", _name));
							}
						}

						if (bSuccess)
						{
							// The stored language is upper-cased only on success, e.g. "en"
							// becomes "EN"; a failed login keeps the "EN" default.
							_language = lang.ToUpper();
						}
					}
					else
					{
						VxLogger.Instance.LogMessage("Unknown user: " + _name);
					}
				}
			}
			catch (Exception e)
			{
				// Any exception yields false; unlike the other overload this one logs it as an
				// error.
				VxLogger.Instance.LogError(String.Format("Could not authenticate user {0}: {1}", _name, e.Message));
				bSuccess = false;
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
					dbClient = null;
				}
			}

			return bSuccess;
		}

		/// <summary>
		/// Key bytes used by both DESEncrypt and DESDecrypt; every stored Password depends on this
		/// exact array, so changing it makes existing values undecryptable.
		/// </summary>
		private static byte[] _uk = { 1, 2, 3, 4, 5, 6, 7, 8 };

		/// <summary>
		/// Turns a plaintext password into the text form kept in the Password column: UTF-16 bytes,
		/// DES-encrypted, then base64-encoded.
		/// </summary>
		private static void DESEncrypt(string _in, out string _out)
		{
			byte[] aIn = null, aOut = null;
			DESCryptoServiceProvider desProvider = null;
			MemoryStream memStream = null;
			CryptoStream cStream = null;

			_out = string.Empty;

			try
			{
                // ECB mode ignores the IV, so the same plaintext always yields the same
                // ciphertext; ChangePassword depends on this when it compares encrypted values.
                desProvider = new DESCryptoServiceProvider()
                {
                    Mode = CipherMode.ECB,
                    Padding = PaddingMode.PKCS7
                };

                // UTF-16 uses two bytes per character: "abc" gives 6 bytes, PKCS7 pads them to one
                // 8-byte block, and base64 turns those 8 bytes into 12 characters.
                aIn = System.Text.Encoding.Unicode.GetBytes(_in);
				memStream = new MemoryStream();
				cStream = new CryptoStream(memStream, desProvider.CreateEncryptor(_uk, desProvider.IV), CryptoStreamMode.Write);
				cStream.Write(aIn, 0, aIn.Length);
				cStream.Close();
				cStream = null;
				memStream.Close();

				// MemoryStream.ToArray still works after Close, so the bytes are taken once the
				// CryptoStream has flushed its final padded block.
				aOut = memStream.ToArray();
				memStream = null;

				memStream = new MemoryStream();
				// Second pass through a CryptoStream with ToBase64Transform turns the cipher bytes
				// into base64 text bytes.
				cStream = new CryptoStream(memStream, new ToBase64Transform(), CryptoStreamMode.Write);
				cStream.Write(aOut, 0, aOut.Length);
				cStream.Close();
				cStream = null;
				memStream.Close();

				// Base64 output is plain ASCII, so decoding it with Encoding.Default yields the
				// same characters.
				_out = System.Text.Encoding.Default.GetString(memStream.ToArray());
				memStream = null;
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				// Only matters when an exception stops the work midway; on success both streams
				// have already been closed and the references cleared.
				if (cStream != null)
				{
					cStream.Close();
				}
				if (memStream != null)
				{
					memStream.Close();
				}
			}
		}

		/// <summary>
		/// Inverse of DESEncrypt: base64-decodes the stored text, DES-decrypts it with the same key
		/// and mode, and reads the result as UTF-16.
		/// </summary>
		public static void DESDecrypt(string _in, out string _out)
		{
			byte[] aIn = null, aOut = null;
			DESCryptoServiceProvider desProvider = null;
			MemoryStream memStream = null;
			CryptoStream cStream = null;

			_out = string.Empty;

			try
			{
				memStream = new MemoryStream();
				// The stored value is base64 text, which is ASCII, so Encoding.Default maps it
				// back to the same bytes.
				aIn = System.Text.Encoding.Default.GetBytes(_in);
				// FromBase64Transform's default mode skips whitespace in the input.
				cStream = new CryptoStream(memStream, new FromBase64Transform(), CryptoStreamMode.Write);
				cStream.Write(aIn, 0, aIn.Length);
				cStream.Close();
				cStream = null;
				memStream.Close();

				aOut = memStream.ToArray();
				memStream = null;

                desProvider = new DESCryptoServiceProvider()
                {
                    Mode = CipherMode.ECB,
                    Padding = PaddingMode.PKCS7
                };

                memStream = new MemoryStream();
				// Input not made with this key, or truncated, fails the PKCS7 padding check and
				// throws, which the catch passes on to the caller.
				cStream = new CryptoStream(memStream, desProvider.CreateDecryptor(_uk, desProvider.IV), CryptoStreamMode.Write);
				cStream.Write(aOut, 0, aOut.Length);
				cStream.Close();
				cStream = null;
				memStream.Close();

				// UTF-16 decoding reverses the Encoding.Unicode step in DESEncrypt.
				_out = System.Text.Encoding.Unicode.GetString(memStream.ToArray());
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if (cStream != null)
				{
					cStream.Close();
				}
				if (memStream != null)
				{
					memStream.Close();
				}
			}
		}

		/// <summary>
		/// Returns the result of USM_GetUsersWithProductUse2 for the context and product; the
		/// caller owns and disposes the DataSet. Null when no client could be made or the call
		/// failed.
		/// </summary>
		public static DataSet GetAllUsers(ulong _contextId, ulong _prodId)
		{
			DataSet ds = null;
			VxDbClient dbClient = null;

			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{

					VxDbParameter[] param = new VxDbParameter[2];
					param[0] = new VxDbParameter(VxDbType.Sql, "@ContextId", (long)_contextId);
					param[1] = new VxDbParameter(VxDbType.Sql, "@ProdId", (long)_prodId);

					ds = dbClient.ExecuteStoredProc("[USM_GetUsersWithProductUse2]", param);
				}
			}
			catch (Exception e)
			{
				// On failure any partly filled DataSet is released and null is returned.
				VxLogger.Instance.LogError(String.Format("Could not get all users with product if {0}: {1}", _prodId, e.Message));
				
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

		/// <summary>
		/// Loads one user by id and replaces the encrypted Password in the returned row with its
		/// plaintext, so callers such as UpdateUser see the real password.
		/// </summary>
		public static DataSet GetUser(ulong _userId)
		{
			DataSet ds = null;
			VxDbClient dbClient = null;

			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
					VxDbParameter param = new VxDbParameter(VxDbType.Sql, "@UserId", (long)_userId);
					ds = dbClient.ExecuteStoredProc("[USM_GetUserById]", new[] { param });
					// Only an exact single match is rewritten; an unknown id returns an empty
					// table rather than null.
					if (ds.Tables[0].Rows.Count == 1)
					{
						string pwd = ds.Tables[0].Rows[0]["Password"].ToString();

						string dePwd = string.Empty;
						DESDecrypt(pwd, out dePwd);
						ds.Tables[0].Rows[0].BeginEdit();
						ds.Tables[0].Rows[0]["Password"] = dePwd;
						ds.Tables[0].Rows[0].EndEdit();
						// AcceptChanges marks the rewritten row unchanged, so the plaintext is not
						// left as a pending edit.
						ds.AcceptChanges();
					}
				}
			}
			catch (Exception e)
			{
				// A failed decryption also lands here and makes the method return null.
				VxLogger.Instance.LogError(String.Format("Could not get user id{0}: {1}", _userId, e.Message));
				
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

		/// <summary>
		/// Same as UpdateUser with no directory-server client.
		/// </summary>
		public static bool UpdateUserOld(
		        bool _bUpdateDirectoryServer, 
                ulong _contextId, 
                ulong _userId, 
                string _userName, 
                string _userPwd, 
                string _userLang, 
                bool _passwordNeverExpires, 
                bool _trusted, 
                string _domain, 
                out bool _mustChangePwd, 
                out string _errMsg)
		{
				return UpdateUser(_bUpdateDirectoryServer,
				                  null,
				                  _contextId,
				                  _userId,
				                  _userName,
				                  _userPwd,
				                  _userLang,
				                  _passwordNeverExpires,
				                  _trusted,
				                  _domain, 
				                  out _mustChangePwd,
				                  out _errMsg);
		}
		
		/// <summary>
		/// Updates a user's name, language, context, expiry flag, Trusted flag and domain, and the
		/// password only when it differs from the current one. Optionally syncs the user to the
		/// directory server. _mustChangePwd returns the stored ChgPwdNextLogon flag.
		/// </summary>
		public static bool UpdateUser(
		  bool _bUpdateDirectoryServer, 
          DirectoryServer.DirectoryServerClient _client, 
          ulong _contextId, 
          ulong _userId, 
          string _userName, 
          string _userPwd, 
          string _userLang, 
          bool _passwordNeverExpires, 
          bool _trusted, 
          string _domain, 
          out bool _mustChangePwd, 
          out string _errMsg)
		{
			bool bSuccess = false;
			VxDbClient dbClient = null;
			string cmd = string.Empty;
			DataSet ds = null;
			
			_mustChangePwd = false;
			_errMsg = string.Empty;

			// A name clash with any other user in the target context rejects the update; passing
			// _userId excludes this user's own row.
			if (CheckIfUserNameAlreadyExists(_userName, _contextId, _userId))
			{
				_errMsg = "##USM_UserNameAlreadyExists##";
				bSuccess = false;
			}
			else
			{
				try
				{
					dbClient = DataAccess.CreateDbClient();
					if (dbClient != null)
					{
						string pwd = string.Empty;
						string currentPwd = string.Empty;
						// GetUser returns the password decrypted; a null result (unknown id or
						// failure) throws on the next line and ends in the catch with false.
						ds = GetUser(_userId);
						_mustChangePwd = Convert.ToBoolean(ds.Tables[0].Rows[0]["ChgPwdNextLogon"]);
						string oldPwd = ds.Tables[0].Rows[0]["Password"].ToString();
						// System users always get PasswordNeverExpires, whatever the caller
						// passed.
						if (Convert.ToBoolean(ds.Tables[0].Rows[0]["SystemUser"]))
						{
							// a system user's password does not expire
							_passwordNeverExpires = true;
						}

						// oldPwd is plaintext from GetUser, so the comparison is plaintext against
						// plaintext: sending back the unchanged password takes the second branch
						// and leaves Password and PasswordCreationDate untouched.
						DESEncrypt(_userPwd, out pwd);
						if (string.Compare(oldPwd, _userPwd) != 0)
						{
							// A new password also resets PasswordCreationDate to the current UTC
							// time, restarting the age counted by CheckPasswordExpired.
							cmd = String.Format(@"UPDATE [USM_User] SET [UserName]='{0}',[Password]='{1}',[UserLanguage]='{2}', [ContextId]={3},[PasswordNeverExpires]={4},[PasswordCreationDate]=GETUTCDATE(),[Trusted] = {5},[Domain] = '{6}' WHERE [UserId]={7}",
								SQLFormat(_userName), 
                                SQLFormat(pwd), 
                                SQLFormat(_userLang), 
                                _contextId,
                                (_passwordNeverExpires == true ? 1 : 0),
                                (_trusted == true ? 1 : 0),
                                (_trusted == true ? SQLFormat(_domain ?? "") : ""),
                                _userId);
						}
						else
						{
							// Domain is written only for Trusted users; otherwise it is cleared to
							// an empty string.
							cmd = String.Format(@"UPDATE [USM_User] SET [UserName]='{0}',[UserLanguage]='{1}', [ContextId]={2},[PasswordNeverExpires]={3},[Trusted] = {4},[Domain] = '{5}'  WHERE [UserId]={6}",
								SQLFormat(_userName), 
                                SQLFormat(_userLang), 
                                _contextId,
                                (_passwordNeverExpires == true ? 1 : 0),
                                (_trusted == true ? 1 : 0),
                                (_trusted == true ? SQLFormat(_domain ?? "") : ""),
                                _userId);
						}
						// Directory sync runs only after a successful database update, and its
						// result and message replace the database result.
						bSuccess = dbClient.ExecuteNonQuery(cmd);
						if (!bSuccess)
						{
							_errMsg = String.Format("Could not update user {0}", _userName);
						}
						else if (_bUpdateDirectoryServer)
						{
							USMCCUser user = new USMCCUser(_client);
							bSuccess = user.ModifyUser(_userId, ConfigService.Instance.GetString("namingAddress"), dbClient, out _errMsg);
						}
					}
				}
				catch (Exception e)
				{
					bSuccess = false;
					VxLogger.Instance.LogError(String.Format("Could not update user {0}: {1}", _userName, e.Message));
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
						dbClient = null;
					}
				}
			}

			return bSuccess;
		}

		/// <summary>
		/// Same as AddUser with no directory-server client.
		/// </summary>
		public static bool AddUserOld(
		        bool _bUpdateDirectoryServer,
                bool _bSystemUser,
                ulong _contextId,
                string _userName,
                string _userPwd,
                string _userLang,
                bool _passwordNeverExpires,
                bool _trusted,
                string _domain,
                out string _errMsg,
                out ulong _userId)
		{
				return AddUser(
				               _bUpdateDirectoryServer,
				               null,
				               _bSystemUser,
				               _contextId,
				               _userName,
				               _userPwd,
				               _userLang,
				               _passwordNeverExpires,
				               _trusted,
				               _domain,
				               out _errMsg,
				               out _userId);
		}
		/// <summary>
		/// Inserts a new user through USM_AddUser2 with the password encrypted, returns the new id
		/// in _userId, and then optionally registers the user with the directory server. If that
		/// registration fails, the new row is deleted again and false is returned.
		/// </summary>
		public static bool AddUser(
		           bool _bUpdateDirectoryServer,
                   DirectoryServer.DirectoryServerClient _client,
                   bool _bSystemUser,
                   ulong _contextId,
                   string _userName,
                   string _userPwd,
                   string _userLang,
                   bool _passwordNeverExpires,
                   bool _trusted,
                   string _domain,
                   out string _errMsg,
                   out ulong _userId)
		{
			bool bSuccess = false;
			VxDbClient dbClient = DataAccess.CreateDbClient();
			_errMsg = string.Empty;
			_userId = 0;

			// Blank or whitespace-only names are rejected before any database work.
			if (_userName.Trim() == "")
			{
				_errMsg = "##USM_UserNameFieldRequired##";
				return false;
			}
			// Names must be unique within a context; the same name may exist in other contexts.
			if (CheckIfUserNameAlreadyExists(_userName, _contextId))
			{
				_errMsg = "##USM_UserNameAlreadyExists##";
				return false;
			}

			try
			{
				if (dbClient != null)
				{
					string pwd = string.Empty;
					DESEncrypt(_userPwd, out pwd);

					long newId = 0;
					VxDbParameter[] param = new VxDbParameter[10];
					param[0] = new VxDbParameter(VxDbType.Sql, "@UserName", _userName);
					param[1] = new VxDbParameter(VxDbType.Sql, "@Password", pwd);
					param[2] = new VxDbParameter(VxDbType.Sql, "@UserLanguage", _userLang);
					// The row is always inserted with SystemUser 0; _bSystemUser only chooses
					// which directory call follows.
					param[3] = new VxDbParameter(VxDbType.Sql, "@SystemUser", 0);
					param[4] = new VxDbParameter(VxDbType.Sql, "@ContextId", (long)_contextId);
					param[5] = new VxDbParameter(VxDbType.Sql, "@USMUserId", 0);
					param[6] = new VxDbParameter(VxDbType.Sql, "@PasswordNeverExpires", (_passwordNeverExpires == true ? 1 : 0));
					// The stored procedure reports the new identity in @retId; a missing or
					// non-positive value leaves success false.
					param[7] = new VxDbParameter(VxDbType.Sql, "@retId", newId);
					param[7].Direction = ParameterDirection.Output;
					param[8] = new VxDbParameter(VxDbType.Sql, "@Trusted", (_trusted == true ? 1 : 0));
					param[9] = new VxDbParameter(VxDbType.Sql, "@Domain", (_trusted == true ? _domain : ""));

					dbClient.ExecuteNonQueryStoredProc("[USM_AddUser2]", param);

					if (Int64.TryParse(param[7].Value.ToString(), out newId) && newId > 0)
					{
						bSuccess = true;
						_userId = (ulong)newId;

						// System users are registered as system users on the directory server
						// unless the current session product matches the fixed name, compared
						// case-insensitively.
						if (_bSystemUser && String.Compare("Panel Management", UserSession.CurrentProduct,true) != 0)
						{
							USMCCUser user = new USMCCUser(_client);
							bSuccess = user.AddSystemUser(_userId, ConfigService.Instance.GetString("namingAddress"), dbClient, out _errMsg);
						}

						// Ordinary users go on the directory server's reserved list only when
						// directory updates are requested; with both flags set, only the
						// system-user call above runs.
						if (_bUpdateDirectoryServer && !_bSystemUser)
						{
							USMCCUser user = new USMCCUser(_client);
							bSuccess = user.AddUserToReservedList(_userId, ConfigService.Instance.GetString("namingAddress"), dbClient, out _errMsg);
						}

						if (!bSuccess)
						{
							// delete user since we can not populate the information correctly
							string errMsg;
							// Removal uses the session's current product id; _userId keeps the
							// deleted id even though false is returned.
							DeleteUser(false, _client, (long)_userId, (long)UserSession.CurrentProdId, out errMsg);
						}
					}
				}
			}
			catch (Exception e)
			{
				bSuccess = false;
				VxLogger.Instance.LogError(String.Format("Could not add user {0}: {1}", _userName, e.Message));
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

			return bSuccess;
		}

		/// <summary>
		/// Checks the name within a context without excluding any user, as needed for new users.
		/// </summary>
		private static bool CheckIfUserNameAlreadyExists(string _userName, ulong _contextId)
		{
			return CheckIfUserNameAlreadyExists(_userName, _contextId, 0);
		}
		/// <summary>
		/// True when another user in the context already has this name. A nonzero _userId leaves
		/// that user's own row out: renaming user 12 to a name that only user 12 has counts 0, so
		/// it is no clash.
		/// </summary>
		private static bool CheckIfUserNameAlreadyExists(string _userName, ulong _contextId, ulong _userId)
		{
			bool bAlreadyExists = false;
			VxDbClient dbClient = null;
			dbClient = DataAccess.CreateDbClient();
			if (dbClient != null)
			{
				string query = null;
				query = String.Format(@"SELECT COUNT([UserId]) FROM [USM_User] WHERE [UserName]='{0}' AND [ContextId]={1}",
				                SQLFormat(_userName), _contextId);
				if (_userId != 0)
				{
					query += String.Format(@" AND [UserId]<>{0}", _userId);
				}

				// COUNT always returns one value; a missing db client simply reports no clash.
				object count = dbClient.RetrieveScalar(query);
				int c = 0;
				if (Int32.TryParse(count.ToString(), out c) && c > 0)
				{
					bAlreadyExists = true;
				}
			}
			return bAlreadyExists;
		}		

		/// <summary>
		/// Wrapper without directory client; the full overload runs with _partOfOtherProducts
		/// false.
		/// </summary>
		public static bool DeleteUserOld(bool _bUpdateDirectoryServer, long _userId, long _pProdId, out string _errMsg)
		{
			bool totallyDeleted = false;
			return DeleteUser(_bUpdateDirectoryServer, null, _userId, _pProdId, out _errMsg, out totallyDeleted, false);
		}
		/// <summary>
		/// Deletes the user, treating it as not part of other products, and drops the
		/// totally-deleted flag.
		/// </summary>
		public static bool DeleteUser(bool _bUpdateDirectoryServer, DirectoryServer.DirectoryServerClient _client, long _userId, long _pProdId, out string _errMsg)
		{
			bool totallyDeleted = false;
			return DeleteUser(_bUpdateDirectoryServer, _client, _userId, _pProdId, out _errMsg, out totallyDeleted, false);
		}

		/// <summary>
		/// Same as the full DeleteUser with no directory-server client.
		/// </summary>
		public static bool DeleteUserOld(bool _bUpdateDirectoryServer, long _userId, long _pProdId, out string _errMsg, out bool _totallyDeleted, bool _partOfOtherProducts)
		{
			return DeleteUser(_bUpdateDirectoryServer, null, _userId, _pProdId, out _errMsg, out _totallyDeleted, _partOfOtherProducts);
		}
		/// <summary>
		/// Removes the user from the directory server (fully, or only its aliases when
		/// _partOfOtherProducts is set) and then through USM_DeleteUser for the given product.
		/// _totallyDeleted tells whether the procedure removed the user row entirely.
		/// </summary>
		public static bool DeleteUser(bool _bUpdateDirectoryServer, DirectoryServer.DirectoryServerClient _client, long _userId, long _pProdId, out string _errMsg, out bool _totallyDeleted, bool _partOfOtherProducts)
		{
			bool bSuccess = true;
			VxDbClient dbClient = null;
			_errMsg = "";
			_totallyDeleted = false;

			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
					// The id must fit a uint: a negative or oversized id throws here and the
					// method returns false before anything is removed.
					DataTable dt = GetUser(Convert.ToUInt32(_userId)).Tables[0];
					if (_bUpdateDirectoryServer)
					{
						uint dsUserId = 0;
						// Finds the directory server's id for this user from the stored USMId
						// value; no match gives DBNull and leaves dsUserId at 0.
						string query = String.Format(@"SELECT [k_Id] FROM [tblPages] WHERE [Kind]=10020 AND [Name]='USMId' AND [StaticValue]='{0}'", _userId);
						object ou = dbClient.RetrieveScalar(query);
						if (ou != System.DBNull.Value)
						{
							dsUserId = Convert.ToUInt32(ou);
						}

						// With no directory record there is nothing to remove there, and the
						// database delete still runs.
						if (dsUserId != 0)
						{
							if (!_partOfOtherProducts)
							{
								USMCCUser user = new USMCCUser(_client);
                               
                                    bSuccess = user.DeleteUser(dsUserId, ConfigService.Instance.GetString("namingAddress"), dbClient, out _errMsg);
                                
							}
							else
							{
								USMCCUser user = new USMCCUser(_client);
								bSuccess = user.RemoveUserAliases(dsUserId, ConfigService.Instance.GetString("namingAddress"), dbClient, out _errMsg);
							}
						}
					}
					// A failed directory step skips the database delete, so the user stays in the
					// database.
					if (bSuccess)
					{
						int count = 0;
						VxDbParameter[] param = new VxDbParameter[3];
						param[0] = new VxDbParameter(VxDbType.Sql, "@UserId", _userId);
						param[1] = new VxDbParameter(VxDbType.Sql, "@ProdId", _pProdId);
						param[2] = new VxDbParameter(VxDbType.Sql, "@Deleted", count);
						param[2].Direction = ParameterDirection.Output;
						dbClient.ExecuteNonQueryStoredProc("[USM_DeleteUser]", param);
						if (!int.TryParse(param[2].Value.ToString(), out count))
						{
							count = 0;
						}
						// Only an @Deleted value of exactly 1 counts as total deletion; a missing
						// or unparsable value counts as 0. The return value stays true either way.
						_totallyDeleted = (1 == count);
					}
				}
			}
			catch (Exception e)
			{
				bSuccess = false;
				VxLogger.Instance.LogError(String.Format("Could not delete user id {0}: {1}", _userId, e.Message));

			}
			finally
			{
				// Close the connection object
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient = null;
				}
			}

			return bSuccess;
		}
		/// <summary>
		/// Same as ImportCSVUsers with no directory-server client.
		/// </summary>
		public static bool ImportCSVUsersOld(Stream _CSVstream, Stream _XMLstream, ulong _contextId, bool _bUpdateDirectoryServer, out string _errMsg)
		{
			return ImportCSVUsers(_CSVstream, _XMLstream, _contextId, _bUpdateDirectoryServer, null, out _errMsg);
		}
		
		/// <summary>
		/// Imports users from a CSV stream, with an XML stream that maps CSV columns to user
		/// fields. Each line is added through AddUser, so one failing line does not stop the rest.
		/// Returns true only when no line produced an error; _errMsg gathers the messages of the
		/// failed lines.
		/// </summary>
		public static bool ImportCSVUsers(Stream _CSVstream, Stream _XMLstream, ulong _contextId, bool _bUpdateDirectoryServer, DirectoryServer.DirectoryServerClient _client, out string _errMsg)
		{
			bool bSuccess = false;

			XmlNode fields = null;
			bool skipFirstLine = false;
			Hashtable usersFieldPositionMapping = null;

			StreamReader reader = null;
			MemoryStream memStream = null;

			DataSet contextDS = null;

			bool userNameFound = false;

			_errMsg = null;
			try
			{
				// Both streams are required; nothing is read when either is null.
				if (_CSVstream == null || _XMLstream == null)
				{
					_errMsg = "Invalid parameters.";
					return false;
				}

				usersFieldPositionMapping = new Hashtable();

				XmlDocument doc = new XmlDocument();
				// A null XmlResolver stops the loader from fetching any external resources named
				// in the mapping document.
				doc.XmlResolver = null;
				doc.Load(_XMLstream);

				/* Document example
				 * <?xml version="1.0" encoding="utf-8" ?>
				 * <Fields SkipFirstLine="true">
				 *	<Field Name="UserName" Position="1">
				 * </Fields>
				 */

				// Find Fields element
				fields = doc.SelectSingleNode("Fields");
				// The mapping document's root element must be Fields.
				if (fields == null)
				{
					_errMsg = "XML file does not comply to Torrira specifications.";
					return false;
				}

				// read Fields attributes
				if (fields.Attributes.Count > 0)
				{
					XmlAttribute atr = fields.Attributes["SkipFirstLine"];
					if (atr != null)
					{
						string val = atr.Value.Trim().ToLower();
						// SkipFirstLine accepts "true", "yes" or "1" in any case and with
						// surrounding spaces; anything else keeps the header line as data.
						if ("true" == val || "yes" == val || "1" == val)
						{
							skipFirstLine = true;
						}
					}
				}

				// read users fields attributes
				foreach (XmlNode field in fields.ChildNodes)
				{
					// ht is only created by the Name attribute, so Name must come before
					// DefaultValue and Position in each Field element; otherwise setting them
					// throws and the whole import fails.
					Hashtable ht = null;
					// read Field attributes
					foreach (XmlAttribute atr in field.Attributes)
					{
						string name = atr.Name.ToLower().Trim();
						if (String.Compare(name, "Name", true) == 0)
						{
							// A field name already mapped ends the attribute scan for this
							// element, so the first definition wins and the repeat's other
							// attributes are ignored.
							if (usersFieldPositionMapping.ContainsKey(atr.Value))
							{
								break;
							}
							else
							{
								ht = new Hashtable();
								ht.Add("DefaultValue", null);
								ht.Add("Position", null);
								ht.Add("ValueMapping", null);
								// Each field keeps a default value, a 1-based column position and
								// an optional map of replacement values, all null until read.
								usersFieldPositionMapping.Add(atr.Value, ht);

								if (String.Compare(atr.Value, "UserName", true) == 0)
								{
									userNameFound = true;
								}
							}
						}
						else if (String.Compare(name, "DefaultValue", true) == 0)
						{
							ht["DefaultValue"] = atr.Value;
						}
						else if (String.Compare(name, "Position", true) == 0)
						{
							// A non-numeric Position is stored as -1, which later falls outside
							// the column range, so only the default value applies.
							int pos = -1;
							if (!Int32.TryParse(atr.Value, out pos))
							{
								pos = -1;
							}
							ht["Position"] = pos;
						}
					}
					// look for child
					foreach (XmlNode node in field.ChildNodes)
					{
						if (String.Compare(node.Name, "ValueMapping", true) == 0)
						{
							Hashtable map = new Hashtable();
							ht["ValueMapping"] = map;
							foreach (XmlNode childNode in node.ChildNodes)
							{
								if (String.Compare(childNode.Name, "Value", true) == 0)
								{
									string source = null;
									string target = null;
									foreach (XmlAttribute atr in childNode.Attributes)
									{
										if (String.Compare(atr.Name, "Source", true) == 0)
										{
											source = atr.Value;
										}
										else if (String.Compare(atr.Name, "Target", true) == 0)
										{
											target = atr.Value;
										}
									}
									// A Value entry needs both Source and Target; for a repeated
									// Source the first mapping wins.
									if (source != null && target != null && !map.ContainsKey(source))
									{
										map.Add(source, target);
									}
								}
							}
						}
					}
				}

				// Without a UserName field no line could produce a user, so the import stops here.
				if (!userNameFound)
				{
					_errMsg = "Missing 'UserName' definition in XML file.";
					return false;
				}

				// cleanup buffer
				_errMsg = string.Empty;

				// Context settings are loaded once and used for every line's password policy check
				// and domain comparison.
				contextDS = USMContext.GetContext(_contextId);


				// read CSV contents
				using (reader = new StreamReader(_CSVstream))
				{
					string line;

					bool firstTime = true;
					// Disposing the reader at the end of the using block also closes _CSVstream.
					while ((line = reader.ReadLine()) != null)
					{
						if (firstTime)
						{
							firstTime = false;
							if (skipFirstLine)
							{
								// skip first line
								continue;
							}
						}

						// Lines are split on every comma with no quote handling, so a quoted value
						// that holds a comma spans two positions.
						string[] values = line.Split(',');

						if (values.Length > 0)
						{
							string userName = null;

							// Defaults used when a line supplies no password or language: a fixed
							// password and "EN".
							string userPwd = "torrira";
							string userLang = "EN";

							string userDomain = "";
							bool userTrusted = false;
							// browse users fields
							foreach (string field in usersFieldPositionMapping.Keys)
							{
								Hashtable fieldMap = (Hashtable)usersFieldPositionMapping[field];
								if (fieldMap != null)
								{
									string fieldName = field.ToString();
									string val = null;
									// A column value overrides the default when its position is in
									// range: with Position="3" and DefaultValue="x", a line
									// "a,b,c" gives "c", and a line "a,b" gives "x".
									if (fieldMap["DefaultValue"] != null)
									{
										val = (string)fieldMap["DefaultValue"];
									}
									if (fieldMap["Position"] != null)
									{
										int pos = ((int)fieldMap["Position"]) - 1;
										if (pos >= 0 && pos < values.Length)
										{
											val = values[pos];
										}
									}
									// Mapping is applied after the column or default value is
									// chosen and needs an exact, case-sensitive match on Source.
									if (val != null && fieldMap["ValueMapping"] != null)
									{
										Hashtable map = (Hashtable)fieldMap["ValueMapping"];
										if (map.ContainsKey(val))
										{
											val = (string)map[val];
										}
									}
									if (val != null)
									{

										if (String.Compare(fieldName, "password", true) == 0)
										{
											userPwd = val;
										}
										else if (String.Compare(fieldName, "UserName", true) == 0)
										{
											userName = val;
											// User names longer than 50 characters are cut to
											// their first 50.
											if (userName.Length > 50)
											{
												userName = userName.Substring(0, 50);
											}
										}
										else if (String.Compare(fieldName, "UserLanguage", true) == 0)
										{
											userLang = val;
										}
										else if (String.Compare(fieldName, "Trusted", true) == 0)
										{
											// An empty value or 0 clears Trusted, 1 sets it, other
											// numbers leave it unchanged, and non-numeric text
											// throws, failing only this line.
											if (string.IsNullOrEmpty(val) || Convert.ToInt16(val) == 0)
											{
												userTrusted = false;
											}
											else if (Convert.ToInt16(val) == 1)
											{
												userTrusted = true;
											}
										}
										else if (String.Compare(fieldName, "Domain", true) == 0)
										{
											userDomain = val;
										}
									}
								}
							}

							if (userName != null)
							{
								string errMsg = string.Empty;
								ulong userId = 0;
								bool setChangePwdNextLogon = false;
								try
								{
									// A password that breaks the context policy is replaced by an
									// empty one and the user is flagged to change it at next
									// logon.
									if (!USMContext.CheckPasswordAgainstPolicy(contextDS, _contextId, userPwd, out errMsg))
									{
										userPwd = string.Empty;
										setChangePwdNextLogon = true;
									}

                                    // A DBNull context domain becomes an empty string through
                                    // Convert.ToString.
                                    var domain = Convert.ToString(contextDS.Tables[0].Rows[0]["Domain"] ?? "").Trim();
									// A domain other than the context's makes the user Trusted.
									if (!string.IsNullOrEmpty(userDomain) && userDomain.CompareTo(domain) != 0 && !userTrusted)
									{
										userTrusted = true;
									}
									// The context's own domain also makes the user Trusted but
									// stores no domain. When both are empty they compare equal, so
									// the user is marked Trusted with an empty domain.
									if (userDomain.CompareTo(domain) == 0)
									{
										if (!userTrusted)
										{
											userTrusted = true;
										}
										userDomain = "";
									}

									// Imported users are never system users and their passwords
									// may expire; a failure appends AddUser's message.
									if (!AddUser(_bUpdateDirectoryServer, _client, false, _contextId, userName, userPwd, userLang, false,userTrusted, userDomain,out errMsg, out userId))
									{
										userId = 0;
										_errMsg = _errMsg + errMsg + ".";
									}
									else if (setChangePwdNextLogon)
									{
										// The result of forcing the password change is not
										// checked, so the line still counts as imported.
										ForceChangePassword(_bUpdateDirectoryServer, _client, userId, true, out errMsg);
									}
								}
								catch (Exception e)
								{
									// Exceptions from a single line are recorded and the loop
									// continues with the next line.
									_errMsg = _errMsg + " '" + userName + "' ##USM_ImportUserFailed##: " + e.Message + ".";
								}
								// userId stays 0 for both a failed add and an exception, so each
								// failed line also gets the generic failure marker.
								if (userId == 0)
								{
									_errMsg = _errMsg + " '" + userName + "' ##USM_ImportUserFailed##.\n";
								}
							}
						}
					}
				}

				// Any message collected from any line makes the whole import report failure, even
				// though other lines were added.
				bSuccess = (_errMsg == null || _errMsg.Length == 0);
			}
			catch (Exception e)
			{
				// A failure outside the per-line handling replaces every message collected so far.
				_errMsg = e.Message;
				bSuccess = false;
			}
			finally
			{
				if (memStream != null)
				{
					memStream.Close();
				}

				if (reader != null)
				{
					reader.Close();
					reader = null;
				}

				if (contextDS != null)
				{
					contextDS.Clear();
					contextDS.Dispose();
					contextDS = null;
				}
			}

			return bSuccess;
		}
		/// <summary>
		/// Lists the user's groups in the given product that belong to the user's own context, with
		/// each group's roles if any. Returns null on failure.
		/// </summary>
		public static DataSet GetUserGroupsAndRoles(ulong _userId, ulong _prodId)
		{
			DataSet ds = null;
			VxDbClient dbClient = null;
			string query = string.Empty;

			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
					// The outer joins keep groups that have no role, showing them with RoleName ''
					// and RoleId 0; only groups in the same context as the user are listed.
					query = "SELECT c.[ContextName],g.[GroupName], RoleName = CASE WHEN r.[RoleName] IS NULL THEN '' ELSE r.[RoleName] END, c.[ContextId], g.[GroupId], RoleId = CASE WHEN r.[RoleId] IS NULL THEN 0 ELSE r.[RoleId] END, g.[SystemGroup] FROM [USM_User] AS u INNER JOIN [USM_xUserInGroup] AS xug ON xug.[UserId]=u.[UserId] INNER JOIN [USM_UserGroup] AS g ON xug.[GroupId]=g.[GroupId] INNER JOIN [USM_Context] AS c ON g.[ContextId]=c.[ContextId] LEFT OUTER JOIN [USM_xGroupInRole] AS xgr ON xgr.[GroupId]=g.[GroupId] LEFT OUTER JOIN [USM_Role] AS r ON xgr.[RoleId]=r.[RoleId] WHERE u.[UserId]="
						+  _userId.ToString() 
						+ " AND g.[ProdId]=" + _prodId.ToString() + " AND u.[ContextId]=g.[ContextId] ORDER BY c.[ContextName],g.[GroupName],r.[RoleName]";

					ds = dbClient.ExecuteQuery(query);
					//Bug Fix 54567 - In Product [Admin] don't display [con01,Administrator_Role_New , AdministratorRoleNew]
					DataRow[] rows = ds.Tables[0].Select("SystemGroup=1 AND RoleId=0");
					// System groups without any role get the display name "AdministratorRole"
					// instead of an empty role name.
					if (rows.Length > 0)
					{
						for (int i = 0; i < rows.Length; i++)
						{
							rows[i].BeginEdit();
							rows[i]["RoleName"] = "AdministratorRole";
							rows[i].EndEdit();
						}
						ds.AcceptChanges();
					}
				}

			}
			catch (Exception e)
			{
				VxLogger.Instance.LogError(String.Format("Could not get user id{0}: {1}", _userId, e.Message));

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
		
		/// <summary>
		/// Gives each listed user a copy of its user row in every listed context where the user id
		/// has no row, then adds the resulting ids to each context's Administrators system group
		/// for the product. Empty lists succeed at once without any database call.
		/// </summary>
		public static bool AddAdminUsersToContexts(
		                            bool _bUpdateDirectoryServer,
                                    ulong _prodId, 
                                    List<ulong> _contextIds, 
                                    List<ulong> _userIds,
                                    out string _errMsg )
		{
			bool bSuccess = false;

			VxDbClient dbClient = DataAccess.CreateDbClient();
			string query = null;
			string errMsg = string.Empty;
			VxDbParameter p = null;
			DataSet usersDs = null;
			DataSet newUsersDs = null;
			Hashtable idsMap = null;
			IDictionaryEnumerator enu = null;

			_errMsg = string.Empty;

			if (_userIds.Count == 0 || _contextIds.Count == 0)
			{
				return true;
			}
			// The transaction opens only after the empty-list check, so that early return leaves
			// nothing open.
			dbClient.BeginTransaction();
			try
			{
				idsMap = new Hashtable();
 
				// idsMap maps each context id to a set (Hashtable keys) of user ids; repeated
				// context or user ids collapse into one entry.
				for (int i = 0; i < _contextIds.Count; i++)
				{
					Hashtable ht = null;
					if (!idsMap.ContainsKey(_contextIds[i]))
					{
						ht = new Hashtable();
						idsMap.Add(_contextIds[i], ht);
					}
					else
					{
						ht = (Hashtable)idsMap[_contextIds[i]];
					}
					for (int j = 0; j < _userIds.Count; j++)
					{
						if (!ht.ContainsKey(_userIds[j]))
						{
							ht.Add(_userIds[j], null);
						}
					}
				}
 
				// Builds a comma-separated id list, e.g. user ids 5 and 9 give "5,9", passed as
				// @Cmd into the dynamic EXEC that loads those user rows.
				for (int j = 0; j < _userIds.Count; j++)
				{
					if (j > 0)
					{
						query += ",";
					}
					query += _userIds[j];
				}
				p = new VxDbParameter(VxDbType.Sql, "@Cmd", query);
				usersDs = dbClient.ExecuteQuery("EXEC ('SELECT * FROM [USM_User]WHERE [UserId] IN (' + @Cmd + ')')", new[] { p });
				query = string.Empty;
 
				// now insert new users
				for (int j = 0; j < _userIds.Count; j++)
				{
					ulong userId = _userIds[j];
					for (int i = 0; i < _contextIds.Count; i++)
					{
						ulong contextId = _contextIds[i];
						// A user id already in this context needs nothing; otherwise a copy of its
						// name, encrypted password and language is inserted into the context.
						DataRow[] existingRows = usersDs.Tables[0].Select("[UserId]=" + userId + " AND [ContextId]=" + contextId);
						if (existingRows.Length == 0)
						{
							// new user
							// it is possible that there are multiple rows based on contexts;
							// we are taking the first one
							existingRows = usersDs.Tables[0].Select("[UserId]=" + userId);
							// Each insert is followed by a SELECT of the new identity and context
							// id, so the batch returns one result table per inserted row.
							query += String.Format("INSERT INTO [USM_User] ([UserName],[Password],[UserLanguage],[SystemUser],[ContextId]) VALUES ('{0}','{1}','{2}',0,{3}); SELECT IDENT_CURRENT('USM_User') AS 'UserId',{3} as 'ContextId';"
							                       , SQLFormat(Convert.ToString(existingRows[0]["UserName"]))
							                       , SQLFormat(Convert.ToString(existingRows[0]["Password"]))
							                       , SQLFormat(Convert.ToString(existingRows[0]["UserLanguage"]))
							                       , contextId);
						}
					}
				}
				if (query.Length > 0)
				{
					newUsersDs = dbClient.ExecuteQuery(query);
					// The inserts are committed here and a fresh transaction starts; the later
					// rollback cannot undo them.
					dbClient.CommitTransaction();
					dbClient.BeginTransaction();
 
					// When anything was inserted, every context's id set is emptied and refilled
					// only from the new rows below, so the group step works on those new ids.
					enu = idsMap.GetEnumerator();
					while (enu.MoveNext())
					{
						ulong contextId = Convert.ToUInt64(enu.Key);
						Hashtable ht = (Hashtable) idsMap[contextId];
						if (ht != null)
						{
							ht.Clear();
						}
						else
						{
							ht = new Hashtable();
						}
					}
 
					// Each result table holds one row: the new UserId and the ContextId it was
					// inserted into.
					foreach (DataTable dt in newUsersDs.Tables)
					{
						ulong contextId = Convert.ToUInt64(dt.Rows[0]["ContextId"]);
						if (idsMap.ContainsKey(contextId))
						{
							ulong userId = Convert.ToUInt64(dt.Rows[0]["UserId"]);
							Hashtable ids = (Hashtable)idsMap[contextId];
							if (!ids.ContainsKey(userId))
							{
								ids.Add(userId, null);
							}
						}
					}
				}
 
				// assign users to administrators' valid user otherwise they can not see anything
				query = string.Empty;
				// Comma-separated context id list for the IN clause, built the same way as the
				// user id list.
				for (int i = 0; i < _contextIds.Count; i++)
				{
					if (i > 0)
					{
						query += ",";
					}
					query += _contextIds[i];
				}
				// Only the Administrators system group of the given product is looked up in each
				// listed context.
				query  = String.Format(@"SELECT * FROM [USM_UserGroup] WHERE [GroupName]='Administrators' AND [SystemGroup]=1 AND [ContextId] IN ({0}) AND [ProdId]={1}", query, _prodId);
				DataSet ds = dbClient.ExecuteQuery(query);
				foreach (DataRow dr in ds.Tables[0].Rows)
				{
					ulong groupId = Convert.ToUInt64(dr["GroupId"]);
					ulong contextId = Convert.ToUInt64(dr["ContextId"]);
					List<ulong> ids = new List<ulong>();
					enu = ((Hashtable)idsMap[contextId]).GetEnumerator();
					while (enu.MoveNext())
					{
						ids.Add( Convert.ToUInt64(enu.Key));
					}

					// Any failure to add users, or to mirror the assignment on the directory
					// server when requested, throws and sends control to the rollback below.
					if (!USMGroup.AddUsersToGroup(_bUpdateDirectoryServer,groupId, ids.ToArray(), false, out errMsg))
					{
						throw (new Exception(errMsg));
					}
					if (_bUpdateDirectoryServer && !USMGroup.AssignUsersToGroupCC(groupId, ids.ToArray(), out errMsg))
					{
						throw (new Exception(errMsg));
					}
					// Success needs at least one Administrators group; when no such group exists
					// the method returns false with an empty message.
					bSuccess = true;
				}
			}
			catch (Exception e)
			{
				// The rollback covers only work after the mid-method commit; inserted user rows
				// stay.
				_errMsg = e.Message;
				bSuccess = false;
				VxLogger.Instance.LogError(String.Format("Could not add users to contexts: {0}", e.Message));
				dbClient.RollBackTransaction();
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

			return bSuccess;
		}

		/// <summary>
		/// Assigns a user to groups, first on the directory server through USMCCUserGroup and then
		/// in USM_xUserInGroup, optionally removing all existing memberships first. A zero user id
		/// succeeds without doing anything.
		/// </summary>
		public static bool AddUserGroups(DirectoryServer.DirectoryServerClient _client, int userId, int[] USMgroupIds, int[] CCgroupIds, bool emptyUserGroupsFirst, out string errMsg)
		{
			bool bSuccess = false;
			VxDbClient dbClient = null;
			string query = string.Empty;
			errMsg = string.Empty;

			if (userId == 0)
			{
				return true;
			}

			try
			{
				USMCCUserGroup usrGrp = new USMCCUserGroup(_client);
				// The group id arrays are converted to ulong for the directory call; this result
				// stands only when no SQL is run below.
				bSuccess = usrGrp.AssignUserToGroups((ulong)userId, USMgroupIds.Select(x => Convert.ToUInt64(x)).ToArray(), CCgroupIds.Select(x => Convert.ToUInt64(x)).ToArray(), ConfigService.Instance.GetString("namingAddress"), DataAccess.CreateDbClient(), out errMsg);

				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
					// emptyUserGroupsFirst prepends a delete of all the user's memberships, so the
					// listed groups replace rather than extend them.
					if (emptyUserGroupsFirst)
					{
						query = string.Format("DELETE [USM_xUserInGroup] WHERE [UserId]={0};", userId);
					}
					else
					{
						query = string.Empty;
					}
					if (USMgroupIds != null)
					{
						for (int i = 0; i < USMgroupIds.Length; i++)
						{
							// Each group is inserted only if it exists and the membership is not
							// already there, so repeats and unknown ids are skipped. For user 7
							// and group 3: IF EXISTS group 3 AND NOT EXISTS (3,7) INSERT (7,3).
							query += string.Format("IF EXISTS (SELECT 1 FROM [USM_UserGroup] WHERE [GroupId]={0})", USMgroupIds[i]);
							query += string.Format(" AND NOT EXISTS (SELECT 1 FROM [USM_xUserInGroup] WHERE [GroupId]={0} AND [UserId]={1})", USMgroupIds[i], userId);
							query += string.Format(" INSERT INTO [USM_xUserInGroup] (UserId,GroupId) VALUES ({0},{1});", userId, USMgroupIds[i]);
						}
					}
					if (query.Length > 0)
					{
						// The delete and all inserts run as one transaction, so a failure leaves
						// the old memberships in place.
						dbClient.BeginTransaction();
						try
						{
							bSuccess = dbClient.ExecuteNonQuery(query);
							if (bSuccess)
							{
								dbClient.CommitTransaction();
							}
							else
							{
								dbClient.RollBackTransaction();
								errMsg = string.Format("Could not update users of group id {0}", userId);
								VxLogger.Instance.LogError(errMsg);
							}
						}
						catch (Exception e)
						{
							dbClient.RollBackTransaction();
							throw e;
						}
						// A failed batch returns false with the message already set.
						if (!bSuccess)
						{
							return false;
						}
					}
				}
			}
			catch (Exception e)
			{
				// Messages are appended, keeping anything already set by the directory call.
				bSuccess = false;
				errMsg += e.Message;
				errMsg += "\n";
				VxLogger.Instance.LogError(String.Format("Could not update groups for user id {0}: {1}", userId, e.ToString()));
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

			return bSuccess;
		}
		/// <summary>
		/// Runs USM_GetUserTreePermissionList for the user and language and returns its DataSet, or
		/// null with _errMsg set on failure.
		/// </summary>
		public static DataSet GetUserPermissionsList(ulong _userId, ulong _contextId, string _contextName, string _language, string _productName, out string _errMsg)
		{
			DataSet returnDS = null;
			DataSet dsResults = null;
			DataSet dsUserPerm = null;
			VxDbClient dbClient = null;

			_errMsg = string.Empty;
			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
					// Bug Fix: 38096 Random Language on USM Product
					string language = _language;
					// Languages shorter than four characters get "00" appended: "EN" becomes
					// "EN00", a four-character code is left as is, and a one-character code gets
					// only one pad.
					if (language.Length < 4)
					{
						language += "00";
					}
					VxDbParameter[] parameters = new VxDbParameter[2];
					parameters[0] = new VxDbParameter(VxDbType.Sql, "@usmUserId", (long)_userId);
					parameters[1] = new VxDbParameter(VxDbType.Sql, "@Language", language);
					returnDS = dbClient.ExecuteStoredProc("USM_GetUserTreePermissionList", parameters);
				}
			}
			catch (Exception e)
			{
				VxLogger.Instance.LogError(String.Format("GetUserPermissionsList exception: {0}", e.Message));
				_errMsg = e.Message;
				returnDS = null;
			}
			finally
			{
				if (dsResults != null)
				{
					dsResults.Clear();
					dsResults.Dispose();
					dsResults = null;
				}
				if (dsUserPerm != null)
				{
					dsUserPerm.Clear();
					dsUserPerm.Dispose();
					dsUserPerm = null;
				}
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient = null;
				}
			}
			return returnDS;
		}
		
		/// <summary>
		/// Like GetUserPermissionsList, limited to one object of the given type through
		/// USM_GetUserTreePermissionListForObject.
		/// </summary>
		public static DataSet GetUserPermissionsListForObject(ulong _userId, ulong _objectId, int _objectType , ulong _contextId, string _contextName, string _language, string _productName, out string _errMsg)
		{
			DataSet returnDS = null;
			DataSet dsResults = null;
			DataSet dsUserPerm = null;
			VxDbClient dbClient = null;

			_errMsg = string.Empty;
			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
					// Bug Fix 38096 Random Language on USM Product
					string language = _language;
					if (language.Length < 4)
					{
						language += "00";
					}
					VxDbParameter[] parameters = new VxDbParameter[5];
					parameters[0] = new VxDbParameter(VxDbType.Sql, "@usmUserId", (long)_userId);
					parameters[1] = new VxDbParameter(VxDbType.Sql, "@ObjId", (long)_objectId);
					parameters[2] = new VxDbParameter(VxDbType.Sql, "@Language", language);
					// @SourceId is 2 for app-space and export-schedule objects and 1 for every
					// other type.
					parameters[3] = new VxDbParameter(VxDbType.Sql, "@SourceId", _objectType == (int)Torrira.USM.Model.ObjectType.APPSPACE || _objectType == (int)Torrira.USM.Model.ObjectType.EXPORTSCHEDULE ? 2 : 1);
					parameters[4] = new VxDbParameter(VxDbType.Sql, "@ObjType", _objectType);

					returnDS = dbClient.ExecuteStoredProc("USM_GetUserTreePermissionListForObject", parameters);
				}
			}
			catch (Exception e)
			{
				VxLogger.Instance.LogError(String.Format("GetUserPermissionsListForObject exception: {0}", e.Message));
				_errMsg = e.Message;
				returnDS = null;
			}
			finally
			{
				if (dsResults != null)
				{
					dsResults.Clear();
					dsResults.Dispose();
					dsResults = null;
				}
				if (dsUserPerm != null)
				{
					dsUserPerm.Clear();
					dsUserPerm.Dispose();
					dsUserPerm = null;
				}
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient = null;
				}
			}
			return returnDS;
		}

		/// <summary>
		/// True when USM_IsUserAdministrator2 reports a nonzero count for the user, product and
		/// context; false on any failure.
		/// </summary>
		public static bool IsUserAdministrator(long contextId, long productId, long userId)
		{
			VxDbClient dbClient = null;
			bool admin = false;

			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
					int count = 0;
					VxDbParameter[] param = new VxDbParameter[4];
					param[0] = new VxDbParameter(VxDbType.Sql, "@ContextId", contextId);
					param[1] = new VxDbParameter(VxDbType.Sql, "@ProductId", productId);
					param[2] = new VxDbParameter(VxDbType.Sql, "@UserId", userId);
					param[3] = new VxDbParameter(VxDbType.Sql, "@Cnt", count);
					param[3].Direction = ParameterDirection.Output;
					dbClient.ExecuteNonQueryStoredProc("[USM_IsUserAdministrator2]", param);

					if (int.TryParse(param[3].Value.ToString(), out count) && 0 != count)
					{
						admin = true;
					}
				}
			}
			catch (Exception e)
			{
				VxLogger.Instance.LogError(String.Format("IsUserAdministrator exception: {0}", e.Message));
				admin = false;
			}
			finally
			{
				// Close the connection object
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient = null;
				}
			}

			return admin;
		}


		/// <summary>
		/// Reads the SystemUser flag of one user; a missing row, a missing client or any error
		/// gives false.
		/// </summary>
		public static bool IsSystemUser(long userId)
		{
			VxDbClient dbClient = null;
			DataSet ds = null;
			bool systemUser = false;
            string query = null;

			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
                    query="SELECT SystemUser FROM [USM_User] u WHERE u.[UserId]=" + userId.ToString();
					ds = dbClient.ExecuteQuery(query);
					// An empty result is logged with the query text and counts as not a system
					// user.
					if (ds != null && ds.Tables.Count>0 && ds.Tables[0].Rows.Count >0)
					{
						// A DBNull SystemUser value throws in Convert.ToBoolean and ends as false
						// through the catch.
						systemUser = Convert.ToBoolean(ds.Tables[0].Rows[0]["SystemUser"]);
					}
                    else
                    {
                        VxLogger.Instance.LogError("IsSystemUser - Query :'"+query+"' return null or Empty DataSet");
                    }
				}
                else
                {
                    VxLogger.Instance.LogError("IsSystemUser - null dbClient");
                }

			}
			catch (Exception e)
			{
				VxLogger.Instance.LogError(String.Format("IsUserAdministrator exception: {0}", e.Message));
				systemUser = false;
			}
			finally
			{
                if (ds != null)
                {
                    ds.Clear();
                    ds.Dispose();
                    ds = null;
                }

                // Close the connection object
                if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient = null;
				}
			}

			return systemUser;
		}
		
		// if the user is in the system group named [Administrators] of
		// the product called [Command Center] then it is an ADMIN
		public static bool IsAdministrator(ulong _userId, string _productName)
		{
			VxDbClient dbClient = null;
			bool bAdmin = false;
			string query = null;
			
			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
	                // Counts memberships in the Administrators system group of the product fixed
	                // in the query text; any count above zero means administrator.
	                query = "SELECT COUNT(*) FROM [USM_xUserInGroup] AS xug INNER JOIN [USM_UserGroup] AS g ON g.[GroupId]=xug.[GroupId] "+"INNER JOIN [USM_Product] AS p ON p.[ProdId]=g.[ProdId] INNER JOIN [USM_User] AS u ON u.[UserId]=xug.[UserId] WHERE g.[SystemGroup]=1 AND g.[GroupName]='Administrators' AND p.[ProductName]='Command Center' AND u.[UserId]="
						+ _userId.ToString();
					object o = dbClient.RetrieveScalar(query);
					if (o != null && Convert.ToInt32(o) > 0)
					{
						bAdmin = true;
					}
				}

			}
			catch (Exception e)
			{
				VxLogger.Instance.LogError(String.Format("IsAdministrator exception: {0}", e.Message));
				bAdmin = false;
			}
			finally
			{
				// Close the connection object
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient = null;
				}
			}

			return bAdmin;
		}
		
		/// <summary>
		/// Same as ChangePassword with no directory-server client.
		/// </summary>
		public static bool ChangePasswordOld(bool _bUpdateDirectoryServer, string _contextName, string _userName, string _userNewPwd, string _userOldPwd, out string _errMsg)
		{
				return ChangePassword(_bUpdateDirectoryServer,null, _contextName, _userName, _userNewPwd, _userOldPwd, out _errMsg);
		}
		/// <summary>
		/// Changes a password after checking the old one and the context's policy, clears the
		/// change-at-next-logon flag and restarts password age. Optionally syncs the user to the
		/// directory server.
		/// </summary>
		public static bool ChangePassword(bool _bUpdateDirectoryServer, DirectoryServer.DirectoryServerClient _client,string _contextName, string _userName, string _userNewPwd, string _userOldPwd, out string _errMsg)
		{
			bool bSuccess = false;
			VxDbClient dbClient = null;
			string cmd = string.Empty;
			DataSet ds = null;
			ulong contextId = 0;
			ulong userId = 0;
			_errMsg = string.Empty;

			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
					string pwd = string.Empty;
					string currentPwd = string.Empty;
					VxDbParameter[] param = new VxDbParameter[2];
					param[0] = new VxDbParameter(VxDbType.Sql, "@ContextName", _contextName);
					param[1] = new VxDbParameter(VxDbType.Sql, "@UserName", _userName);
					// The user is found by context name and user name; when several rows match,
					// the first is used.
					ds = dbClient.ExecuteStoredProc("[USM_GetUserByNames]", param);
					if (ds.Tables[0].Rows.Count == 0)
					{
						_errMsg = "##USM_UnknownUser##: " + _userName;
						return false;
					}
					contextId = Convert.ToUInt64(ds.Tables[0].Rows[0]["ContextId"]);
					userId = Convert.ToUInt64(ds.Tables[0].Rows[0]["UserId"]);
					string oldPwd = ds.Tables[0].Rows[0]["Password"].ToString();
					// The old password is encrypted and compared with the stored ciphertext; this
					// works because ECB with the fixed key always gives the same output for the
					// same input.
					DESEncrypt(_userOldPwd, out pwd);
					if (string.Compare(oldPwd, pwd) != 0)
					{
						_errMsg = "Invalid authentication";
						return false;
					}
					// The policy check fills _errMsg with its own message when the new password is
					// rejected.
					if (!USMContext.CheckPasswordAgainstPolicy(contextId, _userNewPwd, out _errMsg))
					{
						return false;
					}
					DESEncrypt(_userNewPwd, out pwd);
					// A successful change clears ChgPwdNextLogon and resets PasswordCreationDate,
					// which clears both expiry conditions in CheckPasswordExpired.
					cmd = String.Format(@"UPDATE [USM_User] SET [Password]='{0}',[PasswordCreationDate]=GETUTCDATE(),[ChgPwdNextLogon]=0 WHERE [UserId]={1}", SQLFormat(pwd), userId);
					bSuccess = dbClient.ExecuteNonQuery(cmd);
					if (!bSuccess)
					{
						_errMsg = string.Format("Could not update user: '{0}'", _userName);
					}
					else if (_bUpdateDirectoryServer)
					{
						
						// The directory result replaces the database result; early returns above
						// still pass through finally.
						USMCCUser user = new USMCCUser(_client);
						bSuccess = user.ModifyUser(userId, ConfigService.Instance.GetString("namingAddress"), dbClient, out _errMsg);
					}
				}
			}
			catch (Exception e)
			{
				bSuccess = false;
				VxLogger.Instance.LogError(String.Format("Could not update user '{0}': {1}", _userName, e.Message));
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
					dbClient = null;
				}
			}

			return bSuccess;
		}

		/// <summary>
		/// Returns true when the check could be made and reports expiry in _passwordExpired. An
		/// unknown user or a Trusted user counts as checked and not expired.
		/// </summary>
		public static bool CheckPasswordExpired(string _contextName, string _userName, out bool _passwordExpired, out string _errMsg)
		{
			bool bSuccess = false;
			VxDbClient dbClient = null;
			string cmd = string.Empty;
			DataSet ds = null;
			_errMsg = string.Empty;
			_passwordExpired = false;
			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
					cmd = "SELECT ctx.[PolicyEnabled],ctx.[PasswordAge],u.[PasswordCreationDate],u.[PasswordNeverExpires],u.[ChgPwdNextLogon],isnull(u.[Trusted],0) as [Trusted] FROM [USM_Context]  AS ctx INNER JOIN [USM_User] AS u ON u.[ContextId]=ctx.[ContextId]" +
						String.Format(@" WHERE ctx.[ContextName]='{0}' AND u.[UserName]='{1}'", SQLFormat(_contextName ?? ""), SQLFormat(_userName ?? ""));
					ds = dbClient.ExecuteQuery(cmd);
					// No matching user is not an error: true is returned with _passwordExpired
					// false.
					if (ds.Tables[0].Rows.Count == 0)
					{
						return true;
					}
					// Trusted users are authenticated elsewhere, so their local password never
					// expires here.
					if (Convert.ToBoolean(ds.Tables[0].Rows[0]["Trusted"]))
					{
						return true;
					}

					// A pending forced change counts as expired, whatever the age settings say.
					if (ds.Tables[0].Rows[0]["ChgPwdNextLogon"] != System.DBNull.Value && Convert.ToBoolean(ds.Tables[0].Rows[0]["ChgPwdNextLogon"]))
					{
						_passwordExpired = true;
						return true;
					}
					// Age is checked only when the policy is enabled, the user's password may
					// expire and a creation date exists.
					if (ds.Tables[0].Rows[0]["PasswordNeverExpires"] != System.DBNull.Value && !Convert.ToBoolean(ds.Tables[0].Rows[0]["PasswordNeverExpires"]) && ds.Tables[0].Rows[0]["PolicyEnabled"] != System.DBNull.Value && Convert.ToBoolean(ds.Tables[0].Rows[0]["PolicyEnabled"]) && ds.Tables[0].Rows[0]["PasswordCreationDate"] != System.DBNull.Value)
					{
						int iAge = 0;
						if (ds.Tables[0].Rows[0]["PasswordAge"] != System.DBNull.Value && !int.TryParse(ds.Tables[0].Rows[0]["PasswordAge"].ToString(), out iAge))
						{
							iAge = 0;
						}
						// With PasswordAge 30 and a password created 31 days ago, creation plus 30
						// days is before now, so it is expired; an age of 0 or a missing age never
						// expires.
						if (iAge > 0 && Convert.ToDateTime(ds.Tables[0].Rows[0]["PasswordCreationDate"]) + new TimeSpan(iAge, 0, 0, 0) < DateTime.UtcNow)
						{
							_passwordExpired = true;
						}
					}
					// Reaching the end means the check ran; false is returned only after an
					// exception or when no client could be made.
					return true;
				}
			}
			catch (Exception e)
			{
				bSuccess = false;
				VxLogger.Instance.LogError(String.Format("Could not check password for user {0}: {1}", _userName, e.Message));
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
					dbClient = null;
				}
			}

			return bSuccess;
		}
		
		/// <summary>
		/// Same as ForceChangePassword with no directory-server client.
		/// </summary>
		public static bool ForceChangePasswordOld(bool _bUpdateDirectoryServer, ulong _userId, bool _bForce, out string _errMsg)
		{
				return ForceChangePassword(_bUpdateDirectoryServer,null,_userId, _bForce, out _errMsg);
		}		
		
		/// <summary>
		/// Sets or clears the change-at-next-logon flag and optionally mirrors it on the directory
		/// server.
		/// </summary>
		public static bool ForceChangePassword(bool _bUpdateDirectoryServer, DirectoryServer.DirectoryServerClient _client,ulong _userId, bool _bForce, out string _errMsg)
		{
			bool bSuccess = false;
			VxDbClient dbClient = null;
			string cmd = string.Empty;
			DataSet ds = null;
			_errMsg = string.Empty;

			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
					cmd = String.Format(@"UPDATE [USM_User] SET [ChgPwdNextLogon]={0} WHERE [UserId]={1}"
						, (_bForce == true ? 1 : 0)
						, _userId);
					// The database update's own result is ignored; success then depends only on
					// the directory call, when one is made.
					dbClient.ExecuteNonQuery(cmd);
					bSuccess = true;
					if (_bUpdateDirectoryServer)
					{
						USMCCUser user = new USMCCUser(_client);
						bSuccess = user.ForceChangePassword(_userId, ConfigService.Instance.GetString("namingAddress"), dbClient, out _errMsg,_bForce);
					}
				}
			}
			catch (Exception e)
			{
				bSuccess = false;
				VxLogger.Instance.LogError(String.Format("Could not update user Id {0}: {1}", _userId, e.Message));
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
					dbClient = null;
				}
			}

			return bSuccess;
		}		
		
		/// <summary>
		/// True when the user belongs to any group of a product whose name differs from
		/// _currentProduct. Returns true when no client could be made or an error occurs.
		/// </summary>
		public static bool IsUserPartofOtherProducts(ulong _userId, string _currentProduct)
		{
			bool found = true;
			VxDbClient dbClient = null;
			string query = null;

			try
			{
				dbClient = DataAccess.CreateDbClient();
				if (dbClient != null)
				{
					query  = String.Format(@"SELECT COUNT(DISTINCT g.[GroupId]) FROM [USM_xUserInGroup] AS x INNER JOIN [USM_User] AS u ON u.[UserId]=x.[UserId] INNER JOIN [USM_UserGroup] AS g ON g.[GroupId]=x.[GroupId] INNER JOIN [USM_Product] AS p ON p.[ProdId]=g.[ProdId] WHERE u.[UserId]={0} AND p.[ProductName] <> '{1}'",
						_userId, SQLFormat(_currentProduct ?? ""));
					// Cleared only once a query is about to run, so a null db client leaves the
					// result true.
					found = false;
					object o = dbClient.RetrieveScalar(query);
					if (o != DBNull.Value)
					{
						uint count = 0;
						if (uint.TryParse(o.ToString(), out count) && count > 0)
						{
							found = true;
						}
					}
				}
			}
			catch (Exception e)
			{
				// On error the user is assumed to belong to other products.
				found = true;
				VxLogger.Instance.LogError(String.Format("IsUserPartofOtherProducts {0} exception: {1}", _userId, e.Message));
			}
			finally
			{
				// Close the connection object
				if (dbClient != null)
				{
					dbClient.CloseConnection();
					dbClient.Dispose();
					dbClient = null;
				}
			}

			return found;
		}
	}
}
