using System.Linq;
using Evsano.API.Entities;
using Evsano.Data.Facades.Survey.Analyze;

namespace Evsano.Data
{
    /// <summary>
    /// The additional label of a variable of a multi-variable question (the text of its row or
    /// column) as the reporting database holds it, which the survey summaries and the exports show
    /// beside the question text. Its callers reach the analysis facade through DataContext.Current,
    /// whose client's reporting database is read.
    /// </summary>
    public static class AnalyzeFacadeVariableLabels
    {
        /// <summary>
        /// The text in this language of the report variable of the same question and name; empty
        /// when the reporting database holds no such variable or no text in that language.
        /// </summary>
        public static string GetVariableAdditionalLabel(this AnalyzeFacade analyze, IVariable variable, string language)
        {
            var entities = DataContext.Config.GetClientReportingEntities(DataContext.Current.ClientId, 0);
            var text = entities.ReportVariables
                .Where(v => v.Question.SourceKey == variable.QuestionId && v.Name == variable.Name)
                .SelectMany(v => v.VariableTexts)
                .Where(vt => vt.Language == language)
                .Select(vt => vt.Text)
                .FirstOrDefault();
            return text ?? string.Empty;
        }
    }
}
