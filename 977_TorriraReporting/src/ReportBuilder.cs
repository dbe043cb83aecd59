/*
 * Turns a report request into a formatted grid of statistics and renders it in a chosen format.
 * Construction loads the statistic catalogue and translations, runs the SQL generated from the
 * request, indexes the result rows with sorted DataViews and records the custom statistic
 * definitions. It then builds the header tree and a DataDictionary of the groups that actually
 * have data; the request's date groups are taken out meanwhile and put back at the end.
 * BuildReport builds row and column headers with statistic leaves, lays them out in a matrix,
 * fills each cell from formulas using result-table numbers, optionally drops empty rows and copies
 * everything into a ReportGrid. SetMatrixStats must run before SetMatrixCustomStats, which reads
 * the offsets and component values it stores.
 */
namespace Torrira.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Xml.Serialization;
    using Torrira.Reporting.ReportRequest.xml;
    using Torrira.Reporting.ReportRenderer;
    using Torrira.Globalization;
    using Torrira.Common.DataAccessLayer;
    using Torrira.Data.Reporting;
    using ObjectGroup = Torrira.Reporting.ReportRequest.xml.ObjectGroup;
    using ObjectTypeCollection = Torrira.Reporting.ReportRequest.xml.ObjectTypeCollection;
    using ObjectType = Torrira.Reporting.ReportRequest.xml.ObjectType;

    /// <summary>
    /// ReportBuilder object
    /// </summary>
    [Serializable]
    public class ReportBuilder : BaseReportBuilder
    {
        #region Enums

        /// <summary>
        /// Render type accepted by ReportBuilder
        /// </summary>
        public enum RenderType
        {
            /// <summary>
            /// In HTML format
            /// </summary>
            Html,

            /// <summary>
            /// In Excel format
            /// </summary>
            Xlsx,

            /// <summary>
            /// In PDF format
            /// </summary>
            Pdf,

            /// <summary>
            /// As a printable version
            /// </summary>
            PrintableVersion
        }

        #endregion

        #region variables

        #region decompte stats
        /// <summary>
        /// Specialized table of Custom Statistic
        /// </summary>
        private DataTable customStatTable = new DataTable();
        /// <summary>
        /// Custom statistic object container
        /// </summary>
        private CustomStatManager customStatManager = new CustomStatManager();
        /// <summary>
        /// Number of statistics and question statistics placed before the custom statistics, by result code
        /// </summary>
        private Dictionary<int, int> customStatRCOffset = new Dictionary<int, int>();
        #endregion

        #region datatable and views
        /// <summary>
        /// Generated report structure
        /// </summary>
        private ReportGrid generatedReport;

        /// <summary>
        /// Current active user name
        /// </summary>
        private string currentUser;

        /// <summary>
        /// Current active user Id
        /// </summary>
        private ulong currentUserID;

        /// <summary>
        /// Current active user time zone
        /// </summary>
        private int currentTimeZoneId;

        /// <summary>
        /// ReportRequest object/Xml
        /// </summary>
        private ReportRequest.xml.ReportRequest reportRequest;

        /// <summary>
        /// True if CustomStatistics are used
        /// </summary>
        private bool hasCustomStatistics = false;

        /// <summary>
        /// Statistic table returned from server
        /// </summary>
        private DataTable statisticTable;

        /// <summary>
        /// Statistic DataView based on their Id
        /// </summary>
        private DataView statisticTableIdView;

        /// <summary>
        /// Statistic DataView based on their name
        /// </summary>
        private DataView statisticTableNameView;

        /// <summary>
        /// Result table returned from server
        /// </summary>
        private DataTable resultTable;

        /// <summary>
        /// Detail result table DataView
        /// </summary>
        private DataView resultTableDetailView;

        /// <summary>
        /// Total result table DataView
        /// </summary>
        private DataView resultTableTotalView;

        /// <summary>
        /// Statistics translation table returned from server
        /// </summary>
        private DataTable statisticTranslationTable;

        /// <summary>
        /// DataView from statisticTranslationTable
        /// </summary>
        private DataView statisticTranslationTableView;

        /// <summary>
        /// Object that contain many informations about the filters that are used in the report
        /// </summary>
        private ReportFiltersDescription filtersDescription;
        #endregion

        #region misc
        /// <summary>
        /// List containing all StatisticId being time based stats
        /// </summary>
        private List<string> timeStatList;

        /// <summary>
        /// Tree container for date and xml element
        /// </summary>
        private ReportTree tree;

        /// <summary>
        /// Tree container for result codes and custom/statistic/questionstats set at the ResultCode level
        /// </summary>
        private ReportTree resultCodeTree;
        
        /// <summary>
        /// Elements collection mapping to xml report group as the key
        /// </summary>
        private Dictionary<ReportGroups, List<ReportStructure.ReportElement>> dataDictionary;
        
        /// <summary>
        /// Date groups from the report request
        /// </summary>
        private List<ObjectGroup> dateStorageList;

        /// <summary>
        /// Language used to build this report
        /// </summary>
        private string language = "EN";

        #endregion

        #endregion

        #region properties

        #region public
        /// <summary>
        /// Collection of report elements grouped by the parent report group
        /// </summary>
        public Dictionary<ReportGroups, List<ReportStructure.ReportElement>> DataDictionary
        { 
            // Created on first access. BuildResultCodeTree, AddDateToCollection and
            // VerifySubElements fill it with Dictionary.Add, which throws ArgumentException when
            // the key is already present, so each ReportGroups object may be registered only once
            // across those three steps.
            get{
                if (this.dataDictionary == null)
                    this.dataDictionary = new Dictionary<ReportGroups, List<ReportStructure.ReportElement>>();
                return this.dataDictionary;
            }
        }
        #endregion

        #region private / protected
        /// <summary>
        /// Gets or sets generated report structure
        /// </summary>
        protected ReportGrid GeneratedReport
        {
            get { return this.generatedReport; }
            set { this.generatedReport = value; }
        }

        /// <summary>
        /// Language used by this report
        /// </summary>
        private string Language
        {
            get 
            { 
                return this.language;
            }
            set
            {
                this.language = value;
            }
        }

        /// <summary>
        /// Gets or sets the report request
        /// </summary>
        protected ReportRequest.xml.ReportRequest ReportRequest
        {
            get { return this.reportRequest; }
            set { this.reportRequest = value; }
        }

        /// <summary>
        /// Gets or sets database statistic table
        /// </summary>
        protected DataTable StatisticTable
        {
            get { return this.statisticTable; }
            set { this.statisticTable = value; }
        }

        /// <summary>
        /// Gets or sets statistic table id dataView
        /// </summary>
        protected DataView StatisticTableIdView
        {
            get { return this.statisticTableIdView; }
            set { this.statisticTableIdView = value; }
        }

        /// <summary>
        /// Gets or sets statistic table name dataview
        /// </summary>
        protected DataView StatisticTableNameView
        {
            get { return this.statisticTableNameView; }
            set { this.statisticTableNameView = value; }
        }

        /// <summary>
        /// Gets or sets result table
        /// </summary>
        protected DataTable ResultTable
        {
            get { return this.resultTable; }
            set { this.resultTable = value; }
        }

        /// <summary>
        /// Gets or sets Detail result table dataview
        /// </summary>
        protected DataView ResultTableDetailView
        {
            get { return this.resultTableDetailView; }
            set { this.resultTableDetailView = value; }
        }

        /// <summary>
        /// Gets or sets total result table
        /// </summary>
        protected DataView ResultTableTotalView
        {
            get { return this.resultTableTotalView; }
            set { this.resultTableTotalView = value; }
        }

        /// <summary>
        /// Gets or sets statistic translation table
        /// </summary>
        private DataTable StatisticTranslationTable
        {
            get { return this.statisticTranslationTable; }
            set { this.statisticTranslationTable = value; }
        }

        /// <summary>
        /// Gets or sets statistic dataview
        /// </summary>
        private DataView StatisticTranslationTableView
        {
            get { return this.statisticTranslationTableView; }
            set { this.statisticTranslationTableView = value; }
        }

        /// <summary>
        /// Gets or sets an object that contain many informations about the filters that are used in the report
        /// </summary>
        protected ReportFiltersDescription FiltersDescription
        {
            get { return this.filtersDescription; }
            set { this.filtersDescription = value; }
        }

        /// <summary>
        /// Gets or sets timeStatList
        /// </summary>
        protected List<string> TimeStatList
        {
            // Built on first read by BuildTimeStatList, which looks names up through
            // StatisticTableNameView; that view exists only once Initialize has created it.
            get {
                if (this.timeStatList == null)
                {
                    BuildTimeStatList();
                }
                return this.timeStatList;
            }
            set { this.timeStatList = value; }
        }

        /// <summary>
        /// Gets or sets list of ObjectGroup that represent date
        /// </summary>
        private List<ObjectGroup> DateStorageList
        {
            get
            {
                if (this.dateStorageList == null)
                {
                    this.dateStorageList = new List<ObjectGroup>();
                }
                return this.dateStorageList;
            }
        }

        /// <summary>
        /// Gets or set the tree containing the date and the informations linked to it
        /// </summary>
        private ReportTree Tree
        {
            get 
            {
                if (this.tree == null)
                    this.tree = new ReportTree();
                
                return this.tree;
            }
            set { this.tree = value; }
        }

        /// <summary>
        /// Gets or set the tree containing the ResultCode and the custom/question/statistic linked
        /// </summary>
        private ReportTree ResultCodeTree
        {
            get
            {
                if (this.resultCodeTree == null)
                    this.resultCodeTree = new ReportTree();

                return this.resultCodeTree;
            }
            set { this.resultCodeTree = value; }
        }
        #endregion

        #endregion

        #region constructor
        /// <summary>
        /// Instanciate a reportBuilder object
        /// </summary>
        /// <param name="_reportRequestString"></param>
        /// <param name="_currentUser"></param>
        /// <param name="_currentUserId"></param>
        /// <param name="_currentTimeZoneId"></param>
        public ReportBuilder(string _reportRequestString, string _currentUser, ulong _currentUserId, int _currentTimeZoneId)
        {
            // Null and empty strings are both rejected with an ArgumentNullException that carries
            // no parameter name. The text is deserialized with XmlSerializer, and malformed XML
            // makes Deserialize throw InvalidOperationException before any database work starts.
            if (_reportRequestString != null && _reportRequestString != string.Empty)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Torrira.Reporting.ReportRequest.xml.ReportRequest));
                this.reportRequest = serializer.Deserialize(new StringReader(_reportRequestString)) as Torrira.Reporting.ReportRequest.xml.ReportRequest;
                // this.Language still holds its field default "EN" here, so this overload always
                // builds the report in that language.
                Initialize(_currentUser, _currentUserId, _currentTimeZoneId, this.Language); 
            }
            else
            {
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Instanciate a reportBuilder object
        /// </summary>
        /// <param name="_reportRequestString"></param>
        /// <param name="_currentUser"></param>
        /// <param name="_currentUserId"></param>
        /// <param name="_currentTimeZoneId"></param>
        public ReportBuilder(string _reportRequestString, string _currentUser, ulong _currentUserId, int _currentTimeZoneId, string _languageId)
        {
            if (_reportRequestString != null && _reportRequestString != string.Empty)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Torrira.Reporting.ReportRequest.xml.ReportRequest));
                this.reportRequest = serializer.Deserialize(new StringReader(_reportRequestString)) as Torrira.Reporting.ReportRequest.xml.ReportRequest;
                // Identical to the four-argument overload, except that the caller chooses the
                // language used by Translate and by the statistic name lookups.
                Initialize(_currentUser, _currentUserId, _currentTimeZoneId,_languageId);
            }
            else
            {
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Instanciate a ReportBuilder object
        /// </summary>
        /// <param name="_reportRequest"></param>
        /// <param name="_currentUser"></param>
        /// <param name="_currentUserId"></param>
        /// <param name="_currentTimeZoneId"></param>
        public ReportBuilder(ReportRequest.xml.ReportRequest _reportRequest, string _currentUser, ulong _currentUserId, int _currentTimeZoneId)
        {
            if (_reportRequest != null)
            {
                // The request is kept by reference. Initialize temporarily empties its DateGroups
                // and restores them, and every later step reads this same object.
                this.reportRequest = _reportRequest;
                Initialize(_currentUser, _currentUserId, _currentTimeZoneId, this.Language);
            }
            else
            {
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Instanciate a ReportBuilder object
        /// </summary>
        /// <param name="_reportRequest"></param>
        /// <param name="_currentUser"></param>
        /// <param name="_currentUserId"></param>
        /// <param name="_currentTimeZoneId"></param>
        public ReportBuilder(ReportRequest.xml.ReportRequest _reportRequest, string _currentUser, ulong _currentUserId, int _currentTimeZoneId, string _languageId)
        {
            if (_reportRequest != null)
            {
                this.reportRequest = _reportRequest;
                Initialize(_currentUser, _currentUserId, _currentTimeZoneId, _languageId);
            }
            else
            {
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Initialize the instance
        /// </summary>
        /// <param name="_currentUser"></param>
        /// <param name="_currentUserID"></param>
        /// <param name="_currentTimeZoneId"></param>
        private void Initialize(string _currentUser, ulong _currentUserID, int _currentTimeZoneId, string _languageId)
        {
            // The steps run in a fixed order. The result table and its views must exist before the
            // date, tree and dictionary steps below, because those steps query ResultTable. The
            // custom statistic rows must be registered before BuildReport asks customStatManager
            // for component details.
            this.currentUser = _currentUser;
            this.currentUserID = _currentUserID;
            this.currentTimeZoneId = _currentTimeZoneId;
            this.Language = _languageId;
            // One reporting client serves every query below and is closed as the last step of
            // Initialize.
            VxDbClient client = DbConnection.CreateReportingDbClient();

            // The whole statistic catalogue is loaded. Formulas, report names and ids are later
            // looked up in it through the two sorted views.
            this.StatisticTable = client.ExecuteQuery("select * from statistic").Tables[0];

            SQLGenerator SQLGenerator = new SQLGenerator(this.reportRequest, this.currentUser, this.currentUserID, this.currentTimeZoneId);
            // GenerateSQLRequest also fills filtersDescription through the ref argument while
            // producing the query text.
            string generatedSQL = SQLGenerator.GenerateSQLRequest(ref this.filtersDescription);

            // The sort column is the FindRows key: GetStatisticFormula and GetStatisticReportName
            // search by StatisticId, and GetStatisticId searches by StatisticName. A missing key
            // gives an empty array, and the [0] access in those helpers then throws
            // IndexOutOfRangeException.
            this.statisticTableIdView = new DataView(this.StatisticTable, "", "StatisticId", DataViewRowState.CurrentRows);
            this.statisticTableNameView = new DataView(this.StatisticTable, "", "StatisticName", DataViewRowState.CurrentRows);

            this.ResultTable = client.ExecuteQuery(generatedSQL).Tables[0];

            // These sort keys must match the key arrays that GetStatisticValue passes to FindRows.
            // The detail view is searched with result code rank, rank and object rank; the total
            // view is searched with rank and object rank only. The Row or Column prefix names the
            // axis that does not hold result codes.
            if (this.ResultCodeInColumn())
            {
                // With result codes in columns the tree axis is the rows, so both views are keyed
                // on RowRank and RowObjectRank.
                this.ResultTableDetailView = new DataView(this.ResultTable, "", "ResultCodeRank,RowRank,RowObjectRank", DataViewRowState.CurrentRows);
                this.ResultTableTotalView = new DataView(this.ResultTable, "", "RowRank,RowObjectRank", DataViewRowState.CurrentRows);
            }
            else
            {
                // With result codes in rows, the same lookups use the Column rank and object rank
                // columns instead.
                this.ResultTableDetailView = new DataView(this.ResultTable, "", "ResultCodeRank,ColumnRank,ColumnObjectRank", DataViewRowState.CurrentRows);
                this.ResultTableTotalView = new DataView(this.ResultTable, "", "ColumnRank,ColumnObjectRank", DataViewRowState.CurrentRows);
            }

            SQLGenerator.CleanSQLTempTables();
            this.StatisticTranslationTable = client.ExecuteQuery("select * from textTranslation").Tables[0];
            // Sorted on four columns so that GetStatisticName can call FindRows with the statistic
            // id, the language, "Statistic" and "StatisticName", in that order. The brackets quote
            // the ObjectProperty column name inside the sort string.
            this.StatisticTranslationTableView = new DataView(StatisticTranslationTable, "", "ObjectId,LanguageId,TableName,[ObjectProperty]", DataViewRowState.CurrentRows);

            #region custom statistic

            // In-memory table of the valid custom statistics, one row per definition and result
            // code group. SetCustomStatisticInfo fills it; SetMatrixCustomStats,
            // InsertStatsInMatrix and GetGridElement read it with Select on Id.
            this.customStatTable.Columns.Add("Id", System.Type.GetType("System.Int32"));
            this.customStatTable.Columns.Add("Name", System.Type.GetType("System.String"));

            this.customStatTable.Columns.Add("RCId", System.Type.GetType("System.Int32"));

            this.customStatTable.Columns.Add("DisplayPercent", System.Type.GetType("System.Boolean"));
            this.customStatTable.Columns.Add("NumberOfDecimal", System.Type.GetType("System.Int32"));
            this.customStatTable.Columns.Add("Option", System.Type.GetType("System.String"));

            // The numerator and denominator are each described by a status, a result code rank (0
            // for total statuses) and a statistic id. These three values form the component keys
            // registered with customStatManager.
            this.customStatTable.Columns.Add("NumeStatus", System.Type.GetType("System.String"));
            this.customStatTable.Columns.Add("NumeRC", System.Type.GetType("System.Int32"));
            this.customStatTable.Columns.Add("NumeStatId", System.Type.GetType("System.Int32"));

            this.customStatTable.Columns.Add("DenoStatus", System.Type.GetType("System.String"));
            this.customStatTable.Columns.Add("DenoRC", System.Type.GetType("System.Int32"));
            this.customStatTable.Columns.Add("DenoStatId", System.Type.GetType("System.Int32"));

            // Deleted result code groups are skipped. hasCustomStatistics becomes true as soon as
            // any group has a custom statistic whose numerator and denominator are both valid, and
            // it later decides whether BuildMatrix runs SetMatrixCustomStats.
            for (int i = 0; i < this.ReportRequest.Report.ResultCodeGroups.Count; i++)
            {
                if (!this.ReportRequest.Report.ResultCodeGroups[i].deleted)
                {
                    foreach (string customStatId in GetAllUsedCustomStatistic(this.ReportRequest.Report.ResultCodeGroups[i]))
                    {
                        hasCustomStatistics = true;

                        int custStatId = 0;
                        // A non-numeric id leaves custStatId at 0, so SetCustomStatisticInfo then
                        // looks for a custom statistic whose id is 0.
                        Int32.TryParse(customStatId, out custStatId);
                        SetCustomStatisticInfo(custStatId, this.ReportRequest.Report.ResultCodeGroups[i]);
                    }
                }
            }

            #endregion

            #region Logging

            // Each step below is timed with DateTime.Now and traced. The order of the calls is
            // what matters; the logging only brackets them.
            DateTime tempDate;
            TimeSpan tempTime;

            tempDate = DateTime.Now;
            ReportLog.Logger.Trace("ReportBuilder: ClearDateFromXml started at: " + tempDate.ToString());
            // Date groups are moved out of the request before the tree is built. The date branch
            // therefore starts with an empty GroupCollection, and AddDateToCollection takes its
            // dates from the result rows instead of from the request.
            this.ClearDateFromXml();
            tempTime = DateTime.Now - tempDate;
            ReportLog.Logger.Trace("ReportBuilder: ClearDateFromXml duration : " + tempTime.ToString());

            tempDate = DateTime.Now;
            ReportLog.Logger.Trace("ReportBuilder: BuildReportTree started at: " + tempDate.ToString());
            // Must come before AddDateToCollection and VerifyData, which both walk Tree.
            this.BuildReportTree();
            tempTime = DateTime.Now - tempDate;
            ReportLog.Logger.Trace("ReportBuilder: BuildReportTree duration : " + tempTime.ToString());

            tempDate = DateTime.Now;
            ReportLog.Logger.Trace("ReportBuilder: BuildResultCodeTree started at: " + tempDate.ToString());
            // Registers the result code elements under ResultCodeGroups. If that group were also a
            // branch of Tree, VerifySubElements would add the same key again and Dictionary.Add
            // would throw.
            this.BuildResultCodeTree();
            tempTime = DateTime.Now - tempDate;
            ReportLog.Logger.Trace("ReportBuilder: BuildResultCodeTree duration : " + tempTime.ToString());

            tempDate = DateTime.Now;
            ReportLog.Logger.Trace("ReportBuilder: AddDateToCollection started at: " + tempDate.ToString());
            // Needs Tree to exist so that it can find the date branch, and it runs before
            // VerifyData.
            this.AddDateToCollection();
            tempTime = DateTime.Now - tempDate;
            ReportLog.Logger.Trace("ReportBuilder: AddDateToCollection duration : " + tempTime.ToString());

            tempDate = DateTime.Now;
            ReportLog.Logger.Trace("ReportBuilder: VerifyData started at: " + tempDate.ToString());
            // VerifyData skips the date groups by reference, so the entry AddDateToCollection made
            // for them is not added a second time.
            this.VerifyData();
            tempTime = DateTime.Now - tempDate;
            ReportLog.Logger.Trace("ReportBuilder: VerifyData duration : " + tempTime.ToString());

            #endregion

            // The saved groups go back into the same DateGroups object, so tree branches and
            // DataDictionary keys that point at it remain valid for BuildReport.
            ReplaceDateIntoXml();
            client.CloseConnection();
        }

        /// <summary>
        /// Remove all date from xml (DateGroups)
        /// </summary>
        private void ClearDateFromXml()
        {
            // Copies every date group into DateStorageList in order and then empties the request's
            // collection, so ReplaceDateIntoXml can append them back in the same order.
            foreach (ObjectGroup dateGroup in this.ReportRequest.Report.DateGroups.GroupCollection)
            {
                this.DateStorageList.Add(dateGroup);
            }
            this.ReportRequest.Report.DateGroups.Clear();
        }

        /// <summary>
        /// Replace date into xml
        /// </summary>
        private void ReplaceDateIntoXml()
        {
            // Appends the stored groups in their saved order. DateStorageList is not cleared, so a
            // second call would add each group again.
            foreach (ObjectGroup dateGroup in this.DateStorageList)
            {
                this.ReportRequest.Report.DateGroups.GroupCollection.Add(dateGroup);
            }
        }

        /// <summary>
        /// Build Result code tree
        /// </summary>
        private void BuildResultCodeTree()
        {
            // Builds one element per non-deleted result code group, in request order, named by the
            // group and ranked by its number with object rank 1.
            List<ReportStructure.ReportElement> branch = new List<ReportStructure.ReportElement>();
            for (int i = 0; i < this.ReportRequest.Report.ResultCodeGroups.Count; i++)
            {
                if (!this.ReportRequest.Report.ResultCodeGroups[i].deleted)
                {
                    // A group is kept when ResultTable has a row with its ResultCodeRank. It is
                    // also kept when it carries only custom statistics (no statistics and no
                    // question statistics), because those values come from other groups'
                    // components rather than from its own rows.
                    if (this.ResultTable.Select("ResultCodeRank = " + this.ReportRequest.Report.ResultCodeGroups[i].number.ToString()).Length > 0 ||
                            (this.ReportRequest.Report.ResultCodeGroups[i].customStatistics.Count > 0 && this.ReportRequest.Report.ResultCodeGroups[i].Statistics.Count == 0 && this.ReportRequest.Report.ResultCodeGroups[i].questionStatisticsUse.Count == 0))
                    {
                        branch.Add(ConstructReportElement(this.ReportRequest.Report.ResultCodeGroups[i].name, this.ReportRequest.Report.ResultCodeGroups[i].number));
                    }
                }
            }
            this.DataDictionary.Add(this.ReportRequest.Report.ResultCodeGroups, branch);
        }

        /// <summary>
        /// Build the report tree
        /// </summary>
        private void BuildReportTree()
        {
            List<ReportGroups> xmlElements = null;
            // The tree always describes the axis that does not hold result codes: the rows when
            // result codes are in columns, and the columns otherwise.
            if (ResultCodeInColumn())
            {
                Tree.Side = ReportTree.ReportSide.Row;
                xmlElements = GetElementNeededList(this.ReportRequest.Report.ReportLayout.RowTypes.ObjectTypeCollection);
            }
            else
            {
                Tree.Side = ReportTree.ReportSide.Column;
                xmlElements = GetElementNeededList(this.ReportRequest.Report.ReportLayout.ColumnTypes.ObjectTypeCollection);
            }
            
            // Grouping by interviewer replaces the layout order with a fixed two-level tree.
            // Interviewer groups sit at level 0, and the date groups are their only child; both
            // use object level 1.
            if (this.ReportRequest.Report.hasGroupByInterviewer)
            {
                ReportTree.ReportTreeElement Interviewer = new ReportTree.ReportTreeElement();
                ReportTree.ReportTreeElement Time = new ReportTree.ReportTreeElement();

                Interviewer.ElementLevel = 0;
                Interviewer.ObjectLevel = 1;
                Interviewer.Side = Tree.Side;
                Interviewer.ReportGroupsObject = this.ReportRequest.Report.InterviewerGroups;

                Time.ElementLevel = 1;
                Time.ObjectLevel = 1;
                Time.Side = Tree.Side;
                Time.ReportGroupsObject = this.ReportRequest.Report.DateGroups;

                Interviewer.TreeElements.Add(Time);
                Tree.TreeElements.Add(Interviewer);
            }
            else
            {
                // Otherwise each needed group becomes its own root branch at level 0, so the tree
                // is flat. The object level comes from the first group's object type. An empty
                // collection, as the date groups are at this point, gets the result code type id
                // instead.
                for (int i = 0; i < xmlElements.Count; i++)
                {
                    ReportTree.ReportTreeElement rootBranch = new ReportTree.ReportTreeElement();
                    rootBranch.ElementLevel = 0;
                    if (xmlElements[i].GroupCollection.Count == 0)
                        rootBranch.ObjectLevel = (int)Torrira.Data.Reporting.ObjectType.Types.ResultCode;
                    else
                        rootBranch.ObjectLevel = xmlElements[i].GroupCollection[0].ObjectType.id;
                    rootBranch.Side = Tree.Side;
                    rootBranch.ReportGroupsObject = xmlElements[i];
                    Tree.TreeElements.Add(rootBranch);
                }
            }
        }

        /// <summary>
        /// Verify data integrity
        /// </summary>
        private void VerifyData()
        {
            // Checks each root branch recursively. The outcome is one DataDictionary entry per
            // non-date group in the tree.
            foreach (ReportTree.ReportTreeElement subElement in Tree.TreeElements)
            {
                VerifySubElements(subElement);
            }
        }

        /// <summary>
        /// Collect the elements of a tree branch that have data in the result table
        /// </summary>
        /// <param name="_subElement"></param>
        private void VerifySubElements(ReportTree.ReportTreeElement _subElement)
        {
            // Children are handled first (post-order), so deeper groups are registered in
            // DataDictionary before their parent.
            foreach (ReportTree.ReportTreeElement childElement in _subElement.TreeElements)
            {
                VerifySubElements(childElement);
            }

            // Date groups are skipped by reference. Their entry comes from AddDateToCollection,
            // and their GroupCollection is empty here anyway.
            if (!object.ReferenceEquals(_subElement.ReportGroupsObject, this.ReportRequest.Report.DateGroups))
            {
                List<ReportStructure.ReportElement> elementList = new List<ReportStructure.ReportElement>();
                string rankExpression = _subElement.GetElementExpression("Rank");
                for (int i = 0; i < _subElement.ReportGroupsObject.Count; i++)
                {
                    // Example: with rank expression RowRank, side Row, group number 3 and object
                    // level 2, the filter reads "RowRank = 3 AND RowObjectRank = 2". A group is
                    // kept only if at least one such row exists and the group is not deleted.
                    string filter = rankExpression + " = " + _subElement.ReportGroupsObject[i].number.ToString()
                        + " AND " + _subElement.Side.ToString() + "ObjectRank = " + _subElement.ObjectLevel.ToString();
                    if (this.ResultTable.Select(filter).Length > 0 && !_subElement.ReportGroupsObject[i].deleted)
                    {
                        bool isNewElement = true;
                        // Linear duplicate check on rank number and object rank. Every element
                        // here shares the branch's object level, so in practice it drops repeated
                        // group numbers and keeps the first name found.
                        for (int j = 0; j < elementList.Count && isNewElement; j++)
                        {
                            if (elementList[j].RankNumber == _subElement.ReportGroupsObject[i].number && elementList[j].ObjectRank == _subElement.ObjectLevel)
                            {
                                isNewElement = false;
                            }
                        }
                        if (isNewElement)
                        {
                            // The label is the group name, or the value of its first report object
                            // when the name is empty.
                            elementList.Add(ConstructReportElement(GetObjectGroupName(_subElement.ReportGroupsObject[i]), _subElement.ReportGroupsObject[i].number, _subElement.ObjectLevel));
                        }
                    }
                }
                // Added even when empty, so later DataDictionary[...] lookups for this group still
                // find a key.
                this.DataDictionary.Add(_subElement.ReportGroupsObject, elementList);
            }
        }

        /// <summary>
        /// Add the dates found in the result table to the elements collection
        /// </summary>
        private void AddDateToCollection()
        {
            // Dates come from the data, because the request's date groups were cleared before the
            // tree was built. Nothing is added when dates are not in the tree or the result table
            // lacks the rank column; a later DataDictionary lookup for the date groups would then
            // throw KeyNotFoundException.
            ReportGroups dateGroups = this.ReportRequest.Report.DateGroups;
            ReportTree.ReportTreeElement dateElement = Tree.ReportGroupsInTree(dateGroups);
            if (dateElement != null)
            {
                string rankColumn = dateElement.GetElementExpression("Rank");
                if (this.ResultTable.Columns.Contains(rankColumn))
                {
                    List<int> addedRanks = new List<int>();
                    List<ReportStructure.ReportElement> dateElements = new List<ReportStructure.ReportElement>();
                    // Selects the rows on this axis at the date branch's object level, ordered by
                    // rank. Each distinct rank becomes one element labelled from the matching text
                    // column.
                    DataRow[] rows = this.ResultTable.Select(dateElement.Side.ToString() + "objectRank = " + dateElement.ObjectLevel.ToString(), rankColumn);
                    foreach (DataRow row in rows)
                    {
                        // The unboxing casts need the rank column to be Int32 and the text column
                        // to be a string; DBNull in either one throws InvalidCastException.
                        int rank = (int)row[rankColumn];
                        if (!addedRanks.Contains(rank))
                        {
                            string textValue = (string)row[dateElement.GetElementExpression("Text")];
                            dateElements.Add(ConstructReportElement(textValue, rank, dateElement.ObjectLevel));
                            addedRanks.Add(rank);
                        }
                    }
                    this.DataDictionary.Add(dateGroups, dateElements);
                }
            }
        }
        
        /// <summary>
        /// Build a list of element inside a branch
        /// </summary>
        /// <param name="_branchElement"></param>
        private List<ReportStructure.ReportElement> ConstructStructureBranch(ReportTree.ReportTreeElement _branchElement, int _upperElementRank)
        {
            // Recursive. For every child branch and every element registered for the child's
            // group, the child's own sub-branch is built first. The element is then kept only if
            // ResultTable has a row that pairs _upperElementRank on this branch's rank column with
            // the element's rank on the child's rank column.
            List<ReportStructure.ReportElement> returnValue = new List<ReportStructure.ReportElement>();
            foreach (ReportTree.ReportTreeElement child in _branchElement.TreeElements)
            {
                List<int> CountedList = new List<int>();
                // Throws KeyNotFoundException if the child's group was never registered, for
                // example dates with no rank column in the result table.
                foreach (ReportStructure.ReportElement element in DataDictionary[child.ReportGroupsObject])
                {
                    if (!CountedList.Contains(element.RankNumber))
                    {
                        List<ReportStructure.ReportElement> subList = ConstructStructureBranch(child, element.RankNumber);
                        // Example: with rank columns RowRank and SubRowRank1, upper rank 4 and
                        // element rank 2, the filter reads "RowRank = 4 and  SubRowRank1 = 2".
                        if (ResultTable.Select(string.Format("{0} = {1} and  {2} = {3}"
                            , _branchElement.GetElementExpression("rank"), _upperElementRank, child.GetElementExpression("Rank"), element.RankNumber)).Length > 0)
                        {
                            // CountedList stops the same rank from being added twice under one
                            // child within this call.
                            CountedList.Add(element.RankNumber);
                            // The sub-list goes onto the element shared through DataDictionary,
                            // and that element is typed Interviewer. The same element can match
                            // several upper ranks, so its ElementList can grow on each match.
                            element.ElementList.AddRange(subList);
                            element.Type = ReportStructure.ReportElement.ElementType.Interviewer;                            

                            // The caller receives a separate copy that holds the text, ranks, type
                            // and orientation, with a Text data type. The copy's ElementList is
                            // not filled here.
                            ReportStructure.ReportElement clone = new ReportStructure.ReportElement();
                            clone.ElementDataType = ReportStructure.ReportElement.DataType.Text;
                            clone.TextValue = element.TextValue;
                            clone.RankNumber = element.RankNumber;
                            clone.ObjectRank = element.ObjectRank;
                            clone.Type = ReportStructure.ReportElement.ElementType.Interviewer; 
                            clone.IsRowElement = element.IsRowElement;
                            returnValue.Add(clone);
                        }
                    }
                }
            }
            return returnValue;
        }
        #endregion

        #region Getter

        /// <summary>
        /// Build the report grid
        /// </summary>
        /// <returns></returns>
        public ReportGrid BuildReport()
        {
            // Runs four stages in order and stores the grid in GeneratedReport for GetRender. The
            // structure stage extends the ElementLists of the shared DataDictionary elements, so a
            // second call would extend them again.
            DateTime tempDate = DateTime.Now;
            ReportLog.Logger.Trace("ReportBuilder: ConstructReportStructure started at: " + tempDate.ToString());
            ReportStructure structure = ConstructReportStructure();
            TimeSpan tempTime = DateTime.Now - tempDate;
            ReportLog.Logger.Trace("ReportBuilder: ConstructReportStructure duration : " + tempTime.ToString());

            tempDate = DateTime.Now;
            ReportLog.Logger.Trace("ReportBuilder: BuildMatrix started at: " + tempDate.ToString());
            ReportStructure.ReportElement[,] matrix = BuildMatrix(structure);
            tempTime = DateTime.Now - tempDate;
            ReportLog.Logger.Trace("ReportBuilder: BuildMatrix duration : " + tempTime.ToString());

            Dictionary<int, int> rowsToRemove = new Dictionary<int, int>();
            // When hasEmptyLines is false, rows whose statistic results are all zero are collected
            // for removal; otherwise the empty dictionary keeps every row.
            if (!this.ReportRequest.Report.hasEmptyLines)
            {
                tempDate = DateTime.Now;
                ReportLog.Logger.Trace("ReportBuilder: FindEmptyRows started at: " + tempDate.ToString());
                rowsToRemove = FindEmptyRows(matrix, structure);
                tempTime = DateTime.Now - tempDate;
                ReportLog.Logger.Trace("ReportBuilder: FindEmptyRows duration : " + tempTime.ToString());
            }

            tempDate = DateTime.Now;
            ReportLog.Logger.Trace("ReportBuilder: GetReportGrid started at: " + tempDate.ToString());
            // The matrix is only read here; the grid is a new object with rows compacted and spans
            // recomputed.
            ReportGrid grid = GetReportGrid(matrix, structure, rowsToRemove);
            tempTime = DateTime.Now - tempDate;
            ReportLog.Logger.Trace("ReportBuilder: GetReportGrid duration : " + tempTime.ToString());

            // Header and footer lines are added after the grid cells exist.
            AddInformationToGrid(grid);
            this.GeneratedReport = grid;
            return grid;
        }

        public object GetRender(string _type)
        {
            // Unknown type names fall back to Html; see GetRenderType.
            return GetRender(GetRenderType(_type));
        }

        /// <summary>
        /// Gets the report in HTML format
        /// </summary>
        /// <returns></returns>
        public object GetRender()
        {
            return GetRender(RenderType.Html);
        }

        /// <summary>
        /// Gets the report in chosen format
        /// </summary>
        /// <param name="_renderType"><see cref="RenderType"/>s</param>
        /// <returns></returns>
        public object GetRender(RenderType _renderType)
        {
            // Builds lazily. The first render of any format triggers BuildReport, and later
            // renders reuse the stored grid.
            if (this.GeneratedReport == null)
            {
                BuildReport();
            }
            return ReportRendererFactory.GetRenderer(this.GetFactoryRenderType(_renderType)).GetReport(this.GeneratedReport);
        }

        /// <summary>
        /// Case-insensitive match against the enum names, so "pdf" or "PDF" gives Pdf. Any other
        /// text, including an empty string, gives Html. A null _type throws NullReferenceException
        /// at ToUpper.
        /// </summary>
        private RenderType GetRenderType(string _type)
        {
            RenderType retour = RenderType.Html;
            if (_type.ToUpper() == RenderType.Xlsx.ToString().ToUpper())
            {
                retour = RenderType.Xlsx;
            }
            else if (_type.ToUpper() == RenderType.Html.ToString().ToUpper())
            {
                retour = RenderType.Html;
            }
            else if (_type.ToUpper() == RenderType.Pdf.ToString().ToUpper())
            {
                retour = RenderType.Pdf;
            }
            else if (_type.ToUpper() == RenderType.PrintableVersion.ToString().ToUpper())
            {
                retour = RenderType.PrintableVersion;
            }
            return retour;
        }

        /// <summary>
        /// Maps one-to-one onto the renderer factory's enum, with HTML as the fallback.
        /// </summary>
        private ReportRenderer.ReportRendererFactory.RenderType GetFactoryRenderType(RenderType _type)
        {
            ReportRendererFactory.RenderType retour = ReportRendererFactory.RenderType.HTML;
            if (_type == RenderType.Xlsx)
            {
                retour = ReportRendererFactory.RenderType.EXCEL;
            }
            else if (_type == RenderType.Html)
            {
                retour = ReportRendererFactory.RenderType.HTML;
            }
            else if (_type == RenderType.Pdf)
            {
                retour = ReportRendererFactory.RenderType.PDF;
            }
            else if (_type == RenderType.PrintableVersion)
            {
                retour = ReportRendererFactory.RenderType.PRINTABLE_VERSION;
            }
            return retour;
        }

        #endregion
        #region Misc functions
        /// <summary>
        /// Doesn't actually build it but add informations into the ReportGrid
        /// </summary>
        /// <param name="_grid"></param>
        private void AddInformationToGrid(ReportGrid _grid)
        {
            // Header lines are added in a fixed order: title and description when they are not
            // empty, then execution time and time format, then the filter lines if they go in the
            // header.
            if (!string.IsNullOrEmpty(this.ReportRequest.Report.title))
            {
                _grid.HeaderText.Add(Translate("Title") + " : " + this.ReportRequest.Report.title);
            }
            if (!string.IsNullOrEmpty(this.ReportRequest.Report.description))
            {
                _grid.HeaderText.Add(Translate("Description") + " : " + this.ReportRequest.Report.description);
            }

            // Used to format the date in a proper way.
            TimeZoneMap timeZoneMap = new TimeZoneMap();
            // The execution time is the current UTC time converted into the user's time zone from
            // the map. It is formatted with the thread's current culture, not with the report
            // language.
            var timeZone = timeZoneMap.TimeZoneInfoById(currentTimeZoneId);
            var reportDateTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, timeZone);
            string executionDateTime = reportDateTime.ToString(System.Globalization.CultureInfo.CurrentCulture);

            string reportExecutedOn = Translate("ReportExecutedOn") + " : " + executionDateTime;

            // The time format value itself, such as Hours, is used as the translation key.
            string formatTimeTitle = Translate("FormatTimeTitle") + " : " + Translate(reportRequest.Report.timeFormat);

            _grid.HeaderText.Add(reportExecutedOn);
            _grid.HeaderText.Add(formatTimeTitle);

            // displayFilterOptions is compared by its string form. "None" suppresses all filter
            // lines, "InHeader" sends them to the header, and any other value sends them to the
            // footer.
            if (ReportRequest.Report.displayFilterOptions.ToString() != "None")
            {
                if (ReportRequest.Report.hasDateFilter)
                {
                    string filterText = Translate("FilteredDates") + " : ";
                    // Any option other than "Dates" is translated with its whitespace removed, so
                    // "Last Month" is looked up as "LastMonth". For explicit dates, a non-empty
                    // end date gives "start To end"; otherwise the start date is shown alone.
                    if (ReportRequest.Report.DateFilter.filterOption != "Dates")
                    {
                        filterText += Translate(ClearBlankCharacter(ReportRequest.Report.DateFilter.filterOption));
                    }
                    else if (ReportRequest.Report.DateFilter.endDate != null && ReportRequest.Report.DateFilter.endDate != "")
                    {
                        filterText += ReportRequest.Report.DateFilter.startDate + " " + Translate("To") + " " + ReportRequest.Report.DateFilter.endDate;
                    }
                    else
                    {
                        filterText += this.ReportRequest.Report.DateFilter.startDate;
                    }

                    if (ReportRequest.Report.displayFilterOptions.ToString() == "InHeader")
                    {
                        _grid.HeaderText.Add(filterText);
                    }
                    else
                    {
                        _grid.FooterText.Add(filterText);
                    }
                }
                if (ReportRequest.Report.hasTimeFilter)
                {
                    string filterText = Translate("FilteredTimeRanges") + " : ";
                    // An empty start time means every time range. A null end time shows the start
                    // time alone. A null start time does not equal "" and falls through to those
                    // two checks.
                    if (ReportRequest.Report.TimeFilter.startTime == "")
                    {
                        filterText += Translate("All");
                    }
                    else if (ReportRequest.Report.TimeFilter.endTime != null)
                    {
                        filterText += ReportRequest.Report.TimeFilter.startTime + " " + Translate("To") + " " + ReportRequest.Report.TimeFilter.endTime;
                    }
                    else
                    {
                        filterText += ReportRequest.Report.TimeFilter.startTime;
                    }
                    if (ReportRequest.Report.displayFilterOptions.ToString() == "InHeader")
                    {
                        _grid.HeaderText.Add(filterText);
                    }
                    else
                    {
                        _grid.FooterText.Add(filterText);
                    }
                }
                if (ReportRequest.Report.hasRespondentsFilter)
                {
                    string filterText = Translate("FilteredCases") + " : " + Translate(ReportRequest.Report.respondentFilter);
                    // With an equation, the respondent line always goes to the header, and
                    // filterText becomes the equation line, which then follows the header/footer
                    // option. Without an equation, the respondent line itself follows that option.
                    if (ReportRequest.Report.VariableFilter.equation.Length > 0)
                    {
                        _grid.HeaderText.Add(filterText);

                        filterText = Translate("EquationFilter") + " : " + this.ReportRequest.Report.VariableFilter.equation;
                    }
                    if (ReportRequest.Report.displayFilterOptions.ToString() == "InHeader")
                    {
                        _grid.HeaderText.Add(filterText);
                    }
                    else
                    {
                        _grid.FooterText.Add(filterText);
                    }
                }

            }
        }

        /// <summary>
        /// Drops every char for which char.IsWhiteSpace is true, so "Last Month" becomes
        /// "LastMonth". It is used to form translation keys.
        /// </summary>
        private string ClearBlankCharacter(string _inputString)
        {
            string returnValue = "";
            foreach (char character in _inputString)
            {
                if (!char.IsWhiteSpace(character))
                {
                    returnValue += character.ToString();
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Translate an element in this report Language
        /// </summary>
        /// <param name="_inputString"></param>
        /// <returns></returns>
        private string Translate(string _inputString)
        {
            // All report labels pass through the shared translation manager with this builder's
            // language.
            return Torrira.Data.Reporting.Manager.Translate(_inputString, this.Language);
        }

        /// <summary>
        /// Get structure of the report
        /// </summary>
        /// <returns></returns>
        protected ReportStructure ConstructReportStructure()
        {
            // The tree goes on the axis recorded in Tree.Side and the result codes on the other.
            // Rows take the vertical total flag and columns the horizontal one. Statistics,
            // question statistics and custom statistics are appended in that order, and the matrix
            // offsets rely on it: question values start after the statistic count, and custom
            // values start after customStatRCOffset.
            ReportStructure returnStructure = new ReportStructure();
            bool side = Tree.Side == ReportTree.ReportSide.Row;
            ConstructReportElementStructure(returnStructure.RowElement, side, this.ReportRequest.Report.hasTotalFilterVertical);
            ConstructReportElementStructure(returnStructure.ColumnElement, !side, this.ReportRequest.Report.hasTotalFilterHorizontal);
            InsertStatistic(returnStructure, ReportRequest.Report.hasVerticalStatistics);
            InsertQuestionStatistic(returnStructure, ReportRequest.Report.hasVerticalStatistics);
            InsertCustomStatistic(returnStructure, ReportRequest.Report.hasVerticalStatistics);
            return returnStructure;
        }
        #region Construct Report Structure
        /// <summary>
        /// Construct the report structure from the reports elements groups
        /// </summary>
        /// <param name="_element"></param>
        /// <param name="_useTree"></param>
        /// <param name="_totalCases"></param>
        private void ConstructReportElementStructure(ReportStructure.ReportElement _element, bool _useTree, bool _totalCases)
        {
            int width = 0;
            if (_useTree)
            {
                // Each element registered for a root branch becomes a top-level header typed
                // Interviewer, with the branch's sub-elements as its children.
                foreach (ReportTree.ReportTreeElement rootBranch in Tree.TreeElements)
                {
                    foreach (ReportStructure.ReportElement interviewerElement in DataDictionary[rootBranch.ReportGroupsObject])
                    {
                        int localWidth = 0;
                        List<ReportStructure.ReportElement> branchElement = ConstructStructureBranch(rootBranch, interviewerElement.RankNumber);
                        interviewerElement.Type = ReportStructure.ReportElement.ElementType.Interviewer;
                        interviewerElement.ElementList.AddRange(branchElement);
                        _element.ElementList.Add(interviewerElement);
                        // width is the deepest first-child chain found across all branches,
                        // measured by following element [0] at each level.
                        while (branchElement.Count > 0)
                        {
                            branchElement = branchElement[0].ElementList;
                            ++localWidth;
                        }
                        if (localWidth > width)
                        {
                            width = localWidth;
                        }
                    }
                }
            }
            else
            {
                // On the result code axis, each non-deleted result code that has data (see
                // BuildResultCodeTree) becomes a flat header typed ResultCode.
                foreach (ReportStructure.ReportElement resultCodeRoot in DataDictionary[ReportRequest.Report.ResultCodeGroups])
                {
                    resultCodeRoot.Type = ReportStructure.ReportElement.ElementType.ResultCode;
                    _element.ElementList.Add(resultCodeRoot);
                }
            }
            if (_totalCases)
            {
                // The total header has rank 0, which later code uses as the total marker
                // throughout.
                ReportStructure.ReportElement totalElement = ConstructReportElement("Total", 0);
                ReportStructure.ReportElement.ElementType elementType;
                if (_useTree)
                {
                    elementType = ReportStructure.ReportElement.ElementType.Interviewer;
                }
                else
                {
                    elementType = ReportStructure.ReportElement.ElementType.ResultCode;

                }
                totalElement.Type = elementType;
                // On the tree axis the total is wrapped width times so its depth matches the other
                // branches. For example, width 2 gives wrapper(wrapper(Total)), with all three
                // typed Interviewer. On the result code axis width stays 0, so there is no
                // wrapping.
                for (int i = 0; i < width; i++)
                {
                    totalElement = new ReportStructure.ReportElement
                    {
                        Type = elementType
                        ,
                        ElementList =
                            {
                                totalElement
                            }
                    };
                }
                _element.ElementList.Add(totalElement);
            }
        }
        #endregion
        #region Misc
        /// <summary>
        /// Get the name of the give object Group
        /// </summary>
        /// <param name="_objectGroup"></param>
        /// <returns></returns>
        private string GetObjectGroupName(ObjectGroup _objectGroup)
        {
            // Falls back to the first report object's value only when the name is exactly "" and
            // at least one object exists. A null name is returned unchanged.
            string objectGroupName = _objectGroup.name;
            if (objectGroupName == "" && _objectGroup.ReportObjects.Count > 0)
            {
                objectGroupName = _objectGroup.ReportObjects[0].value;
            }
            return objectGroupName;
        }

        /// <summary>
        /// Construct a report element using a text value and a rank number
        /// </summary>
        /// <param name="_textValue"></param>
        /// <param name="_rankValue"></param>
        /// <returns></returns>
        private ReportStructure.ReportElement ConstructReportElement(string _textValue, int _rankValue)
        {
            // Elements built without an object rank get 1, which is the rank carried by result
            // code headers and by the total header.
            return this.ConstructReportElement(_textValue, _rankValue, 1);
        }

        /// <summary>
        /// Construct a report element using a text value, a rank number and an objectRank which is related to the prefix of the sql name
        /// </summary>
        /// <param name="_textValue"></param>
        /// <param name="_rankValue"></param>
        /// <param name="_objectRank"></param>
        /// <returns></returns>
        private ReportStructure.ReportElement ConstructReportElement(string _textValue, int _rankValue, int _objectRank)
        {
            return new ReportStructure.ReportElement()
            {
                TextValue = _textValue,
                RankNumber = _rankValue,
                ObjectRank = _objectRank
            };
        }
        #endregion
        #region Stats functions
        #region Construction
        /// <summary>
        /// Insert statistics in structure
        /// </summary>
        /// <param name="_structure"></param>
        /// <param name="_insertHorizontaly"></param>
        private void InsertStatistic(ReportStructure _structure, bool _insertHorizontaly)
        {
            // _insertHorizontaly selects the row headers; otherwise the column headers are used.
            // useReportRequest becomes false when that axis holds the result codes. In that case
            // each result code header gets only its own group's statistics, while on the other
            // axis every header gets the union from all groups.
            ReportStructure.ReportElement elementToApproach;
            bool useReportRequest = true;
            bool col = this.ResultCodeInColumn();
            if (_insertHorizontaly)
            {
                elementToApproach = _structure.RowElement;
                if (!col)
                    useReportRequest = false;
            }
            else
            {
                elementToApproach = _structure.ColumnElement;
                if (col)
                    useReportRequest = false;
            }

            List<string> StatisticContainer = new List<string>();

            if (useReportRequest)
            {
                StatisticContainer = GetAllUsedStatistic();
            }
            for (int i = 0; i < elementToApproach.ElementList.Count; i++)
            {
                // Rank 0 marks the total header, which always receives the union of all statistics
                // at the end of its first-child chain.
                if (elementToApproach.ElementList[i].RankNumber == 0)
                {
                    StatisticContainer = GetAllUsedStatistic();
                    InsertStatisticTotal(elementToApproach.ElementList[i], StatisticContainer);
                }
                else
                {
                    if (!useReportRequest)
                    {
                        // Looks up the matching non-deleted result code group. If none matches,
                        // StatisticContainer keeps whatever list the previous header used.
                        for (int j = 0; j < this.ReportRequest.Report.ResultCodeGroups.Count; j++)
                        {
                            if (elementToApproach.ElementList[i].RankNumber == this.ReportRequest.Report.ResultCodeGroups[j].number && !this.ReportRequest.Report.ResultCodeGroups[j].deleted)
                            {
                                StatisticContainer = GetAllUsedStatistic(this.ReportRequest.Report.ResultCodeGroups[j]);
                            }
                        }

                    }
                    InsertStatisticInStructureElement(elementToApproach.ElementList[i], StatisticContainer);
                }
            }
        }

        /// <summary>
        /// Insert statistic in a given report element 
        /// </summary>
        /// <param name="_reportElement"></param>
        /// <param name="_statisticsNames"></param>
        private void InsertStatisticInStructureElement(ReportStructure.ReportElement _reportElement, List<string> _statisticsNames)
        {
            this.InsertStatisticInStructureElement(_reportElement.ElementList, _statisticsNames);
        }

        /// <summary>
        /// Insert statistic in a List of report element
        /// </summary>
        /// <param name="_reportElement"></param>
        /// <param name="_statisticsNames"></param>
        private void InsertStatisticInStructureElement(List<ReportStructure.ReportElement> _reportElement, List<string> _statisticsNames)
        {
            // Descends to the bottom of every branch. A non-empty list is recursed into, and an
            // empty one receives one Statistic element per id, so every leaf header ends up with
            // the full list as its children.
            if (_reportElement.Count > 0)
            {
                foreach (ReportStructure.ReportElement statement in _reportElement)
                {
                    this.InsertStatisticInStructureElement(statement.ElementList, _statisticsNames);
                }
            }
            else
            {
                foreach (string statisticName in _statisticsNames)
                {
                    ReportStructure.ReportElement element = new ReportStructure.ReportElement();
                    element.Type = ReportStructure.ReportElement.ElementType.Statistic;
                    element.TextValue = statisticName;
                    _reportElement.Add(element);
                }
            }

        }

        /// <summary>
        /// Recursive function to get to total element and add all totals
        /// </summary>
        /// <param name="_totalElement"></param>
        /// <param name="_StatisticContainer"></param>
        private void InsertStatisticTotal(ReportStructure.ReportElement _totalElement, List<string> _StatisticContainer)
        {
            // Go to the total
            while (_totalElement.ElementList.Count > 0)
            {
                // Follows the first child down to the innermost node, which for a wrapped total is
                // the "Total" element itself.
                _totalElement = _totalElement.ElementList[0];
            }
            // Ids already added are skipped, so first-seen order is kept without duplicates.
            List<string> usedStatistic = new List<string>();
            foreach (string statId in _StatisticContainer)
            {
                if (usedStatistic.IndexOf(statId) == -1)
                {
                    ReportStructure.ReportElement StatisticElement = new ReportStructure.ReportElement();
                    StatisticElement.Type = ReportStructure.ReportElement.ElementType.Statistic;
                    StatisticElement.TextValue = statId;
                    _totalElement.ElementList.Add(StatisticElement);
                    usedStatistic.Add(statId);
                }
            }
        }
        #endregion
        #region Getter
        /// <summary>
        /// Get a list of statistics name from the given result code rank
        /// </summary>
        /// <param name="_resultCodeRank"></param>
        /// <returns></returns>
        private List<string> GetStatsName(int _resultCodeRank)
        {
            // Returns the statistic ids of the first non-deleted group whose number equals the
            // rank, or null when there is none. SetMatrixStats iterates the result with foreach.
            List<string> retour = null;
            bool foundIt = false;
            for (int i = 0; i < this.ReportRequest.Report.ResultCodeGroups.GroupCollection.Count && !foundIt; i++)
            {
                if (this.ReportRequest.Report.ResultCodeGroups[i].number == _resultCodeRank && !this.ReportRequest.Report.ResultCodeGroups[i].deleted)
                {
                    retour = GetAllUsedStatistic(this.ReportRequest.Report.ResultCodeGroups[i]);
                    foundIt = true;
                }
            }
            return retour;
        }

        /// <summary>
        /// Get a list of question statistics from the given result code rank
        /// </summary>
        /// <param name="_resultCodeRank"></param>
        /// <returns></returns>
        private List<string> GetQuestionStatsName(int _resultCodeRank)
        {
            // Same lookup as GetStatsName, but returns question statistic ids, or null when no
            // group matches.
            List<string> retour = null;
            bool foundIt = false;
            for (int i = 0; i < this.ReportRequest.Report.ResultCodeGroups.GroupCollection.Count && !foundIt; i++)
            {
                if (this.ReportRequest.Report.ResultCodeGroups[i].number == _resultCodeRank && !this.ReportRequest.Report.ResultCodeGroups[i].deleted)
                {
                    retour = GetAllUsedQuestionStatistic(this.ReportRequest.Report.ResultCodeGroups[i]);
                    foundIt = true;
                }
            }
            return retour;
        }

        /// <summary>
        /// Get a list of custom statistics from the given result code rank
        /// </summary>
        /// <param name="_resultCodeRank"></param>
        /// <returns></returns>
        private List<string> GetCustomStatsName(int _resultCodeRank)
        {
            // Same lookup again, returning only the valid custom statistic ids, or null.
            List<string> retour = null;
            bool foundIt = false;
            for (int i = 0; i < this.ReportRequest.Report.ResultCodeGroups.GroupCollection.Count && !foundIt; i++)
            {
                if (this.ReportRequest.Report.ResultCodeGroups[i].number == _resultCodeRank && !this.ReportRequest.Report.ResultCodeGroups[i].deleted)
                {
                    retour = GetAllUsedCustomStatistic(this.ReportRequest.Report.ResultCodeGroups[i]);
                    foundIt = true;
                }
            }
            return retour;
        }
        #endregion
        #endregion
        #region Question Stats functions

        /// <summary>
        /// Insert question statistics in structure
        /// </summary>
        /// <param name="_structure"></param>
        /// <param name="_insertHorizontaly"></param>
        private void InsertQuestionStatistic(ReportStructure _structure, bool _insertHorizontaly)
        {
            // Mirrors InsertStatistic, but the leaf insertion places question statistics beside
            // the statistics already added rather than beneath them.
            ReportStructure.ReportElement elementToApproach;
            bool useReportRequest = true;
            bool col = this.ResultCodeInColumn();

            if (_insertHorizontaly)
            {
                elementToApproach = _structure.RowElement;
                if (!col)
                    useReportRequest = false;
            }
            else
            {
                elementToApproach = _structure.ColumnElement;
                if (col)
                    useReportRequest = false;
            }

            List<string> questionStatisticContainer = new List<string>();

            if (useReportRequest)
            {
                questionStatisticContainer = GetAllUsedQuestionStatistic();
            }
            for (int i = 0; i < elementToApproach.ElementList.Count; i++)
            {
                if (elementToApproach.ElementList[i].RankNumber == 0)
                {
                    questionStatisticContainer = GetAllUsedQuestionStatistic();
                    InsertQuestionStatisticTotal(elementToApproach.ElementList[i], questionStatisticContainer);
                }
                else
                {
                    if (!useReportRequest)
                    {
                        for (int j = 0; j < this.ReportRequest.Report.ResultCodeGroups.Count; j++)
                        {
                            if (elementToApproach.ElementList[i].RankNumber == this.ReportRequest.Report.ResultCodeGroups[j].number && !this.ReportRequest.Report.ResultCodeGroups[j].deleted)
                            {
                                questionStatisticContainer = GetAllUsedQuestionStatistic(this.ReportRequest.Report.ResultCodeGroups[j]);
                            }
                        }
                    }
                    InsertQuestionStatisticInStructureElement(elementToApproach.ElementList[i], questionStatisticContainer);
                }
            }
        }

        /// <summary>
        /// Insert questionstatistic in a given report element 
        /// </summary>
        /// <param name="_reportElement"></param>
        /// <param name="_questionStatisticsNames"></param>
        private void InsertQuestionStatisticInStructureElement(ReportStructure.ReportElement _reportElement, List<string> _questionStatisticsNames)
        {
            this.InsertQuestionStatisticInStructureElement(_reportElement.ElementList, _questionStatisticsNames);
        }

        /// <summary>
        /// Insert questionstatistic in a List of report element
        /// </summary>
        /// <param name="_reportElement"></param>
        /// <param name="_questionStatisticsNames"></param>
        private void InsertQuestionStatisticInStructureElement(List<ReportStructure.ReportElement> _reportElement, List<string> _questionStatisticsNames)
        {
            bool insertSelf = true;
            if (_reportElement.Count > 0)
            {
                foreach (ReportStructure.ReportElement statement in _reportElement)
                {
                    // The recursion continues only through Interviewer or ResultCode headers,
                    // checked on the first element of the list. A list that starts with statistic
                    // elements, or an empty list, stops the descent, so the question statistics
                    // are appended as siblings after the statistics at that level.
                    if (_reportElement[0].Type == ReportStructure.ReportElement.ElementType.Interviewer || _reportElement[0].Type == ReportStructure.ReportElement.ElementType.ResultCode)
                    {
                        this.InsertQuestionStatisticInStructureElement(statement.ElementList, _questionStatisticsNames);
                        insertSelf = false;
                    }
                }
            }
            if (insertSelf)
            {
                foreach (string statisticName in _questionStatisticsNames)
                {
                    ReportStructure.ReportElement element = new ReportStructure.ReportElement();
                    element.Type = ReportStructure.ReportElement.ElementType.QuestionStatistic;
                    element.TextValue = statisticName;
                    _reportElement.Add(element);
                }
            }

        }

        /// <summary>
        /// Recursive function to get to total element and add all totals
        /// </summary>
        /// <param name="_totalElement"></param>
        /// <param name="_questionStatisticContainer"></param>
        private void InsertQuestionStatisticTotal(ReportStructure.ReportElement _totalElement, List<string> _questionStatisticContainer)
        {
            // Go to the total
            if (reportRequest.Report.hasGroupByInterviewer && _totalElement.Type == ReportStructure.ReportElement.ElementType.Interviewer)
            {
                // When grouping by interviewer and the total is typed Interviewer, the walk first
                // steps into its first child. This requires the total node to have at least one
                // child.
                _totalElement = _totalElement.ElementList[0];
            }
            // The walk stops at any node typed Interviewer or ResultCode, or at a node without
            // children. InsertStatisticTotal, by contrast, always goes to the innermost node.
            while (_totalElement.ElementList.Count > 0 && _totalElement.Type != ReportStructure.ReportElement.ElementType.Interviewer && _totalElement.Type != ReportStructure.ReportElement.ElementType.ResultCode)
            {
                _totalElement = _totalElement.ElementList[0];
            }
            List<string> usedStatistic = new List<string>();
            foreach (string statId in _questionStatisticContainer)
            {
                if (usedStatistic.IndexOf(statId) == -1)
                {
                    ReportStructure.ReportElement StatisticElement = new ReportStructure.ReportElement();
                    StatisticElement.Type = ReportStructure.ReportElement.ElementType.QuestionStatistic;
                    StatisticElement.TextValue = statId;
                    _totalElement.ElementList.Add(StatisticElement);
                    usedStatistic.Add(statId);
                }
            }
        }

        #endregion
        #region Custom Stats functions

        /// <summary>
        /// Insert custom statistics in structure
        /// </summary>
        /// <param name="_structure"></param>
        /// <param name="_insertHorizontaly"></param>
        private void InsertCustomStatistic(ReportStructure _structure, bool _insertHorizontaly)
        {
            // Uses the same axis and list selection as InsertStatistic, but lists only custom
            // statistics whose numerator and denominator are both valid.
            ReportStructure.ReportElement elementToApproach;
            bool useReportRequest = true;

            bool col = this.ResultCodeInColumn();

            if (_insertHorizontaly)
            {
                elementToApproach = _structure.RowElement;

                if (!col)
                    useReportRequest = false;
            }
            else
            {
                elementToApproach = _structure.ColumnElement;
                if (col)
                    useReportRequest = false;
            }

            List<string> StatisticContainer = new List<string>();

            if (useReportRequest)
            {
                StatisticContainer = GetAllUsedCustomStatistic();
            }
            for (int i = 0; i < elementToApproach.ElementList.Count; i++)
            {
                if (elementToApproach.ElementList[i].RankNumber == 0)
                {
                    StatisticContainer = GetAllUsedCustomStatistic();
                    InsertCustomStatisticTotal(elementToApproach.ElementList[i], StatisticContainer);
                }
                else
                {
                    if (!useReportRequest)
                    {
                        for (int j = 0; j < this.ReportRequest.Report.ResultCodeGroups.Count; j++)
                        {
                            if (elementToApproach.ElementList[i].RankNumber == this.ReportRequest.Report.ResultCodeGroups[j].number && !this.ReportRequest.Report.ResultCodeGroups[j].deleted)
                            {
                                StatisticContainer = GetAllUsedCustomStatistic(this.ReportRequest.Report.ResultCodeGroups[j]);
                            }
                        }
                    }
                    InsertCustomStatisticInStructureElement(elementToApproach.ElementList[i], StatisticContainer);
                }
            }
        }

        /// <summary>
        /// Insert custom statistic in a given report element 
        /// </summary>
        /// <param name="_reportElement"></param>
        /// <param name="_customStatisticsNames"></param>
        private void InsertCustomStatisticInStructureElement(ReportStructure.ReportElement _reportElement, List<string> _customStatisticsNames)
        {
            this.InsertCustomStatisticInStructureElement(_reportElement.ElementList, _customStatisticsNames);
        }

        /// <summary>
        /// Insert custom statistic in a List of report element
        /// </summary>
        /// <param name="_reportElement"></param>
        /// <param name="_customStatisticsNames"></param>
        private void InsertCustomStatisticInStructureElement(List<ReportStructure.ReportElement> _reportElement, List<string> _customStatisticsNames)
        {
            bool insertSelf = true;
            if (_reportElement.Count > 0)
            {
                foreach (ReportStructure.ReportElement statement in _reportElement)
                {
                    // Same descent rule as for question statistics, so custom statistic headers
                    // follow the statistic and question statistic headers at the leaf level.
                    if (_reportElement[0].Type == ReportStructure.ReportElement.ElementType.Interviewer || _reportElement[0].Type == ReportStructure.ReportElement.ElementType.ResultCode)
                    {
                        this.InsertCustomStatisticInStructureElement(statement.ElementList, _customStatisticsNames);
                        insertSelf = false;
                    }
                }
            }
            if (insertSelf)
            {
                foreach (string statisticName in _customStatisticsNames)
                {
                    ReportStructure.ReportElement element = new ReportStructure.ReportElement();
                    element.Type = ReportStructure.ReportElement.ElementType.CustomStatistic;
                    element.TextValue = statisticName;
                    _reportElement.Add(element);
                }
            }

        }

        /// <summary>
        /// Recursive function to get to total element and add all totals
        /// </summary>
        /// <param name="_totalElement"></param>
        /// <param name="_customStatisticContainer"></param>
        private void InsertCustomStatisticTotal(ReportStructure.ReportElement _totalElement, List<string> _customStatisticContainer)
        {
            // Go to the total
            if (reportRequest.Report.hasGroupByInterviewer && _totalElement.Type == ReportStructure.ReportElement.ElementType.Interviewer)
            {
                // Same walk to the total as InsertQuestionStatisticTotal.
                _totalElement = _totalElement.ElementList[0];
            }
            while (_totalElement.ElementList.Count > 0 && _totalElement.Type != ReportStructure.ReportElement.ElementType.Interviewer && _totalElement.Type != ReportStructure.ReportElement.ElementType.ResultCode)
            {
                _totalElement = _totalElement.ElementList[0];
            }
            
            List<string> usedStatistic = new List<string>();
            foreach (string statId in _customStatisticContainer)
            {
                if (usedStatistic.IndexOf(statId) == -1)
                {
                    ReportStructure.ReportElement StatisticElement = new ReportStructure.ReportElement();
                    StatisticElement.Type = ReportStructure.ReportElement.ElementType.CustomStatistic;
                    StatisticElement.TextValue = statId;
                    _totalElement.ElementList.Add(StatisticElement);
                    usedStatistic.Add(statId);
                }
            }
        }

        #endregion
        #region Matrix / formating
        protected ReportStructure.ReportElement[,] BuildMatrix(ReportStructure _structure)
        {
            // The matrix is indexed [column, row]; its first dimension is the structure's Length
            // and its second its Height.
            int maxSecondaryWidth = _structure.Height;

            ReportStructure.ReportElement[,] matrix = new ReportStructure.ReportElement[_structure.Length, maxSecondaryWidth];

            // Column headers are placed from row 0, shifted right by the row-header depth minus
            // one. Row headers are placed from column 0, shifted down by the column-header depth
            // minus one.
            SetMatrixElement(matrix, _structure.ColumnElement.ElementList, 0, _structure.RowElement.GetHeight() - 1, false);
            SetMatrixElement(matrix, _structure.RowElement.ElementList, _structure.ColumnElement.GetHeight() - 1, 0, true);
            // Statistic and question values go in first because SetMatrixStats records the
            // per-result-code offsets and the component values that custom statistics need.
            SetMatrixStats(matrix, _structure);

            if (hasCustomStatistics)
            {
                SetMatrixCustomStats(matrix, _structure);
            }

            return matrix;
        }

        /// <summary>
        /// Insert statistic, question statistic in the report matrix.
        /// </summary>
        /// <param name="_matrix"></param>
        /// <param name="_structure"></param>
        private void SetMatrixStats(ReportStructure.ReportElement[,] _matrix, ReportStructure _structure)
        {
            // Detect column
            bool col = this.ResultCodeInColumn();

            // Stat use
            bool stat = !this.ReportRequest.Report.hasVerticalStatistics;

            // True exactly when col differs from stat, that is, when the statistics hang on the
            // non-result-code axis. Then one union list serves every cell; otherwise each result
            // code's own lists are used.
            bool useReportRequest = col && !stat || !col && stat;

            ReportStructure.ReportElement mainElm, subElm;
            // mainElm is the tree axis and subElm the result code axis, whichever side each one is
            // on.
            if (col)
            {
                mainElm = _structure.RowElement;
                subElm = _structure.ColumnElement;
            }
            else
            {
                mainElm = _structure.ColumnElement;
                subElm = _structure.RowElement;
            }

            List<string> StatisticContainer = new List<string>();
            List<string> QuestionStatisticContainer = new List<string>();
            List<string> CustomStatisticContainer = new List<string>();
            if (useReportRequest)
            {
                StatisticContainer = GetAllUsedStatistic();
                QuestionStatisticContainer = GetAllUsedQuestionStatistic();
                CustomStatisticContainer = GetAllUsedCustomStatistic();
            }

            foreach (ReportStructure.ReportElement mainElmItem in mainElm.ElementList)
            {
                bool isHorizontalTotal = false;
                bool isVerticalTotal = false;
                // Secondary rank number
                int secondaryRank = mainElmItem.RankNumber;
                int secondaryObjectRank = mainElmItem.ObjectRank;

                // A main-axis total (rank 0) counts as a horizontal total when result codes are in
                // columns, and as a vertical one otherwise. Its lookups borrow the rank and object
                // rank of the first main-axis element.
                if (mainElmItem.RankNumber == 0)
                {
                    if (col)
                    {
                        isHorizontalTotal = true;
                    }
                    else
                    {
                        isVerticalTotal = true;
                    }
                    secondaryRank = mainElm.ElementList[0].RankNumber;
                    secondaryObjectRank = mainElm.ElementList[0].ObjectRank;
                }
                // nb counts the main element's children that are not statistic headers (the
                // tertiary elements). The j loop below runs nb times, or once when there are none.
                int nb = GetNbElementWhoArentStats(mainElmItem);
                foreach (ReportStructure.ReportElement subElmItem in subElm.ElementList)
                {
                    // The sub-axis total flag is reset for every result code, so only the rank-0
                    // element sets it.
                    if (col)
                    {
                        isVerticalTotal = false;
                    }
                    else
                    {
                        isHorizontalTotal = false;
                    }
                    int actualRCRank = subElmItem.RankNumber;
                    if (subElmItem.RankNumber == 0)
                    {
                        if (col)
                        {
                            isVerticalTotal = true;
                        }
                        else
                        {
                            isHorizontalTotal = true;
                        }
                        // For a sub-axis total, the union lists over all non-deleted groups are
                        // used.
                        StatisticContainer = GetAllUsedStatistic();
                        QuestionStatisticContainer = GetAllUsedQuestionStatistic();
                        CustomStatisticContainer = GetAllUsedCustomStatistic();
                    }

                    // Get the statistic names used in the corresponding result codes
                    if (!useReportRequest)
                    {
                        // The per-group lists are fetched with this sub element's rank whenever
                        // the flag belonging to the main axis (isHorizontalTotal with result codes
                        // in columns, isVerticalTotal otherwise) is false.
                        if (col && !isHorizontalTotal || !col && !isVerticalTotal)
                        {
                            StatisticContainer = GetStatsName(subElmItem.RankNumber);
                            QuestionStatisticContainer = GetQuestionStatsName(subElmItem.RankNumber);
                            CustomStatisticContainer = GetCustomStatsName(subElmItem.RankNumber);
                        }

                    }

                    // Get the Statistic informations here
                    if ((!isHorizontalTotal && !isVerticalTotal)
                        || (isHorizontalTotal && !isVerticalTotal && this.ReportRequest.Report.hasTotalFilterVertical)
                        || (!isHorizontalTotal && isVerticalTotal && this.ReportRequest.Report.hasTotalFilterHorizontal)
                        || (isHorizontalTotal && isVerticalTotal && this.ReportRequest.Report.hasGrandTotalFilter))
                    {
                        // Plain cells are always computed. A horizontal-only total needs
                        // hasTotalFilterVertical, a vertical-only total needs
                        // hasTotalFilterHorizontal, and the crossing of both needs
                        // hasGrandTotalFilter. Cells that are skipped stay empty in the matrix.
                        int tertiaryRank = 0;
                        // j is also the index into the result rows that match the lookup key, so
                        // the j-th tertiary child reads the j-th matching row.
                        for (int j = 0; j < (nb) || j == 0; j++)
                        {
                            // there shouldn't be more than 1 tertiary rank
                            if (GetNbElementWhoArentStats(mainElmItem) > 0)
                            {
                                // get informations from statistics
                                secondaryObjectRank = mainElmItem.ElementList[j].ObjectRank;
                                tertiaryRank = mainElmItem.ElementList[j].RankNumber;
                            }

                            List<double> statsValues = new List<double>();
                            foreach (string statName in StatisticContainer)
                            {
                                double value = 0;
                                // Get the runable statistic formula
                                string tempStatisticExpression = "";

                                // The formula column depends on the kind of total. The grand total
                                // uses StatisticGrandTotalFormula. The two single totals go
                                // through GetTotalStatisticFormula, which swaps the vertical and
                                // horizontal columns depending on where the result codes are.
                                if (isHorizontalTotal && isVerticalTotal)
                                {
                                    tempStatisticExpression = GetTotalStatisticFormula(statName, "GrandTotal");
                                }
                                else if (isHorizontalTotal)
                                {
                                    tempStatisticExpression = GetTotalStatisticFormula(statName, "Vertical");
                                }
                                else if (isVerticalTotal)
                                {
                                    tempStatisticExpression = GetTotalStatisticFormula(statName, "Horizontal");
                                }

                                else
                                {
                                    tempStatisticExpression = GetStatisticFormula(statName);
                                }

                                // Get numbers from result table that will be used to calculate the statistic
                                try
                                {   
                                    // Any exception while filling in or evaluating the formula
                                    // leaves the value at 0, so one bad statistic does not stop
                                    // the report.
                                    tempStatisticExpression = ReplaceStatisticNamesByNumbers(tempStatisticExpression, actualRCRank, secondaryRank, secondaryObjectRank, col, j);

                                    // Calculate the statistic
                                    value = CalculateEquationFromString.GetExpressionResult(tempStatisticExpression);
                                }
                                catch (Exception)
                                {
                                    value = 0;
                                }
                                statsValues.Add(value);
                                #region statCompo
                                // Gere Composante
                                string ID1 = subElmItem.RankNumber.ToString() + "/" + statName;
                                // Component bookkeeping for custom statistics. When a custom
                                // statistic uses this statistic for this result code (key
                                // "resultCodeRank/statisticId", registered by
                                // SetCustomStatisticInfo), the value is stored under
                                // "objectRank/mainRank", plus "/tertiaryRank" when there is one,
                                // for example "1/5/12". SetMatrixCustomStats reads these values
                                // back.
                                if (hasCustomStatistics && customStatManager.IsCompsanteNeeded(ID1))
                                {
                                    CustomStatComposanteDetail cscd = customStatManager.GetCustomStatComposanteDetail(ID1);

                                    String sb = secondaryObjectRank.ToString() + "/" + mainElmItem.RankNumber.ToString();
                                    if (tertiaryRank != 0)
                                        sb += "/" + tertiaryRank.ToString();
                                    cscd.AddDetail(sb, value);
                                }
                                #endregion
                            }

                            // Statistics start at offset 0. !stat equals hasVerticalStatistics, so
                            // with vertical statistics the values go down consecutive rows, and
                            // otherwise across consecutive columns.
                            InsertStatsInMatrix(_matrix, _structure, statsValues, mainElmItem.RankNumber, subElmItem.RankNumber, !stat, tertiaryRank, secondaryObjectRank, StatisticContainer, 0, ReportStructure.ReportElement.ElementType.Statistic);
                            statsValues.Clear();

                            // Question statistics
                            foreach (string questStatId in QuestionStatisticContainer)
                            {
                                // Get question statistic
                                QuestionStatistic tempQuestStat = this.GetQuestionStatistic(Convert.ToInt32(questStatId));
                                // A question statistic's column name is its operation followed by
                                // its variable. It is prefixed with GrandTotal for the grand
                                // total, with Total plus an RC suffix for horizontal totals, or
                                // with Total for vertical totals, and then bracketed for
                                // substitution. For example, operation Mean with variable Q1
                                // becomes [TotalMeanQ1RC] in a horizontal total.
                                string tempQuestionStatisticExpression = tempQuestStat.variable;
                                string operation = tempQuestStat.operation + tempQuestionStatisticExpression;
                                if (isHorizontalTotal && isVerticalTotal)
                                {
                                    operation = "GrandTotal" + operation;
                                }
                                else if (isHorizontalTotal)
                                {
                                    operation = "Total" + operation + "RC";
                                }
                                else if (isVerticalTotal)
                                {
                                    operation = "Total" + operation;
                                }
                                operation = "[" + operation + "]";
                                // Get numbers from result table that will be used to calculate the statistic
                                double qstValue;
                                try
                                {
                                    // A missing column or a DBNull value throws inside this call,
                                    // and the catch below turns that into 0.
                                    operation = ReplaceQuestionStatisticNamesByNumbers(operation, actualRCRank, secondaryRank, secondaryObjectRank, col, j);

                                    // Calculate the statistic
                                    qstValue = CalculateEquationFromString.GetExpressionResult(operation);
                                }
                                catch (Exception)
                                {
                                    qstValue = 0;
                                }
                                statsValues.Add(qstValue);
                            }
                            // Question values start right after the statistic values of the same
                            // cell block.
                            InsertStatsInMatrix(_matrix, _structure, statsValues, mainElmItem.RankNumber, subElmItem.RankNumber, !stat, tertiaryRank, secondaryObjectRank, QuestionStatisticContainer, StatisticContainer.Count, ReportStructure.ReportElement.ElementType.QuestionStatistic);
                            statsValues.Clear();

                            // The first count recorded for each result code rank is kept.
                            // SetMatrixCustomStats starts its custom values after that many cells.
                            int count = StatisticContainer.Count + QuestionStatisticContainer.Count;
                            if (!customStatRCOffset.ContainsKey(subElmItem.RankNumber))
                                customStatRCOffset.Add(subElmItem.RankNumber, count);
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Walks the same main and sub axes, totals and tertiary loop as SetMatrixStats, but only
        /// for custom statistics. Each custom value is a ratio of two component values that
        /// SetMatrixStats stored in customStatManager.
        /// </summary>
        private void SetMatrixCustomStats(ReportStructure.ReportElement[,] _matrix, ReportStructure _structure)
        {
            // Detect column
            bool col = this.ResultCodeInColumn();

            // Stat use
            bool stat = !this.ReportRequest.Report.hasVerticalStatistics;

            bool useReportRequest = col && !stat || !col && stat;

            ReportStructure.ReportElement mainElm, subElm;
            if (col)
            {
                mainElm = _structure.RowElement;
                subElm = _structure.ColumnElement;
            }
            else
            {
                mainElm = _structure.ColumnElement;
                subElm = _structure.RowElement;
            }

            List<string> CustomStatisticContainer = new List<string>();
            if (useReportRequest)
            {
                CustomStatisticContainer = GetAllUsedCustomStatistic();
            }

            foreach (ReportStructure.ReportElement mainElmItem in mainElm.ElementList)
            {
                bool isHorizontalTotal = false;
                bool isVerticalTotal = false;
                // Secondary rank number
                int secondaryRank = mainElmItem.RankNumber;
                int secondaryObjectRank = mainElmItem.ObjectRank;

                if (mainElmItem.RankNumber == 0)
                {
                    if (col)
                    {
                        isHorizontalTotal = true;
                    }
                    else
                    {
                        isVerticalTotal = true;
                    }
                    secondaryRank = mainElm.ElementList[0].RankNumber;
                    secondaryObjectRank = mainElm.ElementList[0].ObjectRank;
                }
                int nb = GetNbElementWhoArentStats(mainElmItem);
                foreach (ReportStructure.ReportElement subElmItem in subElm.ElementList)
                {
                    if (col)
                    {
                        isVerticalTotal = false;
                    }
                    else
                    {
                        isHorizontalTotal = false;
                    }
                    if (subElmItem.RankNumber == 0)
                    {
                        if (col)
                        {
                            isVerticalTotal = true;
                        }
                        else
                        {
                            isHorizontalTotal = true;
                        }
                        CustomStatisticContainer = GetAllUsedCustomStatistic();
                    }

                    // Get the statistic names used in the corresponding result codes
                    if (!useReportRequest)
                    {
                        if (col && !isHorizontalTotal || !col && !isVerticalTotal)
                        {
                            CustomStatisticContainer = GetCustomStatsName(subElmItem.RankNumber);
                        }

                    }

                    // Get the Statistic informations here
                    if ((!isHorizontalTotal && !isVerticalTotal)
                        || (isHorizontalTotal && !isVerticalTotal && this.ReportRequest.Report.hasTotalFilterVertical)
                        || (!isHorizontalTotal && isVerticalTotal && this.ReportRequest.Report.hasTotalFilterHorizontal)
                        || (isHorizontalTotal && isVerticalTotal && this.ReportRequest.Report.hasGrandTotalFilter))
                    {
                        int tertiaryRank = 0;
                        for (int j = 0; j < (nb) || j == 0; j++)
                        {
                            if (GetNbElementWhoArentStats(mainElmItem) > 0)
                            {
                                // get informations from statistics
                                secondaryObjectRank = mainElmItem.ElementList[j].ObjectRank;
                                tertiaryRank = mainElmItem.ElementList[j].RankNumber;
                            }

                            // get custom stats                                
                            int customStatRegKey = customStatRCOffset[subElmItem.RankNumber];

                            List<double> customStatsValues = new List<double>();
                            foreach (string customStatName in CustomStatisticContainer)
                            {
                                double value = 0;
                                // Custom statistics are computed only for plain cells. Total cells
                                // get double.MinValue, which InsertStatsInMatrix shows as the
                                // translated NA text.
                                if (!isHorizontalTotal && !isVerticalTotal)
                                {
                                    double NumeDenoValue1 = 0, NumeDenoValue2 = 0;

                                    #region CustomStat

                                    string Key = "", id1 = "", str = "";

                                    // Only the first row for the id is considered, and only when
                                    // its RCId equals this result code's rank; otherwise the value
                                    // stays 0.
                                    DataRow[] temprows = customStatTable.Select("Id = " + customStatName);
                                    if (temprows != null && temprows.Length != 0 && temprows[0]["RCId"].ToString() == subElmItem.RankNumber.ToString())
                                    {
                                        // The numerator key matches the one SetCustomStatisticInfo
                                        // registered. The detail id uses main rank 0 when the
                                        // numerator status is VerticalTotal or GrandTotal. For
                                        // example, object rank 1, main rank 5 and no tertiary rank
                                        // give "1/5", or "1/0" for those statuses.
                                        Key = temprows[0]["NumeRC"].ToString() + "/" + temprows[0]["NumeStatId"];
                                        CustomStatComposanteDetail cscd1 = customStatManager.GetCustomStatComposanteDetail(Key);

                                        id1 = secondaryObjectRank.ToString() + "/";

                                        if (temprows[0]["NumeStatus"].ToString() == "VerticalTotal" || temprows[0]["NumeStatus"].ToString() == "GrandTotal")
                                            id1 += "0";
                                        else
                                            id1 += mainElmItem.RankNumber.ToString();

                                        if (tertiaryRank != 0)
                                            id1 += "/" + tertiaryRank.ToString();
                                        NumeDenoValue1 = cscd1.GetDetail(id1);
                                        // Time statistics are held in seconds and converted to
                                        // hours here, so 7200 becomes 2.
                                        if (IsTimeStat(temprows[0]["NumeStatId"].ToString()))
                                            NumeDenoValue1 = NumeDenoValue1 / 3600;

                                        // The denominator is built the same way from its own
                                        // result code, statistic id and status.
                                        str = temprows[0]["DenoRC"].ToString() + "/" + temprows[0]["DenoStatId"];
                                        CustomStatComposanteDetail cscd2 = customStatManager.GetCustomStatComposanteDetail(str);

                                        id1 = secondaryObjectRank.ToString() + "/";

                                        if (temprows[0]["DenoStatus"].ToString() == "VerticalTotal" || temprows[0]["DenoStatus"].ToString() == "GrandTotal")
                                            id1 += "0";
                                        else
                                            id1 += mainElmItem.RankNumber.ToString();

                                        if (tertiaryRank != 0)
                                            id1 += "/" + tertiaryRank.ToString();

                                        NumeDenoValue2 = cscd2.GetDetail(id1);
                                        if (IsTimeStat(temprows[0]["DenoStatId"].ToString()))
                                            NumeDenoValue2 = NumeDenoValue2 / 3600;

                                        // The ratio is set only when both parts are non-zero, so a
                                        // zero numerator or denominator gives 0 rather than a
                                        // division. For example, a numerator of 7200 s (2 h) over
                                        // a denominator of 4 gives 0.5.
                                        if (NumeDenoValue1 != 0 && NumeDenoValue2 != 0)
                                            value = (double)NumeDenoValue1 / (double)NumeDenoValue2;
                                    }

                                    #endregion
                                }
                                else
                                {
                                    value = double.MinValue;
                                }

                                customStatsValues.Add(value);
                            }

                            // Custom values start at the count SetMatrixStats recorded for this
                            // result code, after its statistics and question statistics. The
                            // customStatRCOffset lookup above throws KeyNotFoundException when no
                            // count was recorded for that rank.
                            InsertStatsInMatrix(_matrix, _structure, customStatsValues, mainElmItem.RankNumber, subElmItem.RankNumber,
                                !stat, tertiaryRank, secondaryObjectRank, CustomStatisticContainer, customStatRegKey, ReportStructure.ReportElement.ElementType.CustomStatistic);


                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the formula of the given statistic. This formule contains normal and result formulate only (no array).
        /// </summary>
        /// <param name="_statisticName"></param>
        /// <returns></returns>
        private string GetStatisticFormula(string _statisticName)
        {
            // The plain formula is used for cells that are not totals.
            return this.GetStatisticFormula(_statisticName, "StatisticFormula");
        }

        /// <summary>
        /// Get the formula of the given statistic. This formule contains normal and result formulate only (no array).
        /// </summary>
        /// <param name="_statisticName"></param>
        /// <returns></returns>
        private string GetStatisticFormula(string _statisticName, string _columnName)
        {
            // FindRows runs on the id-sorted view. An unknown id gives an empty array, and [0]
            // then throws IndexOutOfRangeException. A non-string or DBNull value becomes null
            // through the as cast.
            DataRowView[] statisticRows = this.StatisticTableIdView.FindRows(_statisticName);

            return statisticRows[0][_columnName] as string;
        }

        /// <summary>
        /// Get the horizontal total statistic formula
        /// </summary>
        /// <param name="_statisticName"></param>
        /// <returns></returns>
        private string GetTotalStatisticFormula(string _statisticName, string _totalType)
        {
            // Vertical and Horizontal are relative to the main axis and are swapped when result
            // codes are not in columns. For example, a Vertical total with result codes in rows
            // reads StatisticHorizontalTotalFormula.
            bool col = this.ResultCodeInColumn();
            string columnName;
            if (_totalType == "Vertical")
            {
                if (col)
                {
                    columnName = "StatisticVerticalTotalFormula";
                }
                else
                {
                    columnName = "StatisticHorizontalTotalFormula";
                }
            }
            else if (_totalType == "Horizontal")
            {
                if (col)
                {
                    columnName = "StatisticHorizontalTotalFormula";
                }
                else
                {
                    columnName = "StatisticVerticalTotalFormula";
                }
            }
            else
            {
                // Any type name other than Vertical or Horizontal reads the grand total column.
                columnName = "StatisticGrandTotalFormula";
            }

            return this.GetStatisticFormula(_statisticName, columnName);
        }

        /// <summary>
        /// Get the statistic value from the result table.
        /// </summary>
        /// <param name="_statisticName"></param>
        /// <param name="_resultCodeRank"></param>
        /// <param name="_interviewerRank"></param>
        /// <param name="_resultCodeInColumn"></param>
        /// <param name="_resultTablePostition"></param>
        /// <returns></returns>
        private double GetStatisticValue(string _statisticName, int _resultCodeRank, int _interviewerRank, int _objectRank, bool _resultCodeInColumn, int _resultTablePostition)
        {
            DataRowView[] resultTableRows = null;
            // Rank 0 means a result code total, so the total view is searched without a result
            // code rank. Both orientations build the same key arrays, because the views' sort
            // columns already reflect the axis.
            if (_resultCodeInColumn)
            {
                if (_resultCodeRank == 0)
                {
                    if (reportRequest.Report.hasGroupByInterviewer)
                    {
                        resultTableRows = this.ResultTableTotalView.FindRows(new object[] { _interviewerRank, _objectRank });
                    }
                    else
                    {
                        resultTableRows = this.ResultTableTotalView.FindRows(new object[] { _interviewerRank, _objectRank });
                    }
                }
                else
                {
                    resultTableRows = this.ResultTableDetailView.FindRows(new object[] { _resultCodeRank, _interviewerRank, _objectRank });
                }
            }
            else
            {
                if (_resultCodeRank == 0)
                {
                    if (reportRequest.Report.hasGroupByInterviewer)
                    {
                        resultTableRows = this.ResultTableTotalView.FindRows(new object[] { _interviewerRank, _objectRank });
                    }
                    else
                    {
                        resultTableRows = this.ResultTableTotalView.FindRows(new object[] { _interviewerRank, _objectRank });
                    }
                }
                else
                {
                    resultTableRows = this.ResultTableDetailView.FindRows(new object[] { _resultCodeRank, _interviewerRank, _objectRank });
                }
            }
            // resultTableRows generates an exception if an index is invalid
            // (vs @statisticFormula that will stop the processing if no value is returned)
            if (resultTableRows.Length <= _resultTablePostition)
            {
                // Fewer matching rows than the requested position gives 0; for example, position 2
                // with only two matches.
                return 0;
            }

            // A missing or non-numeric value parses as 0; DBNull turns into an empty string first.
            double v = 0;
            Double.TryParse(resultTableRows[_resultTablePostition][_statisticName].ToString(), out v);
            
            return v;
        }

        /// <summary>
        /// Replace variable in a given expression by their number
        /// </summary>
        /// <param name="_statisticFormula"></param>
        /// <returns></returns>
        private string ReplaceStatisticNamesByNumbers(string _statisticFormula, int _resultCodeRank, int _interviewerRank, int _objectRank, bool _resultCodeInColumn, int _resultTablePostition)
        {
            // if _statisticFormula = "100*[Purged Nonno]/[Total]_R" then position = 5
            int position = _statisticFormula.IndexOf('[') + 1;

            // Each pass replaces the first bracketed name, together with every other occurrence of
            // it, and then recurses until no '[' is left, so the depth equals the number of
            // distinct names.
            if (position > 0)
            {
                // if  _statisticFormula = "100*[Purged Nonno]/[Total]_R" then statName = "Purged Nonno"
                string statName = _statisticFormula.Substring(position, _statisticFormula.IndexOf(']') - position);
                // 0_OR_100 and NA are not looked up. They are rewritten as the word followed by a
                // colon, a form left for the expression evaluator.
                if (statName == "0_OR_100" || statName == "NA")
                {
                    _statisticFormula = _statisticFormula.Replace("[" + statName + "]", statName + ":");
                }
                else
                {
                    // value.ToString() uses the current culture, so the decimal separator in the
                    // filled formula follows that culture.
                    double value = GetStatisticValue(statName, _resultCodeRank, _interviewerRank, _objectRank, _resultCodeInColumn, _resultTablePostition);
                    // Replace name with value in _statisticFormula
                    _statisticFormula = _statisticFormula.Replace("[" + statName + "]", value.ToString());
                }
                // Replace other variable in _statisticFormula
                _statisticFormula = ReplaceStatisticNamesByNumbers(_statisticFormula, _resultCodeRank, _interviewerRank, _objectRank, _resultCodeInColumn, _resultTablePostition);
            }
            //_statisticFormula has no variables
            return _statisticFormula;
        }

        /// <summary>
        /// Get the statistic value from the result table.
        /// </summary>
        /// <param name="_statisticName"></param>
        /// <param name="_resultCodeRank"></param>
        /// <param name="_interviewerRank"></param>
        /// <param name="_resultCodeInColumn"></param>
        /// <param name="_resultTablePostition"></param>
        /// <returns></returns>
        private double GetQuestionStatisticValue(string _statisticName, int _resultCodeRank, int _interviewerRank, int _objectRank, bool _resultCodeInColumn, int _resultTablePostition)
        {
            DataRow[] resultTableRows = null;
            // Unlike GetStatisticValue, this filters ResultTable with Select on explicit Row or
            // Column columns instead of using the views.
            if (_resultCodeInColumn)
            {
                if (_resultCodeRank == 0)
                {
                    if (reportRequest.Report.hasGroupByInterviewer)
                    {
                        // For totals while grouping by interviewer, the rows are ordered by result
                        // code rank and the first sub rank, which fixes the row that
                        // _resultTablePostition points at.
                        resultTableRows = this.ResultTable.Select(string.Format("RowRank = {0} AND RowObjectRank = {1}", _interviewerRank, _objectRank), "ResultCodeRank,SubRowRank1");
                    }
                    else
                    {
                        resultTableRows = this.ResultTable.Select(string.Format("RowRank = {0} AND RowObjectRank = {1}", _interviewerRank, _objectRank));
                    }
                }
                else
                {
                    resultTableRows = this.ResultTable.Select(string.Format("ResultCodeRank = {0} AND RowRank = {1} AND RowObjectRank = {2}", _resultCodeRank, _interviewerRank, _objectRank));
                }
            }
            else
            {
                if (_resultCodeRank == 0)
                {
                    if (reportRequest.Report.hasGroupByInterviewer)
                    {
                        resultTableRows = this.ResultTable.Select(string.Format("ColumnRank = {0} AND ColumnObjectRank = {1}", _interviewerRank, _objectRank), "ResultCodeRank,SubColumnRank1");
                    }
                    else
                    {
                        resultTableRows = this.ResultTable.Select(string.Format("ColumnRank = {0} AND ColumnObjectRank = {1}", _interviewerRank, _objectRank));
                    }
                }
                else
                {
                    resultTableRows = this.ResultTable.Select(string.Format("ResultCodeRank = {0} AND ColumnRank = {1} AND ColumnObjectRank = {2}", _resultCodeRank, _interviewerRank, _objectRank));
                }
            }
            // resultTableRows generates an exception if an index is invalid
            // (vs @statisticFormula that will stop the processing if no value is returned)
            if (resultTableRows.Length <= _resultTablePostition)
            {
                return 0;
            }

            return Convert.ToDouble(resultTableRows[_resultTablePostition][_statisticName]);
        }

        /// <summary>
        /// Replace variable in a given expression by their number
        /// </summary>
        /// <param name="_statisticFormula"></param>
        /// <returns></returns>
        private string ReplaceQuestionStatisticNamesByNumbers(string _statisticFormula, int _resultCodeRank, int _interviewerRank, int _objectRank, bool _resultCodeInColumn, int _resultTablePostition)
        {
            // Same substitution loop as ReplaceStatisticNamesByNumbers, but without the special
            // words.
            int position = _statisticFormula.IndexOf('[') + 1;

            if (position > 0)
            {
                string statName = _statisticFormula.Substring(position, _statisticFormula.IndexOf(']') - position);
                double value = GetQuestionStatisticValue(statName, _resultCodeRank, _interviewerRank, _objectRank, _resultCodeInColumn, _resultTablePostition);
                _statisticFormula = _statisticFormula.Replace("[" + statName + "]", value.ToString());
                _statisticFormula = ReplaceQuestionStatisticNamesByNumbers(_statisticFormula, _resultCodeRank, _interviewerRank, _objectRank, _resultCodeInColumn, _resultTablePostition);
            }
            return _statisticFormula;
        }

        /// <summary>
        /// Insert stats (stats and question stats) in the matrix.
        /// </summary>
        /// <param name="_matrix"></param>
        /// <param name="_listToAdd"></param>
        /// <param name="_InterviewerRank"></param>
        /// <param name="_ResultCodeRank"></param>
        /// <param name="_insertInRow"></param>
        private void InsertStatsInMatrix(ReportStructure.ReportElement[,] _matrix,
            ReportStructure _structure,
            List<double> _listToAdd,
            int _InterviewerRank,
            int _ResultCodeRank,
            bool _insertInRow,
            int _secondaryRank,
            int _objectRank,
            List<String> _statsType,
            int _startingAt,
            ReportStructure.ReportElement.ElementType _elementType)
        {
            // Finds the header cells for the given ranks and writes one formatted cell per value,
            // moving one row (_insertInRow) or one column further for each value.
            int secondaryRank = 0;
            int rank = 0;
            int width = _structure.Length;
            int height = _structure.Height;

            // Get appropriate rank
            int xPositionInMatrix;
            int yPositionInMatrix;
            // A rank of 0 on either axis marks a total cell, which gets a *Total element type.
            bool totalElement = (_ResultCodeRank == 0 || _InterviewerRank == 0);
            bool shouldSearchForSecondaryRank = _secondaryRank != 0;
            bool isRow = false;
            // With result codes in columns, the result code rank is searched along row 0 with
            // object rank 1, and the tree rank is searched down column 0 with its object rank (1
            // for the total). Otherwise the roles are swapped.
            if (this.ResultCodeInColumn())
            {
                secondaryRank = _InterviewerRank;
                rank = _ResultCodeRank;
                isRow = false;
                xPositionInMatrix = 1;
                if (secondaryRank == 0)
                {
                    yPositionInMatrix = 1;
                }
                else
                {
                    yPositionInMatrix = _objectRank;
                }
            }
            else
            {
                secondaryRank = _ResultCodeRank;
                rank = _InterviewerRank;
                // isRow is set only on this branch, so the tertiary rank is searched across row 1
                // when the tree is on the columns, and down column 1 when it is on the rows.
                isRow = shouldSearchForSecondaryRank;
                yPositionInMatrix = 1;
                if (rank == 0)
                {
                    xPositionInMatrix = 1;
                }
                else
                {
                    xPositionInMatrix = _objectRank;
                }
            }

            // The arguments make the first search scan row 0 across all columns and the second
            // scan column 0 down all rows; see FindMatrixRankPosition for which index each
            // parameter moves.
            int xRankPosition = FindMatrixRankPosition(_matrix, rank, xPositionInMatrix, 0, 0, 0, width, false);
            int yRankPosition = FindMatrixRankPosition(_matrix, secondaryRank, yPositionInMatrix, 0, 0, height, 0, true);
                        
            // The tertiary search starts from the position just found, so it finds the first
            // matching child to the right of, or below, its parent header.
            if (shouldSearchForSecondaryRank) // The tertiary Rank
            {
                if (isRow)
                {
                    xRankPosition = FindMatrixRankPosition(_matrix, _secondaryRank, 1, xRankPosition, 1, width, false);
                }
                else
                {
                    yRankPosition = FindMatrixRankPosition(_matrix, _secondaryRank, yRankPosition, 1, height, 1, true);
                }
            }
                       
            if (_insertInRow)
            {
                // _startingAt skips the cells already used by earlier value types. With 3
                // statistics, for example, the first question statistic lands 3 cells further on.
                yRankPosition += _startingAt; // Start inserting at starting at if need be.
            }
            else
            {
                xRankPosition += _startingAt; // Start inserting at starting at if need be.
            }

            for (int i = 0; i < _listToAdd.Count; i++)
            {
                double value = _listToAdd[i];
                string textValue = "0";
                string statNameToInsert = string.Empty;
                ReportStructure.ReportElement.DataType gridDataType = ReportStructure.ReportElement.DataType.Text;
                if (_elementType == ReportStructure.ReportElement.ElementType.Statistic)
                {
                    statNameToInsert = this.GetStatisticReportName(_statsType[i]);
                    // Formatting follows the statistic's report name: counts are integers, rates
                    // are decimals, percentages are multiplied by 100 with a % sign, and time
                    // statistics go through TimeToString. Any other statistic keeps the text "0"
                    // with the Text type.
                    if (statNameToInsert == "NbCalls" || statNameToInsert == "NbCases" || statNameToInsert == "UnusedCaseCount" || statNameToInsert == "CaseCallCount")
                    {
                        gridDataType = ReportStructure.ReportElement.DataType.Integer;
                        // Format "0" rounds to a whole number, so 12.6 gives "13".
                        textValue = value.ToString("0");
                    }
                    else if (statNameToInsert == "CallsPerHour" || statNameToInsert == "CasesPerConnHours" || statNameToInsert == "CallsPerRecord")
                    {
                        gridDataType = ReportStructure.ReportElement.DataType.Decimal;
                        int nbDecimal = this.ReportRequest.Report.NumberOfDecimal;

                        // I think it might be useful to refactor this algo into a method that gets a value and returns the rounded value.
                        if (this.ReportRequest.Report.RoundOption == "Truncate")
                        {
                            // Truncate keeps nbDecimal places; with 2 places 1.239 becomes 1.23.
                            // RoundUp adds 4 at the next place before the "N" format rounds; with
                            // 2 places 1.2312 + 0.004 = 1.2352 gives "1.24". Other options rely on
                            // the "N" rounding alone.
                            value = Math.Truncate(value * Math.Pow(10, nbDecimal)) / Math.Pow(10, nbDecimal);
                        }
                        else if (this.ReportRequest.Report.RoundOption == "RoundUp")
                        {
                            value = value + (4 / Math.Pow(10, nbDecimal + 1));
                        }
                        textValue = value.ToString("N" + nbDecimal);
                    }
                    else if (statNameToInsert == "CallPercentH" || statNameToInsert == "CallPercentV" || statNameToInsert == "CasePercentH" || statNameToInsert == "CasePercentV")
                    {
                        // double.MinValue marks a cell without a value; it becomes the translated
                        // NA text with the Text type.
                        if (value != double.MinValue)
                        {
                            gridDataType = ReportStructure.ReportElement.DataType.Percent;
                            // The values are fractions, so 0.1234 is shown as "12.34%" with 2
                            // decimals.
                            value = value * 100;

                            int nbDecimal = this.ReportRequest.Report.NumberOfDecimal;

                            if (this.ReportRequest.Report.RoundOption == "Truncate")
                            {
                                value = Math.Truncate(value * Math.Pow(10, nbDecimal)) / Math.Pow(10, nbDecimal);
                            }
                            else if (this.ReportRequest.Report.RoundOption == "RoundUp")
                            {
                                value = value + (4 / Math.Pow(10, nbDecimal + 1));
                            }

                            textValue = (value.ToString("N" + nbDecimal) + "%");
                        }
                        else
                        {
                            gridDataType = ReportStructure.ReportElement.DataType.Text;
                            textValue = Torrira.Data.Reporting.Manager.Translate("NA");
                        }
                    }
                    else if (IsTimeStat(_statsType[i]))
                    {
                        // Hours and Minutes give a decimal type, Seconds an integer, and any other
                        // format (hh:mm:ss text) the Date type.
                        if (this.ReportRequest.Report.timeFormat == "Hours" 
                            || this.ReportRequest.Report.timeFormat == "Minutes")
                        {
                            gridDataType = ReportStructure.ReportElement.DataType.Decimal;
                        }
                        else if (this.ReportRequest.Report.timeFormat == "Seconds")
                        {
                            gridDataType = ReportStructure.ReportElement.DataType.Integer;
                        }
                        else
                        {
                            gridDataType = ReportStructure.ReportElement.DataType.Date;
                        }

                        // The seconds are made whole before formatting. Round adds 0.5 (12.6 gives
                        // 13), RoundUp adds 0.9 (12.2 gives 13 and 12.05 gives 12), and otherwise
                        // the fraction is dropped.
                        if (this.ReportRequest.Report.RoundOption == "Round")
                        {
                            value += 0.5;
                        }
                        else if (this.ReportRequest.Report.RoundOption == "RoundUp")
                        {
                            value += 0.9;
                        }
                        value = Math.Truncate(value);
                        textValue = this.TimeToString(value);
                    }
                }
                else if (_elementType == ReportStructure.ReportElement.ElementType.QuestionStatistic)
                {
                    // Question statistics use their own decimal count and option, with the same
                    // Truncate and RoundUp arithmetic.
                    QuestionStatistic tempStat = GetQuestionStatistic(Convert.ToInt32(_statsType[i]));
                    statNameToInsert = tempStat.name;

                    gridDataType = ReportStructure.ReportElement.DataType.Decimal;
                    int nbDecimal = tempStat.nbOfDecimals;
                    string option = tempStat.option;

                    // I think it might be useful to refactor this algo into a method that gets a value and returns the rounded value.
                    if (option == "Truncate")
                    {
                        value = Math.Truncate(value * Math.Pow(10, nbDecimal)) / Math.Pow(10, nbDecimal);
                    }
                    else if (option == "RoundUp")
                    {
                        value = value + (4 / Math.Pow(10, nbDecimal + 1));
                    }
                    textValue = value.ToString("N" + nbDecimal);
                }
                else
                {
                    if (value != double.MinValue)
                    {
                        // Custom values take their decimals, option and percent display from their
                        // customStatTable row. Without a row the text stays "0".
                        DataRow[] row = customStatTable.Select("Id = " + _statsType[i]);
                        if (row != null && row.Length != 0)
                        {
                            bool display = (bool)row[0]["DisplayPercent"];
                            int nbDecimal = (int)row[0]["NumberOfDecimal"];
                            string option = row[0]["Option"].ToString();

                            if (display)
                            {
                                gridDataType = ReportStructure.ReportElement.DataType.Percent;
                                // With DisplayPercent set, the ratio is shown multiplied by 100
                                // but without a % sign in the text.
                                value *= 100;
                            }
                            else
                            {
                                gridDataType = ReportStructure.ReportElement.DataType.Decimal;
                            }
                            // I think it might be useful to refactore this allgo to a method that gets a value and returns the rounded value.
                            if (option == "Truncate")
                            {
                                value = Math.Truncate(value * Math.Pow(10, nbDecimal)) / Math.Pow(10, nbDecimal);
                            }
                            else if (option == "RoundUp")
                            {
                                value = value + (4 / Math.Pow(10, nbDecimal + 1));
                            }
                            textValue = value.ToString("N" + nbDecimal);
                        }
                    }
                    else
                    {
                        gridDataType = ReportStructure.ReportElement.DataType.Text;
                        textValue = Torrira.Data.Reporting.Manager.Translate("NA");
                    }
                }

                // Each value becomes its own single-cell element at row y, column x.
                SetMatrixElement(_matrix, textValue, yRankPosition, xRankPosition, _insertInRow, totalElement, gridDataType, _elementType);
                
                if (_insertInRow)
                {
                    ++yRankPosition;
                }
                else
                {
                    ++xRankPosition;
                }
            }
        }

        /// <summary>
        /// Scans one header line for the first cell with both the rank and the object rank, and
        /// returns -1 when none matches. With _searchRow true, the first index stays at _startingY
        /// and the second runs from _startingX up to _limitX. Otherwise the second index stays at
        /// _startingX and the first runs from _startingY up to _limitY. Because the matrix is
        /// [column, row], true walks down a column and false walks across a row.
        /// </summary>
        private int FindMatrixRankPosition(ReportStructure.ReportElement[,] _matrix, int _rankToFind, int _objectRank, int _startingX, int _startingY, int _limitX, int _limitY, bool _searchRow)
        {
            int position = -1;
            bool found = false;

            if (_searchRow)
            {
                for (int i = _startingX; i < _limitX && !found; ++i)
                {
                    if (_matrix[_startingY, i] != null && _matrix[_startingY, i].RankNumber == _rankToFind && _matrix[_startingY, i].ObjectRank == _objectRank)
                    {
                        position = i;
                        found = true;
                    }
                }
            }
            else
            {
                for (int i = _startingY; i < _limitY && !found; ++i)
                {
                    if (_matrix[i, _startingX] != null && _matrix[i, _startingX].RankNumber == _rankToFind && _matrix[i, _startingX].ObjectRank == _objectRank)
                    {
                        position = i;
                        found = true;
                    }
                }
            }
            return position;
        }

        /// <summary>
        /// Same scan without the object rank check; it is used for the tertiary rank on the second
        /// header line.
        /// </summary>
        private int FindMatrixRankPosition(ReportStructure.ReportElement[,] _matrix, int _rankToFind, int _startingX, int _startingY, int _limitX, int _limitY, bool _searchRow)
        {
            int position = -1;
            bool found = false;
            if (_searchRow)
            {
                for (int i = _startingX; i < _limitX && !found; ++i)
                {
                    if (_matrix[_startingY, i] != null && _matrix[_startingY, i].RankNumber == _rankToFind)
                    {
                        position = i;
                        found = true;
                    }
                }
            }
            else
            {
                for (int i = _startingY; i < _limitY && !found; ++i)
                {
                    if (_matrix[i, _startingX] != null && _matrix[i, _startingX].RankNumber == _rankToFind)
                    {
                        position = i;
                        found = true;
                    }
                }
            }
            return position;
        }

        private void SetMatrixElement(ReportStructure.ReportElement[,] _matrix, List<ReportStructure.ReportElement> _elementList, int _rowPostition, int _colPostition, bool _isRow)
        {
            // Places siblings one after another. Each starts where the previous one's span
            // (GetLenght) ends, down the rows for row headers or across the columns for column
            // headers.
            int previousRowPosition = _rowPostition;
            int previousColPosition = _colPostition;
            foreach (ReportStructure.ReportElement element in _elementList)
            {
                SetMatrixElement(_matrix, element, previousRowPosition, previousColPosition, _isRow);
                if (_isRow)
                {
                    previousRowPosition += element.GetLenght();
                }
                else
                {
                    previousColPosition += element.GetLenght();
                }
            }

        }

        private void SetMatrixElement(ReportStructure.ReportElement[,] _matrix, ReportStructure.ReportElement _elementToInsert, int _rowPosition, int _colPosition, bool _isRow)
        {
            // initialize parameters
            int rowToInsert = _rowPosition;
            // Children start one level further in, at the parent's position along the axis: one
            // column right for row headers, one row down for column headers. For example, a row
            // header at row 2, column 0 with children spanning 3 and 2 puts them at rows 2 and 5
            // of column 1.
            int colToInsert = _colPosition;
            if (_isRow)
            {
                ++colToInsert;
            }
            else
            {
                ++rowToInsert;
            }

            foreach (ReportStructure.ReportElement childElement in _elementToInsert.ElementList)
            {
                SetMatrixElement(_matrix, childElement, rowToInsert, colToInsert, _isRow);
                if (_isRow)
                {
                    rowToInsert += childElement.GetLenght();
                }
                else
                {
                    colToInsert += childElement.GetLenght();
                }

            }
            // The orientation flag lets GetGridElement and GetReportElementHeight decide whether
            // the span is a height or a width.
            _elementToInsert.IsRowElement = _isRow;
            // Stored as [column, row], after its children, so an element always occupies the first
            // cell of its span.
            _matrix[_colPosition, _rowPosition] = _elementToInsert;
        }

        private void SetMatrixElement(ReportStructure.ReportElement[,] _matrix, string _textToInsert, int _rowPosition, int _colPosition, bool _isRow, bool _isTotalElement, ReportStructure.ReportElement.DataType _dataType, ReportStructure.ReportElement.ElementType _elementType)
        {
            // Non-total cells keep the default element type of a new ReportElement; only totals
            // get a *Total type, with the custom type as the fallback.
            ReportStructure.ReportElement newElement = new ReportStructure.ReportElement();
            newElement.TextValue = _textToInsert;
            if (_isTotalElement)
            {
                if (_elementType == ReportStructure.ReportElement.ElementType.Statistic)
                {
                    newElement.Type = ReportStructure.ReportElement.ElementType.StatisticTotal;
                }
                else if (_elementType == ReportStructure.ReportElement.ElementType.QuestionStatistic)
                {
                    newElement.Type = ReportStructure.ReportElement.ElementType.QuestionStatisticTotal;
                }
                else
                {
                    newElement.Type = ReportStructure.ReportElement.ElementType.CustomStatisticTotal;
                }
            }
            newElement.ElementDataType = _dataType;
            this.SetMatrixElement(_matrix, newElement, _rowPosition, _colPosition, _isRow);
        }
        #endregion
        #endregion
        #region Getter
        private bool ResultCodeInColumn()
        {
            // Result codes count as being in a column when any column object type has the result
            // code type id. The layout is rescanned on every call.
            foreach (ObjectType type in this.ReportRequest.Report.ReportLayout.ColumnTypes)
            {
                if (type.id == (int)Torrira.Data.Reporting.ObjectType.Types.ResultCode)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This function return the element needed based on the order of the objectTypes and data availability
        /// </summary>
        /// <param name="_collection"></param>
        /// <returns></returns>
        private List<ReportGroups> GetElementNeededList(ObjectTypeCollection _collection)
        {
            // Maps layout object types to request groups in layout order and skips unknown ids. A
            // date type is inserted just before the time slices if they are already listed, so
            // dates always precede times; for example, [Interviewer, Time, Date] gives
            // [InterviewerGroups, DateGroups, TimeSliceGroups].
            List<ReportGroups> retourList = new List<ReportGroups>();

            foreach (ObjectType type in _collection)
            {
                if (type.id == (int)Torrira.Data.Reporting.ObjectType.Types.Interviewer)
                {
                    retourList.Add(this.ReportRequest.Report.InterviewerGroups);
                }
                else if (type.id == (int)Torrira.Data.Reporting.ObjectType.Types.ResultCode)
                {
                    retourList.Add(this.ReportRequest.Report.ResultCodeGroups);
                }
                else if (type.id == (int)Torrira.Data.Reporting.ObjectType.Types.Time)
                {
                    retourList.Add(this.ReportRequest.Report.TimeSliceGroups);
                }
                else if (type.id == (int)Torrira.Data.Reporting.ObjectType.Types.Date)
                {
                    if (retourList.Contains(this.ReportRequest.Report.TimeSliceGroups))
                    {
                        retourList.Insert(retourList.IndexOf(this.ReportRequest.Report.TimeSliceGroups), this.ReportRequest.Report.DateGroups);
                    }
                    else
                    {
                        retourList.Add(this.ReportRequest.Report.DateGroups);
                    }
                }
            }
            return retourList;
        }

        /// <summary>
        /// This function build and return a list of all statistics which are targeted by all result codes
        /// (Return a list of statistic Id)
        /// </summary>
        /// <returns></returns>
        private List<string> GetAllUsedStatistic()
        {
            // Builds the union of statistic ids (as strings) across non-deleted result code
            // groups, in first-seen order without duplicates.
            List<string> returnList = new List<string>();
            foreach (ObjectGroup resultCodeGroup in this.ReportRequest.Report.ResultCodeGroups)
            {
                if (!resultCodeGroup.deleted)
                {
                    // Get a list of all statistic that exists directly in the given result code
                    foreach (ReportRequest.xml.Statistic statistic in resultCodeGroup.Statistics)
                    {
                        if (returnList.IndexOf(statistic.id.ToString()) == -1)
                        {
                            returnList.Add(statistic.id.ToString());                            
                        }
                    }
                }
            }
            return returnList;
        }

        /// <summary>
        /// This function build and return a list of all statistics which are targeted by the given result code group
        /// </summary>
        /// <returns></returns>
        private List<string> GetAllUsedStatistic(ObjectGroup _statisticContainer)
        {
            List<string> returnValue = new List<string>();

            // Get a list of all statistic that exists directly in the given result code
            foreach (ReportRequest.xml.Statistic statistic in _statisticContainer.Statistics)
            {
                if (returnValue.IndexOf(statistic.id.ToString()) == -1)
                {
                    returnValue.Add(statistic.id.ToString());
                }
            }

            return returnValue;
        }

        /// <summary>
        /// This function build and return a list of all statistics which are targeted by all result codes
        /// (Return a list of question statistic Id)
        /// </summary>
        /// <returns></returns>
        private List<string> GetAllUsedQuestionStatistic()
        {
            List<string> returnList = new List<string>();
            foreach (ObjectGroup resultCodeGroup in this.ReportRequest.Report.ResultCodeGroups)
            {
                if (!resultCodeGroup.deleted)
                {
                    foreach (QuestionStatisticUse questionStatistic in resultCodeGroup.questionStatisticsUse)
                    {
                        // Ids without a question statistic definition in the request are left out.
                        if (returnList.IndexOf(questionStatistic.id.ToString()) == -1 && GetQuestionStatistic(questionStatistic.id) != null)
                        {
                            returnList.Add(questionStatistic.id.ToString());
                        }
                    }
                }
            }
            return returnList;
        }

        /// <summary>
        /// Per-group version. The deleted flag is not checked here, and the id of the resolved
        /// definition is what gets listed.
        /// </summary>
        private List<string> GetAllUsedQuestionStatistic(ObjectGroup _statisticContainer)
        {
            List<string> returnValue = new List<string>();

            // Get a list of all statistic that exists directly in the given result code
            foreach (QuestionStatisticUse questionStatistic in _statisticContainer.questionStatisticsUse)
            {
                QuestionStatistic questionStat = ReportRequesteHelper.GetQuestionStatById(this.ReportRequest.Report, questionStatistic.id);
                if (questionStat != null)
                {
                    if (returnValue.IndexOf(questionStat.id.ToString()) == -1)
                    {
                        returnValue.Add(questionStat.id.ToString());
                    }
                }
            }

            return returnValue;
        }


        /// <summary>
        /// Builds the union of custom statistic ids over non-deleted groups, excluding any whose
        /// numerator or denominator status equals the Notvalid enum name.
        /// </summary>
        private List<string> GetAllUsedCustomStatistic()
        {
            List<string> returnList = new List<string>();
            foreach (ObjectGroup resultCodeGroup in this.ReportRequest.Report.ResultCodeGroups)
            {
                if (!resultCodeGroup.deleted)
                {
                    foreach (CustomStatistic customStat in resultCodeGroup.customStatistics)
                    {
                        if (customStat.numeratorStatus != ReportRequesteHelper.StatisticStatus.Notvalid.ToString() &&
                            customStat.denominatorStatus != ReportRequesteHelper.StatisticStatus.Notvalid.ToString())
                        {
                            if (returnList.IndexOf(customStat.id.ToString()) == -1)
                            {
                                returnList.Add(customStat.id.ToString());
                            }
                        }
                    }
                }
            }
            return returnList;
        }

        private List<string> GetAllUsedCustomStatistic(ObjectGroup _statisticContainer)
        {
            List<string> returnValue = new List<string>();

            // Get a list of all statistic that exists directly in the given result code
            foreach (CustomStatistic customStat in _statisticContainer.customStatistics)
            {
                if (customStat.numeratorStatus != ReportRequesteHelper.StatisticStatus.Notvalid.ToString() &&
                    customStat.denominatorStatus != ReportRequesteHelper.StatisticStatus.Notvalid.ToString())
                {
                    if (returnValue.IndexOf(customStat.id.ToString()) == -1)
                    {
                        returnValue.Add(customStat.id.ToString());
                    }
                }
            }

            return returnValue;
        }
        #endregion
        #region Subroutine
        /// <summary>
        /// A row is dropped when it has at least one statistic result cell and none of those cells
        /// holds a non-zero number or an hh:mm:ss value with a non-zero part. Text such as NA
        /// counts as empty, and total cells are not examined. Keys and values are both the row
        /// index, so the dictionary acts as a set.
        /// </summary>
        private Dictionary<int, int> FindEmptyRows(ReportStructure.ReportElement[,] _matrix, ReportStructure _structure)
        {
            int matrixHeight = _structure.Height;
            int matrixWidth = _structure.Length;
            Dictionary<int, int> emptyRowsDictionary = new Dictionary<int, int>();

            // Init parameters
            for (int i = 0; i < matrixHeight; ++i)
            {
                bool isEmpty = true;
                bool hasStatistic = true;
                for (int j = 0; j < matrixWidth; ++j)
                {
                    ReportStructure.ReportElement refElement = _matrix[j, i];
                    if (_matrix[j, i] != null && (refElement.Type == ReportStructure.ReportElement.ElementType.StatisticResult
                                     || refElement.Type == ReportStructure.ReportElement.ElementType.QuestionStatisticResult
                                     || refElement.Type == ReportStructure.ReportElement.ElementType.CustomStatisticResult))
                    {
                        hasStatistic = false;
                        string tmpStr = refElement.TextValue;
                        // The % sign is removed so that "0.00%" parses as 0.
                        if (tmpStr.Contains("%"))
                        {
                            tmpStr = tmpStr.Replace("%", "");
                        }
                        double tempValue;
                        if (double.TryParse(tmpStr, out tempValue))
                        {
                            if (tempValue == 0)
                            {
                                // A zero value keeps scanning the row; the first non-zero value
                                // ends the scan and keeps the row.
                                continue;
                            }
                            isEmpty = false;
                            break;
                        }
                        if (hasTimeValueGreaterThenZero(tmpStr))
                        {
                            isEmpty = false;
                            break;
                        }
                    }
                }
                if (isEmpty && !hasStatistic)
                {
                    emptyRowsDictionary.Add(i, i);
                }
            }
            return emptyRowsDictionary;
        }

        /// <summary>
        /// Expects exactly three colon-separated parts and returns true if any of them parses to a
        /// positive integer. So "00:00:05" is true, "00:00:00" is false and "1.5" is false.
        /// </summary>
        private bool hasTimeValueGreaterThenZero(string _valueToBeChecked)
        {
            string[] splittedString = _valueToBeChecked.Split(':');
            if (splittedString.Length != 3)
            {
                return false;
            }

            int value = 0;
            if (int.TryParse(splittedString[0], out value) && value > 0)
            {
                return true;
            }
            if (int.TryParse(splittedString[1], out value) && value > 0)
            {
                return true;
            }
            if (int.TryParse(splittedString[2], out value) && value > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the kept rows into the grid, compacting them so that grid row matrixY counts only
        /// kept rows.
        /// </summary>
        private ReportGrid GetReportGrid(ReportStructure.ReportElement[,] _matrix, ReportStructure _structure, Dictionary<int, int> _rowsToRemove)
        {
            ReportGrid returnGrid = new ReportGrid();

            int matrixY = 0;
            // maxX is the number of row-header columns; only those columns need headers carried
            // over from removed rows.
            int maxX = _structure.RowElement.GetHeight() - 1;
            int matriHeight = _structure.Height;
            int matrixWidth = _structure.Length;
            ReportStructure.ReportElement earliestElement;

            returnGrid.MatrixWidth = matrixWidth;
            // The grid height excludes the removed rows, while the width stays the same.
            returnGrid.MatrixHeight = matriHeight - _rowsToRemove.Count;

            for (int i = 0; i < matriHeight; ++i) // i is the row
            {
                if (!_rowsToRemove.ContainsKey(i))
                {
                    for (int j = 0; j < matrixWidth; ++j) // j is the col
                    {
                        // Cells already set in the target, for example by a header carried over
                        // from removed rows, are not overwritten. The span of each copied cell is
                        // recomputed so that it no longer counts removed rows.
                        if (returnGrid.Matrix[j, matrixY] == null)
                        {
                            returnGrid.Matrix[j, matrixY] = GetGridElement(_matrix[j, i], GetReportElementHeight(_matrix, _rowsToRemove, i, j, matriHeight, matrixWidth));
                        }
                    }
                    ++matrixY;
                }
                else
                {
                    // For a removed row, each header column looks ahead for the next kept row. A
                    // header that starts in the removed rows and reaches that kept row over an
                    // empty cell is written at the current grid row, so it is not lost along with
                    // its starting row. A non-empty cell in the kept row ends the search, because
                    // that row places its own header.
                    int backup = i;
                    for (int j = 0; j < maxX; ++j) // j is the col == rowstats
                    {
                        int h = i + 1;
                        int backupRow = i;

                        earliestElement = _matrix[j, i];
                        while (h < matriHeight && (returnGrid.MatrixHeight > matrixY && returnGrid.Matrix[j, matrixY] == null))// H is the actual row in smallRawStats
                        {
                            if (_matrix[j, h] != null)
                            {
                                earliestElement = _matrix[j, h];
                                backupRow = h;
                            }
                            if (!_rowsToRemove.ContainsKey(h))
                            {
                                if (_matrix[j, h] != null)
                                {
                                    break;
                                }
                                returnGrid.Matrix[j, matrixY] = GetGridElement(earliestElement, GetReportElementHeight(_matrix, _rowsToRemove, backupRow, j, matriHeight, matrixWidth));
                                break;
                            }
                            ++h;
                        }
                        // Column 0 decides how far to skip. i jumps to the row before the kept row
                        // that was found (or to the last row), and the loop's ++i lands on that
                        // kept row, so the whole run of removed rows is consumed at once.
                        if (j == 0)
                        {
                            backup = h = h - 1;
                        }
                    }
                    if (i < backup)
                    {
                        i = backup;
                    }
                }
            }
            // fix top left square if is not created
            for (int x = 0; x < returnGrid.Matrix.GetLength(1); ++x)
            {
                if (returnGrid.Matrix[0, x] != null)
                {
                    break;
                }
                // For each leading grid row whose first cell is empty, counts the empty cells from
                // the left up to the first filled cell after them, and puts one empty placeholder
                // spanning that count in the first cell. The loop stops at the first row that
                // already has a first cell.
                int width = 0;
                int y = 0;
                for (y = 0; y < returnGrid.Matrix.GetLength(0); ++y)
                {
                    if (returnGrid.Matrix[y, x] == null)
                        ++width;
                    else if (width > 0)
                        break;
                }
                returnGrid.Matrix[0, x] = new ReportGrid.GridElement();
                returnGrid.Matrix[0, x].Text = "";
                if (width > 0)
                    returnGrid.Matrix[0, x].Width = width;
                returnGrid.Matrix[0, x].ElementTypes.Add(ReportGrid.GridElement.ElementType.EMPTY);
            }
            return returnGrid;
        }

        private int GetReportElementHeight(ReportStructure.ReportElement[,] _matrix, Dictionary<int, int> _rowsToRemove, int _row, int _col, int _maxRow, int _maxCol)
        {
            // Returns the span a cell covers in the grid: 0 for an empty cell, and the element's
            // own length when no rows are removed or the cell is a statistic value. Header cells
            // are re-measured. A row header spans the rows down to the next filled cell in its
            // column, counting only kept rows; a column header spans the columns up to the next
            // filled cell on its row.
            int retour = 1;
            if (_matrix[_col, _row] == null)
            {
                retour = 0;
            }
            else
            {
                if (_rowsToRemove.Count == 0
                    || _matrix[_col, _row].Type == ReportStructure.ReportElement.ElementType.QuestionStatisticResult
                    || _matrix[_col, _row].Type == ReportStructure.ReportElement.ElementType.QuestionStatisticTotal
                    || _matrix[_col, _row].Type == ReportStructure.ReportElement.ElementType.CustomStatisticResult
                    || _matrix[_col, _row].Type == ReportStructure.ReportElement.ElementType.CustomStatisticTotal
                    || _matrix[_col, _row].Type == ReportStructure.ReportElement.ElementType.StatisticResult
                    || _matrix[_col, _row].Type == ReportStructure.ReportElement.ElementType.StatisticTotal)
                {
                    retour = _matrix[_col, _row].GetLenght();
                }
                else
                {
                    retour = 0;
                    if (_matrix[_col, _row].IsRowElement)
                    {
                        // Example: a header at row 3, followed by empty rows 4 and 5 and the next
                        // header at row 6, with row 4 removed, gets a span of 2.
                        do
                        {
                            if (!_rowsToRemove.ContainsKey(_row))
                            {
                                ++retour;
                            }
                            ++_row;
                            if (_row >= _maxRow)
                            {
                                break;
                            }
                        } while (_matrix[_col, _row] == null);
                    }
                    else
                    {
                        // Columns are never removed, so a column header's span is simply the run
                        // of empty cells to its right, plus itself.
                        do
                        {
                            ++retour;
                            ++_col;
                        } while (_col < _maxCol && _matrix[_col, _row] == null);
                    }
                }
            }
            return retour;
        }

        /// <summary>
        /// Null gives null; otherwise the element's own length is used as its span.
        /// </summary>
        private ReportGrid.GridElement GetGridElement(ReportStructure.ReportElement _reportElement)
        {
            if (_reportElement == null)
            {
                return null;
            }
            return this.GetGridElement(_reportElement, _reportElement.GetLenght());
        }

        private ReportGrid.GridElement GetGridElement(ReportStructure.ReportElement _reportElement, int _newLenght)
        {
            // Builds a grid cell with mapped element and content types. Statistic headers show
            // their translated or stored name instead of the id. The span goes into Height for row
            // elements or Width for column elements, with the other dimension set to 1.
            ReportGrid.GridElement returnValue = null;
            if (_reportElement != null)
            {
                returnValue = new ReportGrid.GridElement();
                returnValue.ElementTypes.Add(GetGridElementType(_reportElement.Type));
                returnValue.ContentType = GetGridDataType(_reportElement.ElementDataType);

                //Statistic? Translate it.
                if (_reportElement.Type == ReportStructure.ReportElement.ElementType.Statistic)
                {
                    // Statistic headers hold an id and are shown through the translation table in
                    // this report's language.
                    returnValue.Text = GetStatisticName(_reportElement.TextValue);
                }
                else if (_reportElement.Type == ReportStructure.ReportElement.ElementType.QuestionStatistic)
                {
                    returnValue.Text = GetQuestionStatistic(Convert.ToInt32(_reportElement.TextValue)).name;
                }
                else if (_reportElement.Type == ReportStructure.ReportElement.ElementType.CustomStatistic)
                {
                    returnValue.Text = string.Empty;
                    // A custom statistic without a row in customStatTable is shown with an empty
                    // label.
                    DataRow[] rows = customStatTable.Select("Id = " + _reportElement.TextValue);
                    if (rows != null && rows.Length != 0)
                        returnValue.Text = rows[0]["Name"].ToString();
                }
                else
                {
                    returnValue.Text = _reportElement.TextValue;
                }
                
                // Value cells are right aligned and labels left aligned; total value cells
                // (TTL_STAT) keep the default alignment.
                if (returnValue.ElementTypes.Contains(ReportGrid.GridElement.ElementType.STAT_NUMBER))
                {
                    returnValue.Alignment = ReportGrid.GridElement.TextAlignment.Right;
                }
                else if (returnValue.ElementTypes.Contains(ReportGrid.GridElement.ElementType.STAT_TYPE) ||
                    returnValue.ElementTypes.Contains(ReportGrid.GridElement.ElementType.INTERVIEWER_NAME) ||
                    returnValue.ElementTypes.Contains(ReportGrid.GridElement.ElementType.SEC_RC_NAME))
                {
                    returnValue.Alignment = ReportGrid.GridElement.TextAlignment.Left;
                }

                if (_reportElement.IsRowElement)
                {
                    returnValue.Height = _newLenght;
                    returnValue.Width = 1;
                }
                else
                {
                    returnValue.Height = 1;
                    returnValue.Width = _newLenght;
                }
            }
            return returnValue;
        }

        private ReportGrid.GridElement.ElementType GetGridElementType(ReportStructure.ReportElement.ElementType _type)
        {
            // Maps structure element types to grid types. Any type not listed here, including the
            // default one, becomes STAT_NUMBER.
            ReportGrid.GridElement.ElementType retour;
            if (_type == ReportStructure.ReportElement.ElementType.Interviewer)
            {
                retour = ReportGrid.GridElement.ElementType.INTERVIEWER_NAME;
            }
            else if (_type == ReportStructure.ReportElement.ElementType.ResultCode)
            {
                retour = ReportGrid.GridElement.ElementType.SEC_RC_NAME;
            }
            else if (       _type == ReportStructure.ReportElement.ElementType.Statistic 
                        ||  _type == ReportStructure.ReportElement.ElementType.QuestionStatistic 
                        ||  _type == ReportStructure.ReportElement.ElementType.CustomStatistic)
            {
                retour = ReportGrid.GridElement.ElementType.STAT_TYPE;
            }
            else if (       _type == ReportStructure.ReportElement.ElementType.StatisticResult 
                        ||  _type == ReportStructure.ReportElement.ElementType.QuestionStatisticResult 
                        ||  _type == ReportStructure.ReportElement.ElementType.CustomStatisticResult)
            {
                retour = ReportGrid.GridElement.ElementType.STAT_NUMBER;
            }
            else if (       _type == ReportStructure.ReportElement.ElementType.StatisticTotal 
                        ||  _type == ReportStructure.ReportElement.ElementType.QuestionStatisticTotal 
                        ||  _type == ReportStructure.ReportElement.ElementType.CustomStatisticTotal)
            {
                retour = ReportGrid.GridElement.ElementType.TTL_STAT;
            }
            else
            {
                retour = ReportGrid.GridElement.ElementType.STAT_NUMBER;
            }
            return retour;
        }

        private ReportGrid.GridElement.DataType GetGridDataType(ReportStructure.ReportElement.DataType _dataType)
        {
            // Data types not listed here become Text.
            ReportGrid.GridElement.DataType retour;
            if (_dataType == ReportStructure.ReportElement.DataType.Date)
            {
                retour = ReportGrid.GridElement.DataType.Date;
            }
            else if (_dataType == ReportStructure.ReportElement.DataType.Decimal)
            {
                retour = ReportGrid.GridElement.DataType.Decimal;
            }
            else if (_dataType == ReportStructure.ReportElement.DataType.Integer)
            {
                retour = ReportGrid.GridElement.DataType.Integer;
            }
            else if (_dataType == ReportStructure.ReportElement.DataType.Percent)
            {
                retour = ReportGrid.GridElement.DataType.Percent;
            }
            else
            {
                retour = ReportGrid.GridElement.DataType.Text;
            }
            return retour;
        }

        private bool IsTimeStat(string _statName)
        {
            // Looks up by statistic id; the list is built on first use from fixed statistic names.
            return (this.TimeStatList.IndexOf(_statName) != -1);
        }

        /// <summary>
        /// Convert from a number of second to hh:mm:ss
        /// </summary>
        /// <param name="_nbSeconds"></param>
        /// <returns></returns>
        private string TimeToString(double _nbSeconds)
        {
            // Formats seconds according to the report time format. Hours or Minutes give a decimal
            // with the report's decimals and rounding option, so 5400 s becomes "1.50" hours or
            // "90.00" minutes with 2 decimals. Seconds gives the raw total, and anything else
            // gives TimeSpan text.
            TimeSpan t = TimeSpan.FromSeconds(_nbSeconds);

            double retour = 0;
            string answer = t.ToString();

            if (reportRequest.Report.timeFormat == "Hours")
            {
                retour = t.TotalHours;
                int nbDecimale = this.ReportRequest.Report.NumberOfDecimal;

                if (this.ReportRequest.Report.RoundOption == "Truncate")
                {
                    retour = Math.Truncate(retour * Math.Pow(10, nbDecimale)) / Math.Pow(10, nbDecimale);
                }
                else if (this.ReportRequest.Report.RoundOption == "RoundUp")
                {
                    retour = retour + (4 / Math.Pow(10, nbDecimale + 1));
                }
                answer = retour.ToString("N" + nbDecimale);

            }
            else if (reportRequest.Report.timeFormat == "Minutes")
            {
                retour = t.TotalMinutes;
                int nbDecimale = this.ReportRequest.Report.NumberOfDecimal;

                if (this.ReportRequest.Report.RoundOption == "Truncate")
                {
                    retour = Math.Truncate(retour * Math.Pow(10, nbDecimale)) / Math.Pow(10, nbDecimale);
                }
                else if (this.ReportRequest.Report.RoundOption == "RoundUp")
                {
                    retour = retour + (4 / Math.Pow(10, nbDecimale + 1));
                }
                answer = retour.ToString("N" + nbDecimale);

            }
            else if (reportRequest.Report.timeFormat == "Seconds")
            {
                // TotalSeconds is already whole here, because InsertStatsInMatrix truncates the
                // value before calling.
                answer = t.TotalSeconds.ToString();
            }
            // corriger hh:mm:ss > hh > 24
            else
            {
                // TimeSpan text shows whole days as "d.hh:mm:ss". When there are days, that prefix
                // is replaced by the total hours, so 93600 s, "1.02:00:00", becomes "26:00:00".
                if (t.Days > 0)
                {
                    string checkval;
                    checkval = answer.Substring(0, answer.IndexOf(':'));
                    int HValue = (int)t.TotalHours;
                    answer = answer.Replace(checkval, HValue.ToString());
                }
            }
            return answer;
        }

        private void BuildTimeStatList()
        {
            // Resolves each fixed statistic name to its id through the name view; a name absent
            // from the statistic table throws inside GetStatisticId.
            List<string> statIds = new List<string>();

            statIds.Add(GetStatisticId("Mean Call Time"));
            statIds.Add(GetStatisticId("Call time per record"));
            statIds.Add(GetStatisticId("Total call time"));
            statIds.Add(GetStatisticId("Total waiting time"));
            statIds.Add(GetStatisticId("Total idle time"));
            statIds.Add(GetStatisticId("Total connection time"));
            statIds.Add(GetStatisticId("Case call time"));
            statIds.Add(GetStatisticId("Sum of all times"));
            statIds.Add(GetStatisticId("Wrap Up Time"));
            // Assigned through the setter, so the TimeStatList getter no longer sees null and does
            // not rebuild the list.
            TimeStatList = statIds;
        }

        private int GetNbElementWhoArentStats(ReportStructure.ReportElement _element)
        {
            // Counts the children that are neither statistic headers nor statistic totals; these
            // are the tertiary elements SetMatrixStats iterates.
            int count = 0;
            foreach (ReportStructure.ReportElement item in _element.ElementList)
            {
                if (item.Type != ReportStructure.ReportElement.ElementType.Statistic
                    && item.Type != ReportStructure.ReportElement.ElementType.StatisticTotal
                    && item.Type != ReportStructure.ReportElement.ElementType.QuestionStatistic
                    && item.Type != ReportStructure.ReportElement.ElementType.QuestionStatisticTotal
                    && item.Type != ReportStructure.ReportElement.ElementType.CustomStatistic
                    && item.Type != ReportStructure.ReportElement.ElementType.CustomStatisticTotal)
                {
                    ++count;
                }
            }
            return count;
        }

        /// <summary>
        /// Get the language reference from the statistic id
        /// </summary>
        /// <param name="_statisticId"></param>
        /// <returns></returns>
        private string GetStatisticName(string _statisticId)
        {
            // The key order must match the view's sort columns (ObjectId, LanguageId, TableName,
            // ObjectProperty). A missing translation for the language leaves the array empty, and
            // [0] then throws IndexOutOfRangeException.
            DataRowView[] rows = this.StatisticTranslationTableView.FindRows(new object[] { _statisticId, Language, "Statistic", "StatisticName" });
            return rows[0]["TextValue"].ToString();
        }

        /// <summary>
        /// Get the statistic id from the name
        /// </summary>
        /// <param name="_statisticName">Name of the statistic as User language</param>
        /// <returns>The statistic Id</returns>
        private string GetStatisticId(string _statisticName)
        {
            DataRowView[] statisticRows = this.StatisticTableNameView.FindRows(_statisticName);
            // Name lookup through the name-sorted view; if names repeat, the first match wins.
            return statisticRows[0]["StatisticId"].ToString();
        }

        /// <summary>
        /// Get the statistic Report name from the statistic id
        /// </summary>
        /// <param name="_statisticId"></param>
        /// <returns></returns>
        private string GetStatisticReportName(string _statisticId)
        {
            // The report name drives the number formatting in InsertStatsInMatrix.
            DataRowView[] statisticRows = this.StatisticTableIdView.FindRows(_statisticId);
            return statisticRows[0]["StatisticReportName"].ToString();
        }

        private QuestionStatistic GetQuestionStatistic(int _questionStatId)
        {
            return ReportRequesteHelper.GetQuestionStatById(this.ReportRequest.Report, _questionStatId);
        }
        #endregion

        #region SetCustomStatisticInfo

        /// <summary>
        /// Adds one customStatTable row for each custom statistic in the group with this id whose
        /// numerator and denominator are both valid. It registers both components with
        /// customStatManager under "resultCodeRank/statisticId", so that SetMatrixStats stores
        /// their values. Only the first statistic of the numerator and of the denominator is used.
        /// </summary>
        private string SetCustomStatisticInfo(int _statisticId, ObjectGroup _customStatGroup)
        {

            DataRow row = null;
            string ret = string.Empty;
            string key = string.Empty;

            foreach (CustomStatistic cs in _customStatGroup.customStatistics)
            {
                if (cs.id == _statisticId)
                {
                    if (cs.numeratorStatus != ReportRequesteHelper.StatisticStatus.Notvalid.ToString() && cs.denominatorStatus != ReportRequesteHelper.StatisticStatus.Notvalid.ToString())
                    {
                        row = customStatTable.NewRow();
                        row["Id"] = cs.id;
                        row["Name"] = cs.name;
                        row["RCId"] = _customStatGroup.number;
                        row["DisplayPercent"] = cs.displayPercentage;
                        row["NumberOfDecimal"] = cs.numberDecimal;
                        row["Option"] = cs.option;
                        
                        row["NumeStatus"] = cs.numeratorStatus;
                        // A HorizontalTotal or GrandTotal numerator is keyed on result code rank
                        // 0, the rank of the result code total in SetMatrixStats, so its values
                        // come from that total. For example, statistic 7 with GrandTotal registers
                        // "0/7".
                        if (cs.numeratorStatus == "HorizontalTotal" || cs.numeratorStatus == "GrandTotal")
                            row["NumeRC"] = 0;
                        else
                            row["NumeRC"] = cs.numerator.number;
                        row["NumeStatId"] = cs.numerator.Statistics.StatisticCollection[0].id;
                        
                        row["DenoStatus"] = cs.denominatorStatus;
                        if (cs.denominatorStatus == "HorizontalTotal" || cs.denominatorStatus == "GrandTotal")
                            row["DenoRC"] = 0;
                        else
                            row["DenoRC"] = cs.denominator.number;
                        row["DenoStatId"] = cs.denominator.Statistics.StatisticCollection[0].id;

                        // The row is added before the keys are built because each key reads the
                        // stored rank back from the row.
                        customStatTable.Rows.Add(row);

                        // The keys use the stored rank, so total statuses register rank 0 while
                        // the other statuses use the component group's number.
                        key = row["NumeRC"].ToString() + "/" + cs.numerator.Statistics.StatisticCollection[0].id.ToString();
                        customStatManager.AddComposanteDetail(key);

                        key = row["DenoRC"].ToString() + "/" + cs.denominator.Statistics.StatisticCollection[0].id.ToString();
                        customStatManager.AddComposanteDetail(key);
                    }
                }
            }

            return ret;
        }
        #endregion
    }
}
