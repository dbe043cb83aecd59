/*
 * Loads a project's installation settings into a DataSet table, adds any built-in defaults that
 * are missing, and saves them. It also offers a static lookup that reads one setting straight from
 * the database. Fill runs the fixed query into a new table and keys it on section plus identifier.
 * CheckRow then compares the table against the defaults table and calls Update once if it added
 * anything. Update stamps the added and changed rows, then saves them through
 * UpdateFromSelectWithTable with the same query text.
 */
using Evsano.Data;
using Torrira.Common.DataAccessLayer;
using System.Data;
namespace Torrira.Business.DataProcessing.Project
{
    public class FieldOption
    {
        #region constructor : fill the table public methodes : fill if somement changed. useful after updates.

        #region field

        /// <summary>
        /// Every section and identifier pair in the defaults table falls under this WHERE filter,
        /// so rows added by CheckRow are among those a later Fill reads back. A default outside the
        /// filter would never be found by Rows.Find and would be added again on every Fill.
        /// </summary>
        private string sql = "SELECT INSSECTION, INSIDENT, INSVALUE" +
                             ",projectId,modifiedBy,modified " +
                             " FROM Installation " +
                             " WHERE (INSSECTION = 'OPTIONS') OR (INSSECTION = 'MESSAGES' and INSIDENT = 'PERMANENT MESSAGE') OR (INSSECTION = 'PROJECT') OR (INSSECTION = 'VOICE') OR (INSSECTION = 'FILES' AND INSIDENT = 'TPL FILE')";

        /// <summary>
        /// One row per default setting, with exactly three columns: section, identifier and default
        /// value. There are 32 rows, and CheckRow adds each one whose pair is not already in the
        /// loaded table.
        /// </summary>
        private string[,] insert = {
            #region Cloud Option

                {"OPTIONS", "ALLOW FORWARD JUMPS" , "0"},
                {"OPTIONS", "ALLOW LOWER CASE IN OPENEND" , "1"},
                {"MESSAGES", "PERMANENT MESSAGE" , @"$Q $N"},
                
                #endregion
            #region Options
                
                {"OPTIONS", "ADD INTERVIWER" , "0"},                
                {"OPTIONS", "ALLOW NO ANSWER" , "0"},
                {"OPTIONS", "ALLOW REVIEW" , "1"},
                {"OPTIONS", "ALLOWED BACKWARDS JUMPS" , "1"},
                {"OPTIONS", "AUTO CLEANING" , "0"},
                {"OPTIONS", "AutoCheckOpenEnd" , "1"},
                {"OPTIONS", "AutoSubmit" , "0"},
                {"OPTIONS", "COMPATIBLE DOS" , "0"},
                {"OPTIONS", "CONFIRM ENTRY" , "0"},
                {"OPTIONS", "DISPLAY ALIAS" , "1"},
                {"OPTIONS", "FIELD STARTED" , "0"},
                {"OPTIONS", "FLAT RESPONSES" , "0"},
                {"OPTIONS", "FORMAT TIME HHMM" , "0"},
                {"OPTIONS", "FORMAT TIME HHMMSS" , "0"},
                {"OPTIONS", "NETWORK ENVIR" , "0"},      
                {"OPTIONS", "PROJECT NAME" , ""},                           
                {"OPTIONS", "REVIEW OPEN ENDS" , "1"},
                {"OPTIONS", "UNILINGUAL QUESTIONNAIRE" , "0"},
                {"OPTIONS", "USE TXT ADM" , "0"},

                        
            #endregion
            #region Project
                
                {"PROJECT", "FLAT TABLE NAME FLATRESPONSE" , ""},
                {"PROJECT", "INITIAL SUP" , ""},
                {"PROJECT", "LAST UPDATE" , ""},
                {"PROJECT", "PROJECT NAME" , ""},

                #endregion
            #region Voice

                {"OPTIONS", "AUTO DIALING" , "0"},
                {"OPTIONS", "ACTIVE VOICE CAPTURE" , "0"},
                {"FILES", "TPL FILE" , ""},
                {"VOICE", "RECORD PATH", ""},
                {"VOICE", "RECORD EXT", ""},
                #endregion
                {"OPTIONS","MESSAGE TO THE INTERVIEWER","" }
                          

            };

        #endregion

        public FieldOption()
        {

        }

        /// <summary>
        /// Create VxDbClient 
        /// </summary>
        VxDbClient CreateProjectDbClient(int clientId, int projectId)
        {
            // Each call builds a new client for the database of the given client and project.
            return new VxDbClient(VxDbType.Sql, DataContext.Config.GetProjectDatabaseConnectionString(clientId, projectId, null));
        }

        /// <summary>
        /// Adds a new table named tablename to the dataset, so that name must not already exist
        /// there, since DataSet rejects duplicate table names. On return the table holds the stored
        /// settings plus any missing defaults, and those defaults have already been saved.
        /// </summary>
        public void Fill(int clientId, int projectID, int userID, DataSet dataset, string tablename)
        {
            VxDbClient client = null;
            client = CreateProjectDbClient(clientId, projectID);

            client.ExecuteQuery(sql, dataset.Tables.Add(tablename));
            // The two-column key is what lets CheckRow call Rows.Find with a section and
            // identifier pair; without a primary key, Find throws.
            dataset.Tables[tablename].PrimaryKey = new DataColumn[] { dataset.Tables[tablename].Columns["INSSECTION"], dataset.Tables[tablename].Columns["INSIDENT"] };
            CheckRow(clientId, projectID, userID, dataset, tablename, client);
        }

        /// <summary>
        /// Opens its own client and returns the result of UpdateFromSelectWithTable unchanged. The
        /// table should be one set up by Fill, so that its columns match the query.
        /// </summary>
        public int Update(int clientId, int projectID, int userID, DataSet dataset, string tablename)
        {
            VxDbClient client = CreateProjectDbClient(clientId, projectID);
            // Stamping comes before the save so the rows written already carry what VxDataTools
            // sets from projectID and userID.
            VxDataTools.StampInsertedAndModifiedRows(projectID, userID, dataset.Tables[tablename]);
            return client.UpdateFromSelectWithTable(dataset, tablename, sql);
        }

        private void CheckRow(int clientId, int projectID, int userID, DataSet dataset, string tablename, VxDbClient client)
        {

            bool ifInserted = false;
            // Length counts every cell, so dividing by Rank + 1 (2 + 1 = 3) gives the row count:
            // 96 / 3 = 32, and i runs from 0 to 31. This only holds while each row has exactly
            // three columns.
            for (int i = 0; i <= insert.Length / (insert.Rank + 1) - 1; i++)
            {
                DataRow r = null;

                // Looks a row up by the table's section plus identifier key. A row that is already
                // stored keeps its value and is never overwritten by the default.
                r = dataset.Tables[tablename].Rows.Find(new object[] { insert[i, 0], insert[i, 1] });

                if (r == null)
                {
                    r = dataset.Tables[tablename].NewRow();
                    r["INSSECTION"] = insert[i, 0];
                    r["INSIDENT"] = insert[i, 1];
                    r["INSVALUE"] = insert[i, 2];
                    dataset.Tables[tablename].Rows.Add(r);
                    ifInserted = true;
                }
            }
            // All missing defaults are saved by one Update call after the loop; when nothing was
            // missing, no write happens.
            if (ifInserted)
                this.Update(clientId, projectID, userID, dataset, tablename);
        }

        #endregion

        #region Options

        /// <summary>
        /// Named identifier strings that can be passed as optionName to GetOptionStringValue, which
        /// matches them against INSIDENT exactly as written.
        /// </summary>
        public static class OptionsValues
        {
            public const string AUTOCLEANING = "AUTO CLEANING";
            public const string REVIEW_OPEN_ENDS = "REVIEW OPEN ENDS";
            public const string ALLOWED_BACKWARDS_JUMPS = "ALLOWED BACKWARDS JUMPS";
            public const string ALLOW_FORWARD_JUMPS = "ALLOW FORWARD JUMPS";
            public const string OPEN_END_VOICE_RECORDING = "OPEN END VOICE RECORDING";
            public const string ALLOW_LOWER_CASE_IN_OPENEND = "ALLOW LOWER CASE IN OPENEND";
            public const string ALLOW_REVIEW = "ALLOW REVIEW";
            public const string DISPLAY_ALIAS = "DISPLAY ALIAS";
            public const string MESSAGE_TO_THE_INTERVIEWER = "MESSAGE TO THE INTERVIEWER";
            public const string VOICE_RECORDING_DIRECTORY = "VOICE RECORDING DIRECTORY";
            public const string ALLOW_NO_ANSWER = "ALLOW NO ANSWER";
            public const string AUTOSUBMIT = "AUTOSUBMIT";
            public const string AUTOCHECKOPENEND = "AUTOCHECKOPENEND";
            public const string AUTO_DIALING = "AUTO DIALING";
            public const string VOICE_RECORDING_FILE_EXTENSION = "VOICE RECORDING FILE EXTENSION";
            public const string PERMANENT_MESSAGE = "PERMANENT MESSAGE";
            public const string ACTIVE_VOICE_CAPTURE = "ACTIVE VOICE CAPTURE";
            public const string TPL_FILE = "TPL FILE";
            public const string RECORD_PATH = "RECORD PATH";
            public const string RECORD_EXT = "RECORD EXT";
        }
        #region Getting options value for procsesor property

        /// <summary>
        /// Uses an empty default, so a missing or empty setting comes back as an empty string.
        /// </summary>
        public static string GetOptionStringValue(int clientId, int projectID, string section, string optionName)
        {
            return GetOptionStringValue(clientId, projectID, section, optionName, "");
        }
        /// <summary>
        /// Queries the installation table directly, with the section and identifier passed as
        /// parameters, and uses no DataSet. coalesce turns a NULL value into an empty string, and a
        /// null scalar result is treated the same way, so both return defaultValue. For example, a
        /// row whose INSVALUE is NULL, with defaultValue "1", returns "1".
        /// </summary>
        public static string GetOptionStringValue(int clientId, int projectID, string section, string optionName, string defaultValue)
        {
            VxDbClient client = new VxDbClient(VxDbType.Sql, DataContext.Config.GetProjectDatabaseConnectionString(clientId, projectID, null));
            VxDbParameter[] parameters = { new VxDbParameter(VxDbType.String, "@inssection", section), new VxDbParameter(VxDbType.String, "@insident", optionName) };

            object val = client.RetrieveScalar("select coalesce(insvalue,'') from installation where inssection=@inssection and insident=@insident", parameters);
            if (val == null || (string)val == "")
                return defaultValue;
            return (string)val;
        }

        #endregion

        #endregion
    }
}
