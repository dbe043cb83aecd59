/*
 * Translates resource keys into display text by reading the LinguisticResources table for a
 * language. Each hit is kept in one NestedDictionary stored in the ASP.NET application cache.
 * GetStringTranslated checks that dictionary first, keyed by resource name and then language, and
 * only queries SQL on a miss, after which the found value is stored for later calls.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace Torrira.WebScheduler.Library.HtmlHelpers
{
    public static class LocalizationHelpers
    {
        private const string LanguagesDictionnary = "LanguagesDictionnary";

        /// <summary>
        /// Runs one parameterized query and returns the first column of the first row, or null when
        /// no row matches.
        /// </summary>
        private static string GetStringTranslatedFromDatabase(string _connectionString, string _beforeTranslation, string _language)
        {
            string returnValue = null;

            using (var conn = new SqlConnection(_connectionString))
            {
                using (var command = conn.CreateCommand())
                {
                    command.CommandText = "SELECT ResourceValue FROM [LinguisticResources] WHERE [ResourceName] = @BeforeTranslation AND [LanguageID] = @Language";
                    command.Parameters.AddWithValue("BeforeTranslation", _beforeTranslation);
                    command.Parameters.AddWithValue("Language", _language);
                    conn.Open();
                    returnValue = (string)command.ExecuteScalar();
                }
            }

            return returnValue;
        }

        public static string GetStringTranslatedUsername(string _username, string _language = "EN00")
        {
            // Only the literal user name TaskRunner is swapped for a translated label; every other
            // name comes back unchanged.
            if (_username == "TaskRunner")
                return GetStringTranslated("WS_Log_TaskRunner", _language);
            return _username;
        }

        public static string GetStringTranslated(string _strToTransalte, string _language = "EN00")
        {
            // A null or empty language bypasses both the cache and the database and returns the
            // key itself.
            if (string.IsNullOrEmpty(_language))
                return _strToTransalte;

            try
            {
                string connectionString = ConfigurationManager.ConnectionStrings["TorriraSystemDB"].ConnectionString ?? "";
                if (string.IsNullOrEmpty(connectionString))
                    return "Database Connection is blank please contact your administrator";

                // Creates the shared dictionary on first use, or again if the cache no longer
                // holds it.
                if (HttpContext.Current.Cache[LanguagesDictionnary] == null)
                    HttpContext.Current.Cache[LanguagesDictionnary] = new NestedDictionary<string, string>();

                var cacheDico = (NestedDictionary<string, string>)HttpContext.Current.Cache[LanguagesDictionnary];

                // Reading cacheDico[key][language] inserts empty nodes for unseen keys, so a first
                // lookup of WS_Yes in EN00 creates both levels with a null Value before the
                // database is asked. Cached hits are returned trimmed.
                if (!String.IsNullOrEmpty(cacheDico[_strToTransalte][_language].Value))
                    return cacheDico[_strToTransalte][_language].Value.Trim();

                string returnValue = GetStringTranslatedFromDatabase(connectionString, _strToTransalte, _language);
                // A missing or empty translation falls back to the key and is not stored, so that
                // key is queried again on every call.
                if (String.IsNullOrEmpty(returnValue))
                    return _strToTransalte;

                cacheDico[_strToTransalte][_language].Value = returnValue;

                return returnValue;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }

    public class NestedDictionary<TK, TV> : System.Collections.Generic.Dictionary<TK, NestedDictionary<TK, TV>>
    {
        public TV Value { get; set; }

        /// <summary>
        /// Hides the base indexer so reading a missing key inserts and returns a new empty node
        /// instead of throwing KeyNotFoundException.
        /// </summary>
        public new NestedDictionary<TK, TV> this[TK _key]
        {
            get
            {
                if (!Keys.Contains(_key))
                    base[_key] = new NestedDictionary<TK, TV>();

                return base[_key];
            }
            set { base[_key] = value; }
        }
    }
}
