using System.Web;

namespace Torrira.SurveyEngine.Web {
    public abstract class BaseRespondentDataProvider {
        /// <summary>
        /// Add the secured temporary variable answers stored in session to answer collection
        /// </summary>
        /// <param name="securedTemporaryVariableAnswersMatrix">Matrix of the answer to read in session</param>
        /// <param name="collection">Answer collection to update</param>
        protected static void AddSecuredTemporaryVariableAnswersStoredInSession(int securedTemporaryVariableAnswersMatrix, Evsano.API.AnswerCollection collection) {
            // The session collection is created and stored on first use, so later calls in the
            // same session share one instance.
            Evsano.API.AnswerCollection existingSecuredTemporaryVariableAnswer = (Evsano.API.AnswerCollection)(HttpContext.Current.Session["SecuredTemporaryVariableAnswers"]);

            if (existingSecuredTemporaryVariableAnswer == null) {
                existingSecuredTemporaryVariableAnswer = new Evsano.API.AnswerCollection();
                HttpContext.Current.Session["SecuredTemporaryVariableAnswers"] = existingSecuredTemporaryVariableAnswer;
            }

            // Only answers for the requested matrix are copied; entries without one are skipped.
            foreach (var answer in existingSecuredTemporaryVariableAnswer) {
                var securedAnswer = answer.Value.GetAnswer(securedTemporaryVariableAnswersMatrix);
                if (securedAnswer != null) {
                    collection.AddOrUpdate(securedAnswer, false);
                }
            }
        }
    }
}
