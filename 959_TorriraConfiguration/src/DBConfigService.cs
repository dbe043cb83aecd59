/*
 * Loads active settings rows for one application from a SQL Server table into a key/value cache
 * and serves typed lookups over it. The constructor decrypts the connection string when it lacks a
 * Data Source part, but nothing is read until the first access through Properties fills the cache;
 * Invalidate refills it on demand. Every typed getter goes through GetValue, which prefers a
 * server-specific key, then parses the string. Encrypted values and encrypted connection strings
 * share the static TripleDES Decrypt helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Data.SqlClient;

namespace Torrira.Configuration;

public class DBConfigService : IConfigService
{
    private const string DB_CONNECTION_STRING = "OleDatabase";
    private const string TABLE_NAME = "VFW_ApplicationSettings";
    protected IConfiguration config;
    /// <summary>
    /// Maps setting key to value; it is null until the first load and replaced by a fresh table on
    /// each reload.
    /// </summary>
    private Hashtable properties;
    private string connectionString = "";
    private string applicationName = "";
    /// <summary>
    /// Suffix for per-server overrides; an empty value turns them off.
    /// </summary>
    private readonly string serverId = "";

    public DBConfigService(string _connectionString, string _appName, string serverId = "")
    {
        // A string without "Data Source" in any case is taken as Base64 ciphertext, so a
        // plain-text string must name its server that way or it is passed to Decrypt.
        if (_connectionString.IndexOf("Data Source", StringComparison.OrdinalIgnoreCase) == -1)
        {
            _connectionString = Decrypt(_connectionString);
        }
        connectionString = _connectionString;
        applicationName = _appName;
        this.serverId = serverId;
    }

    /// <summary>
    /// Rereads the table immediately, so changed rows are seen by the next lookup.
    /// </summary>
    public void Invalidate()
    {
        ReloadData();
    }


    #region Reads in config entries into a dictionary

    /// <summary>
    /// Every numeric and boolean getter follows this pattern: a missing key (null) or text that
    /// does not parse yields the default, e.g. "abc" with default 5 returns 5.
    /// </summary>
    public int GetInt(string key, int defaultValue)
    {
        return int.TryParse(GetValue(key), out int retval) ? retval : defaultValue;
    }

    public int GetInt(string key)
    {
        return GetInt(key, 0);
    }

    /// <summary>
    /// On failure, value is set to 0 and false is returned, so a missing key and bad text look the
    /// same.
    /// </summary>
    public bool TryGetInt(string key, out int value)
    {
        return int.TryParse(GetValue(key), out value);
    }


    public long GetLong(string key, long defaultValue)
    {
        return long.TryParse(GetValue(key), out long retval) ? retval : defaultValue;
    }

    public long GetLong(string key)
    {
        return GetLong(key, 0);
    }

    public bool TryGetLong(string key, out long value)
    {
        return long.TryParse(GetValue(key), out value);
    }


    public double GetDouble(string key, double defaultValue)
    {
        // Parsing uses the current culture, so whether "1.5" or "1,5" is accepted depends on the
        // thread's culture; GetFloat behaves the same way.
        return double.TryParse(GetValue(key), out double retval) ? retval : defaultValue;
    }

    public double GetDouble(string key)
    {
        return GetDouble(key, 0);
    }

    public bool TryGetDouble(string key, out double value)
    {
        return double.TryParse(GetValue(key), out value);
    }


    public float GetFloat(string key, float defaultValue)
    {
        return float.TryParse(GetValue(key), out float retval) ? retval : defaultValue;
    }

    public float GetFloat(string key)
    {
        return GetFloat(key, 0);
    }

    public bool TryGetFloat(string key, out float value)
    {
        return float.TryParse(GetValue(key), out value);
    }


    public short GetShort(string key, short defaultValue)
    {
        return short.TryParse(GetValue(key), out short retval) ? retval : defaultValue;
    }

    public short GetShort(string key)
    {
        return GetShort(key, 0);
    }

    public bool TryGetShort(string key, out short value)
    {
        return short.TryParse(GetValue(key), out value);
    }


    public bool GetBoolean(string key, bool defaultValue)
    {
        // bool.TryParse accepts only "true" or "false" in any case, so "1" or "yes" falls back to
        // the default.
        return bool.TryParse(GetValue(key), out bool retval) ? retval : defaultValue;
    }

    public bool GetBoolean(string key)
    {
        return GetBoolean(key, false);
    }

    public bool TryGetBoolean(string key, out bool value)
    {
        return bool.TryParse(GetValue(key), out value);
    }


    public string GetString(string key, string defaultValue)
    {
        string retval = GetValue(key);
        // differentiate between missing value and empty value - but callers 
        // will sometimes pass null for the default thus we need this extra if.
        return retval == null && defaultValue != null ? defaultValue : retval;
    }

    public string GetString(string key)
    {
        return GetString(key, "");
    }

    public bool TryGetString(string key, out string value)
    {
        // Returns true for any stored string, including an empty one.
        value = GetValue(key);
        return !(value == null);
    }


    public bool ContainsKey(string key)
    {
        // Reads the field directly, so the cache must already have been loaded by an earlier
        // lookup; the server-specific key is not consulted.
        return properties[key] != null;
    }

    public bool IsEmpty()
    {
        return properties.Count == 0;
    }

    public IConfiguration Subset(string baseKey)
    {
        throw new NotSupportedException();
    }

    #endregion

    public Hashtable Properties
    {
        get
        {
            // On first access this queries the database; later accesses reuse the cached table
            // until Invalidate is called.
            if (properties == null)
            {
                ReloadData();
            }
            return properties;
        }
    }

    public string[] GetStringArray(string key)
    {
        var properties2 = properties;
        var arrProp = new string[properties2.Values.Count];
        properties2.Values.CopyTo(arrProp, 0);
        return arrProp;
    }

    /// <summary>
    /// Returns the root keys (there should never be any deeper levels)
    /// </summary>
    public string[] GetKeys()
    {
        return GetKeys("");
    }

    /// <summary>
    /// Returns the keys for the sub menu of the root key
    /// </summary>
    public string[] GetKeys(string _baseKey)
    {
        List<string> listKeys = [];
        foreach (string key in properties.Keys)
        {
            // With base "Mail", both "Mail.Host" and "Mail.Smtp.Port" match, but "MailBox" does
            // not, because the dot is part of the prefix. An empty or null base returns every key.
            if (_baseKey != "" && _baseKey != null)
            {
                // level is one below this one - get all keys
                if (key.StartsWith(_baseKey + "."))
                {
                    listKeys.Add(key);
                }
            }
            else
            {
                // add the root nodes of the keys

                listKeys.Add(key);
            }
        }
        return listKeys.ToArray();
    }


    #region Private Members

    private void ReloadData()
    {
        SqlConnection conn = null;
        try
        {
                // The table is created before the query, so a failed load leaves the cache empty
                // rather than holding earlier entries, and the exception reaches the caller.
                properties = new Hashtable();

            #region check for provider in connectionstring
            //removing the provider part of the connection string as well...so that we can run this component on .net 1.1/2.0
            int startIndex = connectionString.ToLower().IndexOf("provider");
            // Strips an OLE DB "Provider=...;" part, which SqlConnection rejects, so
            // "Provider=SQLOLEDB;Data Source=db1" becomes "Data Source=db1". A provider part with
            // no closing semicolon is cut off together with everything after it.
            if (startIndex >= 0)
            {
                int endIndex = connectionString.IndexOf(';', startIndex);
                if (endIndex < 0)
                {
                    connectionString = connectionString.Substring(0, startIndex);
                }
                else
                {
                    string subStr = connectionString.Substring(startIndex, endIndex - startIndex + 1);
                    connectionString = connectionString.Replace(subStr, "");
                }
            }
            #endregion

            DataTable dtSettings = new();

            conn = new SqlConnection(connectionString);
            conn.Open();
            // Selects active rows whose application is unset, "Global" or this application; a null
            // application name is sent as "".
            string sqlQuery = $"SELECT * FROM {TABLE_NAME} WHERE [Active]=1 AND ([ApplicationName] IS NULL OR [ApplicationName] IN ('Global',@ApplicationName))";

            using (var adapter = new SqlDataAdapter(sqlQuery, conn))
            {
                adapter.SelectCommand.Parameters.AddWithValue("@ApplicationName", applicationName ?? "");
                adapter.Fill(dtSettings);
            }

            // The query sets no order, so when several rows share a key, whichever row comes last
            // overwrites the others.
            foreach (DataRow dr in dtSettings.Rows)
            {
                bool needsDecryption = false;
                // The EncryptedValue column is optional; a missing column, a null cell or text
                // other than "true"/"false" leaves the value as stored.
                if (dtSettings.Columns.Contains("EncryptedValue"))
                {
                    bool.TryParse(dr["EncryptedValue"].ToString(), out needsDecryption);
                }
                string value = dr["Value"].ToString();
                properties[dr["Key"].ToString()] = needsDecryption ? Decrypt(value) : value;
            }
        }
        catch
        {
            throw;
        }
        finally
        {
            if (conn != null)
            {
                conn.Close();
                conn.Dispose();
            }
        }
    }
    private const string Setting_Encryption_Key = "SETTING_ENCRYPTION_KEY_PLACEHOLDER";
    private const string Setting_Encryption_Vector = "SETTING_ENCRYPTION_IV_PLACEHOLDER";

    /// <summary>
    /// With serverId "web1", key "Timeout" reads "Timeout_web1" and falls back to "Timeout"; a
    /// missing key or a non-string entry comes back as null.
    /// </summary>
    private string GetValue(string _key)
    {
        //First try get value with serverId
        //if value not found then try without serverId, This is to handle scenario where serverId is not set.
        var value = !string.IsNullOrEmpty(serverId)
            ? Properties[$"{_key}_{serverId}"] ?? Properties[_key]
            : Properties[_key];
        return value as string;

    }

    /// <summary>
    /// Decodes Base64 input and decrypts it with TripleDES using the class's fixed key and IV
    /// (provider defaults: CBC mode, PKCS7 padding), then reads the plain bytes as UTF-16.
    /// Non-Base64 input throws FormatException.
    /// </summary>
    public static string Decrypt(string _value)
    {
        TripleDESCryptoServiceProvider cryptoProvider = new()
        {
            Key = Convert.FromBase64String(Setting_Encryption_Key),
            IV = Convert.FromBase64String(Setting_Encryption_Vector)
        };
        byte[] valueBytes = Convert.FromBase64String(_value);
        MemoryStream ms = new();

        CryptoStream cs1 = new(ms, cryptoProvider.CreateDecryptor(cryptoProvider.Key, cryptoProvider.IV), CryptoStreamMode.Write);

        cs1.Write(valueBytes, 0, valueBytes.Length);
        // This decrypts the final block and removes its padding; without it, the last bytes would
        // be missing from the output.
        cs1.FlushFinalBlock();
        byte[] EncOut = ms.ToArray();
        cs1.Close();
        ms.Close();
        return Encoding.Unicode.GetString(EncOut);

    }
    #endregion

}
