/*
 * Reads questionnaire data through stored procedures, one call per method, with no state kept
 * between calls. Instances come only from CreateInstance, since the constructor is protected.
 * Table-returning methods give a command on a fresh DataManager connection to a SqlDataAdapter and
 * return the filled, disconnected DataTable. Scalar methods open the connection themselves and
 * turn a missing or NULL result into 0 or false. GetQuestionnaireLanguages also sends the language
 * held in SessionInformation, so its result depends on that shared value when it runs.
 */
using System.Data;
using System.Data.SqlClient;
using Torrira.StateManagement;

namespace Torrira.Data
{
    public class QuestionnaireData 
    {
        /// <summary>
        /// protected to ensure it doesn not create instance directly
        /// </summary>
        protected QuestionnaireData()
        {

        }

        /// <summary>
        /// Create instacne of the class
        /// </summary>
        /// <returns></returns>
        internal static QuestionnaireData CreateInstance()
        {
            // A new object is built on every call and nothing is cached; the class has no fields,
            // so any two instances behave the same.
            return new QuestionnaireData();
        }

        /// <summary>
        /// Get all the label question 
        /// </summary>
        /// <returns></returns>
        public DataTable GetQuestionLabels(string _alias, int _questionnaireId, string _language)
        {
            // The connection is left closed on purpose: SqlDataAdapter.Fill opens a closed
            // connection and closes it again after reading.
            using (SqlConnection conn =DataManager.CreateNewConnection())
            {
                using (SqlCommand cmd = new SqlCommand("sp_GetQuestionTexts", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // Parameter names must match the stored procedure's own names exactly. The
                    // alias and language are passed through as given, with no check here.
                    cmd.Parameters.Add(new SqlParameter("@QuestionnaireId", _questionnaireId));
                    cmd.Parameters.Add(new SqlParameter("@Alias", _alias));
                    cmd.Parameters.Add(new SqlParameter("@Language", _language));
                    // Fill builds the columns from the result set. A query that matches nothing
                    // gives a table with columns but no rows.
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        DataTable table = new DataTable();
                        adapter.Fill(table);
                        // Returning inside the using blocks still disposes the adapter, command
                        // and connection. The DataTable holds no link to them, so the caller can
                        // keep using it.
                        return table;
                    }
                }
            }
        }
        /// <summary>
        /// Gets all question
        /// </summary>
        /// <returns></returns>
        public DataTable GetQuestionData(string _alias, int _questionnaireId)
        {
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                // Same pattern as GetQuestionLabels, but without a language parameter.
                using (SqlCommand cmd = new SqlCommand("VX_sp_GetQuestionData", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@QuestionnaireId", _questionnaireId));
                    cmd.Parameters.Add(new SqlParameter("@Alias", _alias));
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        DataTable table = new DataTable();
                        adapter.Fill(table);
                        return table;
                    }
                }
            }
        }
        /// <summary>
        ///  GEt question question choice
        /// </summary>
        /// <returns></returns>
        public DataTable GetQuestionChoices(string _alias, int _questionnaireId)
        {
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                using (SqlCommand cmd = new SqlCommand("VX_sp_GetQuestionChoices", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@QuestionnaireId", _questionnaireId));
                    cmd.Parameters.Add(new SqlParameter("@Alias", _alias));
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        DataTable table = new DataTable();
                        adapter.Fill(table);
                        return table;
                    }
                }
            }
        }
        /// <summary>
        /// Gets question choice labels
        /// </summary>
        /// <returns></returns>
        public DataTable GetQuestionChoiceLabels(string _alias, int _questionnaireId)
        {
            // Takes the same two arguments as GetQuestionChoices, but calls a different procedure.
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                using (SqlCommand cmd = new SqlCommand("sp_GetQuestionChoiceLabels", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@QuestionnaireId", _questionnaireId));
                    cmd.Parameters.Add(new SqlParameter("@Alias", _alias));
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        DataTable table = new DataTable();
                        adapter.Fill(table);
                        return table;
                    }
                }
            }
        }
        /// <summary>
        /// Gets Questionnaire Id of the module.
        /// </summary>
        /// <param name="_moduleId">Id of the module</param>
        /// <returns></returns>
        public int GetModuleQuestionnaireId(int _moduleId)
        {
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                // ExecuteScalar, unlike Fill, needs an open connection, so it is opened explicitly
                // here.
                conn.Open();
                using (SqlCommand cmd = new SqlCommand("VX_sp_GetModuleQuestionnaireId", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@iModuleId", _moduleId));
                    // ExecuteScalar returns the first column of the first row. It gives null when
                    // there are no rows and DBNull when that value is SQL NULL.
                    object result = cmd.ExecuteScalar();
                    // Both empty cases return 0, so a caller cannot tell "no row" from a stored 0.
                    // For example, a result of 17 returns 17, and no row returns 0.
                    if (result != null && result!=System.DBNull.Value)
                        return System.Convert.ToInt32(result);
                    return 0;
                }
            }
        }
        /// <summary>
        /// Gets Questionnaire Id of the project.
        /// </summary>
        /// <param name="_projectId">Id of the project</param>
        /// <returns></returns>
        public int GetProjectQuestionnaireId(int _projectId)
        {
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                // Opened for ExecuteScalar, exactly as in GetModuleQuestionnaireId.
                conn.Open();
                using (SqlCommand cmd = new SqlCommand("VX_sp_GetProjectQuestionnaireId", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@iProjectId", _projectId));
                    object result = cmd.ExecuteScalar();
                    if (result != null && result != System.DBNull.Value)
                        return System.Convert.ToInt32(result);
                    // A project with no row, or a NULL value, comes back as 0.
                    return 0;
                }
            }
        }

        /// <summary>
        /// Indicates if there is a variable of type email in the  questionnaire bound to the specific module
        /// </summary>
        /// <param name="_moduleId">Id of the module</param>
        /// <returns></returns>
        public bool FindModuleEmailQuestion(int _moduleId)
        {
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand("VX_sp_FindModuleEmailQuestion", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@iModuleId", _moduleId));
                    object result = cmd.ExecuteScalar();
                    // Only a positive number counts as true: 3 gives true, while 0, a negative
                    // value, null or DBNull give false.
                    if (result != null && result != System.DBNull.Value)
                        return System.Convert.ToInt32(result) > 0;
                    return false;
                }
            }
        }
        
        /// <summary>
        /// Interruption code in the questionnaire
        /// </summary>
        /// <param name="_questionnaireId">The questionnare id</param>
        /// <returns>A data table</returns>
        public DataTable GetInterruptionCodes(int _questionnaireId)
        {
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                using (SqlCommand cmd = new SqlCommand("VX_sp_GetInterruptionCodes", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // This procedure takes @iQuestionnaireId, not the @QuestionnaireId used by the
                    // question methods above, so the names cannot be swapped.
                    cmd.Parameters.Add(new SqlParameter("@iQuestionnaireId", _questionnaireId));
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        DataTable resultsTable = new DataTable();
                        adapter.Fill(resultsTable);

                        return resultsTable;
                    }
                }

            }
        }
        /// <summary>
        /// Returns the language rows of a questionnaire through the same Fill pattern, adding the
        /// session language as a second parameter.
        /// </summary>
        public DataTable GetQuestionnaireLanguages(int _questionnaireId)
        {
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                using (SqlCommand cmd = new SqlCommand("VX_sp_GetQuestionnaireLanguages", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@iQuestionnaireId", _questionnaireId));
                    // SessionInformation.Language is read at call time, so the same questionnaire
                    // id can send a different language value depending on the caller's session
                    // state.
                    cmd.Parameters.Add(new SqlParameter("@vcLanguage", SessionInformation.Language));
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        DataTable resultsTable = new DataTable();
                        adapter.Fill(resultsTable);

                        return resultsTable;
                    }
                }

            }
        }
    }
}
