/*
 * Turns URL-supplied values into Answer objects for the variables named in the request's question
 * list. Names are matched by upper-casing them. Unknown names and secured temporary variables are
 * dropped, and each non-blank value is HTML-encoded before use. AutoComplete values outside the
 * choice list can become an open-end answer. Lookup-table values keyed by internal id also produce
 * answers for the question's other variables from the matching row.
 */
namespace Torrira.SurveyEngine.Web
{
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.Security.AntiXss;
    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.Data;
    using BLL;

    public static class SurveyUrlHelper
    {
        /// <summary>
        /// This is a lazy iterator: nothing is read or yielded until the result is enumerated.
        /// Sibling lookup answers come out before the answer they were derived from.
        /// </summary>
        public static IEnumerable<Answer> GetAnswers(SurveyEngineRequest request, IProject project, HttpServerUtilityBase server)
        {
            IVariable[] variables = null;
            if (!string.IsNullOrEmpty(request.QuestionList))
            {
                // Example: "q1;;Q2" becomes "Q1" and "Q2". The empty entry is removed, and names
                // the sequence doesn't know never reach GetVariable.
                variables = request.QuestionList.ToUpper().Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries)
                    .Where(o => project.QuestionnaireFlow.QuestionnaireSequence.VariableExists(o))
                    .Select(o => project.GetQuestionnaireDataProvider().GetVariable(o)).ToArray();

                foreach (IVariable variable in variables.Where(v => !v.IsSecuredTemporaryVariable))
                {
                    string value = request.GetUrlVariableAnswer(variable.Name);
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        Answer answer = AnswerFactory.CreateEmptyAnswer(variable);
                        // Encoding with numeric entities happens before any comparison, so the
                        // choice-list and lookup matching below see the encoded text.
                        value = AntiXssEncoder.HtmlEncode(value, useNamedEntities: false);
                        switch (variable.Question.Type.Name)
                        {
                            case "AutoComplete":
                                string answerValue = null;
                                // Only when the value matches no choice and InvalidAsOpenEnd is
                                // set does the typed text move to the mention's second argument,
                                // while the value becomes the configured open-end code.
                                if (variable.ChoiceList.GetByValue(value) == null && variable.Question.GetSetting<bool>("InvalidAsOpenEnd"))
                                {
                                    answerValue = value;
                                    value = variable.Question.GetSetting<string>("OpenEndAnswerCode");
                                }

                                answer.AddMention(value, answerValue);
                                break;
                            case "LookupTable":
                                string columnName = variable.GetSetting<string>("ColumnName");
                                if (columnName == "InternalId")
                                {
                                    int lookupTableId = variable.Question.GetSetting<int>("LookupTable");
                                    // internalId is used
                                    var currentLookupTable = DataContext.Current.LookupTables.GetLookupTable(lookupTableId);
                                    if (currentLookupTable != null)
                                    {
                                        var lookupTable = DataContext.Current.LookupTables.ExportLookupTable(currentLookupTable.Name);

                                        var answerRow =
                                            lookupTable.AsEnumerable()
                                                .Where(dataRow => dataRow[columnName].ToString() == value)
                                                .FirstOrDefault();
                                        if (answerRow != null)
                                        {
                                            // Variables of the same question that the URL names
                                            // itself are left out, so they keep their own URL
                                            // values instead of the row's.
                                            var questionableVariables = variable.Question.Variables
                                                .Where(v => !variables.Contains(v));
                                            foreach (var questionableVariable in questionableVariables)
                                            {
                                                columnName = questionableVariable.GetSetting<string>("ColumnName");
                                                // Siblings without a ColumnName setting, or whose
                                                // column the exported table lacks, get no answer.
                                                if (columnName != null && lookupTable.Columns.Contains(columnName))
                                                {
                                                    var questionableAnswer =
                                                        AnswerFactory.CreateEmptyAnswer(questionableVariable);
                                                    questionableAnswer.AddMention(answerRow[columnName].ToString(), null);
                                                    yield return questionableAnswer;
                                                }
                                            }
                                        }
                                    }
                                }

                                // The variable's own answer is added whether or not a row was
                                // found.
                                answer.AddMention(value, null);

                                break;
                            default:
                                answer.AddMention(value, null);
                                break;
                        }

                        yield return answer;
                    }
                }
            }
        }
    }
}
