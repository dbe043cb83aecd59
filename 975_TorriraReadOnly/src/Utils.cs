/*
 * Static helpers that rewrite text for SQL literals and read configuration values from SQL Server
 * through VxDbClient. Each reader opens a client on the given connection string, runs fixed top-1
 * queries, copies the value from the returned rows and closes the connection. A finally block
 * disposes whatever client is still held. Both return null when the connection string is missing
 * and an empty result when any step throws, logging both cases.
 */
using System;
using System.Data;
using Torrira.Common.Logging;
using Torrira.Common.DataAccessLayer;
using Torrira.USM.LDAP;

namespace Torrira.ReadOnly
{
    public class Utils
    {
        /// <summary>
        /// Returns empty for null or empty input; otherwise single quotes and closing brackets are
        /// doubled and each "--" is split into a concatenation, so a'b--c becomes a''b'+'--'+'c.
        /// </summary>
        public static string SQLFormat(string _in)
        {
            string retVal = string.Empty;
            if (!(string.IsNullOrEmpty(_in)))
            {
                // Quotes are doubled before the "--" rewrite because that rewrite adds quotes of
                // its own, which must stay single.
                retVal = _in.Replace("'", "''");
                retVal = retVal.Replace("]", "]]");
                retVal = retVal.Replace("--", "'+'--'+'");
            }
            return retVal;
        }

        public static string GetChangePasswordURL(string _cnxString)
        {
            DataRowCollection drc = null;
            VxDbClient vxdb = null;
            try
            {
                if (string.IsNullOrEmpty(_cnxString))
                {
                    VxLogger.Instance.LogMessage("Torrira.ReadOnly.Utils.GetChangePasswordURL: Missing connection string.");
                    return null;
                }
                string _changePasswordURL = "";
                string sqlQuMain = @"SELECT top 1 [ConfigValue] FROM [TorriraEnvironment].[dbo].[Install_Config] WHERE product = 'Torrira.SurveyPlatformDatabase' AND ConfigKey = 'A4S_ChangePasswordURL'";
                vxdb = new VxDbClient(VxDbType.Sql, _cnxString);
                drc = vxdb.ExecuteQuery(sqlQuMain).Tables[0].Rows;
                // With top 1 the loop runs at most once; with no row the URL stays an empty
                // string.
                foreach (DataRow dr in drc)
                {
                    _changePasswordURL = dr["ConfigValue"].ToString();
                }

                vxdb.CloseConnection();
                VxLogger.Instance.LogMessage("Torrira.ReadOnly.Utils.GetChangePasswordURL: URL={0}", _changePasswordURL);
                return _changePasswordURL;
            }
            catch (Exception e)
            {
                VxLogger.Instance.LogError("Torrira.ReadOnly.Utils.GetChangePasswordURL exception: " + e.ToString());
                if (drc != null)
                {
                    drc.Clear();
                }
                drc = null;
                return string.Empty;
            }
            finally
            {
                if (vxdb != null)
                {
                    vxdb.Dispose();
                    vxdb = null;
                }
            }
        }

        public static Tuple<string, string> GetEncryptionConfig(string _cnxString)
        {
            DataRowCollection drc = null;
            VxDbClient vxdb = null;
            try
            {
                if (string.IsNullOrEmpty(_cnxString))
                {
                    VxLogger.Instance.LogMessage("Torrira.ReadOnly.Utils.GetEncryptionConfig: Missing connection string.");
                    return null;
                }
                string cryptokey = "";
                string cryptovector = "";

                string sqlQuMain = @"SELECT top 1 [Value] FROM [TorriraSystem].[dbo].[VFW_ApplicationSettings] WHERE [Key] like 'criptokey' and active = 1";
                vxdb = new VxDbClient(VxDbType.Sql, _cnxString);
                drc = vxdb.ExecuteQuery(sqlQuMain).Tables[0].Rows;
                // The loop keeps the last row's value; with no active row the key stays empty.
                foreach (DataRow dr in drc)
                {
                    cryptokey = dr["Value"].ToString();
                }

                sqlQuMain = @"SELECT top 1 [Value] FROM [TorriraSystem].[dbo].[VFW_ApplicationSettings] WHERE [Key] like 'criptovector' and active = 1";
                // The first client is closed and disposed before a new one runs the second query;
                // vxdb is reassigned right after, so the finally block disposes the second client.
                vxdb.CloseConnection();
                vxdb.Dispose();
                vxdb = new VxDbClient(VxDbType.Sql, _cnxString);
                drc = vxdb.ExecuteQuery(sqlQuMain).Tables[0].Rows;
                foreach (DataRow dr in drc)
                {
                    cryptovector = dr["Value"].ToString();
                }

                vxdb.CloseConnection();
                VxLogger.Instance.LogMessage("Torrira.ReadOnly.Utils.GetEncryptionConfig sucessful");
                // Item1 holds the key and Item2 the vector; either is empty if its row was not
                // found.
                return new Tuple<string, string>(cryptokey, cryptovector);
            }
            catch (Exception e)
            {
                VxLogger.Instance.LogError("Torrira.ReadOnly.Utils.GetEncryptionConfig exception: " + e.ToString());
                if (drc != null)
                {
                    drc.Clear();
                }
                drc = null;
                // An empty pair signals failure, unlike the null returned for a missing connection
                // string.
                return new Tuple<string, string>("", "");
            }
            finally
            {
                if (vxdb != null)
                {
                    vxdb.Dispose();
                    vxdb = null;
                }
            }
        }
    }
}
