/*
 * Recall evaluator whose escaping doubles every single quote, turning it's into it''s.
 */
namespace Torrira.SurveyEngine.BLL {
    public class RecallEvaluatorSQLSafe:RecallEvaluator {

        public RecallEvaluatorSQLSafe(): base() {
        }

        protected override string EscapeInvalidCharacters(string value) {
            return value.Replace("'", "''");
        }
    }
}
