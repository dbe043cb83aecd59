using System;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;


namespace Torrira.Globalization
{
	[Serializable]
    public class ResourceManager
    {
		/// <summary>
		/// Matches the -1 that IndexOf returns when nothing is found.
		/// </summary>
		private const int NPOS = -1;
        private const string RESOURCE_DELIMITOR = "##";
        /// <summary>
        /// URL-encoded form of "##"; only RESOURCE_DELIMITOR is used in the methods shown.
        /// </summary>
        private const string RESOURCE_DELIMITOR_2 = "%23%23";

        private string dbConnectionString = "";
        /// <summary>
        /// A token must start with a letter or digit and then use only letters, digits and
        /// underscores, so text between "##" pairs that contains spaces or punctuation is left as
        /// it is.
        /// </summary>
        private Regex regExValidateToken = new Regex("^([A-Z]|[a-z]|[0-9])(([A-Z])*(([a-z])*([0-9])*(_)*))+$");
        private object SyncRoot = new object();
        private object SyncLanguage = new object();
		
		/// <summary>
		/// Cache keyed by lower-cased language code, each entry holding lower-cased resource keys.
		/// Entries are filled once and never reloaded, except by UpdateResourceValue.
		/// </summary>
		private Dictionary<string, Dictionary<string, string>> resourcesByLanguage = new Dictionary<string, Dictionary<string, string>>();


        public ResourceManager(string _connectionString)
        {
            Initialize(_connectionString);
        }
        private void Initialize(string _connectionString)
        {
            DBConnectionString = _connectionString;			
        }

        public DataTable GetKnownLanguages()
        {
            SqlConnection connection = new SqlConnection(DBConnectionString);
            try
            {				
                connection.Open();
                SqlCommand cmd = new SqlCommand("VFW_sp_GetLinguisticResourceLanguages", connection);
                cmd.CommandType = CommandType.StoredProcedure;

                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(dt);
                return dt;
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
        }

		/// <summary>
		/// Update a linguistic resource value
		/// </summary>
		/// <param name="_key">The resource key e.g. 'questionlibrary'</param>
		/// <param name="_value">The value for this resource e.g. Question Library</param>
		/// <param name="_language">The culture the value applies to e.g. en-CA</param>
		public void UpdateResourceValue(string _key, string _value, string _language)
		{
			SqlConnection connection = new SqlConnection(DBConnectionString);
			try
			{
				// Update the database first
				connection.Open();
				SqlCommand cmd = new SqlCommand("VFW_sp_UpdateLinguisticResource", connection);
				cmd.CommandType = CommandType.StoredProcedure;

				cmd.Parameters.Add("@nvcLanguage", SqlDbType.NVarChar).Value = _language;
				cmd.Parameters.Add("@nvcResourceKey", SqlDbType.NVarChar).Value = _key;
				cmd.Parameters.Add("@nvcResourceValue", SqlDbType.NVarChar).Value = _value;
				cmd.ExecuteNonQuery();

				// Now update the resources dictionary.
				Dictionary<string, string> resources = GetResources(_language);
				// Writes to the database before updating the cache, so a failed procedure call
				// leaves the cache unchanged.
				lock(resources)
				{
					// Keys are lower-cased so they match what LoadResourcesFromDatabase stores.
					if (resources.ContainsKey(_key.ToLower()))
					{
						resources[_key.ToLower()] = _value;
					}
					else
					{
						resources.Add(_key.ToLower(), _value);
					}
				}
			}
			finally
			{
				if (connection.State == ConnectionState.Open)
				{
					connection.Close();
				}
			}
		}


        /// <summary>
        /// GetLanguageResources returns all the resourceKeys for the base instance(en) AND the _language paramater passed in.
        /// These are used to fill a webgrid with key/value pairs used to edit localization resources in a locale
        /// </summary>
        /// <param name="_language">The Language whose data to return</param>
        /// <returns></returns>
        public DataTable GetLanguageResources(string _language)
        {
            DataTable dtResource = new DataTable("PageResources");

            dtResource.Columns.Add("ResourceKey");
            dtResource.Columns.Add("ResourceValue");
            dtResource.AcceptChanges();

            // Always load en
            Dictionary<string, string> enUSResources = GetResources("en");
            // Keys come only from "en"; a key that exists only in the other language is not
            // listed.
            Dictionary<string, string> languageResources = (_language != "en") ? GetResources(_language) : enUSResources;
            // Both locks are taken in the same order every time; with "en" it is one object locked
            // twice, which Monitor allows because it is re-entrant.
            lock (languageResources)
            {
                lock (enUSResources)
                {
                    foreach (string key in enUSResources.Keys)
                    {
                        DataRow drNewRow = dtResource.NewRow();
                        dtResource.Rows.Add(drNewRow);
                        drNewRow["ResourceKey"] = key;
                        drNewRow["ResourceValue"] = (languageResources.ContainsKey(key)) ?
                            languageResources[key] : "NO VALUE. English value is " + enUSResources[key];
                    }
                }
            }
            return dtResource;
        }

        private string DBConnectionString
        {
            get
            {
                return dbConnectionString;
            }
            set
            {
                dbConnectionString = value;
            }
        }
        /// <summary>
        ///  Translate with a special default language, if _resourceKey does not exist in _language
        /// </summary>
        /// <param name="_resourceKey"></param>
        /// <param name="_language"></param>
        /// <param name="_defaultLanguage"></param>
        /// <returns></returns>
        public string TranslateWithDefaultLanguage(string _resourceKey, string _language, string _defaultLanguage)
        {
            return GetResourceWithDelimitor(_resourceKey, _language, RESOURCE_DELIMITOR, _defaultLanguage);
        }
		/// <summary>
		/// Replaces a single resource key delimited with the RESOURCE_DELIMITER with the translated
		/// value for _language. The resource key is case insensitive.
		/// </summary>
		/// <param name="_resourceKey"></param>
		/// <param name="_language"></param>
		/// <returns>The translated value or the resource key without delimitors if no translation is possible</returns>
		public string Translate(string _resourceKey, string _language)
		{
			return GetResourceWithDelimitor(_resourceKey, _language, RESOURCE_DELIMITOR);
		}

		/// <summary>
		/// Replaces all RESOURCE_DELIMITORs (##) in a page with the appropriate language value in _language.
		/// </summary>
		/// <param name="_html">The source html with RESOURCE_DELIMITORs</param>
		/// <param name="_language">The source language for translation</param>
		/// <returns></returns>
		public string TranslatePage(string _html, string _language)
		{
			return TranslatePage(_html, _language, RESOURCE_DELIMITOR);
		}

		/// <summary>
		/// Returns the resources dictionary for _language, loading it from the database on first use
		/// </summary>
		/// <returns></returns>
		private Dictionary<string, string> GetResources(string _language)
		{
			// Double-checked: the outer check avoids SyncRoot once a language is cached, and the
			// inner check stops two threads loading the same language.
			if (!resourcesByLanguage.ContainsKey(_language.ToLower()))
			{
				lock(SyncRoot)
				{
					if (!resourcesByLanguage.ContainsKey(_language.ToLower()))
					{
						Dictionary<string, string> newLanguageResources = new Dictionary<string, string>();
						lock(newLanguageResources)
						{
							// The dictionary is published before it is loaded, while still locked,
							// so readers that lock it wait for the load to finish. If the load
							// throws, the empty dictionary stays cached.
							resourcesByLanguage.Add(_language.ToLower(), newLanguageResources);
							LoadResourcesFromDatabase(newLanguageResources, _language);
						}
					}
				}
			}

			lock(resourcesByLanguage[_language.ToLower()])
			{
				return resourcesByLanguage[_language.ToLower()];
			}
		}
       
		/// <summary>
		/// TranslatePage Worker
		/// </summary>
		/// <param name="_value"></param>
		/// <param name="_language"></param>
		/// <param name="_delimitor"></param>
		/// <returns></returns>
		private string TranslatePage(string _value, string _language, string _delimitor)
		{
			int startIdx = _value.IndexOf(_delimitor);
			int endIdx = NPOS;

			while (startIdx != NPOS)
			{
				// Searching from startIdx+1 still finds the closing pair because a closing "##"
				// starts at least two characters later.
				endIdx = _value.IndexOf(_delimitor, (startIdx + 1));

				if (endIdx < 0 || endIdx < startIdx)
				{
					break;
				}

				if (endIdx != NPOS)
				{
					string toReplace = _value.Substring(startIdx, ((endIdx - startIdx) + _delimitor.Length));
					// An empty "####" is skipped; the closing delimiter becomes the next opener.
					if (toReplace.Length <= (_delimitor.Length * 2))
					{
						startIdx = endIdx;
						continue;
					}
					string strippedOut = toReplace.Substring(_delimitor.Length, toReplace.Length - (_delimitor.Length * 2));
					if (!regExValidateToken.IsMatch(strippedOut))
					{
						startIdx = endIdx;
						continue;
					}
					string replaceWith = GetResourceWithDelimitor(toReplace, _language, _delimitor);
					// Replace swaps every copy of the token in the page, not only this one.
					_value = _value.Replace(toReplace, replaceWith);
					// Pulls endIdx back by the amount the text shrank. Example: "##AB##x" with "A"
					// gives "Ax", and endIdx moves from 4 to 0.
					if ((replaceWith.Length < toReplace.Length) && endIdx != NPOS) // stay at the same position
					{
						int shortenBy = toReplace.Length - replaceWith.Length;
						if ((endIdx - shortenBy) > 0)
						{
							endIdx = endIdx - shortenBy;
						}
					}
				}
                // NDEV-8437 This check is added to prevent this error.
                // NDEV-8439 to resolve this moved the check above where endIdx is updated by shortenby
                // If the string is <!##WELCOMEMESSAGE##>, and the [language]
                // WelcomeMessage translation is Welcome , then this function will replace the resource
                // as &lt;!Welcome> but the end index will not update 
                // so the code will try to look for "##" in a empty string and get a outofbounds error.
                if (endIdx + 1 >= _value.Length)
                {
                    break;
                }
				startIdx = _value.IndexOf(_delimitor, endIdx + 1);
			}
			return _value;
		}

		private string GetResourceWithDelimitor(string _resourceKey, string _language, string _delimitor)
		{
			return GetResourceWithDelimitor(_resourceKey, _language, _delimitor, null);
		}
		private string GetResourceWithDelimitor(string _resourceKey, string _language, string _delimitor, string _defaultLanguage)
		{

			Dictionary<string, string> languageResources = null;
			// GetResources already locks on its own; this outer lock adds serialisation of every
			// lookup.
			lock (SyncRoot)
			{
				languageResources = GetResources(_language);
			}

			string returnValue;
			// Trim removes the '#' characters from both ends, so a key that itself starts or ends
			// with '#' loses those characters too.
			string lookupKey = _resourceKey.Trim(_delimitor.ToCharArray()).ToLower();
			if (languageResources.ContainsKey(lookupKey))
			{
				returnValue = languageResources[lookupKey];
			}
			else
			{
				if (_defaultLanguage != null)
				{
					// The fallback call passes no default language, so at most one fallback
					// happens.
					return GetResourceWithDelimitor(_resourceKey, _defaultLanguage, _delimitor);
				}
				else
				{
					// With no translation, the page shows the bare key.
					returnValue = _resourceKey.Replace(_delimitor, "");
				}
			}

			return returnValue;
		}
       
		/// <summary>
		/// Loads resources from the database. THIS IS NOT THREAD-SAFE. THREAD SAFETY MUST BE PROVIDED
		/// BY THE CALLER
		/// </summary>
		/// <param name="_languageResources">The dictionary to which we are adding the script resource objects</param>
		/// <param name="_language">The execution culture</param>
		private void LoadResourcesFromDatabase(Dictionary<string, string> _languageResources, string _language)
        {
            SqlConnection connection = new SqlConnection(DBConnectionString);
            SqlDataReader reader = null;
            try
            {
                connection.Open();
                SqlCommand cmd = new SqlCommand("VFW_sp_GetLinguisticResources", connection);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@nvcLanguage", SqlDbType.NVarChar).Value = _language;

                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    string key = reader.GetString(0);
                    string value = reader.GetString(1);

                    // not thread safe - caller be warned					
                    if (!_languageResources.ContainsKey(key.ToLower()))
                    {
						_languageResources.Add(key.ToLower(), value);
                    }
                }
            }
            finally
            {
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
        }
    }
}// namespace
