/*
 * Builds a single-grid quota report for one project. It reads the project's sample assignment
 * mode, runs a report SQL resource against the project database, and copies each result row into a
 * ReportGrid whose first row holds localized column headers. FillColumnsList must run before the
 * grid is filled, because it decides which result columns map to grid columns: the group or
 * role-name column, with or without the stratum column. SetStyle then formats the first two data
 * rows and recolours the status column, and the base class adds report information. The status
 * abbreviations used for colouring come from the same resource keys that are substituted into the
 * SQL, so the query output and the comparisons agree.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

using Torrira.Common.DataAccessLayer;
using Torrira.Data.ReportGenerator.FilterLib;
using Torrira.Parser;
using Torrira.Reporting.GenericReportRequest.xml;
using Torrira.Reporting.ReportRenderer;
using Torrira.Data.Reporting;

namespace Torrira.Reporting.Quotas
{
	[Serializable]
	public class QuotasReport : GenericReport
	{
		/// <summary>
		/// Copied from config.Layout.hideQuotasDefinition at the start of Execute; when true, the
		/// stratum column is dropped and every default column index below shifts left by one.
		/// </summary>
		private bool hideQuotaDef = false;
		private const string QUOTASAMPLEREPORT_SQL = "QuotaSampleReport";
		/// <summary>
		/// Grid width with every column shown: the 17 result keys minus whichever of rn or qg
		/// FillColumnsList drops.
		/// </summary>
		private const int QUOTASREPORT_NBCOLUMNS = 16;
		// index of the values to take the percent and closed/half closed/open status.
		private const int DEFAULTSTATUSCOLUMNINDEX = 2;
		/// <summary>
		/// Like the status index, these are positions in the full layout; SetStyle and Execute
		/// subtract one when hideQuotaDef is true, so the percent column moves from 7 to 6.
		/// </summary>
		private const int DEFAULTQUOTACOLUMNINDEX = 3;
		private const int DEFAULTCOMPLETEDCOLUMNINDEX = 6;
		private const int DEFAULTCOMPLETEDPERCENTCOLUMNINDEX = 7;
		/// <summary>
		/// Compared against a lower-cased culture name, so it has to stay lower case.
		/// </summary>
		private const string FRENCHCULTURE = "fr-ca";

		/// <summary>
		/// Result column keys in grid column order, rebuilt by FillColumnsList on each Execute.
		/// </summary>
		private List<string> QuotasReportColumnsList;
		/// <summary>
		/// Resource keys for the header row, in the same order as the trimmed result keys.
		/// </summary>
		private List<string> QuotasGrid_ColumnsLabelsList;

		/// <summary>
		/// Short result column names in display order; both rn and qg are listed, and one of them
		/// is removed per sample assignment mode.
		/// </summary>
		string[] QuotasReportColumns = "l,s,st,q,qg,rn,qw,c,pc,t,sa,u,un,cb,dcb,cbc,inac".Split(',');
		/// <summary>
		/// Default header texts, in step with the keys above, with the rn/qg pair sharing slot 4;
		/// FillColumnsList overwrites slot 4 with Group or RoleName.
		/// </summary>
		string[] QuotasGrid_ColumnsLabels = "Label,Stratum,Status,Quota,Group,Weight,Completed,PercentCompleted,Todo,Sample,Used,Unused,Callbacks,DueCallbacks,CallbacksToCome,Global_Inactive".Split(',');

		public QuotasReport(GenericReportRequest.xml.Report _config, string _language, int _projectIndex, bool _includeTitleAndDesc, int _timeZoneId) :
			base(_config, _language, _projectIndex, _includeTitleAndDesc, _timeZoneId)
		{
		}

		private string RespondentQuery
		{
			get
			{
				// A project filter given as XML takes priority; otherwise the current
				// filterDefinition is kept, and if there is none the base class builds a case
				// filter.
				string filter = GetProjectFilter();
				ParsingResult filterParsingResult = null;
				if (filter != null && filter.Trim().Length > 0)
				{
					filterDefinition = new FilterDefinition();
					filterDefinition.SetFilterDefinitionFromXML(filter);
				}
				if (filterDefinition == null)
				{
					filterDefinition = base.BuildCaseFilter();
				}
				// The equation is parsed only when some definition exists; without one, or when
				// parsing yields null, the query falls back to every respondent.
				if (filterDefinition != null)
				{
					EquationParser equationParsor = GetNewParser();
					filterDefinition.UserTimeZone = timeZoneId;
					filterParsingResult = equationParsor.ParseEquation(filterDefinition.Equation);
				}
				string strFilter;
				if (filterDefinition != null && filterParsingResult != null)
				{
					filterDefinition.UserTimeZone = timeZoneId;
					strFilter = GetFilterGenerator().buildRespondentsQuery("", filterParsingResult, filterDefinition, false);
				}
				else
				{
					strFilter = "select * from respondent";
				}
				return strFilter;
			}
		}

		string ClosedAbreviation
		{
			get
			{
				// The same resource key is substituted for #CLOSEDABBREVIATIONTEXT# in the report
				// SQL, so SetStyle can match the status text the query returns.
				return ReportResources.GetLabelFromResources(reportLanguage, "ClosedAbbreviation", "Closed Abbreviation");
			}
		}

		string OpenAbreviation
		{
			get
			{
				return ReportResources.GetLabelFromResources(reportLanguage, "OpenAbbreviation", "Open Abbreviation");
			}
		}

		string HalfOpenAbreviation
		{
			get
			{
				return ReportResources.GetLabelFromResources(reportLanguage, "HalfOpenAbbreviation", "Half-Open Abbreviation");
			}
		}

		/// <summary>
		/// Convenience overload that tags the grid with project index 0.
		/// </summary>
		public List<ReportGrid> Execute()
		{
			return this.Execute(0);
		}


		public List<ReportGrid> Execute(int _projectIndex)
		{
			// Reads SAMPLEASSIGNMENTMODE from the project container's page 12000, defaulting to
			// GROUP; any other value is treated as role-name mode throughout.
			string sampleAssignmentMode = Manager.DirectoryServerClient.GetItemPageProperties(
				(uint)Manager.GetProjectContainerId(projectId), 12000u).GetStringValue("SAMPLEASSIGNMENTMODE", "GROUP");
			hideQuotaDef = config.Layout.hideQuotasDefinition;
			// The same count drives the header loop and the data loop below.
			int quotasGrid_ColumnsNumber = hideQuotaDef ? QUOTASREPORT_NBCOLUMNS - 1 : QUOTASREPORT_NBCOLUMNS;

			// Must run before the grid is built, since the header and data loops index
			// QuotasReportColumnsList and QuotasGrid_ColumnsLabelsList.
			FillColumnsList(sampleAssignmentMode);

			string reportSQL = GetReportQuery();
			VxDbClient vxDbTemp = DbConnection.CreateProjectDbClient(projectId);
			DataSet _ds = vxDbTemp.ExecuteQuery(reportSQL);

			// The connection is closed before the result is checked; a null DataSet or one without
			// tables makes Execute return null rather than an empty list.
			vxDbTemp.CloseConnection();

			if (_ds == null || _ds.Tables.Count == 0)
			{
				return null;
			}
			//remove unneeded fields
			if (sampleAssignmentMode.Equals("GROUP"))
			{
				// Drops from the table the same column that FillColumnsList dropped from the key
				// list.
				_ds.Tables[0].Columns.Remove("rn");
			}
			else
			{
				_ds.Tables[0].Columns.Remove("qg");
			}

			int width = quotasGrid_ColumnsNumber;
			// Row 0 is the header, so DataTable row k lands in grid row k+1.
			int height = _ds.Tables[0].Rows.Count + 1; // add one row for the columns Header

			ReportGrid reportGrid = new ReportGrid();
			reportGrid.ProjectIndex = _projectIndex;

			reportGrid.MatrixWidth = width;
			reportGrid.MatrixHeight = height;
			ReportGrid.GridElement[,] grid = reportGrid.Matrix;
			for (int i = 0; i < reportGrid.MatrixWidth; i++)
			{
				for (int j = 0; j < reportGrid.MatrixHeight; j++)
				{
					grid[i, j] = new ReportGrid.GridElement();
					grid[i, j].Width = 1;
					grid[i, j].Height = 1;
					// Rows 0 to 2, the header plus the first two data rows, start as text;
					// SetStyle later gives those data rows their own formatting.
					if (j < 3) // headers (1st 3 rows)
					{
						grid[i, j].ContentType = ReportGrid.GridElement.DataType.Text;
					}
					else if (i == 0) //Label column
					{
						grid[i, j].ContentType = ReportGrid.GridElement.DataType.Text;
						grid[i, j].ElementTypes.Add(ReportGrid.GridElement.ElementType.elementTotalVariableSum);
						grid[i, j].Alignment = ReportGrid.GridElement.TextAlignment.Left;
					}
					else if (i == 1 && !config.Layout.hideQuotasDefinition) //Stratum Column
					{
						grid[i, j].ContentType = ReportGrid.GridElement.DataType.Text;
						grid[i, j].ElementTypes.Add(ReportGrid.GridElement.ElementType.elementInlineHtml);
						grid[i, j].ElementTypes.Add(ReportGrid.GridElement.ElementType.elementVariableEmphasis);
						grid[i, j].Alignment = ReportGrid.GridElement.TextAlignment.Left;
					}
					else if (config.Layout.hideQuotasDefinition && i == DEFAULTCOMPLETEDPERCENTCOLUMNINDEX - 1 || !config.Layout.hideQuotasDefinition && i == DEFAULTCOMPLETEDPERCENTCOLUMNINDEX) // Percent Column
					{
						grid[i, j].ContentType = ReportGrid.GridElement.DataType.Decimal;
						grid[i, j].ElementTypes.Add(ReportGrid.GridElement.ElementType.elementInlineImage);
					}
					else
					{
						grid[i, j].ContentType = ReportGrid.GridElement.DataType.Integer;
						grid[i, j].ElementTypes.Add(ReportGrid.GridElement.ElementType.elementInlineImage);
					}
				}
			}
			for (int i = 0; i < quotasGrid_ColumnsNumber; i++)
			{
				// The trimmed label list supplies the resource key, while the untrimmed label
				// array supplies the fallback text.
				grid[i, 0].Text = ReportResources.GetLabelFromResources(reportLanguage, QuotasGrid_ColumnsLabelsList[i], QuotasGrid_ColumnsLabels[i]);
			}

			//Fill the grid with the data.
			if (_ds != null && _ds.Tables.Count > 0)
			{
				DataTable _dt = _ds.Tables[0];
				if (_dt.Rows.Count > 0)
				{
					for (int j = 1; j <= _dt.Rows.Count; j++)
					{
						for (int i = 0; i < quotasGrid_ColumnsNumber; i++)
						{
							// Values are read by column name, not position, so the table's own
							// column order does not matter.
							string _columnValue = _dt.Rows[j - 1][QuotasReportColumnsList[i]].ToString();
							double _columnValueDouble = 0;

							// The percent value in grid row 2 is copied unchanged. Every other
							// percent cell is reparsed and rewritten with two decimals in
							// invariant form: 12.5 becomes "12.50", and text that fails to parse
							// becomes "0.00".
							if (QuotasReportColumnsList[i] == "pc" && j != 2)
							{
								if (c.Name.ToLower().Equals(FRENCHCULTURE))
								{
									//Format the data according to the Culture informations
									_columnValue = FormatDecimalValueForCulture(_columnValue, c);

								}
								// Without a format provider, TryParse uses the thread's current
								// culture.
								double.TryParse(_columnValue, out _columnValueDouble);
								_columnValue = _columnValueDouble.ToString("0.00", CultureInfo.InvariantCulture);
								grid[i, j].ContentType = ReportGrid.GridElement.DataType.Decimal;
							}
							grid[i, j].Text = _columnValue;
						}
					}
				}
			}


			// Set the style
			reportGrid = SetStyle(reportGrid);

			// Called after the cells are filled and styled.
			AddInformationToGrid(reportGrid);

			if (reportGrid != null)
				reportGrid.IncludeTitleAndDesc = includeTitleAndDesc;
			return new List<ReportGrid>(new ReportGrid[] { reportGrid });
		}

		#region __________Methods
		/// <summary>
		/// Returns the value with each '.' replaced by ',' for fr-ca, and an empty string for any
		/// other culture; Execute calls it only after the same fr-ca check.
		/// </summary>
		private string FormatDecimalValueForCulture(string _value, CultureInfo _culture)
		{
			string _result = string.Empty;
			if (_culture.Name.ToLower().Equals(FRENCHCULTURE))
			{
				_result = _value.Replace(".", ",");
			}

			return _result;
		}
		/// <summary>
		/// Copies the 17 keys, drops rn in GROUP mode or qg otherwise, then removes index 1
		/// (stratum) from both lists when hideQuotaDef is set. For example, GROUP mode with hidden
		/// definitions gives 15 keys starting l, st, q, qg.
		/// </summary>
		private void FillColumnsList(string _sampleAssignmentMode)
		{
			QuotasReportColumnsList = new List<string>();
			QuotasReportColumnsList.AddRange(QuotasReportColumns);

			if (_sampleAssignmentMode.Equals("GROUP"))
			{
				// Writes to the label array field, so the choice stays on this instance until the
				// next call.
				QuotasGrid_ColumnsLabels[4] = "Group";
				QuotasReportColumnsList.Remove("rn");
			}
			else
			{
				QuotasGrid_ColumnsLabels[4] = "RoleName";
				QuotasReportColumnsList.Remove("qg");
			}
			QuotasGrid_ColumnsLabelsList = new List<string>();
			QuotasGrid_ColumnsLabelsList.AddRange(QuotasGrid_ColumnsLabels);

			if (hideQuotaDef)
			{
				QuotasGrid_ColumnsLabelsList.RemoveAt(1);
				QuotasReportColumnsList.RemoveAt(1);
			}
		}

		private ReportGrid SetStyle(ReportGrid _reportGrid)
		{
			// All four indices shift left by one when the stratum column is hidden.
			int statusColumnIndex = hideQuotaDef ? DEFAULTSTATUSCOLUMNINDEX - 1 : DEFAULTSTATUSCOLUMNINDEX;
			int quotaColumnIndex = hideQuotaDef ? DEFAULTQUOTACOLUMNINDEX - 1 : DEFAULTQUOTACOLUMNINDEX;
			int completedValue = hideQuotaDef ? DEFAULTCOMPLETEDCOLUMNINDEX - 1 : DEFAULTCOMPLETEDCOLUMNINDEX;
			int completedPercentValue = hideQuotaDef ? DEFAULTCOMPLETEDPERCENTCOLUMNINDEX - 1 : DEFAULTCOMPLETEDPERCENTCOLUMNINDEX;

			// Row 0 is set bold and left-aligned. In rows 1 and 2, column 0 gets the total-sum
			// style aligned left and the other columns are right-aligned integers; columns past 1,
			// except the percent column, also switch to integer content.
			for (int i = 0; i < _reportGrid.MatrixWidth; i++)
			{
				_reportGrid.Matrix[i, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.elementVariableBold);
				_reportGrid.Matrix[i, 0].Alignment = ReportGrid.GridElement.TextAlignment.Left;
				if (i == 0)
				{
					_reportGrid.Matrix[i, 1].ElementTypes.Add(ReportGrid.GridElement.ElementType.elementTotalVariableSum);
					_reportGrid.Matrix[i, 1].Alignment = ReportGrid.GridElement.TextAlignment.Left;
					_reportGrid.Matrix[i, 2].ElementTypes.Add(ReportGrid.GridElement.ElementType.elementTotalVariableSum);
					_reportGrid.Matrix[i, 2].Alignment = ReportGrid.GridElement.TextAlignment.Left;
				}
				else
				{
					_reportGrid.Matrix[i, 1].ElementTypes.Add(ReportGrid.GridElement.ElementType.elementVariableInteger);
					_reportGrid.Matrix[i, 1].Alignment = ReportGrid.GridElement.TextAlignment.Right;
					_reportGrid.Matrix[i, 2].ElementTypes.Add(ReportGrid.GridElement.ElementType.elementVariableInteger);
					_reportGrid.Matrix[i, 2].Alignment = ReportGrid.GridElement.TextAlignment.Right;
				}
				if (i > 1 && i != completedPercentValue)
				{
					_reportGrid.Matrix[i, 1].ContentType = ReportGrid.GridElement.DataType.Integer;
					_reportGrid.Matrix[i, 1].Alignment = ReportGrid.GridElement.TextAlignment.Right;
					_reportGrid.Matrix[i, 2].ContentType = ReportGrid.GridElement.DataType.Integer;
					_reportGrid.Matrix[i, 2].Alignment = ReportGrid.GridElement.TextAlignment.Right;
				}
			}


			string Closed = ClosedAbreviation;
			string Open = OpenAbreviation;
			string HalfOpen = HalfOpenAbreviation;

			//Replace Status Letters
			for (int r = 1; r < _reportGrid.MatrixHeight; r++)
			{
				ReportGrid.GridElement statusElement = _reportGrid.Matrix[statusColumnIndex, r];
				// For the first two data rows, the status is recomputed rather than read. It is
				// closed when quota is nonzero and completed reaches it, so quota 50 with 50
				// completed is closed, and quota 0 is always open; int.Parse throws if either cell
				// holds non-integer text.
				if (r == 1 || r == 2)
				{
					string quotaValue = _reportGrid.Matrix[quotaColumnIndex, r].Text;
					string todoValue = _reportGrid.Matrix[completedValue, r].Text;
					int quota = 0;
					int toDo = 0;

					if (!string.IsNullOrEmpty(quotaValue))
						quota = int.Parse(quotaValue);
					if (!string.IsNullOrEmpty(todoValue))
						toDo = int.Parse(todoValue);

					bool isClosed = quota != 0 && !(toDo < quota);

					statusElement.ElementTypes.Clear();

					if (isClosed)
					{
						statusElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.elementVariableRed);
						statusElement.Text = Closed;
					}
					else
					{
						statusElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.elementVariableGreen);
						statusElement.Text = Open;
					}
					statusElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.elementVariableEmphasis);
					statusElement.Alignment = ReportGrid.GridElement.TextAlignment.Left;
					statusElement.ContentType = ReportGrid.GridElement.DataType.Text;
				}
				else
				{
					// Other rows are matched case-insensitively. Empty text counts as open and is
					// replaced by the Open abbreviation; Closed and HalfOpen keep their text and
					// only turn red or orange; any other text keeps its existing element types.
					string statusText = statusElement.Text;
					if (string.IsNullOrEmpty(statusText) || statusText.ToUpper().Equals(Open.ToUpper()))
					{
						statusElement.ElementTypes.Clear();
						statusElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.elementVariableGreen);
						statusElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.elementVariableEmphasis);
						statusElement.Alignment = ReportGrid.GridElement.TextAlignment.Left;
						statusElement.ContentType = ReportGrid.GridElement.DataType.Text;
						statusElement.Text = Open;
					}
					else if (statusText.ToUpper().Equals(Closed.ToUpper()))
					{
						statusElement.ElementTypes.Clear();
						statusElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.elementVariableRed);
						statusElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.elementVariableEmphasis);
						statusElement.Alignment = ReportGrid.GridElement.TextAlignment.Left;
						statusElement.ContentType = ReportGrid.GridElement.DataType.Text;
					}
					else if (statusText.ToUpper().Equals(HalfOpen.ToUpper()))
					{
						statusElement.ElementTypes.Clear();
						statusElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.elementVariableOrange);
						statusElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.elementVariableEmphasis);
						statusElement.Alignment = ReportGrid.GridElement.TextAlignment.Left;
						statusElement.ContentType = ReportGrid.GridElement.DataType.Text;
					}
				}
			}
			return _reportGrid;
		}
		/// <summary>
		/// Used as the #RESPONDENTFILTER# substitution, so the report SQL covers all respondents.
		/// </summary>
		private string GetRespondentQuery()
		{
			return "select * from respondent";
		}
		private string GetReportQuery()
		{
			// Clears any filter definition left on the instance before the query is built.
			filterDefinition = null;
			// Loads the QuotaSampleReport SQL from resources, then fills its placeholders with
			// localized labels and the respondent query.
			string reportSQL = ReportResources.GetResource("Torrira.Reporting.ReportsSql", QUOTASAMPLEREPORT_SQL);
			string filter = GetRespondentQuery();
			return reportSQL.Replace("#TOTALTEXT#", ReportResources.GetLabelFromResources(reportLanguage, "Total", "Total"))
				.Replace("#TOTALFORCALLTEXT#", ReportResources.GetLabelFromResources(reportLanguage, "TotalForCall", "Total For Call"))
				.Replace("#CLOSEDABBREVIATIONTEXT#", ReportResources.GetLabelFromResources(reportLanguage, "ClosedAbbreviation", "Closed Abbreviation"))
				.Replace("#OENDABBREVIATIONTEXT#", ReportResources.GetLabelFromResources(reportLanguage, "OpenAbbreviation", "Open Abbreviation"))
				.Replace("#HALFOPENABBREVIATIONTEXT#", ReportResources.GetLabelFromResources(reportLanguage, "HalfOpenAbbreviation", "Half-Open Abbreviation"))
				.Replace("#RESPONDENTFILTER#", filter);
		}

		#endregion
	}
}
