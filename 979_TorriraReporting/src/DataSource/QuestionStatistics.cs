/*
 * Supports editing the question statistics of the current report request. It builds lookup tables
 * of operations, rounding options and variables for selection lists, and reads the report's
 * question statistic collection into a DataSet for display. Inserts, updates and deletes are
 * forwarded to ReportRequesteHelper. The variable list is merged once per session from the
 * variables of every project in the report request and cached under a session key. GetVariables,
 * Get, GetDelimiters and the type lookup used by Insert and Update all read it through the
 * VariableTable property, which loads it on first access. Insert and Update turn text input into
 * numbers before calling the helper, translate the helper's error codes into messages, and report
 * an unparsable decimal count only after the write has gone through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using Torrira.Data.Reporting;
using Torrira.Reporting.ReportRequest.xml;
using Torrira.Reporting.ReportRenderer;

namespace Torrira.Reporting.DataSource
{
    /// <summary>
    /// Question statistics
    /// </summary>
    public class QuestionStatistics
    {
        /// <summary>
        /// The lock object is static, so it is shared by all sessions; it serialises the first load
        /// of the variable table when several requests reach the VariableTable getter while nothing
        /// is cached.
        /// </summary>
        private static object _variableLock = new object();

        /// <summary>
        /// Get or set the variable table
        /// </summary>
        private static DataTable VariableTable
        {
            get
            {
                // Double-checked loading: this outer check avoids taking the lock once the table
                // is cached in the session.
                if (Manager.SessionInformationProvider.GetSessionObject("QuestionStatisticDataTable", null) == null)
                {
                    lock (_variableLock)
                    {
                        // The second check, inside the lock, stops a thread that waited on the
                        // lock from reloading a table that another thread has just stored.
                        if (Manager.SessionInformationProvider.GetSessionObject("QuestionStatisticDataTable", null) == null)
                        {
                            // LoadVariableTable returns nothing; it stores its result through the
                            // setter below, so the getter reads the table back from the session
                            // afterwards.
                            LoadVariableTable();
                        }
                    }
                }
                // Reads the session object again instead of keeping a local copy, because the
                // table only exists in the session store.
                return (DataTable)Manager.SessionInformationProvider.GetSessionObject("QuestionStatisticDataTable", null);
            }
            set
            {
                Manager.SessionInformationProvider.SetSessionObject("QuestionStatisticDataTable", value);
            }
        }

        /// <summary>
        /// The permitted operations
        /// </summary>
        public enum Operations
        {
            /// <summary>
            /// Sum operation
            /// </summary>
            SUM,

            /// <summary>
            /// Average operation
            /// </summary>
            AVG,

            /// <summary>
            /// Minimum operation
            /// </summary>
            MIN,

            /// <summary>
            /// Maximum operation
            /// </summary>
            MAX,

            /// <summary>
            /// All operations (don't work in all cases)
            /// </summary>
            All,

            /// <summary>
            /// Total operations avaiable
            /// </summary>
            MAX_OPERATTION,
        }

        /// <summary>
        /// Get the operations, with or without the All operation
        /// </summary>
        /// <param name="_allOptions">True to include the All operation</param>
        public static DataTable GetOperations(bool _allOptions)
        {
            var retour = new DataTable("Operations");
            retour.Columns.Add("Value");
            retour.Columns.Add("Text");
            retour.AcceptChanges();

            // The loop stops before maxOperation, so true yields five rows (SUM, AVG, MIN, MAX,
            // All) and false stops before All and yields only the four single operations.
            Operations maxOperation = _allOptions ? Torrira.Reporting.DataSource.QuestionStatistics.Operations.MAX_OPERATTION : Torrira.Reporting.DataSource.QuestionStatistics.Operations.All;  // We do not include the "All operation" in the edit operation, qsv-2444
            for (Operations iOperation = Torrira.Reporting.DataSource.QuestionStatistics.Operations.SUM; iOperation < maxOperation; ++iOperation)
            {
                DataRow row = retour.NewRow();
                // Value holds the enum name, which Insert and Update compare with
                // Operations.All.ToString(); Text holds the translated label for display.
                row["Value"] = iOperation.ToString();
                row["Text"] = Manager.Translate(iOperation.ToString());
                retour.Rows.Add(row);
            }
  
            return retour;
        }

        /// <summary>
        /// Get the operations that can be created
        /// </summary>
        public static DataTable GetCreationOperations()
        {
            // The creation list includes All, which Insert expands into one statistic per single
            // operation.
            return GetOperations(true);
        }

        /// <summary>
        /// Get the operations that can be edited
        /// </summary>
        public static DataTable GetEditionOperations()
        {
            // The edition list leaves out All because Update throws when given it.
            return GetOperations(false);
        }

        /// <summary>
        /// The permitted rounding options
        /// </summary>
        public enum Options
        {
            /// <summary>
            /// Round
            /// </summary>
            Round,

            /// <summary>
            /// Round up
            /// </summary>
            RoundUp,

            /// <summary>
            /// Truncate
            /// </summary>
            Truncate,

            /// <summary>
            /// Maximum option value
            /// </summary>
            MAX_OPTION,
        }

        /// <summary>
        /// Get options
        /// </summary>
        public static DataTable GetOptions()
        {
            DataTable retour = new DataTable("Operations");
            retour.Columns.Add("Value");
            retour.Columns.Add("Text");
            // Same Value/Text layout as the table from GetOperations, with one row per option.
            retour.AcceptChanges();

            // If building any row throws, for instance in Translate, the exception is swallowed
            // and only the rows added so far are returned.
            try
            {
                // Yields Round, RoundUp and Truncate; MAX_OPTION only marks the end of the range
                // and gets no row.
                for (Options iOption = Options.Round; iOption < Torrira.Reporting.DataSource.QuestionStatistics.Options.MAX_OPTION; ++iOption)
                {
                    DataRow row = retour.NewRow();
                    row["Value"] = iOption.ToString();
                    row["Text"] = Manager.Translate(iOption.ToString());
                    retour.Rows.Add(row);
                }
            }
            catch (Exception) { }
            return retour;
        }

        /// <summary>
        /// Get variables
        /// </summary>
        public static DataTable GetVariables()
        {
            // The first call in a session triggers LoadVariableTable through the property; later
            // calls return whatever is stored in the session.
            return VariableTable;
        }

        /// <summary>
        /// Merges the variables of all projects in the current report request into one table keyed
        /// by variable name and stores it in the session. A name found in several projects yields
        /// one row, taken from the first project that has it. That row is kept only if every
        /// occurrence is valid and has the same type and the same low and high delimiters as the
        /// first. Invalid rows are then removed, a blank not-selected row is appended, and the
        /// Valid column is dropped before the table is cached. Being public, it can also be called
        /// to rebuild the cache.
        /// </summary>
        public static void LoadVariableTable()
        {
            DataTable retour = new DataTable("Variables");
            retour.Columns.Add("Text");
            retour.Columns.Add("Value");
            retour.Columns.Add("Type");
            retour.Columns.Add("LowDelimiter");
            retour.Columns.Add("HighDelimiter");
            retour.Columns.Add("OriginalValue");
            retour.Columns.Add("Valid");

            // Projects whose id Manager.Projects does not resolve are skipped.
            foreach (ReportRequest.xml.Project xmlProject in SessionInformation.CurrentReportRequest.Report.Projects.ProjectCollection)
            {
                var project = Manager.Projects.GetProject(xmlProject.id);
                if (project != null)
                {
                    foreach (DataRow secRow in project.GetVariables().Rows)
                    {
                        // Looks for an earlier row with the same name through a DataTable filter
                        // expression, with the name placed between single quotes.
                        DataRow[] resFind = retour.Select(string.Format("Text = '{0}'", secRow["Text"].ToString()));
                        if (resFind.Length == 0)  // DataTable cannot contain 2 times the same variable name
                        {
                            DataRow row = retour.NewRow();
                            row["Text"] = secRow["Text"];
                            // Value is set to the variable name, not the raw value, so lookups by
                            // Value in Get and GetDelimiters match on the name; the raw string is
                            // kept in OriginalValue.
                            row["Value"] = secRow["Text"];

                            row["OriginalValue"] = secRow["Value"];
                            row["Valid"] = secRow["Valid"];

                            // Only valid variables are parsed. For example, a raw value "age$N 18
                            // 99" gives type "$N", low delimiter "18" and high delimiter "99".
                            if (secRow["Valid"].ToString() == "1")
                            {
                                row["Type"] = GetTypeFromValue(secRow["Value"].ToString());
                                row["LowDelimiter"] = GetVariableLowDelimiter(secRow["Value"].ToString());
                                row["HighDelimiter"] = GetVariableHighDelimiter(secRow["Value"].ToString());
                            }
                            else
                            {
                                // An invalid first occurrence gets an empty type and zero
                                // delimiters; the row is removed at the end anyway.
                                row["Type"] = "";
                                row["LowDelimiter"] = "0";
                                row["HighDelimiter"] = "0";
                            }

                            retour.Rows.Add(row);
                        }
                        else
                        {
                            // A name already marked invalid stays invalid. A valid one becomes
                            // invalid when this occurrence is invalid or differs in type, low or
                            // high delimiter. For example, "age$N 18 99" followed by "age$N 18 65"
                            // compares "99" with "65", sets Valid to "0", and the variable is
                            // dropped.
                            if (resFind[0]["Valid"].ToString() == "1")
                            {
                                // The || short-circuits, so an invalid later occurrence is never
                                // parsed and cannot make GetTypeFromValue throw.
                                if (secRow["Valid"].ToString() == "0" ||
                                    resFind[0]["Type"].ToString() != GetTypeFromValue(secRow["Value"].ToString()) ||
                                    resFind[0]["LowDelimiter"].ToString() != GetVariableLowDelimiter(secRow["Value"].ToString()) ||
                                    resFind[0]["HighDelimiter"].ToString() != GetVariableHighDelimiter(secRow["Value"].ToString()))
                                {
                                    resFind[0]["Valid"] = "0";
                                }
                            }
                        }
                    }
                }
            }

            // Removes rows flagged "0", whether they were invalid on first sight or marked through
            // a conflicting duplicate.
            DataRow[] invalidRows = retour.Select("Valid = 0"); // Remove Invalid var
            // Select returns an array, so removing rows from the table while looping over that
            // array does not disturb the loop.
            foreach (DataRow invalidRow in invalidRows)
            {
                retour.Rows.Remove(invalidRow);
            }

            // The blank row has Value "ZInvalid", the same value Get writes into statistics whose
            // variable is not in this table, so those statistics show this not-selected entry.
            DataRow noRow = retour.NewRow();                            // add a Not Selected var to the dropdownList
            noRow["Text"] = "";
            noRow["Value"] = "ZInvalid";
            noRow["OriginalValue"] = "ZInvalid";
            noRow["Valid"] = "0";
            noRow["Type"] = "";
            noRow["LowDelimiter"] = "0";
            noRow["HighDelimiter"] = "0";
            retour.Rows.Add(noRow);

            // Valid is only needed during the merge; consumers see Text, Value, Type,
            // LowDelimiter, HighDelimiter and OriginalValue.
            retour.Columns.Remove("Valid");
            retour.AcceptChanges();
            // Stores the table through the setter into the session; this is where the
            // VariableTable getter gets its value.
            VariableTable = retour;
        }

        private static string GetTypeFromValue(string _originalValue)
        {
            // Returns the "$" and the character after it, for example "$N" from "age$N 18 99". The
            // value must contain a "$" followed by at least one character, or Substring throws.
            return _originalValue.Substring(_originalValue.IndexOf("$"), 2);
        }

        private static string GetVariableName(string _originalValue)
        {
            // Returns the text before the first "$", for example "age" from "age$N 18 99", or the
            // whole string when there is no "$".
            return _originalValue.Split(new char[] { '$' })[0];
        }

        private static string GetVariableType(string _variable)
        {
            // Looks up by Text, the variable name, and returns that row's Type. An unknown name
            // returns an empty string, and so does the empty name, which finds the blank
            // not-selected row.
            DataRow[] resFind = VariableTable.Select(string.Format("Text = '{0}'", _variable));
            if (resFind.Length > 0)
            {
                return resFind[0]["Type"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        private static Dictionary<string, double> GetVariableDelimiterFromXml(string _variable)
        {
            // Reads the delimiters stored for this variable in the current report's XML;
            // GetDelimiters treats a null result as "no stored values".
            return ReportRequesteHelper.GetQuestionStatisticDelimiterInformation(_variable, SessionInformation.CurrentReportRequest.Report);
        }

        private static string GetVariableHighDelimiter(string _originalValue)
        {
            // Splits on single spaces, so two spaces in a row produce an empty field that takes up
            // a position.
            string[] values = _originalValue.Split(new char[] { ' ' });
            if (values.Length > 2)
            {
                // The third field is the high delimiter, for example "99" from "age$N 18 99"; with
                // fewer than three fields the result is an empty string.
                return values[2];
            }
            else
            {
                return "";
            }
        }

        private static string GetVariableLowDelimiter(string _originalValue)
        {
            // Same single-space split as the high delimiter; the second field is the low
            // delimiter, for example "18" from "age$N 18 99".
            string[] values = _originalValue.Split(new char[] { ' ' });
            if (values.Length > 1)
            {
                return values[1];
            }
            else
            {
                // Fewer than two fields, as in "age$N", gives an empty low delimiter.
                return "";

            }
        }

        public static DataSet Get()
        {
            // Any exception in building the DataSet is logged and turned into a null result
            // instead of being thrown.
            try
            {
                 _ = Manager.ReportGroups.DataSet;
                // The collection is serialised to XML text and read back with DataSet.ReadXml, so
                // the table and column names follow the serialised element and attribute names.
                XmlSerializer ser = new XmlSerializer(typeof(Torrira.Reporting.ReportRequest.xml.QuestionStatisticCollection));
                StringBuilder sb = new StringBuilder();
                StringWriter sw = new StringWriter(sb);
                ser.Serialize(sw, SessionInformation.CurrentReportRequest.Report.QuestionStatisticGroup.QuestionStatisticCollection);

                StringReader where = new StringReader(sb.ToString());   // Store the questionStatisticCollection in XmlReader
                DataSet ds = new DataSet();
                ds.ReadXml(where);   // Store the QuestionStatisticCollection XmlReader in a DataSet

                // If ReadXml produced no table, an empty table with the expected columns is
                // returned so that bound controls still find them.
                if (ds.Tables.Count == 0)   // If the DataSet is empty, we add the columns
                {
                    ds.Tables.Add(GenerateQuestionStatisticTable());
                    return ds;
                }

                // The string flag is added for every row. Update turns it back into a boolean by
                // comparing it with "false".
                DataColumn column = new DataColumn("CanBeDeleted");
                ds.Tables[0].Columns.Add(column);
                ds.Tables[0].AcceptChanges();
                
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // Id is parsed with Int32.Parse, so a missing or non-numeric Id throws, and
                    // the method then returns null. A statistic still used in the report is
                    // flagged "false" for CanBeDeleted.
                    if (ReportRequesteHelper.ReportContainsQuestionStat(SessionInformation.CurrentReportRequest.Report, Int32.Parse(row["Id"].ToString())))
                    {
                        row["CanBeDeleted"] = "false";
                    }
                    else 
                    {
                        row["CanBeDeleted"] = "true";
                    }

                    // A variable not found by Value in the cached table, such as one dropped
                    // during the merge as invalid, is reset to "ZInvalid" with zero delimiters to
                    // match the blank row added by LoadVariableTable.
                    if (VariableTable.Select("Value='" + row["Variable"].ToString() + "'").Length == 0)
                    {
                        row["Variable"] = "ZInvalid";
                        row["LowDelimiter"] = "0";
                        row["HighDelimiter"] = "0";
                    }

                    // Accepting changes per row and again for the whole table returns the DataSet
                    // with no pending changes, even though cells were edited here.
                    row.AcceptChanges();
                }
                ds.Tables[0].AcceptChanges();
                return ds;
            }
            catch (Exception e)
            {
                ReportLog.Logger.ErrorException(e.Message, e);
                return null;
            }
        }

        /// <summary>
        /// Create an empty QuestionStatistic table with its columns
        /// </summary>
        /// <returns> QuestionStatisticDataTable</returns>
        private static DataTable GenerateQuestionStatisticTable()
        {
            // The two locals only supply typeof(int) and typeof(string) through GetType(). Id,
            // NbOfDecimals and the delimiters are typed as int, and the CanBeDeleted column
            // matches the one Get adds.
            int datatype_int = 0;
            string datatype_string = "";
            return new DataTable
            {
                Columns = {
                    { "Id"                  ,datatype_int.GetType()},
                    { "Name"                ,datatype_string.GetType()},
                    { "Operation"           ,datatype_string.GetType()},
                    { "Option"              ,datatype_string.GetType()},
                    { "NbOfDecimals"        ,datatype_int.GetType()},
                    { "Variable"            ,datatype_string.GetType()},
                    { "HighDelimiter"       ,datatype_int.GetType()},
                    { "LowDelimiter"        ,datatype_int.GetType()},
                    { "CanBeDeleted"        ,datatype_string.GetType()}
                }
            };
        }

        public static void Insert(int Id, string CanBeDeleted, string Name, string Operation, string Option, string NbOfDecimals, string Variable
            , string LowDelimiter, string HighDelimiter )
                

                
        {
            // Failures from the helper are collected here instead of thrown at once, so that an
            // All insert can try every operation before reporting.
            List<string> issues = new List<string>();
            int nbOfDecimalsInt = 0;
            bool nbOfDecimalsFailed = false;
            

            if (!string.IsNullOrEmpty(NbOfDecimals))
            {
                // TryParse leaves nbOfDecimalsInt at 0 on failure. For example, "abc" is stored as
                // 0 decimals and the NbOfDecimalOverwrite error is thrown only after the insert.
                // An empty string also means 0, but without an error.
                nbOfDecimalsFailed = !int.TryParse(NbOfDecimals, out nbOfDecimalsInt);
            }

            double? lowDelimiterDouble = null;
            if (!string.IsNullOrEmpty(LowDelimiter))
            {
                double lowDouble = 0;
                // double.TryParse without a culture argument uses the current culture. Text that
                // does not parse is treated like blank input, so the delimiter stays null.
                if (double.TryParse(LowDelimiter, out lowDouble))
                {
                    lowDelimiterDouble = lowDouble;
                }
            }

            double? highDelimiterDouble = null;
            if (!string.IsNullOrEmpty(HighDelimiter))
            {
                double highDouble = 0;
                if (double.TryParse(HighDelimiter, out highDouble))
                {
                    highDelimiterDouble = highDouble;
                }
            }

            // The type is looked up by variable name in the cached table; an unknown name yields
            // an empty type.
            string variableType = GetVariableType(Variable);

            if (Operation == Operations.All.ToString())
            {
                // With no name, the variable name becomes the base, and each statistic gets the
                // operation prefixed. For example, an empty name with variable "age" gives
                // "SUMage", "AVGage", "MINage" and "MAXage".
                string name = Name;
                if (string.IsNullOrEmpty(name))
                {
                    name = Variable;
                }
                for (Operations iOperation = Operations.SUM; iOperation < Operations.All; ++iOperation)
                {
                    // Each operation is tried on its own, so one failure, such as a name that
                    // already exists, does not stop the others from being added.
                    try
                    {
                        ReportRequesteHelper.AddQuestionStatisticItem(iOperation.ToString() + name, iOperation.ToString(), Variable, variableType, Option, nbOfDecimalsInt, lowDelimiterDouble, highDelimiterDouble, SessionInformation.CurrentReportRequest.Report);
                    }
                    catch (Exception e)
                    {
                        // Known helper error codes become translated text. Any other error falls
                        // back to a generic message naming the statistic.
                        string errorMessage = GetErrorMessageTranslated(e.Message, iOperation.ToString() + name, Variable);
                        if (string.IsNullOrEmpty(errorMessage))
                        {
                            errorMessage = Manager.Translate("QuestionStatistic_Error_CouldNotInsert") + " " + iOperation.ToString() + name;
                        }
                        issues.Add(errorMessage);
                    }
                }
            }
            else
            {
                try
                {
                    ReportRequesteHelper.AddQuestionStatisticItem(Name, Operation, Variable, variableType, Option, nbOfDecimalsInt, lowDelimiterDouble, highDelimiterDouble, SessionInformation.CurrentReportRequest.Report);
                }
                catch (Exception e)
                {
                    string errorMessage = GetErrorMessageTranslated(e.Message, Name, Variable);
                    if (string.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage = Manager.Translate("QuestionStatistic_Error_CouldNotInsert");
                    }
                    issues.Add(errorMessage);
                }
            }
            
            // All collected messages are joined into one exception. Because this check comes
            // first, a decimal parse failure goes unreported whenever an insert also failed.
            if(issues.Count > 0)
            {
                string errors = string.Join(", \n", issues.ToArray());
                throw new Exception(string.Format(Manager.Translate("QuestionStatistic_Error_InsertVariables"), errors));
            }
            // Reached only when every insert succeeded; the statistic has already been stored with
            // 0 decimals.
            if (nbOfDecimalsFailed) 
            {
                throw new Exception(Manager.Translate("QuestionStatistic_Error_NbOfDecimalOverwrite"));
            }
        }

        public static void Update(int Id, string Name, string Operation, string Option, string NbOfDecimals, string Variable, 
            string LowDelimiter, string HighDelimiter, string CanBeDeleted)
        {
            // Rejected before any parsing, because one existing statistic cannot become one per
            // operation.
            if (Operation == Operations.All.ToString()) 
            {
                throw new Exception(Manager.Translate("QuestionStatistic_Error_UpdateAllOperator"));
            }

            bool nbOfDecimalsFailed = false;
            int nbOfDecimalsInt = 0;

            // Parsed the same way as in Insert: an empty string gives 0 decimals, and unparsable
            // text gives 0 and a later error.
            if (!string.IsNullOrEmpty(NbOfDecimals))
            {
                nbOfDecimalsFailed = !int.TryParse(NbOfDecimals, out nbOfDecimalsInt);
            }

            // Blank or unparsable delimiter text gives null, as in Insert.
            double? lowDelimiterDouble = null;
            if (!string.IsNullOrEmpty(LowDelimiter))
            {
                double lowDouble = 0;
                if (double.TryParse(LowDelimiter, out lowDouble))
                {
                    lowDelimiterDouble = lowDouble;
                }
            }

            double? highDelimiterDouble = null;
            if (!string.IsNullOrEmpty(HighDelimiter))
            {
                double highDouble = 0;
                if (double.TryParse(HighDelimiter, out highDouble))
                {
                    highDelimiterDouble = highDouble;
                }
            }

            try
            {
                // The type lookup sits inside the try, so a failure there is also turned into a
                // translated update error.
                string variableType = GetVariableType(Variable);
                // The flag passed to the helper is true only for the exact string "false", which
                // is what Get sets for statistics still used in the report.
                ReportRequesteHelper.UpdateQuestionStatisticItem(Id, Name, Operation, Variable, variableType, Option, nbOfDecimalsInt, lowDelimiterDouble, highDelimiterDouble
                    , CanBeDeleted == "false" , SessionInformation.CurrentReportRequest.Report);
            }
            catch (Exception e)
            {
                // Any helper exception is replaced by a new exception with a translated message;
                // the original exception is not attached to it.
                string errorMessage = GetErrorMessageTranslated(e.Message, Name, Variable);
                if (string.IsNullOrEmpty(errorMessage))
                {
                    errorMessage = Manager.Translate("QuestionStatistic_Error_CouldNotUpdate");
                }
                throw new Exception(errorMessage);
            }
            // As in Insert, this error is raised only after a successful update, which has already
            // stored 0 decimals.
            if (nbOfDecimalsFailed)          
            {
                throw new Exception(Manager.Translate("QuestionStatistic_Error_NbOfDecimalOverwrite"));
            }
        }

        public static void Delete(int Id, string CanBeDeleted)
        {
            // Any failure from the helper is replaced by one generic translated message, so the
            // specific cause is not passed on.
            try
            {
                ReportRequesteHelper.DeleteQuestionStatisticItem(Id, SessionInformation.CurrentReportRequest.Report);
            }
            catch (Exception)
            {
                throw new Exception(Manager.Translate("QuestionStatistic_Error_CouldNotDelete"));
            }
        }

        private static string GetErrorMessageTranslated(string _errorMessage, string _name, string _variable)
        {
            // Helper errors are recognised by comparing the exception message with the name of
            // each QuestionStatisticError value.
            if (_errorMessage == ReportRequesteHelper.QuestionStatisticError.NameExist.ToString())
            {
                return string.Format(Manager.Translate("QuestionStatistic_Error_NameExists"), _name);
            }
            if (_errorMessage == ReportRequesteHelper.QuestionStatisticError.InvalidDelimiters.ToString())
            {
                return string.Format(Manager.Translate("QuestionStatistic_Error_InvalidDelimiters"), _name);
            }
            if (_errorMessage == ReportRequesteHelper.QuestionStatisticError.VariableOperationAlleadyExist.ToString())
            {
                return string.Format(Manager.Translate("QuestionStatistic_Error_VariableOperationExists"), _variable);
            }
            if (_errorMessage == ReportRequesteHelper.QuestionStatisticError.EmptyName.ToString())
            {
                return Manager.Translate("QuestionStatistic_Error_EmptyName");
            }
            // Any other message returns an empty string, so that each caller can supply its own
            // fallback text.
            return "";
        }

        /// <summary>
        /// Get the low and high delimiter for the variable
        /// </summary>
        /// <param name="_variable"></param>
        /// <param name="_lowDelimiter"></param>
        /// <param name="_highDelimiter"></param>
        /// <param name="_useDefault"></param>
        public static bool GetDelimiters(string _variable, out double _lowDelimiter, out double _highDelimiter, bool _useDefault)
        {
            // Both outputs start at 0, so callers get zeros when no delimiters are found.
            _lowDelimiter = 0;
            _highDelimiter = 0;
            Dictionary<string, double> delimiterInformation = GetVariableDelimiterFromXml(_variable);

            // Values stored in the report XML win unless _useDefault is set; otherwise the
            // defaults come from the variable's cached row. For example, with stored 10/50 and a
            // row holding "18"/"99", false gives 10 and 50 and true gives 18 and 99.
            if (delimiterInformation != null && !_useDefault)
            {
                // The dictionary must contain both keys; indexing throws when either is missing.
                _lowDelimiter = delimiterInformation["LowDelimiter"];
                _highDelimiter = delimiterInformation["HighDelimiter"];
            }
            else
            {
                // The cached row is found by Value, which holds the variable name.
                DataRow delimiterRow = VariableTable.Select(string.Format("Value = '{0}'", _variable)).FirstOrDefault();

                if (delimiterRow != null)
                {
                    // TryParse writes 0 when the cell does not parse, for example the "0" or empty
                    // values of the blank row.
                    double.TryParse(delimiterRow["HighDelimiter"].ToString(), out _highDelimiter);
                    double.TryParse(delimiterRow["LowDelimiter"].ToString(), out _lowDelimiter);
                }
            }

            // Returns true on every path that does not throw, including when no delimiters were
            // found.
            return true;
        }       
    }
}
