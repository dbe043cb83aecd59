/*
 * Builds SQL Server work for a call-statistics report from an XML report request.
 * GenerateSQLRequest checks rights and selections, then turns the project, interviewer,
 * result-code, date and time filters into fields. It then fills per-session temp tables in the
 * reporting temp database from each project's Historic table and from the layout groups. Each step
 * reads what earlier steps left in fields, so the call order inside GenerateSQLRequest matters.
 * Flags set while building the layout tables decide which interviewer, date and time queries are
 * joined with Union All before the final report query is made.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Globalization;

namespace Torrira.Reporting
{
	public partial class SQLGenerator
	{
		#region Private Members

		/// <summary>
		/// Fixed culture for every date string built here, so output does not depend on the thread
		/// culture.
		/// </summary>
		private System.Globalization.CultureInfo enCulture = new System.Globalization.CultureInfo("en-CA");
		private string reportTableQuery = String.Empty;
		string ColText = "ColumnText";
		string ColRank = "ColumnRank";
		string RowText = "RowText";
		string RowRank = "RowRank";
		/// <summary>
		/// Holds one row per distinct project database (id and full name). GetProjectList fills it,
		/// and the date lookup and the statistic table both loop over it.
		/// </summary>
		DataTable projectDbTable = new DataTable("ProjectTable");
		string projectIdList = String.Empty;
		string projectCatiIdList = String.Empty;
		string InterviewerFilter = String.Empty;
		string fromDateFilter = String.Empty;
		string toDateFilter = String.Empty;
		string FromTimeFilter = String.Empty;
		string ToTimeFilter = String.Empty;
		string ResultCodeFilter = String.Empty;
		private Torrira.Reporting.ReportRequest.xml.ReportRequest reportRequest;
		private string errormessage = "";
		private string errorstacktrace = "";
		private String currentUser;
		private ulong currentUserID;
		private int currentTimeZoneId;
		private object reportSessionID;
		/// <summary>
		/// Bracketed name of the temp database that every CreateTempTable call targets.
		/// </summary>
		private string reportingTempDBName = "[" + Data.Reporting.Manager.GetTempDBName() + "]";
		/// <summary>
		/// These six flags record whether interviewer, date or time groups produced a temp table
		/// and whether that object sits on columns or rows. GenerateSQLRequest reads them to pick
		/// which query parts to union.
		/// </summary>
		bool InterviewerCol;
		bool DateCol;
		bool TimeCol;
		bool InterviewerRow;
		bool DateRow;
		bool TimeRow;
		int unusedCount;
		string questionList = String.Empty;
		string questionFilter = String.Empty;
		/// <summary>
		/// Maps each question variable to its "low;high" delimiter pair. It must be created before
		/// CreateResultCodeTempTable runs, because that method adds to it.
		/// </summary>
		Dictionary<string, string> questionDelimiter;
		string[] questionSplit;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor of the object
		/// </summary>
		/// <param name="_request">Request of map report to ask</param>
		/// <param name="_currentUser"></param>
		/// <param name="_currentUserId"></param>
		/// <param name="_currentTimeZoneId"></param>
		public SQLGenerator(Torrira.Reporting.ReportRequest.xml.ReportRequest _request, string _currentUser, ulong _currentUserId, int _currentTimeZoneId)
		{
			this.reportRequest = _request;
			this.currentUser = _currentUser;
			this.currentUserID = _currentUserId;
			this.currentTimeZoneId = _currentTimeZoneId;
		}

		#endregion

		#region Private Properties

		private String TempInterviewerTableName
		{
			get { return "[" + ReportSessionId + "_" + currentUser.Trim().Replace("@", "_").Replace(".", "_") + "InterviewerTable]"; }
		}
		private String TempResultCodeTableName
		{
			get { return "[" + ReportSessionId + "_" + currentUser.Trim().Replace("@", "_").Replace(".", "_") + "ResultCodeTable]"; }
		}
		private String TempDateTableName
		{
			get { return "[" + ReportSessionId + "_" + currentUser.Trim().Replace("@", "_").Replace(".", "_") + "DateTable]"; }
		}
		private String TempTimeTableName
		{
			get { return "[" + ReportSessionId + "_" + currentUser.Trim().Replace("@", "_").Replace(".", "_") + "TimeTable]"; }
		}
		private string TempStatisticTableName
		{
			get { return "[" + ReportSessionId + "_" + currentUser.Trim().Replace("@", "_").Replace(".", "_") + "StatisticTable]"; }
		}
		private string TempConnTimeTableName
		{
			get { return "[" + ReportSessionId + "_" + currentUser.Trim().Replace("@", "_").Replace(".", "_") + "ConnTimeTable]"; }
		}
		private string TempRespondentTableName
		{
			get { return "[" + ReportSessionId + "_" + currentUser.Trim().Replace("@", "_").Replace(".", "_") + "RespondentTable]"; }
		}
		private string TempQuestionDelimiterTableName
		{
			get { return "[" + ReportSessionId + "_" + currentUser.Trim().Replace("@", "_").Replace(".", "_") + "QuestionDelimiterTable]"; }
		}
		private string TempResponseTableName
		{
			get { return "[" + ReportSessionId + "_" + currentUser.Trim().Replace("@", "_").Replace(".", "_") + "ResponseTable]"; }
		}
		private string TempWrapUpTimeTableName
		{
			get { return "[" + ReportSessionId + "_" + currentUser.Trim().Replace("@", "_").Replace(".", "_") + "WrapUpTimeTable]"; }
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Maps the unset session (null) to 0, which GetReportSessionId treats as "ask for a new
		/// session". Any other value is unboxed as an int.
		/// </summary>
		private int ReportSessionId
		{
			get
			{
				if (reportSessionID == null)
					return 0;
				else
					return (int)reportSessionID;
			}
			set
			{
				reportSessionID = value;
			}
		}

		/// <summary>
		/// Asks the layout helper whether result codes appear in the report. The column-or-row
		/// answer written into the local flag is thrown away.
		/// </summary>
		private bool ResultCodeInLayout
		{
			get
			{
				bool isCumulative = true;
				return Torrira.Reporting.ReportRequesteHelper.ReportLayoutUsesObjectType(Data.Reporting.ObjectType.Types.ResultCode, reportRequest.Report, ref isCumulative);
			}
		}
		#endregion

		/// <summary>
		/// Copies the resolved filters into the description. GenerateSQLRequest calls this before
		/// CreateDateTempTable can clear the "All" range, so the description keeps the looked-up
		/// dates.
		/// </summary>
		private void SetReportFilterDescription(ReportFiltersDescription _reportFiltersDesc)
		{
			_reportFiltersDesc.caseFilter = this.reportRequest.Report.respondentFilter;
			_reportFiltersDesc.dateFilterType = this.reportRequest.Report.DateFilter.filterOption;
			_reportFiltersDesc.FromDateFilter = this.fromDateFilter;
			_reportFiltersDesc.ToDateFilter = this.toDateFilter;
			_reportFiltersDesc.fromTimeFilter = this.FromTimeFilter;
			_reportFiltersDesc.toTimeFilter = this.ToTimeFilter;
		}

		#region Function

		/// <summary>
		/// Creation of the command to obtain the result text of the report
		/// </summary>
		/// <returns>SQLCommand</returns>
		public String GenerateSQLRequest(ref ReportFiltersDescription _filtersDesc)
		{
			Torrira.Data.Reporting.ReportLog.Logger.Trace("Creation of the SQL query for display Started! ");
			DateTime start;
			start = DateTime.Now;
			String result = null;

			// Serializes generations that share this request object, because every step below
			// reads and writes instance fields.
			lock (reportRequest)
			{
				// The permission check runs only for a report that has a name.
				if (reportRequest.Report.name != null && !Torrira.Data.Reporting.Manager.HasPermission("REPORT2", reportRequest.Report.id.ToString(), Torrira.Data.Reporting.Manager.SecurityAction.READ))
					throw new SQLGeneratorException(Torrira.Data.Reporting.Manager.SessionInformationProvider.Translate("InsufficientRights"));

				// Verify the existence of the report elements
				HasProjectSelection(reportRequest);
				HasLayoutSelection(reportRequest);
				HasInterviewersSelection(reportRequest);
				HasResultCodeAnsStatsSelection(reportRequest);
				HasDateSelection(reportRequest);

				// Grouping by interviewer needs an interviewer/date layout; without one, the
				// method returns null and builds no tables.
				if (reportRequest.Report.hasGroupByInterviewer)
				{
					if (!HasInterviewerDateLayout(reportRequest))
						return null;
				}
				HasTimeSliceSelection(reportRequest);

				// Columns are defined here so GetProjectList can add rows right after.
				projectDbTable.Columns.Add("ProjectDbId");
				projectDbTable.Columns.Add("ProjectDbName");
				GetReportSessionId();
				// Order matters here. The project table must exist before GetDateFilter's "All"
				// case reads it. That case also uses the interviewer and result-code filters, so
				// both are set first.
				projectIdList = GetProjectList();
				ResultCodeFilter = GetResultCodeFilter();
				InterviewerFilter = GetInterviewerFilter();
				GetDateFilter();
				FromTimeFilter = GetFromTimeFilter();
				ToTimeFilter = GetToTimeFilter();

				ReportFiltersDescription reportFiltersDesc = new ReportFiltersDescription();
				// The description is taken now, while the date fields still hold the resolved
				// range.
				SetReportFilterDescription(reportFiltersDesc);

				//Statistic Table
				CreateStatisticTempTable();
				CreateRespondentTempTable();
				CreateConnTimeTempTable();
				CreateWrapUpTimeTempTable();

				questionDelimiter = new Dictionary<string, string>();

				// Each layout check writes its column-or-row answer into isCumulative, which is
				// then passed on as the _isColumn argument.
				bool isCumulative = false;
				if (ResultCodeInLayout)
					CreateResultCodeTempTable(isCumulative);
				if (Torrira.Reporting.ReportRequesteHelper.ReportLayoutUsesObjectType(Data.Reporting.ObjectType.Types.Interviewer, reportRequest.Report, ref isCumulative))
					CreateInterviewerTempTable(isCumulative);
				if (Torrira.Reporting.ReportRequesteHelper.ReportLayoutUsesObjectType(Data.Reporting.ObjectType.Types.Date, reportRequest.Report, ref isCumulative))
					CreateDateTempTable(isCumulative);
				if (Torrira.Reporting.ReportRequesteHelper.ReportLayoutUsesObjectType(Data.Reporting.ObjectType.Types.Time, reportRequest.Report, ref isCumulative))
					CreateTimeTempTable(isCumulative);

				// questionFilter is filled only by CreateResultCodeTempTable, so the question
				// tables exist only when result-code groups use question statistics.
				if (!string.IsNullOrEmpty(questionFilter))
				{
					CreateQuestionDelimiterTable();
					CreateResponseTempTable();
				}
				

				// Create the how to start the query
				bool unionNeeded = false;
				// Each enabled part after the first gets " Union All " in reportTableQuery before
				// it is built, so the parts join into one query. Dates are left out when grouping
				// by interviewer.
				if (InterviewerCol || InterviewerRow)
				{
					CreateInterviewerSQL();
					unionNeeded = true;
				}
				if (DateCol || DateRow)
				{
					if (!reportRequest.Report.hasGroupByInterviewer)
					{
						if (unionNeeded)
							reportTableQuery += " Union All ";
						else
							unionNeeded = true;
						CreateDateSQL();
					}
				}
				if (TimeCol || TimeRow)
				{
					if (unionNeeded)
						reportTableQuery += " Union All ";
					else
						unionNeeded = true;
					CreateTimeSQL();
				}
				result = CreateReportTempTable(reportTableQuery);

				// The caller's description is replaced only when the whole build completes inside
				// the lock.
				_filtersDesc = reportFiltersDesc;
			}

			TimeSpan duration;
			duration = DateTime.Now - start;
			Torrira.Data.Reporting.ReportLog.Logger.Trace("Creation of the SQL query for display report : " + duration.ToString());
			return result;
		}

		private void GetReportSessionId()
		{
			// A session is created at most once per instance; later calls reuse it, so temp table
			// names stay stable.
			if (ReportSessionId == 0)
				ReportSessionId = Torrira.Data.Reporting.Manager.AddReportSession((int)this.currentUserID);
		}

		/// <summary>
		/// Removes the temp tables tied to the current session id, which is 0 if GenerateSQLRequest
		/// never obtained one.
		/// </summary>
		public void CleanSQLTempTables()
		{
			Torrira.Data.Reporting.Manager.CleanTempTables(ReportSessionId);
		}

		/// <summary>
		/// Returns the project ids joined by commas, e.g. "3,7". Along the way it fills
		/// projectDbTable, adding a row only for a database name not already present. It also
		/// builds one tblpages query per project to collect the matching k_id values into
		/// projectCatiIdList.
		/// </summary>
		private String GetProjectList()
		{
			string projectList = string.Empty;
			string sqlProjectCati = string.Empty;
			projectCatiIdList = string.Empty;
			int nb = 0;
			foreach (Torrira.Reporting.ReportRequest.xml.Project tmpProject in reportRequest.Report.Projects.ProjectCollection)
			{
				string _projectDbName = Data.Reporting.DbConnection.GetProjectFullDbName(tmpProject.id);
				if (projectDbTable.Select("ProjectDbName = '" + _projectDbName + "'").Length == 0)
					projectDbTable.Rows.Add(new Object[] { tmpProject.id, _projectDbName });

				nb++;
				if (nb > 1)
					projectList += ",";
				projectList += tmpProject.id;

				if (nb > 1)
					sqlProjectCati += "Union All ";
				sqlProjectCati += "select k_id from tblpages With(Nolock) where ";
				sqlProjectCati += "name='interviewerprojectid' and staticvalue='" + tmpProject.id + "' ";
				sqlProjectCati += "and kind=1002 and type=2 ";
				// The SQL line comment ends with "\n" so that it does not swallow the "Union All"
				// of the next project.
				sqlProjectCati += "--Ce filtre permet d obtenir que les modules cati \n";
			}

			DataTable dtProjectCati = new DataTable("Project");
			Torrira.Common.DataAccessLayer.VxDbClient dbTempClient = Data.Reporting.DbConnection.CreateTorriraSystemDbClient();
			// With no projects, no query runs and the CATI id list stays empty.
			if (sqlProjectCati.Length > 0)
				dtProjectCati = dbTempClient.ExecuteQuery(sqlProjectCati).Tables[0];

			foreach (DataRow dr in dtProjectCati.Rows)
			{
				// An id is skipped when its text already occurs in the list. The trailing comma is
				// removed after the loop.
				if (!projectCatiIdList.Contains(dr[0].ToString()))
					projectCatiIdList = projectCatiIdList + dr[0].ToString() + ",";
			}
			if (projectCatiIdList.Length > 0)
				projectCatiIdList = projectCatiIdList.Substring(0, projectCatiIdList.Length - 1);

			return projectList;
		}

		private string GetInterviewerFilter()
		{
			string _interviewerFilter = reportRequest.Report.interviewerFilter;
			// A blank or missing filter becomes empty, which later builders treat as "exclude no
			// interviewers".
			if (_interviewerFilter == null || _interviewerFilter.Trim().Length == 0)
				_interviewerFilter = string.Empty;
			else
				_interviewerFilter = QuoteFilterList(_interviewerFilter);
			return _interviewerFilter;
		}

		/// <summary>
		/// Splits a comma-separated filter into values and returns them as a SQL list of quoted
		/// literals. Outside quotes, whitespace is dropped and empty entries are skipped. Inside
		/// single quotes, commas and spaces are kept and '' stands for one quote. An unclosed quote
		/// runs to the end of the input. For example, "a, 'b,c' ,'d''e',," yields 'a','b,c','d''e'.
		/// </summary>
		private static string QuoteFilterList(string _filter)
		{
			List<string> values = new List<string>();
			StringBuilder current = new StringBuilder();
			bool inQuotes = false;
			bool hasToken = false;
			for (int i = 0; i < _filter.Length; i++)
			{
				char c = _filter[i];
				if (inQuotes)
				{
					if (c == '\'')
					{
						// A doubled quote inside a quoted value is one literal quote; the second
						// quote is consumed here.
						if (i + 1 < _filter.Length && _filter[i + 1] == '\'')
						{
							current.Append('\'');
							i++;
						}
						else
							inQuotes = false;
					}
					else
						current.Append(c);
				}
				else if (c == '\'')
				{
					inQuotes = true;
					// An opening quote marks a token even if the quoted value is empty, so ''
					// still yields an empty value.
					hasToken = true;
				}
				else if (c == ',')
				{
					// A comma with no token before it (",," or a leading comma) adds nothing.
					if (hasToken)
						values.Add(current.ToString());
					current.Length = 0;
					hasToken = false;
				}
				else if (!char.IsWhiteSpace(c))
				{
					current.Append(c);
					hasToken = true;
				}
			}
			if (hasToken)
				values.Add(current.ToString());

			StringBuilder result = new StringBuilder();
			foreach (string value in values)
			{
				if (result.Length > 0)
					result.Append(",");
				// Each value is requoted with embedded quotes doubled, so it can be placed inside
				// an "in (...)" clause.
				result.Append("'").Append(value.Replace("'", "''")).Append("'");
			}
			return result.ToString();
		}

		private void GetDateFilter()
		{
			// Sets fromDateFilter and toDateFilter as yyyy-MM-dd strings. An option not listed
			// here leaves them as they were.
			switch (reportRequest.Report.DateFilter.filterOption)
			{
				case "Dates":
					this.fromDateFilter = this.reportRequest.Report.DateFilter.startDate;
					if (fromDateFilter == null || fromDateFilter.Trim().Length == 0)
						fromDateFilter = string.Empty;
					// Slash-separated request dates become hyphenated, which matches the exact "s"
					// parse in CreateStatisticTempTable.
					fromDateFilter = fromDateFilter.Replace("/", "-");

					this.toDateFilter = this.reportRequest.Report.DateFilter.endDate;
					if (toDateFilter == null || toDateFilter.Trim().Length == 0)
						toDateFilter = string.Empty;
					toDateFilter = toDateFilter.Replace("/", "-");
					break;

				case "Current Day":
					this.fromDateFilter = DateTime.Today.ToString("yyyy-MM-dd", enCulture);
					fromDateFilter = fromDateFilter.Replace("/", "-");

					this.toDateFilter = DateTime.Today.ToString("yyyy-MM-dd", enCulture);
					toDateFilter = toDateFilter.Replace("/", "-");
					break;

				case "Current Week":
					// A seven-day window: six days before today through today.
					this.fromDateFilter = (DateTime.Today).AddDays(-6).ToString("yyyy-MM-dd", enCulture);
					fromDateFilter = fromDateFilter.Replace("/", "-");

					this.toDateFilter = DateTime.Today.ToString("yyyy-MM-dd", enCulture);
					toDateFilter = toDateFilter.Replace("/", "-");
					break;

				case "Current Month":
					// From the first day of the current month through today.
					this.fromDateFilter = DateTime.Today.ToString("yyyy-MM-", enCulture) + "01";
					fromDateFilter = fromDateFilter.Replace("/", "-");

					this.toDateFilter = DateTime.Today.ToString("yyyy-MM-dd", enCulture);
					toDateFilter = toDateFilter.Replace("/", "-");
					break;

				case "All":
					// Looks up the earliest and latest call dates across all project Historic
					// tables, with the same interviewer and result-code exclusions. The values are
					// shifted from UTC to the user's time zone. Style 126 cut to 10 characters
					// gives yyyy-MM-dd.
					string sqlQueryMinMaxDate = string.Empty;
					int intProject = 0;
					sqlQueryMinMaxDate = sqlQueryMinMaxDate + "Select	convert(nvarchar(10),Min(dbo.VX_fn_FromUTC(H.FromDate," + currentTimeZoneId + ")),126) as FromDate, ";
					sqlQueryMinMaxDate = sqlQueryMinMaxDate + "convert(nvarchar(10),Max(dbo.VX_fn_FromUTC(H.ToDate," + currentTimeZoneId + ")),126) as ToDate ";
					sqlQueryMinMaxDate += " From (";
					foreach (DataRow proj in projectDbTable.Rows)
					{
						intProject++;
						if (intProject > 1)
							sqlQueryMinMaxDate += " Union All ";

						sqlQueryMinMaxDate += "Select	Min(H.HisCallDate) as FromDate, ";
						sqlQueryMinMaxDate += "Max(H.HisCallDate) as ToDate ";
						sqlQueryMinMaxDate = sqlQueryMinMaxDate + " From " + proj["ProjectDbName"].ToString() + ".dbo.Historic H With(Nolock) ";
						sqlQueryMinMaxDate += " Where 1=1 ";
						if (InterviewerFilter != "")
							sqlQueryMinMaxDate = sqlQueryMinMaxDate + " and H.HisInterviewer not in (" + InterviewerFilter + " ) ";
						if (ResultCodeFilter != "")
							sqlQueryMinMaxDate = sqlQueryMinMaxDate + " and H.HisResult not in (" + ResultCodeFilter + " ) ";
					}
					sqlQueryMinMaxDate += " ) H";

					DataTable dt = Data.Reporting.DbConnection.CreateTorriraSystemDbClient().ExecuteQuery(sqlQueryMinMaxDate).Tables[0];
					// The aggregate query returns a single row, which is read directly.
					fromDateFilter = dt.Rows[0]["FromDate"].ToString();
					toDateFilter = dt.Rows[0]["ToDate"].ToString();
					break;
			}
		}

		private string GetFromTimeFilter()
		{
			string _fromTimeFilter = reportRequest.Report.TimeFilter.startTime;
			if (_fromTimeFilter == null || _fromTimeFilter.Trim().Length == 0)
				_fromTimeFilter = string.Empty;
			return _fromTimeFilter;
		}

		private string GetToTimeFilter()
		{
			string _toTimeFilter = reportRequest.Report.TimeFilter.endTime;
			if (_toTimeFilter == null || _toTimeFilter.Trim().Length == 0 || _toTimeFilter == "00:00")
				_toTimeFilter = string.Empty;
			return _toTimeFilter;
		}

		private string GetResultCodeFilter()
		{
			string _resultCodeFilter = reportRequest.Report.resultCodeFilter;
			if (_resultCodeFilter == null || _resultCodeFilter.Trim().Length == 0)
				_resultCodeFilter = string.Empty;
			else
				_resultCodeFilter = QuoteFilterList(_resultCodeFilter);
			return _resultCodeFilter;
		}

		/// <summary>
		/// Builds the interviewer temp table: one row per valid interviewer object in a group that
		/// is not deleted, minus interviewers excluded by the filter. Each row is ranked by its
		/// group number and labelled with the group name.
		/// </summary>
		private void CreateInterviewerTempTable(bool _isColumn)
		{
			int nb = 0;
			string sqlText = string.Empty;
			string InterviewerId = string.Empty;

			foreach (Torrira.Reporting.ReportRequest.xml.ObjectGroup tmpObjectGroup in reportRequest.Report.InterviewerGroups.GroupCollection)
			{
				if (!tmpObjectGroup.deleted)
				{
					foreach (Torrira.Reporting.ReportRequest.xml.ReportObject tmpReportObject in tmpObjectGroup.ReportObjects.ReportObjectCollection)
					{
						if (tmpReportObject.valid)
						{
							// Exclusion matches the object's value wrapped in quotes, the same
							// form QuoteFilterList produces.
							if (InterviewerFilter == "" || !(InterviewerFilter.Contains("'" + tmpReportObject.value + "'")))
							{
								// An object whose text is "PD*" is stored with "PD*" as its id
								// instead of its value.
								if (tmpReportObject.text == "PD*")
									InterviewerId = "PD*";
								else
									InterviewerId = tmpReportObject.value;
								nb++;
								if (nb > 1)
									sqlText += " Union All ";
								sqlText += " SELECT " + tmpObjectGroup.number + " as InterviewerRank, '" + (InterviewerId ?? string.Empty).Replace("'", "''") + "' as InterviewerID, '" + tmpObjectGroup.name.Replace("'", "''") + "' as InterviewerText";
								// Only the first SELECT carries INTO, so SQL Server creates the
								// table from the whole Union All in one statement.
								if (nb == 1)
									sqlText += " INTO " + TempInterviewerTableName;
							}
						}
					}
				}
			}
			if (sqlText.Length > 0)
			{
				// Any table of the same name left from an earlier run of this session is dropped
				// first. The layout flag is set only when at least one row was written.
				Data.Reporting.Manager.CreateTempTable("if exists (select * from dbo.sysobjects where id = object_id('" + TempInterviewerTableName + "')) DROP TABLE " + TempInterviewerTableName + ";" + sqlText, reportingTempDBName);
				if (_isColumn)
					InterviewerCol = true;
				else
					InterviewerRow = true;
			}
		}

		private void CreateDateTempTable(bool _isColumn)
		{
			int nb;
			nb = 0;
			string sqlText = string.Empty;

			// For explicit dates, the date groups supply the rows. If the groups are empty, one
			// row is generated per day of the range instead.
			if (reportRequest.Report.DateFilter.filterOption == "Dates")
			{
				foreach (Torrira.Reporting.ReportRequest.xml.ObjectGroup tmpObjectGroup in reportRequest.Report.DateGroups.GroupCollection)
				{
					if (!tmpObjectGroup.deleted)
					{
						foreach (Torrira.Reporting.ReportRequest.xml.ReportObject tmpReportObject in tmpObjectGroup.ReportObjects.ReportObjectCollection)
						{
							nb++;
							if (nb > 1)
								sqlText += " Union All ";
							// DateID is yyyy-MM-dd. In a custom format "/" means the culture's
							// date separator, so the Replace forces literal slashes in DateText.
							sqlText += " SELECT " + tmpObjectGroup.number + " as DateRank, '" + Convert.ToDateTime(tmpReportObject.value).ToString("yyyy-MM-dd", enCulture).Replace("/", "-") + "' as DateID, '" + Convert.ToDateTime(tmpReportObject.text).ToString("yyyy/MM/dd", enCulture).Replace("-", "/") + "' as DateText";
							if (nb == 1)
								sqlText += " INTO " + TempDateTableName;
						}
					}
				}
				if (string.IsNullOrEmpty(sqlText) && fromDateFilter != "")
				{
					// The range is inclusive: a three-day range gives rows ranked 1, 2 and 3.
					for (var day = DateTime.Parse(fromDateFilter).Date; day <= DateTime.Parse(toDateFilter); day = day.AddDays(1))
					{
						nb++;
						if (nb > 1)
							sqlText += " Union All ";
						sqlText += " SELECT " + nb.ToString() + " as DateRank, '" + day.ToString("yyyy-MM-dd", enCulture).Replace("/", "-") + "' as DateID, '" + day.ToString("yyyy/MM/dd", enCulture).Replace("-", "/") + "' as DateText";
						if (nb == 1)
							sqlText += " INTO " + TempDateTableName;
					}
				}
			}
			else
			{
				// Other options enumerate each day of the range resolved by GetDateFilter.
				if (fromDateFilter != "")
				{
					for (var day = DateTime.Parse(fromDateFilter).Date; day <= DateTime.Parse(toDateFilter); day = day.AddDays(1))
					{
						nb++;
						if (nb > 1)
							sqlText += " Union All ";
						sqlText += " SELECT " + nb.ToString() + " as DateRank, '" + day.ToString("yyyy-MM-dd", enCulture).Replace("/", "-") + "' as DateID, '" + day.ToString("yyyy/MM/dd", enCulture).Replace("-", "/") + "' as DateText";
						if (nb == 1)
							sqlText += " INTO " + TempDateTableName;
					}
				}
			}

			if (sqlText.Length > 0)
			{
				Data.Reporting.Manager.CreateTempTable("if exists (select * from dbo.sysobjects where id = object_id('" + TempDateTableName + "')) DROP TABLE " + TempDateTableName + ";" + sqlText, reportingTempDBName);
				if (_isColumn)
					DateCol = true;
				else
					DateRow = true;
			}
			// For "All", the looked-up range was needed only to list the days. Clearing it means
			// code that reads these fields later applies no date bound.
			if (reportRequest.Report.DateFilter.filterOption == "All")
			{
				fromDateFilter = string.Empty;
				toDateFilter = string.Empty;
			}
		}

		/// <summary>
		/// Builds the time-slice temp table from groups that are not deleted. Each object's value
		/// serves as both TimeID and TimeText, and the row is ranked by its group number.
		/// </summary>
		private void CreateTimeTempTable(bool _isColumn)
		{
			int nb;
			nb = 0;
			string sqlText = string.Empty;

			foreach (Torrira.Reporting.ReportRequest.xml.ObjectGroup tmpObjectGroup in reportRequest.Report.TimeSliceGroups.GroupCollection)
			{
				if (!tmpObjectGroup.deleted)
				{
					foreach (Torrira.Reporting.ReportRequest.xml.ReportObject tmpReportObject in tmpObjectGroup.ReportObjects.ReportObjectCollection)
					{
						nb++;
						if (nb > 1)
							sqlText += " Union All ";
						string timeValue = (tmpReportObject.value ?? string.Empty).Replace("'", "''");
						sqlText += " SELECT " + tmpObjectGroup.number + " as TimeRank, '" + timeValue + "' as TimeID, '" + timeValue + "' as TimeText";
						if (nb == 1)
							sqlText += " INTO " + TempTimeTableName;
					}
				}
			}
			if (sqlText.Length > 0)
			{
				Data.Reporting.Manager.CreateTempTable("if exists (select * from dbo.sysobjects where id = object_id('" + TempTimeTableName + "')) DROP TABLE " + TempTimeTableName + ";" + sqlText, reportingTempDBName);
				if (_isColumn)
					TimeCol = true;
				else
					TimeRow = true;
			}
		}

		private void CreateResultCodeTempTable(bool _isColumn)
		{
			int nb;
			nb = 0;
			string sqlText = string.Empty;

			// Reset so that question statistics from an earlier call do not carry over.
			questionFilter = string.Empty;
			if (ResultCodeInLayout)
			{
				foreach (Torrira.Reporting.ReportRequest.xml.ObjectGroup tmpObjectGroup in reportRequest.Report.ResultCodeGroups.GroupCollection)
				{
					if (!tmpObjectGroup.deleted && tmpObjectGroup.ReportObjects.ReportObjectCollection.Count > 0)
					{
						foreach (Torrira.Reporting.ReportRequest.xml.ReportObject tmpReportObject in tmpObjectGroup.ReportObjects.ReportObjectCollection)
						{
							if (tmpReportObject.valid)
							{
								// Result codes in the exclusion filter are skipped, matched by
								// quoted value as for interviewers.
								if (ResultCodeFilter == "" || !(ResultCodeFilter.Contains("'" + tmpReportObject.value + "'")))
								{
									nb++;
									if (nb > 1)
										sqlText += " Union All ";
									sqlText += " SELECT " + tmpObjectGroup.number + " as ResultCodeRank, '" + (tmpReportObject.value ?? string.Empty).Replace("'", "''") + "' as ResultCodeID, '" + tmpObjectGroup.name.Replace("'", "''") + "' as ResultCodeText";
									if (nb == 1)
										sqlText += " INTO " + TempResultCodeTableName;
								}
							}
						}
						// Collects each question variable used by the group's statistics.
						// questionFilter gets "'v1','v2'", and questionDelimiter gets "low;high"
						// written in invariant format, e.g. "1.5;10".
						foreach (Torrira.Reporting.ReportRequest.xml.QuestionStatisticUse tmpStatistixUse in tmpObjectGroup.questionStatisticsUse)
						{
							Torrira.Reporting.ReportRequest.xml.QuestionStatistic tmpQuestionStatistis = Torrira.Reporting.ReportRequesteHelper.GetQuestionStatById(reportRequest.Report, tmpStatistixUse.id);

							if (tmpQuestionStatistis != null)
							{
								string variable = tmpQuestionStatistis.variable;
								string strLowDelimiter = tmpQuestionStatistis.lowDelimiter.ToString(CultureInfo.InvariantCulture.NumberFormat);
								string strHighDelimiter = tmpQuestionStatistis.highDelimiter.ToString(CultureInfo.InvariantCulture.NumberFormat);
								// A variable already listed is skipped, so questionDelimiter.Add
								// never sees the same key twice.
								if (!questionFilter.Contains("'" + variable + "'"))
								{
									if (!string.IsNullOrEmpty(questionFilter))
										questionFilter += ",";
									questionFilter += "'" + variable + "'";
									questionDelimiter.Add(variable, strLowDelimiter + ";" + strHighDelimiter);
								}
							}
						}
					}
				}
			}
			if (sqlText.Length > 0)
			{
				Data.Reporting.Manager.CreateTempTable("if exists (select * from dbo.sysobjects where id = object_id('" + TempResultCodeTableName + "')) DROP TABLE " + TempResultCodeTableName + ";" + sqlText, reportingTempDBName);
				// questionList drops the quotes ("v1,v2"), and questionSplit holds the separate
				// names.
				questionList = questionFilter.Replace("'", "");
				questionSplit = questionList.Split(',');
			}
		}

		private void CreateQuestionTempTable(bool _isColumn)
		{
		}

		/// <summary>
		/// Creates the statistic temp table with explicit column types, then inserts one Union All
		/// branch per project database from its Historic table. Rows from interviewer "***" and
		/// from filtered interviewers are excluded. Date bounds use T-SQL variables declared in the
		/// same batch. Time bounds compare the HH:mm of each call in the user's time zone.
		/// </summary>
		private void CreateStatisticTempTable()
		{
			int nb = 0;
			StringBuilder sqlCommand = new StringBuilder();
			string sqlText;
			StringBuilder sqlProject = new StringBuilder();
			string sqlStringTemp;
			// Time filters are embedded as string literals, so quotes are doubled.
			string safeFromTime = FromTimeFilter.Replace("'", "''");
			string safeToTime = ToTimeFilter.Replace("'", "''");

			foreach (DataRow proj in projectDbTable.Rows)
			{
				nb++;
				if (nb > 1)
					sqlProject.Append(" Union All ");

				sqlProject.AppendLine("Select H.HisRespondent as Respondent, H.HisCallNumber as CallNumber, " + proj["ProjectDbId"] + " as ProjectId, H.HisInterviewer as Interviewer, ");
				// Style 126 cut to 10 characters gives the local date. Style 121 characters 12 to
				// 16 give HH:mm, e.g. "14:05".
				sqlProject.AppendLine("H.HisResult as ResultCode, TorriraSystem.dbo.VX_fn_FromUTC(H.HisCallDate," + currentTimeZoneId + ") as CallDateTime, convert(nvarchar(10),TorriraSystem.dbo.VX_fn_FromUTC(H.HisCallDate," + currentTimeZoneId + "),126) as CallDate, ");
				sqlProject.AppendLine("substring(convert(nvarchar(25),TorriraSystem.dbo.VX_fn_FromUTC(H.HisCallDate," + currentTimeZoneId + "),121),12,5) as CallHourMin, ");
				sqlProject.AppendLine("H.HisCallDuration as CallTime, H.HisPause as PauseTime, H.HisWait as WaitTime ");
				sqlProject.AppendLine(" From " + proj["ProjectDbName"] + ".dbo.Historic H With(Nolock) ");

				sqlProject.AppendLine(" Where H.HisInterviewer not in ('***') ");
				if (InterviewerFilter != "")
					sqlProject.AppendLine(" and H.HisInterviewer not in (" + InterviewerFilter + " ) ");
				if (!string.IsNullOrEmpty(fromDateFilter))
					sqlProject.AppendLine(" and H.HisCallDate >= @FromDate ");
				if (!string.IsNullOrEmpty(toDateFilter))
					sqlProject.AppendLine(" and H.HisCallDate < @ToDate ");

				if (!(string.IsNullOrEmpty(FromTimeFilter)))
				{
					// The from time is inclusive and the to time exclusive. Zero-padded HH:mm
					// strings compare in clock order.
					if (!(string.IsNullOrEmpty(ToTimeFilter)) && ToTimeFilter != "00:00")
						sqlProject.AppendLine(" and substring(convert(nvarchar(25),TorriraSystem.dbo.VX_fn_FromUTC(H.HisCallDate," + currentTimeZoneId + "),121),12,5) >= '" + safeFromTime + "' and substring(convert(nvarchar(25),TorriraSystem.dbo.VX_fn_FromUTC(H.HisCallDate," + currentTimeZoneId + "),121),12,5) < '" + safeToTime + "' ");
					else
						sqlProject.AppendLine(" and substring(convert(nvarchar(25),TorriraSystem.dbo.VX_fn_FromUTC(H.HisCallDate," + currentTimeZoneId + "),121),12,5) >= '" + safeFromTime + "' ");
				}
				else
				{
					if (ToTimeFilter != "" && ToTimeFilter != "00:00")
						sqlProject.AppendLine(" and substring(convert(nvarchar(25),TorriraSystem.dbo.VX_fn_FromUTC(H.HisCallDate," + currentTimeZoneId + "),121),12,5) < '" + safeToTime + "' ");
				}

			}

			sqlText = sqlProject.ToString();
			if (sqlText.Length > 0)
			{
				DateTime fromTranslated = new DateTime();
				DateTime toTranslated = new DateTime();

				// The drop, the variable declarations and the insert go out as one batch, because
				// @FromDate and @ToDate exist only within their batch.
				sqlStringTemp = "if exists (select * from dbo.sysobjects where id = object_id('" + TempStatisticTableName + "')) DROP TABLE " + TempStatisticTableName + ";";
				sqlCommand.AppendLine(sqlStringTemp + " Create Table " + TempStatisticTableName + " (Respondent nVarchar(10), CallNumber int, ProjectId int, Interviewer nVarchar(10), ResultCode Varchar(2), CallDateTime datetime, CallDate nVarchar(10), CallHourMin nVarchar(5), CallTime bigint, PauseTime bigint, WaitTime bigint); ");

				if (!string.IsNullOrEmpty(fromDateFilter))
				{
					// The start date becomes local midnight, then VX_fn_ToUTC converts it for
					// comparison with the stored call dates.
					fromTranslated = DateTime.ParseExact(fromDateFilter + "T00:00:00", "s", enCulture);
					sqlCommand.AppendLine("Declare @FromDate datetime");
					sqlCommand.AppendLine(string.Format("SET @FromDate = TorriraSystem.dbo.VX_fn_ToUTC('{0}', {1}) ", fromTranslated.ToString("s"), currentTimeZoneId));
				}

				if (!string.IsNullOrEmpty(toDateFilter))
				{
					// The end date D becomes midnight starting D+1. With the "<" bound, this keeps
					// every call made on D.
					toTranslated = DateTime.ParseExact(toDateFilter + "T00:00:00", "s", enCulture).AddDays(1);
					sqlCommand.AppendLine("Declare @ToDate datetime ");
					sqlCommand.AppendLine(string.Format("SET @ToDate = TorriraSystem.dbo.VX_fn_ToUTC('{0}', {1}) ", toTranslated.ToString("s"), currentTimeZoneId));
				}

				// The Union All text built above follows directly, so its rows fill the table just
				// created.
				sqlCommand.AppendLine("Insert Into " + TempStatisticTableName);
				Data.Reporting.Manager.CreateTempTable(sqlCommand.ToString() + sqlText, reportingTempDBName);
			}
		}

		#endregion
	}
}
