/*
 * Reads a questionnaire's structure (questions, choice codes, labels, languages) and its response
 * counts for reporting. Data comes from the system database through
 * DbConnection.CreateTorriraSystemDbClient, or from a project database chosen by _projectID. Most
 * members build a SQL string around this.Id, run it, and return a copy of the first result table,
 * or null when no DataSet or no table comes back. Question objects are created lazily.
 * GetQuestionByAlias goes through GetQuestion, which loads the alias list once under syncRoot and
 * caches each Question by alias. PrimaryLanguage and CultureInfo are also computed on first use
 * and cached, and setting Language clears the cached culture.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Text;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{
    [global::System.Serializable]
    public class Questionnaire : Object
    {
        #region Members

        /// <summary>
        /// Cache of Question objects keyed by alias. Only GetQuestion fills it, only under
        /// syncRoot, and only for aliases present in questionAliases.
        /// </summary>
        private Hashtable questions = new Hashtable();
        /// <summary>
        /// One-column table of this questionnaire's aliases, ordered by position. Null means it has
        /// not been loaded yet. LoadQuestionList sets Alias as its primary key so Rows.Contains can
        /// test membership by alias.
        /// </summary>
        private DataTable questionAliases;
        /// <summary>
        /// Culture derived from Language, built on first read of the CultureInfo property. Setting
        /// Language resets it to null so the next read rebuilds it.
        /// </summary>
        private CultureInfo cultureInfo;
        /// <summary>
        /// Null until AssertPrimaryLanguage has run LoadPrimaryLanguage. After a completed load it
        /// stays non-null and is never reloaded.
        /// </summary>
        private string primaryLanguage;
        /// <summary>
        /// Language override for this instance. While it is empty, the Language getter returns
        /// Manager.CurrentDataLanguage instead.
        /// </summary>
        private string _language = "";
        /// <summary>
        /// Lock object shared by GetQuestion, AssertQuestionList and AssertPrimaryLanguage, so each
        /// lazy load runs once per instance even with concurrent callers. C# locks are reentrant,
        /// so GetQuestion can call AssertQuestionList while it already holds this lock.
        /// </summary>
        private object syncRoot = new object();
        #endregion

        #region Construction

        private enum Respondents
        {
            Completed, Touched, Sample
        }

        private enum Elements
        {
            CodesOnly, All
        }

        /// <summary>
        /// build a Questionnaire object from the database
        /// </summary>
        internal Questionnaire(int _id, DataRow _dataRow)
            : base(_id, _dataRow)
        { }

        /// <summary>
        /// Returns the cached Question for _alias, creating and caching it on first request if the
        /// alias belongs to this questionnaire. An unknown alias returns null and is not cached. A
        /// null _alias makes the Hashtable indexer throw ArgumentNullException.
        /// </summary>
        private Question GetQuestion(string _alias)
        {
            Question top = null;
            lock (syncRoot)
            {
                // The alias list must be loaded before the Rows.Contains test below; otherwise
                // questionAliases would still be null and the membership check would throw.
                this.AssertQuestionList();
                top = (Question)this.questions[_alias];
                if (top == null && this.questionAliases.Rows.Contains(_alias))
                {
                    // Each Question receives the questionnaire id, its alias and a reference back
                    // to this questionnaire. It is stored immediately so later lookups return the
                    // same instance.
                    top = new Question(this.Id, _alias, this);
                    this.questions[_alias] = top;
                }
            }
            return top;
        }


        /// <summary>
        /// Loads the alias list only while questionAliases is null. If LoadQuestionList throws, the
        /// field is never assigned, so the next call tries the load again.
        /// </summary>
        private void AssertQuestionList()
        {
            lock (syncRoot)
            {
                if (this.questionAliases == null)
                {
                    this.LoadQuestionList();
                }
            }
        }

        /// <summary>
        /// Queries the system database for this questionnaire's aliases in position order. Making
        /// Alias the primary key turns Rows.Contains into a keyed lookup. It also requires aliases
        /// to be unique, because the PrimaryKey setter throws when two rows share a value.
        /// </summary>
        private void LoadQuestionList()
        {
            VxDbClient dbc = DbConnection.CreateTorriraSystemDbClient();
            this.questionAliases = dbc.ExecuteQuery("select Alias from Question where questionnaire="
                                                    + this.Id.ToString() + " order by position").Tables[0];
            this.questionAliases.PrimaryKey = new DataColumn[] { this.questionAliases.Columns["Alias"] };
        }
        #endregion

        #region Public methods

        public string Language
        {
            get
            {
                // Resolved on every read, so with no override the result follows whatever
                // Manager.CurrentDataLanguage holds at that moment.
                return (this._language == "") ? Manager.CurrentDataLanguage : this._language;
            }
            set
            {
                this._language = value;
                // Clearing the cached culture forces the CultureInfo getter to rebuild it from the
                // new language on its next read.
                this.cultureInfo = null;
            }
        }
        public string ObjectTypeName
        {
            // The as operator yields null when the stored value is not a string, instead of
            // throwing.
            get { return this.Values["ObjectTypeName"] as string; }
        }

        /// <summary>
        /// Maps Language to a culture once and caches it. After lower-casing, "fr" gives fr-CA,
        /// "de" gives de-DE, and every other value gives en-CA. For example, "FR" becomes "fr" and
        /// maps to fr-CA, while "01" maps to en-CA.
        /// </summary>
        private CultureInfo CultureInfo
        {
            get
            {
                if (this.cultureInfo == null)
                {
                    string cultCode = "en-CA";
                    // ToLower runs on the resolved Language, so a null language at this point
                    // would throw.
                    string lang = this.Language.ToLower();
                    if ("fr" == lang)
                    {
                        cultCode = "fr-CA";
                    }
                    else if ("de" == lang)
                    {
                        cultCode = "de-DE";
                    }
                    this.cultureInfo = new CultureInfo(cultCode);
                }
                return this.cultureInfo;
            }
        }

        /// <summary>
        /// Queries tblObjects on every read; nothing is cached. Returns null when no DataSet, no
        /// table or no row comes back. A DBNull Name becomes an empty string through ToString.
        /// </summary>
        public string QuestionnaireName
        {
            get
            {
                VxDbClient dbClient = DbConnection.CreateTorriraSystemDbClient();
                string query = "SELECT Name FROM tblObjects WHERE k_id = " + Id;
                DataSet ds = dbClient.ExecuteQuery(query);

                  if (ds == null)
                    return null;

                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    return ds.Tables[0].Rows[0]["Name"].ToString();
                }

                return null;
            }
        }

        /// <summary>
        /// Lists the codes of the 'INT' question with their label text in the language returned by
        /// dbo.GetFirstLanguageCode. There is one row per code; MAX picks a single text when a code
        /// has several. CodeText joins code and text with two spaces, so Code "12" with Text "Busy"
        /// gives "12  Busy". The WHERE test on LabelContent.Language drops codes that have no label
        /// in that language, despite the outer join.
        /// </summary>
        public DataTable ResultCodes
        {
            get
            {
                ReportLog.Logger.Trace("Questionnaire: ResultCodes Get started. ");
                VxDbClient dbClient = DbConnection.CreateTorriraSystemDbClient();
                string query = "select Code, Text, (Code + '  ' + Text) AS CodeText from (SELECT DISTINCT cast(QuestionCode.Code as nvarchar) AS Code, Max(cast(LabelContent.Text as nvarchar(4000))) AS Text " +
                    "  FROM QuestionCode " +
                    " LEFT OUTER JOIN LabelContent ON QuestionCode.Questionnaire = LabelContent.Questionnaire AND QuestionCode.Label = LabelContent.Id " +
                    " WHERE QuestionCode.Questionnaire=" + this.Id.ToString() +
                    " AND (QuestionCode.Alias = 'INT') " +
                    " AND (LabelContent.Language in (dbo.GetFirstLanguageCode(" + this.Id.ToString() + "))) " +
                    " group by QuestionCode.Code " +
                    " ) codes ";
                DataSet res = dbClient.ExecuteQuery(query);
                ReportLog.Logger.Trace("Questionnaire: ResultCodes Get done. ");
                // Copy returns a table detached from the DataSet, so callers can change it freely.
                return res.Tables[0].Copy();
            }
        }

        /// <summary>
        /// Runs the same alias query as LoadQuestionList, but fresh on every read and without
        /// caching. A questionnaire with no questions returns an empty table rather than null,
        /// because only the table count is checked.
        /// </summary>
        public DataTable QuestionsAlias
        {
            get
            {
                ReportLog.Logger.Trace("Questionnaire: QuestionsAlias Get started. ");
                VxDbClient dbClient = DbConnection.CreateTorriraSystemDbClient();
                string query = "SELECT Alias FROM Question WHERE Questionnaire = " + this.Id.ToString() + " ORDER BY Position";
                DataSet ds = dbClient.ExecuteQuery(query);

                if (ds == null)
                {
                    ReportLog.Logger.Trace("Questionnaire: QuestionsAlias Get started. No Question Alias found.");
                    return null;
                }

                if (ds.Tables.Count > 0)
                {
                    ReportLog.Logger.Trace("Questionnaire: QuestionsAlias Get done. ");
                    return ds.Tables[0].Copy();
                }

                ReportLog.Logger.Trace("Questionnaire: QuestionsAlias Get done. No Question Alias found.");
                return null;
            }
        }

        public DataTable DiscreteQuestions
        {
            get
            {
                ReportLog.Logger.Trace("Questionnaire: DiscreteQuestions Get started. ");
                VxDbClient dbClient = null;
                try
                {
                    dbClient = DbConnection.CreateTorriraSystemDbClient();

                    string query = "SELECT Alias, ChoiceCount, Position " +
                                   "FROM Question " +
                                   "WHERE Questionnaire = @Id AND ChoiceCount > 0 " +
                                   "ORDER BY Position";
                    DataSet ds = dbClient.ExecuteQuery(
                                    query,
                                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@Id", this.Id)
                                 });
                    // The try block returns from inside, and the finally block below still
                    // disposes the client before the value reaches the caller.
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        ReportLog.Logger.Trace("Questionnaire: DiscreteQuestions Get done. ");
                        return ds.Tables[0].Copy();
                    }

                }
                catch (Exception ex)
                {
                    throw (ex);
                }
                finally
                {
                    // Disposes the client on every path: a normal return, falling through to null,
                    // or an exception. Setting it to null prevents a second dispose.
                    if (dbClient != null)
                    {
                        dbClient.Dispose();
                        dbClient = null;
                    }
                }

                ReportLog.Logger.Trace("Questionnaire: DiscreteQuestions Get done. No Discrete Question found.");
                return null;
            }
        }

        /// <summary>
        /// Same flow as DiscreteQuestions, but it selects the questions flagged HasOpenEnd = 1, in
        /// position order.
        /// </summary>
        public DataTable OpenEndQuestions
        {
            get
            {
                ReportLog.Logger.Trace("Questionnaire: OpenEndQuestions Get started.");
                VxDbClient dbClient = null;
                try
                {
                    dbClient = DbConnection.CreateTorriraSystemDbClient();

                    string query =
                        "SELECT Alias, Position " +
                        "FROM Question " +
                        "WHERE Questionnaire = @Id AND HasOpenEnd = 1 " +
                        "ORDER BY Position";

                    DataSet ds = dbClient.ExecuteQuery(
                                    query,
                                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@Id", this.Id)
                                 });
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        ReportLog.Logger.Trace("Questionnaire: OpenEndQuestions Get done.");
                        return ds.Tables[0].Copy();
                    }

                }
                catch (Exception ex)
                {
                    throw (ex);
                }
                finally
                {
                    if (dbClient != null)
                    {
                        dbClient.Dispose();
                        dbClient = null;
                    }
                }

                ReportLog.Logger.Trace("Questionnaire: OpenEndQuestions Get done. No Open End Question found.");
                return null;
            }
        }

        /// <summary>
        /// Only builds SQL text and does not touch the database. It lists the codes of the 'LANG'
        /// question, each paired with the label whose Language equals that code, so each language
        /// is named in itself. For example, code "02" takes its label from the LabelContent row
        /// with Language '02'. A code with no such label gets a null LanguageLabel.
        /// </summary>
        public string QuestionnaireLanguagesQuery
        {
            get
            {
                ReportLog.Logger.Trace("Questionnaire: QuestionnaireLanguagesQuery Get started.");
                StringBuilder _query = new StringBuilder();
                _query.AppendLine("SELECT  qc.Code AS LanguageCode,");
                _query.AppendLine("        CAST(l.[Text] AS nvarchar(4000)) AS LanguageLabel");
                _query.AppendLine("FROM QuestionCode qc");
                _query.AppendLine("LEFT OUTER JOIN LabelContent l ON qc.Questionnaire = l.Questionnaire");
                _query.AppendLine("    AND qc.[Label] = l.[Id]");
                _query.AppendLine("    AND l.[Language] = qc.Code");
                _query.AppendLine("WHERE qc.[Questionnaire] = " + this.Id.ToString() + " AND qc.Alias='LANG'");

                ReportLog.Logger.Trace("Questionnaire: QuestionnaireLanguagesQuery Get done.");
                return _query.ToString();
            }
        }

        public DataTable QuestionnaireLanguages
        {
            get
            {
                ReportLog.Logger.Trace("Questionnaire: QuestionnaireLanguages Get started.");
                DataSet res = DbConnection.CreateTorriraSystemDbClient().ExecuteQuery(QuestionnaireLanguagesQuery);
                if (res != null && res.Tables.Count > 0 && res.Tables[0].Rows.Count > 0)
                {
                    ReportLog.Logger.Trace("Questionnaire: QuestionnaireLanguages Get done.");
                    return res.Tables[0].Copy();
                }
                

                DataTable languages = new DataTable("Languages");
                // Type.GetType("System.String") resolves to the string type, so both columns hold
                // strings, like the query's code and label columns.
                languages.Columns.Add("LanguageCode", System.Type.GetType("System.String"));
                languages.Columns.Add("LanguageLabel", System.Type.GetType("System.String"));
                DataRow row;
                row = languages.NewRow();
                row["LanguageCode"] = "01";
                // The label is the translated word "Language" plus the ordinal. The first row
                // reads Translate("Language") + " 1" with code "01", and the second uses " 2" with
                // code "02".
                row["LanguageLabel"] = Manager.Translate("Language") + " 1";
                languages.Rows.Add(row);

                row = languages.NewRow();
                row["LanguageCode"] = "02";
                row["LanguageLabel"] = Manager.Translate("Language") + " 2";
                languages.Rows.Add(row);

                ReportLog.Logger.Trace("Questionnaire: QuestionnaireLanguages Get done. No languages found.");
                return languages;
            }
        }

        /// <summary>
        /// Loads the primary language under syncRoot only while it is null. Concurrent first
        /// readers therefore trigger a single load, and later reads skip the database.
        /// </summary>
        private void AssertPrimaryLanguage()
        {
            lock (syncRoot)
            {
                if (this.primaryLanguage == null)
                {
                    this.LoadPrimaryLanguage();
                }
            }
        }

        /// <summary>
        /// Each read goes through AssertPrimaryLanguage, so the first access may hit the database
        /// and later accesses return the cached value.
        /// </summary>
        public string PrimaryLanguage
        {
            get
            {
                this.AssertPrimaryLanguage();
                return this.primaryLanguage;
            }
        }

        /// <summary>
        /// Runs a batch on the system database keyed by this.Id that looks at the 'LANG' question
        /// code at position 1. It keeps the first column of the first row of the first result
        /// table. When that table has no rows, it falls back to "01".
        /// </summary>
        private void LoadPrimaryLanguage()
        {
            ReportLog.Logger.Trace("Questionnaire: LoadPrimaryLanguage started.");

            VxDbClient dbClient = DbConnection.CreateTorriraSystemDbClient();
            string query = "declare @code varchar(80) select @code=code from questioncode where questionnaire= " + this.Id.ToString() + "and alias='LANG' and position=1 if @code is null or @code='' select '01' as codeelse select @code as code";
            DataSet ds = dbClient.ExecuteQuery(query);
            if (ds.Tables[0].Rows.Count == 0)
            {
                this.primaryLanguage = "01";
            }
            else
            {
                // ToString turns a DBNull cell into an empty string, so primaryLanguage is
                // non-null after any completed load.
                this.primaryLanguage = ds.Tables[0].Rows[0][0].ToString();
            }
            ReportLog.Logger.Trace("Questionnaire: LoadPrimaryLanguage done.");
        }

        /// <summary>
        /// Returns question definitions for this questionnaire, with columns renamed for reporting.
        /// It adds the message, long-label and short-label texts in _lang. _aliases and
        /// _excludedAliases are inserted verbatim as SQL list contents, such as "'Q1','Q2'".
        /// </summary>
        public DataTable GetQuestions(string _aliases, string _excludedAliases, string _lang)
        {
            ReportLog.Logger.Trace("Questionnaire: GetQuestions started.");
            StringBuilder _select =
                new StringBuilder(" SELECT ");
            StringBuilder _from =
                new StringBuilder(" FROM [Question] q ");
            StringBuilder _where =
                new StringBuilder(" WHERE q.Questionnaire = " + this.Id.ToString());

            _select.Append("  Position As number ");
            _select.Append(", Alias AS label ");
            _select.Append(", LastModified AS modifDate");
            _select.Append(", MinAnswers AS minAnswers");
            _select.Append(", MaxAnswers AS maxAnswers");
            _select.Append(", HasOpenEnd AS openVariable");
            _select.Append(", Inactive AS inactive");
            _select.Append(", Mask AS mask");
            _select.Append(", LBoundary AS lBoundary");
            _select.Append(", UBoundary AS uBoundary");
            _select.Append(", CodeWidth AS length");
            _select.Append(", MatrixNo AS matrixNo");
            _select.Append(", MatrixLength AS matrixLength");
            _select.Append(", ChoicesOrderPresentation AS choicesOrderPresentation");
            _select.Append(", ChoicesOrderUpTo AS choicesOrderUpTo");
            _select.Append(", EliminateChoicesUpTo AS eliminateChoicesUpTo");
            _select.Append(", EliminateChoicesAccordingTo As eliminateChoicesAccordingTo");
            _select.Append(", SkipTo AS skipTo");
            _select.Append(", ElseTo AS elseTo");
            _select.Append(", Condition AS condition");
            _select.Append(", SerieFirstQuestion AS serie");
            _select.Append(", ml.[Text] AS message");
            _select.Append(", ll.[Text] AS longLabel");
            _select.Append(", sl.[Text] AS shortLabel");
            _select.Append(",MatrixLengthL2, MatrixLengthL3, MatrixLengthL4");
            // Each label is LEFT OUTER JOINed, so a question missing a text in _lang still
            // appears, with null in that column. The language value is escaped because it sits
            // inside a quoted literal.
            _from.Append("LEFT OUTER JOIN LabelContent ml ON  ml.Questionnaire = q.Questionnaire ");
            _from.Append("AND ml.[ID] = q.[Message] ");
            _from.Append("AND ml.[Language] = '" + EscapeSqlLiteral(_lang) + "' ");
            _from.Append("LEFT OUTER JOIN LabelContent ll ON ll.Questionnaire = q.Questionnaire ");
            _from.Append("AND ll.[ID] = q.[LongLabel] ");
            _from.Append("AND ll.[Language] = '" + EscapeSqlLiteral(_lang) + "' ");
            _from.Append("LEFT OUTER JOIN LabelContent sl ON sl.Questionnaire = q.Questionnaire ");
            _from.Append("AND sl.[ID] = q.[ShortLabel] ");
            _from.Append("AND sl.[Language] = '" + EscapeSqlLiteral(_lang) + "' ");

            // A null _aliases means all questions. Only null is tested here, while the exclusion
            // list below is skipped when null or empty.
            if (_aliases != null)
            {
                _where.Append(" AND q.Alias IN (" + _aliases + ") ");
            }
            if (!string.IsNullOrEmpty(_excludedAliases))
            {
                _where.Append(" AND q.Alias NOT IN (" + _excludedAliases + ") ");
            }
            // ORDER BY is appended after every optional filter, because it must end the statement.
            // Any condition added to _where must go before this line.
            _where.Append(" ORDER BY q.Position");

            // Concatenation calls ToString on _select, so the pieces join as SELECT, then FROM
            // with its joins, then WHERE with ORDER BY.
            string query = _select + _from.ToString() + _where.ToString();
            DataSet ds = DbConnection.CreateTorriraSystemDbClient().ExecuteQuery(query);

            if (ds == null)
            {
                ReportLog.Logger.Trace("Questionnaire: GetQuestions done. No Questions found.");
                return null;
            }

            if (ds.Tables.Count > 0)
            {
                ReportLog.Logger.Trace("Questionnaire: GetQuestions done.");
                return ds.Tables[0].Copy();
            }

            ReportLog.Logger.Trace("Questionnaire: GetQuestions done. No Questions found.");
            return null;
        }

        #endregion

        /// <summary>
        /// Multiplies the ChoiceCount values of the listed questions. The first non-null value
        /// seeds the product and null values are skipped. For example, counts 3, 4 and 2 give 3,
        /// then 12, then 24. No rows or only nulls return 0. Because a zero count resets the
        /// product to 0, the next value seeds it again: 3, 0, 5 ends at 5.
        /// </summary>
        public int GetChoicesCountTotal(string _aliases)
        {
            ReportLog.Logger.Trace("Questionnaire: GetChoicesCountTotal started.");
            VxDbClient dbClient = null;
            try
            {
                int count = 0;
                dbClient = DbConnection.CreateTorriraSystemDbClient();

                // Only the questionnaire id is a parameter. The alias list is inserted verbatim
                // and must be non-empty SQL list contents.
                string query = "SELECT ChoiceCount FROM Question WHERE Questionnaire = @Id AND Alias IN (" + _aliases + ")";

                VxDataReader res = dbClient.ExecuteReader(
                    query,
                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@Id", this.Id)
                });

                while (res.Read())
                { 
                    // DBNull values are excluded here, so Convert.ToInt32 only sees real counts.
                    object cChoi = res.GetValue(0);
                    if (cChoi != null && cChoi != System.DBNull.Value)
                    {
                        if (count == 0)
                        {
                            count = Convert.ToInt32(cChoi);
                        }
                        else
                        {
                            count = count * Convert.ToInt32(cChoi);
                        }
                    }
                }

                ReportLog.Logger.Trace("Questionnaire: GetChoicesCountTotal done.");
                return count;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                if (dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }
        }

        /// <summary>
        /// Lists the choice codes of this questionnaire's questions with their label in _lang and
        /// their attribute columns, in question order and then code order. The inner join to
        /// Question keeps only codes whose alias is a question of this questionnaire. The special
        /// code '$$' is left out.
        /// </summary>
        public DataTable GetChoices(int _projectID, string _lang, string _aliases)
        {
            ReportLog.Logger.Trace("Questionnaire: GetChoices started.");
            StringBuilder _query =
                new StringBuilder();
            _query.AppendLine("SELECT  qc.Alias AS Alias,");
            _query.AppendLine("        qc.Code AS Code,");
            _query.AppendLine("        l.[Text] AS Label,");
            _query.AppendLine("        qc.SkipTo AS SkipTo,");
            _query.AppendLine("        qc.AttR AS AttR,");
            _query.AppendLine("        qc.AttC AS AttC,");
            _query.AppendLine("        qc.AttF AS AttF,");
            _query.AppendLine("        qc.AttI AS AttI,");
            _query.AppendLine("        qc.AttO AS AttO,");
            _query.AppendLine("        qc.AttN AS AttN,");
            _query.AppendLine("        qc.AttX AS AttX,");
            _query.AppendLine("        qc.AttD AS AttD,");
            _query.AppendLine("        qc.AttS AS AttS");
            _query.AppendLine("FROM Question q");
            _query.AppendLine("JOIN QuestionCode qc ON q.Questionnaire = qc.Questionnaire");
            _query.AppendLine("    AND q.Alias = qc.Alias");
            // An outer join, so a code with no label in _lang still appears with a null Label.
            _query.AppendLine("LEFT OUTER JOIN LabelContent l ON qc.Questionnaire = l.Questionnaire");
            _query.AppendLine("    AND qc.[Label] = l.[ID]");
            _query.AppendLine("    AND l.[Language] = '" + EscapeSqlLiteral(_lang) + "'");
            _query.AppendLine("WHERE q.Questionnaire = " + this.Id.ToString());
            _query.AppendLine("    AND qc.code <> '$$'");
            // A null _aliases returns the choices of every question. Otherwise it is used verbatim
            // as the IN list.
            if (_aliases != null)
            {
                _query.AppendLine("    AND q.Alias IN (" + _aliases + ")");
            }
            _query.AppendLine("ORDER BY q.Position, qc.Position");


            DataSet ds = DbConnection.CreateTorriraSystemDbClient().ExecuteQuery(_query.ToString());

            if (ds == null)
            {
                ReportLog.Logger.Trace("Questionnaire: GetChoices done. No Choices found.");
                return null;
            }

            if (ds.Tables.Count > 0)
            {
                ReportLog.Logger.Trace("Questionnaire: GetChoices done.");
                return ds.Tables[0].Copy();
            }

            ReportLog.Logger.Trace("Questionnaire: GetChoices done. No Choices found.");
            return null;
        }

        /// <summary>
        /// Finds the language code whose label equals _languageLabel in the GetLanguages table. The
        /// query aliases that column as lowercase "text"; "Text" still resolves because DataTable
        /// column lookup falls back to a case-insensitive match when the name is unambiguous.
        /// Returns _default when no row matches or the code is null.
        /// </summary>
        public string GetLanguageCode(int _projectID, string _languageLabel, string _default)
        {
            ReportLog.Logger.Trace("Questionnaire: GetLanguageCode started.");
            DataRow[] rows = this.GetLanguages(_projectID).Select("Text = '" + _languageLabel + "'");
            if (rows.Length == 0)
            {
                ReportLog.Logger.Trace("Questionnaire: GetLanguageCode started. Returned Default value.");
                return _default;
            }
            if (rows[0]["LangCode"] == null || rows[0]["LangCode"] == System.DBNull.Value)
            {
                ReportLog.Logger.Trace("Questionnaire: GetLanguageCode done. Returned Default value.");
                return _default;
            }

            ReportLog.Logger.Trace("Questionnaire: GetLanguageCode done.");
            // LangCode comes from a CASE over a character column, so it is a string and the cast
            // holds.
            return (string)rows[0]["LangCode"];
        }

        public string GetLanguageId(int _projectID, string _langCode, string _default)
        {
            ReportLog.Logger.Trace("Questionnaire: GetLanguageId started.");
            DataTable table = this.GetLanguages(_projectID);
            table.CaseSensitive = false;
            DataRow[] rows = table.Select("LangCode = '" + _langCode + "'");
            if (rows.Length == 0)
            {
                ReportLog.Logger.Trace("Questionnaire: GetLanguageId done. Returned Default value.");
                return _default;
            }
            if (rows[0]["LangId"] == null || rows[0]["LangId"] == System.DBNull.Value)
            {
                ReportLog.Logger.Trace("Questionnaire: GetLanguageId done. Returned Default value.");
                return _default;
            }

            ReportLog.Logger.Trace("Questionnaire: GetLanguageId done.");
            return rows[0]["LangId"].ToString();
        }

        /// <summary>
        /// Public entry to the cached lookup in GetQuestion. It returns null for an alias that is
        /// not in this questionnaire.
        /// </summary>
        public Question GetQuestionByAlias(string _alias)
        {
            return this.GetQuestion(_alias);
        }

        /// <summary>
        /// Lists aliases in position order, leaving out those named in piiVariables. That argument
        /// is inserted verbatim as the contents of NOT IN (...), for example "'EMAIL','PHONE'".
        /// Returns an empty table, not null, when every alias is excluded.
        /// </summary>
        public DataTable GetPublicQuestionsAlias(string piiVariables)
        {
            ReportLog.Logger.Trace("Questionnaire: GetPublicQuestionsAlias started.");
            VxDbClient dbClient = DbConnection.CreateTorriraSystemDbClient();
            string query = "SELECT Alias FROM Question WHERE Questionnaire = " + this.Id.ToString() + " AND Alias NOT IN (" + piiVariables + ") ORDER BY Position";
            DataSet ds = dbClient.ExecuteQuery(query);

            if (ds == null)
            {
                ReportLog.Logger.Trace("Questionnaire: GetPublicQuestionsAlias done. No Public Question Alias found.");
                return null;
            }

            if (ds.Tables.Count > 0)
            {
                ReportLog.Logger.Trace("Questionnaire: GetPublicQuestionsAlias done.");
                return ds.Tables[0].Copy();
            }

            ReportLog.Logger.Trace("Questionnaire: GetPublicQuestionsAlias done. No Public Question Alias found.");
            return null;
        }

        /// <summary>
        /// Reads the questionnaire's languages from the project database selected by _projectID.
        /// Each row holds the LANG code, its own-language label as text, and its position as
        /// LangId. The client is closed and disposed before the result is processed.
        /// </summary>
        public DataTable GetLanguages(int _projectID)
        {
            ReportLog.Logger.Trace("Questionnaire: GetLanguages started.");
            VxDbClient dbClient = DbConnection.CreateProjectDbClient(_projectID);
            string query = "";
            // The CASE replaces an empty code with '01', so the code always has a usable value in
            // the returned rows.
            query += "select distinct LangCode = case QC.code when null then '01' when '' then '01' else QC.code end, ";
            query += "cast(LC.Text as nvarchar(4000)) as text,qc.position as LangId ";
            query += "from questioncode QC,LabelContent LC ";
            query += "where LC.Questionnaire = " + this.Id.ToString() + " ";
            query += "and QC.alias='LANG' ";
            query += "and QC.Questionnaire = LC.Questionnaire ";
            query += "and QC.Label = LC.Id ";
            query += "and LC.Language = QC.code ";
            DataTable t = dbClient.ExecuteQuery(query).Tables[0];
            dbClient.CloseConnection();
            dbClient.Dispose();
            if (t.Rows.Count == 0)
            {
                t.Rows.Add(new object[] { "01", Manager.Translate("Language") + " 1", 1 });
                t.Rows.Add(new object[] { "02", Manager.Translate("Language") + " 2", 2 });
            }
            // Keying by LangCode requires one row per code. DISTINCT covers all three columns, so
            // one code with two different texts would make this setter throw.
            t.PrimaryKey = new DataColumn[] { t.Columns["LangCode"] };
            ReportLog.Logger.Trace("Questionnaire: GetLanguages done.");
            return t;
        }

        /// <summary>
        /// Counts responses per question alias, matrix row and code for respondents returned by
        /// _respondentFilter. That argument is a SQL subquery that must expose ResRespondent. Only
        /// responses with RpsType 0 count, and '$$' codes are excluded. The inner join and the
        /// WHERE tests on Rps mean a code nobody chose produces no row at all.
        /// </summary>
        public DataTable GetChoicesFrequencies(int _projectID, string _resp, string _aliases, string _respondentFilter)
        {
            ReportLog.Logger.Trace("Questionnaire: GetChoicesFrequencies started.");
            StringBuilder _query = new StringBuilder();
            VxDbClient dbClient = DbConnection.CreateProjectDbClient(_projectID);
            _query.AppendLine("SELECT  qc.Alias AS Alias,");
            _query.AppendLine("        Rps.RpsMatrix AS MatrixRow,");
            _query.AppendLine("        qc.Code AS Code,");
            _query.AppendLine("        Count(RpsRespondent) AS Frequency");
            _query.AppendLine("FROM QuestionCode qc");
            _query.AppendLine("LEFT OUTER JOIN dbo.Response Rps ON qc.Code = Rps.RpsContent AND qc.Alias = Rps.RpsQuestion");
            _query.AppendLine("JOIN (" + _respondentFilter + " ) Res ON Rps.RpsRespondent = Res.ResRespondent");
            _query.AppendLine("WHERE qc.Questionnaire = " + this.Id.ToString());
            _query.AppendLine("    AND qc.code <> '$$'");
            _query.AppendLine("    AND Rps.RpsType = 0");
            // When given, the alias list restricts both the code side and the response side to the
            // same questions.
            if (_aliases != null)
            {
                _query.AppendLine("    AND qc.Alias IN (" + _aliases + ")");
                _query.AppendLine("    AND Rps.RpsQuestion IN (" + _aliases + ")");
            }
            // qc.Position is grouped so the ORDER BY can list codes in their defined order within
            // each alias and matrix row.
            _query.AppendLine("GROUP BY qc.Alias, qc.Position, RpsMatrix, qc.Code");
            _query.AppendLine("ORDER BY qc.Alias, qc.Position, RpsMatrix");

            DataSet ds = dbClient.ExecuteQuery(_query.ToString());

            if (ds == null)
            {
                ReportLog.Logger.Trace("Questionnaire: GetChoicesFrequencies done. No Choices Frequency found.");
                return null;
            }

            if (ds.Tables.Count > 0)
            {
                ReportLog.Logger.Trace("Questionnaire: GetChoicesFrequencies done.");
                return ds.Tables[0].Copy();
            }

            ReportLog.Logger.Trace("Questionnaire: GetChoicesFrequencies done. No Choices Frequency found.");
            return null;
        }

        /// <summary>
        /// Returns the distinct answers given to questions whose Mask contains $E or $R, keeping
        /// only answers that are not one of the question's defined codes. Each row pairs an alias
        /// with one such raw value, for filtered respondents and RpsType 0.
        /// </summary>
        public DataTable GetResponses(int _projectID, string _resp, string _aliases, string _respondentFilter)
        {
            ReportLog.Logger.Trace("Questionnaire: GetResponses started.");
            StringBuilder _query = new StringBuilder();
            VxDbClient dbClient = DbConnection.CreateProjectDbClient(_projectID);
            _query.AppendLine("SELECT DISTINCT q.Alias AS Alias,");
            _query.AppendLine("                Rps.RpsContent AS Code");
            _query.AppendLine("FROM Question q");
            _query.AppendLine("INNER JOIN dbo.Response Rps ON q.Alias = Rps.RpsQuestion");
            _query.AppendLine("INNER JOIN (" + _respondentFilter + ") Res ON Rps.RpsRespondent = Res.ResRespondent");
            _query.AppendLine("WHERE q.Questionnaire = " + this.Id.ToString());
            _query.AppendLine("    AND (CHARINDEX('$E', q.Mask) <> 0 OR CHARINDEX('$R', q.Mask) <> 0)");
            // The correlated NOT IN removes every defined code of the same question, so only
            // entered values remain.
            _query.AppendLine("    AND Rps.RpsContent NOT IN (SELECT qc.Code AS code FROM QuestionCode qc WHERE qc.Questionnaire = q.Questionnaire AND qc.Alias = q.Alias)");
            _query.AppendLine("    AND Rps.RpsType = 0");
            if (_aliases != null)
            {
                _query.AppendLine("    AND q.Alias IN (" + _aliases + ")");
            }

            DataSet ds = dbClient.ExecuteQuery(_query.ToString());
            dbClient.CloseConnection();
            if (ds == null)
            {
                ReportLog.Logger.Trace("Questionnaire: GetResponses done. No Responses found.");
                return null;
            }

            if (ds.Tables.Count > 0)
            {
                ReportLog.Logger.Trace("Questionnaire: GetResponses done.");
                return ds.Tables[0].Copy();
            }

            ReportLog.Logger.Trace("Questionnaire: GetResponses done. No Responses found.");
            return null;
        }

        /// <summary>
        /// Applies the same filter as GetResponses, which keeps non-code answers to $E or $R
        /// questions. It groups them by alias, matrix row and value and counts occurrences with
        /// Count(*).
        /// </summary>
        public DataTable GetResponsesFrequencies(int _projectID, string _resp, string _aliases, string _respondentFilter)
        {
            ReportLog.Logger.Trace("Questionnaire: GetResponsesFrequencies started.");
            StringBuilder _query = new StringBuilder();
            _query.AppendLine("SELECT  q.Alias AS Alias,");
            _query.AppendLine("        Rps.RpsMatrix AS MatrixRow,");
            _query.AppendLine("        Rps.RpsContent AS Code,");
            _query.AppendLine("        Count(*) AS Frequency");
            _query.AppendLine("FROM Question q");
            _query.AppendLine("INNER JOIN dbo.Response Rps ON q.Alias = Rps.RpsQuestion");
            _query.AppendLine("INNER JOIN (" + _respondentFilter + ") Res ON Rps.RpsRespondent = Res.ResRespondent");
            _query.AppendLine("WHERE q.Questionnaire = " + this.Id.ToString());
            _query.AppendLine("    AND (CHARINDEX('$E', q.Mask) <> 0 OR CHARINDEX('$R', q.Mask) <> 0)");
            _query.AppendLine("    AND Rps.RpsContent NOT IN (SELECT qc.Code AS code FROM QuestionCode qc WHERE qc.Questionnaire = q.Questionnaire AND qc.Alias = q.Alias)");
            _query.AppendLine("    AND Rps.RpsType = 0");
            _query.AppendLine("GROUP BY q.Alias, Rps.RpsMatrix, Rps.RpsContent");
            _query.AppendLine("ORDER BY q.Alias, Rps.RpsMatrix, Code");


            DataSet ds = DbConnection.CreateProjectDbClient(_projectID).ExecuteQuery(_query.ToString());
            if (ds == null)
            {
                ReportLog.Logger.Trace("Questionnaire: GetResponsesFrequencies done. No Responses Frequencies found.");
                return null;
            }

            if (ds.Tables.Count > 0)
            {
                ReportLog.Logger.Trace("Questionnaire: GetResponsesFrequencies done.");
                return ds.Tables[0].Copy();
            }

            ReportLog.Logger.Trace("Questionnaire: GetResponsesFrequencies done. No Responses Frequencies found.");
            return null;
        }

        /// <summary>
        /// Returns one total per question and matrix row over non-empty, type 0 responses. With
        /// _respondentBased set, each respondent counts once. Otherwise each response row counts.
        /// For example, a respondent with three choices in one multiple-choice row adds 1 in the
        /// first mode and 3 in the second.
        /// </summary>
        public DataTable GetQuestionFrequency(int _projectID, string _resp, string _aliases, string _respondentFilter, bool _respondentBased)
        {
            ReportLog.Logger.Trace("Questionnaire: GetQuestionFrequency started.");
            StringBuilder _query = new StringBuilder();
            if (_respondentBased)
            {
                _query.AppendLine("SELECT Rps.RpsQuestion AS alias, RpsMatrix AS MatrixRow, Count(DISTINCT RpsRespondent) AS RowTotal");
            }
            else
            {
                _query.AppendLine("SELECT Rps.RpsQuestion AS alias, RpsMatrix AS MatrixRow, Count(RpsRespondent) AS RowTotal");
            }

            _query.AppendLine("FROM dbo.Response Rps");
            _query.AppendLine("INNER JOIN (" + _respondentFilter + ") Res ON Rps.RpsRespondent = Res.ResRespondent");
            _query.AppendLine("WHERE Rps.RpsType = 0");
            // Empty contents are excluded so unanswered entries do not inflate the totals.
            _query.AppendLine("AND Rps.RpsContent <> ''");
            if (_aliases != null)
            {
                _query.AppendLine("AND Rps.RpsQuestion IN (" + _aliases + ")");
            }
            _query.AppendLine("GROUP BY Rps.RpsQuestion, Rps.RpsMatrix");

            VxDbClient dbClient = DbConnection.CreateProjectDbClient(_projectID);
            DataSet ds = dbClient.ExecuteQuery(_query.ToString());
            dbClient.CloseConnection();
            if (ds == null)
            {
                ReportLog.Logger.Trace("Questionnaire: GetQuestionFrequency started. No Question Frequency found.");
                return null;
            }
            if (ds.Tables.Count > 0)
            {
                ReportLog.Logger.Trace("Questionnaire: GetQuestionFrequency started.");
                return ds.Tables[0].Copy();
            }

            ReportLog.Logger.Trace("Questionnaire: GetQuestionFrequency started. No Question Frequency found.");
            return null;
        }

        /// <summary>
        /// Counts distinct respondents per question across all matrix rows. A respondent who
        /// answered rows 1 and 2 adds 1 here, but adds 1 to each row's total in
        /// GetQuestionFrequency.
        /// </summary>
        public DataTable GetQuestionRespondentBasedFrequency(int _projectID, string _resp, string _aliases, string _respondentFilter)
        {
            ReportLog.Logger.Trace("Questionnaire: GetQuestionRespondentBasedFrequency started.");
            StringBuilder _query = new StringBuilder();
            _query.AppendLine("SELECT Rps.RpsQuestion AS alias, Count(DISTINCT RpsRespondent) AS RowTotal");
            _query.AppendLine("FROM dbo.Response Rps");
            _query.AppendLine("INNER JOIN (" + _respondentFilter + ") Res ON Rps.RpsRespondent = Res.ResRespondent");
            _query.AppendLine("WHERE Rps.RpsType = 0");
            _query.AppendLine("AND Rps.RpsContent <> ''");
            if (_aliases != null)
            {
                _query.AppendLine("AND Rps.RpsQuestion IN (" + _aliases + ")");
            }
            _query.AppendLine("GROUP BY Rps.RpsQuestion");

            DataSet ds = DbConnection.CreateProjectDbClient(_projectID).ExecuteQuery(_query.ToString());
            if (ds == null)
            {
                ReportLog.Logger.Trace("Questionnaire: GetQuestionRespondentBasedFrequency started. No Question Frequency found.");
                return null;
            }
            if (ds.Tables.Count > 0)
            {
                ReportLog.Logger.Trace("Questionnaire: GetQuestionRespondentBasedFrequency started.");
                return ds.Tables[0].Copy();
            }

            ReportLog.Logger.Trace("Questionnaire: GetQuestionRespondentBasedFrequency started. No Question Frequency found.");
            return null;
        }
        /// <summary>
        /// Lists the codes of the 'INT' question with their label in _lang and attributes. Each
        /// code gets a frequency: how many filtered respondents have ResCodeResult equal to that
        /// code. _respondentFilter must expose ResCodeResult. For example, five respondents with
        /// result '03' give frequency 5 on the '03' row.
        /// </summary>
        public DataTable GetCallResults(int _projectID, string _resp, string _lang, string _respondentFilter)
        {
            ReportLog.Logger.Trace("Questionnaire: GetCallResults started.");
            StringBuilder _query = new StringBuilder();
            _query.AppendLine("SELECT  qc.Alias AS alias,");
            _query.AppendLine("        qc.Code AS code,");
            _query.AppendLine("        l.[Text] AS label,");
            _query.AppendLine("        qc.SkipTo AS skipTo,");
            _query.AppendLine("        qc.AttR AS attR,");
            _query.AppendLine("        qc.AttC AS attC,");
            _query.AppendLine("        qc.AttF AS attF,");
            _query.AppendLine("        qc.AttI AS attI,");
            _query.AppendLine("        qc.AttO AS attO,");
            _query.AppendLine("        qc.AttN AS attN,");
            _query.AppendLine("        qc.AttX AS attX,");
            _query.AppendLine("        qc.AttD AS attD,");
            _query.AppendLine("        qc.AttS AS attS,");
            // A code with no matching respondent has no F row, and ISNULL turns its missing count
            // into 0.
            _query.AppendLine("        ISNULL(F.N, 0) AS frequency");
            _query.AppendLine("FROM Question q");
            _query.AppendLine("JOIN QuestionCode qc ON q.Questionnaire = qc.Questionnaire");
            _query.AppendLine("    AND q.Alias = qc.Alias");
            _query.AppendLine("LEFT OUTER JOIN LabelContent l ON qc.Questionnaire = l.Questionnaire");
            _query.AppendLine("    AND qc.[Label] = l.[ID]");
            _query.AppendLine("    AND l.[Language] = '" + EscapeSqlLiteral(_lang) + "'");
            _query.AppendLine("FULL OUTER JOIN (");
            _query.AppendLine("                  SELECT qc.Code, Count(*) AS N");
            _query.AppendLine("                  FROM QuestionCode qc");
            _query.AppendLine("                  JOIN (" + _respondentFilter + ") Res ON qc.Code = Res.ResCodeResult");
            _query.AppendLine("                  WHERE qc.Questionnaire = " + this.Id.ToString());
            _query.AppendLine("                      AND qc.Alias = 'INT'");
            _query.AppendLine("                      AND ResCodeResult <> ''");
            _query.AppendLine("                  GROUP BY qc.Position, qc.Code");
            _query.AppendLine("                ) F ON qc.code = F.Code");
            // This WHERE on q drops rows that came only from the FULL OUTER JOIN's right side, so
            // only defined codes are returned.
            _query.AppendLine("WHERE q.Questionnaire = " + this.Id.ToString());
            _query.AppendLine("    AND q.Alias IN ('INT')");
            _query.AppendLine("    AND qc.code <> '$$'");
            _query.AppendLine("ORDER BY q.Position, qc.Position");

            DataSet ds = DbConnection.CreateProjectDbClient(_projectID).ExecuteQuery(_query.ToString());

            if (ds == null)
            {
                ReportLog.Logger.Trace("Questionnaire: GetCallResults started. No Call Results found.");
                return null;
            }

            if (ds.Tables.Count > 0)
            {
                ReportLog.Logger.Trace("Questionnaire: GetCallResults started.");
                return ds.Tables[0].Copy();
            }

            ReportLog.Logger.Trace("Questionnaire: GetCallResults started. No Call Results found.");
            return null;
        }

        /// <summary>
        /// Counts the rows produced by _respondentFilter and returns a one-row table with a Total
        /// column.
        /// </summary>
        public DataTable GetCallResultsTotal(int _projectID, string _resp, string _respondentFilter)
        {
            ReportLog.Logger.Trace("Questionnaire: GetCallResultsTotal started.");
            StringBuilder _query = new StringBuilder();
            _query.AppendLine("SELECT Count(*) AS Total");
            _query.AppendLine("FROM (" + _respondentFilter + ") Res");

            VxDbClient dbClient = DbConnection.CreateProjectDbClient(_projectID);
            DataSet ds = dbClient.ExecuteQuery(_query.ToString());
            dbClient.CloseConnection();
            if (ds == null)
            {
                ReportLog.Logger.Trace("Questionnaire: GetCallResultsTotal started. No Call Results Total found.");
                return null;
            }
            if (ds.Tables.Count > 0)
            {
                ReportLog.Logger.Trace("Questionnaire: GetCallResultsTotal started.");
                return ds.Tables[0].Copy();
            }
            ReportLog.Logger.Trace("Questionnaire: GetCallResultsTotal started. No Call Results Total found.");
            return null;
        }

        /// <summary>
        /// Returns every response of one respondent (RpsType other than 1), joined to its question
        /// definition, in question position order. Question and code labels are taken in language
        /// '01', whatever the caller's language. The respondent id is escaped because it sits in a
        /// quoted literal.
        /// </summary>
        public DataTable GetIndividualQuestionnaire(int _projectID, string _respondentId)
        {
            ReportLog.Logger.Trace("Questionnaire: GetIndividualQuestionnaire started.");
            StringBuilder _select =
            new StringBuilder(" SELECT ");
            StringBuilder _from =
                new StringBuilder(" FROM Response Rps ");
            StringBuilder _where =
                new StringBuilder(" WHERE Rps.RpsRespondent = '" + EscapeSqlLiteral(_respondentId) + "' AND RpsType <>1");

            _select.Append(" Rps.RpsRespondent AS respondent,");
            _select.Append(" Q.Questionnaire AS questionnaire,");
            _select.Append(" Q.Position AS number,");
            _select.Append(" Q.Alias AS alias,");
            _select.Append(" LastModified AS modifDate,");
            _select.Append(" MinAnswers AS minAnswers,");
            _select.Append(" MaxAnswers AS maxAnswers,");
            _select.Append(" HasOpenEnd AS openVariable,");
            _select.Append(" Inactive AS inactive,");
            _select.Append(" Mask AS mask,");
            _select.Append(" LBoundary AS lBoundary,");
            _select.Append(" UBoundary AS uBoundary,");
            _select.Append(" CodeWidth AS length,");
            _select.Append(" MatrixNo AS matrixNo,");
            _select.Append(" MatrixLength AS matrixLength,");
            _select.Append(" RpsMatrix AS rpsMatrix, ");
            _select.Append(" RpsMention AS rpsMention, ");
            _select.Append(" ChoicesOrderPresentation AS choicesOrderPresentation,");
            _select.Append(" ChoicesOrderUpTo AS choicesOrderUpTo,");
            _select.Append(" EliminateChoicesUpTo AS eliminateChoicesUpTo,");
            _select.Append(" EliminateChoicesAccordingTo As eliminateChoicesAccordingTo,");
            _select.Append(" Q.SkipTo AS skipTo,");
            _select.Append(" ElseTo AS elseTo,");
            _select.Append(" Condition AS condition,");
            _select.Append(" SerieFirstQuestion AS serie,");
            _select.Append(" lcl.[Text] AS longLabelText,");
            _select.Append(" Rps.RpsContent as responseCode,");
            // Shows the code's label when one exists, otherwise the raw stored value. For example,
            // content "3" with label "Agree" shows "Agree", and free text with no matching code
            // shows itself.
            _select.Append(" CASE WHEN lcr.[Text] IS NULL THEN Rps.RpsContent ELSE lcr.[Text] END AS responseText,");
            _select.Append(" Rps.modified AS responseModifiedDate");

            _from.Append(" JOIN Question Q	ON Rps.RpsQuestion = Q.Alias ");
            _from.Append("      AND Q.Questionnaire = '" + this.Id.ToString() + "' ");
            _from.Append(" LEFT OUTER JOIN QuestionCode qc ON qc.Alias = Rps.RpsQuestion ");
            _from.Append(" AND Q.Questionnaire = qc.Questionnaire ");
            _from.Append("      AND qc.Code = Rps.RpsContent ");
            // The code join also requires RpsType '0', so responses of other types never get a
            // code label and fall back to their raw content.
            _from.Append("      AND RpsType = '0' ");
            _from.Append(" LEFT OUTER JOIN LabelContent lcr ON qc.Questionnaire = lcr.Questionnaire ");
            _from.Append("      AND qc.Label = lcr.Id  ");
            _from.Append("      AND lcr.[Language] = '01' ");
            _from.Append(" LEFT OUTER JOIN LabelContent lcl ON Q.Questionnaire = lcl.Questionnaire ");
            _from.Append("      AND Q.[LongLabel] = lcl.Id  ");
            _from.Append("      AND lcl.[Language] = '01' ");
            _from.Append(" LEFT OUTER JOIN LabelContent lcm ON Q.Questionnaire = lcm.Questionnaire ");
            _from.Append("      AND Q.[Message] = lcm.Id ");
            _from.Append("      AND lcm.[Language] = '01' ");
            _from.Append(" LEFT OUTER JOIN LabelContent lcs ON Q.Questionnaire = lcs.Questionnaire ");
            _from.Append("      AND Q.[Message] = lcs.Id ");
            _from.Append("      AND lcs.[Language] = '01' ");

            _where.Append(" ORDER BY Q.Position");

            string query = _select + _from.ToString() + _where.ToString();
            VxDbClient dbClient = DbConnection.CreateProjectDbClient(_projectID);
            DataSet ds = dbClient.ExecuteQuery(query);
            dbClient.CloseConnection();
            if (ds == null)
            {
                ReportLog.Logger.Trace("Questionnaire: GetIndividualQuestionnaire done. No Individual Questionnaire found.");
                return null;
            }

            if (ds.Tables.Count > 0)
            {
                ReportLog.Logger.Trace("Questionnaire: GetIndividualQuestionnaire done.");
                return ds.Tables[0].Copy();
            }

            ReportLog.Logger.Trace("Questionnaire: GetIndividualQuestionnaire done. No Individual Questionnaire found.");
            return null;
        }

        protected override void LoadFromDatabase()
        {
            int i = this.Id;
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal; for example,
        /// O'Neil becomes O''Neil. A null input returns null.
        /// </summary>
        private static string EscapeSqlLiteral(string _value)
        {
            return (_value == null) ? null : _value.Replace("'", "''");
        }
    }
}
