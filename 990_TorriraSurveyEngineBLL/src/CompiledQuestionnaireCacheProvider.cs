/*
 * Holds one process-wide compiled questionnaire cache: Initialize stores the instance in a static
 * field, and Current returns it, or null before any Initialize call.
 */
using Evsano.API;
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.BLL
{
    public static class CompiledQuestionnaireCacheProvider
    {
        private static ICompiledQuestionnaireCache instance;

        public static void Initialize(ICompiledQuestionnaireCache compiledQuestionnaire)
        {
            instance = compiledQuestionnaire;
        }

        public static ICompiledQuestionnaireCache Current
        {
            get
            {
                return instance;
            }
        }
    }
}
