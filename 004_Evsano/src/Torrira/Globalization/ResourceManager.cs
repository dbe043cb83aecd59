using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Text.RegularExpressions;

namespace Torrira.Globalization
{
    /// <summary>
    /// This class manages resources
    /// </summary>
    [Serializable]
    public class ResourceManager : ResourceManagerBase
    {
        #region Fields
        private const string RESOURCE_DELIMITOR = "##";
        private const string TRANSLATE_REGEX = @"([A-Z0-9]+[A-Z0-9_\-]*)(\:([^;#]*)(;[^;#]*)*)?";

        private string dbConnectionString = "";
        private Dictionary<string, Dictionary<string, string>> resourcesByLanguage = new Dictionary<string, Dictionary<string, string>>();

        private static readonly Regex translateRegex = new Regex("##" + TRANSLATE_REGEX + "##", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        #endregion
       
        #region Constructors
        /// <summary>
        /// Initializes a new ResourceManage object with the connection string and the current language
        /// </summary>
        /// <param name="_connectionString">Connection string to DB</param>
        public ResourceManager(string _connectionString)
        {
            Initialize(_connectionString);
        }
        #endregion

        #region Initialization

        /// <summary>
        /// Method that initializes ResourceManager
        /// </summary>
        /// <param name="_connectionString">Connection string to DB</param>
        private void Initialize(string _connectionString)
        {
            DBConnectionString = _connectionString;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets DB connection string
        /// </summary>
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

        private object SyncRoot = new object();
        private object SyncLanguage = new object();
        #endregion

        #region Methods
        /// <summary>
        /// Returns resource string for corresponding resource key and language
        /// </summary>
        /// <param name="resourceKey">Resource key</param>
        /// <param name="_language">Language</param>
        /// <param name="_DefaultLanguage">Language</param>
        /// <returns>Associated resource</returns>
        public override string TranslateWithDefaultLanguage(string _resourceKey, string _language, string _defaultLanguage)
        {
            return GetResourceWithDelimitor(_resourceKey, _language, RESOURCE_DELIMITOR, _defaultLanguage);
        }

        /// <summary>
        /// Returns resource string for corresponding resource key and language
        /// </summary>
        /// <param name="resourceKey">Resource key</param>
        /// <param name="_language">Language</param>
        /// <returns>Associated resource</returns>
        public override string Translate(string _resourceKey, string _language)
        {
            /* FlagKey support 
             * -- a translate key can have flags that this parser will contextual 
             * replace with a message and paremeters (i.e. "{0} flags, first flag is '{1}'" )
             * -- flags are additional parameters attached "MsgKey;flag1;flag2"
             * */

            string[] nameParams = _resourceKey.Split(':');
            string key = (nameParams.Length > 0) ? nameParams[0] : _resourceKey;
            string[] flags = (nameParams.Length > 1) ? nameParams[1].Split(';') : new string[0];
            return this.Translate(key, _language, flags);

        }

        /// <summary>
        /// Returns resource string for corresponding resource key and language
        /// </summary>
        /// <param name="resourceKey">Resource key</param>
        /// <param name="_language">Language</param>
        /// <returns>Associated resource</returns>
        public override string Translate(string resourceKey, params string[] languages)
        {
            Dictionary<string, string> resources = null;
            string resource = resourceKey.Trim(RESOURCE_DELIMITOR.ToCharArray()).ToLower();

            foreach (string lang in languages)
            {
                lock (this.SyncRoot)
                {
                    resources = this.GetResources(lang);
                }

                if (resources.ContainsKey(resource))
                    return resources[resource];
            }

            return resourceKey.Replace(RESOURCE_DELIMITOR, "");
        }

        /// <summary>
        /// Returns translated resource string for corresponding resource key, language
        /// and parameters
        /// </summary>
        /// <param name="_resourceKey">Resource key</param>
        /// <param name="_language">Language</param>
        /// <param name="_params">Parameters for translation string</param>
        /// <returns>Associated resource</returns>
        public override string Translate(string _resourceKey, string _language, params Object[] _params)
        {
            string translatedString = string.Empty;

            if(_params == null || _params.Length == 0)
            {
                translatedString = GetResourceWithDelimitor(_resourceKey, _language, RESOURCE_DELIMITOR);
            }
            else
            {
                string[] translatedParams = Array.ConvertAll(_params, o => Translate(o.ToString(), _language));
                string translatedKey = GetResourceWithDelimitor(_resourceKey, _language, RESOURCE_DELIMITOR);
                Regex indexedParameters = new Regex(@"({\d{1}})+");

                if (indexedParameters.IsMatch(translatedKey))
                {
                    translatedString = string.Format(translatedKey, translatedParams);
                }
                else
                {
                    translatedString = translatedKey + " " + string.Join(", ", translatedParams);
                }
            }
            return translatedString;
        }

       

        /// <summary>
        /// Gets resource dictionary for specified language.
        /// </summary>
        /// <param name="_language">Language</param>
        /// <returns>Dictionary</returns>
        private Dictionary<string, string> GetResources(string _language)
        {
            if (!resourcesByLanguage.ContainsKey(_language.ToLower()))
            {
                lock (SyncRoot)
                {
                    if (!resourcesByLanguage.ContainsKey(_language.ToLower()))
                    {
                        Dictionary<string, string> languageResources = new Dictionary<string, string>();
                        
                        lock (languageResources)
                        {
                            resourcesByLanguage.Add(_language.ToLower(), languageResources);
                            LoadResourcesFromDatabase(languageResources, _language);
                        }
                       
                    }
                }
            }

            lock (resourcesByLanguage[_language.ToLower()])
            {
                return resourcesByLanguage[_language.ToLower()];
            }
        }

        /// <summary>
        /// Returns resource string for corresponding resource key, language and delimitor
        /// </summary>
        /// <param name="_resourceKey">Resource key</param>
        /// <param name="_language">Language</param>
        /// <param name="_delimitor">Resource delimitor</param>
        /// <returns>Associated resource</returns>
        private string GetResourceWithDelimitor(string _resourceKey, string _language, string _delimitor)
        {
            return GetResourceWithDelimitor(_resourceKey, _language, _delimitor, null);
        }

        /// <summary>
        /// Returns resource string for corresponding resource key, language and delimitor
        /// </summary>
        /// <param name="_resourceKey">Resource key</param>
        /// <param name="_language">Language</param>
        /// <param name="_delimitor">Resource delimitor</param>
        /// <param name="_DefaultLanguage">Language</param>
        /// <returns>Associated resource</returns>
        private string GetResourceWithDelimitor(string _resourceKey, string _language, string _delimitor, string _defaultLanguage)
        {
            Dictionary<string, string> resources = null;
            lock (this.SyncRoot)
            {
                resources = this.GetResources(_language);
            }

            string resource = _resourceKey.Trim(_delimitor.ToCharArray()).ToLower();

            string res;

            if (resources.ContainsKey(resource))
            {
                res = resources[resource];
            }
            else
            {
                if (_defaultLanguage != null)
                    return GetResourceWithDelimitor(_resourceKey, _defaultLanguage, _delimitor, null);
                else
                    res = _resourceKey.Replace(_delimitor, "");
            }

            return res;
        }

        /// <summary>
        /// Loads resources from database
        /// </summary>
        /// <param name="_languageResources">Dictionary to hold resource</param>
        /// <param name="_language">Language</param>
        private void LoadResourcesFromDatabase(Dictionary<string, string> _languageResources, string _language)
        {
            SqlConnection connection = null;
            SqlDataReader reader = null;

            try
            {
                connection = new SqlConnection(DBConnectionString);
                connection.Open();

                SqlCommand command = new SqlCommand("VFW_sp_GetLinguisticResources", connection);
                command.CommandType = CommandType.StoredProcedure;

                command.Parameters.Add("@nvcLanguage", SqlDbType.NVarChar).Value = _language;

                reader = command.ExecuteReader();

                while (reader.Read())
                {
                    // Get resource key to lower, to ease database permutations
                    string resourceKey = reader.GetString(0);
                    string resourceDesc = reader.GetString(1);

                    if (!_languageResources.ContainsKey(resourceKey.ToLower()))
                        _languageResources.Add(resourceKey.ToLower(), resourceDesc);
                }

            }
            finally
            {
                if (reader != null && !reader.IsClosed)
                    reader.Close();

                if (connection != null && connection.State == ConnectionState.Open)
                    connection.Close();

            }
        }

        #endregion
    }
}
