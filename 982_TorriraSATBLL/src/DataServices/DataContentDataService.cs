/*
 * Runs three kinds of write against a client database chosen by the client ID given at
 * construction: bulk-loading a DataTable into a named table, deleting every row of a
 * schema-qualified table, and flagging a project's statistics row for update. Each method opens
 * and closes its own connection, so calls are independent and can come in any order.
 */
using System.Data.SqlClient;
using Evsano.API.SAT;
using Evsano.Data;

namespace Torrira.SAT.BLL.DataServices
{
    public class DataContentDataService
    {
        private IQuestionnaireContext context;
        private int clientID;
        private int surveyID;
        public DataContentDataService(IQuestionnaireContext context, int clientID, int surveyID)
        {
            this.context = context;
            this.clientID = clientID;
            this.surveyID = surveyID;
        }

        /// <summary>
        /// Columns are mapped by identical name, so every DataTable column must exist in the
        /// destination table under the same name; KeepIdentity writes the table's own identity
        /// values instead of letting the server generate them. The timeout comes from the
        /// SqlLongOperationTimeout setting, 900 seconds when unset.
        /// </summary>
        public void Import(System.Data.DataTable data, string tempdbName)
        {
            using (var copy = new System.Data.SqlClient.SqlBulkCopy(DataContext.Config.GetClientDBConnectionString(clientID), SqlBulkCopyOptions.KeepIdentity))
            {
                copy.BulkCopyTimeout = Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                copy.DestinationTableName = tempdbName;
                foreach (System.Data.DataColumn column in data.Columns)
                {
                    copy.ColumnMappings.Add(column.ColumnName, column.ColumnName);
                }
                copy.WriteToServer(data);
            }
        }
        /// <summary>
        /// Removes all rows but keeps the table; both name parts go through QuoteIdentifier before
        /// they are placed into the statement.
        /// </summary>
        public void DeleteTable(string tableSuffixe,string tableName) 
        {
            using (var cn = new System.Data.SqlClient.SqlConnection(DataContext.Config.GetClientDBConnectionString(clientID)))
            {
                cn.Open();
                using (var cmd = new SqlCommand(string.Format("Delete FROM {0}.{1}", QuoteIdentifier(tableSuffixe), QuoteIdentifier(tableName)), cn))
                {
                    cmd.CommandTimeout = 480;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Wraps a name in brackets for use as a T-SQL identifier. One outer bracket pair is
        /// stripped and its doubled closing brackets unescaped first, so already-quoted input is
        /// not quoted twice: "[dbo]" gives "[dbo]", "a]b" gives "[a]]b]", and null gives "[]".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            var value = name ?? string.Empty;
            if (value.Length >= 2 && value.StartsWith("[") && value.EndsWith("]"))
            {
                value = value.Substring(1, value.Length - 2).Replace("]]", "]");
            }
            return "[" + value.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Sets NeedsUpdate to 1 on the ProjectStatistics rows of the survey ID given at
        /// construction; surveyID is an int, so formatting it into the SQL yields only digits.
        /// </summary>
        public void UpdateProjectStatistic()
        {
            using (var cn = new System.Data.SqlClient.SqlConnection(DataContext.Config.GetClientDBConnectionString(clientID)))
            {
                cn.Open();
                using (var cmd = new SqlCommand(string.Format(@"Update ps  set ps.NeedsUpdate = 1
                                                                FROM ProjectStatistics ps
                                                                WHERE ps.ProjectId = {0}", surveyID), cn))
                {
                    cmd.CommandTimeout = 480;
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
