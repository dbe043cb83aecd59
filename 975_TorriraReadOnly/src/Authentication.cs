/*
 * Authenticates a user against database tables and provides related lookups: password-expiry
 * status, password-policy checks, a remote agent phone number, workstation ids and the context
 * count. AuthenticateUser reads the user row through QueryUserInfo, then follows one of two paths.
 * Users not flagged Trusted have their stored password decrypted by getClearPassword, optionally
 * hashed, compared with the caller's value and then checked by the private CheckPasswordExpired.
 * Trusted users are checked against a domain over LDAP instead. Each public method opens its own
 * VxDbClient, logs failures instead of throwing, and releases the client and any DataSet in a
 * finally block.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.IO;

using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;
using Torrira.USM.LDAP;

namespace Torrira.ReadOnly
{
    /// <summary>
    /// Holds only static members, so every call is independent and no state is shared beyond the
    /// fixed decryption key.
    /// </summary>
    public class Authentication
    {
        /// <summary>
        /// Validate an user
        /// </summary>
        static public int AuthenticateUser(string _cnxString, string _userName, string _password, ref string _context, string _hashAlgo, string _saltValue, out uint _userId, out string _userLang, out string _userPwd, out bool isADRegistered)
        {
            //SHA1 algo. results
            byte[] bytepwd = null;
            byte[] result = null;
            string strhashresult = string.Empty;

            string clearPwd = "";

            VxDbClient _dbClient = null;
            DataSet _ds = null;

            // Return code:
            int rc = -1;    // error

            // The out values are set before any early return, so callers always get defaults (0,
            // "EN", empty, false). The return codes are -1 for any failure, 0 for a valid login, 1
            // when more than one row matches the user and context, and 2 when the password is
            // valid but has expired.
            _userId = 0;
            _userLang = "EN";
            _userPwd = string.Empty;
            isADRegistered = false;

            try
            {
                // Nothing has been opened yet at this point, so the finally block has nothing to
                // release.
                if (string.IsNullOrEmpty(_cnxString))
                {
                    VxLogger.Instance.LogError("AuthenticateUser: no connection string.");
                    return rc;
                }

                // The client and the DataSet are released in the finally block on every return
                // path, including the early returns below.
                _dbClient = new VxDbClient(VxDbType.Sql, _cnxString);

                // Attempt to retrieve the user info from the tables
                _ds = QueryUserInfo(_dbClient, _userName, _context, out isADRegistered);
                // A null result from QueryUserInfo means both of its queries failed, and it is
                // treated the same as an unknown user.
                if (_ds == null || _ds.Tables.Count == 0 || _ds.Tables[0].Rows.Count == 0)
                {
                    VxLogger.Instance.LogError("AuthenticateUser: No entry defined for user '" + _userName + "' in the database");
                    return rc;
                }
                else if (_ds.Tables[0].Rows.Count > 1)
                {
                    // Several rows can match when the caller passes an empty context, because
                    // QueryUserInfo then only excludes the System context. The caller must pick a
                    // context and call again.
                    return 1;     // Multiple database entries for this context/user combination
                }

                // The order matters. When QueryUserInfo fell back to its reduced query,
                // isADRegistered is false and the row has no Trusted column, so the short-circuit
                // stops IsNull("Trusted") from throwing. A null or false Trusted value also sends
                // the user down the password path.
                if (!isADRegistered || _ds.Tables[0].Rows[0].IsNull("Trusted") || !Convert.ToBoolean(_ds.Tables[0].Rows[0]["Trusted"]))
                {
                    // Clearing the flag means the expiration check further down always runs for
                    // users on this path.
                    isADRegistered = false;
                    // A decryption failure throws out of getClearPassword and ends in the outer
                    // catch with -1. The decrypted password is also returned to the caller through
                    // _userPwd.
                    clearPwd = getClearPassword(_ds.Tables[0].Rows[0]["Password"].ToString());
                    _userPwd = clearPwd;
                    // The user id returned is the tblPages k_Id linked through the USMId entry,
                    // not the USM_User UserId.
                    _userId = Convert.ToUInt32(_ds.Tables[0].Rows[0]["k_Id"]);
                    // The caller's context is replaced by the row's actual context name, which
                    // fills it in when the caller passed an empty context.
                    _context = _ds.Tables[0].Rows[0]["ContextName"].ToString();
                    _userLang = _ds.Tables[0].Rows[0]["UserLanguage"].ToString();

                    // _hashAlgo tells how the caller prepared _password, so the stored password is
                    // transformed the same way before the two are compared.
                    if (!string.IsNullOrEmpty(_hashAlgo))
                    {
                        if (string.Compare(_hashAlgo, "sha1", true) == 0)
                        {
                            // Encrypt it in SHA1 ...
                            SHA1CryptoServiceProvider shA1CryptoServiceProvider = new SHA1CryptoServiceProvider();
                            string val = null;
                            try
                            {
                                // For example, salt "ab" and password "pw" hash the UTF-8 bytes of
                                // "abpw". The salt goes first, with no separator.
                                if (!string.IsNullOrEmpty(_saltValue))
                                {
                                    // Using salt value
                                    val = _saltValue + clearPwd;
                                }
                                else
                                {
                                    val = clearPwd;
                                }
                                bytepwd = Encoding.UTF8.GetBytes(val);
                                // SHA-1 always yields 20 bytes, so the string built below is 40
                                // hex characters.
                                result = shA1CryptoServiceProvider.ComputeHash(bytepwd);

                                strhashresult = string.Empty;
                                for (int i = 0; i < result.Length; i++)
                                {
                                    // "X2" pads each byte to two digits, so 0x0A becomes "0A"
                                    // rather than "A" and the length stays fixed.
                                    strhashresult += result[i].ToString("X2");
                                }
                                // MS returned hex in uppercase, but in Java they are in lowercase, so match the case so that they are consistent
                                strhashresult = strhashresult.ToLower();
                            }
                            catch (Exception err)
                            {
                                VxLogger.Instance.LogError("AuthenticateUser: Exception in SHA1: " + err.Message);
                                return rc;
                            }
                        }
                        else if (string.Compare(_hashAlgo, "blank", true) == 0)
                        {
                            // With "blank", the caller is expected to send the clear password
                            // itself.
                            strhashresult = clearPwd;
                        }
                        else
                        {
                            // Unknown Algorithm -> generate an error!
                            VxLogger.Instance.LogError("AuthenticateUser: Unknown hash algorithm : " + _hashAlgo);
                            return rc;
                        }
                    }
                    else
                    {
                        // Should never been called from one of our application!
                        strhashresult = _ds.Tables[0].Rows[0]["Password"].ToString();
                    }

                    // Verify that the passwords match
                    if (string.Compare(strhashresult, _password) != 0)
                    {
                        // Compare the 2 passwords
                        VxLogger.Instance.LogMessage("AuthenticateUser " + _userName + " fail! Invalid password. Hash algo is: " + _hashAlgo);
                        return rc;
                    }
                    // Password Match
                    else
                    {
                        // The login is valid from here on. The code can only be changed to 2
                        // (expired) or back to -1 if the expiry check itself fails.
                        rc = 0;
                        // NOTE: Passed the validation, now we need to check if the password has been expired
                        bool passwordIsExpired = false;
                        string errmsg = null;

                        // Only applicable to non AD registered users
                        if (!isADRegistered)
                        {
                            // Verify if the password needs to be changed ... 
                            if (!CheckPasswordExpired(_ds, out passwordIsExpired, out errmsg))
                            {
                                VxLogger.Instance.LogMessage("AuthenticateUser " + _userName + ": error checking password expiration : " + errmsg);
                                // A failed expiry check rejects the login even though the password
                                // matched.
                                return rc = -1;
                            }
                            else
                            {
                                if (passwordIsExpired)
                                {
                    // Code 2 tells the caller that the credentials are correct but a password
                    // change is required.
                    rc = 2;   // Valid, password has expire
                }
            }
        }
    }
                }
                else
                {
                    // Active directory support -- call LDAP
                    VxLogger.Instance.LogMessage("AuthenticateUser LDAP support for user " + _userName);

                    // The user's own domain takes priority. The context's domain is used only when
                    // UserDomain is an empty string.
                    string _domainName = _ds.Tables[0].Rows[0]["UserDomain"].ToString().Length > 0 ? _ds.Tables[0].Rows[0]["UserDomain"].ToString() : _ds.Tables[0].Rows[0]["ContextDomain"].ToString();

                    ILdapAuthentication _ldapAuth = new LdapAuthentication();
                    _ldapAuth.Domain = _domainName;
                    // _password goes to LDAP unchanged, so only a clear password can succeed here,
                    // which is what the warning below reports.
                    int _ldapResult = _ldapAuth.AuthenticateUserToDomain(_userName, _password);
                    // A successful LDAP login returns 0 straight away. Password expiry is not
                    // checked for these users, and _userPwd receives the caller's value.
                    if (_ldapResult == (int)LdapResult.LE_USER_PASS_OK)
                    {
                        _userId = Convert.ToUInt32(_ds.Tables[0].Rows[0]["k_Id"]);
                        _context = _ds.Tables[0].Rows[0]["ContextName"].ToString();
                        _userLang = _ds.Tables[0].Rows[0]["UserLanguage"].ToString();
                        _userPwd = _password;
                        VxLogger.Instance.LogMessage("User: " + _userName + " authenticate through LDAP, for Domain: " + _domainName);
                        return rc = 0;
                    }
                    else
                    {
                        // The two credential codes are separated from other results only for the
                        // log message. Every failure returns -1.
                        if (_ldapResult == (int)LdapResult.LE_INVALID_CREDENTIALS || _ldapResult == (int)LdapResult.LE_E_LOGON_FAILURE)
                        {
                            VxLogger.Instance.LogMessage("User: " + _userName + " FAIL to authenticate through LDAP, for Domain: " + _domainName + "; Bad username/password!");
                        }
                        else
                        {
                            VxLogger.Instance.LogMessage("User: " + _userName + " FAIL to authenticate through LDAP, for Domain: " + _domainName + " internal error: " + _ldapResult);
                        }
                        // The warning is also logged when _hashAlgo is null or empty, since only
                        // an exact case-insensitive "blank" skips it.
                        if (string.Compare(_hashAlgo, "blank", true) != 0)
                        {
                            VxLogger.Instance.LogWarning("--> An hashed password can't be used for LDAP validation!");
                        }
                        return rc = -1;
                    }
                }
            } catch (Exception err) {
                // Any exception, including bad column values in Convert calls or a decryption
                // error, ends as -1.
                VxLogger.Instance.LogMessage("AuthenticateUser exception: " + err.ToString());
                rc = -1;
            } finally
            {
                // The finally block runs after the early returns inside the try as well, so
                // nothing leaks on those paths.
                if (_ds != null)
                {
                    _ds.Clear();
                    _ds.Dispose();
                    _ds = null;
                }
                if (_dbClient != null)
                {
                    _dbClient.Dispose();
                    _dbClient = null;
                }
            }
            return rc;
        }

        /// <summary>
        /// Query user information
        /// </summary>
        static private DataSet QueryUserInfo(VxDbClient _dbClient, string _userName, string _context, out bool isADRegistered)
        {
            // The two flags record whether the first query, which includes the Trusted and Domain
            // columns, had to be abandoned.
            bool useTrusted = true;
            bool needRetry = false;
            string sQuery = "";
            DataSet _ds = null;
            try
            {
                // DISTINCT merges identical rows, so AuthenticateUser's count of more than one row
                // means the rows really differ, for example across contexts. The user is linked to
                // tblPages where StaticValue equals the user id rendered as trimmed text.
                sQuery = "SELECT DISTINCT u.[Password],pg.[k_Id],c.[ContextName],u.[UserLanguage],c.[PolicyEnabled],c.[PasswordAge],"
                    + "u.[PasswordCreationDate],u.[PasswordNeverExpires],u.[ChgPwdNextLogon],u.[Trusted], u.[Domain] AS UserDomain, c.[Domain] AS ContextDomain "
                    + "FROM [USM_User] AS u INNER JOIN [USM_Context] AS c ON c.[ContextId]=u.[ContextId] INNER JOIN [tblPages] AS pg ON "
                    + "pg.[StaticValue]=LTRIM(STR(u.[UserId])) WHERE pg.[Kind]=10020 AND pg.[Name]='USMId'"
                    + string.Format(" AND u.[UserName]='{0}'", Utils.SQLFormat(_userName));
                // An empty context matches every context except System, which can return several
                // rows.
                if (!string.IsNullOrEmpty(_context))
                {
                    sQuery += string.Format(" AND c.[ContextName]='{0}'", Utils.SQLFormat(_context));
                }
                else
                {
                    // context ommited -> do not allow the system context!
                    sQuery += " AND [ContextName]<>'System'";
                }
                _ds = _dbClient.ExecuteQuery(sQuery);
            }
            catch (System.Exception err)
            {
                // Any exception triggers the retry, not only a missing column, and the retried
                // result is then treated as coming from a non-Trusted schema.
                needRetry = true;
                _ds = null;
                useTrusted = false;
                VxLogger.Instance.LogError(String.Format("Valdation with Trusted feature fail! Retry without the trusted "
                    + "feature (Active Directory support not implemented in the database) -- {0}", err.Message));
            }

            if (needRetry && !useTrusted)
            {
                try
                {
                    // The reduced query has no Trusted, UserDomain or ContextDomain columns. This
                    // is safe only because isADRegistered is false here and AuthenticateUser then
                    // never reads them.
                    sQuery = "SELECT DISTINCT u.[Password],pg.[k_Id],c.[ContextName],u.[UserLanguage],c.[PolicyEnabled],c.[PasswordAge],"
                        + "u.[PasswordCreationDate],u.[PasswordNeverExpires],u.[ChgPwdNextLogon] FROM [USM_User] AS u INNER JOIN "
                        + "[USM_Context] AS c ON c.[ContextId]=u.[ContextId] INNER JOIN [tblPages] AS pg ON pg.[StaticValue]=LTRIM(STR(u.[UserId])) "
                        + "WHERE pg.[Kind]=10020 AND pg.[Name]='USMId'"
                        + string.Format(" AND u.[UserName]='{0}'", Utils.SQLFormat(_userName));
                    if (!string.IsNullOrEmpty(_context))
                    {
                        sQuery += string.Format(" AND c.[ContextName]='{0}'", Utils.SQLFormat(_context));
                    }
                    else
                    {
                        // context ommited -> do not allow the system context!
                        sQuery += " AND [ContextName]<>'System'";
                    }
                    _ds = _dbClient.ExecuteQuery(sQuery);
                }
                catch (System.Exception err)
                {
                    // After a second failure the method returns null, which AuthenticateUser
                    // reports as no entry for the user.
                    VxLogger.Instance.LogError(String.Format("Exception in QUERY for user info (user = '{0}') -- error {1} ", _userName, err.Message));
                    _ds = null;
                }
            }

            // The flag only says whether the extended query worked. The user's own Trusted value
            // is checked by the caller.
            isADRegistered = useTrusted;
            return _ds;
        }

        /// <summary>
        /// Get clear password
        /// </summary>
        static private string getClearPassword(string _dbPassword)
        {
            // The stored password is decoded in two stages: first from Base64 text to bytes, then
            // by DES decryption of those bytes into a UTF-16 string.
            byte[] to_encrypt = null;
            byte[] encrypted = null;
            DESCryptoServiceProvider desCryptoServiceProvider = null;

            MemoryStream memoryStream = null;
            CryptoStream cryptoStream = null;

            object clearPassword = string.Empty;

            try
            {
                memoryStream = new MemoryStream();
                // Encoding.Default turns the Base64 text into bytes for the transform. Base64 text
                // is ASCII, so any common default encoding gives the same bytes.
                to_encrypt = Encoding.Default.GetBytes(_dbPassword);
                // FromBase64Transform turns the written text into decoded bytes, and these collect
                // in memoryStream.
                cryptoStream = new CryptoStream(memoryStream, new FromBase64Transform(), CryptoStreamMode.Write);
                cryptoStream.Write(to_encrypt, 0, to_encrypt.Length);
                // Closing the CryptoStream flushes the last Base64 block and also closes
                // memoryStream. MemoryStream.ToArray still works after Close.
                cryptoStream.Close();
                cryptoStream = null;
                memoryStream.Close();
                encrypted = memoryStream.ToArray();
                memoryStream = null;

                desCryptoServiceProvider = new DESCryptoServiceProvider();
                // ECB mode ignores the IV, so passing the provider's random IV below has no effect
                // on the result.
                desCryptoServiceProvider.Mode = CipherMode.ECB;
                desCryptoServiceProvider.Padding = PaddingMode.PKCS7;
                memoryStream = new MemoryStream();
                // The decryptor uses the fixed 8-byte class key _uk, which is DES's key size.
                cryptoStream = new CryptoStream(memoryStream, desCryptoServiceProvider.CreateDecryptor(_uk, desCryptoServiceProvider.IV), CryptoStreamMode.Write);
                cryptoStream.Write(encrypted, 0, encrypted.Length);
                // FlushFinalBlock removes the PKCS7 padding. A wrong key or corrupt data throws a
                // CryptographicException here.
                cryptoStream.FlushFinalBlock();
                // The plaintext is read as UTF-16 little-endian, so each character of the clear
                // password takes two decrypted bytes.
                string res = Encoding.Unicode.GetString(memoryStream.ToArray());

                cryptoStream.Close();
                cryptoStream = null;
                memoryStream.Close();

                return res;
            }
            catch (System.Exception err)
            {
                clearPassword = string.Empty;
                VxLogger.Instance.LogMessage("getClearPassword exception: " + err.ToString());
                // The exception is rethrown after logging, so AuthenticateUser's outer catch turns
                // it into -1.
                throw err;
            }
            finally
            {
                // These closes only matter when an exception left a stream open. Close can be
                // called again on an already closed stream.
                if (cryptoStream != null)
                {
                    cryptoStream.Close();
                }
                if (memoryStream != null)
                {
                    memoryStream.Close();
                }
            }
        }

        /// <summary>
        /// Check if user password has expired for an user
        /// </summary>
        static public bool CheckPasswordExpired(string _cnxString, string _contextName, string _userName, out bool _passwordExpired, out string _errMsg)
        {
            // Reads the policy columns for one user in one context and delegates to the DataSet
            // overload. The return value is false only when the lookup or the check failed; expiry
            // itself is reported through _passwordExpired.
            bool methodSucceeded = false;
            VxDbClient _dbClient = null;
            string _sql = string.Empty;
            DataSet _ds = null;
            _errMsg = string.Empty;
            _passwordExpired = false;
            try
            {
                _dbClient = new VxDbClient(VxDbType.Sql, _cnxString);
                if (_dbClient != null)
                {
                    _sql = "SELECT ctx.[PolicyEnabled],ctx.[PasswordAge],u.[PasswordCreationDate],u.[PasswordNeverExpires],u.[ChgPwdNextLogon] "
                        + "FROM [USM_Context] AS ctx INNER JOIN [USM_User] AS u ON u.[ContextId]=ctx.[ContextId]"
                        + string.Format(" WHERE ctx.[ContextName]='{0}' AND u.[UserName]='{1}'", Utils.SQLFormat(_contextName), Utils.SQLFormat(_userName));
                    _ds = _dbClient.ExecuteQuery(_sql);
                    // If ExecuteQuery returns null, the helper throws on _ds.Tables, logs the
                    // error itself and returns false.
                    methodSucceeded = CheckPasswordExpired(_ds, out _passwordExpired, out _errMsg);
                }
            }
            catch (System.Exception err)
            {
                methodSucceeded = false;
                VxLogger.Instance.LogError(String.Format("Could not check password for user {0}: {1}", _userName, err.Message));
            }
            finally
            {
                if (_ds != null)
                {
                    _ds.Clear();
                    _ds.Dispose();
                    _ds = null;
                }
                if (_dbClient != null)
                {
                    // Unlike AuthenticateUser, this method closes the connection explicitly before
                    // disposing the client.
                    _dbClient.CloseConnection();
                    _dbClient.Dispose();
                    _dbClient = null;
                }
            }
            return methodSucceeded;
        }

        /// <summary>
        /// Check if password has expired
        /// </summary>
        static private bool CheckPasswordExpired(DataSet _ds, out bool _passwordExpired, out string _errMsg)
        {
            // Reads only the first row. It returns true when the check could be made, whether or
            // not the password has expired, and false when a column or conversion fails.
            bool methodSucceeded = false;
            _errMsg = string.Empty;
            _passwordExpired = false;
            try
            {
                // A table with no rows counts as success with the password not expired.
                if (_ds.Tables[0].Rows.Count == 0)
                {
                    // null data set -> nothing to calculate
                    return true;
                }
                // The forced-change flag takes precedence and marks the password expired
                // regardless of policy or age.
                if (_ds.Tables[0].Rows[0]["ChgPwdNextLogon"] != DBNull.Value && Convert.ToBoolean(_ds.Tables[0].Rows[0]["ChgPwdNextLogon"]))
                {
                    _passwordExpired = true;
                    return true;
            }
                // Age-based expiry applies only when PasswordNeverExpires is present and false,
                // the policy is present and enabled, and a creation date is stored. A null in any
                // of these means the password never expires.
                if (_ds.Tables[0].Rows[0]["PasswordNeverExpires"] != DBNull.Value && !Convert.ToBoolean(_ds.Tables[0].Rows[0]["PasswordNeverExpires"])
                    && _ds.Tables[0].Rows[0]["PolicyEnabled"] != DBNull.Value && Convert.ToBoolean(_ds.Tables[0].Rows[0]["PolicyEnabled"])
                    && _ds.Tables[0].Rows[0]["PasswordCreationDate"] != DBNull.Value)
                {
                    int nbrDays = 0;
                    // A null PasswordAge leaves nbrDays at 0, and a non-numeric one is forced to
                    // 0. Either way, the age test below is skipped.
                    if (_ds.Tables[0].Rows[0]["PasswordAge"] != DBNull.Value && !int.TryParse(_ds.Tables[0].Rows[0]["PasswordAge"].ToString(), out nbrDays))
                    {
                        nbrDays = 0;
                    }
                    // For example, with PasswordAge 90, a password created 100 days ago is expired
                    // and one created 30 days ago is not. The comparison uses UtcNow, so the
                    // stored date is treated as UTC.
                    if (nbrDays > 0 && (Convert.ToDateTime(_ds.Tables[0].Rows[0]["PasswordCreationDate"]) + new TimeSpan(nbrDays, 0, 0, 0)) < DateTime.UtcNow)
                    {
                        _passwordExpired = true;
                    }
                }
                methodSucceeded = true;
            }
            catch (System.Exception err)
            {
                methodSucceeded = false;
                VxLogger.Instance.LogError(string.Format("Could not check password expiration: {0}", err.Message));
            }
            return methodSucceeded;
        }

        /// <summary>
        /// Check if the password pass through the policy tests
        /// </summary>
        static public bool CheckPasswordAgainstPolicy(string _cnxString, string _contextName, string _password, out string _errorMsg)
        {
            // result starts as true, so a context with the policy disabled, or a password that
            // passes every enabled test, returns true with an empty message.
            bool result = true;
            VxDbClient _dbClient = null;
            DataSet _ds = null;
            _errorMsg = string.Empty;
            try
            {
                _dbClient = new VxDbClient(VxDbType.Sql, _cnxString);
                // Only the first matching context row is read.
                _ds = _dbClient.ExecuteQuery(string.Format("SELECT * FROM [USM_Context] WHERE [ContextName]='{0}'", Utils.SQLFormat(_contextName)));
                if (_ds == null || _ds.Tables.Count == 0)
                {
                    _errorMsg = "Could not read user table";
                    return false;
                }
                // An empty table makes Rows[0] throw, and the catch below returns false with the
                // exception message.
                object o = _ds.Tables[0].Rows[0]["PolicyEnabled"];
                // A null or false PolicyEnabled skips all three tests.
                if (DBNull.Value != o && Convert.ToBoolean(o))
                {
                    // First test - Min length
                    o = _ds.Tables[0].Rows[0]["MinPasswordLength"];
                    int minLength = 0;
                    if (DBNull.Value != o)
                    {
                        minLength = Convert.ToInt32(o);
                    }
                    // A minimum of 0 or null disables this test. For example, with a minimum of 8,
                    // "abc12" (length 5) fails.
                    if (minLength > 0 && _password.Length < minLength)
                    {
                        _errorMsg = "##Global_ErrPwdMinLength##";
                        return false;
                    }

                    // Second test - Alpha and Numeric characters
                    o = _ds.Tables[0].Rows[0]["PwdDigitsAndLetters"];
                    if (DBNull.Value != o && Convert.ToBoolean(o))
                    {
                        bool foundDigit = false;
                        bool foundLetter = false;
                        // The loop stops early once both kinds are found. For example, "abc12"
                        // passes, while "abcde" has no digit and fails.
                        for (int i = 0; i < _password.Length; i++)
                        {
                            if (!foundDigit && char.IsDigit(_password[i]))
                            {
                                foundDigit = true;
                            }
                            if (!foundLetter && char.IsLetter(_password[i]))
                            {
                                foundLetter = true;
                            }
                            if (foundDigit && foundLetter)
                            {
                                break;
                            }
                        }
                        if (!foundDigit || !foundLetter)
                        {
                            _errorMsg = "##Global_ErrPwdDigitsAndLetters##";
                            return false;
                        }
                    }

                    // Third test - upper and lower cases
                    o = _ds.Tables[0].Rows[0]["UpperAndLowerCase"];
                    if (DBNull.Value != o && Convert.ToBoolean(o))
                    {
                        bool foundUpper = false;
                        bool foundLower = false;
                        // For example, "abc12" fails here because it has no upper-case letter,
                        // while "Abc12" passes. Digits count as neither case.
                        for (int i = 0; i < _password.Length; i++)
                        {
                            if (!foundUpper && char.IsUpper(_password[i]))
                            {
                                foundUpper = true;
                            }
                            if (!foundLower && char.IsLower(_password[i]))
                            {
                                foundLower = true;
                            }
                            if (foundUpper && foundLower)
                            {
                                break;
                            }
                        }
                        if (!foundUpper || !foundLower)
                        {
                            _errorMsg = "##Global_ErrPwdUpperAndLower##";
                            return false;
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                // On failure the caller gets the raw exception text rather than one of the ##
                // message keys.
                _errorMsg = err.Message;
                result = false;
            }
            finally
            {
                if (_ds != null)
                {
                    _ds.Clear();
                    _ds.Dispose();
                    _ds = null;
                }
                if (_dbClient != null)
                {
                    _dbClient.CloseConnection();
                    _dbClient.Dispose();
                    _dbClient = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Get Remote Agent Phone Number
        /// </summary>
        static public string RemoteOutboundAgentPhoneNumber(string _cnxString, uint _userId)
        {
            // Returns the stored number only when every character is a digit. Any other case,
            // including a missing value or an error, gives an empty string.
            string returnPhoneNumber = string.Empty;
            VxDbClient _dbClient = null;
            string sQuery = string.Empty;
            try
            {
                _dbClient = new VxDbClient(VxDbType.Sql, _cnxString);
                if (_dbClient != null)
                {
                    // _userId is compared with tblPages k_Id, the same id AuthenticateUser returns
                    // in _userId.
                    sQuery = "SELECT [StaticValue] FROM [tblPages] WHERE [Name]='RemoteAgentPhoneNumber' AND [k_Id]=" + _userId.ToString();
                    object rc = _dbClient.RetrieveScalar(sQuery);
                    if (rc != null && DBNull.Value != rc)
                    {
                        returnPhoneNumber = rc.ToString();
                        // For example, "0123456789" is kept, but "+33 123" is cleared because of
                        // the plus sign and the space. An empty stored value is returned as empty.
                        for (int i = 0; i < returnPhoneNumber.Length; i++)
                        {
                            if (!char.IsDigit(returnPhoneNumber[i]))
                            {
                                returnPhoneNumber = string.Empty;
                                break;
                            }
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                returnPhoneNumber = string.Empty;
                VxLogger.Instance.LogError(string.Format("RemoteOutboundAgentPhoneNumber {0}: {1}", _userId, err.Message));
            }
            finally
            {
                if (_dbClient != null)
                {
                    _dbClient.CloseConnection();
                    _dbClient.Dispose();
                    _dbClient = null;
                }
            }
            return returnPhoneNumber;
        }

        /// <summary>
        /// Get Workstation Id
        /// </summary>
        static public StationProfile GetWorkStationId(string _cnxString, string _sStationName, string _sContextName)
        {
            // The profile starts reset, so every early return and every error hands back zero ids.
            StationProfile stationData = new StationProfile();
            stationData.Reset();
            uint stationId = 0;
            VxDbClient _dbClient = null;
            string sQuery = string.Empty;
            int prontoId = 0;
            int stationNo = 0;
            try
            {
                // Validate arguments
                if (string.IsNullOrEmpty(_cnxString))
                {
                    VxLogger.Instance.LogMessage("GetWorkStationId: Missing connection string.");
                    return stationData;
                }
                if (string.IsNullOrEmpty(_sContextName))
                {
                    VxLogger.Instance.LogMessage("GetWorkStationId: Missing context.");
                    return stationData;
                }
                if (string.IsNullOrEmpty(_sStationName))
                {
                    VxLogger.Instance.LogMessage("GetWorkStationId: Missing station name.");
                    return stationData;
                }

                _dbClient = new VxDbClient(VxDbType.Sql, _cnxString);
                if (_dbClient != null)
                {
                    // The recursive query starts from each object of Type 7 with the station's
                    // name, carrying its own k_Id as WsId, and climbs through its parents while
                    // the parent's ParentId is above 0. The final filter keeps the ancestor
                    // directly under object 1 whose name is the context, so WsId is a station
                    // inside that context. ProntoId and StationNo are then read from tblPages for
                    // that station.
                    sQuery = string.Format("WITH x ([k_Id],[ParentId],[Name],[WsId]) AS "
                        + "( SELECT [k_Id],[ParentId],[Name],[k_Id] FROM [tblObjects] WHERE [Name]='{0}' AND [Type]=7 "
                        + "UNION ALL SELECT e.[k_Id],e.[ParentId],e.[Name],h.[WsId] FROM [tblObjects] e INNER JOIN x AS h ON "
                        + "e.[k_Id] = h.[ParentId] WHERE e.[ParentId] > 0 ) SELECT h.[WsId],"
                        + "(SELECT [StaticValue] FROM [tblPages] WHERE [Name]='ProntoId' AND [k_Id]=h.[WsId]) AS 'ProntoId',"
                        + "(SELECT [StaticValue] FROM [tblPages] WHERE [Name]='StationNo' AND [k_Id]=h.[WsId]) AS 'StationNo' "
                        + "FROM x AS h WHERE h.[ParentId]=1 AND h.[Name]='{1}'",
                        Utils.SQLFormat(_sStationName), Utils.SQLFormat(_sContextName));

                    VxDataReader _oReader = _dbClient.ExecuteReader(sQuery);
                    // Only the first result row is used. No row leaves stationId at 0.
                    if (_oReader.Read())
                    {
                        object rObj = _oReader[0];
                        // A non-numeric id is forced to 0, which then counts as an invalid
                        // workstation.
                        if (rObj != null && DBNull.Value != rObj && !uint.TryParse(rObj.ToString(), out stationId))
                        {
                            stationId = 0;
                        }
                        // ProntoId and StationNo are read only for a found station.
                        if (stationId != 0)
                        {
                            rObj = _oReader[1];
                            if (rObj != null && DBNull.Value != rObj)
                            {
                                // TryParse sets the value to 0 when parsing fails, so bad or
                                // missing values leave it at 0.
                                int.TryParse(rObj.ToString(), out prontoId);
                            }
                            rObj = _oReader[2];
                            if (rObj != null && DBNull.Value != rObj)
                            {
                                int.TryParse(rObj.ToString(), out stationNo);
                            }
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                stationId = 0;
                stationData.m_szError = err.Message;
                VxLogger.Instance.LogError(string.Format("GetWorkStationId '{0}': {1}", _sStationName, err.ToString()));
            }
            finally
            {
                if (_dbClient != null)
                {
                    _dbClient.CloseConnection();
                    _dbClient.Dispose();
                    _dbClient = null;
                }
            }
            // The generic message is used only when no exception text was already stored.
            if (stationId == 0 && string.IsNullOrEmpty(stationData.m_szError))
            {
                stationData.m_szError = "Invalid workstation '" + _sStationName + "'";
            }
            // The unsigned id is cast to int for the profile's field.
            stationData.m_iWorkstionId = (int)stationId;
            stationData.m_iProntoId = prontoId;
            stationData.m_iStationNo = stationNo;
            return stationData;
        }
        /// <summary>
        /// Get Context Count
        /// </summary>
        static public int GetContextCount(string _cnxString, out string _contextName)
        {
            // Counts the contexts other than System. When there is exactly one, its name is also
            // returned, so callers can skip asking for a context.
            int rc = 0;
            VxDbClient _dbClient = null;
            _contextName = "";
            try
            {
                if (string.IsNullOrEmpty(_cnxString))
                {
                    VxLogger.Instance.LogMessage("GetContextCount: Missing parameter(s)");
                    return rc;
                }
                _dbClient = new VxDbClient(VxDbType.Sql, _cnxString);
                if (_dbClient != null)
                {
                    object o = _dbClient.RetrieveScalar("SELECT COUNT(*) FROM [USM_Context] WHERE [ContextName]<>'System'");
                    // A count that can't be parsed is forced to 0.
                    if (o != null && DBNull.Value != o && !Int32.TryParse(o.ToString(), out rc))
                {
                    rc = 0;
                }
                }
                // For example, with three contexts the method returns 3 and leaves _contextName
                // empty. With exactly one, RetrieveScalar returns that single name.
                if (rc == 1)
                {
                    string query = "SELECT ContextName FROM [USM_Context] WHERE [ContextName]<>'System'";
                    object rc2 = _dbClient.RetrieveScalar(query);
                    if (rc2 != null && DBNull.Value != rc2)
                    {
                        _contextName = rc2.ToString();
                    }
                }
            }
            catch (System.Exception err)
            {
                // Errors make the method return 0, which callers can't tell apart from having no
                // contexts.
                rc = 0;
                VxLogger.Instance.LogError(string.Format("GetContextCount exception: {0}", err.ToString()));
            }
            finally
            {
                if (_dbClient != null)
                {
                    _dbClient.CloseConnection();
                    _dbClient.Dispose();
                    _dbClient = null;
                }
            }
            return rc;
        }

        // Private data
        private static byte[] _uk = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
    }
}
