/*
 * Finds questions by name within the context's questionnaire and memoizes each result, including a
 * null lookup, in a concurrent dictionary. Repeated names therefore reuse the first answer.
 */
using Evsano.API.SAT;
using System.Collections.Concurrent;

namespace Torrira.EmailManagement.Business
{
    public class EmailQuestionLoader
    {
        private IQuestionnaireContext context;
        private ConcurrentDictionary<string, Evsano.API.Entities.IQuestion> cache = new ConcurrentDictionary<string, Evsano.API.Entities.IQuestion>();
        public EmailQuestionLoader(IQuestionnaireContext context) { this.context = context; }
        public Evsano.API.Entities.IQuestion GetQuestion(string questionName)
        {
            // A null questionName makes GetOrAdd throw ArgumentNullException. The key is
            // case-sensitive, as the dictionary uses the default comparer.
            return cache.GetOrAdd(questionName, (qName) => context.Questions.GetByName(context.QuestionnaireId, null, qName));
        }
    }
}
