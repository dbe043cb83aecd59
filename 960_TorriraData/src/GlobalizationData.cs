using System.Data;
using System.Data.SqlClient;
using Torrira.StateManagement;
using NLog;

namespace Torrira.Data
{
    /// <summary>
    /// Globalization data class.
    /// </summary>
    public class GlobalizationData
    {
        protected GlobalizationData()
        {
        }

        /// <summary>
        /// Creates a new instance of the Globalization class
        /// </summary>
        /// <returns>The globalization instance</returns>
        internal static GlobalizationData CreateInstance()
        {
            return new GlobalizationData();
        }

        #region public methods

        /// <summary>
        /// Gets the language label using the current session language
        /// </summary>
        /// <param name="_languageToTranslate">the language to translate</param>
        public string GetLanguageLabel(string _languageToTranslate)
        {
            // The display language comes from the current session, so the label depends on who is
            // calling.
            return GetLanguageLabel(_languageToTranslate, SessionInformation.Language);
        }

        /// <summary>
        /// Gets the language label using the specifed languageToDisplay. 
        /// </summary>
        /// <param name="_languageToTranslate">The language to translate.</param>
        /// <param name="_displayLanguage">The language to display.</param>
        public virtual string GetLanguageLabel(string _languageToTranslate, string _displayLanguage)
        {
            // The resource key is the language prefixed with "LanguageLabel_"; for example "fr"
            // looks up "LanguageLabel_fr".
            return ApplicationInformation.ResourceManager.Translate(string.Format("LanguageLabel_{0}", _languageToTranslate), _displayLanguage);
        }

        /// <summary>
        /// Gets all linguistic resources.
        /// </summary>
        public virtual DataTable GetLinguisticResources(string _keyPrefix)
        {
            DataTable result;

            LogManager.GetLogger("Torrira.Framework").Trace("GetLinguisticResources _keyPrefix={0}", _keyPrefix);
            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {
                SqlCommand cmd = new SqlCommand("VX_sp_GetLinguisticResourcesByKeyPrefix", conn);
                SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add(new SqlParameter("@nvcKeyPrefix", _keyPrefix));

                result = new DataTable();
                adapter.Fill(result);
                // The table is named so it can be identified when serialised or added to a
                // DataSet.
                result.TableName = "LinguisticResources";
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }

            return result;
        }

        /// <summary>
        /// Gets the time zones. 
        /// </summary>
        public virtual DataTable GetTimeZones()
        {
            DataTable result;
            LogManager.GetLogger("Torrira.Framework").Trace("GetTimeZones");
            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {
                SqlCommand cmd = new SqlCommand("VX_sp_GetTimeZones", conn);
                SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                cmd.CommandType = CommandType.StoredProcedure;
                result = new DataTable();
                adapter.Fill(result);
                result.TableName = "TimeZones";
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }

            return result;
        }
        
        #endregion
    }

}
