/*
 * Reads a questionnaire and its related rows from the database into DBQuestionnaire, DBQuestion
 * and DBChoice objects. Each public method opens its own connection through OpenConnection, runs
 * single-parameter queries through Query, and disposes the connection before returning. The
 * project methods first resolve the questionnaire id on a separate connection, so a project lookup
 * opens two connections in turn. GetQuestionnaire fills the model in a fixed order: languages,
 * name, questions with their labels, then choices. Choices must come last because each code row is
 * attached only to a question that is already in the questionnaire.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace Torrira.Data
{
    /// <summary>
    /// Loads a project's questionnaire from the database named by the connection string
    /// "TorriraSystem" of the program's configuration (its providerName chooses the ADO.NET
    /// provider, SQL Server by default): the project's questionnaire, its Question rows, their
    /// QuestionCode choices and LabelContent texts, and its name in Questionnaire. The tables are in Questionnaire.sql.
    /// </summary>
    public static class QuestionnaireManager
    {
        public const string ConnectionStringName = "TorriraSystem";

        private static DbConnection OpenConnection()
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[ConnectionStringName];
            if (settings == null)
            {
                throw new ConfigurationErrorsException("The connection string '" + ConnectionStringName + "' is not configured.");
            }
            // An empty or missing providerName falls back to the SQL Server client's invariant
            // name; any other value must name a provider registered with DbProviderFactories.
            DbProviderFactory factory = DbProviderFactories.GetFactory(string.IsNullOrEmpty(settings.ProviderName) ? "System.Data.SqlClient" : settings.ProviderName);
            DbConnection connection = factory.CreateConnection();
            connection.ConnectionString = settings.ConnectionString;
            // The connection is returned open, and the caller owns it and must dispose it, as
            // every caller here does with using.
            connection.Open();
            return connection;
        }

        private static DataTable Query(DbConnection _connection, string _sql, int _id)
        {
            using (DbCommand command = _connection.CreateCommand())
            {
                command.CommandText = _sql;
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@id";
                parameter.Value = _id;
                command.Parameters.Add(parameter);
                // Joined rows repeat the keys of their tables, so the keys are not enforced.
                DataSet set = new DataSet { EnforceConstraints = false };
                DataTable table = set.Tables.Add();
                using (DbDataReader reader = command.ExecuteReader())
                {
                    // Load reads every row before the reader is disposed, so the table stays
                    // usable after the connection closes.
                    table.Load(reader);
                }
                return table;
            }
        }

        public static int GetProjectQuestionnaireId(int _projectId)
        {
            using (DbConnection connection = OpenConnection())
            {
                DataTable table = Query(connection, "SELECT Questionnaire FROM Project WHERE ID = @id", _projectId);
                if (table.Rows.Count == 0)
                {
                    throw new ArgumentException("Project " + _projectId + " has no questionnaire.");
                }
                // Only the first row's value is used.
                return Convert.ToInt32(table.Rows[0][0]);
            }
        }

        public static DBQuestionnaire GetQuestionnaireForProject(int _projectId)
        {
            return GetQuestionnaire(GetProjectQuestionnaireId(_projectId));
        }

        /// <summary>
        /// The DBQuestion of the project's questionnaire, in questionnaire order.
        /// </summary>
        public static ArrayList GetQuestionList(int _projectId)
        {
            return new ArrayList(GetQuestionnaireForProject(_projectId).Questions.ToList());
        }

        /// <summary>
        /// The languages are the codes of the question LANG in order, the first one primary
        /// ("01" when there is none).
        /// </summary>
        public static DBQuestionnaire GetQuestionnaire(int _questionnaireId)
        {
            using (DbConnection connection = OpenConnection())
            {
                // Language codes are the choices of the question aliased LANG, in their position
                // order.
                DataTable languages = Query(connection,
                    "SELECT Code FROM QuestionCode WHERE Questionnaire = @id AND Alias = 'LANG' ORDER BY Position", _questionnaireId);
                // The primary language is the first LANG code, or "01" when there is none; all
                // codes, including the first, are appended to Languages. For example, codes
                // "02","01" give primary "02" and append "02","01".
                DBQuestionnaire questionnaire = new DBQuestionnaire(_questionnaireId,
                    languages.Rows.Count > 0 ? Convert.ToString(languages.Rows[0][0]) : "01");
                questionnaire.Languages.AddRange(languages.Rows.Cast<DataRow>().Select(row => Convert.ToString(row[0])));
                DataTable names = Query(connection, "SELECT Name FROM Questionnaire WHERE ID = @id", _questionnaireId);
                // With no Questionnaire row, Name is left as the constructor set it.
                if (names.Rows.Count > 0)
                {
                    questionnaire.Name = Convert.ToString(names.Rows[0][0]);
                }

                // Returns one row per question and long-label language. The short label is joined
                // only in that same language, and a question with no long label still yields one
                // row, with NULL label columns. Ordering by Position adds the questions in
                // position order.
                DataTable questions = Query(connection,
                    "SELECT q.Alias, q.Position, q.Mask, q.MinAnswers, q.MaxAnswers, q.CodeWidth, q.HasOpenEnd, q.MatrixNo, q.MatrixLength, " +
                    "q.MatrixLengthL2, q.MatrixLengthL3, q.MatrixLengthL4, ll.[Language] AS LabelLanguage, ll.[Text] AS LongLabel, sl.[Text] AS ShortLabel " +
                    "FROM Question q " +
                    "LEFT OUTER JOIN LabelContent ll ON ll.Questionnaire = q.Questionnaire AND ll.[ID] = q.[LongLabel] " +
                    "LEFT OUTER JOIN LabelContent sl ON sl.Questionnaire = q.Questionnaire AND sl.[ID] = q.[ShortLabel] AND sl.[Language] = ll.[Language] " +
                    "WHERE q.Questionnaire = @id ORDER BY q.Position", _questionnaireId);
                foreach (DataRow row in questions.Rows)
                {
                    string alias = Convert.ToString(row["Alias"]);
                    // Questions repeat once per label language; only the first row builds the
                    // question, and later rows only add labels.
                    DBQuestion question = questionnaire.GetQuestionByAlias(alias);
                    if (question == null)
                    {
                        question = new DBQuestion(alias)
                        {
                            Position = ToInt(row["Position"]),
                            Mask = Convert.ToString(row["Mask"]),
                            MinAnswers = ToInt(row["MinAnswers"]),
                            MaxAnswers = ToInt(row["MaxAnswers"]),
                            CodeWidth = ToInt(row["CodeWidth"]),
                            HasOpenEnds = ToInt(row["HasOpenEnd"]) != 0,
                            MatrixNo = ToInt(row["MatrixNo"]),
                            MatrixLength = ToInt(row["MatrixLength"]),
                        };
                        // Levels are kept up to the first length that is not positive. For
                        // example, lengths 3, 4, 0, 5 give {3, 4}, and a MatrixLength of 0 gives
                        // an empty array.
                        question.MatrixLengths = new[] { question.MatrixLength, ToInt(row["MatrixLengthL2"]), ToInt(row["MatrixLengthL3"]), ToInt(row["MatrixLengthL4"]) }
                            .TakeWhile(length => length > 0).ToArray();
                        questionnaire.AddQuestion(question);
                    }
                    // A missing short label becomes an empty string, because Convert.ToString
                    // turns DBNull into "".
                    if (row["LabelLanguage"] != DBNull.Value)
                    {
                        question.LongLabels[Convert.ToString(row["LabelLanguage"])] = Convert.ToString(row["LongLabel"]);
                        question.ShortLabels[Convert.ToString(row["LabelLanguage"])] = Convert.ToString(row["ShortLabel"]);
                    }
                }

                // Codes "$$" are left out. Sorting by alias, then position, adds each question's
                // choices in position order.
                DataTable codes = Query(connection,
                    "SELECT qc.Alias, qc.Code, qc.HasOpenEnd, l.[Language], l.[Text] FROM QuestionCode qc " +
                    "LEFT OUTER JOIN LabelContent l ON l.Questionnaire = qc.Questionnaire AND l.[ID] = qc.[Label] " +
                    "WHERE qc.Questionnaire = @id AND qc.Code <> '$$' ORDER BY qc.Alias, qc.Position", _questionnaireId);
                foreach (DataRow row in codes.Rows)
                {
                    DBQuestion question = questionnaire.GetQuestionByAlias(Convert.ToString(row["Alias"]));
                    if (question == null)
                    {
                        // Code rows whose alias matches no loaded question are dropped.
                        continue;
                    }
                    string code = Convert.ToString(row["Code"]);
                    // A code repeats once per label language, so an existing choice is reused and
                    // its HasOpenEnd comes from its first row.
                    DBChoice choice = question.GetChoices().FirstOrDefault(c => c.Code == code);
                    if (choice == null)
                    {
                        choice = new DBChoice(code) { HasOpenEnd = ToInt(row["HasOpenEnd"]) != 0 };
                        question.AddChoice(choice);
                    }
                    if (row["Language"] != DBNull.Value)
                    {
                        choice.Labels[Convert.ToString(row["Language"])] = Convert.ToString(row["Text"]);
                    }
                }
                return questionnaire;
            }
        }

        /// <summary>
        /// The interruption (call result) codes of the project's questionnaire in their order, keyed by Code.
        /// </summary>
        public static DataTable GetProjectInterruptionCodes(int _projectId)
        {
            int questionnaireId = GetProjectQuestionnaireId(_projectId);
            using (DbConnection connection = OpenConnection())
            {
                DataTable codes = Query(connection, "SELECT Code FROM InterruptionCode WHERE Questionnaire = @id ORDER BY Position", questionnaireId);
                // The primary key lets callers look codes up with Rows.Find. Setting it requires
                // distinct, non-null Code values, or it throws.
                codes.PrimaryKey = new[] { codes.Columns["Code"] };
                return codes;
            }
        }

        private static int ToInt(object _value)
        {
            // NULL columns read as 0. This makes a missing matrix level length end the TakeWhile
            // above.
            return _value == null || _value == DBNull.Value ? 0 : Convert.ToInt32(_value);
        }
    }
}
