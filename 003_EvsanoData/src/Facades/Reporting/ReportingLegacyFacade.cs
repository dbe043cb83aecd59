/*
 * Loads reporting data for the current client from its databases through stored procedures into
 * DataTables and DataSets, and reshapes those tables in place for display. Each query method
 * builds a connection string from the DataContext configuration and ClientId, fills a new table
 * through a SqlDataAdapter and, where it has a try block, logs the exception before rethrowing it
 * unchanged. FixSourceData converts every non-null DateTime value from UTC to a given zone and
 * then fills a TimeZoneLabel column. FixSourceDataForGrid runs that first and then adds date-only
 * grouping columns, so grouping uses converted times. The tree helpers clear parent links that
 * point at no existing row, which turns those rows into roots.
 */
using Evsano.Model.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Torrira.Diagnostic;
using Logger = Torrira.Diagnostic.Logger;

namespace Evsano.Data.Facades.Reporting
{
    /// <summary>
    /// Reporting queries and table post-processing scoped to the client identified by the inherited
    /// ClientId, built on the inherited DataContext.
    /// </summary>
    public class ReportingLegacyFacade : DataContextFacade
    {
        /// <summary>
        /// Unit of work supplied by the constructor and held for the lifetime of the facade.
        /// </summary>
        private IUnitOfWork UnitOfWork { get; set; }
        /// <summary>
        /// Appended to a DateTime column's name to name its grouping column, so "CreatedOn" gets a
        /// companion "CreatedOn__Grouping__". It is also used to check whether that companion
        /// already exists.
        /// </summary>
        private string GROUPING_COLUMN_SUFFIX = "__Grouping__";

        public ReportingLegacyFacade(DataContext context, IUnitOfWork unitOfWork)
            : base(context)
        {
            this.UnitOfWork = unitOfWork;
        }

        /// <summary>
        /// Mutates the caller's table in place. Nothing records that a table was already converted,
        /// so calling this twice on the same table shifts its times twice.
        /// </summary>
        public void FixSourceData(DataTable _dt, TimeZoneInfo timeZone)
        {
            ConvertDateToLocalTime(_dt, timeZone);
            SetTimeZoneLabel(_dt);
        }

        /// <summary>
        /// Grouping columns are added only after the time conversion. That way they hold the local
        /// calendar day. For example, a UTC 23:30 value shown in a UTC+2 zone becomes 01:30 on the
        /// next day, and its grouping cell holds that next day at midnight.
        /// </summary>
        public void FixSourceDataForGrid(DataTable _dt, TimeZoneInfo timeZone)
        {
            FixSourceData(_dt, timeZone);
            AddColumnsForGrouping(_dt);
        }

        /// <summary>
        /// Works in two passes. DateTime columns are collected first and the new columns are added
        /// afterwards, because adding to Columns while enumerating it would throw. originalColumns
        /// and groupingColumns are parallel lists: index i in one pairs with index i in the other.
        /// </summary>
        private void AddColumnsForGrouping(DataTable _dt)
        {
            var originalColumns = new List<DataColumn>();
            var groupingColumns = new List<DataColumn>();
            foreach (DataColumn c in _dt.Columns)
            {
                // A DateTime column whose suffixed companion is already in the table is skipped,
                // so that column name is not added a second time, which Columns.Add would reject.
                if (c.DataType == typeof(DateTime) && !_dt.Columns.Contains(c.ColumnName + GROUPING_COLUMN_SUFFIX))
                {
                    originalColumns.Add(c);
                    groupingColumns.Add(new DataColumn(c.ColumnName + GROUPING_COLUMN_SUFFIX, c.DataType));
                }
            }
            // Each grouping column is created with the same DateTime type as its source column.
            foreach (var c in groupingColumns)
            {
                _dt.Columns.Add(c);
            }
            // Fills the grouping cells row by row. A null source cell leaves its grouping cell as
            // DBNull.
            foreach (DataRow dr in _dt.Rows)
            {
                for (int i = 0; i < originalColumns.Count; i++)
                {
                    if (!(dr[originalColumns[i]] is DBNull))
                    {
                        if (originalColumns[i].DataType.FullName == "System.Int32")
                        {
                            dr[groupingColumns[i]] = new TimeSpan(0, 0, int.Parse(dr[originalColumns[i]].ToString()));
                        }
                        else
                        {
                            // If the column is a DateTime, convert the value to DateTime before using it
                            dr[groupingColumns[i]] = ((DateTime)dr[originalColumns[i]]).Date;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Runs only when the table has a TimeZoneName column; otherwise the table is left
        /// untouched. A missing TimeZoneLabel column is created as a string column. Each row with a
        /// non-empty zone id gets that zone's DisplayName. FindSystemTimeZoneById throws for an id
        /// the system doesn't know, and that exception leaves this method.
        /// </summary>
        private void SetTimeZoneLabel(DataTable _dt)
        {
            Torrira.Diagnostic.Logger.Trace("SetTimeZoneLabel");
            if (_dt.Columns.Contains("TimeZoneName"))
            {
                if (!_dt.Columns.Contains("TimeZoneLabel"))
                {
                    _dt.Columns.Add("TimeZoneLabel");
                }
                foreach (DataRow dr in _dt.Rows)
                {
                    if (!string.IsNullOrEmpty(dr["TimeZoneName"].ToString()))
                    {
                        TimeZoneInfo tz = TimeZoneInfo.FindSystemTimeZoneById(dr["TimeZoneName"].ToString());
                        if (tz != null)
                        {
                            //Check that the label belongs to list of default timezone available
                            dr["TimeZoneLabel"] = tz.DisplayName;
                            // Applies only when the id is "UTC" in any letter case and the
                            // DisplayName is exactly the id. In that case the label is taken from
                            // the entry with the same Id in the GetSystemTimeZones list.
                            if (string.Compare(tz.Id, "UTC", true) == 0 && string.Compare(tz.DisplayName, tz.Id) == 0)
                            {
                                foreach (TimeZoneInfo tzI in TimeZoneInfo.GetSystemTimeZones())
                                {
                                    if (tz.Id == tzI.Id)
                                    {
                                        dr["TimeZoneLabel"] = tzI.DisplayName;
                                        break;
                                    }

                                }
                            }
                        }
                    }
                }
                // AcceptChanges marks every row unchanged. When this runs from FixSourceData, that
                // also commits the time conversion done just before it, so neither change shows as
                // a pending edit.
                _dt.AcceptChanges();
            }
        }

        /// <summary>
        /// A null input returns null. A value is passed to the DateTime overload of GetLocalTime.
        /// </summary>
        public DateTime? GetLocalTime(DateTime? dateTime)
        {
            if (dateTime.HasValue)
            {
                return GetLocalTime(dateTime.Value);
            }
            return null;
        }

        /// <summary>
        /// Treats every stored DateTime as UTC and overwrites it with the time in timeZone. The
        /// DateTime columns are gathered before the row loop so the column scan runs once per
        /// table, not once per row. ConvertTimeFromUtc throws for a value whose Kind is Local.
        /// </summary>
        private void ConvertDateToLocalTime(DataTable _dt, TimeZoneInfo timeZone)
        {
            Torrira.Diagnostic.Logger.Trace("ConvertDateToLocalTime");
            List<DataColumn> dtCols = new List<DataColumn>();
            foreach (DataColumn c in _dt.Columns)
            {
                if (c.DataType == typeof(DateTime))
                {
                    dtCols.Add(c);
                }
            }

            foreach (DataRow dr in _dt.Rows)
            {
                foreach (DataColumn c in dtCols)
                {
                    if (!(dr[c] is DBNull))
                    {
                        // The cell is cast to DateTime, which works because only columns typed
                        // DateTime were collected.
                        DateTime _dtm = (DateTime)dr[c];
                        dr[c] = TimeZoneInfo.ConvertTimeFromUtc(_dtm, timeZone);
                    }
                }
            }
        }

        /// <summary>
        /// Needs Id and ParentId columns. The view is sorted on Id so that Find can look up a
        /// parent by key; Find returns -1 when no row has that Id. For example, with rows Id 1
        /// (ParentId null), Id 2 (ParentId 1) and Id 3 (ParentId 9), rows 1 and 3 get a null
        /// ParentId and row 2 keeps its parent. Row 3 is the one that becomes a new root.
        /// </summary>
        public void FixOrphelinNodes(DataTable _dt)
        {
            DataView dv = new DataView(_dt, "", "Id", DataViewRowState.CurrentRows);
            var hasParentNodeIdColumn = _dt.Columns.Contains("ParentNodeId");
            foreach (DataRow dr in _dt.Rows)
            {
                if (dv.Find(dr["ParentId"]) < 0)
                {
                    dr["ParentId"] = DBNull.Value;
                    // ParentNodeId is cleared together with ParentId, so both parent links agree
                    // when the table has both columns.
                    if (hasParentNodeIdColumn)
                    {
                        dr["ParentNodeId"] = DBNull.Value;
                    }
                }
            }
            // Commits the cleared links so they don't appear as pending row changes.
            _dt.AcceptChanges();
        }
        /// <summary>
        /// The procedure's result must contain a LanguageLabel column, because this method writes
        /// into it. Each label is looked up in the language resources under "Name_" plus the
        /// lower-cased language code, so "FR" becomes "Name_fr".
        /// </summary>
        public DataTable GetQuestionnaireLanguages(int _questionnaireId)
        {
            Logger.Trace("GetQuestionnaireLanguages");

            try
            {
                // Question and questionnaire queries use the client's SAT database type, with no
                // further selector.
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.SAT, null)))
                {
                    conn.Open();
                    using (SqlCommand comm = new SqlCommand("VX_sp_GetQuestionnaireLanguages", conn))
                    {
                        comm.CommandType = CommandType.StoredProcedure;
                        comm.Parameters.Add(new SqlParameter("@iQuestionnaireId", _questionnaireId));

                        SqlDataAdapter adapter = new SqlDataAdapter(comm);

                        DataTable _dt = new DataTable();
                        adapter.Fill(_dt);
                        if (_dt != null)
                        {
                            foreach (DataRow dr in _dt.Rows)
                            {
                                dr["LanguageLabel"] = Resources.Languages.ResourceManager.GetString(string.Format("Name_{0}", dr["Language"].ToString().ToLower()));
                            }
                            // The rows are sorted by label A to Z, and rows with the same label
                            // put IsDefault true first. ToTable then copies the rows in that order
                            // into a new table, which is the one returned.
                            DataView dv = new DataView(_dt, null, "LanguageLabel ASC, IsDefault DESC", DataViewRowState.CurrentRows);
                            return dv.ToTable();
                        }
                        return _dt;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only a warning is logged here before rethrowing, while several other queries in
                // this class log at error level.
                Logger.Warning(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Returns the procedure's result as is, with no post-processing.
        /// </summary>
        public DataTable GetQuestionNames(int _questionnaireId)
        {
            Logger.Trace("GetQuestionNames");

            try
            {
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.SAT, null)))
                {
                    conn.Open();
                    using (SqlCommand comm = new SqlCommand("VX_sp_GetQuestionNames", conn))
                    {
                        comm.CommandType = CommandType.StoredProcedure;
                        comm.Parameters.Add(new SqlParameter("@iQuestionnaireId", _questionnaireId));

                        SqlDataAdapter adapter = new SqlDataAdapter(comm);

                        DataTable _dt = new DataTable();
                        adapter.Fill(_dt);
                        return _dt;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warning(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// The connection is disposed by its using block. The command is disposed in finally
        /// instead, so it is released whether Fill succeeds or throws. The method returns the
        /// filled table after the finally block runs.
        /// </summary>
        public DataTable GetQuestionLabels(int _questionnaireId, string _questionAlias, string _language)
        {
            SqlCommand comm = null;
            DataTable _dt = null;
            try
            {
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.SAT, null)))
                {
                    conn.Open();
                    comm = new SqlCommand("VX_sp_GetQuestionLabels", conn);
                    comm.CommandType = CommandType.StoredProcedure;
                    comm.Parameters.Add(new SqlParameter("@iQuestionnaireId", _questionnaireId));
                    comm.Parameters.Add(new SqlParameter("@nvcQuestionAlias", _questionAlias));
                    // The language is passed as given; this method applies no default when it is
                    // null or empty.
                    comm.Parameters.Add(new SqlParameter("@Language", _language));

                    SqlDataAdapter adapter = new SqlDataAdapter(comm);

                    _dt = new DataTable();
                    adapter.Fill(_dt);
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex, "GetQuestionLabels ");
                throw;
            }
            finally
            {
                if (comm != null)
                {
                    comm.Dispose();
                    comm = null;
                }
            }

            return _dt;

        }

        public DataTable GetQuestionCodes(int _questionnaireId, string _questionName)
        {
            Logger.Trace("GetSATQuestionCodes _questionName='{0}'", _questionName);
            try
            {
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.SAT, null)))
                {
                    conn.Open();
                    using (SqlCommand comm = new SqlCommand("VX_sp_GetQuestionCodes", conn))
                    {
                        comm.CommandType = CommandType.StoredProcedure;
                        comm.Parameters.AddRange(new SqlParameter[]{ 
                            new SqlParameter("@iQuestionnaireId", _questionnaireId),
                            new SqlParameter("@nvcQuestionsAlias", _questionName)
                        });

                        SqlDataAdapter adapter = new SqlDataAdapter(comm);

                        DataTable _dt = new DataTable();
                        adapter.Fill(_dt);
                        return _dt;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }


        /// <summary>
        /// Reads from the client's reporting database, not the SAT database used by the other
        /// question queries.
        /// </summary>
        public DataTable GetDiscreteQuestionCodes(int _questionnaireId)
        {
            Logger.Trace("GetDiscreteQuestionCodes");
            try
            {
                // This value starts empty and nothing in the method changes it. As a result, the
                // check below never adds @excludedQuestions, and the procedure gets only
                // @iQuestionnaireId.
                string _exludeQuestions = string.Empty;
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientReportingDBConnectionString(ClientId)))
                {
                    conn.Open();
                    using (SqlCommand comm = new SqlCommand("VX_sp_GetDiscreteQuestionCodes", conn))
                    {
                        comm.CommandType = CommandType.StoredProcedure;
                        comm.Parameters.Add(new SqlParameter("@iQuestionnaireId", _questionnaireId));
                        if (!string.IsNullOrEmpty(_exludeQuestions))
                        {
                            comm.Parameters.Add(new SqlParameter("@excludedQuestions", _exludeQuestions));
                        }

                        SqlDataAdapter adapter = new SqlDataAdapter(comm);

                        DataTable _dt = new DataTable();
                        adapter.Fill(_dt);
                        return _dt;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }

        }

        /// <summary>
        /// Picks between two procedures. In portal mode the full list is always read. Outside
        /// portal mode, a user who fails CanReadPII gets the public variant. For example,
        /// portalMode false with a user who cannot read PII calls
        /// VX_sp_GetOpenEndPublicQuestionCodes.
        /// </summary>
        public DataTable GetOpenEndQuestionCodes(int _questionnaireId, bool portalMode, int userId)
        {
            Logger.Trace("GetOpenEndQuestionCodes");
            try
            {
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.SAT, null)))
                {
                    conn.Open();
                    string storedProcedureName = "VX_sp_GetOpenEndQuestionCodes";
                    // The PII check runs after the connection is already open, and it only runs
                    // when portalMode is false.
                    if (!portalMode && !DataContext.Current.Security.CanReadPII(userId))
                    {
                        storedProcedureName = "VX_sp_GetOpenEndPublicQuestionCodes";
                    }
                    using (SqlCommand comm = new SqlCommand(storedProcedureName, conn))
                    {
                        comm.CommandType = CommandType.StoredProcedure;
                        comm.Parameters.AddRange(new SqlParameter[]{ 
                                                                    new SqlParameter("@iQuestionnaireId", _questionnaireId)
                        });

                        SqlDataAdapter adapter = new SqlDataAdapter(comm);

                        DataTable _dt = new DataTable();
                        adapter.Fill(_dt);
                        return _dt;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// The connection is opened inside the command's using block. That is still before Fill,
        /// which is the first call that needs it open.
        /// </summary>
        public DataTable GetOpenEndQuestionChoices(int _questionnaireId, string _questionAlias)
        {
            Logger.Trace("GetOpenEndQuestionChoices _questionAlias={0}", _questionAlias);
            try
            {
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.SAT, null)))
                {
                    using (SqlCommand comm = new SqlCommand("VX_sp_GetOpenEndVariableChoices", conn))
                    {
                        conn.Open();
                        comm.CommandType = CommandType.StoredProcedure;
                        comm.Parameters.AddRange(new SqlParameter[]{ 
                                                                    new SqlParameter("@iQuestionnaireId", _questionnaireId),
                                                                    new SqlParameter("@nvcQuestionsAlias", _questionAlias)
                        });

                        SqlDataAdapter adapter = new SqlDataAdapter(comm);

                        DataTable _dt = new DataTable();
                        adapter.Fill(_dt);
                        return _dt;
                    }

                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }

        }


        /// <summary>
        /// Reads the choice list for one question. Errors are logged under a QuestionnaireData
        /// prefix.
        /// </summary>
        public DataTable GetQuestionChoices(int _questionnaireId, string _questionAlias)
        {
            DataTable _dt = null;
            try
            {
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.SAT, null)))
                {
                    conn.Open();
                    using (SqlCommand comm = new SqlCommand("VX_sp_GetVariableChoices", conn))
                    {
                        comm.CommandType = CommandType.StoredProcedure;
                        comm.Parameters.Add(new SqlParameter("@iQuestionnaireId", _questionnaireId));
                        comm.Parameters.Add(new SqlParameter("@nvcQuestionsAlias", _questionAlias));

                        SqlDataAdapter adapter = new SqlDataAdapter(comm);

                        _dt = new DataTable();
                        adapter.Fill(_dt);
                        return _dt;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "QuestionnaireData.GetQuestionChoices ");
                throw;
            }

        }

        /// <summary>
        /// Reads the labels of the choices for one question from the SAT database.
        /// </summary>
        public DataTable GetQuestionChoiceLabels(int _questionnaireId, string _questionAlias)
        {
            DataTable _dt = null;
            try
            {
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.SAT, null)))
                {
                    conn.Open();
                    using (SqlCommand comm = new SqlCommand("VX_sp_GetQuestionChoiceLabels", conn))
                    {
                        comm.CommandType = CommandType.StoredProcedure;
                        comm.Parameters.Add(new SqlParameter("@iQuestionnaireId", _questionnaireId));
                        comm.Parameters.Add(new SqlParameter("@nvcQuestionsAlias", _questionAlias));

                        SqlDataAdapter adapter = new SqlDataAdapter(comm);

                        _dt = new DataTable();
                        adapter.Fill(_dt);
                        return _dt;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "QuestionnaireData.GetQuestionChoicesSAT ");
                throw;
            }

        }
        /// <summary>
        /// Returns the same fixed table as the parameterless overload. The ids and the intersect
        /// flag do not change the result.
        /// </summary>
        public DataTable GetResutCodes(List<int> _questionnaireIds, bool _useIntersect)
        {
            return GetResutCodes();
        }

        /// <summary>
        /// Builds a fixed seven-row table in memory with codes "0" to "6" and localized labels, and
        /// runs no database query. Each CodeText is the code and the label joined by a space, so
        /// code "1" reads as "1" followed by the completed label. HasProjectConflict is false on
        /// every row.
        /// </summary>
        public DataTable GetResutCodes()
        {
            DataTable _dt = new DataTable();

            try
            {
                _dt.Columns.Add("Code", typeof(string));
                _dt.Columns.Add("Label", typeof(string));
                _dt.Columns.Add("CodeText", typeof(string));
                _dt.Columns.Add("HasProjectConflict", typeof(bool));
                _dt.TableName = "ResultCodes";

                // Each row is added to the table before its cells are filled, and CodeText is
                // built from the Code and Label values that were just written to that row.
                DataRow dr = _dt.NewRow();
                _dt.Rows.Add(dr);
                dr["Code"] = "0";
                dr["Label"] = Resources.Types.DispositionCodeNoResult;
                dr["CodeText"] = string.Format("{0} {1}", dr["Code"], dr["Label"]);
                dr["HasProjectConflict"] = false;
                dr = _dt.NewRow();
                _dt.Rows.Add(dr);
                dr["Code"] = "1";
                dr["Label"] = Resources.Types.DispositionCodeCompleted;
                dr["CodeText"] = string.Format("{0} {1}", dr["Code"], dr["Label"]);
                dr["HasProjectConflict"] = false;
                dr = _dt.NewRow();
                _dt.Rows.Add(dr);
                dr["Code"] = "2";
                dr["Label"] = Resources.Types.DispositionCodeDropped;
                dr["CodeText"] = string.Format("{0} {1}", dr["Code"], dr["Label"]);
                dr["HasProjectConflict"] = false;
                dr = _dt.NewRow();

                _dt.Rows.Add(dr);
                dr["Code"] = "3";
                dr["Label"] = Resources.Types.DispositionCodeScreenedOut;
                dr["CodeText"] = string.Format("{0} {1}", dr["Code"], dr["Label"]);
                dr["HasProjectConflict"] = false;
                dr = _dt.NewRow();
                _dt.Rows.Add(dr);
                dr["Code"] = "4";
                dr["Label"] = Resources.Types.DispositionCodeInterrupted;
                dr["CodeText"] = string.Format("{0} {1}", dr["Code"], dr["Label"]);
                dr["HasProjectConflict"] = false;
                dr = _dt.NewRow();
                _dt.Rows.Add(dr);
                dr["Code"] = "5";
                dr["Label"] = Resources.Types.DispositionCodeOutOfQuota;
                dr["CodeText"] = string.Format("{0} {1}", dr["Code"], dr["Label"]);
                dr["HasProjectConflict"] = false;
                dr = _dt.NewRow();
                _dt.Rows.Add(dr);
                dr["Code"] = "6";
                dr["Label"] = Resources.Types.DispositionCodeReset;
                dr["CodeText"] = string.Format("{0} {1}", dr["Code"], dr["Label"]);
                dr["HasProjectConflict"] = false;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "GetResutCodes ");
                throw;
            }
            return _dt;

        }
        /// <summary>
        /// Each id list is sent as a comma-separated string, so [4, 7] becomes "4,7". A null or
        /// empty list is sent as "0".
        /// </summary>
        public virtual DataSet GetFolderAndProjects(List<int> projectIds, List<int> folderIds)
        {
            try
            {
                string _projectIds = "0";
                if (projectIds != null && projectIds.Count > 0)
                {
                    _projectIds = string.Join(",", projectIds);
                }
                string _folderIds = "0";
                if (folderIds != null && folderIds.Count > 0)
                {
                    _folderIds = string.Join(",", folderIds);
                }


                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S, null)))
                {
                    using (SqlCommand comm = new SqlCommand("VX_sp_GetFoldersAndProjectsForPortal", conn))
                    {
                        conn.Open();
                        comm.CommandType = CommandType.StoredProcedure;
                        comm.Parameters.AddRange(new SqlParameter[]{ 
                            new SqlParameter("@vcProjectIds", _projectIds),
                            new SqlParameter("@vcFolderIds", _folderIds)
                        });
                        using (SqlDataAdapter adapter = new SqlDataAdapter(comm))
                        {
                            DataSet ds = new DataSet();
                            adapter.Fill(ds);
                            // The tables are renamed Folders and Projects only when exactly two
                            // result sets come back. Any other count keeps the adapter's default
                            // names, Table, Table1 and so on.
                            if (ds.Tables.Count == 2)
                            {
                                ds.Tables[0].TableName = "Folders";
                                ds.Tables[1].TableName = "Projects";
                            }
                            return ds;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }
        /// <summary>
        /// The connection is never opened here. Fill opens a closed connection itself and closes it
        /// again afterwards. There is no try block, so failures reach the caller without being
        /// logged.
        /// </summary>
        public virtual DataTable GetFolderTreeWithProjects(int userId)
        {
            Logger.Trace("GetFolderTreeWithProjects");
            using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S, null)))
            {
                using (SqlCommand comm = new SqlCommand("VX_listsp_GetProjectFoldersWithProjectsForTree", conn))
                {
                    comm.CommandType = CommandType.StoredProcedure;
                    comm.Parameters.Add(new SqlParameter("@userId", userId));

                    SqlDataAdapter adapter = new SqlDataAdapter(comm);

                    DataTable _dt = new DataTable();
                    adapter.Fill(_dt);
                    // Rows whose ParentNodeId matches no NodeId get a null parent, so the tree
                    // shows them as roots instead of dropping them.
                    SetOrphelinNodeParentsToNullFOrTreeDisplay(_dt, "NodeId", "ParentNodeId");
                    return _dt;
                }
            }
        }
        /// <summary>
        /// The result goes through FixSourceDataForGrid. Its dates come back in timeZone, it gets a
        /// TimeZoneLabel column when TimeZoneName is present, and each DateTime column gets a
        /// grouping companion. The procedure receives no parameters.
        /// </summary>
        public DataTable GetProjectsWithFullPath(bool _applySecurity, TimeZoneInfo timeZone)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S, null)))
                {
                    using (SqlCommand comm = new SqlCommand("VX_listsp_GetProjectsWithFullPath", conn))
                    {
                        conn.Open();
                        comm.CommandType = CommandType.StoredProcedure;
                        SqlDataAdapter adapter = new SqlDataAdapter(comm);
                        DataTable _dt = new DataTable();
                        adapter.Fill(_dt);
                        FixSourceDataForGrid(_dt, timeZone);
                        return _dt;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "ViewData.GetProjectsForGrid ");
                throw;
            }
        }


        /// <summary>
        /// A null list returns null without touching the database. An empty list sends an empty
        /// string. Otherwise each id is wrapped in single quotes and the ids are joined with
        /// commas, so [3, 8] becomes "'3','8'".
        /// </summary>
        public DataTable GetProjectSelection(List<int> _projectIds)
        {
            try
            {
                if (_projectIds == null)
                {
                    return null;
                }

                string _sProjectIds = string.Empty;
                if (_projectIds.Count > 0)
                {
                    _sProjectIds = "'" + string.Join("','", _projectIds.ToArray()) + "'";
                }
                Logger.Trace("GetProjectSelection _project count={0}", _projectIds.Count);
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S, null)))
                {
                    conn.Open();
                    using (SqlCommand comm = new SqlCommand("VX_listfn_GetProjectSelection", conn))
                    {
                        comm.CommandType = CommandType.StoredProcedure;
                        comm.Parameters.Add(new SqlParameter("@nvcProjectIds", _sProjectIds));

                        using (SqlDataAdapter adapter = new SqlDataAdapter(comm))
                        {
                            DataTable _dt = new DataTable();
                            adapter.Fill(_dt);
                            return _dt;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, as a warning, and then the original
                // exception is rethrown.
                Logger.Warning(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Uses the central connection string instead of a client database, so ClientId plays no
        /// part here. As in GetFolderTreeWithProjects, Fill opens and closes the connection, and
        /// errors are not logged.
        /// </summary>
        public virtual DataTable GetClients()
        {
            Logger.Trace("GetClients");
            using (SqlConnection conn = new SqlConnection(DataContext.Config.EvsanoDBConnectionString))
            {
                using (SqlCommand comm = new SqlCommand("VX_sp_GetClients", conn))
                {
                    comm.CommandType = CommandType.StoredProcedure;

                    SqlDataAdapter adapter = new SqlDataAdapter(comm);

                    DataTable _dt = new DataTable();
                    adapter.Fill(_dt);
                    return _dt;
                }
            }
        }
        /// <summary>
        /// Works like FixOrphelinNodes but with caller-chosen key and parent column names. For
        /// example, with NodeId/ParentNodeId, a row whose ParentNodeId is 12 while no row has
        /// NodeId 12 gets a null ParentNodeId. The view is sorted on the key column so Find can
        /// search it.
        /// </summary>
        public void SetOrphelinNodeParentsToNullFOrTreeDisplay(DataTable _dt, string _keyColumnName, string _parentColumnName)
        {
            DataView dv = new DataView(_dt, "", _keyColumnName, DataViewRowState.CurrentRows);
            var hasNodeOrigin = _dt.Columns.Contains(_parentColumnName);
            foreach (DataRow dr in _dt.Rows)
            {
                if (dv.Find(dr[_parentColumnName]) < 0)
                {
                    dr[_parentColumnName] = DBNull.Value;
                    if (hasNodeOrigin)
                    {
                        dr[_parentColumnName] = DBNull.Value;
                    }
                }
            }
            // Commits the cleared parent values so they are not left as pending modifications on
            // the rows.
            _dt.AcceptChanges();
        }
    }
}
