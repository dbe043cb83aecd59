/*
 * Loads the active rows of the ApplicationSetting table into a Hashtable and answers typed
 * configuration reads from it. Startup reads the connection string from the "OleDatabase" setting
 * when the constructor gave none, then Invalidate calls ReloadData to strip any provider clause,
 * query the table and decrypt rows flagged in EncryptedValue. Every getter goes through GetValue,
 * which tries a server-specific key before the plain key, then parses the string and falls back to
 * the default when the value is missing or does not parse. Encrypt and Decrypt read the CriptoKey
 * and CriptoVector entries, so ReloadData must have stored them first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;
using System.Data;

using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;

namespace Torrira.Service
{
	/// <summary>
	/// Holds its settings itself rather than forwarding to an inner IConfiguration as
	/// DefaultConfigService does.
	/// </summary>
	public class DBConfigService : BasicService, IConfigService, IConfiguration
	{
		private const string DB_CONNECTION_STRING = "OleDatabase";
		private const string TABLE_NAME = "ApplicationSetting";

		protected IConfiguration config;
		private string connectionString = "";
		private string serverId = string.Empty;
		/// <summary>
		/// Maps the Key column to string values, decrypted where flagged; null until the first
		/// load, then replaced by a new table on every reload.
		/// </summary>
		private Hashtable properties;

		/// <summary>
		/// A non-empty connection string given here is kept by Startup, and serverId turns on the
		/// per-server key lookup in GetValue.
		/// </summary>
		public DBConfigService(string _connectionString, string serverId = "")
		{
			connectionString = _connectionString;
			this.serverId = serverId;
		}

		public DBConfigService()
		{

		}

		public override void Startup(string _name, IConfiguration _configuration)
		{
			base.Startup(_name, _configuration);

			// Only an empty connection string makes Startup read the OleDatabase setting.
			if (connectionString == "")
			{
				connectionString = _configuration.GetString(DB_CONNECTION_STRING);
			}

			config = _configuration;
			// Loads the table at once, so reads after Startup see the database values.
			Invalidate();
		}

		public override void Shutdown()
		{
			base.Shutdown();

			config = null;
		}

		public void Invalidate()
		{
			ReloadData();
		}

		/// <summary>
		/// Example: a stored "42" returns 42, while a missing key, "4x" or a value past the int
		/// range returns defaultValue.
		/// </summary>
		public int GetInt(string key, int defaultValue)
		{
			int ret = 0;

			if (int.TryParse(GetValue(key), out ret))
			{
				return ret;
			}
			return defaultValue;
		}

		public int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public long GetLong(string key, long defaultValue)
		{
			long ret = 0L;

			if (long.TryParse(GetValue(key), out ret))
			{
				return ret;
			}
			return defaultValue;
		}

		public long GetLong(string key)
		{
			return GetLong(key, 0);
		}

		public double GetDouble(string key, double defaultValue)
		{
			double ret = 0.0;

			if (double.TryParse(GetValue(key), out ret))
			{
				return ret;
			}
			return defaultValue;
		}

		public double GetDouble(string key)
		{
			return GetDouble(key, 0.0);
		}

		public float GetFloat(string key, float defaultValue)
		{
			float ret = 0;

			if (float.TryParse(GetValue(key), out ret))
			{
				return ret;
			}
			return defaultValue;
		}

		public float GetFloat(string key)
		{
			return GetFloat(key, 0);
		}

		/// <summary>
		/// Values outside -32768..32767, such as "40000", fail TryParse and return defaultValue.
		/// </summary>
		public short GetShort(string key, short defaultValue)
		{
			short ret = 0;

			if (short.TryParse(GetValue(key), out ret))
			{
				return ret;
			}
			return defaultValue;
		}

		public short GetShort(string key)
		{
			return GetShort(key, 0);
		}

		/// <summary>
		/// bool.TryParse accepts "true" or "false" in any case; a stored "1" returns defaultValue.
		/// </summary>
		public bool GetBoolean(string key, bool defaultValue)
		{
			bool ret = false;

			if (bool.TryParse(GetValue(key), out ret))
			{
				return ret;
			}
			return defaultValue;
		}

		public bool GetBoolean(string key)
		{
			return GetBoolean(key, false);
		}

		/// <summary>
		/// An empty stored string is returned as it is; only a missing key or a non-string value
		/// yields defaultValue.
		/// </summary>
		public string GetString(string key, string defaultValue)
		{
			string value = GetValue(key);

			if (value != null)
			{
				return value;
			}
			return defaultValue;
		}

		public string GetString(string key)
		{
			return GetString(key, "");
		}

		/// <summary>
		/// Reads the field rather than Properties, so it depends on a load having already run.
		/// </summary>
		public bool ContainsKey(string key)
		{
			return (properties[key] != null);
		}

		public bool IsEmpty()
		{
			return (properties.Count == 0);
		}

		public IConfiguration Subset(string baseKey)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Loads the table on first access; GetValue uses this property, so typed reads trigger a
		/// load even before Startup.
		/// </summary>
		public Hashtable Properties
		{
			get
			{
				if (properties == null)
				{
					ReloadData();
				}
				return properties;
			}
		}

		public string[] GetStringArray(string key)
		{
			string[] ret = new string[properties.Values.Count];
			properties.Values.CopyTo(ret, 0);
			return ret;
		}

		public string[] GetKeys()
		{
			return GetKeys("");
		}

		/// <summary>
		/// Example: base key "Mail" matches "Mail.Host" but not "MailHost" or "Mail" itself; a null
		/// or empty base key returns every key.
		/// </summary>
		public string[] GetKeys(string _baseKey)
		{
			List<string> keyList = new List<string>();
			foreach (string key in properties.Keys)
			{
				if (_baseKey != "" && _baseKey != null)
				{
					if (key.StartsWith(_baseKey + "."))
					{
						keyList.Add(key);
					}
				}
				else
				{
					keyList.Add(key);
				}
			}
			return keyList.ToArray();
		}

		#region Private
		private void ReloadData()
		{
			VxDbClient dbClient = null;

			try
			{
				properties = new Hashtable();

				// Example: "Provider=X;Data Source=S;" becomes "Data Source=S;", and "Data
				// Source=S;Provider=X" is cut to "Data Source=S;". The field itself is
				// overwritten, so later reloads find nothing left to strip.
				int providerStartIndex = connectionString.ToLower().IndexOf("provider");
				if (providerStartIndex >= 0)
				{
					int providerEndIndex = connectionString.IndexOf(';', providerStartIndex);
					if (providerEndIndex < 0)
					{
						// Provider is the last element
						connectionString = connectionString.Substring(0, providerStartIndex);
					}
					else
					{
						// Provider is in the middle
						string connectionStringProvider = connectionString.Substring(providerStartIndex, (providerEndIndex - providerStartIndex) + 1);
						connectionString = connectionString.Replace(connectionStringProvider, "");
					}
				}

				dbClient = new VxDbClient(VxDbType.Sql, connectionString);

				DataSet dataset = dbClient.ExecuteQuery("SELECT * FROM " + TABLE_NAME + " WHERE Active=1");
				if (dataset.Tables.Count > 0)
				{
					// Retrieve the Key and Vector used to encrypt values
					DataRow[] rows = dataset.Tables[0].Select(" Key = 'CriptoKey'");
					if (rows.Length == 1)
					{
						properties["CriptoKey"] = rows[0]["Value"].ToString();
					}

					rows = dataset.Tables[0].Select(" Key = 'CriptoVector'");
					if (rows.Length == 1)
					{
						properties["CriptoVector"] = rows[0]["Value"].ToString();
					}

					// Rows sharing a Key overwrite one another, so the last such row wins.
					foreach (DataRow row in dataset.Tables[0].Rows)
					{
						bool encrypted = false;
						// A table without an EncryptedValue column, or a flag that does not parse
						// as a boolean, is treated as plain text.
						if (dataset.Tables[0].Columns.Contains("EncryptedValue"))
							bool.TryParse(row["EncryptedValue"].ToString(), out encrypted);

						string key = row["Key"].ToString();
						string value = encrypted ? Decrypt(row["Value"].ToString()) : row["Value"].ToString();
						properties[key] = value;
					}
				}
			}
			catch (Exception e)
			{
				// Errors are logged and not rethrown, which leaves properties empty or partly
				// filled, so getters return their defaults.
				VxLogger.Instance.LogError("DefaultConfigService failed to get config from database table " + TABLE_NAME, e);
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
		}

		/// <summary>
		/// Example: with serverId "S2", key "Port" first looks up "Port_S2" and then "Port". A
		/// value that is not a string comes back as null.
		/// </summary>
		private string GetValue(string _key)
		{
			object value;
			if (!string.IsNullOrEmpty(serverId))
			{
				value = Properties[string.Format("{0}_{1}", _key, serverId)];

				if (value == null)
					value = Properties[_key];
			}
			else
			{
				value = Properties[_key];
			}

			return value as string;
		}

		/// <summary>
		/// Encodes the text as UTF-16, encrypts it with TripleDES using the Base64-decoded
		/// CriptoKey and CriptoVector, and returns the result as Base64; null or empty input is
		/// encrypted as the empty string.
		/// </summary>
		public string Encrypt(string _value)
		{
			if (string.IsNullOrEmpty(_value))
			{
				_value = "";
			}

			TripleDESCryptoServiceProvider cypher = new TripleDESCryptoServiceProvider();

			cypher.Key = Convert.FromBase64String(properties["CriptoKey"].ToString());
			cypher.IV = Convert.FromBase64String(properties["CriptoVector"].ToString());

			byte[] bytes = System.Text.Encoding.Unicode.GetBytes(_value);

			MemoryStream memoryStream = new MemoryStream();

			CryptoStream cs = new CryptoStream(memoryStream, cypher.CreateEncryptor(cypher.Key, cypher.IV), CryptoStreamMode.Write);
			cs.Write(bytes, 0, bytes.Length);

			cs.FlushFinalBlock();
			byte[] encryptedResult = memoryStream.ToArray();

			cs.Close();
			memoryStream.Close();
			memoryStream = null;

			return Convert.ToBase64String(encryptedResult);
		}

		/// <summary>
		/// Reverses Encrypt with the same key and vector. ReloadData calls it inside its try block,
		/// so one value that fails to decode stops the rest of that reload.
		/// </summary>
		public string Decrypt(string _value)
		{
			TripleDESCryptoServiceProvider cypher = new TripleDESCryptoServiceProvider();

			cypher.Key = Convert.FromBase64String(properties["CriptoKey"].ToString());
			cypher.IV = Convert.FromBase64String(properties["CriptoVector"].ToString());

			byte[] buffer = Convert.FromBase64String(_value);

			MemoryStream memoryStream = new MemoryStream();

			CryptoStream cs = new CryptoStream(memoryStream, cypher.CreateDecryptor(cypher.Key, cypher.IV), CryptoStreamMode.Write);
			cs.Write(buffer, 0, buffer.Length);

			cs.FlushFinalBlock();
			byte[] decryptedResult = memoryStream.ToArray();

			cs.Close();
			memoryStream.Close();

			return System.Text.Encoding.Unicode.GetString(decryptedResult);
		}
		#endregion
	}
}
