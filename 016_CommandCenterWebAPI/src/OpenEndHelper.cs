/*
 * Builds the views, response changes and export query used for open-ended answer work in the web
 * API. GetRespondentsViewManager turns an API case filter, an optional language and extra variable
 * columns into a RespondentsViewManager for one question and matrix. Several helpers build
 * ResponseChange objects, with ten-digit zero-padded respondent ids, from edited codes or text.
 * ExportOpenEnds assembles raw SQL from the filtered respondent query, the question's responses,
 * the keyword filter and, optionally, the question's open-code choices. It then runs a synchronous
 * DTS open-end export and returns the CSV name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommandCenter.API.Definition.CasesFilter;
using CommandCenter.API.Enums;
using CommandCenter.API.Enums.DTS;
using CommandCenter.WebAPI.Converters.CaseFilter;
using DirectoryServer.ProjectManagement;
using Torrira.Business.Respondents.Views;
using Torrira.Common.FilterLib;
using Torrira.Data;
using Torrira.Data.DataExporter;
using Torrira.Data.QPProjectSettings;
using Torrira.DataAccessLayer;
using Torrira.Framework.DataAccessLayer;
using Torrira.Service;
using Torrira.Task.BaseLib;
using Torrira.DTS.Adaptor;
using Torrira.Data.BusinessProcess;
using Torrira.Common.Views;
using Torrira.Business.Respondents;
using Torrira.Services.ComparisonReport;

namespace CommandCenter.WebAPI
{
    public static class OpenEndHelper
    {
        /// <summary>
        /// Builds an open-end view for one question. A null filter becomes one covering all cases,
        /// and a Language other than empty or "0" replaces the filter's language list with that
        /// single language. The question is resolved by name in the project's questionnaire and its
        /// alias goes into the ViewConfig. It counts as multiple mention when MaxAnswers exceeds 1.
        /// </summary>
        public static RespondentsViewManager GetRespondentsViewManager(int projectId, string questionId, CaseFilter caseFilter, int userId, int timeZoneId, int currentMatrix = 1, string variables = null, string Language = "", bool excludeCapiclient = false)
        {
            if (caseFilter == null)
            {
                caseFilter = new CaseFilter
                {
                    RespondentCase = CaseEnumeration.All,
                };
            }

            var filter = CaseFilterConverter.Convert(projectId, userId, timeZoneId, caseFilter);
            if (!string.IsNullOrEmpty(Language) && Language != "0")
            {
                filter.Languages.Clear();
                filter.Languages.Add(Language);
            }

            filter.ExcludeCapiClient = excludeCapiclient;

            var projectConfiguration = DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetProject((uint)projectId);
            var question = new DBQuestion((int)projectConfiguration.Questionnaire().ID, questionId);

            var config = new ViewConfig()
            {
                ProjectId = projectId,
                UserId = userId,
                CollectMode = 0,
                MatrixIndex = currentMatrix,
                QuestionID = question.Alias,
                UserTimeZone = timeZoneId,
                QuestionnaireId = (int)projectConfiguration.Questionnaire().ID,
                IsQuestionMultipleMention = question.MaxAnswers > 1

            };

            var filters = new ArrayList();

            // Comma-separated variables add extra DBQuestion columns in list order.
            if (!string.IsNullOrEmpty(variables))
            {
                var vars = variables.Split(',');
                foreach (var item in vars)
                {
                    filters.Add(new DBQuestion((int)projectConfiguration.Questionnaire().ID, item));
                }
            }
            return new RespondentsViewManager(config, filter, filters);
        }

        /// <summary>
        /// Converts keyword lines into a KeyWordFilter. Each input string becomes one entry whose
        /// parts are split on the literal text "OR", case-sensitive, with empty parts dropped and
        /// no trimming. For example, "yes OR no" gives the parts "yes " and " no", and a null or
        /// empty string adds an entry with no parts.
        /// </summary>
        public static KeyWordFilter GetFilter(IEnumerable<string> keywordFilter)
        {
            var result = new KeyWordFilter();
            foreach (var item in keywordFilter)
            {
                var andEntry = new KeyWordFilter_OrEntrie();

                var items = String.IsNullOrEmpty(item) ? new List<string>() : item.Split(new [] { "OR" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                foreach (var item1 in items)
                {
                    andEntry.Add(item1);
                }
                result.Add(andEntry);
            }
            return result;
        }

        private static string[] GetCodes(string preCode)
        {
            // Splits on spaces and drops empty parts, so "1  3" gives two codes.
            return preCode.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Always returns exactly maxAnswers changes, for mentions 1 through maxAnswers. Positions
        /// past the supplied codes get empty content, and codes beyond maxAnswers are ignored. For
        /// example, "2 5" with maxAnswers 3 gives the contents "2", "5" and "", each with OpenEnd
        /// left null.
        /// </summary>
        public static List<ResponseChange> CreatePreCodeChange(int respondentId, string questionName, int currentMatrix, string editablePrecode, int maxAnswers)
        {
            var codes = GetCodes(editablePrecode);
            var result = new List<ResponseChange>();
            for (var i = 0; i < maxAnswers; i++)
            {
                var model = new ResponseChange
                {
                    Respondent = respondentId.ToString().PadLeft(10, '0'),
                    QuestionAlias = questionName,
                    MatrixIndex = currentMatrix,
                    MentionIndex = i + 1,
                    Content = i < codes.Length ? codes[i] : "",
                    OpenEnd = null
                };
                result.Add(model);
            }

            return result;
        }

        /// <summary>
        /// Builds one change for a named question, treating a null value as empty. changeType 0
        /// writes the trimmed value as Content; any other changeType writes it as OpenEnd and
        /// leaves Content null. The change is returned only if question.Validate accepts its
        /// Content; otherwise a ResponseChange with default fields comes back.
        /// </summary>
        public static ResponseChange CreateSelectedQuestionChange(int projectId, int questionnaireId, int respondentId, string questionName, string value, int changeType = 0, int matrixIndex = 1, int mentionIndex = 1)
        {
            value = value ?? "";
            var question = new DBQuestion(questionnaireId, questionName);
            if (question != null)
            {
                var responseModel = new ResponseChange
                {
                    Respondent = respondentId.ToString().PadLeft(10, '0'),
                    QuestionAlias = questionName,
                    MatrixIndex = matrixIndex,
                    MentionIndex = mentionIndex,
                    Content = changeType == 0 ? value.Trim() : null,
                    OpenEnd = changeType == 0 ? null : value.Trim()
                };

                if (question.Validate(responseModel.Content))
                {
                    return responseModel;
                }
            }

            return new ResponseChange();
        }

		/// <summary>
		/// Builds a change without validation: content is trimmed, while openEnd is stored as
		/// given.
		/// </summary>
		public static ResponseChange CreateResponseChange(int respondentId, string questionName, int currentMatrix,int mention, string content, string openEnd)
		{
            var responseModel = new ResponseChange
            {
                Respondent = respondentId.ToString().PadLeft(10, '0'),
                QuestionAlias = questionName,
                MatrixIndex = currentMatrix,
                MentionIndex = mention
            };
            content = content.Trim();

            responseModel.Content = content;
            responseModel.OpenEnd = openEnd;

            return responseModel;
        }

        /// <summary>
        /// Runs the open-end export synchronously through DTS. The task uses the interviewer
        /// project id rather than the passed projectId and writes UTF-8 into the project's
        /// exportedFilesDir. The output is named after the project plus a yyyyMMddHHmmss UTC
        /// timestamp, and the returned file name appends ".OPEN.csv" to that name.
        /// </summary>
        public static string ExportOpenEnds(int projectId, string questionName, int userId, int userTimeZone, CaseFilter caseFilter, bool _withOpenCode)
        {
            var projectContainer = new ProjectContainer(DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue), (uint)projectId);
            var params1 = new DTSBaseExportTaskConfiguration();
            params1.UserId = userId;
            params1.ProjectId = (int)projectContainer.InterviewerProjectId;
            params1.UserTimeZone = userTimeZone;
            params1.FileServerPath = FileHelper.GetPathFiles(projectId, "exportedFilesDir");
            params1.ProjectName = projectContainer.Name;
            params1.SetParameter("Encoding", Encoding.UTF8.WebName);
            params1.SetBoolParameter("IsExportNoteRequired", false);
            params1.SetParameter("ExportedQuestion", questionName);
            params1.SetParameter("OpenEndSqlQuery", GetExtractionQueryForOpenEndExtract(projectId, userId, questionName, userTimeZone, caseFilter, GetFilter(caseFilter.KeywordFilter), _withOpenCode));
            params1.OutputFileName = params1.ProjectName + DateTime.UtcNow.ToString("yyyyMMddHHmmss");
            params1.IsExportXmlPivotFileRequired = false;
            DtsServiceHelper.Instance.ExportSynch("Torrira.DTS.Adaptor.OpenEnd", params1, true);
            return string.Concat(params1.OutputFileName, ".OPEN.csv");
        }

        /// <summary>
        /// Builds the SQL handed to the export. The case filter becomes the filtered respondent
        /// query through RespondentSqlStatementGeneratorFromFilter, after a null Equation is set to
        /// empty. The response condition keeps rows of type 0 for the question name, with single
        /// quotes doubled inside the literal, so O'Neil becomes 'O''Neil'.
        /// </summary>
        private static string GetExtractionQueryForOpenEndExtract(int projectId, int userId, string questionName, int userTimeZone, CaseFilter caseFilter, KeyWordFilter _filterExpression, bool _withOpenCode)
        {
            if (caseFilter == null)
            {
                caseFilter = new CaseFilter
                {
                    RespondentCase = CaseEnumeration.All,
                };
            }
            var filter = CaseFilterConverter.Convert(projectId, userId, userTimeZone, caseFilter);
            var rsqgff = new RespondentSqlStatementGeneratorFromFilter(projectId, filter, userTimeZone, 0, false);
            var _respondentQuery = "";

            if (filter != null)
            {
                if (filter.Equation == null)
                {
                    filter.Equation = "";
                }
                _respondentQuery = rsqgff.GetFilteredRespondentQuery(true);
            }
            else
            {
                _respondentQuery = "select resrespondent from respondent";
            }


            var responseFilter = "";
            var _responseWhereClause = "";

            if (responseFilter.Length > 0)
            {
                _responseWhereClause += "or ";
            }

            _responseWhereClause = _responseWhereClause + "rp.rpsQuestion='" + (questionName ?? "").Replace("'", "''") + "' ";

            if (_responseWhereClause.Length > 0)
            {
                _responseWhereClause = " where RpsType=0 AND (" + _responseWhereClause + ")";
            }
            else
            {
                _responseWhereClause = " where rpsrespondent=-1";
            }

            var _result = new StringBuilder();
            GenerateResponseQueryForExtract(projectId, questionName, _filterExpression, _respondentQuery, _responseWhereClause, _result, _withOpenCode);
            return _result.ToString();
        }

        /// <summary>
        /// Writes the final query: respondent ids from the filtered query are joined to that
        /// question's responses, which are limited again to the same respondent query. It returns
        /// respondent, matrix, mention, content (null read as empty) and opened text. Without
        /// keywords, only rows with at least one character of opened text are kept, since LIKE '_%'
        /// needs one character. The open-code clause is appended last.
        /// </summary>
        private static void GenerateResponseQueryForExtract(int projectId, string questionName, KeyWordFilter _filterExpression, string _respondentQuery, string _responseWhereClause, StringBuilder _result, bool _withOpenCode)
        {
            _result.AppendLine("SELECT");
            _result.AppendLine("        ResRespondent, RpsMatrix, RpsMention, RpsContent, RpsOpened ");
            _result.AppendLine("FROM  ");
            _result.AppendLine("(");
            _result.AppendLine(_respondentQuery);
            _result.AppendLine(") respondents,");
            _result.AppendLine("(");
            _result.AppendLine("        SELECT  rp.RpsRespondent, ");
            _result.AppendLine("                rp.RpsQuestion, ");
            _result.AppendLine("                rp.RpsMatrix,  ");
            _result.AppendLine("                rp.RpsMention,  ");
            _result.AppendLine("                coalesce(rp.rpsContent,'') as RpsContent, ");
            _result.AppendLine("                rp.RpsOpened  ");
            _result.AppendLine("        FROM response rp inner join (" + _respondentQuery + ") fr on rp.rpsrespondent = fr.resrespondent "  + _responseWhereClause+ " ");
            _result.AppendLine(")  ");
            _result.AppendLine("responses ");
            _result.AppendLine("WHERE respondents.resrespondent = responses.rpsrespondent  ");

            // ToSqlFilter is evaluated twice, once to test for an empty result and once to insert
            // it.
            if (_filterExpression.ToSqlFilter("responses.rpsopened").Trim().Length > 0)
            {
                _result.AppendLine("AND (" + _filterExpression.ToSqlFilter("responses.rpsopened") + ")");
            }
            else
            {
                _result.AppendLine("AND responses.rpsopened LIKE '_%'");
            }

            _result.AppendLine(GetOpenEndCodeWhereClause(projectId,  questionName, _withOpenCode));
        }

        /// <summary>
        /// With _withOpenCode set, returns an AND clause that ORs an RpsContent equality for every
        /// choice of the question, in its primary language, whose AttO field is true. Without the
        /// flag it returns an empty string and adds nothing to the query. The questionnaire and
        /// choices are loaded in both cases.
        /// </summary>
        private static string GetOpenEndCodeWhereClause(int projectId, string questionName, bool _withOpenCode)
        {
            var question = Torrira.Data.QuestionnaireManager.GetQuestionnaireForProject(projectId);


            System.Data.DataTable _choices = question.GetQuestionByAlias(questionName).GetChoices(question.PrimaryLanguage);

            string result = "";

            if (_withOpenCode)
            {
                result = "AND (";
                bool first = true;
                foreach (System.Data.DataRow dr in _choices.Rows)
                {
                    if (((System.Data.DataRow)dr).GetFieldBoolValue("AttO"))
                    {
                        if (!first) result += " OR ";
                        first = false;
                        // Codes are compared as text with single quotes doubled, and a null code
                        // becomes an empty literal.
                        result += "RpsContent='" + (dr["Code"]?.ToString() ?? "").Replace("'", "''") + "'";
                    }
                }
                result += ")";
            }

            return result;
        }
    }

  
}
