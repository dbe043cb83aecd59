/*
 * Builds a call-result report grid with one row per quota stratum and one column per result-code
 * group, each cell holding a value returned by the query. GetReportQuery fills an SQL template
 * with a respondent filter and with a temp table of result-code groups built by
 * CreateResultCodeTempTableQuery. Execute runs that query, lays the returned tables out in a
 * ReportGrid and styles it with SetStyle. GetEmptyLinesColumnsIndex then records in the two index
 * fields which stratum rows and numeric columns hold only zeros. RemoveEmptyLines and
 * RemoveEmptyColumns read those fields, so the scan must run before either removal. The GroupIds
 * assigned in the temp table become column offsets after the Total column.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Torrira.Common.DataAccessLayer;
using Torrira.Data.ReportGenerator.FilterLib;

using Torrira.Reporting.ReportRenderer;
using Torrira.Reporting.GenericReportRequest.xml;
using Torrira.Data.Reporting;
using Torrira.Common;
using Torrira.Parser;
using Report = Torrira.Reporting.GenericReportRequest.xml.Report;
using ObjectGroup = Torrira.Reporting.GenericReportRequest.xml.ObjectGroup;
using ReportObject = Torrira.Reporting.GenericReportRequest.xml.ReportObject;

namespace Torrira.Reporting.CallResult
{
    [Serializable()]
    public class CallResultReport : GenericReport
    {
        /// <summary>
        /// Row indexes, from 2 down, that the last scan found with no non-zero number. The list is
        /// rebuilt on each scan and read by RemoveEmptyLines.
        /// </summary>
        List<long> _emptyLineIndexes = new List<long>();
        /// <summary>
        /// Column indexes, from the Total column rightwards, with no non-zero number in any stratum
        /// row. Read by RemoveEmptyColumns.
        /// </summary>
        List<long> _emptyColIndexes = new List<long>();

        /// <summary>
        /// These checks apply only when no project filter is configured. Then the interviewer
        /// filter must include all or name at least one interviewer, numeric or alphanumeric, and
        /// the result-code filter must include all or name at least one code; otherwise a
        /// translated exception stops construction.
        /// </summary>
        public CallResultReport(Report _config, string _language, int _projectIndex, bool _includeTitleAndDesc, int _timeZoneId)
            : base(_config, _language, _projectIndex, _includeTitleAndDesc, _timeZoneId)
        {
            if (_config.ProjectFilters.ProjectFilterCollection.Count == 0)
            {
                if (!_config.InterviewersFilter.includeAll && _config.InterviewersFilter.InterviewerCollection.Count == 0
                    && _config.InterviewersAlphanumericFilter.InterviewerAlphanumericCollection.Count == 0)
                {
                    throw new Exception(Manager.Translate("NoInterviewerSelected"));
                }

                if (!_config.ResultCodeFilter.includeAll && _config.ResultCodeFilter.ResultCodeCollection.Count == 0)
                {
                    throw new Exception(Manager.Translate("NoResultCodeSelected"));
                }
            }
        }

        /// <summary>
        /// Builds the report with project index 0.
        /// </summary>
        public List<ReportGrid> Execute()
        {
            return Execute(0);
        }

        /// <summary>
        /// Reads the query's tables in turn: "Table" gives the group columns and headers, "Table2"
        /// the per-group totals for row 1, "Table5" the stratum labels, "Table6" the grand total,
        /// "Table8" the per-stratum totals and "Table4" the group-by-stratum cells. _projectIndex
        /// only tags the returned grid.
        /// </summary>
        public List<ReportGrid> Execute(int _projectIndex)
        {
            int nbRow, nbCol;
            string requete = this.GetReportQuery();
            VxDbClient dbQ = DbConnection.CreateProjectDbClient(projectId);
            DataSet tabResults = dbQ.ExecuteQuery(requete);
            // The DataSet is filled before the connection closes, so everything below works on
            // in-memory tables.
            dbQ.CloseConnection();

            Hashtable hashGroups = new Hashtable();

            // Distinct GroupIds in "Table" decide how many group columns exist. A group listed
            // once per result code still counts once.
            foreach (DataRow dr in tabResults.Tables["Table"].Rows)
            {
                if (!hashGroups.ContainsKey(dr["GroupId"]))
                {
                    hashGroups.Add(dr["GroupId"], null);
                }
            }

            // Width is the group count plus the label and Total columns, plus a stratum criterion
            // column when quota definitions are shown. Example: 4 groups give 7 columns when shown
            // and 6 when hidden.
            nbCol = hashGroups.Count;
            if (this.config.Layout.hideQuotasDefinition)
            {
                nbCol += 2;
            }
            else
            {
                nbCol += 3;
            }
            // Height is the Table5 row count plus one, with row 0 the header and row 1 the totals,
            // which leaves Table5 count − 1 stratum rows. Example: 4 Table5 rows give height 5
            // with stratum rows 2 to 4. An empty Table5 still yields the header and totals rows.
            nbRow = tabResults.Tables["Table5"].Rows.Count + 2 - 1;
            if (tabResults.Tables["Table5"].Rows.Count == 0)
            {
                nbRow = 2;
            }
            ReportGrid rg = new ReportGrid();
            rg.ProjectIndex = _projectIndex;

            rg.MatrixWidth = nbCol;
            rg.MatrixHeight = nbRow;

            ReportGrid.GridElement[,] ge = rg.Matrix;

            // col is the last text column. Cells to the right of it and below the header start as
            // numeric "0", so cells the query never reports show zero.
            int col = 0;
            if (!this.config.Layout.hideQuotasDefinition)
            {
                col = 1;
            }
            for (int i = 0; i < rg.MatrixWidth; i++)
            {
                for (int j = 0; j < rg.MatrixHeight; j++)
                {
                    ge[i, j] = new ReportGrid.GridElement();
                    ge[i, j].Width = 1;
                    ge[i, j].Height = 1;
                    if (i > col && j > 0)
                    {
                        ge[i, j].Text = "0";
                        ge[i, j].ContentType = ReportGrid.GridElement.DataType.Decimal;
                    }
                    else
                    {
                        ge[i, j].Text = " ";
                        ge[i, j].ContentType = ReportGrid.GridElement.DataType.Text;
                    }
                }
            }

            int idxCol;

            // idxCol is the Total column index. Group columns follow it at GroupId + idxCol, so
            // GroupId 1 sits just after Total.
            if (!this.config.Layout.hideQuotasDefinition)
            {
                ge[0, 0].Text = ReportResources.GetLabelFromResources(this.reportLanguage, "Label", "Label");
                ge[1, 0].Text = ReportResources.GetLabelFromResources(this.reportLanguage, "Stratum", "Stratum");
                // Total
                ge[2, 0].Text = ReportResources.GetLabelFromResources(this.reportLanguage, "Total", "Total");

                idxCol = 2;
            }
            else
            {
                ge[0, 0].Text = ReportResources.GetLabelFromResources(this.reportLanguage, "Label", "Label");
                // Total
                ge[1, 0].Text = ReportResources.GetLabelFromResources(this.reportLanguage, "Total", "Total");

                idxCol = 1;
            }

            // "Table" holds a row per result code, so rows sharing a GroupId rewrite the same
            // header cell, and a blank group name falls back to the result code. Example: quotas
            // shown, idxCol 2, GroupId 3 goes to column 5.
            foreach (DataRow dr in tabResults.Tables["Table"].Rows)
            {
                long actualIdxCol = (long)dr["GroupId"];
                string groupName = (dr["GroupName"] == DBNull.Value) ? "" : (string)dr["GroupName"];
                string resultCode = (dr["ResultCode"] == DBNull.Value) ? "" : (string)dr["ResultCode"];
                long idx = actualIdxCol + idxCol;
                if (groupName.Trim().Length > 0)
                {
                    ge[idx, 0].Text = groupName;
                }
                else
                {
                    ge[idx, 0].Text = resultCode;
                }
            }

            // hashCode = selected result codes
            Hashtable hashCode = new Hashtable();
            // affichage des totaux par result code
            ge[0, 1].Text = ReportResources.GetLabelFromResources(this.reportLanguage, "Total", "Total");
            // Row 1 takes the per-group totals from Table2, and columns with a positive total are
            // marked in hashCode.
            foreach (DataRow dr in tabResults.Tables["Table2"].Rows)
            {
                long actualIdxCol = (long)dr["GroupId"];
                long idx = actualIdxCol + idxCol;
                ge[idx, 1].Text = ((int)dr["value"]).ToString();
                if (((int)dr["value"]) > 0)
                {
                    hashCode[idx] = true;
                }
            }


            // Stratum rows are filled in Table5 order from row 2, skipping rows whose QtStratum is
            // 0. With quota definitions hidden, column 1 is the Total column, so the criterion is
            // not written.
            int countLine = 2;
            foreach (DataRow dr in tabResults.Tables["Table5"].Rows)
            {
                int idxColQuota = 0;
                if ((int)dr["QtStratum"] != 0)
                {
                    ge[idxColQuota, countLine].Text = (dr["QtLabel"] == DBNull.Value) ? "" : (string)dr["QtLabel"];

                    idxColQuota += 1;

                    if (!config.Layout.hideQuotasDefinition)
                    {
                        ge[idxColQuota, countLine].Text = (dr["QtCriterion"] == DBNull.Value) ? "" : (string)dr["QtCriterion"];
                    }

                    countLine += 1;
                }
            }

            // total pour les stratum
            int offset = 1;
            // The first cell of Table6 goes to the Total column of row 1.
            ge[idxCol, 1].Text = ((int)tabResults.Tables["Table6"].Rows[0][0]).ToString();

            // A per-stratum total goes to row strat + 1, so stratum 1 lands on row 2, the first
            // row the Table5 loop fills. Labels and totals line up only when Table5's non-zero
            // strata run 1, 2, 3 in order.
            foreach (DataRow dr in tabResults.Tables["Table8"].Rows)
            {
                int stratum = (int)dr["strat"] + offset;
                ge[idxCol, (int)stratum].Text = ((int)dr["TotalPerStrat"]).ToString();
            }

            Hashtable hashStratum = new Hashtable();

            // Rows with a null GroupId or Stratum get the sentinel -99 and are skipped, as is
            // stratum 0, while a null value is written as 0. Example: GroupId 2, Stratum 3, idxCol
            // 1 gives cell [3, 4].
            foreach (DataRow dr in tabResults.Tables["Table4"].Rows)
            {
                long groupId = (dr["GroupId"]) == DBNull.Value ? -99 : (long)dr["GroupId"];
                long idx = groupId + idxCol;
                int stratum = (dr["Stratum"]) == DBNull.Value ? -99 : (int)dr["Stratum"];

                if (groupId != -99 && stratum != -99 && stratum != 0)
                {
                    stratum = stratum + offset;

                    int value = (dr["value"]) == DBNull.Value ? 0 : (int)dr["value"];
                    if (value > 0)
                    {
                        hashStratum[stratum] = true;
                        hashCode[idx] = true;
                    }
                    ge[idx, stratum].Text = value.ToString();

                }
            }

            // Styling addresses rows and columns by fixed positions, so it runs on the full grid
            // before any removal. The empty scan comes after AddInformationToGrid and reads
            // whatever text the cells then hold.
            rg = this.SetStyle(rg);
            this.AddInformationToGrid(rg);
            this.GetEmptyLinesColumnsIndex(rg);

            // Rows go before columns; dropping rows leaves column positions unchanged, so the
            // column indexes from the same scan stay valid.
            if (!config.Layout.hasEmptyLines)
            {
                //suppression des lignes sans données pour les stratum qui n'ont jamais été sélectionnés

                rg = RemoveEmptyLines(rg);
            }

            if (!config.Layout.hasEmptyColumns)
            {
                //suppression des col sans données pour les résults code qui n'ont jamais été sélectionnés
                rg = RemoveEmptyColumns(rg);
            }
            if (rg != null)
            {
                rg.IncludeTitleAndDesc = this.includeTitleAndDesc;
            }
            return new List<ReportGrid> { rg };

        }
        /// <summary>
        /// Collects the GroupId of every "Table" row whose ResultCode equals the given code, with
        /// quotes doubled for the Select expression. No match gives an empty array.
        /// </summary>
        private long[] GetResultCodeColIndex(DataSet ds, string resultCode)
        {
            ArrayList retArray = new ArrayList();

            DataRow[] rows = ds.Tables["Table"].Select("ResultCode = '" + EscapeQuotes(resultCode) + "'");

            foreach (DataRow dr in rows)
            {
                retArray.Add((long)dr["GroupId"]);
            }
            return (long[])retArray.ToArray(Type.GetType("System.Int64"));
        }

        /// <summary>
        /// Starts by marking every row from 2 and every column from the first numeric one as empty,
        /// then clears each index that holds a non-zero cell. The first numeric column is 2 when
        /// quota definitions are shown and 1 when hidden, the Total column either way, so Total
        /// itself can be judged empty. Row 1 is not scanned, so a column whose only non-zero value
        /// is its total still counts as empty.
        /// </summary>
        private void GetEmptyLinesColumnsIndex(ReportGrid _reportGrid)
        {
            int nbRowsTitle = 2;
            int nbLinesTitle = 2;

            nbLinesTitle = this.config.Layout.hideQuotasDefinition ? nbLinesTitle - 1 : nbLinesTitle;

            int maxColIdx = _reportGrid.MatrixWidth;
            int maxLineIdx = _reportGrid.MatrixHeight;

            this._emptyLineIndexes.Clear();
            this._emptyColIndexes.Clear();

            for (int i = nbRowsTitle; i < maxLineIdx; i++)
            {
                this._emptyLineIndexes.Add(i);
            }
            for (int i = nbLinesTitle; i < maxColIdx; i++)
            {
                this._emptyColIndexes.Add(i);
            }
            for (int lineIdx = nbRowsTitle; lineIdx < maxLineIdx; lineIdx++)
            {
                for (int colIdx = nbLinesTitle; colIdx < maxColIdx; colIdx++)
                {
                    string value = _reportGrid.Matrix[colIdx, lineIdx].Text;
                    // Every non-blank cell in the scanned range must hold integer text, since
                    // int.Parse throws FormatException otherwise.
                    if (value != null && value.Trim().Length > 0)
                    {
                        int val = int.Parse(value);
                        if (val != 0)
                        {
                            if (this._emptyLineIndexes.Contains(lineIdx))
                            {
                                this._emptyLineIndexes.Remove(lineIdx);
                            }
                            if (this._emptyColIndexes.Contains(colIdx))
                            {
                                this._emptyColIndexes.Remove(colIdx);
                            }
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// Returns the same grid when no row is empty. Otherwise it copies the kept rows in order
        /// into a new grid, shorter by the number of empty rows. Example: height 6 with empty rows
        /// {3, 5} gives height 4, and rows 0, 1, 2, 4 become 0, 1, 2, 3.
        /// </summary>
        private ReportGrid RemoveEmptyLines(ReportGrid _reportGrid)
        {
            if (this._emptyLineIndexes.Count == 0) return _reportGrid;
            ReportGrid rg = new ReportGrid();
            int _newMatrixHeight = _reportGrid.MatrixHeight - _emptyLineIndexes.Count;
            int _newMatrixWidth = _reportGrid.MatrixWidth;
            rg.MatrixHeight = _newMatrixHeight;
            rg.MatrixWidth = _newMatrixWidth;

            for (int _idxRow = 0, lineIdx = 0; _idxRow < _reportGrid.MatrixHeight; _idxRow++)
            {
                for (int _idxCol = 0; _idxCol < _reportGrid.MatrixWidth; _idxCol++)
                {
                    if (!this._emptyLineIndexes.Contains(_idxRow))
                    {
                        rg.Matrix[_idxCol, lineIdx] = _reportGrid.Matrix[_idxCol, _idxRow];
                    }
                }
                // lineIdx advances only after a kept row, so it always points at the next free
                // row. Rows 0 and 1 are never in the list, because the scan starts at 2.
                if (_idxRow < 2 || !this._emptyLineIndexes.Contains(_idxRow))
                {
                    lineIdx++;
                }
            }
            return rg;
        }
        /// <summary>
        /// Columns before the first numeric one (1 or 2) are copied in place, and later non-empty
        /// columns shift left. Example: width 7 with quotas shown and empty columns {3, 5} gives
        /// width 5, with columns 4 and 6 moving to 3 and 4.
        /// </summary>
        private ReportGrid RemoveEmptyColumns(ReportGrid _reportGrid)
        {
            if (_emptyColIndexes.Count == 0) return _reportGrid;
            ReportGrid rg = new ReportGrid();
            int _newMatrixHeight = _reportGrid.MatrixHeight;
            int _newMatrixWidth = _reportGrid.MatrixWidth - _emptyColIndexes.Count;
            rg.MatrixHeight = _newMatrixHeight;
            rg.MatrixWidth = _newMatrixWidth;

            int nbLinesTitle = 2;
            nbLinesTitle = this.config.Layout.hideQuotasDefinition ? nbLinesTitle - 1 : nbLinesTitle;

            // colIdx also counts the title columns, so it equals _idxCol there and both copy paths
            // agree.
            for (long _idxCol = 0, colIdx = 0; _idxCol < _reportGrid.MatrixWidth; _idxCol++)
            {
                for (int _idxRow = 0; _idxRow < _reportGrid.MatrixHeight; _idxRow++)
                {
                    if (_idxCol < nbLinesTitle)
                    {
                        rg.Matrix[_idxCol, _idxRow] = _reportGrid.Matrix[_idxCol, _idxRow];
                    }
                    else if (!this._emptyColIndexes.Contains(_idxCol))
                    {
                        rg.Matrix[colIdx, _idxRow] = _reportGrid.Matrix[_idxCol, _idxRow];
                    }
                }
                if (_idxCol < nbLinesTitle || !this._emptyColIndexes.Contains(_idxCol))
                {
                    colIdx++;
                }
            }
            return rg;
        }

        /// <summary>
        /// Row 0 becomes bold and row 1 underlined and numeric. The label column, and the stratum
        /// column when shown, become left-aligned text. From row 2 down, the criterion column
        /// becomes light-blue text and every other column right of column 0 becomes centred numeric
        /// with RoundedAcceptedZero. A later step overwrites Alignment and ContentType set earlier
        /// for the same cell, so [0, 1] ends as Text although the first loop sets Decimal.
        /// </summary>
        private ReportGrid SetStyle(ReportGrid _reportGrid)
        {
            for (int i = 0; i < _reportGrid.MatrixWidth; i++)
            {
                _reportGrid.Matrix[i, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.Bold);
                _reportGrid.Matrix[i, 1].ElementTypes.Add(ReportGrid.GridElement.ElementType.Underlined);
                _reportGrid.Matrix[i, 1].ContentType = ReportGrid.GridElement.DataType.Decimal;
            }
            for (int j = 0; j < _reportGrid.MatrixHeight; j++)
            {
                if (j == 0)
                {
                    _reportGrid.Matrix[0, j].ElementTypes.Add(ReportGrid.GridElement.ElementType.Bold);
                    _reportGrid.Matrix[0, j].ElementTypes.Add(ReportGrid.GridElement.ElementType.Money);
                    _reportGrid.Matrix[0, j].Alignment = ReportGrid.GridElement.TextAlignment.Left;
                    _reportGrid.Matrix[0, j].ContentType = ReportGrid.GridElement.DataType.Text;
                    if (!config.Layout.hideQuotasDefinition)
                    {
                        _reportGrid.Matrix[1, j].ElementTypes.Add(ReportGrid.GridElement.ElementType.Bold);
                        _reportGrid.Matrix[1, j].ElementTypes.Add(ReportGrid.GridElement.ElementType.Money);
                        _reportGrid.Matrix[1, j].Alignment = ReportGrid.GridElement.TextAlignment.Left;
                        _reportGrid.Matrix[1, j].ContentType = ReportGrid.GridElement.DataType.Text;
                    }
                }
                if (j == 1)
                {
                    _reportGrid.Matrix[0, j].ElementTypes.Add(ReportGrid.GridElement.ElementType.Underlined);
                    _reportGrid.Matrix[0, j].ElementTypes.Add(ReportGrid.GridElement.ElementType.Money);
                    _reportGrid.Matrix[0, j].Alignment = ReportGrid.GridElement.TextAlignment.Left;
                    _reportGrid.Matrix[0, j].ContentType = ReportGrid.GridElement.DataType.Text;
                }
                if (j >= 2)
                {
                    _reportGrid.Matrix[0, j].ElementTypes.Add(ReportGrid.GridElement.ElementType.BackColorLightBlue);
                    _reportGrid.Matrix[0, j].ElementTypes.Add(ReportGrid.GridElement.ElementType.Money);
                    _reportGrid.Matrix[0, j].Alignment = ReportGrid.GridElement.TextAlignment.Left;
                    _reportGrid.Matrix[0, j].ContentType = ReportGrid.GridElement.DataType.Text;

                }
            }

            // Here j is the column and i the row. Column 1 is the criterion column only when quota
            // definitions are shown; otherwise it is Total and gets numeric styling.
            for (int j = 1; j < _reportGrid.MatrixWidth; j++)
            {
                for (int i = 2; i < _reportGrid.MatrixHeight; i++)
                {
                    if (j == 1 && !this.config.Layout.hideQuotasDefinition)
                    {
                        _reportGrid.Matrix[j, i].ElementTypes.Add(ReportGrid.GridElement.ElementType.BackColorLightestBlue);
                        _reportGrid.Matrix[j, i].Alignment = ReportGrid.GridElement.TextAlignment.Left;
                        _reportGrid.Matrix[j, i].ContentType = ReportGrid.GridElement.DataType.Text;

                    }
                    else
                    {
                        _reportGrid.Matrix[j, i].ElementTypes.Add(ReportGrid.GridElement.ElementType.RoundedAcceptedZero);
                        _reportGrid.Matrix[j, i].Alignment = ReportGrid.GridElement.TextAlignment.Center;
                        _reportGrid.Matrix[j, i].ContentType = ReportGrid.GridElement.DataType.Decimal;
                    }
                }
            }

            return _reportGrid;
        }

        /// <summary>
        /// Loads the CallResultReport template and takes a FilterDefinition from the project filter
        /// XML or, failing that, from BuildCaseFilter. Its parsed equation becomes the respondent
        /// query, and then four placeholders are substituted. filterDefinition must be settled
        /// before CreateResultCodeTempTableQuery runs, because that method reads its result codes,
        /// and the Replace chain calls it last.
        /// </summary>
        private string GetReportQuery()
        {
            // Reset so a filter from an earlier run cannot carry into this one.
            this.filterDefinition = null;
            string result;

            string requete = ReportResources.GetResource("Torrira.Reporting.ReportsSql", "CallResultReport");
            string projectFilter = this.GetProjectFilter();

            ParsingResult pr = null;

            if (projectFilter != null && projectFilter.Trim().Length > 0)
            {
                filterDefinition = new FilterDefinition();
                filterDefinition.SetFilterDefinitionFromXML(projectFilter);
            }

            if (this.filterDefinition == null)
            {
                this.filterDefinition = this.BuildCaseFilter();
            }

            if (this.filterDefinition != null)
            {
                EquationParser parser = GetNewParser();
                this.filterDefinition.UserTimeZone = this.timeZoneId;
                pr = parser.ParseEquation(this.filterDefinition.Equation);
            }

            if (this.filterDefinition != null && pr != null)
            {
                this.filterDefinition.UserTimeZone = this.timeZoneId;
                result = this.GetFilterGenerator().buildRespondentsQuery("", pr, this.filterDefinition, false);
            }
            else
            {
                // With no usable filter, every respondent is included.
                result = "select * from respondent";
            }
            // An empty-code comparison in the generated filter is widened to match NULL result
            // codes as well. It matches only this exact text.
            result = result.Replace("ResCodeResult=''", "ResCodeResult='' OR ResCodeResult is NULL");
            return
                requete.Replace("#RESULTCODE_GROUP_TEMPTABLECREATION#", this.CreateResultCodeTempTableQuery()).Replace(
                    "#RESPONDENTFILTER#", result).Replace("#QUESTIONNAIREID#",
                                                          Manager.GetQuestionnaireId(projectId).ToString()).Replace(
                                                              "#LANGUAGE#", languageCode);
        }

        /// <summary>
        /// Doubles single quotes for SQL and DataTable.Select string literals, so O'K becomes O''K,
        /// and null stays null.
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Emits T-SQL that creates #ResultCodeGroup and inserts one row per result code with its
        /// GroupId and display name. Each configured group with at least one valid code takes the
        /// next id from 1, shared by all its valid codes, so ids stay contiguous. Example: groups A
        /// (2 valid), B (none valid) and C (1 valid) give A's two rows id 1 and C's row id 2.
        /// </summary>
        private string CreateResultCodeTempTableQuery()
        {
            StringBuilder str = new StringBuilder();
            str.AppendLine("CREATE TABLE #ResultCodeGroup (");
            str.AppendLine("	GroupId BigInt, ");
            str.AppendLine("	ResultCode nvarchar(20), GroupName nvarchar(MAX) )");

            int groupIndex = 0;
            foreach (ObjectGroup _objectGroup in this.config.ResultCodeGroups.ResultCodeGroupCollection)
            {

                // The flag stays true until the group's first valid code is seen, so the id is
                // bumped once per group.
                bool hasAtLeastOneValidResultCode = true;
                foreach (ReportObject _reportObject in _objectGroup.ReportObjects.ReportObjectCollection)
                {
                    if (_reportObject.valid)
                    {
                        if (hasAtLeastOneValidResultCode)
                        {
                            groupIndex++;
                        }
                        hasAtLeastOneValidResultCode = false;

                        str.AppendLine("INSERT INTO #ResultCodeGroup ( GroupId, ResultCode, GroupName ) VALUES ( " + groupIndex.ToString() + ", '" + EscapeQuotes(_reportObject.value) + "', '" + _objectGroup.name.Replace("'", "''") + "' )");

                    }
                }
            }
            // When no configured group had a valid code, each result code becomes its own group,
            // with ids from 1. These are the codes named by the filter when there are any,
            // otherwise every result code of the project.
            if (groupIndex == 0)
            {
                groupIndex++;

                List<int> ids = new List<int>();
                ids.Add(this.config.Projects[this.projectIndex].id);
                DataSet ds = Manager.Questionnaires.GetResultCodesForProjects(ids, true);

                // A filter code shows its label from the project's code list when a row with that
                // Code exists, and the code itself otherwise.
                if (filterDefinition != null && filterDefinition.ResultCodes.Count() > 0)
                {

                    for (int _resultCodeIndex = 0; _resultCodeIndex < this.filterDefinition.ResultCodes.Count(); _resultCodeIndex++)
                    {
                        string code = this.filterDefinition.ResultCodes.Values[_resultCodeIndex];
                        //Added to get the result code description intead of Result code value
                        string cdescription = code;
                        if (ds != null && ds.Tables.Count > 0)
                        {
                            DataRow[] dr = ds.Tables[0].Select("Code = '" + EscapeQuotes(code) + "'");
                            if (dr.Length > 0)
                            {
                                cdescription = Convert.ToString(dr[0]["Label"]);
                            }
                        }
                        str.AppendLine("INSERT INTO #ResultCodeGroup ( GroupId, ResultCode, GroupName ) VALUES ( " + groupIndex.ToString() + ", '" + EscapeQuotes(code) + "', '" + EscapeQuotes(cdescription) + "' )");
                        groupIndex++;
                    }
                }
                else
                {
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        // When the list lacks an empty code, a leading row for it is added,
                        // labelled with the translated "NoResultCode". It is filled by position in
                        // the first three columns and becomes group 1.
                        if (ds.Tables[0].Select("Code = ''").Length == 0)
                        {
                            DataRow newr = ds.Tables[0].NewRow();
                            newr[0] = "";
                            newr[1] = Manager.Translate("NoResultCode");
                            newr[2] = Manager.Translate("NoResultCode");

                            ds.Tables[0].Rows.InsertAt(newr, 0);
                        }
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            string code = Convert.ToString(dr["Code"]);
                            string label = Convert.ToString(dr["Label"]);
                            str.AppendLine("INSERT INTO #ResultCodeGroup ( GroupId, ResultCode, GroupName ) VALUES ( " + groupIndex.ToString() + ", '" + EscapeQuotes(code) + "', '" + EscapeQuotes(label) + "' )");
                            groupIndex++;
                        }
                    }
                }
            }
            return str.ToString();
        }
    }
}
