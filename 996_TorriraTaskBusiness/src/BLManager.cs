/*
 * Static helper that holds the application name, a version and an optional resource manager, and
 * forwards respondent and client lookups to the data context. Initialize stores the version and
 * resource manager in static fields, so every caller in the process shares them. Until Initialize
 * runs, ApplicationVersion returns the field's initial value. Each query method opens whatever
 * connection or context it needs for that call.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Torrira.Diagnostic;
using Evsano.Data;
using Evsano.API;
using Evsano.API.Exceptions;
using Torrira.Globalization;

namespace Torrira.Task.Business
{
    public class BLManager
    {
        #region Private
        static string applicationName = "Torrira.EmailManagement";
        static string applicationVersion = "";
        static ResourceManager resourceManager = null;
        #endregion Private

        #region ctor
        /// <summary>
        /// A private constructor means the class cannot be instantiated, so every member is reached
        /// statically.
        /// </summary>
        private BLManager() { }
        /// <summary>
        /// Each call replaces both static values, so a later call with no resource manager sets the
        /// stored one back to null.
        /// </summary>
        public static void Initialize(string applicationVersion, ResourceManager resourceManager = null)
        {
            BLManager.applicationVersion = applicationVersion;
            BLManager.resourceManager = resourceManager;
        }
        #endregion

        #region Public Static Methods

        public static string ApplicationName
        {
            get { return applicationName; }
        }
        public static string ApplicationVersion
        {
            get { return applicationVersion; }
        }

        /// <summary>
        /// Runs sQuery unchanged against the project's database. SqlDataAdapter.Fill opens the
        /// closed connection itself and loads every returned row into a new table. Any failure is
        /// logged and then rethrown with `throw;`, so the original stack trace reaches the caller.
        /// </summary>
        public static DataTable GetRespondentsforOpenEnd(int clientId, int projectId, string sQuery)
        {
            DataTable dt = null;

            try
            {
                using (SqlConnection connection = DataContext.Config.GetProjectDatabaseConnection(clientId, projectId))
                using (SqlCommand selectCommand = new SqlCommand(sQuery, connection))
                {
                    SqlDataAdapter adapter = new SqlDataAdapter(selectCommand);
                    dt = new DataTable();
                    adapter.Fill(dt);
                    return dt;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Looks up the respondent accessor by projectId and returns whatever that accessor yields.
        /// </summary>
        public static DataTable GetRespondentAnswersForQuestion(int clientId, int projectId, string variableName, int caseId)
        {
            return DataContext.Current.Respondent[projectId].GetRespondentAnswersForQuestion(variableName, caseId);
        }

        /// <summary>
        /// Writes through the respondent accessor for projectId, passing the answers table and
        /// modifiedBy along unchanged.
        /// </summary>
        public static void SaveRespondentAnswersForQuestion(int clientId, int projectId, DataTable dtAnswers, string variableName, int variableId, int caseId, int modifiedBy)
        {
            DataContext.Current.Respondent[projectId].SaveRespondentAnswersForQuestion(dtAnswers, variableName, variableId, caseId, modifiedBy);
        }

        /// <summary>
        /// Returns the client's name, or an empty string when GetClient throws
        /// InvalidClientIdException. Any other exception reaches the caller.
        /// </summary>
        public static string GetCompanyName(int clientId)
        {
            try
            {
                return DataContext.System.GetClient(clientId, true).Name;
            }
            catch (InvalidClientIdException)
            { }

            return string.Empty;
        }
        #endregion
    }
}
