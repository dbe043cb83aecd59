/*
 * Hosts static web methods called from client script. Adv evaluates an advanced-skip expression
 * against the respondent's answers: stored answers arrive as JSON, answers from the current page
 * overwrite them, and the merged set is put in the request's Items under "RespondentAnswers". The
 * expression is then parsed and run with respondent and quota providers built from the current
 * respondent context. GetLookupTableData returns lookup table rows serialized to a JSON string.
 */
using Evsano.API;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.Parser;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.SurveyEngine.Parser;
using ParserQuotasProvider = Torrira.SurveyEngine.BLL.Parser.ParserQuotasProvider;
using ParserRespondentProvider = Torrira.SurveyEngine.BLL.Parser.ParserRespondentProvider;

namespace Torrira.SurveyEngine
{
    public partial class Eval : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Functions for AdvancedSkip calling from JS
        /// </summary>
        [WebMethod]
        public static bool Adv(int matrix, int questionId, string syntax, string answersData, PageAnswerDTO[] pageAnswers)
        {
            AnswerCollection respondentAnswers = JsonConvert.DeserializeObject<AnswerCollection>(answersData);
            // Items lives only for this request, so the merged answers can be read by code running
            // later in the same call but are never persisted.
            HttpContext.Current.Items["RespondentAnswers"] = MergeAnswers(matrix, respondentAnswers, pageAnswers);

            IQuestionnaireDataProvider dataProvider = RespondentContext.Current.Project.GetQuestionnaireDataProvider();
            ParserVariableExtrator variableExtrator = new ParserVariableExtrator(dataProvider);
            // When the client setting is absent, the legacy parser is used.
            var useLegacyExpressionParser = DataContext.Current.Configuration.GetClientSetting<bool>
                ("UseLegacyExpressionParser", true);
            ExpressionParser parser = new ExpressionParser(variableExtrator, useLegacyExpressionParser);
            ParserExpression expression = parser.CreateExpression(syntax, true);
            expression.Log(syntax);
            // The question found by questionId gives the respondent provider the context in which
            // the expression is evaluated.
            return expression.Execute(new ParserRespondentProvider(RespondentContext.Current.Project, RespondentContext.Current.Session, dataProvider.GetQuestion(questionId)), new ParserQuotasProvider(RespondentContext.Current.Project.QuestionnaireQuota));
        }

        /// <summary>
        /// Override previous respondent answers with the actual given answers and return respondent data
        /// </summary>
        private static AnswerCollection MergeAnswers(int matrix, AnswerCollection answersData, PageAnswerDTO[] pageAnswers)
        {
            // Deserializing a JSON null gives null, so the merge starts from an empty collection
            // in that case.
            if (answersData == null)
            {
                answersData = new AnswerCollection();
            }
            foreach (PageAnswerDTO var in pageAnswers)
            {
                // Only entries that carry a list replace stored answers; an entry with a null list
                // leaves that variable as it was.
                if (var.ms != null)
                {
                    // The variable is cleared first so a shorter new list leaves no old values
                    // behind. Positions are one-based: a list of ["a","b"] is stored at positions
                    // 1 and 2.
                    answersData.Clear(var.vn, matrix);
                    for (int index = 0; index < var.ms.Count; index++)
                    {
                        answersData.AddAnswer(0, var.vn, matrix, index + 1, var.ms[index]);
                    }
                }
            }
            return answersData;
        }

        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string GetLookupTableData(Evsano.API.DTO.DataTableParamsDTO tableParams, int tableId, string filter, string searchColumns)
        { 
            // The rows are serialized here, so the client receives a JSON string inside the web
            // method's own JSON response.
            var data = DataContext.Current.LookupTables.GetLookupTableRows(tableParams, tableId, filter, searchColumns, 0);
            return JsonConvert.SerializeObject(data);
        }

        public class PageAnswerDTO
        {
            public string vn { get; set; }
            public List<string> ms { get; set; }
        }
    }
}
