/*
 * Supplies the shared parts of a report built from a request configuration: header and footer
 * text, a respondent filter definition, and the code lists used to expand question choices. The
 * filter definition comes from the first valid saved project filter when one exists. Otherwise it
 * is built from the configured case status, equation, last-call dates, languages, result codes and
 * interviewers. Equations are parsed by an EquationParser whose handlers accept every alias and
 * choice, and RespondentFilterGenerator calls back into GetChoiceCodes to resolve choices. The
 * filterDefinition field is shared state: AddInformationToList builds it lazily and may set it
 * back to null afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Resources;
using Torrira.Common.Collections;
using Torrira.Common.DateAndTime;
using Torrira.Data.ReportGenerator.FilterLib;
using Torrira.Common.Sql;
using Torrira.Data.Reporting;
using Torrira.Globalization;
using Torrira.Parser;
using Torrira.Reporting.GenericReportRequest.xml;
using Torrira.Reporting.ReportRenderer;
using ResourceManager = Torrira.Globalization.ResourceManager;
using ExceptionTracer = Torrira.Common.Exceptions.ExceptionTracer;
using Project = Torrira.Reporting.GenericReportRequest.xml.Project;
using Interviewer = Torrira.Reporting.GenericReportRequest.xml.Interviewer;
using ProjectFilters = Torrira.Data.Reporting.ProjectFilters;

namespace Torrira.Reporting
{
    /// <summary>
    /// Instances can be serialized, but resFilterParsingResult is marked NonSerialized, so after
    /// deserialization it is null until it is assigned again.
    /// </summary>
    [Serializable]
    public class GenericReport
    {
        /// <summary>
        /// Index into config.Projects of the project this report describes; the constructor reads
        /// projectId through it.
        /// </summary>
        protected int projectIndex;
        /// <summary>
        /// Built lazily by SetFilterDefinition when AddInformationToList needs filter lines, and
        /// reset to null there after date and time lines are written, so a later call rebuilds it.
        /// </summary>
        protected FilterDefinition filterDefinition;
        protected ResourceManager resourceManager;
        protected GenericReportRequest.xml.Report config;
        protected RespondentFilterParameters resFilterParams;
        [NonSerialized]
        protected ParsingResult resFilterParsingResult;
        /// <summary>
        /// Loaded in the constructor for every report type except cross tables; GetQuestion depends
        /// on it.
        /// </summary>
        protected Questionnaire questionnaire;
        /// <summary>
        /// Maps a question alias to the Question returned by the questionnaire. Entries are added
        /// by GetQuestion and never removed, so the first answer for an alias is reused for the
        /// life of the object.
        /// </summary>
        protected Hashtable questionbyAlias = new Hashtable();
        /// <summary>
        /// Data language code; the constructor replaces it with Layout.dataLanguage when that is
        /// non-empty.
        /// </summary>
        protected string languageCode = "01";
        /// <summary>
        /// Language passed to Manager.Translate by Translate; the constructor sets it from its
        /// language argument.
        /// </summary>
        protected string reportLanguage = "en";
        protected string ReportLanguage { get { return reportLanguage; } }
        /// <summary>
        /// Switched to fr-CA by the constructor for French reports; the executed-on timestamp is
        /// formatted with CurrentCulture rather than with this field.
        /// </summary>
        protected CultureInfo c = new CultureInfo("en-CA");
        /// <summary>
        /// Time zone identifier used both by TimeZoneMap and by the SQL conversion in
        /// GetLastCallDateRange; the public constructor overwrites this default.
        /// </summary>
        protected int timeZoneId = 13;
        /// <summary>
        /// Overwritten in the constructor with the id of the selected project; GetNewParser,
        /// GetInterviewersIDs and GetLastCallDateRange use it to reach that project's questionnaire
        /// and database.
        /// </summary>
        protected int projectId = 197;
        /// <summary>
        /// When false, AddInformationToList adds no lines at all, including the filter lines.
        /// </summary>
        protected bool includeTitleAndDesc = true;

        #region Properties

        protected RespondentFilterParameters ResFilterParams
        {
            get { return this.resFilterParams; }
            set { this.resFilterParams = value; }
        }

        public ParsingResult ResFilterParsingResult
        {
            get { return this.resFilterParsingResult; }
            set { this.resFilterParsingResult = value; }
        }

        #endregion

        /// <summary>
        /// Leaves config and questionnaire unset, so a subclass must assign them before any method
        /// that reads them is called.
        /// </summary>
        protected GenericReport()
        {
        }

        public GenericReport(GenericReportRequest.xml.Report _config, string _language, int _projectIndex, bool _includeTitleAndDesc, int _timeZoneId)
        {
            //Bug#24494 [Start].
            //It should be a Time Zone Id (2 digit value, eg: 13) not the entire string.
            timeZoneId = _timeZoneId; 
            //Bug#24494 [End].

            this.reportLanguage = _language;
            // Later code reads config, which is the result of CopyReport, while projectId on the
            // next lines is read from the _config argument itself.
            config = GenericReportRequestHelper.CopyReport(_config);
            projectIndex = _projectIndex;
            // Precondition: _projectIndex must be a valid index into _config.Projects, or this
            // line throws before the questionnaire is loaded.
            projectId = _config.Projects[projectIndex].id;
            includeTitleAndDesc = _includeTitleAndDesc;
            //cross table is the only report not based on questionnaire or project but on modules, hence the catch below, this could have been delt with in the language.
            try
            {
                // Cross-table reports skip this step, so questionnaire stays null for them and
                // GetQuestion cannot serve them.
                if (_config.reportType != Torrira.Data.Reporting.Report.ReportTypes.CrossTable.ToString())
                {
                    questionnaire = Manager.Questionnaires.GetObject(Manager.GetQuestionnaireId(projectId));
                }
            }
            catch
            {
                // Any failure while resolving the questionnaire becomes one exception carrying the
                // translated EmptyModuleError text; the original exception is not attached.
                throw new Exception(Manager.Translate("EmptyModuleError"));
            }
            if (!string.IsNullOrEmpty(config.Layout.dataLanguage))
            {
                languageCode = config.Layout.dataLanguage;
            }
            // ToLower makes "FR" and "Fr" select the French culture as well.
            if (_language.ToLower() == "fr")
            {
                c = new CultureInfo("fr-CA");
            }
        }

        /// <summary>
        /// Gets the Question object from the cache. If it is not found, it adds the question to the hashtable cache.
        /// </summary>
        /// <param name="_questionAlias">The question alias.</param>
        /// <returns>The Specified Question Object</returns>
        protected Question GetQuestion(string _questionAlias)
        {
            Question q = null;
            if (!questionbyAlias.ContainsKey(_questionAlias))
            {
                // The result is cached whatever it is, so an alias for which the questionnaire
                // returns null is stored and returned on later calls without asking the
                // questionnaire again.
                q = questionnaire.GetQuestionByAlias(_questionAlias);
                questionbyAlias.Add(_questionAlias, q);
            }
            else
            {
                q = (Question)questionbyAlias[_questionAlias];
            }

            return q;
        }

        /// <summary>
        /// A null grid is ignored; otherwise the grid's own header and footer lists are filled,
        /// using the grid's project index.
        /// </summary>
        internal void AddInformationToGrid(ReportGrid _grid)
        {
            if (_grid != null)
            {
                AddInformationToList(_grid.HeaderText, _grid.FooterText, _grid.ProjectIndex);
            }
        }

        /// <summary>
        /// Lines are appended in a fixed order: title or a blank separator, description, project
        /// name or names, execution time, time format, recoded-case and open-end notes, pause
        /// threshold, then the date and time filter lines. The filter lines go to the header when
        /// the display setting is InHeader and to the footer otherwise.
        /// </summary>
        public void AddInformationToList(List<string> _headerText, List<string> _footerText, int _projectIndex)
        {
            // Add titles.
            if (includeTitleAndDesc)
            {
                if (!String.IsNullOrEmpty(config.Layout.title))
                {
                    _headerText.Add(String.Format("{0}: {1}", 
                        Translate("Title"), 
                        config.Layout.title));
                }
                else
                {
                    _headerText.Add(""); // Add an empty line as a separator.
                }

                if (!String.IsNullOrEmpty(config.Layout.description))
                {
                    _headerText.Add(Translate("Description") + ": " + config.Layout.description);
                }

                string projectName = string.Empty;
                // Call-time-distribution and cross-table reports cover every configured project,
                // so all names are joined: projects "A" and "B" give "A, B".
                if ((config.reportType == Torrira.Data.Reporting.Report.ReportTypes.CallTimeDistribution.ToString())
                    || (config.reportType == Torrira.Data.Reporting.Report.ReportTypes.CrossTable.ToString()))
                {
                    foreach (Project p in config.Projects.ProjectCollection)
                    {
                        // The separator goes only before the second and later names, so the list
                        // never starts with a comma.
                        if (projectName.Length != 0)
                        {
                            projectName += ", ";
                        }
                        projectName += p.name;
                    }

                    _headerText.Add(Translate("ProjectNames") + ": " + projectName);
                }
                else
                {
                    // Other report types name only the project at _projectIndex, which the caller
                    // passes in and may differ from the index given to the constructor.
                    projectName = config.Projects[_projectIndex].name;
                    _headerText.Add(Translate("ProjectName") + ": " + projectName);
                }

                //Bug#24494 [Start].
                string headerText = "";
                var tzMapping = new TimeZoneMap();
                var tz = tzMapping.TimeZoneInfoById(timeZoneId);
                // The timestamp is the current UTC time converted into the report's configured
                // time zone, so it shows the report's zone rather than the server's.
                var date = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tz);
                // Formatting uses the thread's CurrentCulture, not the culture chosen in the
                // constructor.
                string reportExecutedOn = date.ToString(CultureInfo.CurrentCulture); 

                headerText = Translate("ReportExecutedOn") + ": " + reportExecutedOn;
                _headerText.Add(headerText);
                //Bug#24494 [End].

                if (config.Layout.timeFormat != null)
                {
                    // The configured time-format value is itself used as a translation key.
                    headerText = Translate("FormatTimeTitle") + ": " + Translate(config.Layout.timeFormat);
                    _headerText.Add(headerText);
                }

                if (config.Layout.ExcludeRecodedCases)
                {
                    _headerText.Add(Translate("DisplayExcludeRecodedCases"));
                }

                if(config.Layout.DisplayAnswersWithNoOpenEnd)
                {
                    _headerText.Add(Translate("DisplayAnswersWithNoOpenEnd"));
                }

                if (config.reportType == Torrira.Data.Reporting.Report.ReportTypes.CallTimeDistribution.ToString())
                {
                    headerText = Translate("PauseThreshold") + ": ";
                    // Seconds become whole minutes by truncation: 150 seconds gives 2.5, which the
                    // int cast turns into 2.
                    int val = (int)(Double.Parse((config.Layout.minimumSecondsPause).ToString()) / 60);
                    headerText += val.ToString();
                    headerText += " " + Translate("Minute_s");
                    _headerText.Add(headerText);
                }

                // NoDisplay skips every filter line; any other status writes them, to the header
                // for InHeader and to the footer otherwise.
                if (config.Layout.filterDefinitionDisplay != displayStatus.NoDisplay)
                {
                    if ((config.reportType == Torrira.Data.Reporting.Report.ReportTypes.CallTimeDistribution.ToString()) ||
                        (config.reportType == Torrira.Data.Reporting.Report.ReportTypes.CrossTable.ToString()))
                    {
                        // The filter is the date/time filters
                        // DATE FILTER
                        if ((config.DateFilter.filterOption != "Dates") || ((!String.IsNullOrEmpty(config.DateFilter.startDate)) || (!String.IsNullOrEmpty(config.DateFilter.endDate))))
                        {
                            headerText = Translate("FilteredDates") + ": ";
                            if (config.DateFilter.filterOption != "Dates")
                            {
                                // Named options are translated with all whitespace removed, so an
                                // option "Current Month" is looked up under the key
                                // "CurrentMonth".
                                headerText += Translate(ClearBlankCharacter(config.DateFilter.filterOption));
                            }
                            else
                            {
                                // Each bound is added only when present, so a range with only an
                                // end date reads as the translated "To" followed by that date.
                                if (!String.IsNullOrEmpty(config.DateFilter.startDate)) headerText += Translate("From") + " " + config.DateFilter.startDate + " ";
                                if (!String.IsNullOrEmpty(config.DateFilter.endDate)) headerText += Translate("To") + " " + config.DateFilter.endDate;
                            }

                            if (config.Layout.filterDefinitionDisplay == displayStatus.InHeader)
                            {
                                _headerText.Add(headerText);
                            }
                            else
                            {
                                _footerText.Add(headerText);
                            }
                        }

                        // TIME FILTER
                        if (!String.IsNullOrEmpty(config.TimeFilter.startTime) || !String.IsNullOrEmpty(config.TimeFilter.endTime))
                        {
                            headerText = Translate("FilteredTimeRanges") + ": ";
                            if (!String.IsNullOrEmpty(config.TimeFilter.startTime)) headerText += Translate("From") + " " + config.TimeFilter.startTime + " ";
                            if (!String.IsNullOrEmpty(config.TimeFilter.endTime)) headerText += Translate("To") + " " + config.TimeFilter.endTime;

                            if (config.Layout.filterDefinitionDisplay == displayStatus.InHeader)
                            {
                                _headerText.Add(headerText);
                            }
                            else
                            {
                                _footerText.Add(headerText);
                            }
                        }
                    }
                    else
                    {
                        // For the remaining report types the lines come from the filter
                        // definition, which SetFilterDefinition never leaves null.
                        if (filterDefinition == null)
                        {
                            SetFilterDefinition();
                        }

                        // The All date type produces one fixed line and keeps filterDefinition for
                        // later calls.
                        if (config.CaseFilter.LastCallFilter.dateFilterType == dateFilterType.All)
                        {
                            headerText = Translate("FilteredDates") + ": ";
                            headerText += Translate("All");
                            if (config.Layout.filterDefinitionDisplay == displayStatus.InHeader)
                            {
                                _headerText.Add(headerText);
                            }
                            else
                            {
                                _footerText.Add(headerText);
                            }
                        }
                        else
                        {
                            // DATE FILTER
                            if (!String.IsNullOrEmpty(filterDefinition.LastCallDateTime.StartDate().ToString()) || !String.IsNullOrEmpty(filterDefinition.LastCallDateTime.EndDate().ToString()))
                            {
                                headerText = Translate("FilteredDates") + ": ";
                                // Dates are shown with ToShortDateString, so their format follows
                                // the current culture.
                                if (!String.IsNullOrEmpty(filterDefinition.LastCallDateTime.StartDate().ToShortDateString())) headerText += Translate("From") + " " + filterDefinition.LastCallDateTime.StartDate().ToShortDateString() + " ";
                                if (!String.IsNullOrEmpty(filterDefinition.LastCallDateTime.EndDate().ToShortDateString())) headerText += Translate("To") + " " + filterDefinition.LastCallDateTime.EndDate().ToShortDateString();

                                if (config.Layout.filterDefinitionDisplay == displayStatus.InHeader)
                                {
                                    _headerText.Add(headerText);
                                }
                                else
                                {
                                    _footerText.Add(headerText);
                                }
                            }

                            // TIME FILTER
                            if (!String.IsNullOrEmpty(filterDefinition.LastCallDateTime.StartTime().ToString()) || !String.IsNullOrEmpty(filterDefinition.LastCallDateTime.EndTime().ToString()))
                            {
                                headerText = Translate("FilteredTimeRanges") + ": ";
                                // Times are shown through TimeOfDay, which prints as hours,
                                // minutes and seconds, such as 23:59:59 for an end-of-day bound.
                                if (!String.IsNullOrEmpty(filterDefinition.LastCallDateTime.StartTime().TimeOfDay.ToString())) headerText += Translate("From") + " " + filterDefinition.LastCallDateTime.StartTime().TimeOfDay.ToString() + " ";
                                if (!String.IsNullOrEmpty(filterDefinition.LastCallDateTime.EndTime().TimeOfDay.ToString())) headerText += Translate("To") + " " + filterDefinition.LastCallDateTime.EndTime().TimeOfDay.ToString();

                                if (config.Layout.filterDefinitionDisplay == displayStatus.InHeader)
                                {
                                    _headerText.Add(headerText);
                                }
                                else
                                {
                                    _footerText.Add(headerText);
                                }
                            }

                            // Clearing the field makes the next call rebuild the filter from the
                            // current configuration instead of reusing this one.
                            filterDefinition = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Filter sources in order of precedence: the XML of the first valid saved project filter,
        /// then the filter assembled from the report's case settings, then an empty
        /// FilterDefinition. Afterwards the field is never null.
        /// </summary>
        private void SetFilterDefinition()
        {
            filterDefinition = null;
            string filterDefinitionXml = GetProjectFilter();
            // Null, empty or whitespace-only XML counts as no saved filter.
            if (filterDefinitionXml != null && filterDefinitionXml.Trim().Length > 0)
            {
                filterDefinition = new FilterDefinition();
                filterDefinition.SetFilterDefinitionFromXML(filterDefinitionXml);
            }

            if (filterDefinition == null)
            {
                // BuildCaseFilter returns null when nothing in the case filter is configured.
                filterDefinition = BuildCaseFilter();
            }

            //Bug#24494 [Start].
            if (filterDefinition != null)
            {
                // The filter's equation is parsed with a fresh parser for the project and the
                // filter gets the report time zone; the parsing result is not stored here.
                EquationParser parser = GetNewParser();
                filterDefinition.UserTimeZone = timeZoneId;
                parser.ParseEquation(filterDefinition.Equation);
            }
            //Bug#24494 [End].

            if (filterDefinition == null)
            {
                filterDefinition = new FilterDefinition();
            }
        }

        /// <summary>
        /// Returns the input with every character that char.IsWhiteSpace accepts removed: "Last 7
        /// Days" becomes "Last7Days".
        /// </summary>
        private string ClearBlankCharacter(string _inputString)
        {
            string s = "";
            string startString = _inputString;
            for (int i = 0; i < startString.Length; i++)
            {
                char currentChar = startString[i];
                if (!char.IsWhiteSpace(currentChar))
                {
                    s = s + currentChar;
                }
            }
            return s;
        }

        internal string Translate(string _inputString)
        {
            // Translation follows reportLanguage, not languageCode, so report text uses the
            // language chosen at construction.
            return Manager.Translate(_inputString, reportLanguage);
        }

        /// <summary>
        /// Replaces each known ##token## placeholder with its translated text. String.Replace swaps
        /// every occurrence, and unknown tokens are left as they are. For example,
        /// "##filter_completed## ##CaseType##" becomes the translations of "Completed" and "Cases"
        /// separated by a space.
        /// </summary>
        internal string TranslateFilterDefinition(string _filterDefinitionText)
        {
            String filterDefinitionText = _filterDefinitionText;

            // The IndexOf test only avoids a translation call when the token is absent; the result
            // would be the same without it.
            if (filterDefinitionText.IndexOf("##CaseType##") != -1)
                filterDefinitionText = filterDefinitionText.Replace("##CaseType##", Translate("Cases"));

            if (filterDefinitionText.IndexOf("##filter_all##") != -1)
                filterDefinitionText = filterDefinitionText.Replace("##filter_all##", Translate("All"));
            if (filterDefinitionText.IndexOf("##filter_completed##") != -1)
                filterDefinitionText = filterDefinitionText.Replace("##filter_completed##", Translate("Completed"));
            if (filterDefinitionText.IndexOf("##filter_notCompleted##") != -1)
                filterDefinitionText = filterDefinitionText.Replace("##filter_notCompleted##", Translate("NotCompleted"));

            if (filterDefinitionText.IndexOf("##filter_used##") != -1)
                filterDefinitionText = filterDefinitionText.Replace("##filter_used##", Translate("Used"));
            if (filterDefinitionText.IndexOf("##filter_unused##") != -1)
                filterDefinitionText = filterDefinitionText.Replace("##filter_unused##", Translate("NotUsed"));

            if (filterDefinitionText.IndexOf("##Start_DateTime##") != -1)
                filterDefinitionText = filterDefinitionText.Replace("##Start_DateTime##", Translate("From"));
            if (filterDefinitionText.IndexOf("##End_DateTime##") != -1)
                filterDefinitionText = filterDefinitionText.Replace("##End_DateTime##", Translate("To"));

            if (filterDefinitionText.IndexOf("##InterviewerFilter_Count##") != -1)
                filterDefinitionText = filterDefinitionText.Replace("##InterviewerFilter_Count##", Translate("NumberOfInterviewers"));

            if (filterDefinitionText.IndexOf("##ResultCodeFilter_Count##") != -1)
                filterDefinitionText = filterDefinitionText.Replace("##ResultCodeFilter_Count##", Translate("NumberOfResultCodes"));

            if (filterDefinitionText.IndexOf("##EquationFilter##") != -1)
                filterDefinitionText = filterDefinitionText.Replace("##EquationFilter##", Translate("EquationFilter"));

            return filterDefinitionText;
        }

        /// <summary>
        /// Each call builds a new parser for the project's questionnaire with this object's
        /// handlers attached. Errors and warnings are ignored, exceptions are traced, and every
        /// alias and choice is accepted.
        /// </summary>
        protected EquationParser GetNewParser()
        {
            var qId = Manager.GetQuestionnaireId(projectId);
            var parser = new EquationParser(qId);
            parser.OnErrorGenerated += ParserErrorGenerated;
            parser.OnExceptionGenerated += ParserExceptionGenerated;
            parser.OnWarningGenerated += ParserWarningGenerated;
            parser.OnQuestionAliasRecognized += QuestionAliasRecognized;
            parser.OnQuestionChoiceRecognized += QuestionChoiceRecognized;
            return parser;
        }

        /// <summary>
        /// Each stage receives the filter returned by the previous one and creates it through
        /// AssertFilter only when it has something to add. The result stays null if no case status,
        /// equation, dates, languages, result codes or interviewers are configured.
        /// </summary>
        protected FilterDefinition BuildCaseFilter()
        {
            FilterDefinition filter = null;

            filter = BuildBaseFilter(filter);

            filter = BuildLanguageFilter(filter);

            filter = BuildCodeResultFilter(filter);

            filter = BuildInterviewerFilter(filter);

            return filter;
        }

        /// <summary>
        /// Fills the case status, the equation and the last-call date range from config.CaseFilter.
        /// </summary>
        private FilterDefinition BuildBaseFilter(FilterDefinition _filter)
        {
            // An Undefined status leaves RespondentCase untouched; any status value other than the
            // five listed below also sets nothing.
            if (config.CaseFilter.caseStatus != caseFilterStatus.Undefined)
            {
                _filter = AssertFilter(_filter);

                switch (config.CaseFilter.caseStatus)
                {
                    case caseFilterStatus.All:
                        _filter.RespondentCase = RespondentFilterParameters.CaseEnumeration.all;
                        break;

                    case caseFilterStatus.Completed:
                        _filter.RespondentCase = RespondentFilterParameters.CaseEnumeration.completed;
                        break;

                    case caseFilterStatus.NotCompleted:
                        _filter.RespondentCase = RespondentFilterParameters.CaseEnumeration.notCompleted;
                        break;

                    case caseFilterStatus.Used:
                        _filter.RespondentCase = RespondentFilterParameters.CaseEnumeration.used;
                        break;

                    case caseFilterStatus.NotUsed:
                        _filter.RespondentCase = RespondentFilterParameters.CaseEnumeration.unused;
                        break;
                }
            }

            // An equation made only of whitespace is treated as no equation.
            if (config.CaseFilter.equationFilter != null && config.CaseFilter.equationFilter.Trim().Length > 0)
            {
                _filter = AssertFilter(_filter);
                _filter.Equation = config.CaseFilter.equationFilter;
            }

            // Dates apply unless the type is All, or the type is Custom with no date entries.
            bool hasDates = true;

            if (config.CaseFilter.LastCallFilter.dateFilterType == dateFilterType.All)
            {
                hasDates = false;
            }
            if ((config.CaseFilter.LastCallFilter.dateFilterType == dateFilterType.Custom)
                && (config.CaseFilter.LastCallFilter.DateFilterCollection.Count == 0))
            {
                hasDates = false;
            }

            if (hasDates)
            {
                _filter = AssertFilter(_filter);

                // For a date type other than the four handled below, this empty range is still
                // assigned to the filter.
                DateTimeRange dtRange = new DateTimeRange();
                CultureInfo cInfo;
                if (config.CaseFilter.LastCallFilter.dateFilterType == dateFilterType.Custom)
                {
                    // Entry strings are parsed with the en-CA culture whatever the report language
                    // is.
                    cInfo = new CultureInfo("en-CA");
                    foreach (SplitDateFilter splitDate in config.CaseFilter.LastCallFilter.DateFilterCollection)
                    {
                        // Each entry sets either the start side or the end side; a later entry for
                        // the same side overwrites an earlier one.
                        if (splitDate.isStartDate)
                        {
                            if (splitDate.SplitDateTime.date.Length > 0)
                            {
                                dtRange.SetStartDate(DateTime.Parse(splitDate.SplitDateTime.date, cInfo));
                            }
                            if (splitDate.SplitDateTime.time.Length > 0)
                            {
                                dtRange.SetStartTime(DateTime.Parse(splitDate.SplitDateTime.time, cInfo));
                            }
                        }
                        else
                        {
                            if (splitDate.SplitDateTime.date.Length > 0)
                            {
                                dtRange.SetEndDate(DateTime.Parse(splitDate.SplitDateTime.date, cInfo));
                            }
                            if (splitDate.SplitDateTime.time.Length > 0)
                            {
                                dtRange.SetEndTime(DateTime.Parse(splitDate.SplitDateTime.time, cInfo));
                            }
                            else
                            {
                                // An end entry with a date but no time pushes the end to 23:59:59
                                // of the end date known at this point, so the whole final day is
                                // included.
                                dtRange.SetEndTime(new System.DateTime(dtRange.EndDate().Year, dtRange.EndDate().Month, dtRange.EndDate().Day, 23, 59, 59));
                            }
                        }
                    }
                }
                if (config.CaseFilter.LastCallFilter.dateFilterType == dateFilterType.CurrentDay)
                {
                    // DateTime.Now is the local clock of the machine running the code, not the
                    // report time zone.
                    DateTime cdate = System.DateTime.Now;
                    dtRange.SetStartDate(cdate);
                    // The default window is today from 00:00:00 to 23:59:59. Time entries in the
                    // collection may then replace either bound, while their date parts are
                    // ignored.
                    dtRange.SetStartTime(new DateTime(cdate.Year, cdate.Month, cdate.Day, 0, 0, 0));

                    dtRange.SetEndDate(cdate);
                    dtRange.SetEndTime(new DateTime(cdate.Year, cdate.Month, cdate.Day, 23, 59, 59));

                    cInfo = new CultureInfo("en-CA");
                    foreach (SplitDateFilter splitDate in config.CaseFilter.LastCallFilter.DateFilterCollection)
                    {
                        if (splitDate.isStartDate)
                        {
                            if (splitDate.SplitDateTime.time.Length > 0)
                            {
                                dtRange.SetStartTime(DateTime.Parse(splitDate.SplitDateTime.time, cInfo));
                            }
                        }
                        else
                        {
                            if (splitDate.SplitDateTime.time.Length > 0)
                            {
                                dtRange.SetEndTime(DateTime.Parse(splitDate.SplitDateTime.time, cInfo));
                            }
                        }
                    }
                }
                if (config.CaseFilter.LastCallFilter.dateFilterType == dateFilterType.CurrentWeek)
                {
                    DateTime cdate = System.DateTime.Now;
                    DateTime startDate = cdate;
                    // Weeks start on Monday. Adding 6 to DayOfWeek modulo 7 gives the days since
                    // Monday: Sunday (0) becomes 6, and Wednesday (3) becomes 2, so a Wednesday
                    // steps back two days.
                    if (startDate.DayOfWeek != DayOfWeek.Monday)
                    {
                        startDate = (cdate.AddDays(-1.0 * (double)(((int)cdate.DayOfWeek + 6) % 7)));
                    }
                    // The end is the following Sunday, six days after the start.
                    DateTime endDate = startDate.AddDays(6.0);

                    dtRange.SetStartDate(startDate);
                    dtRange.SetStartTime(new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0));
                    dtRange.SetEndDate(endDate);
                    dtRange.SetEndTime(new DateTime(endDate.Year, endDate.Month, endDate.Day, 23, 59, 59));

                    cInfo = new CultureInfo("en-CA");
                    foreach (SplitDateFilter splitDate in config.CaseFilter.LastCallFilter.DateFilterCollection)
                    {
                        if (splitDate.isStartDate)
                        {
                            if (splitDate.SplitDateTime.time.Length > 0)
                            {
                                dtRange.SetStartTime(DateTime.Parse(splitDate.SplitDateTime.time, cInfo));
                            }
                        }
                        else
                        {
                            if (splitDate.SplitDateTime.time.Length > 0)
                            {
                                dtRange.SetEndTime(DateTime.Parse(splitDate.SplitDateTime.time, cInfo));
                            }
                        }
                    }

                }
                if (config.CaseFilter.LastCallFilter.dateFilterType == dateFilterType.CurrentMonth)
                {
                    DateTime cdate = System.DateTime.Now;
                    // The start is the first of the month at midnight, and the end is one second
                    // before the next month begins; in a 30-day month that is the 30th at
                    // 23:59:59.
                    DateTime startDate = new DateTime(cdate.Year, cdate.Month, 1, 0, 0, 0, 0);
                    DateTime endDate = startDate.AddMonths(1).AddSeconds(-1);

                    dtRange.SetStartDate(startDate);
                    // Start and end times take the same values as the dates here, unless a time
                    // entry below replaces them.
                    dtRange.SetStartTime(startDate);
                    dtRange.SetEndDate(endDate);
                    dtRange.SetEndTime(endDate);

                    cInfo = new CultureInfo("en-CA");
                    foreach (SplitDateFilter splitDate in config.CaseFilter.LastCallFilter.DateFilterCollection)
                    {
                        if (splitDate.isStartDate)
                        {
                            if (splitDate.SplitDateTime.time.Length > 0)
                            {
                                dtRange.SetStartTime(DateTime.Parse(splitDate.SplitDateTime.time, cInfo));
                            }
                        }
                        else
                        {
                            if (splitDate.SplitDateTime.time.Length > 0)
                            {
                                dtRange.SetEndTime(DateTime.Parse(splitDate.SplitDateTime.time, cInfo));
                            }
                        }
                    }
                }

                _filter.LastCallDateTime = dtRange;
            }

            return _filter;
        }

        /// <summary>
        /// Each valid language code is turned into a language id for this project, with "01" passed
        /// as the last argument; invalid entries are skipped.
        /// </summary>
        private FilterDefinition BuildLanguageFilter(FilterDefinition _filter)
        {
            if (config.CaseFilter.Languages.Count > 0)
            {
                // The questionnaire is loaded here rather than taken from the field, so this does
                // not depend on the field, which stays null for cross-table reports.
                Questionnaire q = Manager.Questionnaires.GetObject(Manager.GetQuestionnaireId(projectId));

                _filter = AssertFilter(_filter);

                foreach (Language lang in config.CaseFilter.Languages)
                {
                    if (lang.valid)
                    {
                        string id = q.GetLanguageId(projectId, lang.code, "01");
                        _filter.Languages.Add(id);
                    }
                }
            }
            return _filter;
        }

        /// <summary>
        /// Copies the configured result codes in their order, skipping repeats: codes A, B, A give
        /// A, B.
        /// </summary>
        private FilterDefinition BuildCodeResultFilter(FilterDefinition _filter)
        {
            if (config.ResultCodeFilter.Count > 0)
            {
                _filter = AssertFilter(_filter);

                Hashtable existingCodes = new Hashtable();
                foreach (ResultCode code in config.ResultCodeFilter)
                {
                    if (!existingCodes.ContainsKey(code.code))
                    {
                        _filter.ResultCodes.Add(code.code);
                        existingCodes.Add(code.code, code.code);
                    }
                }
            }

            return _filter;
        }

        private FilterDefinition BuildInterviewerFilter(FilterDefinition _filter)
        {
            // Runs when either interviewer list has entries.
            if (config.InterviewersFilter.Count > 0 || config.InterviewersAlphanumericFilter.Count > 0)
            {
                _filter = AssertFilter(_filter);

                Hashtable existingIds = new Hashtable();
                foreach (Interviewer int1 in config.InterviewersFilter)
                {
                    // Invalid entries and ids that were already added are skipped.
                    if (!existingIds.ContainsKey(int1.id) && int1.valid)
                    {
                        // Ids -1, -2 and -3 map to the fixed values "PD*", "***" and an empty
                        // string; any other id is added as its decimal text.
                        if (int1.id == -1)
                        {
                            _filter.InterviewerIds.Add("PD*");
                        }
                        else if (int1.id == -2)
                        {
                            _filter.InterviewerIds.Add("***");
                        }
                        else if (int1.id == -3)
                        {
                            _filter.InterviewerIds.Add("");
                        }
                        else
                        {
                            _filter.InterviewerIds.Add(int1.id.ToString());
                        }
                        existingIds.Add(int1.id, int1.id);
                    }
                }
                // Clearing the set means alphanumeric ids are deduplicated only among themselves,
                // not against the numeric ids already added.
                existingIds.Clear();
                foreach (InterviewerAlphanumeric int1 in config.InterviewersAlphanumericFilter)
                {
                    if (!existingIds.ContainsKey(int1.id) && int1.valid)
                    {
                        _filter.InterviewerIds.Add(int1.id);
                        existingIds.Add(int1.id, int1.id);
                    }
                }
            }

            return _filter;
        }

        /// <summary>
        /// Returns the given filter, or a new empty FilterDefinition when it is null, so each
        /// builder creates the filter only on first use.
        /// </summary>
        private FilterDefinition AssertFilter(FilterDefinition _filter)
        {
            if (_filter == null)
            {
                _filter = new FilterDefinition();
            }
            return _filter;
        }

        #region Kept from the ReportProcessor

        /// <summary>
        /// Returns the saved filter XML of the first valid entry in config.ProjectFilters, ignoring
        /// any later valid entries; null means no entry is valid.
        /// </summary>
        protected string GetProjectFilter()
        {
            foreach (ProjectFilter pf in config.ProjectFilters)
            {
                if (pf.valid)
                {
                    return ProjectFilters.GetDataXML(pf.projectId, pf.filterId);
                }
            }
            return null;
        }

        public DataSet GetChoiceCodes(string _question)
        {
            if (_question == "TENDENCY")
                return GetTendencyCodes();
            if (_question == "$M")
                return GetCollectModeCodes();
            if (_question == "$R")
                return GetResultCodeCodes();
            if (_question == "$I")
                return GetInterviewersIDs();
            // Precondition: the questionnaire is loaded and knows this alias.
            return GetQuestion(_question).ChoiceCodes.DataSet;
        }

        public DataSet GetInterviewersIDs()
        {
            List<int> projects = new List<int>();
            projects.Add(config.Projects[0].id);

            // Lists each distinct interviewer value found on respondents, with its name from the
            // joined objects table. When no name matches, the label is "UnknownInterviewer_"
            // followed by the code.
            string query =
                "SELECT distinct         ResIntervCall as Code,         " +
                    "COALESCE([Name],     'UnknownInterviewer_' + ResIntervCall) as Label " +
                    "FROM respondent " +
                    "Left join TorriraSystem.dbo.tblObjects on  ResIntervCall = cast(k_Id as nvarchar(10)) ";

            var db = DbConnection.CreateProjectDbClient(projectId);
            DataSet ds = db.ExecuteQuery(query);
            // When the query gives nothing, an empty Table1 with Code and Label columns is
            // returned, so callers can still read Tables[0].
            if ((ds == null) || (ds.Tables.Count == 0))
            {
                ds = new DataSet();
                ds.Tables.Add("Table1");
                ds.Tables[0].Columns.Add("Code");
                ds.Tables[0].Columns.Add("Label");
                return ds;
            }
            return ds;
        }

        public DataSet GetResultCodeCodes()
        {
            List<int> projects = new List<int>();
            projects.Add(config.Projects[0].id);
            // Result codes are fetched for the first configured project only.
            DataSet ds = Manager.Questionnaires.GetResultCodesForProjects(projects, true);
            // The empty fallback has the same three columns that the rows below are filled into.
            if ((ds == null) || (ds.Tables.Count == 0))
            {
                ds = new DataSet();
                ds.Tables.Add("Table1");
                ds.Tables[0].Columns.Add("Code");
                ds.Tables[0].Columns.Add("Label");
                ds.Tables[0].Columns.Add("CodeText");
                return ds;
            }
            //Fetching result codes was modified, it  will not return an empty value for "No Result Code", 
            //so I am adding it manually here.
            if (ds.Tables[0].Select("Code = ''").Length == 0)
            {
                // Columns are filled by position, so the table must hold code, label and code text
                // in that order; inserting at index 0 lists the empty code first.
                DataRow row = ds.Tables[0].NewRow();
                row[0] = "";
                row[1] = Translate("NoResultCode");
                row[2] = Translate("NoResultCode");
                ds.Tables[0].Rows.InsertAt(row, 0);
            }
            return ds;
        }

        public DataSet GetCollectModeCodes()
        {
            //0	Away from Computer
            //1	Landline
            //2	Cellular
            //3	CATI Field
            //9999 Unknown

            DataSet dsRet = CreateCodedDs();
            // Five fixed codes are added in ascending order, each with an empty alias.
            DataTable tblRet = dsRet.Tables[0];

            DataRow aRow = tblRet.NewRow();
            aRow[0] = "0";
            aRow[1] = "";
            tblRet.Rows.Add(aRow);
            aRow = tblRet.NewRow();
            aRow[0] = "1";
            aRow[1] = "";
            tblRet.Rows.Add(aRow);
            aRow = tblRet.NewRow();
            aRow[0] = "2";
            aRow[1] = "";
            tblRet.Rows.Add(aRow);

            aRow = tblRet.NewRow();
            aRow[0] = "3";
            aRow[1] = "";
            tblRet.Rows.Add(aRow);

            aRow = tblRet.NewRow();
            aRow[0] = "9999";
            aRow[1] = "";
            tblRet.Rows.Add(aRow);

            return dsRet;
        }

        /// <summary>
        /// Builds a single table named Codes with string columns Code and Alias; the collect-mode
        /// and tendency lists use this layout.
        /// </summary>
        private DataSet CreateCodedDs()
        {
            DataSet ret = new DataSet();
            DataTable tbl = ret.Tables.Add("Codes");
            tbl.Columns.Add("Code", Type.GetType("System.String"));
            tbl.Columns.Add("Alias", Type.GetType("System.String"));
            return ret;
        }

        /// <summary>
        /// Produces one row per tendency period, coded "0", "1" and onward with empty aliases,
        /// covering the report's date range in steps of the configured duration.
        /// </summary>
        public DataSet GetTendencyCodes()
        {
            DataSet ret = CreateCodedDs();
            DataTable tbl = ret.Tables[0];

            int duration = (int)(config.CrossTable.Tendency.duration);
            int maxTendency = 0;

            // The range comes from the report's date filter. If either bound is unset (MinValue),
            // the span of actual last-call dates from GetLastCallDateRange is used instead.
            FilterDateTimeRange dateFilter = FilterDateTimeTools.GetRange(config);
            if ((dateFilter.StartDate == DateTime.MinValue)
                || (dateFilter.EndDate == DateTime.MinValue))
            {
                KeyValuePair<DateTime, DateTime> dtRange = GetLastCallDateRange();
                dateFilter = new FilterDateTimeRange();
                dateFilter.StartDate = dtRange.Key;
                dateFilter.EndDate = dtRange.Value;
            }

            if (config.CrossTable.Tendency.unit == tendencyUnit.Days)
            {
                // For days, the count is the whole days between the bounds, with any fraction of a
                // day dropped.
                TimeSpan TimeSpan = dateFilter.EndDate - dateFilter.StartDate;
                maxTendency = TimeSpan.Days;
            }

            if (config.CrossTable.Tendency.unit == tendencyUnit.Months)
            {
                // For months, the bounds are widened to whole months, from the first day of the
                // start month to the last day of the end month, before DateDifference counts years
                // and months; 1 year and 2 months gives 14.
                var startdt = new DateTime(dateFilter.StartDate.Year, dateFilter.StartDate.Month, 1);
                //Below 2 lines to handle Schedulified: 22291 - (# of Calls per month report) Error in calculation of # of months when end date year is greater then start date year.

                var enddt = new DateTime(dateFilter.EndDate.Year, dateFilter.EndDate.Month, DateTime.DaysInMonth(dateFilter.EndDate.Year, dateFilter.EndDate.Month));
                DateDifference diff = new DateDifference(enddt, startdt);
                
                maxTendency = diff.Years * 12 + diff.Months;
            }

            // Adding one counts the first period as well: a range within a single day gives 1.
            maxTendency++;

            int nextTendency = 0;
            // Worked example: a 10-day span gives maxTendency 11, and with duration 3, i takes 0,
            // 3, 6 and 9, giving four rows coded 0 to 3.
            for (int i = 0; i < maxTendency; i += duration)
            {
                DataRow aRow = tbl.NewRow();
                aRow[0] = nextTendency.ToString();
                aRow[1] = "";
                tbl.Rows.Add(aRow);
                nextTendency++;
            }

            return ret;
        }

        /// <summary>
        /// Gets the range of last call dates covered by the report filter.
        /// </summary>
        public KeyValuePair<DateTime, DateTime> GetLastCallDateRange()
        {
            // This value is returned when the query yields no rows: now to now.
            KeyValuePair<DateTime, DateTime> dtRange = new KeyValuePair<DateTime, DateTime>(DateTime.Now, DateTime.Now);
            FilterDefinition filterDefinition = null;
            string filterDefinitionXml = GetProjectFilter();
            ParsingResult parsingResult = null;

            // The first source is a saved project filter; if it holds both a start and an end date
            // they are returned at once without a query.
            if (filterDefinitionXml != null && filterDefinitionXml.Trim().Length > 0)
            {
                filterDefinition = new FilterDefinition();
                filterDefinition.SetFilterDefinitionFromXML(filterDefinitionXml);
                if (filterDefinition.LastCallDateTime.HasStartDateInfo() && filterDefinition.LastCallDateTime.HasEndDateInfo())
                {
                    DateTime dateStart = filterDefinition.LastCallDateTime.StartDate();
                    DateTime dateEnd = filterDefinition.LastCallDateTime.EndDate();
                    return new KeyValuePair<DateTime, DateTime>(filterDefinition.LastCallDateTime.StartDate(), filterDefinition.LastCallDateTime.EndDate());
                }
            }

            // The case filter is built only when no saved filter XML exists; a saved filter
            // without dates is still used for the query below.
            if (filterDefinition == null)
            {
                filterDefinition = BuildCaseFilter();
            }

            string query;

            if (filterDefinition != null)
            {
                // A case filter with both bounds is likewise returned at once.
                if (filterDefinition.LastCallDateTime.HasStartDateInfo()
                    && filterDefinition.LastCallDateTime.HasEndDateInfo())
                {
                    DateTime dateStart = filterDefinition.LastCallDateTime.StartDate();
                    DateTime dateEnd = filterDefinition.LastCallDateTime.EndDate();
                    return new KeyValuePair<DateTime, DateTime>(filterDefinition.LastCallDateTime.StartDate(), filterDefinition.LastCallDateTime.EndDate());
                }

                // With a breakdown variable set, the equation is cut at its last occurrence. At
                // position 0 the equation is emptied, and at position 5 or later everything from
                // five characters before it is dropped: for "Q1=1 AND Q2=3" with breakdown "Q2",
                // the position is 9 and the equation becomes "Q1=1". Other positions, including
                // not found, leave it unchanged.
                if (config.CrossTable.breakdownVariable.Trim().Length > 0)
                {
                    int pos = filterDefinition.Equation.LastIndexOf(config.CrossTable.breakdownVariable);
                    if (pos == 0)
                    {
                        filterDefinition.Equation = "";
                    }
                    else
                    {
                        if (pos >= 5)
                        {
                            filterDefinition.Equation = filterDefinition.Equation.Remove(pos - 5);
                        }
                    }
                }

                // When BuildCaseFilter returned null, this block is skipped, parsingResult stays
                // null, and the plain respondent query below is used.
                EquationParser parser = GetNewParser();
                filterDefinition.UserTimeZone = timeZoneId;
                parsingResult = parser.ParseEquation(filterDefinition.Equation);
            }

            if ((filterDefinition != null) && (parsingResult != null))
            {
                RespondentFilterGenerator filterGen = GetFilterGenerator();
                filterDefinition.UserTimeZone = timeZoneId;
                // Builds the respondent selection SQL from the parsed equation and the filter
                // settings.
                query = filterGen.buildRespondentsQuery(String.Empty, parsingResult, filterDefinition, false);
            }
            else
            {
                query = "SELECT ResRespondent, ResLastCallDate FROM Respondent where  ResLastCallDate > '1900/01/01'";
            }

            // Wraps the respondent query and takes its earliest and latest last-call dates, each
            // converted by dbo.VX_fn_FromUTC with the report time zone, counting only dates after
            // 1900/01/01.
            query = "SELECT Min(dbo.VX_fn_FromUTC(ResLastCallDate," + timeZoneId.ToString() + ")) as MinDate, Max(dbo.VX_fn_FromUTC(ResLastCallDate," + timeZoneId.ToString() + ")) as MaxDate " +
                "  FROM ( " + query + " ) resp where  ResLastCallDate > '1900/01/01' ";
            var db = DbConnection.CreateProjectDbClient(projectId);
                DataSet ds = db.ExecuteQuery(query);
            // MIN and MAX return one row even when nothing matches, with DBNull in both columns.
            if (ds.Tables[0].Rows.Count > 0)
            {
                DateTime minDate = System.DateTime.Now;
                // A null minimum falls back to the filter's start date when the filter has a start
                // and a non-empty end; otherwise it stays at now.
                if (ds.Tables[0].Rows[0]["MinDate"] != DBNull.Value)
                {
                    minDate = (System.DateTime)ds.Tables[0].Rows[0]["MinDate"];
                }
                else if (filterDefinition != null)
                {
                    if ((filterDefinition.LastCallDateTime.StartDate() != DateTime.MinValue)
                        && (filterDefinition.LastCallDateTime.EndDate() != Torrira.Common.DateAndTime.Tools.EmptyDateTime()))
                    {
                        minDate = filterDefinition.LastCallDateTime.StartDate();
                    }
                }
                DateTime maxDate = System.DateTime.Now;
                // A null maximum falls back to the filter's end date when that is set and
                // non-empty; otherwise it stays at now.
                if (ds.Tables[0].Rows[0]["MaxDate"] != DBNull.Value)
                {
                    maxDate = (System.DateTime)ds.Tables[0].Rows[0]["MaxDate"];
                }
                else if (filterDefinition != null)
                {
                    if ((filterDefinition.LastCallDateTime.EndDate() != DateTime.MinValue)
                        && (filterDefinition.LastCallDateTime.EndDate() != Torrira.Common.DateAndTime.Tools.EmptyDateTime()))
                    {
                        maxDate = filterDefinition.LastCallDateTime.EndDate();
                    }
                }

                dtRange = new KeyValuePair<DateTime, DateTime>(minDate, maxDate);
            }

            return dtRange; ;
        }

        /// <summary>
        /// Returns a new generator on each call that resolves question choices through
        /// GetChoiceCodes; its range resolution adds nothing.
        /// </summary>
        protected RespondentFilterGenerator GetFilterGenerator()
        {
            RespondentFilterGenerator filterGen = new RespondentFilterGenerator();
            filterGen.OnResolveQuestionChoices += ResolveQuestionChoices;
            filterGen.OnResolveRangeValues += ResolveRangeValues;
            return filterGen;
        }

        /// <summary>
        /// Appends the Code of every row in the first table from GetChoiceCodes; the cast needs
        /// that column to hold strings.
        /// </summary>
        public void ResolveQuestionChoices(string _questionAlias, ArrayList _resultList)
        {
            foreach (DataRow row in GetChoiceCodes(_questionAlias).Tables[0].Rows)
            {
                string val = (string)row["Code"];
                _resultList.Add(val);
            }
        }

        /// <summary>
        /// Leaves the result list unchanged, so ranges resolve to no values.
        /// </summary>
        public void ResolveRangeValues(string _questionAlias, string _range, ISortedListEx _resultList)
        {
        }

        /// <summary>
        /// Parser errors are ignored.
        /// </summary>
        private void ParserErrorGenerated(VxParser parser, string s)
        {
        }

        /// <summary>
        /// Passes the underlying recognition exception to ExceptionTracer; nothing is rethrown
        /// here.
        /// </summary>
        private void ParserExceptionGenerated(VxParser parser, RecognitionExceptionWrapper ex)
        {
            string message = ex.Message;

            ExceptionTracer.GetStackTrace(ex.RecognitionEx);
        }

        /// <summary>
        /// Parser warnings are ignored.
        /// </summary>
        private void ParserWarningGenerated(VxParser parser, string s)
        {
        }

        /// <summary>
        /// Marks every alias as recognized, so any alias token in an equation is accepted.
        /// </summary>
        private void QuestionAliasRecognized(VxParser parser, VxToken token,
                VxExternalRecognition AliasIsValid)
        {
            AliasIsValid.Recognized = true;
        }

        /// <summary>
        /// Marks every choice as recognized, so any choice token in an equation is accepted.
        /// </summary>
        private void QuestionChoiceRecognized(VxParser parser, VxToken question,
                VxToken choice, VxExternalRecognition ChoiceIsValid)
        {
            ChoiceIsValid.Recognized = true;
        }

        #endregion

    }
}
