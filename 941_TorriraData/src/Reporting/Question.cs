/*
 * Reads one question of a questionnaire from the system database, identified by questionnaire id
 * and alias: its maximum answer count, its choice codes and its choice labels per language.
 * Choices and labels are loaded on first use under a shared lock and then kept for the life of the
 * object, while MaxAnswers and OpenChoicesCodes query again on every read. GetChoiceLabel by index
 * turns the index into a code through the position-ordered choices table. It then finds the label
 * by (code, language) and falls back to the parent questionnaire's primary language.
 */
using System;
using System.Collections;
using System.Data;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{
    [Serializable]
    public class Question
    {
        /// <summary>
        /// One lock serves both lazy loaders, so choices and labels each load at most once even
        /// under concurrent first access.
        /// </summary>
        private object syncRoot = new object();
        private Hashtable labels = new Hashtable();
        private DataRow questionData;
        private string alias;
        private int questionnaireId;
        /// <summary>
        /// Code/Alias rows ordered by position; null until the first AssertChoices, and a row's
        /// index is the choice index used by GetChoiceCode.
        /// </summary>
        private DataTable choices;
        /// <summary>
        /// Label rows keyed by (code, language); null until the first AssertChoicesLabels.
        /// </summary>
        private DataTable choicesLabels;
        /// <summary>
        /// Used only to find the primary language when a requested label language is missing.
        /// </summary>
        private Questionnaire questionnaire;

        /// <summary>
        /// Only stores the identity; no database access happens until a property or lookup needs
        /// it.
        /// </summary>
        public Question(int _questionnaireId, string _alias, Questionnaire _parentque)
        {
            alias = _alias;
            questionnaire = _parentque;
            questionnaireId = _questionnaireId ;
        }
        /// <summary>
        /// Queried on every read, not cached; yields the first column of the first matching row, or
        /// 0 when no Question row matches the questionnaire and alias.
        /// </summary>
        public int MaxAnswers
        {
            get
            {
                string strSql = "SELECT  MaxAnswers  FROM Question " +
                    "WHERE     (Questionnaire = @QuestionnaireId) " +
                    "AND (Alias = @Alias) ";

                VxDbClient dbconnection = DbConnection.CreateTorriraSystemDbClient();
                var queryParams = new VxDbParameter[] { new VxDbParameter(VxDbType.Sql, "@QuestionnaireId", questionnaireId),
                                          new VxDbParameter(VxDbType.Sql, "@Alias", Alias)};
                DataSet queryRes = dbconnection.ExecuteQuery(strSql, queryParams);

                if (queryRes.Tables[0].Rows.Count > 0)
                {
                    return (int)queryRes.Tables[0].Rows[0][0];
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns true for every question; nothing about the question is checked.
        /// </summary>
        public bool CanSkipCodeValidation()
        {
            return true;
        }

        /// <summary>
        /// Once choicesLabels is set it stays set, so after the first load this only takes the lock
        /// and returns.
        /// </summary>
        private void AssertChoicesLabels()
        {
            lock (syncRoot)
            {
                if (choicesLabels == null)
                {
                    LoadChoicesLabels();
                }
            }

        }
        public string Alias
        {
            get
            {
          return alias;
            }
        }

        public DataTable ChoicesLabels
        {
            get
            {
              AssertChoicesLabels();
                return choicesLabels;
            }
        } 
  
        public DataTable ChoiceCodes
        {
            get
            {
                AssertChoices();
                return choices;
            }
        }

        /// <summary>
        /// Same join as LoadChoices plus the Atto=1 filter, but rebuilt on each access with a new
        /// client rather than cached.
        /// </summary>
        public DataTable OpenChoicesCodes
        {
            get
            {


                string strSql = "SELECT     QuestionCode.Code, QuestionCode.Alias " +
                    "FROM         Question INNER JOIN  QuestionCode " +
                    "ON Question.Questionnaire = QuestionCode.Questionnaire " +
                    "AND   Question.Alias = QuestionCode.Alias  " +
                    "WHERE     (Question.Questionnaire = @QuestionnaireId) " +
                    "AND (Question.Alias = @Alias) and Atto=1  order by QuestionCode.Position";
                var queryParams = new VxDbParameter[] { new VxDbParameter(VxDbType.Sql, "@QuestionnaireId", questionnaireId),
                                          new VxDbParameter(VxDbType.Sql, "@Alias", Alias)};

                return DbConnection.CreateTorriraSystemDbClient().ExecuteQuery(strSql, queryParams).Tables[0];
            }
        }

        /// <summary>
        /// Fills the label table from the stored procedure using the same questionnaire id and
        /// alias parameters as the choice queries.
        /// </summary>
        private void LoadChoicesLabels()
        {
            VxDbClient dbconnection = DbConnection.CreateTorriraSystemDbClient();
            var queryParams = new VxDbParameter[] { new VxDbParameter(VxDbType.Sql, "@QuestionnaireId", questionnaireId),
                                          new VxDbParameter(VxDbType.Sql, "@Alias", Alias)};
            DataSet ds = dbconnection.ExecuteStoredProc("sp_GetQuestionChoiceLabels", queryParams);
            ds.EnforceConstraints = false;
            choicesLabels = ds.Tables[0];
            // The two-column key lets GetChoiceLabel call Rows.Find with values in the order code,
            // then language.
            choicesLabels.PrimaryKey = new DataColumn[2] { choicesLabels.Columns["code"], choicesLabels.Columns["language"] };
        }

        private void AssertChoices()
        {
            lock (syncRoot)
            {
                if (choices == null)
                {
                    LoadChoices();
                }
            }

        }

        private void LoadChoices()
        {
            string strSql = "SELECT     QuestionCode.Code, QuestionCode.Alias " +
                    "FROM         Question INNER JOIN  QuestionCode " +
                    "ON Question.Questionnaire = QuestionCode.Questionnaire " +
                    "AND   Question.Alias = QuestionCode.Alias  " +
                    "WHERE     (Question.Questionnaire = @QuestionnaireId) " +
                    "AND (Question.Alias = @Alias)  order by QuestionCode.Position";
          var queryParams = new VxDbParameter[] { new VxDbParameter(VxDbType.Sql, "@QuestionnaireId", questionnaireId),
                                          new VxDbParameter(VxDbType.Sql, "@Alias", Alias)};
          VxDbClient dbconnection = DbConnection.CreateTorriraSystemDbClient();
          // Positions order the rows, so index 0 is the code with the lowest position.
          choices = dbconnection.ExecuteQuery(strSql, queryParams).Tables[0];
          dbconnection.CloseConnection();
        }

        public string GetChoiceCode(int _index)
        {
            AssertChoices();
            // Past the last row an empty code comes back instead of an exception; with 3 choices,
            // index 3 returns "".
            if (_index >= choices.Rows.Count)
            {
                return "";
            }

            return VxDataSetAccessor.GetFieldStringValue(choices.Rows[_index], "Code", "");
        }

        public string GetChoiceLabel(int _index, string _language)
        {
            // An out-of-range index becomes code "", which then goes through the normal label
            // lookup.
            return GetChoiceLabel( GetChoiceCode(_index), _language);
        } //GetChoiceLabel

        public string GetChoiceLabel(string _choiceCode, string _language)
        {
          AssertChoicesLabels();
          DataRow _labelInfo = choicesLabels.Rows.Find(new object[] { _choiceCode, _language });
          if (_labelInfo == null)
          {
            // defaults to primary language right there, doesn't deal with primary language missing but other languages there.
            _labelInfo = choicesLabels.Rows.Find(new object[] { _choiceCode, questionnaire.PrimaryLanguage });
          }
          // Neither the requested nor the primary language has a label for the code, so the result
          // is "".
          if (_labelInfo == null)
          {
            return "";
          }

          return VxDataSetAccessor.GetFieldStringValue(_labelInfo, "label", "");
        } //GetChoiceLabel
        
    }
}
